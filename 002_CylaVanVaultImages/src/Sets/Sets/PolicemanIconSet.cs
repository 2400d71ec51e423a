/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Policeman.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class PolicemanIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("7A8BCAFA-7F4B-4BD7-A74B-F1E844B1A2F7");

        public PolicemanIconSet()
        {
            // Every new instance overwrites the inherited m_index with 6.
            m_index = 6;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Policeman; }
        }
    }
}
