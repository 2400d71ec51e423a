using System.IO;

namespace BelneLin.Swift.Event
{
    /// <summary>
    /// Event codes of the device event log; the code is the first byte of an event.
    /// </summary>
    public enum SwiftEventTypes : byte
    {
        InputPinState = 1,
        OutputPinState = 2,
        BatteryDischarge = 3,
        TimeCorrection = 4,
        IndoorData = 5,
        FormsData = 6,
        TReportData = 7,
        TiedBeacon = 8,
        TxContact = 9,
        ExtendedEvent = 10,
    }

    public class SwiftEvent
    {
        public SwiftEvent(SwiftEventTypes nEvent)
        {
            Event = nEvent;
        }

        public SwiftEventTypes Event { get; }

        /// <summary>
        /// The wire form: the event code, then what the event carries.
        /// </summary>
        public virtual byte[] Render()
        {
            return new[] { (byte)Event };
        }

        public override string ToString()
        {
            return "Event: " + Event;
        }
    }

    /// <summary>
    /// An event with one parameter, sent as a U32var after the code.
    /// </summary>
    public class SwiftEventWParam : SwiftEvent
    {
        public SwiftEventWParam(SwiftEventTypes nEvent, uint param) : base(nEvent)
        {
            Param = param;
        }

        public uint Param { get; }

        public override byte[] Render()
        {
            using (var stream = new MemoryStream())
            {
                stream.WriteByte((byte)Event);
                Formatter.PackU32var(stream, Param);
                return stream.ToArray();
            }
        }
    }

    public class SwiftEventW2Param : SwiftEventWParam
    {
        public SwiftEventW2Param(SwiftEventTypes nEvent, uint param, uint param2) : base(nEvent, param)
        {
            Param2 = param2;
        }

        public uint Param2 { get; }

        public override byte[] Render()
        {
            using (var stream = new MemoryStream())
            {
                byte[] head = base.Render();
                stream.Write(head, 0, head.Length);
                Formatter.PackU32var(stream, Param2);
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// An event of the extended group; its kind follows the code as a U32var.
    /// </summary>
    public class SwiftExtendedEvent : SwiftEvent
    {
        public SwiftExtendedEvent(ExtendedEvents extEventType) : base(SwiftEventTypes.ExtendedEvent)
        {
            ExtEventType = extEventType;
        }

        public ExtendedEvents ExtEventType { get; }

        public override byte[] Render()
        {
            using (var stream = new MemoryStream())
            {
                stream.WriteByte((byte)Event);
                Formatter.PackU32var(stream, (uint)ExtEventType);
                return stream.ToArray();
            }
        }

        public override string ToString()
        {
            return "Event: " + ExtEventType;
        }
    }
}
