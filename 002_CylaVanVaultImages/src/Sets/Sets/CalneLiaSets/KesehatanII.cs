/*
 * Declares an army icon set of rank II with a fixed GUID. Its caption is the literal " Kesehatan
 * II", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class KesehatanII : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("4511B372-D28F-463E-89D6-37C8194BEFD4");

        public KesehatanII()
        {
            // Uses 23, the same m_index as KesehatanIII through KesehatanXXX, so only Rank, GUID
            // and caption tell these classes apart.
            m_index = 23;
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
            get { return " Kesehatan II"; }
        }
    }
}
