/*
 * Base for export settings; it holds the target file name given at construction.
 */
namespace CylaVan.Objects.ImportExport
{
    public abstract class BaseExportParameters
    {
        public string Filename { get; }

        protected BaseExportParameters(string filename)
        {
            Filename = filename;
        }
    }
}
