// Stand-in for FarPoint Spread for Windows Forms (GrapeCity.Win.Spread.InputMan.EditorCells and
// GrapeCity.Win.Spread.Interaction.ChartInSpread): callers import these namespaces but use nothing
// from them; the markers below only make the namespaces exist.
namespace GrapeCity.Win.Spread.InputMan.EditorCells
{
    internal static class NamespaceMarker { }
}

namespace GrapeCity.Win.Spread.Interaction.ChartInSpread
{
    internal static class NamespaceMarker { }
}
