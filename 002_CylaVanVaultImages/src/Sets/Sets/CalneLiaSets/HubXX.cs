/*
 * Declares an army icon set of rank XX with a fixed GUID. Its caption is the literal " Hub XX",
 * with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class HubXX : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("60CCABE9-3E6E-4F3D-B9B6-071B930DB448");

        public HubXX()
        {
            // Uses 22, the same m_index as HubXXX, so only Rank, GUID and caption tell the two
            // classes apart.
            m_index = 22;
        }

        public override Rank Rank
        {
            get { return Rank.XX; }
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Hub XX"; }
        }
    }
}
