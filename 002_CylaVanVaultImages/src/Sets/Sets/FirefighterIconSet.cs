/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Firefighter.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class FirefighterIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("6C159D5C-9C99-45D6-8E9A-55B8717278BD");

        public FirefighterIconSet()
        {
            // Every new instance overwrites the inherited m_index with 2, not the 26 used by
            // Firefighter2IconSet.
            m_index = 2;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Firefighter; }
        }
    }
}
