/*
 * Lets a caller start a task without awaiting it, passing any exception to an optional error
 * handler.
 */
using System;
using System.Threading.Tasks;

namespace ShowManager.Client.Classes
{
    public static class TaskUtilities
    {
        public static async void FireAndForgetSafeAsync(this Task task, IErrorHandler handler = null)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                // With no handler, the exception is swallowed here.
                handler?.HandleError(ex);
            }
        }
    }
}
