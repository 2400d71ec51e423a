/*
 * Shows a boolean as the localized yes or no text; a null value converts to false and so shows no.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.Converters
{
    public class BoolToYesNoConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return !(System.Convert.ToBoolean(value)) ? Resources.Text_No : Resources.Text_Yes;
        }
    }
}
