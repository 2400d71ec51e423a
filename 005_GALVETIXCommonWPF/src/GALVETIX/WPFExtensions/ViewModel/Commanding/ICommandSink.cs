/*
 * Asks whether a command can run with a parameter and runs it; both methods also return a handled
 * flag.
 */
using System.Windows.Input;

namespace GALVETIX.WPFExtensions.ViewModel.Commanding
{
    public interface ICommandSink
    {
        bool CanExecuteCommand(ICommand command, object parameter, out bool handled);
        void ExecuteCommand(ICommand command, object parameter, out bool handled);
    }
}
