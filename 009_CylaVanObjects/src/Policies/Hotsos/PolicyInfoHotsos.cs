/*
 * Per-policy runtime state for HotSOS, adding nothing to the base.
 */
namespace CylaVan.Objects.Policies.Hotsos
{
  public class PolicyInfoHotSos : PolicyInfoBase
  {
    public PolicyInfoHotSos( int policyId ) : base( policyId )
    {
    }
  }
}
