/*
 * Turns a DeviceOptionboardTypes value into its localized display name from the resources.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using CylaVan.Objects.Devices;
using CylaVan.Objects.Properties;


namespace CylaVan.Objects.Converters
{
    public class DeviceOptionboardTypesConverter : TypeConverter
    {
        /// <summary>
        /// culture and destinationType are ignored; the result is always a string.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // value must hold a DeviceOptionboardTypes; a null value throws when unboxed.
            switch ((DeviceOptionboardTypes)value)
            {
                // None uses the generic no text rather than a dedicated option-board name.
                case DeviceOptionboardTypes.None:
                    return Resources.Text_No;

                // Each named board type maps to one resource string, so a new enum member needs a
                // case and a resource entry here or it shows its raw name.
                case DeviceOptionboardTypes.SpriteTw20x_UsbIp:
                    return Resources.DeviceOptionboardTypes_SpriteTw20x_UsbIp;

                case DeviceOptionboardTypes.SpriteTw20x_UsbNonIp:
                    return Resources.DeviceOptionboardTypes_SpriteTw20x_UsbNonIp;

                case DeviceOptionboardTypes.SpriteTw25x_OB:
                    return Resources.DeviceOptionboardTypes_SpriteTW25x_OB;

                case DeviceOptionboardTypes.Novox:
                    return Resources.DeviceOptionboardTypes_Novox;

                case DeviceOptionboardTypes.Friendly_OB:
                    return Resources.DeviceOptionboardTypes_Friendly_OB;

                case DeviceOptionboardTypes.SwiftV1_OB:
                    return Resources.DeviceOptionboardTypes_SwiftV1_OB;

                case DeviceOptionboardTypes.SwiftV1Tr001_OB:
                    return Resources.DeviceOptionboardTypes_SwiftV1Tr001_OB;

                case DeviceOptionboardTypes.SwiftV2_OB_IP:
                    return Resources.DeviceOptionboardTypes_SwiftV2_OB_IP;

                case DeviceOptionboardTypes.SwiftDT200_UsbIP_IP:
                    return Resources.DeviceOptionboardTypes_SwiftDT200_UsbIP_IP;

                case DeviceOptionboardTypes.SwiftDT500_UsbNonIp:
                    return Resources.DeviceOptionboardTypes_SwiftDT500_UsbNonIp;

                case DeviceOptionboardTypes.SwiftDT600_UsbIP_IP:
                    return Resources.DeviceOptionboardTypes_SwiftDT600_UsbIP_IP;

                case DeviceOptionboardTypes.SwiftV2Tr001_OB_IP:
                    return Resources.DeviceOptionboardTypes_SwiftV2Tr001_OB_IP;

                case DeviceOptionboardTypes.KTERM_OB:
                    return Resources.DeviceOptionboardTypes_KTERM_OB;

                case DeviceOptionboardTypes.Mobile_BT_IP:
                    return Resources.DeviceOptionboardTypes_Mobile_BT_IP;

                // Values without a case fall back to the enum's own ToString, which gives the
                // member name or, for an undefined value, the number.
                default:
                    return value.ToString();
            }
        }
    }
}
