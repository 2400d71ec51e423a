/*
 * Declares an army icon set of rank XXX with a fixed GUID. Its caption is the literal " Arhanud
 * XXX", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArhanudXXX : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("1A45D8EC-078E-4E96-B495-BFD4300542DA");

        public ArhanudXXX()
        {
            // Uses 24, the same m_index as the other Arhanud ranks, so only Rank, GUID and caption
            // tell these classes apart.
            m_index = 24;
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
            get { return " Arhanud XXX"; }
        }
    }
}
