/*
 * Shows a GPS profile value, but blanks it for devices other than Mototrbo and Wave.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CylaVan.Objects.Devices;


namespace CylaVan.Objects.Converters
{
    public class GpsProfileConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Without a ContextDescriptor holding a Device, the value is shown as is, and null
            // becomes an empty string.
            if (context is ContextDescriptor)
            {
                Device device = (context as ContextDescriptor).Instance as Device;

                if (device != null && device.DeviceType != DeviceTypes.Mototrbo && device.DeviceType != DeviceTypes.Wave)
                {
                    return string.Empty;
                }
            }

            return value?.ToString() ?? string.Empty;
        }
    }
}
