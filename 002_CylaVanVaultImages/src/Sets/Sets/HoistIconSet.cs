/*
 * Declares a device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_CateringTruck.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    internal class HoistIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("88AA0049-B11A-4E39-8B7B-29C046349CB2");

        public HoistIconSet()
        {
            // Every new instance overwrites the inherited m_index with 15.
            m_index = 15;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_CateringTruck; }
        }
    }
}
