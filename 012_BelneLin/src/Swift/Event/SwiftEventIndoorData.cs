/*
 * Formats a two-parameter indoor event, reading the first parameter as a beacon id split into
 * 16-bit halves and the second as signal quality.
 */
using System.Text;

namespace BelneLin.Swift.Event
{
    public class SwiftEventIndoorData : SwiftEventW2Param
    {
        public SwiftEventIndoorData(SwiftEventTypes nEvent, uint param, uint param2) : base(nEvent, param, param2)
        {
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Example: Param 0x0001000A gives major 1 and minor 10.
            int major = (int) ((Param >> 16) & 0xFFFF);
            int minor = (int) (Param & 0xFFFF);
            sb.AppendFormat("Event: {0} BeaconID: {1} (major: {2}; minor:{3}) SignalQuality: {4}  ",
                Event, Param, major, minor, Param2);
            return sb.ToString();
        }
    }
}
