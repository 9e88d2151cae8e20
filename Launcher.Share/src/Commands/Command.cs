/*
 * Synchronous ICommand wrappers around an Action, with and without a typed parameter. The
 * _canExecute flag is set to true in the constructor and again after each Execute, so CanExecute
 * reports true in every case. CanExecuteChanged fires in the finally after every Execute, even
 * when the action throws and the exception is rethrown.
 */
using System;
using System.Windows.Input;

namespace Launcher.Share.Commands
{
    public class Command : ICommand
    {
        private Action Action { get; set; }

        private bool _canExecute;

        public Command(Action action)
        {
            Action = action;
            _canExecute = true;
        }

        public bool CanExecute(object parameter) => _canExecute;

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter = null)
        {
            try
            {
                Action();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _canExecute = true;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
    public class Command<TParameter> : ICommand where TParameter : class
    {
        private Action<TParameter> Action { get; set; }

        private bool _canExecute;

        public Command(Action<TParameter> action)
        {
            Action = action;
            _canExecute = true;
        }

        public bool CanExecute(object parameter) => _canExecute;

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter = null)
        {
            try
            {
                // The action runs only for a non-null parameter of type TParameter; any other
                // value is ignored, though the event below still fires.
                if (parameter != null && parameter is TParameter)
                    Action(parameter as TParameter);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                _canExecute = true;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
