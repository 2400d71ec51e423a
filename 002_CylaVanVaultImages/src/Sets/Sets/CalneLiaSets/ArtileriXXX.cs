/*
 * Declares an army icon set of rank XXX with a fixed GUID. Its caption is the literal " Artileri
 * XXX", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArtileriXXX : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("0FB9A44B-1F7A-4FE4-9757-8DBF1728E81B");

        public ArtileriXXX()
        {
            // Uses 19, the same m_index as the other Artileri ranks, so only Rank, GUID and
            // caption tell these classes apart.
            m_index = 19;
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
            get { return " Artileri XXX"; }
        }
    }
}
