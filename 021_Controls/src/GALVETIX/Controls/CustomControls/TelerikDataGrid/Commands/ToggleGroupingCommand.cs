/*
 * Removes all grouping from a RadGridView when the toggle button that invoked the command becomes
 * unchecked, finding the grid through the button's DataContext.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid.Commands
{
    /// <summary>
    /// Команда для отключения группировки
    /// </summary>
    public class ToggleGroupingCommand : ICommand
    {
        public static ICommand Instance { get; private set; }
        static ToggleGroupingCommand()
        {
            Instance = new ToggleGroupingCommand();
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            var button = parameter as ToggleButton;
            if(button != null)
            {
                // Requires IsChecked to be non-null. The checked state leaves the groups
                // untouched.
                if (!button.IsChecked.Value)
                {
                    RadGridView grid = GetGrid(button.DataContext);
                    // Suspending notifications around Clear keeps the grid from reacting to the
                    // descriptor collection until ResumeNotifications.
                    grid.GroupDescriptors.SuspendNotifications();
                    grid.GroupDescriptors.Clear();
                    grid.GroupDescriptors.ResumeNotifications();
                }
            }
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Non-grid values, null included, raise ArgumentException.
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
