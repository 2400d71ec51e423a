using System;
using System.ComponentModel;
using System.Globalization;
using BelneLin.ServerEvents;

namespace CylaVan.Objects.Policies
{
    /// <summary>Shows a policy's condition as an expandable group of its properties.</summary>
    public class PolicyConditionConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) =>
            destinationType == typeof(string) ? string.Empty : base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>Shows a policy's notification as an expandable group of its properties.</summary>
    public class PolicyNotificationConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) =>
            destinationType == typeof(string) ? string.Empty : base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>Shows export parameters as an expandable group of their properties.</summary>
    public class ExportDataParamsConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) =>
            destinationType == typeof(string) ? string.Empty : base.ConvertTo(context, culture, value, destinationType);
    }

    public class ARSEventsTypeConverter : EnumConverter
    {
        public ARSEventsTypeConverter() : base(typeof(ARSEvents)) { }
    }

    /// <summary>Emergency events by their localized names.</summary>
    public class EmergencyEventsTypeConverter : EnumConverter
    {
        public EmergencyEventsTypeConverter() : base(typeof(EmergencyEvents)) { }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) =>
            destinationType == typeof(string) && value is EmergencyEvents e ? EnumLocalizer2.Localize(e) : base.ConvertTo(context, culture, value, destinationType);
    }
}
