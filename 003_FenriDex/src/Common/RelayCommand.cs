using System;
using System.Windows.Input;

namespace FenriDex.Common
{
	/// <summary>
	/// A command that can always run and hands its parameter to the given action.
	/// </summary>
	public class RelayCommand<T> : ICommand
	{
		private readonly Action<T> execute;

		public RelayCommand(Action<T> execute)
		{
			this.execute = execute;
		}

		// CanExecute never changes, so there is nothing to raise.
		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			this.execute((T)parameter);
		}
	}
}
