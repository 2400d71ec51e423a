/*
 * Pairs a source column name with the property chain it fills. The import/export attribute is
 * looked up once in the constructor from the leaf descriptor. With a null chain, the attribute is
 * null, PropertyName is empty and IsRequired is false.
 */
using System.ComponentModel;
using System.Linq;

namespace CylaVan.Objects.ImportExport
{
    public class ColumnCollation
    {
        public ColumnCollation(string columnName, PropertyDescriptorChain chain)
        {
            ColumnName = columnName;
            DescriptorChain = chain;
            ImportExportAttribute = Descriptor?.Attributes.OfType<Attributes.BaseImportExportAttribute>().FirstOrDefault();
        }

        public string ColumnName { get; }

        public PropertyDescriptorChain DescriptorChain { get; }

        public PropertyDescriptor Descriptor => DescriptorChain?.Descriptor;

        public Attributes.BaseImportExportAttribute ImportExportAttribute { get; }

        public string PropertyName => Descriptor == null ? string.Empty : Descriptor.DisplayName;
        public bool IsRequired => DescriptorChain?.IsRequired ?? false;
    }
}
