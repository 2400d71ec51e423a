/*
 * Declares an army icon set of rank XXX with a fixed GUID. Its caption is the literal " Kesehatan
 * XXX", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class KesehatanXXX : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("6FF091B9-0798-454E-B220-308A62ED04D6");

        public KesehatanXXX()
        {
            // Uses 23, the same m_index as the other Kesehatan ranks, so only Rank, GUID and
            // caption tell these classes apart.
            m_index = 23;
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
            get { return " Kesehatan XXX"; }
        }
    }
}
