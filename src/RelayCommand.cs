/*
 * Adapts two delegates to ICommand so a view model can bind its actions to WPF controls: Execute
 * calls the action, and CanExecute calls the optional predicate.
 */
using System;
using System.Windows.Input;

namespace torneTec.ZalmeRa.ARConverter
{
    /// <summary>
    /// A command that relays its execution and its enabled state to delegates; WPF re-queries the
    /// enabled state whenever CommandManager.RequerySuggested is raised.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Variables

        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        #endregion

        #region Constructor

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                // Rejecting a null action here means Execute never has to check for it.
                throw new ArgumentNullException("execute");
            }

            this.execute = execute;
            this.canExecute = canExecute;
        }

        #endregion

        #region ICommand Members

        public event EventHandler CanExecuteChanged
        {
            // Handlers are passed on to CommandManager.RequerySuggested, so the command never
            // raises this event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always enabled.
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }

        #endregion
    }
}
