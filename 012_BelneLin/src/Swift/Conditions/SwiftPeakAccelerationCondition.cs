/*
 * Writes a peak-acceleration condition whose wire value is the square of the factor the caller
 * sets. The property squares the value on set and takes the integer square root on get.
 * RenderParameters sends the squared value after the header byte.
 */
using System;
using System.IO;

namespace BelneLin.Swift.Conditions
{
    public class SwiftPeakAccelerationCondition: SwiftCondition
    {
        /// <summary>
        /// Holds the squared value, so the default 9 reads back as a factor of 3.
        /// </summary>
        private uint m_PeakAccelerationFactor = 9;

        public SwiftPeakAccelerationCondition(): base(SwiftConditionID.Swift_PeakAccelerometer)
        {
        }
        // --------------------------------------------- 
        public uint PeakAccelerationFactor
        {
            // ---------------------------------------------
            get => (uint)Math.Sqrt(m_PeakAccelerationFactor);
            // ---------------------------------------------
            set { m_PeakAccelerationFactor = value * value; }
            // ---------------------------------------------
        }
        // ---------------------------------------------
        public override void RenderParameters(Stream stream, bool islast)
        {
            // ---------------------------------------------
            stream.WriteByte(islast ? (byte)ConditionID : (byte)((byte)ConditionID | 0x80));
            Formatter.PackU32var(stream, m_PeakAccelerationFactor);
            // ---------------------------------------------
        }
    }
}
