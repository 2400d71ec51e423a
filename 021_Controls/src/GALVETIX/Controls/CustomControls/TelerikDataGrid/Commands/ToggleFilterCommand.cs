/*
 * Clears every column filter of a RadGridView when the toggle button that invoked the command
 * becomes unchecked. The grid is taken from the button's DataContext, not from the command
 * parameter. Filter notifications are suspended around the loop so the grid is not notified column
 * by column.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid.Commands
{
    /// <summary>
    /// Команда для отключения фильтрации
    /// </summary>
    public class ToggleFilterCommand : ICommand
    {
        public static ICommand Instance { get; private set; }
        static ToggleFilterCommand()
        {
            Instance = new ToggleFilterCommand();
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            var button = parameter as ToggleButton;
            if (button != null)
            {
                // Precondition: IsChecked must be non-null here. Only the unchecked state clears
                // filters; checking the button does nothing.
                if (!button.IsChecked.Value)
                {
                    RadGridView grid = GetGrid(button.DataContext);
                    grid.FilterDescriptors.SuspendNotifications();

                    foreach (var column in grid.Columns)
                    {
                        column.ClearFilters();
                    }

                    grid.FilterDescriptors.ResumeNotifications();
                }
            }
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Returns the value cast to RadGridView. Any other value, null included, raises
        /// ArgumentException.
        /// </summary>
        RadGridView GetGrid(object parameter)
        {
            if (parameter is RadGridView)
            {
                return (RadGridView)parameter;
            }
            else
            {
                throw new ArgumentException("parameter");
            }
        }
    }
}
