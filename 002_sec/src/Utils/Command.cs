using System;
using System.Windows.Input;

namespace sec
{
	/// <summary>
	/// An ICommand from an execute action and an optional can-execute function; WPF re-queries it
	/// through CommandManager.RequerySuggested.
	/// </summary>
	public class Command : ICommand
	{
		private readonly Action<object> execute;
		private readonly Func<object, bool> canExecute;

		public Command(Action<object> execute, Func<object, bool> canExecute = null)
		{
			this.execute = execute;
			this.canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged
		{
			add => CommandManager.RequerySuggested += value;
			remove => CommandManager.RequerySuggested -= value;
		}

		public bool CanExecute(object parameter) => canExecute?.Invoke(parameter) ?? true;

		public void Execute(object parameter) => execute(parameter);
	}
}
