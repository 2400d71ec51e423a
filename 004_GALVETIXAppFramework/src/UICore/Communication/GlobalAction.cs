namespace GALVETIX.AppFramework.UICore.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public enum GlobalActionListenMode
    {
        GLOBAL,
        DESKTOP,
        CONTAINER
    }

    /// <summary>A widget got the keyboard focus.</summary>
    public class FocusedWidgetChangedGlobalEvent
    {
        public FocusedWidgetChangedGlobalEvent(Widget widget)
        {
            Widget = widget;
            DesktopID = widget.DesktopID;
        }

        public Widget Widget { get; }
        public Guid DesktopID { get; }
    }

    /// <summary>
    /// Application-wide events between widgets: a widget class registers once what its instances
    /// do on an event, and every live instance of that class gets each raised event.
    /// </summary>
    public static class GlobalAction
    {
        private static readonly List<WeakReference<Widget>> s_widgets = new List<WeakReference<Widget>>();
        private static readonly List<Action<Widget, object>> s_listeners = new List<Action<Widget, object>>();

        public static void RegisterGlobalActionListener<TWidget, TEvent>(Action<TWidget, TEvent> action) where TWidget : Widget
        {
            lock (s_listeners)
                s_listeners.Add((w, e) => { if (w is TWidget widget && e is TEvent ev) action(widget, ev); });
        }

        public static void Raise(object globalEvent)
        {
            Action<Widget, object>[] listeners;
            lock (s_listeners)
                listeners = s_listeners.ToArray();
            foreach (Widget widget in LiveWidgets())
                foreach (var listener in listeners)
                    listener(widget, globalEvent);
        }

        internal static void Track(Widget widget)
        {
            lock (s_widgets)
            {
                s_widgets.RemoveAll(r => !r.TryGetTarget(out _));
                s_widgets.Add(new WeakReference<Widget>(widget));
            }
        }

        private static List<Widget> LiveWidgets()
        {
            lock (s_widgets)
                return s_widgets.Select(r => r.TryGetTarget(out Widget w) ? w : null).Where(w => w != null).ToList();
        }
    }
}
