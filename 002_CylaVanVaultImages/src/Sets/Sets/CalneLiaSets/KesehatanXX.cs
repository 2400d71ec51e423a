/*
 * Declares an army icon set of rank XX with a fixed GUID. Its caption is the literal " Kesehatan
 * XX", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class KesehatanXX : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("CC1D588C-A78C-4521-9F56-AC9300DBF83F");

        public KesehatanXX()
        {
            // Uses 23, the same m_index as the other Kesehatan ranks, so only Rank, GUID and
            // caption tell these classes apart.
            m_index = 23;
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
            get { return " Kesehatan XX"; }
        }
    }
}
