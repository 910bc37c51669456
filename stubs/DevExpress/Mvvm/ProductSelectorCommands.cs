// Stands in for DevExpress.Mvvm's commands (DelegateCommand, DelegateCommand<T>, AsyncCommand) and
// IOpenFileDialogService and the ShowMessage extension of IMessageBoxService: plain ICommand
// implementations over the given delegates.
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(T parameter) => _canExecute == null || _canExecute(parameter);

        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
            {
                _execute(parameter);
            }
        }

        /// <summary>
        /// In this stub a parameter that is not already a T reaches the delegates as default(T),
        /// unlike DevExpress's DelegateCommand&lt;T&gt;, which converts the argument to T where it
        /// can (a string "5" becomes 5 for a command of int).
        /// </summary>
        bool ICommand.CanExecute(object parameter) => CanExecute(parameter is T value ? value : default(T));

        void ICommand.Execute(object parameter) => Execute(parameter is T value ? value : default(T));
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action execute, Func<bool> canExecute = null)
            : base(_ => execute(), canExecute == null ? (Func<object, bool>)null : _ => canExecute())
        {
        }
    }

    /// <summary>
    /// Runs the task returned by the delegate; while it runs the command can't execute again.
    /// </summary>
    public class AsyncCommand : ICommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool IsExecuting { get; private set; }

        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => !IsExecuting && (_canExecute == null || _canExecute());

        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        public async Task ExecuteAsync(object parameter)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            IsExecuting = true;
            try
            {
                await _execute();
            }
            finally
            {
                IsExecuting = false;
                CommandManager.InvalidateRequerySuggested();
            }
        }
    }

    /// <summary>A view service that asks the user for a file to open.</summary>
    public interface IOpenFileDialogService
    {
        string Filter { get; set; }

        string InitialDirectory { get; set; }

        string Title { get; set; }

        bool ShowDialog();

        string GetFullFileName();
    }
}

namespace DevExpress.Mvvm
{
    /// <summary>Shortcuts of IMessageBoxService.</summary>
    public static class MessageBoxServiceExtensions
    {
        /// <summary>Shows an information message with an OK button.</summary>
        public static void ShowMessage(this IMessageBoxService service, string messageBoxText)
        {
            service.Show(messageBoxText, string.Empty, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
        }
    }
}
