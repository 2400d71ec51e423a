/*
 * Declares an army icon set of rank III with a fixed GUID. Its caption is the literal " Artileri
 * III", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArtileriIII : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("F4391BF7-0D6B-4CFF-95C5-345753C96E18");

        public ArtileriIII()
        {
            // Uses 19, the same m_index as the other Artileri ranks, so only Rank, GUID and
            // caption tell these classes apart.
            m_index = 19;
        }

        public override Rank Rank
        {
            get { return Rank.III; }
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Artileri III"; }
        }
    }
}
