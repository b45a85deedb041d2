/*
 * ICommand that runs a parameterless action. CanExecute returns the value fixed at construction,
 * and CanExecuteChanged is never raised.
 */
using System;
using System.Windows.Input;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    public class CommandHandler : ICommand
    {
        private readonly System.Action _action;
        private readonly bool _canExecute;

        public CommandHandler(System.Action action, bool canExecute)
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
}
