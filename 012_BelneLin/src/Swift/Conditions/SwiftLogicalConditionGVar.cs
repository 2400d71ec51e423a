/*
 * Exposes the two operands of a base logical condition typed as TGlobalVariable. It adds no
 * rendering or validation of its own, so the base class handles both.
 */
using BelneLin.Swift.Data;

namespace BelneLin.Swift.Conditions
{
    /// <summary>
    /// Both operands are narrowed to a byte on set and cast back to TGlobalVariable on get, so only
    /// the low eight bits of a value survive the round trip.
    /// </summary>
    public class SwiftLogicalConditionGVar: SwiftBaseLogicalCondition
    {
        #region Construct

        // ---------------------------------------------
        public SwiftLogicalConditionGVar(SwiftLogicalConditionID condition) : base(condition)
        {

        }
        // ---------------------------------------------
        public SwiftLogicalConditionGVar() : base()
        {
        }
        // ---------------------------------------------
        #endregion
        // ---------------------------------------------
        public TGlobalVariable Operand1
        {
            // ---------------------------------------------
            get => (TGlobalVariable)m_Operand1;
            // ---------------------------------------------
            set { m_Operand1 = (byte)value; }
            // ---------------------------------------------
        }
        // ---------------------------------------------
        public TGlobalVariable Operand2
        {
            // ---------------------------------------------
            get => (TGlobalVariable)m_Operand2;
            // ---------------------------------------------
            set { m_Operand2 = (byte)value; }
            // ---------------------------------------------
        }
        // ---------------------------------------------
    }
}
