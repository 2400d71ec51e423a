/*
 * Wraps an extended event of any given type with its raw, undecoded parameter, which ToString
 * appends to the base text.
 */
namespace BelneLin.Swift.Event
{
	public class UnknownSwiftExtendedEvent : SwiftExtendedEvent
	{
		public UnknownSwiftExtendedEvent(ExtendedEvents extEventType, uint param)
			:base(extEventType)
		{ 
			Param = param;
		}

		public uint Param { get; }

		public override string ToString()
		{
			return string.Format("{0} Param {1}", base.ToString(), Param);
		}
	}
}
