/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Dumbtrack.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class DumptruckIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("2765C492-1A83-443C-82FA-25268D59706A");

        public DumptruckIconSet()
        {
            // Every new instance overwrites the inherited m_index with 13.
            m_index = 13;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Dumbtrack; }
        }
    }
}
