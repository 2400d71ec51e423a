/*
 * Declares a device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Firefighter2.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    internal class Firefighter2IconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("6944A142-47A8-4481-918C-EBC1C5896011");

        public Firefighter2IconSet()
        {
            // Every new instance overwrites the inherited m_index with 26, not the 2 used by
            // FirefighterIconSet.
            m_index = 26;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Firefighter2; }
        }
    }
}
