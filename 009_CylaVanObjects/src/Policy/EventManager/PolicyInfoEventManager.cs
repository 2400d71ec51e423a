/*
 * Policy info for the event manager, holding only the policy ID.
 */
namespace CylaVan.Objects.Policy.EventManager
{
	public class PolicyInfoEventManager : PolicyInfoBase
    {
	    public PolicyInfoEventManager(int policyId)
			: base(policyId)
		{
			// Do nothing ^_^
		}
	}
}
