using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets.CalneLiaSets
{
    public class ArhanudI : BaseArmyIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("3C61C50A-A59B-4B62-844E-837CE80158B4");

        public ArhanudI()
        {
            // Uses 24, the same m_index as ArhanudII through ArhanudXXX, so only Rank, GUID and
            // caption tell these classes apart.
            m_index = 24;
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
            get { return " Arhanud I"; }
        }
    }
}
