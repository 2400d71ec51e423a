/*
 * Lets XAML turn on automatic scrolling for a RadGridView through an attached bool. Setting it to
 * true subscribes a shared static handler to the grid's SelectionChanged event, and that handler
 * scrolls each newly selected item into view. Setting it back to false removes the handler.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid
{
    /// <summary>
    /// Wrapper for AttachedProperty IsEnabled.
    /// Enables the automatically scrolling in case the selected item is not already visible.
    /// </summary>
    public static class AutoScrollToSelectedItem
    {
        #region Attached properties

        /// <summary>
        /// Defaults to false, so no grid is hooked until the property is explicitly set to true.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
            DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(AutoScrollToSelectedItem),
            new PropertyMetadata(false, OnIsEnabledChanged));

        #endregion

        #region Getter method

        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        #endregion

        #region Setter method

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }

        #endregion

        #region Event handler

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadGridView gridView = d as RadGridView;
            // Objects that are not RadGridView are ignored and never get a handler.
            if (gridView == null)
            {
                return;
            }

            // Only a false-to-true change subscribes; a true-to-false change unsubscribes.
            if ((bool)e.NewValue && !(bool)e.OldValue)
            {
                gridView.SelectionChanged += grid_SelectionChanged;
            }
            else
            {
                gridView.SelectionChanged -= grid_SelectionChanged;
            }

        }
        private static void grid_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            RadGridView gridView = sender as RadGridView;
            if (gridView == null)
            {
                return;
            }

            // SelectedItem is null when the selection is cleared, and then there is nothing to
            // scroll to.
            if (gridView.SelectedItem != null)
            {
                gridView.ScrollIntoView(gridView.SelectedItem);
            }

        }
        #endregion

    }
}
