/*
 * Agenda info object; only forwards the policy ID to its base.
 */
using CylaVan.Objects.Policies;

namespace CylaVan.Objects.Policies.Agenda
{
  public class PolicyInfoAgenda : PolicyInfoBase
  {
    public PolicyInfoAgenda(int policyId) : base(policyId) { }
  }
}
