/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Train2.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class Train2IconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("26DEF164-88CD-4488-863A-AE85EBCEAF11");

        public Train2IconSet()
        {
            // Every new instance overwrites the inherited m_index with 11, not the 18 used by
            // Train1IconSet.
            m_index = 11;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Train2; }
        }
    }
}
