/*
 * Declares an army icon set of rank XXX with a fixed GUID. Its caption is the literal " Hub XXX",
 * with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class HubXXX : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("C96A0147-AD59-4115-92AB-78EC0C87A23A");

        public HubXXX()
        {
            // Uses 22, the same m_index as HubXX, so only Rank, GUID and caption tell the two
            // classes apart.
            m_index = 22;
        }

        public override Rank Rank
        {
            get { return Rank.XXX; }
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Hub XXX"; }
        }
    }
}
