/*
 * Wraps a device so its GPS and mobile client profiles are looked up by stored id in the given
 * server manager's profile collections, instead of being held as objects. The constructor keeps
 * the manager, then applies the source device through Update.
 */
using CylaVan.Objects.Devices;
using CylaVan.Objects.Location;
using CylaVan.Objects.Profiles.MobileClientProfiles;

namespace CylaVan.WebConsole.CustomData
{
    public class DeviceEx : Device
    {
        private readonly IndividualServerManager m_manager;

        public DeviceEx(IndividualServerManager manager, Device device)
            : base(device.DeviceType, device.DeviceSubType)
        {
            m_manager = manager;
            Update(device);
        }

        public override GPSProfile GpsProfile
        {
            get
            {
                var result = m_manager.GpsProfiles.FindById(GpsProfileId);
                // When no profile matches the stored id, the profile flagged IsDefault is used
                // instead.
                if (result == null)
                {
                    result = m_manager.GpsProfiles.Find(d => d.IsDefault);
                }
                return result;
            }
            // Assigning null stores id 0.
            set { GpsProfileId = value != null ? value.ID : 0; }
        }

        public override MobileClientProfile MobileClientProfile
        {
            // The subtype is cast through int to MobileClientTypes to choose the profile kind, and
            // unlike GpsProfile there is no default fallback.
            get { return m_manager.MobileClientProfiles.FindById(MobileClientProfileId, (MobileClientTypes)(int)DeviceSubType); }
            set { MobileClientProfileId = value != null ? value.ID : 0; }
        }
    }
}
