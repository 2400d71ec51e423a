/*
 * Lets a UI element scroll its ScrollViewer horizontally with Shift and the mouse wheel. Setting
 * ShiftWheelScrollsHorizontally to true hooks the element's LayoutUpdated. On each layout pass the
 * hook finds the topmost visual ancestor and attaches a PreviewMouseWheel handler there, moving it
 * whenever that root changes. The root and both delegates are kept in hidden attached properties
 * on the element, so that setting the flag back to false can detach them. The wheel handler picks
 * a ScrollViewer, scrolls it one line left or right, and marks the event handled.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using GALVETIX.Common.WPF.Helpers;

namespace GALVETIX.Common.WPF.AttachedProperties
{
    public static class ScrollViewerExtension
    {
        /// <summary>
        /// Defaults to false, and each change runs RegisterHorizontalScroll, which attaches or
        /// tears down the hooks.
        /// </summary>
        public static readonly DependencyProperty ShiftWheelScrollsHorizontallyProperty =
            DependencyProperty.RegisterAttached("ShiftWheelScrollsHorizontally", typeof(bool), typeof(ScrollViewerExtension),
                new PropertyMetadata(false, RegisterHorizontalScroll));

        /// <summary>
        /// Holds the visual root on which the wheel handler currently listens, compared on each
        /// layout pass to detect that the element has moved to another tree.
        /// </summary>
        public static readonly DependencyProperty ShiftWheelScrollsHorizontalHackRootProperty =
            DependencyProperty.RegisterAttached("ShiftWheelScrollsHorizontalHackRoot", typeof(UIElement),
                typeof(ScrollViewerExtension), new PropertyMetadata());

        /// <summary>
        /// Holds the LayoutUpdated delegate, so the same instance can be removed later.
        /// </summary>
        public static readonly DependencyProperty ShiftWheelScrollsHorizontalHackLayoutHandlerProperty =
            DependencyProperty.RegisterAttached("ShiftWheelScrollsHorizontalHackLayoutHandler", typeof(EventHandler),
                typeof(ScrollViewerExtension), new PropertyMetadata());

        /// <summary>
        /// Holds the PreviewMouseWheel delegate attached to the stored root.
        /// </summary>
        public static readonly DependencyProperty ShiftWheelScrollsHorizontalHackScrollHandlerProperty =
            DependencyProperty.RegisterAttached("ShiftWheelScrollsHorizontalHackScrollHandler",
                typeof(MouseWheelEventHandler), typeof(ScrollViewerExtension), new PropertyMetadata());

        /// <summary>
        /// Use inner ScrollViewer, independent of mouse position
        /// </summary>
        public static readonly DependencyProperty UseInnerScrollviewerProperty =
            DependencyProperty.RegisterAttached("UseInnerScrollviewer", typeof(bool), typeof(ScrollViewerExtension), new PropertyMetadata(false));

        public static void SetShiftWheelScrollsHorizontally(DependencyObject element, bool value)
        {
            element.SetValue(ShiftWheelScrollsHorizontallyProperty, value);
        }

        public static bool GetShiftWheelScrollsHorizontally(DependencyObject element)
        {
            return (bool) element.GetValue(ShiftWheelScrollsHorizontallyProperty);
        }

        public static void SetShiftWheelScrollsHorizontalHackRoot(DependencyObject element, UIElement value)
        {
            element.SetValue(ShiftWheelScrollsHorizontalHackRootProperty, value);
        }

        public static UIElement GetShiftWheelScrollsHorizontalHackRoot(DependencyObject element)
        {
            return (UIElement) element.GetValue(ShiftWheelScrollsHorizontalHackRootProperty);
        }

        public static void SetShiftWheelScrollsHorizontalHackLayoutHandler(DependencyObject element,
            EventHandler value)
        {
            element.SetValue(ShiftWheelScrollsHorizontalHackLayoutHandlerProperty, value);
        }

        public static EventHandler GetShiftWheelScrollsHorizontalHackLayoutHandler(DependencyObject element)
        {
            return (EventHandler) element.GetValue(ShiftWheelScrollsHorizontalHackLayoutHandlerProperty);
        }

        public static void SetShiftWheelScrollsHorizontalHackScrollHandler(DependencyObject element,
            MouseWheelEventHandler value)
        {
            element.SetValue(ShiftWheelScrollsHorizontalHackScrollHandlerProperty, value);
        }

        public static MouseWheelEventHandler GetShiftWheelScrollsHorizontalHackScrollHandler(DependencyObject element)
        {
            return (MouseWheelEventHandler) element.GetValue(ShiftWheelScrollsHorizontalHackScrollHandlerProperty);
        }

        /// <summary>
        /// Get or sets "use inner scrollviewer" attached property.
        /// </summary>
        public static void SetUseInnerScrollviewer(DependencyObject element, bool value)
        {
            element.SetValue(UseInnerScrollviewerProperty, value);
        }

        public static bool GetUseInnerScrollviewer(DependencyObject element)
        {
            return (bool) element.GetValue(UseInnerScrollviewerProperty);
        }

        private static void RegisterHorizontalScroll(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only UIElements have LayoutUpdated and PreviewMouseWheel, so any other object is
            // ignored.
            if (!(d is UIElement element))
            {
                return;
            }

            if ((bool) e.NewValue)
            {
                // The closure passes the captured element, not the event's sender, to
                // ElementOnLayoutUpdated.
                EventHandler handler = (sender, args) => ElementOnLayoutUpdated(element);
                element.LayoutUpdated += handler;
                // Runs the hook once right away, so the wheel handler is attached without waiting
                // for the next layout pass.
                handler(null, EventArgs.Empty);
                SetShiftWheelScrollsHorizontalHackLayoutHandler(element, handler);
            }
            else
            {
                // To turn the feature off, the layout hook is detached first, then the wheel
                // handler is removed from its stored root. After that all three stored values are
                // cleared, so a later true starts fresh.
                EventHandler eventHandler = GetShiftWheelScrollsHorizontalHackLayoutHandler(element);
                element.LayoutUpdated -= eventHandler;

                MouseWheelEventHandler mouseWheelEventHandler = GetShiftWheelScrollsHorizontalHackScrollHandler(element);
                UIElement eventRoot = GetShiftWheelScrollsHorizontalHackRoot(element);
                // Either value is null if no layout pass ever attached a wheel handler.
                if (eventRoot != null && mouseWheelEventHandler != null)
                {
                    eventRoot.PreviewMouseWheel -= mouseWheelEventHandler;
                }

                SetShiftWheelScrollsHorizontalHackRoot(element, null);
                SetShiftWheelScrollsHorizontalHackLayoutHandler(element, null);
                SetShiftWheelScrollsHorizontalHackScrollHandler(element, null);
            }
        }

        private static void ElementOnLayoutUpdated(object sender)
        {
            if (!(sender is UIElement element))
            {
                return;
            }

            // A new delegate is built on each layout pass, but it is only stored and attached when
            // the root changes.
            MouseWheelEventHandler handler =
                (o, eventArgs) => OnPreviewMouseWheel(element, eventArgs);

            UIElement eventRoot = GetShiftWheelScrollsHorizontalHackRoot(element);
            // Listening on the topmost ancestor, such as a Window, lets the handler see wheel
            // events anywhere below it during the tunnelling preview phase.
            UIElement root = FindRoot<UIElement>(element);

            // Rewiring happens only when nothing is attached yet or the root differs. Otherwise
            // the pass does nothing, so frequent layout updates add no handlers.
            if (eventRoot == null || eventRoot != root)
            {
                if (eventRoot != null)
                {
                    // The old root would keep its handler unless it is removed here.
                    MouseWheelEventHandler oldHandler = GetShiftWheelScrollsHorizontalHackScrollHandler(element);
                    if (oldHandler != null)
                    {
                        eventRoot.PreviewMouseWheel -= oldHandler;
                    }
                }

                SetShiftWheelScrollsHorizontalHackRoot(element, root);

                root.PreviewMouseWheel -= handler;
                root.PreviewMouseWheel += handler;

                SetShiftWheelScrollsHorizontalHackScrollHandler(element, handler);
            }
        }

        /// <summary>
        /// Walks up with VisualTreeHelper.GetParent until it reaches an object with no parent. It
        /// returns that object if it is a T, otherwise null. An element with no parent returns
        /// itself.
        /// </summary>
        private static T FindRoot<T>(DependencyObject current) where T : DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(current);

            if (parent == null)
            {
                if (current is T t)
                {
                    return t;
                }

                return null;
            }

            return FindRoot<T>(parent);
        }

        private static void OnPreviewMouseWheel(UIElement element, MouseWheelEventArgs args)
        {
            ScrollViewer source;

            // With UseInnerScrollviewer, the last ScrollViewer the helper finds among the
            // element's children is used. Otherwise the element itself is used if it is a
            // ScrollViewer, else a ScrollViewer ancestor found by the helper.
            if (GetUseInnerScrollviewer(element))
            {
                source = element
                    .FindChildren<ScrollViewer>()
                    .LastOrDefault();
            }
            else
            {
                if (element is ScrollViewer scrollViewer)
                {
                    source = scrollViewer;
                }
                else
                {
                    source = element.FindAncestor<ScrollViewer>();
                }
            }

            // The handler sits on the root and sees every wheel event under it, so it acts only
            // when the mouse is over the element or the chosen ScrollViewer.
            if (source == null || element == null ||
                !source.IsMouseOver && !element.IsMouseOver)
            {
                return;
            }

            // This is the first horizontal ScrollBar inside the chosen ScrollViewer, if there is
            // one.
            ScrollBar hScrollbar = source
                .FindChildren<ScrollBar>()
                .FirstOrDefault(x => x.Orientation == Orientation.Horizontal);

            // The comparison is exact, so Shift alone qualifies and Shift with Ctrl or Alt does
            // not.
            bool isShiftPressed = Keyboard.Modifiers == ModifierKeys.Shift;

            //Если мы навели на горизонтальный скролбар, то обрабатываем его в любом случае.
            if (hScrollbar != null)
            {
                Size size = hScrollbar.RenderSize;
                Rect rect = new Rect(0, 0, size.Width, size.Height);

                // The pointer position, taken relative to the scrollbar, is tested against the
                // scrollbar's own bounds, so this branch works without Shift.
                if (rect.Contains(args.GetPosition(hScrollbar)))
                {
                    // A negative Delta, for example -120 when the wheel rolls toward the user,
                    // scrolls right, and a positive one scrolls left. Each event moves one line
                    // whatever the size of Delta.
                    if (args.Delta < 0)
                    {
                        source.LineRight();
                    }
                    else
                    {
                        source.LineLeft();
                    }

                    // Marking the preview event handled keeps the normal wheel handling from also
                    // scrolling vertically.
                    args.Handled = true;
                    return;
                }
            }

            // Without Shift the event is left alone, so the usual vertical scrolling happens.
            if (!isShiftPressed)
            {
                return;
            }

            if (args.Delta < 0)
            {
                source.LineRight();
            }
            else
            {
                source.LineLeft();
            }

            args.Handled = true;
        }
    }
}
