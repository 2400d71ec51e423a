/*
 * Declares a device icon set with a fixed GUID and a caption read from Resources.IconSet_PushBack.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    internal class TugIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("A6126ADB-A79F-4500-8634-2579B2DDB57C");

        public TugIconSet()
        {
            // Every new instance overwrites the inherited m_index with 16.
            m_index = 16;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_PushBack; }
        }
    }
}
