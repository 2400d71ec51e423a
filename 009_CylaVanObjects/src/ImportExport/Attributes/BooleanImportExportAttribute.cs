/*
 * Converts booleans to text on export and reads them back on import, where "true", "1" or "yes"
 * are accepted in any letter case and surrounding spaces are ignored.
 */
namespace CylaVan.Objects.ImportExport.Attributes
{
    public class BooleanImportExportAttribute : BaseImportExportAttribute
    {
        public BooleanImportExportAttribute(string name) : base(name)
        {
        }

        public override string Export(object value)
        {
            return System.Convert.ToBoolean(value).ToString();
        }

        public override object Import(string value)
        {
            // Any other text, such as "no" or "2", imports as false rather than throwing.
            string val = value.ToUpper().Trim();
            return val == "TRUE" || val == "1" || val == "YES";
        }
    }
}
