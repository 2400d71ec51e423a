/*
 * Both instance-aware overrides pass the owning instance and the value straight to
 * BaseImportExportAttribute. The result is therefore whatever the base class does for a
 * compound-object property.
 */
using System;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class CompoundObjectImportExportAttribute : BaseImportExportAttribute
    {
        #region Constructors
        public CompoundObjectImportExportAttribute(String name)
            : base(name)
        {
        }
        #endregion//Constructors

        #region Overrided methods
        public override String Export(ObjectBase instance, Object value)
        {
            return base.Export(instance, value);
        }

        public override Object Import(ObjectBase instance, String value)
        {
            return base.Import(instance, value);
        }
        #endregion //Overrided methods
    }
}
