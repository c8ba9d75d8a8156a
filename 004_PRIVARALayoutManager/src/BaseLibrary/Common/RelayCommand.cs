/*
 * Wraps a parameterless action and an optional check as an ICommand, ignoring the command
 * parameter in both. CanExecute runs the check each time it is asked.
 */
using System;
using System.Windows.Input;

namespace BaseLibrary.Common
{
    /// <summary>
    /// A command that calls the given methods. Its enabled state is queried again only when
    /// RaiseCanExecuteChanged is called.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // A null check, as the one-argument constructor passes, leaves the command always
            // enabled.
            return this.canExecute == null || this.canExecute();
        }

        public void Execute(object parameter)
        {
            this.execute();
        }

        public void RaiseCanExecuteChanged()
        {
            // Copied to a local so that a handler removed after the null test cannot leave null to
            // invoke.
            var handler = this.CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
