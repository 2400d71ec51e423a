/*
 * Attached properties let a WPF window that draws its own chrome behave like a standard window.
 * Elements marked as caption or frame pass left mouse presses to the native window as non-client
 * messages, so the system moves, resizes, maximizes or restores the window. Boolean flags switch
 * the icon and the minimize, maximize and close buttons, applied once the native handle exists.
 * Setting ExtendDWM or UseCustomWindowStyle creates a per-window WindowStyleExtender, stored in a
 * read-only attached property, which hooks the message loop, strips WS_SYSMENU, grows the client
 * area over the frame and extends DWM glass. Static routed commands for minimize, maximize and
 * close are bound on the Window class and obey the disable flags.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using GALVETIX.Common.WPF.Framework.Base;

namespace GALVETIX.Common.WPF.Helpers
{
    /// <summary>
    /// Deriving from Freezable gives instances dependency properties (DwmEnabled) and a Dispatcher.
    /// An instance keeps the window it was last attached to, together with that window's interop
    /// helper and HwndSource.
    /// </summary>
    public class WindowStyleExtender : Freezable
    {
        /// <summary>
        /// Read-only key: only this class can assign the extender, through SetWindowStyleExtender.
        /// The change callback attaches and detaches instances.
        /// </summary>
        private static readonly DependencyPropertyKey WindowStyleExtenderPropertyKey = DependencyProperty.RegisterAttachedReadOnly("WindowStyleExtender", typeof(WindowStyleExtender), typeof(WindowStyleExtender), new PropertyMetadata(OnWindowStyleExtenderChanged));
        public static readonly DependencyProperty WindowStyleExtenderProperty = WindowStyleExtenderPropertyKey.DependencyProperty;

        /// <summary>
        /// Returns null when neither ExtendDWM nor UseCustomWindowStyle has created an extender for
        /// the window.
        /// </summary>
        public static WindowStyleExtender GetWindowStyleExtender(Window window)
        {
            return (WindowStyleExtender)window.GetValue(WindowStyleExtenderProperty);
        }

        private static void SetWindowStyleExtender(Window window, WindowStyleExtender extender)
        {
            window.SetValue(WindowStyleExtenderPropertyKey, extender);
        }

        /// <summary>
        /// The old instance is detached before the new one is attached. Style restoration is
        /// requested only when the value becomes null. For example, A to null detaches A and
        /// restores the saved style, while A to B detaches A without restoring so that B applies
        /// its own.
        /// </summary>
        private static void OnWindowStyleExtenderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = d as Window;
            if (DesignerProperties.GetIsInDesignMode(d) || window == null || e.OldValue == e.NewValue) return;

            var newExtender = e.NewValue as WindowStyleExtender;
            var oldExtender = e.OldValue as WindowStyleExtender;

            if (oldExtender != null)
                oldExtender.DetachFromWindow(window, newExtender == null);
            if (newExtender != null)
                newExtender.AttachToWindow(window);
        }

        /// <summary>
        /// Can be set on any UIElement inside the window. The change callback only runs when the
        /// value actually changes, so repeated true assignments do not subscribe the handlers
        /// twice.
        /// </summary>
        public static readonly DependencyProperty IsCaptionProperty = DependencyProperty.RegisterAttached("IsCaption", typeof(bool), typeof(WindowStyleExtender), new PropertyMetadata(OnIsCaptionChanged));
        public static bool GetIsCaption(DependencyObject d)
        {
            return (bool)d.GetValue(IsCaptionProperty);
        }
        public static void SetIsCaption(DependencyObject d, bool value)
        {
            d.SetValue(IsCaptionProperty, value);
        }
        private static void OnIsCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uie = d as UIElement;
            if (uie == null) return;

            if (GetIsCaption(d))
            {
                uie.MouseUp += element_MouseUp;
                uie.MouseDown += element_MouseDown;
            }
            else
            {
                uie.MouseUp -= element_MouseUp;
                uie.MouseDown -= element_MouseDown;
            }
        }

        private static void element_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // This goes ahead only for a left button double click, and a disabled
            // maximize button blocks it. A double-click message on the caption makes the system
            // maximize or restore the window.
            if (e.ChangedButton != MouseButton.Left || e.ClickCount != 2) return;
            // Window.GetWindow walks up from the clicked element to its hosting Window. Null means
            // the element is not in a window.
            var win = Window.GetWindow(sender as DependencyObject);
            if (win == null || GetDisableMaximizeButton(win)) return;
            // Marking the event handled stops it reaching other handlers once the message is sent.
            e.Handled = true;
            Win32.SendMessage(GetWindowHandle(win), Win32.WM_NCLBUTTONDBLCLK, new IntPtr(Win32.HT_CAPTION), IntPtr.Zero);
        }
        /// <summary>
        /// Handles single presses only; the second press of a double click is left to
        /// element_MouseUp. Sending WM_NCLBUTTONDOWN with the caption hit-test code makes the
        /// system start its own window-move loop, just as if the real title bar had been pressed.
        /// </summary>
        private static void element_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left || e.ClickCount == 2) return;
            var win = Window.GetWindow(sender as DependencyObject);
            if (win == null) return;
            e.Handled = true;
            Win32.SendMessage(GetWindowHandle(win), Win32.WM_NCLBUTTONDOWN, new IntPtr(Win32.HT_CAPTION), IntPtr.Zero);
        }

        /// <summary>
        /// A FrameElement value of Content unsubscribes the frame handler; every other value
        /// subscribes it.
        /// </summary>
        public static readonly DependencyProperty FrameElementProperty = DependencyProperty.RegisterAttached("FrameElement", typeof(FrameElement), typeof(WindowStyleExtender), new PropertyMetadata(OnFrameElementChanged));
        public static FrameElement GetFrameElement(DependencyObject d)
        {
            return (FrameElement)d.GetValue(FrameElementProperty);
        }
        public static void SetFrameElement(DependencyObject d, FrameElement value)
        {
            d.SetValue(FrameElementProperty, value);
        }

        private static void OnFrameElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uie = d as UIElement;
            if (uie == null) return;

            if (GetFrameElement(d) == FrameElement.Content)
                uie.MouseDown -= frame_MouseDown;
            else
                uie.MouseDown += frame_MouseDown;
        }

        /// <summary>
        /// The FrameElement value is cast to int and sent as the hit-test code, so the system
        /// treats the press as landing on that part of the frame. For example, an edge value starts
        /// a resize from that edge. Resizing is skipped unless the window is in the Normal state. A
        /// double click sends the double-click message instead.
        /// </summary>
        private static void frame_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left) return;
            var win = Window.GetWindow(sender as DependencyObject);
            if (win == null || win.WindowState != WindowState.Normal) return;
            e.Handled = true;
            Win32.SendMessage(GetWindowHandle(win), e.ClickCount == 2 ? Win32.WM_NCLBUTTONDBLCLK : Win32.WM_NCLBUTTONDOWN, new IntPtr((int)GetFrameElement(sender as DependencyObject)), IntPtr.Zero);
        }

        /// <summary>
        /// The four Disable* properties below share one pattern: the change callback applies the
        /// flag now if the native handle exists, otherwise when SourceInitialized fires.
        /// </summary>
        public static readonly DependencyProperty DisableIconProperty = DependencyProperty.RegisterAttached("DisableIcon", typeof(bool), typeof(WindowStyleExtender), new PropertyMetadata(OnDisableIconChanged));
        public static bool GetDisableIcon(Window w)
        {
            return (bool)w.GetValue(DisableIconProperty);
        }
        public static void SetDisableIcon(Window w, bool value)
        {
            w.SetValue(DisableIconProperty, value);
        }

        public static readonly DependencyProperty DisableMinimizeButtonProperty = DependencyProperty.RegisterAttached("DisableMinimizeButton", typeof(bool), typeof(WindowStyleExtender), new PropertyMetadata(OnDisableMinimizeButtonChanged));
        public static bool GetDisableMinimizeButton(Window w)
        {
            return (bool)w.GetValue(DisableMinimizeButtonProperty);
        }
        public static void SetDisableMinimizeButton(Window w, bool value)
        {
            w.SetValue(DisableMinimizeButtonProperty, value);
        }

        public static readonly DependencyProperty DisableMaximizeButtonProperty = DependencyProperty.RegisterAttached("DisableMaximizeButton", typeof(bool), typeof(WindowStyleExtender), new PropertyMetadata(OnDisableMaximizeButtonChanged));
        public static bool GetDisableMaximizeButton(Window w)
        {
            return (bool)w.GetValue(DisableMaximizeButtonProperty);
        }
        public static void SetDisableMaximizeButton(Window w, bool value)
        {
            w.SetValue(DisableMaximizeButtonProperty, value);
        }

        public static readonly DependencyProperty DisableCloseButtonProperty = DependencyProperty.RegisterAttached("DisableCloseButton", typeof(bool), typeof(WindowStyleExtender), new PropertyMetadata(OnDisableCloseButtonChanged));
        public static bool GetDisableCloseButton(Window w)
        {
            return (bool)w.GetValue(DisableCloseButtonProperty);
        }
        public static void SetDisableCloseButton(Window w, bool value)
        {
            w.SetValue(DisableCloseButtonProperty, value);
        }

        /// <summary>
        /// The lambda reads the current flag value when it runs, not the value at the time of the
        /// change, so a deferred handler applies whatever is set once the handle appears.
        /// </summary>
        private static void OnDisableIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var w = d as Window;
            if (w == null) return;
            EventHandler initialized = (sender, args) =>
                {
                    if (GetDisableIcon(w))
                        Win32.DisableWindowIcon(w);
                    else
                        Win32.EnableWindowIcon(w);
                };
            // A zero handle means the HWND has not been created yet, and the Win32 calls need a
            // real handle.
            if (GetWindowHandle(w) == IntPtr.Zero)
                w.SourceInitialized += initialized;
            else
                initialized(w, EventArgs.Empty);
        }

        private static void OnDisableMinimizeButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var w = d as Window;
            if (w == null) return;
            EventHandler initialized = (sender, args) =>
            {
                if (GetDisableMinimizeButton(w))
                    Win32.DisableMinimize(w);
                else
                    Win32.EnableMinimize(w);
            };
            if (GetWindowHandle(w) == IntPtr.Zero)
                w.SourceInitialized += initialized;
            else
                initialized(w, EventArgs.Empty);
        }

        private static void OnDisableMaximizeButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var w = d as Window;
            if (w == null) return;
            // Declared as null first so that the lambda can refer to itself and unsubscribe after
            // running once.
            EventHandler initialized = null;
            initialized = (sender, args) =>
            {
                if (GetDisableMaximizeButton(w))
                    Win32.DisableMaximize(w);
                else
                    Win32.EnableMaximize(w);
                w.SourceInitialized -= initialized;
            };
            if (GetWindowHandle(w) == IntPtr.Zero)
                w.SourceInitialized += initialized;
            else
                initialized(w, EventArgs.Empty);
        }

        private static void OnDisableCloseButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var w = d as Window;
            if (w == null) return;
            EventHandler initialized = (sender, args) =>
                {
                    if (GetDisableCloseButton(w))
                        Win32.DisableCloseButton(w);
                    else
                        Win32.EnableCloseButton(w);
                };
            if (GetWindowHandle(w) == IntPtr.Zero)
                w.SourceInitialized += initialized;
            else
                initialized(w, EventArgs.Empty);
        }

        /// <summary>
        /// Instance-level, read-only flag. ExtendGlass refreshes it with the system DWM composition
        /// state each time glass is applied.
        /// </summary>
        private static readonly DependencyPropertyKey DwmEnabledPropertyKey = DependencyProperty.RegisterReadOnly("DwmEnabled", typeof(bool), typeof(WindowStyleExtender), new PropertyMetadata(false));
        public static readonly DependencyProperty DwmEnabledProperty = DwmEnabledPropertyKey.DependencyProperty;
        public bool DwmEnabled
        {
            get { return (bool)GetValue(DwmEnabledProperty); }
            private set { SetValue(DwmEnabledPropertyKey, value); }
        }

        /// <summary>
        /// Creates the extender lazily. Assigning it through SetWindowStyleExtender runs
        /// AttachToWindow, which applies glass while ExtendDWM is still the default zero thickness.
        /// The real margins are then copied in and ExtendGlass runs again with them.
        /// </summary>
        public static readonly DependencyProperty ExtendDWMProperty = DependencyProperty.RegisterAttached("ExtendDWM", typeof(Thickness), typeof(WindowStyleExtender), new PropertyMetadata(new PropertyChangedCallback((sender, args) =>
            {
                var win = sender as Window;
                if (win == null) return;
                var extender = GetWindowStyleExtender(win);
                if (extender == null) SetWindowStyleExtender(win, extender = new WindowStyleExtender());
                if (extender == null || DesignerProperties.GetIsInDesignMode(extender)) return;
                extender.ExtendDWM = GetExtendDWM(win);
                // With no glass margins and no custom style left, the extender is removed. This
                // detaches it and restores the saved window style.
                if (extender.ExtendDWM.Equals(new Thickness(0)) && !extender.UseCustomWindowStyle)
                    SetWindowStyleExtender(win, null);
                else
                    extender.ExtendGlass();
            })));
        public static Thickness GetExtendDWM(Window w)
        {
            return (Thickness)w.GetValue(ExtendDWMProperty);
        }
        public static void SetExtendDWM(Window w, Thickness value)
        {
            w.SetValue(ExtendDWMProperty, value);
        }

        /// <summary>
        /// Mirrors ExtendDWM: it creates or reuses the extender, copies the flag into the instance,
        /// and removes the extender when neither feature remains in use.
        /// </summary>
        public static readonly DependencyProperty UseCustomWindowStyleProperty = DependencyProperty.RegisterAttached("UseCustomWindowStyle", typeof(bool), typeof(WindowStyleExtender), new PropertyMetadata(new PropertyChangedCallback((sender, args) =>
        {
            var win = sender as Window;
            if (win == null) return;
            var extender = GetWindowStyleExtender(win);
            if (extender == null) SetWindowStyleExtender(win, extender = new WindowStyleExtender());
            if (extender == null || DesignerProperties.GetIsInDesignMode(extender)) return;
            // The false value must be stored before the extender is cleared: RestoreWindowStyle
            // reads it to write back the saved style instead of stripping WS_SYSMENU again.
            extender.UseCustomWindowStyle = GetUseCustomWindowStyle(win);
            if (extender.ExtendDWM.Equals(new Thickness(0)) && !extender.UseCustomWindowStyle)
                SetWindowStyleExtender(win, null);
            else
                extender.UpdateCustomWindowStyle();
        })));
        public static bool GetUseCustomWindowStyle(Window w)
        {
            return (bool)w.GetValue(UseCustomWindowStyleProperty);
        }
        public static void SetUseCustomWindowStyle(Window w, bool value)
        {
            w.SetValue(UseCustomWindowStyleProperty, value);
        }

        /// <summary>
        /// Runs once, before first use of any static member, so the class command bindings are
        /// registered a single time.
        /// </summary>
        static WindowStyleExtender()
        {
            InitializeCommands();
        }

        public static ICommand MinimizeCommand { get; private set; }
        public static ICommand MaximizeCommand { get; private set; }
        public static ICommand CloseCommand { get; private set; }
        /// <summary>
        /// Class bindings on typeof(Window) let any Window handle these commands when they route to
        /// it, for example from a template button whose Command is MaximizeCommand.
        /// </summary>
        private static void InitializeCommands()
        {
            MinimizeCommand = new RoutedCommand("MinimizeCommand", typeof(Window));
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(MinimizeCommand, OnExecuteMinimizeCommand, OnCanExecuteMinimizeCommand));

            MaximizeCommand = new RoutedCommand("MaximizeCommand", typeof(Window));
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(MaximizeCommand, OnExecuteMaximizeCommand, OnCanExecuteMaximizeCommand));

            CloseCommand = new RoutedCommand("CloseCommand", typeof(Window));
            CommandManager.RegisterClassCommandBinding(typeof(Window), new CommandBinding(CloseCommand, OnExecuteCloseCommand, OnCanExecuteCloseCommand));


        }

        /// <summary>
        /// CanExecute starts false and becomes true only for a Window sender whose matching disable
        /// flag is off. Bound buttons are therefore disabled while the flag is set.
        /// </summary>
        private static void OnCanExecuteMinimizeCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            var win = sender as Window;
            if (win == null || GetDisableMinimizeButton(win)) return;
            e.CanExecute = true;
        }
        private static void OnExecuteMinimizeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var win = sender as Window;
            if (win == null) return;
            win.WindowState = WindowState.Minimized;
        }
        private static void OnCanExecuteMaximizeCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            var win = sender as Window;
            if (win == null || GetDisableMaximizeButton(win)) return;
            e.CanExecute = true;
        }
        /// <summary>
        /// Toggles between Maximized and Normal; a Minimized window is left unchanged.
        /// </summary>
        private static void OnExecuteMaximizeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var win = sender as Window;
            if (win == null) return;
            if (win.WindowState == WindowState.Maximized)
                win.WindowState = WindowState.Normal;
            else if (win.WindowState == WindowState.Normal)
                win.WindowState = WindowState.Maximized;
        }
        private static void OnCanExecuteCloseCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            var win = sender as Window;
            if (win == null || GetDisableCloseButton(win)) return;
            e.CanExecute = true;
        }
        private static void OnExecuteCloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var win = sender as Window;
            if (win == null) return;
            win.Close();
        }

        /// <summary>
        /// Compares against the 6.0 and 6.1 version numbers reported by Environment.OSVersion.
        /// </summary>
        public static bool IsOSVistaOrNewer
        {
            get { return Environment.OSVersion.Version >= new Version(6, 0); }
        }
        public static bool IsOSWindows7OrNewer
        {
            get { return Environment.OSVersion.Version >= new Version(6, 1); }
        }
        /// <summary>
        /// Returns false below major version 6 without calling the DWM API, since DWM composition
        /// exists only from version 6 onwards.
        /// </summary>
        public static bool IsDwmEnabled
        {
            get
            {
                if (Environment.OSVersion.Version.Major < 6) return false;
                bool enabled = false;
                Win32.DwmIsCompositionEnabled(ref enabled);
                return enabled;
            }
        }
        /// <summary>
        /// Uses the attached extender's helper when there is one, otherwise a new
        /// WindowInteropHelper. In both cases Handle is zero before the HWND exists, and the
        /// Disable* callbacks rely on that to defer their work.
        /// </summary>
        private static IntPtr GetWindowHandle(Window window)
        {
            var windowStyleExtender = GetWindowStyleExtender(window);
            if (windowStyleExtender == null) return new WindowInteropHelper(window).Handle;
            return windowStyleExtender.windowInteropHelper.Handle;
        }

        /// <summary>
        /// Per-instance copies of the attached values, read by WndProc, ExtendGlass and
        /// UpdateCustomWindowStyle.
        /// </summary>
        private Thickness ExtendDWM { get; set; }
        private bool UseCustomWindowStyle { get; set; }
        /// <summary>
        /// Required by Freezable for cloning; it returns a fresh, unattached instance.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new WindowStyleExtender();
        }
        private void AttachToWindow(Window window)
        {
            this.window = window;
            windowInteropHelper = new WindowInteropHelper(window);
            if (windowInteropHelper.Handle == IntPtr.Zero)
                window.SourceInitialized += window_SourceInitialized;
            else
                window_SourceInitialized(window, EventArgs.Empty);

            window.StateChanged += window_StateChanged;
            ApplyNewCustomStyle();
        }
        /// <summary>
        /// Ignores requests for a window other than the one this instance is attached to. Both
        /// event handlers are removed even if SourceInitialized has already unsubscribed itself.
        /// </summary>
        private void DetachFromWindow(Window window, bool restoreState)
        {
            if (this.window != window) return;
            if (restoreState)
                RestoreWindowStyle();
            // The HwndSource belongs to the window, so only the hook is taken off it.
            if (hwndSource != null && isHooked)
            {
                hwndSource.RemoveHook(WndProc);
                isHooked = false;
            }
            window.StateChanged -= window_StateChanged;
            window.SourceInitialized -= window_SourceInitialized;
        }
        /// <summary>
        /// The WM_NCCALCSIZE hook lets the client area cover the frame. When maximized, the root
        /// visual child is padded on all sides by the side border width from GetClientRect; for
        /// example, with a 4 px border the margin becomes 4 all around. Returning to Normal clears
        /// the padding, and Minimized changes nothing.
        /// </summary>
        private void window_StateChanged(object sender, EventArgs e)
        {
            if (window.WindowState == WindowState.Maximized)
            {
                var contentFrameworkElement = VisualTreeHelper.GetChild(window, 0) as FrameworkElement;
                if (contentFrameworkElement != null)
                    contentFrameworkElement.Margin = new Thickness(GetClientRect().Right);
                FixupWindows7Issues();
            }
            else if (window.WindowState == WindowState.Normal)
            {
                var contentFrameworkElement = VisualTreeHelper.GetChild(window, 0) as FrameworkElement;
                if (contentFrameworkElement != null)
                    contentFrameworkElement.Margin = new Thickness(0);
            }
        }

        /// <summary>
        /// Runs once per attach: it grabs the HwndSource for the new handle, applies the template
        /// so its parts exist, applies the custom style and then unsubscribes itself.
        /// </summary>
        private void window_SourceInitialized(object sender, EventArgs e)
        {
            hwndSource = HwndSource.FromHwnd(windowInteropHelper.Handle);

            window.ApplyTemplate();
            ApplyNewCustomStyle();

            window.SourceInitialized -= window_SourceInitialized;
        }

        /// <summary>
        /// The hook is added before RefreshFrame. This way the WM_NCCALCSIZE sent by
        /// SWP_FRAMECHANGED already passes through WndProc, and the frame is recomputed with the
        /// enlarged client area.
        /// </summary>
        private void ApplyNewCustomStyle()
        {
            if (windowInteropHelper.Handle == IntPtr.Zero) return;
            if (!isHooked)
            {
                hwndSource.AddHook(WndProc);
                isHooked = true;
            }
            UpdateCustomWindowStyle();
            ExtendGlass();
            this.RefreshFrame();
        }
        /// <summary>
        /// Called after UseCustomWindowStyle is false. UpdateCustomWindowStyle then writes back the
        /// saved style, and RefreshFrame makes the system recalculate the standard frame.
        /// </summary>
        private void RestoreWindowStyle()
        {
            UpdateCustomWindowStyle();
            RefreshFrame();
        }

        /// <summary>
        /// Messages not listed here, and WM_NCCALCSIZE after adjustment, are left unhandled so
        /// WPF's default processing still runs.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            handled = false;
            switch (msg)
            {
                // Passing -1 as lParam makes DefWindowProc skip repainting the non-client area on
                // activation changes, so the standard frame is not drawn over the custom chrome.
                case Win32.WM_NCACTIVATE:
                    handled = true;
                    return Win32.DefWindowProc(hwnd, msg, wParam, new IntPtr(-1));

                // A non-zero wParam means lParam points to NCCALCSIZE_PARAMS, whose first
                // rectangle is the proposed client area. Growing it by the frame sizes offsets the
                // shrinking done by default processing afterwards. For example, a top of 100 with
                // a 27 px caption-plus-border becomes 73 and returns to 100, so the client area
                // covers the whole window.
                case Win32.WM_NCCALCSIZE:
                    if (UseCustomWindowStyle && wParam != IntPtr.Zero)
                    {
                        var nccalc = (Win32.NCCALCSIZE_PARAMS)Marshal.PtrToStructure(lParam, typeof(Win32.NCCALCSIZE_PARAMS));
                        var clientRect = GetClientRect();
                        nccalc.rgrc0.Top -= (int)clientRect.Top;
                        nccalc.rgrc0.Bottom += (int)clientRect.Bottom;
                        nccalc.rgrc0.Left -= (int)clientRect.Left;
                        nccalc.rgrc0.Right += (int)clientRect.Right;
                        Marshal.StructureToPtr(nccalc, lParam, false);
                    }
                    break;

                // Composition can be switched at run time, so glass is reapplied whenever the
                // system reports a change.
                case Win32.WM_DWMCOMPOSITIONCHANGED:
                    ExtendGlass();
                    break;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// SWP_FRAMECHANGED sends WM_NCCALCSIZE; NOSIZE and NOMOVE keep the current position and
        /// size. Returns early while there is no handle.
        /// </summary>
        private void RefreshFrame()
        {
            if (windowInteropHelper.Handle == IntPtr.Zero) return;
            Win32.SetWindowPos(windowInteropHelper.Handle, IntPtr.Zero, 0, 0, 0, 0,
                Win32.SWP_FRAMECHANGED | Win32.SWP_NOSIZE | Win32.SWP_NOMOVE);
        }
        /// <summary>
        /// Both the composition target and the window background are made transparent so the
        /// extended glass shows through. Thickness values are cast to int, so a top of 30.7 gives a
        /// 30 px glass band. With DWM off, only the window background is changed.
        /// </summary>
        private void ExtendGlass()
        {
            if (windowInteropHelper == null || windowInteropHelper.Handle == IntPtr.Zero) return;
            DwmEnabled = IsDwmEnabled;
            if (DwmEnabled)
            {
                hwndSource.CompositionTarget.BackgroundColor = Colors.Transparent;
                window.Background = Brushes.Transparent;
                Win32.MARGINS margins = new Win32.MARGINS
                {
                    cxLeftWidth = (int)ExtendDWM.Left,
                    cxRightWidth = (int)ExtendDWM.Right,
                    cyBottomHeight = (int)ExtendDWM.Bottom,
                    cyTopHeight = (int)ExtendDWM.Top
                };
                Win32.DwmExtendFrameIntoClientArea(windowInteropHelper.Handle, ref margins);
            }
            else
            {
                window.Background = Brushes.Transparent;
            }
        }
        /// <summary>
        /// In custom mode the current style is saved in wsstyle and WS_SYSMENU is cleared, which
        /// removes the system menu and caption buttons. Otherwise a saved style is written back;
        /// when wsstyle is zero, the current style is written back unchanged. Layout is then
        /// invalidated so content adapts to the new client area.
        /// </summary>
        private void UpdateCustomWindowStyle()
        {
            var win = window;
            if (win == null) return;
            int style = Win32.GetWindowLong(windowInteropHelper.Handle, Win32.GWL_STYLE);

            if (UseCustomWindowStyle)
            {
                wsstyle = style;
                style &= ~Win32.WS_SYSMENU;
            }
            else if (wsstyle != 0)
            {
                style = wsstyle;
            }

            Win32.SetWindowLong(windowInteropHelper.Handle, Win32.GWL_STYLE, style);

            RefreshFrame();

            win.InvalidateArrange();
            win.InvalidateMeasure();
        }
        /// <summary>
        /// Estimates the standard frame in pixels for the window's style from SystemParameters: Top
        /// holds caption plus top border, Left and Right share one width. For example, a resizable
        /// SingleBorderWindow with a 4 px resize border, a 22 px caption and a 1 px thin border
        /// gives Top 27, Left 4, Right 4. A non-resizable None window yields all zeros.
        /// </summary>
        private Thickness GetClientRect()
        {
            int captionHeight = (int)SystemParameters.CaptionHeight;
            int leftBorderThickness = 0;
            int bottomBorderThichness = 0;
            var rect = new Thickness();


            var canSize = window.ResizeMode == ResizeMode.CanResize || window.ResizeMode == ResizeMode.CanResizeWithGrip;
            switch (window.WindowStyle)
            {
                case WindowStyle.None:
                    {
                        if (canSize)
                        {
                            // For a resizable None window, caption and bottom share one thickness,
                            // so only a border, and no title bar, is covered.
                            captionHeight = bottomBorderThichness = (int)( SystemParameters.BorderWidth + SystemParameters.ThickVerticalBorderWidth);
                            leftBorderThickness = (int)(SystemParameters.BorderWidth + SystemParameters.ThickHorizontalBorderHeight);
                        }
                        else
                            captionHeight = 0;
                    }
                    break;
                case WindowStyle.SingleBorderWindow:
                    {
                        leftBorderThickness = (int)(canSize ? SystemParameters.ResizeFrameVerticalBorderWidth : SystemParameters.FixedFrameVerticalBorderWidth);
                        bottomBorderThichness = (int)(canSize ? SystemParameters.ResizeFrameHorizontalBorderHeight : SystemParameters.FixedFrameHorizontalBorderHeight);
                        captionHeight += (int)(SystemParameters.ThinHorizontalBorderHeight + leftBorderThickness);
                    }
                    break;
                case WindowStyle.ThreeDBorderWindow:
                    {
                        leftBorderThickness = (int)((canSize ? SystemParameters.ResizeFrameVerticalBorderWidth : SystemParameters.FixedFrameVerticalBorderWidth) + SystemParameters.ThickVerticalBorderWidth);
                        bottomBorderThichness = (int)((canSize ? SystemParameters.ResizeFrameHorizontalBorderHeight : SystemParameters.FixedFrameHorizontalBorderHeight) + SystemParameters.ThickHorizontalBorderHeight);
                        captionHeight += (int)(SystemParameters.ThinHorizontalBorderHeight + leftBorderThickness);
                    }
                    break;
                case WindowStyle.ToolWindow:
                    {
                        captionHeight = (int)SystemParameters.SmallCaptionHeight;
                        leftBorderThickness = (int)(canSize ? SystemParameters.ResizeFrameVerticalBorderWidth : SystemParameters.FixedFrameVerticalBorderWidth);
                        bottomBorderThichness = (int)(canSize ? SystemParameters.ResizeFrameHorizontalBorderHeight : SystemParameters.FixedFrameHorizontalBorderHeight);
                        captionHeight += (int)(SystemParameters.ThinHorizontalBorderHeight + leftBorderThickness);
                    }
                    break;
            }

            rect.Top = captionHeight;
            rect.Bottom = bottomBorderThichness;
            rect.Left = rect.Right = leftBorderThickness;
            return rect;
        }
        /// <summary>
        /// Each call with DWM on counts one attempt. It retries at Loaded priority until
        /// composition timing data is available, which resets the count. After six consecutive
        /// failures, the count stays above five, and later calls return at once.
        /// </summary>
        private void FixupWindows7Issues()
        {
            // We are attempting to fixup the Windows 7 aero issue where
            // we sometimes don't paint the background of the WPF Window.
            if (blackGlassFixupAttemptCount > 5) return;
            if (IsOSWindows7OrNewer && IsDwmEnabled)
            {
                blackGlassFixupAttemptCount++;
                bool hasValue = false;
                try
                {
                    // An exception from the timing query counts the same as no value, so it leads
                    // to another retry rather than a crash.
                    hasValue = Win32.DwmGetCompositionTimingInfo(windowInteropHelper.Handle).HasValue;
                }
                catch (Exception)
                {

                }

                if (!hasValue)
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, (System.Threading.ThreadStart)FixupWindows7Issues);
                else
                    blackGlassFixupAttemptCount = 0;
            }
        }

        private Window window;
        private WindowInteropHelper windowInteropHelper;
        /// <summary>
        /// Set in window_SourceInitialized. AddHook, RemoveHook and the composition background all
        /// go through it.
        /// </summary>
        private HwndSource hwndSource;
        /// <summary>
        /// Guards AddHook so that repeated ApplyNewCustomStyle calls register WndProc only once.
        /// </summary>
        private bool isHooked;
        private int blackGlassFixupAttemptCount = 0;
        /// <summary>
        /// The style saved before WS_SYSMENU was stripped. Zero means nothing has been saved yet.
        /// </summary>
        private int wsstyle = 0;
    }
}
