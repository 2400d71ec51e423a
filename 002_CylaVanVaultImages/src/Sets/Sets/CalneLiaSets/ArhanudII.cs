/*
 * Declares an army icon set of rank II with a fixed GUID. Its caption is the literal " Arhanud
 * II", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArhanudII : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("42E1A3FB-1B92-4726-AD92-EF195BDD1577");

        public ArhanudII()
        {
            // Uses 24, the same m_index as the other Arhanud ranks, so only Rank, GUID and caption
            // tell these classes apart.
            m_index = 24;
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
            get { return " Arhanud II"; }
        }
    }
}
