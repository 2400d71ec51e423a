/*
 * Wraps an extended event with one unsigned parameter, stored unchanged and appended to the base
 * event's text by ToString.
 */
namespace BelneLin.Swift.Event
{
    public class SwiftAuthEvent : SwiftExtendedEvent
    {
        public SwiftAuthEvent(ExtendedEvents extEventType, uint param) : base(extEventType)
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
