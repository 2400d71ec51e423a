/*
 * Declares an army icon set of rank III with a fixed GUID. Its caption is the literal " Kesehatan
 * III", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class KesehatanIII : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("E7238CD3-7C28-4CE5-898B-4DFD4BB65486");

        public KesehatanIII()
        {
            // Uses 23, the same m_index as the other Kesehatan ranks, so only Rank, GUID and
            // caption tell these classes apart.
            m_index = 23;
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
            get { return " Kesehatan III"; }
        }
    }
}
