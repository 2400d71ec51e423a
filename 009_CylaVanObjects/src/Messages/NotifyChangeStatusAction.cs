/*
 * Byte actions 1 to 4; Activate and Insert alias Set, and Deactivate and Remove alias Clear.
 */
using CylaVan.Objects.CustomFields;

namespace CylaVan.Objects.Messages
{
    public enum NotifyChangeStatusAction : byte
    {
        Set = 1,
        Clear = 2,
        Event = 3,
        User = 4,
        Activate = Set,
        Deactivate = Clear,
        Insert = Set,
        Remove = Clear,
    }
}
