/*
 * Defines the outline of an importer/exporter for one import parameter type and one export
 * parameter type. Import checks the column matching first and only then calls the subclass's
 * ImportInternal, so implementations can assume every required property has a column assigned.
 */
using System.Collections.Generic;
using System.Linq;
using CylaVan.Objects.Exceptions;
using CylaVan.Objects.ImportExport.Attributes;

namespace CylaVan.Objects.ImportExport
{
    public abstract class BaseImportExport<I, E>
        where I : BaseImportParameters
        where E : BaseExportParameters
    {
        public abstract void Export(E parameters, IEnumerable<ObjectBase> objects);

        protected abstract List<IImportedObject> ImportInternal(I parameters);

        public virtual List<IImportedObject> Import(I parameters)
        {
            testRequiredColumns(parameters);
            return ImportInternal(parameters);
        }

        /// <summary>
        /// Throws RequiredColumnsNotSetException when any required collation has a null or blank
        /// column name.
        /// </summary>
        private static void testRequiredColumns(I parameters)
        {
            List<string> empty = new List<string>();
            foreach (ColumnCollation c in parameters.ColumnsMatching)
                if (c.IsRequired && string.IsNullOrWhiteSpace(c.ColumnName))
                    empty.Add(c.ColumnName);

            if (empty.Any())
                throw new RequiredColumnsNotSetException(empty);
        }
    }
}
