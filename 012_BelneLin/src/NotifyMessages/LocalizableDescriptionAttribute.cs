using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace GALVETIX.Monitoring.Objects.MVVM.Enum
{
    /// <summary>
    /// Description of an enum member read by key from the ResourceManager of a generated resource
    /// class, so it follows the current language; the key itself stands when no text is found.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class)]
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        private readonly Type m_resourcesType;

        public LocalizableDescriptionAttribute(string resourceKey, Type resourcesType)
            : base(resourceKey)
        {
            m_resourcesType = resourcesType;
        }

        public string ResourceKey => DescriptionValue;

        public override string Description
        {
            get
            {
                var manager = m_resourcesType?.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.GetValue(null, null) as ResourceManager;
                return manager?.GetString(ResourceKey) ?? ResourceKey;
            }
        }
    }
}
