using System;
using System.ComponentModel;
using GALVETIX.Localization;

namespace CylaVan.Objects.Policies.EventManager.EventSources
{
    // Property-grid texts named by a path in the language file ("/Property.Name.Disk"); a path the
    // file lacks is shown as is.

    [AttributeUsage(AttributeTargets.All)]
    public class LocalDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalDisplayNameAttribute(string path) : base(path) { }

        public override string DisplayName => LocalizationStorage.GetLocalizedString(DisplayNameValue) ?? DisplayNameValue;
    }

    [AttributeUsage(AttributeTargets.All)]
    public class LocalDescriptionAttribute : DescriptionAttribute
    {
        public LocalDescriptionAttribute(string path) : base(path) { }

        public override string Description => LocalizationStorage.GetLocalizedString(DescriptionValue) ?? DescriptionValue;
    }

    /// <summary>A category by path; Order sorts the categories.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class CategoryLocalizedAttribute : CategoryAttribute
    {
        public CategoryLocalizedAttribute(string path, int order) : base(path) { Order = order; }

        public int Order { get; }

        protected override string GetLocalizedString(string value) => LocalizationStorage.GetLocalizedString(value);
    }

    /// <summary>Display name and, optionally, description of a property, both by path.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocationAttribute : DisplayNameAttribute
    {
        public LocationAttribute(string namePath, string descriptionPath = null) : base(namePath) { DescriptionPath = descriptionPath; }

        public string DescriptionPath { get; }

        public override string DisplayName => LocalizationStorage.GetLocalizedString(DisplayNameValue) ?? DisplayNameValue;

        public string Description => DescriptionPath == null ? string.Empty : LocalizationStorage.GetLocalizedString(DescriptionPath) ?? DescriptionPath;
    }
}
