/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Tank1.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class Tank1IconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("40678C36-DD0B-4fa5-A441-761B1404AB50");

        public Tank1IconSet()
        {
            // Every new instance overwrites the inherited m_index with 8, one below Tank2IconSet's
            // 9.
            m_index = 8;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Tank1; }
        }
    }
}
