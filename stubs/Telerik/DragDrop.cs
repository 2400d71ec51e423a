// Compile stand-in for Telerik UI for WPF (Telerik.Windows.DragDrop): the drag-and-drop manager's
// routed events and handler registration, and the payload lookup; only what 021 calls.
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.DragDrop
{
    public class DragInitializeEventArgs : RadRoutedEventArgs { }
    public class DragDropCompletedEventArgs : RadRoutedEventArgs { }
    public class DragEventArgs : RadRoutedEventArgs { public object Data { get; set; } }
    public class GiveFeedbackEventArgs : RadRoutedEventArgs
    {
        public Cursor Cursor { get; private set; }
        public void SetCursor(Cursor cursor) => Cursor = cursor;
    }

    public delegate void DragInitializeEventHandler(object sender, DragInitializeEventArgs e);
    public delegate void DragDropCompletedEventHandler(object sender, DragDropCompletedEventArgs e);
    public delegate void DragEventHandler(object sender, DragEventArgs e);
    public delegate void GiveFeedbackEventHandler(object sender, GiveFeedbackEventArgs e);

    public static class DragDropManager
    {
        static RoutedEvent Reg<T>(string name, RoutingStrategy s = RoutingStrategy.Bubble) => EventManager.RegisterRoutedEvent(name, s, typeof(T), typeof(DragDropManager));
        public static readonly RoutedEvent DragInitializeEvent = Reg<DragInitializeEventHandler>("DragInitialize");
        public static readonly RoutedEvent GiveFeedbackEvent = Reg<GiveFeedbackEventHandler>("GiveFeedback");
        public static readonly RoutedEvent DropEvent = Reg<DragEventHandler>("Drop");
        public static readonly RoutedEvent PreviewDropEvent = Reg<DragEventHandler>("PreviewDrop", RoutingStrategy.Tunnel);
        public static readonly RoutedEvent PreviewDragEnterEvent = Reg<DragEventHandler>("PreviewDragEnter", RoutingStrategy.Tunnel);
        public static readonly RoutedEvent PreviewDragOverEvent = Reg<DragEventHandler>("PreviewDragOver", RoutingStrategy.Tunnel);
        public static readonly RoutedEvent PreviewDragLeaveEvent = Reg<DragEventHandler>("PreviewDragLeave", RoutingStrategy.Tunnel);
        public static readonly RoutedEvent DragDropCompletedEvent = Reg<DragDropCompletedEventHandler>("DragDropCompleted");

        static void Add(DependencyObject o, RoutedEvent e, System.Delegate h) => (o as UIElement)?.AddHandler(e, h);
        static void Remove(DependencyObject o, RoutedEvent e, System.Delegate h) => (o as UIElement)?.RemoveHandler(e, h);

        public static void AddDragInitializeHandler(DependencyObject o, DragInitializeEventHandler h) => Add(o, DragInitializeEvent, h);
        public static void RemoveDragInitializeHandler(DependencyObject o, DragInitializeEventHandler h) => Remove(o, DragInitializeEvent, h);
        public static void AddGiveFeedbackHandler(DependencyObject o, GiveFeedbackEventHandler h) => Add(o, GiveFeedbackEvent, h);
        public static void RemoveGiveFeedbackHandler(DependencyObject o, GiveFeedbackEventHandler h) => Remove(o, GiveFeedbackEvent, h);
        public static void AddDropHandler(DependencyObject o, DragEventHandler h) => Add(o, DropEvent, h);
        public static void RemoveDropHandler(DependencyObject o, DragEventHandler h) => Remove(o, DropEvent, h);
        public static void AddPreviewDropHandler(DependencyObject o, DragEventHandler h) => Add(o, PreviewDropEvent, h);
        public static void AddPreviewDragEnterHandler(DependencyObject o, DragEventHandler h) => Add(o, PreviewDragEnterEvent, h);
        public static void RemovePreviewDragEnterHandler(DependencyObject o, DragEventHandler h) => Remove(o, PreviewDragEnterEvent, h);
        public static void AddPreviewDragOverHandler(DependencyObject o, DragEventHandler h) => Add(o, PreviewDragOverEvent, h);
        public static void RemovePreviewDragOverHandler(DependencyObject o, DragEventHandler h) => Remove(o, PreviewDragOverEvent, h);
        public static void AddPreviewDragLeaveHandler(DependencyObject o, DragEventHandler h) => Add(o, PreviewDragLeaveEvent, h);
        public static void RemovePreviewDragLeaveHandler(DependencyObject o, DragEventHandler h) => Remove(o, PreviewDragLeaveEvent, h);
        public static void AddDragDropCompletedHandler(DependencyObject o, DragDropCompletedEventHandler h) => Add(o, DragDropCompletedEvent, h);
        public static void RemoveDragDropCompletedHandler(DependencyObject o, DragDropCompletedEventHandler h) => Remove(o, DragDropCompletedEvent, h);
    }

    public static class DragDropPayloadManager
    {
        /// <summary>The entry of the drag data under this format, or null.</summary>
        public static object GetDataFromObject(object draggedData, string format, bool autoConvert)
            => draggedData is IDataObject d && d.GetDataPresent(format, autoConvert) ? d.GetData(format, autoConvert) : null;
    }
}
