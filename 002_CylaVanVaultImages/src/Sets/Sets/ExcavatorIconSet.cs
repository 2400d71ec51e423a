/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Excavator.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class ExcavatorIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("7FAF3CF3-1AA2-40FF-8D35-0A55A37DCDEC");

        public ExcavatorIconSet()
        {
            // Every new instance overwrites the inherited m_index with 14.
            m_index = 14;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Excavator; }
        }
    }
}
