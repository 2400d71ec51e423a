/*
 * Declares an army icon set of rank XX with a fixed GUID. Its caption is the literal " Artileri
 * XX", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArtileriXX : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("86B6EFF9-FB75-48C8-9DDC-CEFF5B39B9D6");

        public ArtileriXX()
        {
            // Uses 19, the same m_index as the other Artileri ranks, so only Rank, GUID and
            // caption tell these classes apart.
            m_index = 19;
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
            get { return " Artileri XX"; }
        }
    }
}
