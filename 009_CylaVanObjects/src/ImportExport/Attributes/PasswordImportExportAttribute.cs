/*
 * Passes password text through unchanged in both directions. The overrides skip the empty-text and
 * length checks of the base string class, so a MaxLength given to the second constructor is stored
 * but never applied on Import.
 */
using System;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class PasswordImportExportAttribute : StringImportExportAttribute
    {
        #region Constructors
        public PasswordImportExportAttribute(String name)
            : base(name)
        {
        }

        public PasswordImportExportAttribute(String name, Int32 maxLength)
            : base(name, maxLength)
        {
        }
        #endregion//Constructors

        #region Override methods
        public override String Export(Object value)
        {
            return value.ToString();
        }

        public override Object Import(String value)
        {
            return value;
        }
        #endregion//Override methods
    }
}
