/*
 * Declares a device icon set with a fixed GUID and a caption read from Resources.IconSet_Doctor.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    internal class DoctorIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("B2E20E01-99DE-49C8-A323-1B2E45B28671");

        public DoctorIconSet()
        {
            // Every new instance overwrites the inherited m_index with 28.
            m_index = 28;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Doctor; }
        }
    }
}
