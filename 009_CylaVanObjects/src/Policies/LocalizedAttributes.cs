using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace CylaVan.Objects.Policies
{
    /// <summary>
    /// Property-grid texts read from a resource class by key; a key the class lacks is shown as is.
    /// </summary>
    internal static class ResourceText
    {
        public static string Get(string key, Type resourceType)
        {
            var manager = resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(null) as ResourceManager;
            string text = null;
            try { text = manager?.GetString(key); } catch (MissingManifestResourceException) { }
            return string.IsNullOrEmpty(text) ? key : text;
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly Type m_resourceType;

        public LocalizedDisplayNameAttribute(string key, Type resourceType) : base(key) { m_resourceType = resourceType; }

        public override string DisplayName => ResourceText.Get(DisplayNameValue, m_resourceType);
    }

    /// <summary>012's description by resource key, under the name the policy classes use.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedDescriptionAttribute : GALVETIX.Monitoring.Objects.MVVM.Enum.LocalizableDescriptionAttribute
    {
        public LocalizedDescriptionAttribute(string key, Type resourceType) : base(key, resourceType) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        private readonly Type m_resourceType;

        public LocalizedCategoryAttribute(string key, Type resourceType) : base(key) { m_resourceType = resourceType; }

        protected override string GetLocalizedString(string value) => ResourceText.Get(value, m_resourceType);
    }
}
