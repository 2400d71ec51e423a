#if !NS_LIGHT
#endif

namespace CylaVan.Objects.Policies.ShiftRadioName
{
  public class PolicyInfoShiftRadioName : PolicyInfoBase
  {
    public PolicyInfoShiftRadioName(int policyId)
      : base(policyId)
    {

    }
  }
}
