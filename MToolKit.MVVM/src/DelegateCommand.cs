using System;
using System.Windows.Input;

namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// A command that runs an action with its parameter, allowed while the can-execute rule (if
    /// any) says so.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action<T> execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter is T value ? value : default);
        }

        public void Execute(object parameter)
        {
            _execute(parameter is T value ? value : default);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
