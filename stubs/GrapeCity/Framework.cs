// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Framework.InputMan): callers import
// this namespace but use nothing from it; the marker below only makes the namespace exist.
namespace GrapeCity.Framework.InputMan
{
    internal static class NamespaceMarker { }
}
