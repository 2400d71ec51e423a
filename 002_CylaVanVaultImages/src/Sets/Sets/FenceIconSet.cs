/*
 * Declares a device icon set with a fixed GUID and a caption read from Resources.IconSet_Fence.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    internal class FenceIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("A16897D4-F028-4842-8049-68CEF5D1059A");

        public FenceIconSet()
        {
            // Every new instance overwrites the inherited m_index with 29.
            m_index = 29;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Fence; }
        }
    }
}
