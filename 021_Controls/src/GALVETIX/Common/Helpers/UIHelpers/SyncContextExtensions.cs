using System;
using System.Windows;
using System.Windows.Threading;

namespace GALVETIX.Common.Helpers.UIHelpers
{
    /// <summary>
    /// Runs work on the application's dispatcher thread: at once when already there or when there is
    /// no application, else synchronously through the dispatcher at the given priority.
    /// </summary>
    public static class SyncContextExtensions
    {
        public static void InvokeInDispatcherThread(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            Dispatcher dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action, priority);
        }
    }
}
