/*
 * Byte day selectors numbered from two: Weekday two, Sunday three, Saturday eight.
 */
using CylaVan.Objects.Users;

namespace CylaVan.Objects.Triggers
{
    public enum DaysOfMonth : byte
    {        
        Weekday = 2,
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}
