/*
 * Builds a logical condition on the state of one numbered multitask. MultiTaskID is kept in
 * m_Operand1 and the wanted MultiTaskState in m_Operand2. Validate accepts IDs 1 through 32 and
 * only then defers to the base checks. RenderParameters writes the header byte, then the ID
 * shifted by a fixed offset, then the state value.
 */
using System.IO;
using BelneLin.Swift.Config;
using BelneLin.Swift.Data;

namespace BelneLin.Swift.Conditions
{
    public class SwiftLogicalConditionMultiTaskState : SwiftBaseLogicalCondition
    {
        #region Fields
        // ---------------------------------------------
        private const uint m_MultiTaskParamOffset = 0x45;
        // ---------------------------------------------
        #endregion

        #region Constructors

        // ---------------------------------------------
        public SwiftLogicalConditionMultiTaskState(SwiftLogicalConditionID condition) : base(condition)
        {

        }
        // ---------------------------------------------
        public SwiftLogicalConditionMultiTaskState() : base()
        {
        }
        // ---------------------------------------------
        #endregion

        // ---------------------------------------------
        public uint MultiTaskID
        {
            // ---------------------------------------------
            get => m_Operand1;
            // ---------------------------------------------
            set { m_Operand1 = value; }
            // ---------------------------------------------
        }
        // ---------------------------------------------
        public MultiTaskState TaskState
        {
            // ---------------------------------------------
            get => (MultiTaskState)m_Operand2;
            // ---------------------------------------------
            set { m_Operand2 = (uint)value; }
            // ---------------------------------------------
        }
        // ---------------------------------------------
        public override void RenderParameters(Stream stream, bool islast)
        {
            // ---------------------------------------------
            stream.WriteByte(islast ? (byte)ConditionID : (byte)((byte)ConditionID | 0x80));
            // The parameter number is the task ID plus 0x45, so task 1 goes out as 0x46 and task
            // 32 as 0x65.
            Formatter.PackU32var(stream, m_Operand1 + m_MultiTaskParamOffset);
            // The state is written as its numeric enum value.
            Formatter.PackU32var(stream, m_Operand2);
            // ---------------------------------------------
        }
        // ---------------------------------------------
        public override bool Validate(SwiftConfig cfg)
        {
            // ---------------------------------------------
            if (0 == MultiTaskID)
                return false;

            // Zero was rejected just above, so together these checks keep MultiTaskID in 1..32 and
            // the rendered parameter in 0x46..0x65.
            if (MultiTaskID > 32)
                return false;

            // The base class rules decide the result only after the range check has passed.
            return base.Validate(cfg);
        }
        // ---------------------------------------------
    }
}
