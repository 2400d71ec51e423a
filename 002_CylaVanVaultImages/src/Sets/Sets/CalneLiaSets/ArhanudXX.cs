/*
 * Declares an army icon set of rank XX with a fixed GUID. Its caption is the literal " Arhanud
 * XX", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArhanudXX : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("674E9A80-D968-438C-BE73-B248B0F44593");

        public ArhanudXX()
        {
            // Uses 24, the same m_index as the other Arhanud ranks, so only Rank, GUID and caption
            // tell these classes apart.
            m_index = 24;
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
            get { return " Arhanud XX"; }
        }
    }
}
