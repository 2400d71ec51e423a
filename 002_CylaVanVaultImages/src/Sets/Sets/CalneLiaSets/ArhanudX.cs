/*
 * Declares an army icon set of rank X with a fixed GUID. Its caption is the literal " Arhanud X",
 * with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArhanudX : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("BAED9CD9-9E5D-44E3-8BFA-B436E739D1E9");

        public ArhanudX()
        {
            // Uses 24, the same m_index as the other Arhanud ranks, so only Rank, GUID and caption
            // tell these classes apart.
            m_index = 24;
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
            get { return " Arhanud X"; }
        }
    }
}
