/*
 * Wraps a delegate as a WPF ICommand: Execute calls the action with the parameter, and CanExecute
 * asks the optional predicate.
 */
using System;
using System.Windows.Input;

namespace NORMETO_WPF_UI.Method_Classes
{
    /// <summary>
    /// A command that runs the given action with the command parameter. Without canExecute it can
    /// always run.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            // A null action is refused here, so Execute never has to check for it.
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Through CommandManager.RequerySuggested, WPF asks CanExecute again whenever it
            // requeries commands, without this class raising the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
