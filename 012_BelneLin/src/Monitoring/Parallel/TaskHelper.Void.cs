namespace BelneLin.Monitoring.Parallel
{
  public static partial class TaskHelper
  {
    /// <summary>
    /// Result type of a TaskCompletionSource that carries no value.
    /// </summary>
    private struct Void
    {
    }
  }
}
