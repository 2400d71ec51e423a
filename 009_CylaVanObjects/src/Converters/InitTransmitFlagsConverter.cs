/*
 * Displays an InitTransmitFlags value with the enum's own ToString, without localization; context
 * and culture are ignored.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CylaVan.Objects.Voice;


namespace CylaVan.Objects.Converters
{
    public class InitTransmitFlagsConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return ((InitTransmitFlags)(value)).ToString();
        }
    }
}
