namespace GALVETIX.AppFramework.UICore
{
    using System.Windows;
    using System.Windows.Input;
    using GALVETIX.AppFramework.Interop;

    /// <summary>
    /// A borderless window that carries a container taken off its desktop while it is dragged: it
    /// follows the cursor (kept <c>cursorOffset</c> from the window's corner, inside the root
    /// window's size) and, when the button is let go, puts the container on OwnerDesktop where it
    /// was let go.
    /// </summary>
    public class WidgetContainerDragWindow : Window
    {
        private readonly WidgetContainer m_container;
        private readonly Vector m_cursorOffset;
        private readonly Size m_bounds;

        public WidgetContainerDragWindow(WidgetContainer container, Vector cursorOffset, Size bounds)
        {
            m_container = container;
            m_cursorOffset = cursorOffset;
            m_bounds = bounds;
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            Topmost = true;
            Content = container;
            Loaded += (s, e) => { Follow(); CaptureMouse(); };
        }

        public Desktop OwnerDesktop { get; set; }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Follow();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            ReleaseMouseCapture();
            Content = null;
            Close();
            if (OwnerDesktop != null)
            {
                OwnerDesktop.Widgets.Add(m_container);
                // Left and Top hold the screen point Follow took from the cursor.
                m_container.Location = OwnerDesktop.PointFromScreen(new Point(Left, Top));
            }
            ((FrameworkApplication)Application.Current).GenerateDragProccessEvent(m_container, false);
        }

        private void Follow()
        {
            User32Api.GetCursorPos(out User32Api.POINT p);
            double left = p.X - m_cursorOffset.X, top = p.Y - m_cursorOffset.Y;
            if (m_bounds.Width > 0)
                left = System.Math.Max(0, System.Math.Min(left, m_bounds.Width - ActualWidth));
            if (m_bounds.Height > 0)
                top = System.Math.Max(0, System.Math.Min(top, m_bounds.Height - ActualHeight));
            Left = left;
            Top = top;
        }
    }
}
