/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Helicopter.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class HelicopterIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("71CE7D34-28DF-45CC-846E-8E6CBE328974");

        public HelicopterIconSet()
        {
            // Every new instance overwrites the inherited m_index with 3.
            m_index = 3;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Helicopter; }
        }
    }
}
