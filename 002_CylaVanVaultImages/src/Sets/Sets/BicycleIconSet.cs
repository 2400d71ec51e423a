/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Bicycle.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class BicycleIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("89D47863-93D1-4a4e-B403-BB93EE31017A");

        public BicycleIconSet()
        {
            // Every new instance overwrites the inherited m_index with 12.
            m_index = 12;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Bicycle; }
        }
    }
}
