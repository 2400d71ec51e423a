/*
 * Lets a caller stop waiting on a task once a cancellation token fires, while the task itself
 * keeps running.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BelneLin.Monitoring.Parallel
{
  public static partial class TaskHelper
  {
    public static async Task<TResult> WithCancellation<TResult>(this Task<TResult> originalTask, CancellationToken ct)
    {
      var cancelTaskSource = new TaskCompletionSource<Void>();

      using (ct.Register(t => ((TaskCompletionSource<Void>)t).TrySetResult(default(Void)), cancelTaskSource))
      {
        // If the token fires first, the throw below abandons the still-running original task.
        if ((await Task.WhenAny(originalTask, cancelTaskSource.Task).ConfigureAwait(false)) == cancelTaskSource.Task)
        {
          ct.ThrowIfCancellationRequested();
        }
      }

      // Reached when the original task finished first, so this await returns its result or
      // rethrows its exception.
      return await originalTask;
    }
  }
}
