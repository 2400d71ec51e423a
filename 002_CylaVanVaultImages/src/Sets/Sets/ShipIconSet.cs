/*
 * Declares a public device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Ship.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class ShipIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("612583AE-FFDC-499a-B199-3B1318F68185");

        public ShipIconSet()
        {
            // Every new instance overwrites the inherited m_index with 7.
            m_index = 7;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Ship; }
        }
    }
}
