/*
 * Converts Guid values to and from text. Export writes the boxed Guid in its default ToString
 * form, and Import reads text with Guid.TryParse. A value that is not a Guid, or text that does
 * not parse, raises a plain Exception.
 */
using System;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class GuidImportExportAttribute : BaseImportExportAttribute
    {
        #region Constructors
        public GuidImportExportAttribute(String name)
            : base(name)
        {
        }
        #endregion//Constructors

        #region Override methods
        public override String Export(Object value)
        {
            if (value is Guid)
            {
                return value.ToString();
            }
            throw new Exception("Value is not Guid");
        }

        public override Object Import(String value)
        {
            Guid result;
            Boolean parsed = Guid.TryParse(value, out result);
            if (parsed)
            {
                return result;
            }
            throw new Exception("Cannot parse guid value");
        }
        #endregion//Override methods
    }
}
