/*
 * Declares a device icon set with a fixed GUID and a caption read from Resources.IconSet_Water.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    internal class WaterIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("97F8F7E1-6E2A-467B-90A5-9D36CF909625");

        public WaterIconSet()
        {
            // Every new instance overwrites the inherited m_index with 30.
            m_index = 30;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Water; }
        }
    }
}
