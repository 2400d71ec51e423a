/*
 * Shows a device type as a display name, refining the Mobile and Wave types by the subtype of the
 * device found in the descriptor context.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Properties;


namespace CylaVan.Objects.Converters
{
    public class DeviceTypesConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Stays 0 when there is no ContextDescriptor or its object is not a Device, so the
            // subtype switches then see 0.
            byte deviceSubType = 0;

            if (context is ContextDescriptor)
            {
                Device device  = (context as ContextDescriptor).Object as Device;

                if (device != null)
                {
                    deviceSubType = device.DeviceSubType;
                }
            }

            switch ((DeviceTypes)value)
            {
                case DeviceTypes.Mototrbo:
                    return Resources.DeviceTypes_Mototrbo;

                case DeviceTypes.Mobile:
                    // The subtype byte is read as a mobile client type; specific subtypes get
                    // fixed, non-localized labels, and all others get the localized mobile text.
                    switch ((Profiles.MobileClientProfiles.MobileClientTypes) deviceSubType)
                    {
                        case Profiles.MobileClientProfiles.MobileClientTypes.SOSClient:
                            return "TRBO.SOS";

                        case Profiles.MobileClientProfiles.MobileClientTypes.Messenger:
                            return "RalreNex Communicator";

                        default:
                            return Resources.DeviceTypes_Mobile;
                    }

                case DeviceTypes.Wave:
                    // Same pattern for Wave: known subtypes get fixed labels, others the localized
                    // Wave name.
                    switch ((DeviceWaveSubTypes) deviceSubType)
                    {
                        case DeviceWaveSubTypes.Wave5000:
                            return "WAVE 5000";

                        case DeviceWaveSubTypes.WaveOnCloud:
                            return "WoC";

                        default:
                            return Resources.DeviceTypes_Wave;
                    }

                // Device types without a case show the enum's own ToString.
                default:
                    return value.ToString();
            }
        }
    }
}
