using System;
using System.Globalization;
using System.Windows.Input;

namespace BaseLibrary.Common
{
    /// <summary>
    /// A command that calls the given methods with its parameter. Its enabled state is queried
    /// again only when RaiseCanExecuteChanged is called.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public RelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute(ConvertParameter(parameter));
        }

        public void Execute(object parameter)
        {
            this.execute(ConvertParameter(parameter));
        }

        public void RaiseCanExecuteChanged()
        {
            var handler = this.CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A CommandParameter written in XAML arrives as a string, so "1" or "-1" is converted to
        /// T (for example int). A missing parameter gives default(T).
        /// </summary>
        private static T ConvertParameter(object parameter)
        {
            if (parameter == null)
            {
                return default(T);
            }
            if (parameter is T)
            {
                return (T)parameter;
            }
            return (T)Convert.ChangeType(parameter, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
