/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Portable.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class PortableIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("DB586D40-5D72-4d1b-AB5B-EDF982C51E40");

        public PortableIconSet()
        {
            // Every new instance overwrites the inherited m_index with 5.
            m_index = 5;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Portable; }
        }
    }
}
