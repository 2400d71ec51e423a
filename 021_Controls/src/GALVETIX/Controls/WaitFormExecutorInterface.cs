using System;
using System.Threading.Tasks;

namespace Galvetix.Controls
{
    /// <summary>Runs an action while a wait dialog with the message is shown.</summary>
    public interface IWaitFormExecutor
    {
        Task ExecuteAsync(Func<Task> action, string message);
    }
}
