/*
 * Policy info for the recorder policy, holding only the policy ID.
 */
namespace CylaVan.Objects.Policy.Recorder
{
    public class PolicyInfoRecorder : PolicyInfoBase
    {
        public PolicyInfoRecorder(int policyId) : base(policyId)
        {
            // Do nothing ^_^
        }
    }
}
