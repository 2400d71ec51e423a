/*
 * Declares a device icon set with a fixed GUID and a caption read from Resources.IconSet_Ablution.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    internal class AblutionIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("27C8749A-5CAD-48E0-A738-A235B42B1E5E");

        public AblutionIconSet()
        {
            // Every new instance overwrites the inherited m_index with 31.
            m_index = 31;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Ablution; }
        }
    }
}
