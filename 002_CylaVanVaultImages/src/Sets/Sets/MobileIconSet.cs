/*
 * Declares a sealed device icon set with a fixed GUID and a caption read from
 * Resources.IconSet_Mobile.
 */
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets.Sets
{
    public sealed class MobileIconSet : BaseDeviceIconSet
    {
        private readonly System.Guid m_iconSetGuid = new System.Guid("9C6FA4CD-EA1D-4ebf-B690-7625640AFD65");

        /// <summary>
        /// No constructor assigns m_index here, so it keeps whatever value the base class gives it.
        /// </summary>
        public override System.Guid IconSetGuid
        {
            get { return m_iconSetGuid; }
        }

        public override string Caption
        {
            get { return Resources.IconSet_Mobile; }
        }
    }
}
