/*
 * Provides one shared command that loads a grid's stored layout through GridLayoutRepository, and
 * CanExecute asks that repository whether restoring is possible.
 */
using System;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid.Commands
{
    public class RestoreDefaultsCommand : ICommand
    {
        public static ICommand Instance { get; private set; }
        static RestoreDefaultsCommand()
        {
            Instance = new RestoreDefaultsCommand();
        }

        public bool CanExecute(object parameter)
        {
            // A null parameter counts as executable. Any other object that is not a RadGridView
            // reaches the repository as null.
            if(parameter == null)
            {
                return true;
            }
            return GridLayoutRepository.CanRestoreLayout(parameter as RadGridView);
        }

        public void Execute(object parameter)
        {
            GridLayoutRepository.LoadLayout(parameter as RadGridView);
        }

        public event EventHandler CanExecuteChanged;
    }
}
