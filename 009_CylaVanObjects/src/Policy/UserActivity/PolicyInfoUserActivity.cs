/*
 * Info object for the user-activity policy. It adds a last-command time and brackets the base
 * update between BeginUpdate and EndUpdate.
 */
using GALVETIX.Time;

namespace CylaVan.Objects.Policy.UserActivity
{
    public class PolicyInfoUserActivity : PolicyInfoBase
    {
        #region Ñtor

        public PolicyInfoUserActivity(int policyId) : base(policyId)
        {
        }

        #endregion
        
        #region Implementation

        public DateTimeEx LastCommandTime { get; set; }

        /// <summary>
        /// EndUpdate sits in finally, so the bracket closes even when base.Update throws.
        /// </summary>
        public override void Update(PolicyInfoBase obj)
        {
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

        #endregion
    }
}
