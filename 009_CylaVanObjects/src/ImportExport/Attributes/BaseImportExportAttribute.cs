/*
 * Base attribute for import and export: it holds a name and flags, with Visible defaulting to
 * true, and defines conversion hooks. The instance-aware Export and Import forward to the
 * value-only overloads, which throw NotSupportedException. A subclass must therefore override at
 * least one overload for each direction it supports.
 */
using System;

namespace CylaVan.Objects.ImportExport.Attributes {
    [AttributeUsage(AttributeTargets.All)]
    public abstract class BaseImportExportAttribute : Attribute {
        public bool Visible { get; set; } = true;

        protected BaseImportExportAttribute(string name) {
            Name = name;
        }

        public string Name { get; set; }

        public bool RequiredProperty { get; set; }

        public bool Unique { get; set; }

        public bool IgnoreIfCompoundObject { get; set; }

        public virtual object DefaultUniqueValue { get; set; }

        public virtual String Export(ObjectBase instance, Object value) {
            return Export(value);
        }

        public virtual String Export(Object value) => throw new NotSupportedException();
        public virtual Object Import(ObjectBase instance, String value) {
            return Import(value);
        }

        public virtual Object Import(String value) => throw new NotSupportedException();
    }
}
