/*
 * Attached properties that push a control collection and two styles into named parts of a
 * RadGridView template. The collection becomes the ItemsSource of PART_ControlPanelItemsControl,
 * and the styles go to PART_TopRightControl and PART_GridNameControl. Each change callback queues
 * its work on the dispatcher at Loaded priority, because the template parts may not exist yet when
 * the property is first set from XAML. A template without the named part is skipped without error.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;
using System.Windows.Threading;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid
{
    /// <summary>
    /// Обобщенный конфигуратор 
    /// </summary>
    public static class VrGridConfigurator
    {
        /// <summary>
        /// Default null. Setting null after a collection clears the control panel's ItemsSource
        /// once the queued action runs.
        /// </summary>
        public static readonly DependencyProperty CommandsProperty =
            DependencyProperty.RegisterAttached("Commands", typeof(ObservableCollection<Control>), typeof(VrGridConfigurator), new System.Windows.PropertyMetadata(null, OnCommandsChanged));
        public static ObservableCollection<Control> GetCommands(DependencyObject obj)
        {
            return (ObservableCollection<Control>)obj.GetValue(CommandsProperty);
        }

        public static void SetCommands(DependencyObject obj, ObservableCollection<Control> value)
        {
            obj.SetValue(CommandsProperty, value);
        }

        private static void OnCommandsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as Telerik.Windows.Controls.RadGridView;
            if (grid == null)
            {
                return;
            }

            // Dispatcher.CurrentDispatcher belongs to the calling thread, which for a dependency
            // property change is the grid's own thread. Loaded priority runs after pending layout
            // and render work.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                var ItemControl = grid.Template.FindName("PART_ControlPanelItemsControl", grid) as System.Windows.Controls.ItemsControl;
                if (ItemControl != null)
                {
                    // Reading the property when the action runs, rather than using e.NewValue,
                    // means several quick changes all apply the latest value.
                    var commands = GetCommands(grid);
                    // The collection itself becomes the source, so controls added to or removed
                    // from it later show up without setting the property again.
                    ItemControl.ItemsSource = commands;
                }
            }), DispatcherPriority.Loaded);            
        }

        /// <summary>
        /// The default Style is created once for the metadata and shared by every grid. Since the
        /// callback runs only on a change, the default is never pushed into the template.
        /// </summary>
        public static readonly DependencyProperty TopRightBoxStyleProperty = DependencyProperty.RegisterAttached("TopRightBoxStyle", typeof(System.Windows.Style), typeof(VrGridConfigurator),
            new System.Windows.PropertyMetadata(new Style(), OnTopRightBoxStyleChanged));

        public static Style GetTopRightBoxStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(TopRightBoxStyleProperty);
        }

        public static void SetTopRightBoxStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(TopRightBoxStyleProperty, value);
        }

        static void OnTopRightBoxStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as Telerik.Windows.Controls.RadGridView;
            if (grid == null)
            {
                return;
            }

            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                var topRightControl = grid.Template.FindName("PART_TopRightControl", grid) as System.Windows.Controls.ContentControl;
                if (topRightControl != null)
                {
                    var style = GetTopRightBoxStyle(grid);
                    // A null style assigned here clears the part's local Style, so the part falls
                    // back to its default style.
                    topRightControl.Style = style;
                }
            }), DispatcherPriority.Loaded);
        }

        public static readonly DependencyProperty GridNameBoxStyleProperty = DependencyProperty.RegisterAttached("GridNameBoxStyle", typeof(System.Windows.Style), typeof(VrGridConfigurator),
            new System.Windows.PropertyMetadata(new Style(), OnGridNameBoxStyleChanged));
        
        public static Style GetGridNameBoxStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(GridNameBoxStyleProperty);
        }

        public static void SetGridNameBoxStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(GridNameBoxStyleProperty, value);
        }


        static void OnGridNameBoxStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as Telerik.Windows.Controls.RadGridView;
            if (grid == null)
            {
                return;
            }

            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                var grnControl = grid.Template.FindName("PART_GridNameControl", grid) as System.Windows.Controls.ContentControl;
                if (grnControl != null)
                {
                    var style = GetGridNameBoxStyle(grid);
                    grnControl.Style = style;
                }
            }), DispatcherPriority.Loaded);
        }
    }
}
