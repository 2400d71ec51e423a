/*
 * Declares a device icon set with a fixed GUID and a caption read from Resources.IconSet_FirstAid.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    internal class FirstAidIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("516092A7-E5E5-4CCC-8E09-06D12A679130");

        public FirstAidIconSet()
        {
            // Every new instance overwrites the inherited m_index with 27.
            m_index = 27;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_FirstAid; }
        }
    }
}
