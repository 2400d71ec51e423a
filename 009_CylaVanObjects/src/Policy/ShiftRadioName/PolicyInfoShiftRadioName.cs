/*
 * Info object that adds nothing to the base; it passes only the policy ID through.
 */
namespace CylaVan.Objects.Policy.ShiftRadioName
{
    public class PolicyInfoShiftRadioName : PolicyInfoBase
    {
        #region Ñtor

        public PolicyInfoShiftRadioName(int policyId) : base(policyId)
        {
        }
        #endregion
    }
}
