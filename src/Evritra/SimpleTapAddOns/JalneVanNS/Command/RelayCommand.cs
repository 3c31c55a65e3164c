/*
 * Wraps delegates as a WPF ICommand: Execute passes the parameter to the stored action, and
 * CanExecute asks the optional predicate. Change notifications come from CommandManager, so
 * callers never raise CanExecuteChanged themselves.
 */
using System;
using System.Windows.Input;

namespace Evritra.SimpleTapAddOns.JalneVanNS.Command
{
   public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute != null)
            {
                _execute = execute;
                _canExecute = canExecute;
            }
        }

        #endregion // Constructors

        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            // With no predicate supplied, the command counts as always executable.
            return _canExecute == null ? true : _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Subscribers attach to CommandManager.RequerySuggested, which WPF raises when input
            // or focus changes, prompting bound controls to call CanExecute again.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        #endregion // ICommand Members
    }
}
