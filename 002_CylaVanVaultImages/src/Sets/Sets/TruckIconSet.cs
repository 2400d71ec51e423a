/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Truck.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class TruckIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("BFE0813D-212E-4e8f-A599-F7D47689946C");

        public TruckIconSet()
        {
            // Every new instance overwrites the inherited m_index with 10.
            m_index = 10;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Truck; }
        }
    }
}
