/*
 * Defines the objects icon set. Its IconSetGuid returns a GUID fixed in the field below, and its
 * Caption reads Resources.IconSet_Objects on every call.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets
{
    public class ObjectIconSet : BaseObjectsIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("9F6D2D1C-41B0-492d-85D4-15BA978F2381");

        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        } 

        public override string Caption
        {
            get { return Resources.IconSet_Objects; }
        }
    }
}
