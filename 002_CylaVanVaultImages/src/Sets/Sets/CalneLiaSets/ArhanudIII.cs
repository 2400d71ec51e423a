/*
 * Declares an army icon set of rank III with a fixed GUID. Its caption is the literal " Arhanud
 * III", with a leading space, rather than a Resources lookup.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArhanudIII : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("AC660B55-D327-44A1-9E38-68B292A0819A");

        public ArhanudIII()
        {
            // Uses 24, the same m_index as the other Arhanud ranks, so only Rank, GUID and caption
            // tell these classes apart.
            m_index = 24;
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
            get { return " Arhanud III"; }
        }
    }
}
