// Stand-in for MoellonToolkit: written from its callers in this repository.
using System;
using System.Windows.Input;

namespace MoellonToolkit.MVVMBase
{
    /// <summary>
    /// A command made of two delegates. CanExecuteChanged follows WPF's RequerySuggested, so a
    /// command's state follows the selections it depends on without the view model raising it.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
