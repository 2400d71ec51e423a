/*
 * Maps a TLMType value to its localized display text; values without a case fall back to the
 * enum's ToString.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using CylaVan.Objects.Devices;
using CylaVan.Objects.Properties;


namespace CylaVan.Objects.Converters
{
    public class TlmTypeConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // value must hold a TLMType; a null value throws when unboxed.
            switch ((TLMType)value)
            {
                case TLMType.NoTLM:
                    return Resources.TLMType_NoTlm;

                case TLMType.Motorola:
                    return Resources.TLMType_Motorola;

                case TLMType.ExtendedDevice:
                    return Resources.TLMType_ExtendedDevice;

                default:
                    return value.ToString();
            }
        }
    }
}
