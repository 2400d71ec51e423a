/*
 * Exposes the parameter of an output pin event as a pin-flags value and renders it as a bit map
 * followed by the flags' own text.
 */
using System.Text;

namespace BelneLin.Swift.Event
{
    public class SwiftEventOutputPinState : SwiftEventWParam
    {
        public SwiftEventOutputPinState(SwiftEventTypes nEvent, uint param) : base(nEvent, param)
        {
        }

        public BelneLin.Swift.Data.SwiftOutputPins SwiftOutputPins
        {
            get { return (BelneLin.Swift.Data.SwiftOutputPins)Param; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("Event: {0} Param:  ", Event);
            uint p = (uint)SwiftOutputPins;
            // Draws the 7 lowest bits, bit 0 first, as x for set and _ for clear; example: 0x41
            // gives x_____x. Higher bits are not drawn.
            for (int i = 0; i < 7; i++)
            {
                if ((p & (1L << i)) == 0)
                    sb.Append("_");
                else
                    sb.Append("x");
            }
            sb.AppendFormat(" {0}  ", SwiftOutputPins);
            return sb.ToString();
        }
    }
}
