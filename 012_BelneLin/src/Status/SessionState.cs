/*
 * Byte-sized session state codes, numbered from zero in declared order.
 */
namespace BelneLin.Status
{
	public enum SessionState : byte
	{
		Unknown,
		Trying,
		OutRinging,
		InRinging,
		Open,
		Close,
		Busy,
		Decline,
		Error,
		Redirect,
		AllChannelsBusy,
		Hangtime,
		Queued,
		Terminated,
		Interrupted,
		/// <summary>
		/// Alias with the same value as Redirect.
		/// </summary>
		Reditect = Redirect
	}
}
