/*
 * Maps a GPSType value to display text, mostly taken from localized resources.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using CylaVan.Objects.Devices;
using CylaVan.Objects.Properties;


namespace CylaVan.Objects.Converters
{
    public class GpsTypeConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // value must hold a GPSType; a null value throws when unboxed.
            switch ((GPSType)value)
            {
                case GPSType.NoGPS:
                    return Resources.GPSType_NoGps;

                case GPSType.Motorola:
                    return Resources.GPSType_Motorola;

                case GPSType.ExtendedDevice:
                    return Resources.GPSType_ExtendedDevice;

                // This member uses a fixed, non-localized label.
                case GPSType.Teltonika:
                    return "Teltonika";

                // Any other value falls back to the enum's ToString.
                default:
                    return value.ToString();
            }
        }
    }
}
