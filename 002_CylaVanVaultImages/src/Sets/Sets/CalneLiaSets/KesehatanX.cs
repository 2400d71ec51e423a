/*
 * Declares an army icon set of rank X with a fixed GUID. Its caption is the literal " Kesehatan
 * X", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class KesehatanX : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("6C6C44AC-98CA-4F53-B4E4-ECCD7CC7D22E");

        public KesehatanX()
        {
            // Uses 23, the same m_index as the other Kesehatan ranks, so only Rank, GUID and
            // caption tell these classes apart.
            m_index = 23;
        }

        public override Rank Rank
        {
            get { return Rank.X; }
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Kesehatan X"; }
        }
    }
}
