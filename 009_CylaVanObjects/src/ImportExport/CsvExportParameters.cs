/*
 * Export settings for CSV: the output file name plus ColumnCollations, which maps each string key
 * to the property chain whose value is written.
 */
using System.Collections.Generic;

namespace CylaVan.Objects.ImportExport
{
    public class CsvExportParameters : BaseExportParameters
    {
        public Dictionary<string, PropertyDescriptorChain> ColumnCollations { get; }

        public CsvExportParameters(string filename, Dictionary<string, PropertyDescriptorChain> columnCollations) : base(filename)
        {
            ColumnCollations = columnCollations;
        }
    }
}
