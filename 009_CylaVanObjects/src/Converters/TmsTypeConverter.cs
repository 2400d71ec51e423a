/*
 * Maps a TMSType value to localized display text from the resources, with the enum's ToString as
 * fallback for unlisted values.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using CylaVan.Objects.Devices;
using CylaVan.Objects.Properties;


namespace CylaVan.Objects.Converters
{
    public class TmsTypeConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // value must hold a TMSType; a null value throws when unboxed.
            switch ((TMSType)value)
            {
                case TMSType.NoTMS:
                    return Resources.TMSType_NoTMS;

                case TMSType.Motorola:
                    return Resources.TMSType_Motorola;

                case TMSType.ExtendedDevice:
                    return Resources.TLMType_ExtendedDevice;

                default:
                    return value.ToString();
            }
        }
    }
}
