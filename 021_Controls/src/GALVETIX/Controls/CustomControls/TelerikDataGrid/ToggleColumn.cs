/*
 * Lets XAML show or hide two grid columns by setting a nullable bool attached to the RadGridView.
 * IsNoteColumnVisible drives the column named NoteColumn, and IsDetailsColumnVisible drives the
 * one named DetailsColumn. Each change callback searches the grid's Columns for that name and
 * copies the new value into IsVisible.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid
{
    /// <summary>
    /// Сервис для привязки видимости колонки
    /// </summary>
    public static class ToggleColumn
    {
        /// <summary>
        /// The null default means the column's own IsVisible applies until a value is set.
        /// </summary>
        public static readonly DependencyProperty IsNoteColumnVisibleProperty =
            DependencyProperty.RegisterAttached("IsNoteColumnVisible", typeof(bool?), typeof(ToggleColumn),new PropertyMetadata(null, OnNoteVisibilityChanged));
        public static bool? GetIsNoteColumnVisible(DependencyObject obj)
        {
            return (bool?)obj.GetValue(IsNoteColumnVisibleProperty);
        }
        public static void SetIsNoteColumnVisible(DependencyObject obj, bool? value)
        {
            obj.SetValue(IsNoteColumnVisibleProperty, value);
        }
        /// <summary>
        /// Assigning null after a value has been set leaves the column visibility as it is.
        /// </summary>
        private static void OnNoteVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Attaching this to anything other than a RadGridView makes the cast yield null, and
            // FirstOrDefaultColumn then throws ArgumentNullException.
            var column = FirstOrDefaultColumn("NoteColumn", d as Telerik.Windows.Controls.RadGridView);
            // If the grid has no column with that name yet, the value is not applied, and only a
            // later change to the property applies it.
            if(column != null && e.NewValue != null)
            {
                column.IsVisible = (bool)e.NewValue;
            }
        }

        public static readonly DependencyProperty IsDetailsColumnVisibleProperty = DependencyProperty.RegisterAttached("IsDetailsColumnVisible", typeof(bool?), typeof(ToggleColumn),
            new PropertyMetadata(null, OnDetailsVisibilityChanged));
        public static bool? GetIsDetailsColumnVisible(DependencyObject obj)
        {
            return (bool?)obj.GetValue(IsDetailsColumnVisibleProperty);
        }
        public static void SetIsDetailsColumnVisible(DependencyObject obj, bool? value)
        {
            obj.SetValue(IsDetailsColumnVisibleProperty, value);
        }
        private static void OnDetailsVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The same rules as for the note column, applied to the column named DetailsColumn.
            var column = FirstOrDefaultColumn("DetailsColumn", d as Telerik.Windows.Controls.RadGridView);
            if (column != null && e.NewValue != null)
            {
                column.IsVisible = (bool)e.NewValue;
            }
        }

        /// <summary>
        /// Scans Columns in order and returns the first one whose Name matches, or null when none
        /// does.
        /// </summary>
        private static GridViewColumn FirstOrDefaultColumn(string name, RadGridView grid)
        {
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }

            foreach (GridViewColumn column in grid.Columns)
            {
                if (column.Name == name)
                {
                    return column;
                }
            }
            return null;
        }
    }
}
