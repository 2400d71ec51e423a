namespace GALVETIX.AppFramework.UICore
{
    using System.Windows;

    /// <summary>The drag in progress: the widget, the cursor on screen and where on the widget it was grabbed.</summary>
    public class WidgetDragDropManager
    {
        public static WidgetDragDropManager Manager { get; } = new WidgetDragDropManager();

        public Widget DragWidget { get; set; }
        /// <summary>The cursor in screen coordinates.</summary>
        public Point GlobalDragPoint { get; set; }
        /// <summary>The grab point as a fraction of the widget's width and height.</summary>
        public Point GlobalDragRatio { get; set; }
    }
}
