#if !NS_LIGHT
using GALVETIX.Map.Mapping;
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
