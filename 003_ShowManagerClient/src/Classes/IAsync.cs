/*
 * Declares a contract for async commands with typed parameters, and a contract for reporting
 * exceptions.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace ShowManager.Client.Classes
{
    public interface IAsyncCommand<T> : ICommand
    {
        Task ExecuteAsync(T parameter);
        bool CanExecute(T parameter);
    }

    public interface IErrorHandler
    {
        void HandleError(System.Exception ex);
    }
}
