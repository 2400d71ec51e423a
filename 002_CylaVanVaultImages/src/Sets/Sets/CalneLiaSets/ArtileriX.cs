/*
 * Declares an army icon set of rank X with a fixed GUID. Its caption is the literal " Artileri X",
 * with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArtileriX : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("A2000715-71B2-4745-8206-17FA216A0855");

        public ArtileriX()
        {
            // Uses 19, the same m_index as the other Artileri ranks, so only Rank, GUID and
            // caption tell these classes apart.
            m_index = 19;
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
            get { return " Artileri X"; }
        }
    }
}
