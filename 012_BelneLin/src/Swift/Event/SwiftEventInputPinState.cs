/*
 * Exposes the parameter of an input pin event as a pin-flags value and renders it as a bit map
 * followed by the flags' own text.
 */
using System.Text;

namespace BelneLin.Swift.Event
{
    public class SwiftEventInputPinState : SwiftEventWParam
    {
        public SwiftEventInputPinState(SwiftEventTypes nEvent, uint param) : base(nEvent, param)
        {
        }

        public BelneLin.Swift.Data.SwiftInputPins InputPinState
        {
            get { return (BelneLin.Swift.Data.SwiftInputPins)Param; }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("Event: {0} Param:  ", Event);
            uint p = (uint)InputPinState;
            // Draws the 14 lowest bits, bit 0 first, as x for set and _ for clear; example: 0b101
            // gives x_x followed by eleven underscores. Bits above 13 are not drawn.
            for (int i = 0; i < 14; i++)
            {
                if ((p & (1L << i)) == 0)
                    sb.Append("_");
                else
                    sb.Append("x");
            }
            sb.AppendFormat(" {0}  ", InputPinState);
            return sb.ToString();
        }
    }
}
