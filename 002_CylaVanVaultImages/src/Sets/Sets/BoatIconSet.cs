/*
 * Declares a device icon set with a fixed GUID and a caption read from Resources.IconSet_Boat.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    internal class BoatIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("7B497EED-B298-454F-A9A5-AEE100788C8C");

        public BoatIconSet()
        {
            // Every new instance overwrites the inherited m_index with 17.
            m_index = 17;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Boat; }
        }
    }
}
