using System;
using System.Windows.Input;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
	/// <summary>
	/// Generic command whose executability is fixed at construction; Execute casts the parameter to
	/// T, so a parameter of another type throws InvalidCastException.
	/// </summary>
	public class CommandHandler<T> : ICommand
	{
		private readonly Action<T> _action;
		private readonly bool _canExecute;
		public CommandHandler(Action<T> action, bool canExecute)
		{
			_action = action;
			_canExecute = canExecute;
		}

		public void Execute(object parameter)
		{
			_action((T)parameter);
		}

		public bool CanExecute(object parameter)
		{
			// Always returns the constructor value and never raises CanExecuteChanged, so bound
			// buttons never change enabled state.
			return _canExecute;
		}

		public event EventHandler CanExecuteChanged;
	}
}
