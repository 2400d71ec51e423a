/*
 * Builds a logical condition that tests which transport the data came from, keeping the transport
 * code in the base operand field m_Operand2. Rendering writes the header byte (the ID, with 0x80
 * added unless it is last), then the fixed parameter number 105, then the transport code.
 */
using System.IO;

namespace BelneLin.Swift.Conditions
{
	public class SwiftLogicalConditionDataSourse : SwiftBaseLogicalCondition
    {
        // ---------------------------------------------
        public enum DataTransport : byte
        {
            /// <summary>
            /// The transport codes start at 2 and are the raw values stored in m_Operand2 and
            /// written to the stream.
            /// </summary>
            Radio = 2,
            BluetoothSerial = 3,
            SerialPort = 4							
        }
        // ---------------------------------------------
        public DataTransport Source
        {
            // ---------------------------------------------
            get => (DataTransport)m_Operand2;
            // ---------------------------------------------
            set { m_Operand2 = (byte)value; }
            // ---------------------------------------------
        }

        #region Constructors

        // ---------------------------------------------
        public SwiftLogicalConditionDataSourse(SwiftLogicalConditionID condition) : base(condition)
        {

        }
        // ---------------------------------------------
        public SwiftLogicalConditionDataSourse() : base()
        {
        }
        // ---------------------------------------------
        #endregion

        // ---------------------------------------------
        public override void RenderParameters(Stream stream, bool islast)
        {
            // ---------------------------------------------
            stream.WriteByte(islast ? (byte)ConditionID : (byte)((byte)ConditionID | 0x80));
            // The parameter number here is a constant, unlike the tilt and multitask conditions,
            // which add their operand to an offset.
            Formatter.PackU32var(stream, 105);
            Formatter.PackU32var(stream, m_Operand2);
            // ---------------------------------------------
        }
        //-----------------------------------------------
    }
}
