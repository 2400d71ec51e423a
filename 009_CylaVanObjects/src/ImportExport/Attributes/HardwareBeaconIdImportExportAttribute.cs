/*
 * Converts a beacon's hardware id to and from text, choosing the layout by beacon type. Export
 * reads the id from the owning Beacon instance and ignores the value argument. An NSBeacon id is
 * written as one number, and an iBeacon id is split into major and minor parts written as
 * "major;minor".
 */
using System;
using System.Linq;
using CylaVan.Objects.Beacons;
using CylaVan.Objects.Exceptions;

namespace CylaVan.Objects.ImportExport.Attributes
{
    public class HardwareBeaconIdImportExportAttribute : BaseImportExportAttribute
    {
        #region Constructors
        public HardwareBeaconIdImportExportAttribute(String name)
            : base(name)
        {
        }
        #endregion//Constructors

        #region Override methods
        public override String Export(ObjectBase instance, Object value)
        {
            // The instance-aware overload is needed because the output format depends on the
            // beacon's BeaconType.
            Beacon beacon = instance as Beacon;
            if (beacon == null)
            {
                throw new WrongParameterTypeException("instance", "Beacon");
            }
            if (beacon.BeaconType == BeaconType.NSBeacon)
            {
                return beacon.HardwareBeaconId.ToString();
            }
            else if(beacon.BeaconType == BeaconType.iBeacon)
            {
                UInt16 major, minor;
                Beacon.GetMajorMinorId(beacon.HardwareBeaconId, out major, out minor);
                
                return String.Format("{0};{1}", major, minor);
            }
            throw new Exception("Export of the beacon type is not supported");
        }

        public override Object Import(ObjectBase instance, String value)
        {
            // Import cannot see the beacon type, so a semicolon alone selects the iBeacon path.
            // The two parts are joined back through Beacon.JoinMajorMinor. Text without a
            // semicolon goes through Int64.Parse, and a part that is not a number throws.
            if (value.Contains(";")) //if it's a structure - iBeacon
            {
                String[] elements = value.Split(';');
                UInt16 major = UInt16.Parse(elements[0]);
                UInt16 minor = UInt16.Parse(elements[1]);

                return Beacon.JoinMajorMinor(major, minor);
            }
            return Int64.Parse(value);
        }
        #endregion //Override methods
    }
}
