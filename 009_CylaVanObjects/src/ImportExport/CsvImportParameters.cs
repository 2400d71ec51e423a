/*
 * CSV import settings. They add the row where the data starts, fixed at construction, and the
 * field delimiter, which defaults to a comma and can be changed afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.ImportExport
{
    public class CsvImportParameters : BaseImportParameters
    {
        public int StartDataRow { get; }

        public char Delimiter { get; set; } = ',';

        public CsvImportParameters(Stream stream, List<ColumnCollation> columnsMatching, int startDataRow, Type objectType, bool passwordsEncrypted) : base(stream, columnsMatching, objectType, passwordsEncrypted)
        {
            StartDataRow = startDataRow;
        }
    }
}
