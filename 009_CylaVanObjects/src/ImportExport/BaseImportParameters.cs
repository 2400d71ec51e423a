/*
 * Holds the settings shared by every import: the input stream (exposed as Filename), the
 * column-to-property matching, the type of object to create, and whether passwords in the input
 * are encrypted. All of them are fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects.ImportExport
{
    public abstract class BaseImportParameters
    {
        public Stream Filename { get; }

        public List<ColumnCollation> ColumnsMatching { get; }
            
        public Type ObjectType { get; }
        
        public bool PasswordsEncrypted { get; }

        protected BaseImportParameters(Stream stream, List<ColumnCollation> columnsMatching, Type objectType, bool passwordsEncrypted)
        {
            Filename = stream;
            ColumnsMatching = columnsMatching;
            ObjectType = objectType;
            PasswordsEncrypted = passwordsEncrypted;
        }
    }
}
