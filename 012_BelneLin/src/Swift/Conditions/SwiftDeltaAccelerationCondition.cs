/*
 * Writes a delta-acceleration condition as a header byte followed by the threshold. The header is
 * the condition ID, with 0x80 added unless this is the last condition, and DeltaThreshold (10 by
 * default) follows via PackU32var.
 */
using System.IO;

namespace BelneLin.Swift.Conditions
{
    public class SwiftDeltaAccelerationCondition: SwiftCondition
    {
        public uint DeltaThreshold = 10;

        public SwiftDeltaAccelerationCondition(): base(SwiftConditionID.Swift_DeltaAccelerometer)
        {
        }
        // ---------------------------------------------
        public override void RenderParameters(Stream stream, bool islast)
        {
            // ---------------------------------------------
            stream.WriteByte(islast ? (byte)ConditionID : (byte)((byte)ConditionID | 0x80));
            Formatter.PackU32var(stream, DeltaThreshold);
            // ---------------------------------------------
        }
    }
}
