// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Win.Common): shared enums.
namespace GrapeCity.Win.Common
{
    public enum TextHAlign { Left, Center, Right }

    /// <summary>Middle and Center name the same alignment.</summary>
    public enum TextVAlign { Top, Middle, Center = Middle, Bottom }

    public enum EllipsisMode { None, Character }
}
