using GALVETIX.AppFramework.UICore.Helpers; using GALVETIX.Common.WPF.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GALVETIX.Controls.CustomControls
{
    /// <summary>
    /// Follow steps 1a or 1b and then 2 to use this custom control in a XAML file.
    ///
    /// Step 1a) Using this custom control in a XAML file that exists in the current project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:GALVETIX.Controls.CustomControls"
    ///
    ///
    /// Step 1b) Using this custom control in a XAML file that exists in a different project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:GALVETIX.Controls.CustomControls;assembly=GALVETIX.Controls"
    ///
    /// You will also need to add a project reference from the project where the XAML file lives
    /// to this project and Rebuild to avoid compilation errors:
    ///
    ///     Right click on the target project in the Solution Explorer and
    ///     "Add Reference"->"Projects"->[Browse to and select this project]
    ///
    ///
    /// Step 2)
    /// Go ahead and use your control in the XAML file.
    ///
    ///     <MyNamespace:DockPaneControl/>
    ///
    /// </summary>
    public class DockPaneControl : ContentControl, ISavedParametersContent
    {
        /// <summary>
        /// Makes the control pick up its default style keyed on DockPaneControl, not the
        /// ContentControl style.
        /// </summary>
        static DockPaneControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DockPaneControl), new FrameworkPropertyMetadata(typeof(DockPaneControl)));
        }

        #region Variables

        /// <summary>
        /// The ContentControl that held this pane before it was undocked. It is set only while the
        /// pane floats and cleared on docking back.
        /// </summary>
        private ContentControl parent;
        private Window TempWnd;
        #endregion

        #region Property

        /// <summary>
        /// Флаг, сигнализирующий о том, что окно закрылось
        /// </summary>
        public static readonly DependencyProperty IsWindowClosedProperty =
            DependencyProperty.Register("IsWindowClosed", typeof(bool?), typeof(DockPaneControl), new PropertyMetadata(null));

        /// <summary>
        /// Three states. Null while the floating window is open. True when the window was closed by
        /// the user. False when the pane was docked back through IsDocked.
        /// </summary>
        public bool? IsWindowClosed
        {
            get { return (bool?)GetValue(IsWindowClosedProperty); }
            set { SetValue(IsWindowClosedProperty, value); }
        }

        public static readonly DependencyProperty IsDockedProperty =
       DependencyProperty.Register("IsDocked", typeof(bool), typeof(DockPaneControl),
                                   new PropertyMetadata(true, IsDockedChanged));

        public bool IsDocked
        {
            get { return (bool)GetValue(IsDockedProperty); }
            set { SetValue(IsDockedProperty, value); }
        }

        /// <summary>
        /// Only runs when IsDocked changes value. Setting the same value twice does nothing.
        /// </summary>
        private static void IsDockedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DockPaneControl obj = d as DockPaneControl;
            if (obj == null) return;
            obj.DockMethod((bool)e.NewValue);
        }

        /// <summary>
        /// false moves this control into a new owned window; true puts it back in the remembered
        /// parent and closes that window.
        /// </summary>
        internal virtual void DockMethod(bool state)
        {
            if (state)
            {
                DoShowPane(parent);
                // Must be set before ReturnToDefaultState closes the window, so that Wnd_Closed
                // leaves it false rather than true.
                if (IsWindowClosed == null)
                    IsWindowClosed = false;
                ReturnToDefaultState();
                return;
            }
            // Must be found before the content moves into the window, because Window is itself a
            // ContentControl and would then be found instead.
            parent = VisualHelper.FindAncestor<ContentControl>(this);


            // With no ContentControl ancestor nothing happens and IsDocked stays false.
            if (parent == null) return;
            var popUpWindow = new CustomWindow();
            popUpWindow.Title = "Drag & Drop Fields";
            popUpWindow.MinHeight = 600;
            popUpWindow.MinWidth = 250;
            popUpWindow.Width = 280;
            popUpWindow.MaxWidth = 340;
            popUpWindow.SizeToContent = SizeToContent.Manual;
            // Owner height minus 100, e.g. 900 gives 800. MinHeight 600 applies when the owner is
            // under 700.
            popUpWindow.Height = Window.GetWindow(parent).Height - 100;
            popUpWindow.Content = this;
            DoHidePane(parent);
            popUpWindow.Owner = Window.GetWindow(parent);
            // CenterOwner relies on Owner being set on the line above.
            popUpWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            TempWnd = popUpWindow;
            popUpWindow.Closed += Wnd_Closed;
            popUpWindow.Show();
            // Null marks the pane as floating until Wnd_Closed or a dock-back sets it.
            IsWindowClosed = null;
        }


        /// <summary>
        /// A user-closed window reaches here with IsWindowClosed still null. That marks it true and
        /// then docks the pane back through IsDocked.
        /// </summary>
        void Wnd_Closed(object sender, EventArgs e)
        {

            if (IsWindowClosed == null)
                IsWindowClosed = true;
            IsDocked = true;
        }

        public static readonly DependencyProperty HeaderProperty =
     DependencyProperty.Register("Header", typeof(string), typeof(DockPaneControl), new PropertyMetadata(""));

        /// <summary>
        /// Only a SlidePaneControl parent is changed; any other parent is left as is.
        /// </summary>
        public virtual void DoShowPane(ContentControl parent)
        {
            if (parent is SlidePaneControl)
            {
                ((SlidePaneControl)parent).IsPaneOpened = true;
                ((SlidePaneControl)parent).IsPanePinned = true;
            }
        }

		public virtual void DoHidePane(ContentControl parent)
		{
            if (parent is SlidePaneControl)
            {
                ((SlidePaneControl)parent).IsPaneOpened = false;
                ((SlidePaneControl)parent).IsPanePinned = false;
            }
        }

        public void ReturnToDefaultState()
        {
            if (parent != null && TempWnd != null)
            {
          

                // PaneContent is cleared first so that assigning this is always a change, even
                // when it already held this control.
                if (parent is SlidePaneControl)
                {
                    ((SlidePaneControl)parent).PaneContent = null;
                    ((SlidePaneControl)parent).PaneContent = this;
                    ((SlidePaneControl)parent).IsPaneOpened = true;
                    ((SlidePaneControl)parent).IsPanePinned = true;
                }

                // Detaches this control from the window before closing it, since the control now
                // belongs to the pane again.
                TempWnd.Content = null;
                TempWnd.Close();
                TempWnd = null;
                var parentWnd = Window.GetWindow(parent);
                parent = null;
            }

        }

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// This pane always reports DockControl.
        /// </summary>
        public ControlType ControlType { get { return ControlType.DockControl; } }
        #endregion

    }

}
