/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Bus.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class BusIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("33F93F9D-1CFF-4f41-A253-B182C9D72591");

        public BusIconSet()
        {
            // Every new instance overwrites the inherited m_index with 1.
            m_index = 1;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Bus; }
        }
    }
}
