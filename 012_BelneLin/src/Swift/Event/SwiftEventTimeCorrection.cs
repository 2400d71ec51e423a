/*
 * Turns the event's integer parameter into a time value through Formatter.IntToDateTime and
 * formats it for display.
 */
using System.Text;
using GALVETIX.Time;

namespace BelneLin.Swift.Event
{
    public class SwiftEventTimeCorrection : SwiftEvent
    {
        public SwiftEventTimeCorrection(SwiftEventTypes nEvent, uint param): base(nEvent)
        {
            // A failed conversion is swallowed, so construction does not throw and
            // CurrentSystenTime keeps its default value.
            try 
            {
                CurrentSystenTime = Formatter.IntToDateTime(param);
            }
            catch 
            {
            }
        }

        public DateTimeEx CurrentSystenTime { get; private set; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Event: {0} CurrentSystenTime: {1:G}  ", Event, CurrentSystenTime);
            return sb.ToString();
        }
    }
}
