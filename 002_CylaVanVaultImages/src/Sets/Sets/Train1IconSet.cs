/*
 * Declares a device icon set with a fixed GUID and a caption read from Resources.IconSet_Train1.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    internal class Train1IconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("5AF3B181-249C-4432-91AB-77A8079B67C2");

        public Train1IconSet()
        {
            // Every new instance overwrites the inherited m_index with 18, not the 11 used by
            // Train2IconSet.
            m_index = 18;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Train1; }
        }
    }
}
