/*
 * Decodes a battery event parameter whose 0x80 bit flags discharge and whose lower seven bits
 * carry the charge percentage.
 */
using System.Text;

namespace BelneLin.Swift.Event
{
    public class SwiftEventBatteryDischarge : SwiftEvent
    {
        private const byte c_dischargedFlag = 0x80; 
        private const byte c_chargeValueMask = 0x7F;

        public SwiftEventBatteryDischarge(SwiftEventTypes nEvent, uint param): base(nEvent)
        {
            // Example: param 0xC5 gives IsDischarged true and Charge 0x45, that is 69; bits above
            // the low byte are ignored.
            IsDischarged = (param & c_dischargedFlag) != 0;
            byte charge = (byte) (param & c_chargeValueMask);
            Charge = charge;
        }
        
        public bool IsDischarged { get; }
        public ushort Charge { get; }
        
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Event: {0}, IsDischarged: {1}, Charge: {2}% ", Event, IsDischarged, Charge);
            return sb.ToString();
        }
    }
}
