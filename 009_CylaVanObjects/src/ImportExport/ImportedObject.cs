/*
 * Result of importing one row: the created object, its row id and an error message, plus optional
 * logical groups and custom field values. Success is derived and is true exactly while Error is
 * null or empty.
 */
using System.Collections.Generic;
using CylaVan.Objects.CustomFields;

namespace CylaVan.Objects.ImportExport
{
    public class ImportedObject : IImportedObject
    {
        public uint RowId { get; set; }
        
        public bool Success => string.IsNullOrEmpty(Error);

        public ObjectBase Object { get; }
        
        public string Error { get; set; } = string.Empty;
        
        public List<int> LogicalGroups { get; set; }
        
        public List<FieldValuePair> CustomFieldValues { get; set; }

        public ImportedObject(ObjectBase o)
        {
            Object = o;
        }

        public ImportedObject(ObjectBase o, string error) : this(o)
        {
            Error = error;
        }
    }
}
