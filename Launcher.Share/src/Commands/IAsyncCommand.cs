/*
 * Command contracts that add an awaitable ExecuteAsync and a CanExecute without the object
 * parameter, untyped and typed by T.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace Launcher.Share.Commands
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync();
        bool CanExecute();
    }

    public interface IAsyncCommand<T> : ICommand
    {
        Task ExecuteAsync(T parameter);
        bool CanExecute(T parameter);
    }
}
