/*
 * Builds a logical condition on the tilt of one accelerometer axis. The axis index is kept in
 * m_Operand1 and the angle in degrees in m_Operand2. Rendering writes the header byte, then a
 * parameter number of 102 plus the axis index, then the angle turned into a fraction of 256
 * through its cosine.
 */
using System;
using System.IO;

namespace BelneLin.Swift.Conditions
{
    public class SwiftLogicalConditionTilt : SwiftBaseLogicalCondition
    {
        #region Fields
        // ---------------------------------------------
        private const uint m_TiltParamOffset = 102;
        // ---------------------------------------------
        #endregion

        #region Types
        // ---------------------------------------------
        public enum TAxis : byte
        {
            /// <summary>
            /// The axis order sets the parameter number: X gives 102, Y gives 103 and Z gives 104.
            /// </summary>
            X,
            Y,
            Z,								
        }
        // ---------------------------------------------
        #endregion

        // ---------------------------------------------
        public TAxis Axis
        {
            // ---------------------------------------------
            get => (TAxis)m_Operand1;
            // ---------------------------------------------
            set { m_Operand1 = (byte)value; }
            // ---------------------------------------------
        }
        // ---------------------------------------------
        public uint Tilt
        {
            // ---------------------------------------------
            get => m_Operand2;
            // ---------------------------------------------
            set { m_Operand2 = value; }
            // ---------------------------------------------
        }

        #region Constructors

        // ---------------------------------------------
        public SwiftLogicalConditionTilt(SwiftLogicalConditionID condition) : base(condition)
        {

        }
        // ---------------------------------------------
        public SwiftLogicalConditionTilt() : base()
        {
        }
        // ---------------------------------------------
        #endregion

        // ---------------------------------------------
        public override void RenderParameters(Stream stream, bool islast)
        {
            // ---------------------------------------------
            stream.WriteByte(islast ? (byte)ConditionID : (byte)((byte)ConditionID | 0x80));
            Formatter.PackU32var(stream, m_Operand1 + m_TiltParamOffset);
            // The value is 256 minus 256 times cos(angle), truncated toward zero. For example, 0
            // degrees gives 0, 60 gives 128 and 90 gives 256, while angles past 90 go above 256,
            // such as 180 giving 512.
            uint value = (uint)(0x100 - (int)(0x100 * Math.Cos(m_Operand2 * Math.PI / 180)));//convert angle to proportion
            Formatter.PackU32var(stream, value);
            // ---------------------------------------------
        }
        //-----------------------------------------------
    }
}
