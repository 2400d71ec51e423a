/*
 * Info object that adds nothing to the base; it only passes the descriptor's policy ID through.
 */
namespace CylaVan.Objects.Policy.BeaconFirebird
{
    public class PolicyInfoBeaconFirebird : PolicyInfoBase
    {
        #region Ñtor

        public PolicyInfoBeaconFirebird(int id) : base(id)
        {
        }
        #endregion
    }
}
