/*
 * Splits an RSSI event parameter: the low byte, negated, becomes Rssi in dB, and the bits above it
 * become RadioId.
 */
namespace BelneLin.Swift.Event
{
	public class SwiftRssiDataEvent : SwiftExtendedEvent
	{
		public SwiftRssiDataEvent(uint param)
			: base(ExtendedEvents.Rssi)
		{ 
			Rssi = -1 * (int)(param & 0xFF);
			RadioId = (int)(param >> 8);
		}

		public int Rssi { get; }
		public int RadioId { get; }

		public override string ToString()
		{
			return string.Format("{0} {1}dB RadioId: {2}", base.ToString(), Rssi, RadioId);
		}

	}
}
