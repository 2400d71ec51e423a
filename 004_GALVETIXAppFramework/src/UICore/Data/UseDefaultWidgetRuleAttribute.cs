namespace GALVETIX.AppFramework.UICore.Data
{
    using System;

    /// <summary>Marks a widget class that follows the default widget rules.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class UseDefaultWidgetRuleAttribute : Attribute
    {
    }
}
