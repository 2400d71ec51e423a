/*
 * A WPF content control that shows a popup menu beside its content. The popup opens either when a
 * left click toggles it, or, when UseTooltip is set, after the pointer rests over the control for
 * OpenDelayMs; it closes 100 ms after the pointer has left every tracked area. OnApplyTemplate
 * looks up the template parts and attaches handlers lazily, and paired boolean flags keep each
 * handler group attached at most once. Four "left" flags record which areas the pointer has left,
 * and only when all have been left does the close timer start. Each change of IsPopupOpen captures
 * or releases the mouse, hooks or unhooks a window-level wheel handler, and raises PopupOpen or
 * PopupClose. Keyboard focus is followed inside the popup, which closes when focus leaves it or on
 * Escape or Alt+F4.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using GALVETIX.Common.WPF.Helpers;
using GALVETIX.Logger;
using System.Windows.Threading;

namespace GALVETIX.Controls.Controls.AdornedControl
{
    public class AdornedMenuControl : ContentControl
    {
        #region Events

        /// <summary>
        /// Both events bubble. IsPopupOpenChangedCallback raises them only after mouse capture and
        /// the wheel hook have been updated.
        /// </summary>
        public static readonly RoutedEvent PopupOpenEvent = EventManager.RegisterRoutedEvent("PopupOpenEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AdornedMenuControl));
        public static readonly RoutedEvent PopupCloseEvent = EventManager.RegisterRoutedEvent("PopupCloseEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AdornedMenuControl));

        public event RoutedEventHandler PopupOpen
        {
            add { AddHandler(PopupOpenEvent, value); }
            remove { RemoveHandler(PopupOpenEvent, value); }
        }

        private void RaisePopupOpen()
        {
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(PopupOpenEvent, this);
            RaiseEvent(routedEventArgs);
        }

        public event RoutedEventHandler PopupClose
        {
            add { AddHandler(PopupCloseEvent, value); }
            remove { RemoveHandler(PopupCloseEvent, value); }
        }

        private void RaisePopupClose()
        {
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(PopupCloseEvent, this);
            RaiseEvent(routedEventArgs);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Template part PART_AdornedBorder. It is null when the template lacks it, and each use
        /// below checks for that.
        /// </summary>
        private UIElement m_border;
        /// <summary>
        /// Template part PART_popup; its Child becomes m_popupChild whenever the popup opens.
        /// </summary>
        private System.Windows.Controls.Primitives.Popup m_popup;
        /// <summary>
        /// Set on each open. It is not cleared on close, so hit tests and OnMouseLeave keep
        /// counting it afterwards.
        /// </summary>
        private UIElement m_popupChild;
        /// <summary>
        /// PART_popupBorderMain, looked up on each open. OnLostFocus treats it as the root of
        /// "inside the popup" when deciding whether focus left.
        /// </summary>
        private UIElement m_popupBorder;
        private AdornedControl m_adornedControl;
        /// <summary>
        /// The open timer delays hover opening by OpenDelayMs; the close timer below delays closing
        /// by m_toolTipCloseDelay.
        /// </summary>
        private DispatcherTimer m_toolTipOpenTimer;                               
        private DispatcherTimer m_toolTipCloseTimer;                
        private TimeSpan m_toolTipCloseDelay = TimeSpan.FromMilliseconds(100); 
        /// <summary>
        /// Built once in the constructor so the same delegate instance can be both added and
        /// removed as a MouseUp handler.
        /// </summary>
        private RoutedEventHandler m_lbuHandledCloser;
        /// <summary>
        /// The element inside the popup that last received the focus handlers, kept so those
        /// handlers can be detached when focus moves on.
        /// </summary>
        private IInputElement m_privPopupFocusedElement;
        /// <summary>
        /// Guard flags: each Subscribe method attaches only while its flag is false, and each
        /// Unsubscribe method clears it.
        /// </summary>
        private bool m_mouseLeftButtonDownSubscribed;
        private bool m_mouseLeftButtonUpSubscribed;
        private bool m_mouseEnterSubscribed;
        private bool m_mouseMoveSubscribed;
        /// <summary>
        /// These start true: an area counts as left until its MouseEnter handler clears the flag.
        /// </summary>
        private bool m_mouseLeavedMain = true;
        private bool m_mouseLeavedBorder = true;
        private bool m_mouseLeavedAdornedControl = true;
        private bool m_mouseLeavedPopupChild = true;
        /// <summary>
        /// The last pointer position in screen coordinates, so a MouseMove at an unchanged position
        /// is ignored.
        /// </summary>
        private Point? m_lastMousePoint;
        private bool m_mouseLeaveSubscribed;
        /// <summary>
        /// Window that received the wheel handler when the popup opened.
        /// </summary>
        private Window m_wheelWindow;

        #endregion

        #region Properties

        public static readonly DependencyProperty PopupContentProperty =
            DependencyProperty.Register("PopupContent", typeof(object), typeof(AdornedMenuControl),  new PropertyMetadata(null));

        public object PopupContent
        {
            get => GetValue(PopupContentProperty);
            set => SetValue(PopupContentProperty, value);
        }

        public static readonly DependencyProperty AdornedBorderProperty =
            DependencyProperty.Register("AdornedBorder", typeof(object), typeof(AdornedMenuControl), new PropertyMetadata(null));

        public object AdornedBorder
        {
            get => GetValue(AdornedBorderProperty);
            set => SetValue(AdornedBorderProperty, value);
        }

        public static readonly DependencyProperty IsMouseOverContentAndPopupProperty =
            DependencyProperty.Register("IsMouseOverContentAndPopup", typeof(bool), typeof(AdornedMenuControl), new PropertyMetadata(false));

        public bool IsMouseOverContentAndPopup
        {
            get => (bool)GetValue(IsMouseOverContentAndPopupProperty);
            set => SetValue(IsMouseOverContentAndPopupProperty, value);
        }

        public static readonly DependencyProperty IsPopupOpenProperty =
            DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(AdornedMenuControl), new PropertyMetadata(false, IsPopupOpenChangedCallback));

        public bool IsPopupOpen
        {
            get => (bool)GetValue(IsPopupOpenProperty);
            set => SetValue(IsPopupOpenProperty, value);
        }

        /// <summary>
        /// Side effects run on every change, in both directions, so code that sets IsPopupOpen
        /// needs no cleanup of its own.
        /// </summary>
        private static void IsPopupOpenChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AdornedMenuControl adornedWindowTitleControl = (AdornedMenuControl)d;
            if (adornedWindowTitleControl.IsPopupOpen)
            {
                // While open, mouse input is captured by the popup element itself.
                Mouse.Capture(adornedWindowTitleControl.m_popup, CaptureMode.Element);
                Window window = Window.GetWindow(adornedWindowTitleControl);
                if (window != null)
                {
                    // The window is remembered so that the same window gets the handler removed on
                    // close, even if the control has left it by then.
                    adornedWindowTitleControl.m_wheelWindow = window;
                    Mouse.AddPreviewMouseWheelHandler(window, adornedWindowTitleControl.MouseWheelEventHandler);
                }
                adornedWindowTitleControl.RaisePopupOpen();
            }
            else
            {
                Mouse.Capture(null);
                // Falling back to GetWindow covers a close that happens without a remembered
                // window. If the handler were not removed, it would keep marking every wheel event
                // in that window as handled.
                Window window = adornedWindowTitleControl.m_wheelWindow ?? Window.GetWindow(adornedWindowTitleControl);
                adornedWindowTitleControl.m_wheelWindow = null;
                if (window != null)
                    Mouse.RemovePreviewMouseWheelHandler(window, adornedWindowTitleControl.MouseWheelEventHandler);
                adornedWindowTitleControl.RaisePopupClose();
            }
            // Opening by click removes the hover MouseEnter handlers, so they are attached again
            // here once the popup closes in tooltip mode.
            if (!adornedWindowTitleControl.IsPopupOpen && !adornedWindowTitleControl.m_mouseEnterSubscribed && adornedWindowTitleControl.UseTooltip)
                adornedWindowTitleControl.SubscribeMouseEnter();

            // Cleared on every close, so a later hover opening is not reported as a click opening.
            if (!adornedWindowTitleControl.IsPopupOpen)
                adornedWindowTitleControl.OpenedByClick = false;
            if (((AdornedMenuControl)d).IsPopupOpen)
                ((AdornedMenuControl)d).m_popupBorder = ((AdornedMenuControl)d).GetTemplateChild("PART_popupBorderMain") as UIElement;
        }

        public static readonly DependencyProperty ShowAdornerProperty =
            DependencyProperty.Register("ShowAdorner", typeof(bool), typeof(AdornedMenuControl), new PropertyMetadata(false));

        public bool ShowAdorner
        {
            get => (bool)GetValue(ShowAdornerProperty);
            set => SetValue(ShowAdornerProperty, value);
        }

        public static readonly DependencyProperty AdornerLayerOwnerProperty =
            DependencyProperty.Register("AdornerLayerOwner", typeof(Visual), typeof(AdornedMenuControl), new PropertyMetadata());

        public Visual AdornerLayerOwner
        {
            get => (Visual)GetValue(AdornerLayerOwnerProperty);
            set => SetValue(AdornerLayerOwnerProperty, value);
        }

        public static readonly DependencyProperty UseTooltipProperty =
            DependencyProperty.Register("UseTooltip", typeof(bool), typeof(AdornedMenuControl), new PropertyMetadata(false, UseTooltipChangedCallback));

        public bool UseTooltip
        {
            get => (bool)GetValue(UseTooltipProperty);
            set => SetValue(UseTooltipProperty, value);
        }

        /// <summary>
        /// Before the template is applied, m_border and m_adornedControl are null, so only the
        /// control's own MouseEnter is attached. OnApplyTemplate then detaches everything and
        /// subscribes again, this time including the parts.
        /// </summary>
        private static void UseTooltipChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AdornedMenuControl adornedWindowTitleControl = (AdornedMenuControl)d;
            if (adornedWindowTitleControl.UseTooltip)
            {
                adornedWindowTitleControl.SubscribeMouseEnter();
            }
            else
            {
                adornedWindowTitleControl.UnsubscribeMouseEnter();
            }
        }

        /// <summary>
        /// Set true whenever a click toggles the popup, and reset by IsPopupOpenChangedCallback on
        /// close.
        /// </summary>
        public static readonly DependencyProperty OpenedByClickProperty =
            DependencyProperty.Register("OpenedByClick", typeof(bool), typeof(AdornedMenuControl), new PropertyMetadata(false));

        public bool OpenedByClick
        {
            get => (bool)GetValue(OpenedByClickProperty);
            set => SetValue(OpenedByClickProperty, value);
        }

        /// <summary>
        /// The default is 100 ms. StartOpenTimer reads it again on every start, so a change takes
        /// effect on the next hover.
        /// </summary>
        public static readonly DependencyProperty OpenDelayMsProperty =
            DependencyProperty.Register("OpenDelayMs", typeof(int), typeof(AdornedMenuControl), new PropertyMetadata(100));

        public int OpenDelayMs
        {
            get => (int)GetValue(OpenDelayMsProperty);
            set => SetValue(OpenDelayMsProperty, value);
        }

        public static readonly DependencyProperty CustomPopupPlacementProperty =
            DependencyProperty.Register("CustomPopupPlacement",  typeof(CustomPopupPlacementCallback), typeof (AdornedMenuControl), 
                    new PropertyMetadata(new CustomPopupPlacementCallback(OnCustomPopupPlacementCallback)));

        /// <summary>
        /// Представляет метод, который вычисляет набор возможных позиций для всплывающего окна «Элемент управления».
        /// </summary>
        public CustomPopupPlacementCallback CustomPopupPlacement
        {
            get { return (CustomPopupPlacementCallback)GetValue(CustomPopupPlacementProperty); }
            set { SetValue(CustomPopupPlacementProperty, value); }
        }

        /// <summary>
        /// Returns one placement, 6 px left of the target and 6 px above its bottom edge, so the
        /// popup overlaps the target's lower-left corner. For a target 30 px high the point is (-6,
        /// 24).
        /// </summary>
        public static CustomPopupPlacement[] OnCustomPopupPlacementCallback(Size popupSize, Size targetSize, Point offset)
        {
            return new CustomPopupPlacement[] {
                    new CustomPopupPlacement(new Point(-6, targetSize.Height - 6), PopupPrimaryAxis.None),
                };
        }

        #endregion

        #region Constructors

        public AdornedMenuControl()
        {
            m_lbuHandledCloser = (sender, args) =>
            {
                // Only a MouseUp that some element has already marked handled closes the popup,
                // for example a click consumed by an item inside it.
                if (args.Handled)
                    CloseOnLostFocus();
            };
        }

        #endregion

        #region Methods

        #region Event methods

        public override void OnApplyTemplate()
        {
            // Detaches everything attached to the previous template's parts before the fields are
            // replaced. Otherwise the old parts would keep their handlers, and the guard flags
            // would stay true and block attaching to the new parts.
            OnUnloaded(null, null);  // для перезагрузки

            base.OnApplyTemplate();

            m_border = GetTemplateChild("PART_AdornedBorder") as UIElement;
            m_popup = GetTemplateChild("PART_popup") as System.Windows.Controls.Primitives.Popup;
            m_adornedControl = GetTemplateChild("PART_AdornedControl") as AdornedControl;

            SubscribeMouseLeftButtonDown();
            if(UseTooltip)
                SubscribeMouseEnter();

            // handledEventsToo is true, so m_lbuHandledCloser also sees MouseUp events that child
            // elements have handled.
            AddHandler(MouseUpEvent, m_lbuHandledCloser, true);
            
            //  # ---------- защита от внешних события: при повторном изменение визуальной структуры
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Closes the popup first, so that the property callback releases capture and the wheel
        /// hook, and then detaches every handler group. The open timer is dropped, so the next
        /// StartOpenTimer creates a new one.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (IsPopupOpen)
                IsPopupOpen = false;

            RemoveHandler(MouseUpEvent, m_lbuHandledCloser);

            UnsubscribeMouseLeftButtonDown();
            UnsubscribeMouseLeftButtonUp();
            UnsubscribeMouseEnter();

            UnsubscribeMouseMove();
            // # ----- защита от таймера
            StopOpenTimer();
            m_toolTipOpenTimer = null;

            Unloaded -= OnUnloaded;
        }

        /// <summary>
        /// Serves as the handler for the popup child's KeyDown and LostFocus and for
        /// LostKeyboardFocus on focused elements inside the popup. If focus is still inside the
        /// popup, the handlers move to the newly focused element, removed and then added so they
        /// are never attached twice; otherwise the popup closes.
        /// </summary>
        private void OnLostFocus(object sender, EventArgs eventArgs)
        {
            if (!IsPopupOpen)
                return;
            if (Keyboard.FocusedElement != null && ContainsChild(m_popupBorder, Keyboard.FocusedElement as DependencyObject))
            {
                if (m_privPopupFocusedElement != null)
                {
                    m_privPopupFocusedElement.LostKeyboardFocus -= OnLostFocus;
                    m_privPopupFocusedElement.KeyDown -= OnFocusedKeyDown;
                }
                Keyboard.FocusedElement.LostKeyboardFocus -= OnLostFocus;
                Keyboard.FocusedElement.KeyDown -= OnFocusedKeyDown;
                Keyboard.FocusedElement.LostKeyboardFocus += OnLostFocus;
                Keyboard.FocusedElement.KeyDown += OnFocusedKeyDown;
                m_privPopupFocusedElement = Keyboard.FocusedElement;
            }
            else
            {
                CloseOnLostFocus();
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree. It returns true if child is parent or any
        /// descendant of it. Because equality is tested first, a null parent returns true when
        /// child is also null, and false otherwise.
        /// </summary>
        private bool ContainsChild(DependencyObject parent, DependencyObject child, int level = 0)
        {
            if (child == parent)
            {
                return true;             
            }
            if (parent == null) return false;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                if (ContainsChild(VisualTreeHelper.GetChild(parent, i), child, level + 1))
                    return true;
            }
            return false;
        }
        

        /// <summary>
        /// Ends any pending click and any hover tracking before closing; the close itself runs
        /// through IsPopupOpenChangedCallback.
        /// </summary>
        private void CloseOnLostFocus()
        {
            if(m_popupChild != null)
                m_popupChild.KeyDown -= OnLostFocus;

            UnsubscribeMouseLeftButtonUp();
            UnsubscribeMouseMove();
            IsPopupOpen = false;
        }

        private void OnFocusedKeyDown(object sender, KeyEventArgs e)
        {
            // While Alt is held, WPF reports the pressed key as Key.System, so Alt+F4 is read from
            // the keyboard state rather than from e.Key.
            if (Keyboard.IsKeyDown(Key.LeftAlt) && Keyboard.IsKeyDown(Key.F4) ||
                e.Key == Key.Escape)
                CloseOnLostFocus();
        }

        #endregion

        #region Mouse events subscribe

        private void SubscribeMouseLeftButtonDown()
        {
            // Attaches the preview handler to both the border part and the control itself.
            if (!m_mouseLeftButtonDownSubscribed)
            {
                m_mouseLeftButtonDownSubscribed = true;
                if (m_border != null)
                    m_border.PreviewMouseLeftButtonDown += OnMouseLeftButtonDown;
                PreviewMouseLeftButtonDown += OnMouseLeftButtonDown;
            }            
        }

        private void UnsubscribeMouseLeftButtonDown()
        {
            if (m_border != null)
                m_border.PreviewMouseLeftButtonDown -= OnMouseLeftButtonDown;
            PreviewMouseLeftButtonDown -= OnMouseLeftButtonDown;
            m_mouseLeftButtonDownSubscribed = false;
        }

        /// <summary>
        /// A press inside the popup content, but not directly on the border, passes through
        /// unhandled so the content receives the click. Any other press is marked handled, stops
        /// hover tracking and arms the button-up handler, so the toggle itself happens on release.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsPopupOpen)
            {
                var isOverPopupChild = m_popupChild?.InputHitTest(e.GetPosition(m_popupChild));
                if (isOverPopupChild != null)
                {
                    var ht = VisualTreeHelper.HitTest(m_border, e.GetPosition(m_border));
                    // A press directly on the border counts as a toggle press even while the popup
                    // is open.
                    if (ht != null && ht.VisualHit == m_border)
                    {
                    }
                    else
                    {
                        e.Handled = false;
                        return;
                    }
                }
            }

            if (m_popupChild != null)
                m_popupChild.KeyDown -= OnLostFocus;
            UnsubscribeMouseMove();
            UnsubscribeMouseLeave();
            SubscribeMouseLeftButtonUp();
            e.Handled = true;
        }        

        private void SubscribeMouseLeftButtonUp()
        {
            if (!m_mouseLeftButtonUpSubscribed)
            {
                m_mouseLeftButtonUpSubscribed = true;
                if (m_border != null)
                    m_border.PreviewMouseLeftButtonUp += OnMouseLeftButtonUp;
                PreviewMouseLeftButtonUp += OnMouseLeftButtonUp;
            }
        }

        private void UnsubscribeMouseLeftButtonUp()
        {
            if (m_border != null)
                m_border.PreviewMouseLeftButtonUp -= OnMouseLeftButtonUp;
            PreviewMouseLeftButtonUp -= OnMouseLeftButtonUp;
            m_mouseLeftButtonUpSubscribed = false;
        }

        /// <summary>
        /// A one-shot handler that detaches itself first, so each press gives at most one toggle.
        /// </summary>
        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            UnsubscribeMouseLeftButtonUp();

            // While open, a release inside the content passes through. A release outside the popup
            // child closes the popup and returns, so the toggle below cannot reopen it; this also
            // applies when m_popupChild is null.
            if (IsPopupOpen)
            {
                var isOverPopupChild = m_popupChild?.InputHitTest(e.GetPosition(m_popupChild));
                if (isOverPopupChild != null)
                {
                    var ht = VisualTreeHelper.HitTest(m_border, e.GetPosition(m_border));
                    if (ht != null && ht.VisualHit == m_border)
                    {
                    }
                    else
                    {
                        e.Handled = false;
                        return;
                    }
                }
                else
                {
                    IsPopupOpen = false;
                    e.Handled = false;
                    return;
                }
            }
            // Toggles only when the release lands over one of the tracked areas. Pressing on the
            // content and releasing elsewhere changes nothing.
            if (IsOver(e))
            {
                OpenedByClick = true;
                IsPopupOpen = !IsPopupOpen;

                e.Handled = true;

                if (IsPopupOpen)
                {
                    // Cancels a hover opening that may already be counting down.
                    StopOpenTimer();
                    if (m_popup.Child != null)
                    {                        
                        // Focusing the popup child moves keyboard focus into the popup. Its
                        // KeyDown and LostFocus then reach OnLostFocus, and Escape or Alt+F4 on
                        // the focused element closes the popup.
                        m_popupChild = m_popup.Child;
                        m_popupChild.KeyDown -= OnLostFocus;
                        m_popupChild.KeyDown += OnLostFocus;
                        m_popupChild.Focus();
                        if (Keyboard.FocusedElement != null)
                        {
                            Keyboard.FocusedElement.KeyDown -= OnFocusedKeyDown;
                            Keyboard.FocusedElement.KeyDown += OnFocusedKeyDown;
                        }
                        
                        m_popupChild.LostFocus -= OnLostFocus;
                        m_popupChild.LostFocus += OnLostFocus;
                    }
                    // Hover tracking is off while a click-opened popup is shown, so moving the
                    // pointer away does not start the close timer.
                    UnsubscribeMouseEnter();
                    UnsubscribeMouseMove();
                    UnsubscribeMouseLeave();
                }
                else
                {
                    if (m_popupChild != null)
                    {
                        m_popupChild.KeyDown -= OnLostFocus;
                        m_popupChild.LostFocus -= OnLostFocus;
                    }
                    // After a click closes the popup in tooltip mode, tracking resumes. The next
                    // move over the control restarts the open timer, so hovering reopens the popup
                    // after OpenDelayMs.
                    if (UseTooltip)
                    {
                        SubscribeMouseMove();
                        SubscribeMouseLeave();
                    }
                }
            }
        }
        
        /// <summary>
        /// The popup child's MouseEnter is not attached here; ToolTipOpenTimerOnTick attaches it
        /// when the popup opens by hover.
        /// </summary>
        private void SubscribeMouseEnter()
        {
            if (!m_mouseEnterSubscribed)
            {
                m_mouseEnterSubscribed = true;
                MouseEnter += OnMouseEnterMain;
                if (m_border != null) m_border.MouseEnter += OnMouseEnterBorder;
                if (m_adornedControl != null) m_adornedControl.MouseEnter += OnMouseEnterAdornedControl;
            }
        }

        /// <summary>
        /// Also detaches the popup child's enter handler, which SubscribeMouseEnter never attaches.
        /// </summary>
        private void UnsubscribeMouseEnter()
        {
            MouseEnter -= OnMouseEnterMain;
            if (m_border != null)
                m_border.MouseEnter -= OnMouseEnterBorder;
            if (m_adornedControl != null)
                m_adornedControl.MouseEnter -= OnMouseEnterAdornedControl;

            if (m_popupChild != null)
                m_popupChild.MouseEnter -= OnMouseEnterPopupChild;
            m_mouseEnterSubscribed = false;
        }

        /// <summary>
        /// Each enter handler clears the leave flag for its own area and starts move and leave
        /// tracking; both Subscribe calls are no-ops if already active.
        /// </summary>
        private void OnMouseEnterMain(object sender, MouseEventArgs e)
        {
            m_mouseLeavedMain = false;
            SubscribeMouseMove();
            SubscribeMouseLeave();
        }

        private void OnMouseEnterBorder(object sender, MouseEventArgs e)
        {
            m_mouseLeavedBorder = false;
            SubscribeMouseMove();
            SubscribeMouseLeave();
        }

        private void OnMouseEnterAdornedControl(object sender, MouseEventArgs e)
        {
            m_mouseLeavedAdornedControl = false;
            SubscribeMouseMove();
            SubscribeMouseLeave();
        }

        private void OnMouseEnterPopupChild(object sender, MouseEventArgs e)
        {
            m_mouseLeavedPopupChild = false;
            SubscribeMouseMove();
            SubscribeMouseLeave();
        }

        private void SubscribeMouseMove()
        {
            if (!m_mouseMoveSubscribed)
            {
                m_mouseMoveSubscribed = true;
                MouseMove += OnMouseMove;
                if (m_border != null)
                    m_border.MouseMove += OnMouseMove;
            }
        }

        private void UnsubscribeMouseMove()
        {
            MouseMove -= OnMouseMove;
            if (m_border != null)
                m_border.MouseMove -= OnMouseMove;
            m_mouseMoveSubscribed = false;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // The position is compared in screen coordinates, so MouseMove events that report no
            // real movement do nothing.
            var position = PointToScreen(Mouse.GetPosition(this));
            if (position == m_lastMousePoint)
                return;
            m_lastMousePoint = position;

            // Leaving all areas is detected here as well as by the MouseLeave handlers: every flag
            // is set, so OnMouseLeave's check passes.
            if (!IsOver(e))
            {
                m_mouseLeavedMain = true;
                m_mouseLeavedBorder = true;
                m_mouseLeavedAdornedControl = true;
                m_mouseLeavedPopupChild = true;
                OnMouseLeave();
            }
            else
            {
                if (!IsPopupOpen)
                {
                    // Each movement restarts the countdown, so the popup opens only after the
                    // pointer rests. With the default 100 ms, continuous movement keeps postponing
                    // the opening.
                    StartOpenTimer();
                }
                else
                {
                    // Returning over any area while open cancels a pending close.
                    StopCloseTimer();
                }
            }
        }

        private void SubscribeMouseLeave()
        {
            // The popup child's leave handler is not attached here; ToolTipOpenTimerOnTick
            // attaches it.
            if (!m_mouseLeaveSubscribed)
            {
                MouseLeave += OnMouseLeaveMain;
                if (m_border != null) m_border.MouseLeave += OnMouseLeaveBorder;
                if (m_adornedControl != null) m_adornedControl.MouseLeave += OnMouseLeaveAdornedControl;
                m_mouseLeaveSubscribed = true;
            }
        }

        private void UnsubscribeMouseLeave()
        {
            MouseLeave -= OnMouseLeaveMain;
            if (m_border != null)
                m_border.MouseLeave -= OnMouseLeaveBorder;
            if (m_adornedControl != null)
                m_adornedControl.MouseLeave -= OnMouseLeaveAdornedControl;
            if (m_popupChild != null)
                m_popupChild.MouseLeave -= OnMouseLeavePopupChild;
            m_mouseLeaveSubscribed = false;
        }

        private void OnMouseLeaveMain(object sender, MouseEventArgs e)
        {
            m_mouseLeavedMain = true;
            OnMouseLeave();
        }

        private void OnMouseLeaveBorder(object sender, MouseEventArgs e)
        {
            m_mouseLeavedBorder = true;
            OnMouseLeave();
        }

        private void OnMouseLeaveAdornedControl(object sender, MouseEventArgs e)
        {
            m_mouseLeavedAdornedControl = true;
            OnMouseLeave();
        }

        private void OnMouseLeavePopupChild(object sender, MouseEventArgs e)
        {
            m_mouseLeavedPopupChild = true;
            OnMouseLeave();
        }

        /// <summary>
        /// Acts only when the pointer has left every area that exists, and a missing part counts as
        /// left. The close timer starts only if it is not already running, so repeated leave events
        /// do not push the close further back.
        /// </summary>
        private void OnMouseLeave()
        {
            if (m_mouseLeavedMain && (m_border == null || m_mouseLeavedBorder) && (m_adornedControl == null || m_mouseLeavedAdornedControl) && (m_popupChild == null || m_mouseLeavedPopupChild))
            {
                StopOpenTimer();
                
                if (IsPopupOpen && (m_toolTipCloseTimer == null || !m_toolTipCloseTimer.IsEnabled))
                    StartCloseTimer();

            }
        }

        private void MouseWheelEventHandler(object sender, MouseWheelEventArgs args)
        {
            // Handles every wheel event in the window while hooked. When the pointer is over the
            // popup content, a bubbling MouseWheel is raised on the element directly under the
            // pointer once for each ScrollViewer under the pointer, so nested ScrollViewers cause
            // more than one raise.
            if (IsPopupOpen && PopupContent is UIElement content && content.IsMouseOver)
            {
                foreach (ScrollViewer scrollViewer in VisualHelper.FindChildren<ScrollViewer>(content))
                {
                    if (scrollViewer.IsMouseOver)
                    {
                        MouseWheelEventArgs mwargs = new MouseWheelEventArgs(args.MouseDevice, args.Timestamp, args.Delta);
                        mwargs.RoutedEvent = MouseWheelEvent;
                        Mouse.DirectlyOver.RaiseEvent(mwargs);
                    }
                }
            }
            // Marking the event handled stops it in every case, so the window behind the popup
            // does not scroll.
            args.Handled = true;

        }

        #endregion

        #region Timers

        /// <summary>
        /// The timer is created lazily. Stop followed by Start restarts the countdown from zero,
        /// and Tick is re-attached because StopOpenTimer detaches it.
        /// </summary>
        private void StartOpenTimer()
        {
            if (m_toolTipOpenTimer == null)
            {
                m_toolTipOpenTimer = new DispatcherTimer();
                m_toolTipOpenTimer.Interval = TimeSpan.FromMilliseconds(OpenDelayMs);
                m_toolTipOpenTimer.Tick += ToolTipOpenTimerOnTick;
            }
           
            m_toolTipOpenTimer.Stop();
            m_toolTipOpenTimer.Interval = TimeSpan.FromMilliseconds(OpenDelayMs);
            m_toolTipOpenTimer.Tick -= ToolTipOpenTimerOnTick;
            m_toolTipOpenTimer.Tick += ToolTipOpenTimerOnTick;
            m_toolTipOpenTimer.Start();
        }

        private void ToolTipOpenTimerOnTick(object sender, EventArgs e)
        {
            // Skips the tick when a click has already opened the popup.
            if (IsPopupOpen)
                return;

            IsPopupOpen = true;
            if (m_popup.Child != null)
            {
                m_popupChild = m_popup.Child;
                m_popupChild.KeyDown -= OnLostFocus;
                m_popupChild.KeyDown += OnLostFocus;
                m_popupChild.Focus();
                m_popupChild.LostFocus -= OnLostFocus;
                m_popupChild.LostFocus += OnLostFocus;
                // Enter and leave handlers on the popup content count it as a hovered area, so
                // moving from the control into the popup keeps it open.
                m_popupChild.MouseEnter -= OnMouseEnterPopupChild;
                m_popupChild.MouseEnter += OnMouseEnterPopupChild;
                m_popupChild.MouseLeave -= OnMouseLeavePopupChild;
                m_popupChild.MouseLeave += OnMouseLeavePopupChild;
            }
            // Stopping here makes the timer fire once per countdown.
            m_toolTipOpenTimer.Stop();
        }

        /// <summary>
        /// Detaches Tick as well as stopping, so a tick already queued cannot open the popup;
        /// StartOpenTimer attaches it again.
        /// </summary>
        private void StopOpenTimer()
        {
            if (m_toolTipOpenTimer != null)
            {
                m_toolTipOpenTimer.Tick -= ToolTipOpenTimerOnTick;
                m_toolTipOpenTimer.Stop();
            }
        }

        /// <summary>
        /// Same pattern as StartOpenTimer, but with the fixed m_toolTipCloseDelay of 100 ms.
        /// </summary>
        private void StartCloseTimer()
        {
            if (m_toolTipCloseTimer == null)
            {
                m_toolTipCloseTimer = new DispatcherTimer();
                m_toolTipCloseTimer.Interval = m_toolTipCloseDelay;
                m_toolTipCloseTimer.Tick += ToolTipCloseTimerOnTick;
            }

            m_toolTipCloseTimer.Stop();
            m_toolTipCloseTimer.Interval = m_toolTipCloseDelay;
            m_toolTipCloseTimer.Tick -= ToolTipCloseTimerOnTick;
            m_toolTipCloseTimer.Tick += ToolTipCloseTimerOnTick;
            m_toolTipCloseTimer.Start();
        }

        /// <summary>
        /// Move and leave tracking stop, but MouseEnter stays attached in hover mode, so the next
        /// enter starts tracking again.
        /// </summary>
        private void ToolTipCloseTimerOnTick(object sender, EventArgs e)
        {
            UnsubscribeMouseMove();
            UnsubscribeMouseLeave();
            StopOpenTimer();
            IsPopupOpen = false;
            m_toolTipCloseTimer.Stop();
        }

        private void StopCloseTimer()
        {
            if (m_toolTipCloseTimer != null)
            {
                m_toolTipCloseTimer.Tick -= ToolTipCloseTimerOnTick;
                m_toolTipCloseTimer.Stop();
            }
        }
        #endregion

        #region IsOver

        /// <summary>
        /// True if the pointer hits any of five areas: the control, the border, the adorned
        /// control, the popup child or the adorner content. A missing part yields null and so
        /// counts as not hit.
        /// </summary>
        private bool IsOver(MouseEventArgs e)
        {
            bool isOverMain = InputHitTest(e.GetPosition(this)) != null;
            bool isOverBorder = m_border?.InputHitTest(e.GetPosition(m_border)) != null;
            bool isOverAdornedControl = m_adornedControl?.InputHitTest(e.GetPosition(m_adornedControl)) != null;
            bool isOverPopupChild = m_popupChild?.InputHitTest(e.GetPosition(m_popupChild)) != null;

            bool isOverAdornerContent = false;
            if (m_adornedControl?.AdornerContent != null)
                isOverAdornerContent = VisualTreeHelper.HitTest(m_adornedControl.AdornerContent, e.GetPosition(m_adornedControl.AdornerContent)) != null;
            return isOverMain || isOverBorder || isOverAdornedControl || isOverPopupChild || isOverAdornerContent;
        }

        #endregion

        #endregion
    }
}
