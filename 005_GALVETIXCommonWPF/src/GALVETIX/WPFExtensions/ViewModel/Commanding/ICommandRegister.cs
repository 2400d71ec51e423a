/*
 * Binds a command to a can-execute predicate and an execute action, and unbinds it again.
 */
using System;
using System.Windows.Input;

namespace GALVETIX.WPFExtensions.ViewModel.Commanding
{
    public interface ICommandRegister
    {
        void RegisterCommand(ICommand command, Predicate<object> canExecute, Action<object> execute);

        void UnregisterCommand(ICommand command);
    }
}
