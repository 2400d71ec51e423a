/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Tank2.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class Tank2IconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("4C4A157B-D2C2-48d7-BC52-49C4769C1F5C");

        public Tank2IconSet()
        {
            // Every new instance overwrites the inherited m_index with 9, one above Tank1IconSet's
            // 8.
            m_index = 9;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Tank2; }
        }
    }
}
