using System;
using System.Windows.Input;

namespace GALVETIX.Common.WPF.Framework.Commands
{
    /// <summary>
    /// ICommand over an action and an optional can-execute predicate; CanExecuteChanged follows
    /// CommandManager.RequerySuggested.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> m_execute;
        private readonly Predicate<object> m_canExecute;

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            m_execute = execute ?? throw new ArgumentNullException(nameof(execute));
            m_canExecute = canExecute;
        }

        /// <summary>The command's caption, when it was made with one.</summary>
        public string Text { get; set; }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => m_canExecute == null || m_canExecute(parameter);

        public void Execute(object parameter) => m_execute(parameter);
    }

    /// <summary>Makes DelegateCommands; <see cref="Instance"/> is the one shared creator.</summary>
    public class CommandHelper : ICommandCreator
    {
        public static CommandHelper Instance { get; } = new CommandHelper();

        public ICommand NewCmd(Action<object> onDo, Predicate<object> canDo, string text) => new DelegateCommand(onDo, canDo) { Text = text };
        public ICommand NewCmd(Action<object> onDo, Predicate<object> canDo) => new DelegateCommand(onDo, canDo);
        public ICommand NewCmd(Action<object> onDo) => new DelegateCommand(onDo);
    }
}
