/*
 * Receiver for exceptions from commands that run without being awaited, via
 * FireAndForgetSafeAsync.
 */
using System;

namespace Launcher.Share.Commands
{
    public interface IErrorHandler
    {
        void HandleError(Exception ex);
    }
}
