/*
 * Declares an army icon set of rank II with a fixed GUID. Its caption is the literal " Artileri
 * II", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArtileriII : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("1C453F1D-A098-4247-A7CF-0E2E19801E0C");

        public ArtileriII()
        {
            // Uses 19, the same m_index as the other Artileri ranks, so only Rank, GUID and
            // caption tell these classes apart.
            m_index = 19;
        }

        public override Rank Rank
        {
            get { return Rank.II; }
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Artileri II"; }
        }
    }
}
