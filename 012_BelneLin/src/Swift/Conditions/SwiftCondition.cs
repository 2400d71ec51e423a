using System.IO;
using BelneLin.Swift.Config;

namespace BelneLin.Swift.Conditions
{
    /// <summary>
    /// Condition codes of a handler; the code takes the low 7 bits of the first byte and bit 7
    /// says that another condition follows. Logical conditions share the numbering.
    /// </summary>
    public enum SwiftConditionID : byte
    {
        None = 0,
        Swift_ResultOfTheHandler = 1,
        Swift_DeltaAccelerometer = 4,
        Swift_PeakAccelerometer = 5,
        Swift_OptionBoardFeatures = 6,
        InsensetiveRxDataContainString = 7,
        FindSubArrayInRxDataWAutoInc = 8,
    }

    /// <summary>
    /// Comparisons of two operands (a device parameter number and a value).
    /// </summary>
    public enum SwiftLogicalConditionID : byte
    {
        Equal = 0x10,
        NotEqual = 0x11,
        Greater = 0x12,
        GreaterOrEqual = 0x13,
        Less = 0x14,
        LessOrEqual = 0x15,
    }

    public abstract class SwiftCondition
    {
        protected SwiftCondition(SwiftConditionID id)
        {
            ConditionID = id;
        }

        public SwiftConditionID ConditionID { get; protected set; }

        public virtual bool Validate(SwiftConfig cfg)
        {
            return true;
        }

        /// <summary>
        /// The code byte (bit 7 set unless islast), then the parameters.
        /// </summary>
        public virtual void RenderParameters(Stream stream, bool islast)
        {
            stream.WriteByte(islast ? (byte)ConditionID : (byte)((byte)ConditionID | 0x80));
        }
    }

    /// <summary>
    /// A comparison of two operands; both are sent as U32var after the code.
    /// </summary>
    public abstract class SwiftBaseLogicalCondition : SwiftCondition
    {
        protected uint m_Operand1;
        protected uint m_Operand2;

        protected SwiftBaseLogicalCondition() : this(SwiftLogicalConditionID.Equal) { }

        protected SwiftBaseLogicalCondition(SwiftLogicalConditionID condition) : base((SwiftConditionID)condition) { }

        public override void RenderParameters(Stream stream, bool islast)
        {
            base.RenderParameters(stream, islast);
            Formatter.PackU32var(stream, m_Operand1);
            Formatter.PackU32var(stream, m_Operand2);
        }
    }
}
