/*
 * Result of importing one row: its row number, read-only success flag, error text, object, logical
 * groups and custom field values.
 */
using System;
using System.Collections.Generic;
using CylaVan.Objects.CustomFields;

namespace CylaVan.Objects.ImportExport
{
    public interface IImportedObject
    {
        uint RowId { get; set; }
        bool Success { get; }
        string Error { get; set; }

        ObjectBase Object { get; }

        List<int> LogicalGroups { get; set; }
        List<FieldValuePair> CustomFieldValues { get; set; }
    }
}
