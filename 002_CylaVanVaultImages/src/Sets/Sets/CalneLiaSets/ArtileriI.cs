using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArtileriI : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("5794ECF5-9221-4048-9EA5-0A1932566A2F");

        public ArtileriI()
        {
            // Uses 19, the same m_index as ArtileriII through ArtileriXXX, so only Rank, GUID and
            // caption tell these classes apart.
            m_index = 19;
        }

        public override Rank Rank
        {
            get { return Rank.I; }
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return " Artileri I"; }
        }
    }
}
