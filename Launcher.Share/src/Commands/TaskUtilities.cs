/*
 * Awaits a task inside async void so callers need not await it; exceptions go to the handler, or
 * are dropped when it is null.
 */
using System;
using System.Threading.Tasks;

namespace Launcher.Share.Commands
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
                handler?.HandleError(ex);
            }
        }
    }
}
