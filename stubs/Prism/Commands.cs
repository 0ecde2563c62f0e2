// Stand-in for Prism's commands: a delegate runs on Execute, another answers CanExecute.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public DelegateCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            // A null canExecute means always executable here, whereas Prism's DelegateCommand
            // throws ArgumentNullException for a null delegate.
            _canExecute = canExecute ?? (() => true);
        }

        public bool CanExecute() => _canExecute();

        public void Execute() => _execute();

        public override bool CanExecute(object parameter) => CanExecute();

        public override void Execute(object parameter) => Execute();
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute ?? (_ => true);
        }

        public override bool CanExecute(object parameter) => _canExecute((T)parameter);

        public override void Execute(object parameter) => _execute((T)parameter);
    }
}
