// Stand-in for FarPoint Spread for Windows Forms (FarPoint.Win.Spread.Model): sheet model enums.
namespace FarPoint.Win.Spread.Model
{
    public enum SortIndicator { None, Ascending, Descending }
    public enum SelectionUnit { Cell, Row, Column }
    public enum SelectionPolicy { Single, Range, MultiRange }
}
