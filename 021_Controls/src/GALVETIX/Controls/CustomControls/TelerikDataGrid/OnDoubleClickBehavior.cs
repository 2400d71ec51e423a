/*
 * Attached IsEnabled property that, once turned on for a RadGridView, listens for cell
 * double-clicks and forwards them to TelerikGridCommands.DoubleClickCommand. It passes the grid's
 * selected item as the parameter and the clicked element as the target. The routed command then
 * travels up from that element to whichever CommandBinding handles it.
 */
using System.Windows;
using Telerik.Windows.Controls.GridView;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid
{
    public static class OnDoubleClickBehavior
    {
        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }

        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(OnDoubleClickBehavior), new PropertyMetadata(false, OnIsEnabledChanged));

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as Telerik.Windows.Controls.RadGridView;
            if (grid == null)
            {
                return;
            }

            // The handler is added only on a false-to-true change, and any other change removes
            // it. RemoveHandler matches by method, so a new delegate instance removes the one
            // added earlier.
            if ((bool)e.NewValue && !(bool)e.OldValue)
            {
                grid.AddHandler(GridViewCellBase.CellDoubleClickEvent, new System.EventHandler<Telerik.Windows.RadRoutedEventArgs>(OnDoubleClick));
            }
            else
            {
                grid.RemoveHandler(GridViewCellBase.CellDoubleClickEvent, new System.EventHandler<Telerik.Windows.RadRoutedEventArgs>(OnDoubleClick));
            }
        }

        private static void OnDoubleClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            var grid = sender as Telerik.Windows.Controls.RadGridView;
            if( grid == null)
            {
                return;
            }

            var originalSource = e.OriginalSource as IInputElement;
            if(originalSource == null)
            {
                return;
            }

            // The parameter is the grid's SelectedItem as it stands when the double-click event
            // arrives.
            if (TelerikGridCommands.DoubleClickCommand.CanExecute(grid.SelectedItem, originalSource))
            {
                TelerikGridCommands.DoubleClickCommand.Execute(grid.SelectedItem, originalSource);
            }
        }
    }
}
