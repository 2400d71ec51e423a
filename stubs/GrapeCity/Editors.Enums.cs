// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Win.Editors): the enums its callers use.
namespace GrapeCity.Win.Editors
{
    public enum LengthUnit { Char, Byte }
    public enum AllowSpace { None, Narrow, Wide, Both }
    public enum HighlightText { None, Field, All }
    public enum ScrollBarMode { Automatic, Fixed }
    public enum EditMode { Insert, Overwrite, FixedInsert, FixedOverwrite }
    public enum FieldsEditMode { Default, Continuous }
    public enum ExitOnLeftRightKey { None, Left, Right, Both }
    public enum MaxMinBehavior { AdjustToMaxMin, Reject, Clear }
    public enum ButtonVisibility { NotShown, ShowAlways, ShowOnFocus }
    public enum FlatStyleEx { System, Flat, Popup, Standard, Office2007Silver }
    public enum ValueSignControl { Any, Positive, Negative }
    public enum RoundPattern { Truncate, MidpointRoundAwayFromZero }
    public enum CalendarType { MonthDay, YearMonth }
    public enum CalendarNavigators { None, Buttons }
    public enum NavigatorOrientation { Top, Bottom }
    public enum TextEffect { Flat }
    public enum LineStyle { None, Single }
    public enum EllipsisMode { None, EllipsisEnd }
}
