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

    /// <summary>A category by path; the order the callers give is not used here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class CategoryLocalizedAttribute : CategoryAttribute
    {
        public CategoryLocalizedAttribute(string path, int order) : base(path) { }

        protected override string GetLocalizedString(string value) => LocalizationStorage.GetLocalizedString(value);
    }

    /// <summary>Display name of a property by path; the description path the callers give is not used here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocationAttribute : LocalDisplayNameAttribute
    {
        public LocationAttribute(string namePath, string descriptionPath = null) : base(namePath) { }
    }
}
