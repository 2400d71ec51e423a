/*
 * A sealed Widget subclass with nothing beyond an empty constructor.
 */
namespace GALVETIX.AppFramework.UICore.Widgets
{
    public sealed class WidgetLayout : Widget
    {
        public WidgetLayout()
        {
        }
    }
}
