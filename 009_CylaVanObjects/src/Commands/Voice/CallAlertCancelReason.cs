namespace CylaVan.Objects.Commands.Voice
{
	/// <summary>
	/// Reason of <code>Commands.Voice.CallAlertCancel</code> command.
	/// </summary>
	public enum CallAlertCancelReason : byte
	{
		/// <summary>
		/// Emergency call was accepted by the destination.
		/// </summary>
		Accepted,

		/// <summary>
		/// Emergency call was canceled via telephone keypad.
		/// </summary>
		Canceled,

		/// <summary>
		/// Destination is rejected Emergency call.
		/// </summary>
		Rejected
	}
}
