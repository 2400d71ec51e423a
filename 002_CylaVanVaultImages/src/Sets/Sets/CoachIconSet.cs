/*
 * Declares a public device icon set with a GUID held in m_guid and a caption read from
 * Resources.IconSet_Coach.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public class CoachIconSet : BaseDeviceIconSet
    {
        private System.Guid m_guid = new System.Guid("EB22D698-051B-4A6E-BD3F-3A4416F26A23");
        
        public CoachIconSet()
        {
            // Every new instance overwrites the inherited m_index with 32.
            m_index = 32;
        }

        public override System.Guid IconSetGuid
        {
            get { return m_guid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Coach; }
        }
    }
}
