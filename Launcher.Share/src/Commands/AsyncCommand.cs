/*
 * Wraps async delegates as WPF commands, in a parameterless form and a form typed by T. Each
 * instance keeps an _isExecuting flag that makes CanExecute false while its delegate runs, so a
 * second ExecuteAsync during a run is skipped. Calls through ICommand.Execute hand the task to
 * FireAndForgetSafeAsync, which routes failures to the optional IErrorHandler. After every
 * ExecuteAsync, whether it ran or was skipped, CanExecuteChanged is raised so bound controls
 * re-query.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Launcher.Share.Commands
{
    public class AsyncCommand : IAsyncCommand
    {
        /// <summary>
        /// True only from the start of _execute until it completes; the finally clears it even when
        /// the delegate throws.
        /// </summary>
        private bool _isExecuting;
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;
        private readonly IErrorHandler _errorHandler;

        public event EventHandler CanExecuteChanged;

        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null, IErrorHandler errorHandler = null)
        {
            _execute = execute;
            _canExecute = canExecute;
            _errorHandler = errorHandler;
        }

        public bool CanExecute()
        {
            // A null _canExecute counts as true, so only the running flag can block.
            return !_isExecuting && (_canExecute?.Invoke() ?? true);
        }

        /// <summary>
        /// When CanExecute is false the delegate is not called; an exception from the delegate
        /// reaches the awaiting caller after the flag is cleared.
        /// </summary>
        public async Task ExecuteAsync()
        {
            if (CanExecute())
            {
                try
                {
                    _isExecuting = true;
                    await _execute();
                }
                finally
                {
                    _isExecuting = false;
                }
            }

            RaiseCanExecuteChanged();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        #region Explicit implementations
        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute();
        }

        void ICommand.Execute(object parameter)
        {
            // ICommand.Execute is void, so the task is not awaited here; its exceptions go to
            // _errorHandler, or are dropped when none was given.
            ExecuteAsync().FireAndForgetSafeAsync(_errorHandler);
        }
        #endregion
    }

    public class AsyncCommand<T> : IAsyncCommand<T>
    {
        private bool _isExecuting;
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;
        private readonly IErrorHandler _errorHandler;

        public event EventHandler CanExecuteChanged;

        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, IErrorHandler errorHandler = null)
        {
            _execute = execute;
            _canExecute = canExecute;
            _errorHandler = errorHandler;
        }

        public bool CanExecute(T parameter)
        {
            return !_isExecuting && (_canExecute?.Invoke(parameter) ?? true);
        }

        public async Task ExecuteAsync(T parameter)
        {
            if (CanExecute(parameter))
            {
                try
                {
                    _isExecuting = true;
                    await _execute(parameter);
                }
                finally
                {
                    _isExecuting = false;
                }
            }

            RaiseCanExecuteChanged();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        #region Explicit implementations
        bool ICommand.CanExecute(object parameter)
        {
            // WPF passes an object, which is cast to T, so a parameter of another type throws
            // InvalidCastException.
            return CanExecute((T)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            ExecuteAsync((T)parameter).FireAndForgetSafeAsync(_errorHandler);
        }
        #endregion
    }
}
