/*
 * Runtime state for a recorder policy, holding only the policy id.
 */
namespace CylaVan.Objects.Policies.Recorder
{
    public class PolicyInfoRecorder : PolicyInfoBase
    {
        public PolicyInfoRecorder(int policyId) : base(policyId)
        {}
    }
}
