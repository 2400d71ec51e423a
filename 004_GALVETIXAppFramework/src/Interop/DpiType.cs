/*
 * Names three DPI kinds, with each member's number fixed explicitly at 0, 1 or 2.
 */
using System.Windows;

namespace GALVETIX.AppFramework.Interop
{
    public enum DpiType
    {
        Effective = 0,
        Angular = 1,
        Raw = 2,
    }
}
