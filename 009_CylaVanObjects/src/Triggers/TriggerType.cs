/*
 * Byte trigger kinds numbered Periodic one through MonthDay four.
 */
namespace CylaVan.Objects.Triggers
{
    public enum TriggerType : byte
    {
        Periodic = 1,        
        OneDay,
        WeekDay,
        MonthDay        
    }
}
