/*
 * Info object for the user activity policy, adding a last-command time.
 */
using CylaVan.Objects.Policies;
using DateTimeEx = GALVETIX.Time.DateTimeEx;

namespace CylaVan.Objects.Policies.UserActivity
{
  public class PolicyInfoUserActivity : PolicyInfoBase
  {
    public PolicyInfoUserActivity(int policyId)
      : base(policyId)
    {

    }

    public GALVETIX.Time.DateTimeEx LastCommandTime { get; set; }

    public override void Update(PolicyInfoBase obj)
    {
      // EndUpdate runs in finally, so the update bracket closes even if base.Update throws.
      BeginUpdate();
      try
      {
        base.Update(obj);
      }
      finally
      {
        EndUpdate();
      }
    }
  }
}
