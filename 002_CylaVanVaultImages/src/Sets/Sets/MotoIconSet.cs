/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Moto.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class MotoIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("B194680C-227B-432e-B876-538D4EAECBBD");

        public MotoIconSet()
        {
            // Every new instance overwrites the inherited m_index with 4.
            m_index = 4;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Moto; }
        }
    }
}
