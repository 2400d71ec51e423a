/*
 * Narrows the collections exposed by ClientCollectionProvider to concrete types, so web code can
 * use members of the beacon, device, group, radio-user, GPS-profile and custom-field collections
 * without casting. Each property reads the base property of the same name and converts it with as.
 */
using System.Web;

using CylaVan.Objects;
using CylaVan.Objects.Beacons;
using CylaVan.Objects.Devices;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.Authorization;
using CylaVan.Objects.Location;
using CylaVan.Objects.CustomFields;

namespace CylaVan.WebConsole
{
    public class WebCollectionProvider : ClientCollectionProvider
    {
        public ObjectCollectionBase<Beacon> Beacons
        {
            get
            {
                // The as conversion gives null instead of throwing when the base collection is not
                // of this type, so callers must check for null. These members hide the base ones
                // rather than override them, so code holding the object as a
                // ClientCollectionProvider still gets the base's type.
                return base.Beacons as ObjectCollectionBase<Beacon>;
            }
        }

        public ObjectCollectionBase<Device> Devices
        {
            get
            {
                return base.Devices as ObjectCollectionBase<Device>;
            }
        }

        public LogicalGroupCollection LogicalGroups
        {
            get
            {
                return base.LogicalGroups as LogicalGroupCollection;
            }
        }

        public DeviceGroupCollection DeviceGroups
        {
            get
            {
                return base.DeviceGroups as DeviceGroupCollection;
            }
        }

        public RadioUserCollection RadioUsers
        {
            get
            {
                return base.RadioUsers as RadioUserCollection;
            }
        }

        public GpsProfileCollection GpsProfiles
        {
            get
            {
                return base.GpsProfiles as GpsProfileCollection;
            }
        }

        public ObjectCollectionBase<CustomField> CustomFields
        {
            get
            {
                return base.CustomFields as ObjectCollectionBase<CustomField>;
            }
        }

        public CustomFieldValueCollection CustomFieldValues
        {
            get
            {
                return base.CustomFieldValues as CustomFieldValueCollection;
            }
        }

        public WebCollectionProvider()
            : base()
        { }
    }
}
