/*
 * Splits a trunk system status parameter: bits 8 to 23 become SiteId, since the ushort cast drops
 * higher bits, and the low byte is cast to TStatus even when no named value matches.
 */
namespace BelneLin.Swift.Event
{
	public class SwiftTrunkSystemStatusEvent : SwiftExtendedEvent
	{
		public enum TStatus
		{
			OutOfRange = 0x40,
			SiteTrunking = 0x80,
			TrunkingStateAffiliationFailed = 0x90,
			NormalOperate = 0x98,
			InvalidStatus = 0xC0,
			StandardHunting = 0,
		}


		public SwiftTrunkSystemStatusEvent(uint param)
			: base(ExtendedEvents.TrunkSystemStatus)
		{ 
			SiteId = (ushort)(param >> 8);
			Status = (TStatus)(param & 0xFF);
		}

		public ushort SiteId { get; }
		public TStatus Status { get; }

		public override string ToString()
		{
			return string.Format("{0} SiteId:{1}, Status:{2}", base.ToString(), SiteId, Status);
		}
	}
}
