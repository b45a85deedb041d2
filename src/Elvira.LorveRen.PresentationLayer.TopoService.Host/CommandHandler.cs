/*
 * ICommand that runs a parameterless action, and its generic counterpart that casts the command
 * parameter to T before running the action. CanExecute returns the value fixed at construction,
 * and CanExecuteChanged is never raised.
 */
using System;
using System.Windows.Input;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    public class CommandHandler : ICommand
    {
        private readonly Action _action;
        private readonly bool _canExecute;

        public CommandHandler(Action action, bool canExecute)
        {
            _action = action;
            _canExecute = canExecute;
        }

        /// <summary>
        /// The parameter is ignored.
        /// </summary>
        public void Execute(object parameter)
        {
            _action.Invoke();
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public event EventHandler CanExecuteChanged;
    }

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
            // A parameter not of type T throws InvalidCastException; null throws
            // NullReferenceException when T is a non-nullable value type.
            _action.Invoke((T)parameter);
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        public event EventHandler CanExecuteChanged;
    }
}
