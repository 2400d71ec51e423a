using System;
using System.Collections.Generic;
using System.Linq;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.Sip;

namespace CylaVan.Objects.ImportExport.Attributes
{
    /// <summary>
    /// Columns that hold other objects by name; the names are looked up in the instance's
    /// collections when imported. Without an instance there is nothing to look names up in.
    /// </summary>
    public abstract class ObjectNamesImportExportAttribute : BaseImportExportAttribute
    {
        protected const string Separator = "; ";

        protected ObjectNamesImportExportAttribute(string name) : base(name) { }

        public override string Export(object value) => throw new NotSupportedException();

        public override object Import(string value) => throw new NotSupportedException();

        protected static string[] SplitNames(string value) =>
            (value ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => n.Length > 0).ToArray();
    }

    /// <summary>The logical groups an object is in, by name.</summary>
    public class LogicalGroupsImportExportAttribute : ObjectNamesImportExportAttribute
    {
        public LogicalGroupsImportExportAttribute(string name) : base(name) { }

        public override string Export(ObjectBase instance, object value) =>
            string.Join(Separator, ((IEnumerable<LogicalGroup>)value ?? new LogicalGroup[0]).Select(g => g.Name));

        public override object Import(ObjectBase instance, string value) =>
            SplitNames(value).Select(n => instance.CollectionProvider.LogicalGroups.Find(g => g.Name == n)).Where(g => g != null).ToList();
    }

    /// <summary>The dial plan (SIP profile) of an object, by name.</summary>
    public class SipProfileImportExportAttribute : ObjectNamesImportExportAttribute
    {
        public SipProfileImportExportAttribute(string name) : base(name) { }

        public override string Export(ObjectBase instance, object value) => (value as SipProfile)?.Name ?? string.Empty;

        public override object Import(ObjectBase instance, string value) =>
            string.IsNullOrEmpty(value) ? null : instance.CollectionProvider.SipProfiles.Find(p => p.Name == value);
    }

    /// <summary>The cameras (IDs) an object shows, by camera name.</summary>
    public class CamerasImportExportAttribute : ObjectNamesImportExportAttribute
    {
        public CamerasImportExportAttribute(string name) : base(name) { }

        public override string Export(ObjectBase instance, object value) =>
            string.Join(Separator, ((IEnumerable<int>)value ?? new int[0]).Select(id => instance.CollectionProvider.CameraConfigs.FindById(id)?.Name).Where(n => n != null));

        public override object Import(ObjectBase instance, string value) =>
            SplitNames(value).Select(n => instance.CollectionProvider.CameraConfigs.Find(c => c.Name == n)).Where(c => c != null).Select(c => c.ID).ToList();
    }
}
