/*
 * Flag bits for tag alarms; Found|FoundForeignRadio gives 0x03.
 */
using CylaVan.Objects.Users;
using System;

namespace CylaVan.Objects.Tags
{
    [Flags]
    public enum TagAlarm
    {
        None = 0x00,
        Found = 0x01,
        FoundForeignRadio = 0x02,
    }    
       
}
