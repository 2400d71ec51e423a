/*
 * Byte segment kinds: Unknown 0, Stop 1, Drive 2.
 */
namespace CylaVan.Objects.Reports
{
    public enum ActionTypes : byte
    {
        Unknown = 0,
        Stop = 1,
        Drive = 2
    }
}
