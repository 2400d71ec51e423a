/*
 * Builds flat, serializable snapshots of devices for the web console. UpdateObject pairs a change
 * action with one snapshot. The WebDevice constructor reads a Device, the current user's
 * permissions and the manager's custom fields and beacons once, then copies the results into
 * public fields. A static comparison ranks devices by alarm state and then by device state.
 */
using System;
using System.Collections.Generic;
using CylaVan.Objects;
using CylaVan.Objects.Devices;
using CylaVan.Objects.CustomFields;
using CylaVan.Objects.Policy.UserActivity;
using CylaVan.Voice;
using CylaVan.WorkFlow;
using CylaVan.DeviceWorkflow;
using CylaVan.ObjectModules;
using CylaVan.History;
using CylaVan.CrossInterface;
using BelneLin.Common;
using BelneLin.Helpers;
using CylaVan.Objects.Map;
using CylaVan.ObjectModules.Map;
using CylaVan.Objects.Incidents;
using CylaVan.Vault.Images;
using CylaVan.Vault;
using CylaVan.Objects.Cameras;
using CylaVan.Objects.StaticFleets;
using BelneLin.Logic.Utils;
using CylaVan.Events;
using CylaVan.Rules;

namespace CylaVan.WebConsole
{
    /// <summary>
    /// A change notification: the action taken and the snapshot it applies to. Neither argument is
    /// checked, so either may be null.
    /// </summary>
    [Serializable]
    public class UpdateObject
    {
        public UpdateObject(ChangeAction action, WebObjects.WebObjectBase changedObject)
        {
            this.action = action;
            this.changedObject = changedObject;
        }

        public ChangeAction action { get; set; }
        public WebObjects.WebObjectBase changedObject { get; set; }
    }

    /// <summary>
    /// The snapshot is taken once in the constructor. Later changes to the Device are not reflected
    /// until a new WebDevice is built.
    /// </summary>
    [Serializable]
    public class WebDevice : WebObjects.WebObjectBase
    {
        public WebDevice(Device device, IndividualServerManager manager)
            : base(device)
        {
            radioId = device.RadioID;
            // The groups are copied into a new list so that inserting the home group does not
            // change the device's own collection.
            var groups = new List<int>(device.RadioGroups);
            // A home group id of 0 is treated as unset. A home group already in the list is not
            // added a second time.
            if (device.HomeGroupId != 0 && !groups.Contains(device.HomeGroupId))
            {
                // The home group goes to index 0. For example, groups {5, 7} with home group 3
                // become {3, 5, 7}, and home group 5 leaves {5, 7} as it is.
                groups.Insert(0, device.HomeGroupId);
            }
            radioGroups = groups.ToArray();
            isLocked = device.IsLocked;
            latitude = device.GPSInfo.Latitude;
            direction = device.GPSInfo.Direction;
            longitude = device.GPSInfo.Longitude;
            // The int cast truncates toward zero, so 123.9 becomes 123 and -4.7 becomes -4, even
            // though the field is a double.
            altitude = (int)device.GPSInfo.Altitude;
            // Speed is filled in only if the current user may see speeds on the map, and is empty
            // otherwise. The metric value is converted to the display unit and formatted to one
            // decimal place. For example, 12.34 in the display unit gives "12.3", followed by a
            // space and the unit name.
            speed = manager.Client.User.TestActionAllow(CylaVan.Objects.Users.UserActions.ShowSpeedOnMap
                ) ? UnitConverter.Speed_MetricToCurrent(
                    device.GPSInfo.Speed).ToString(
                    "0.0") + " " + UnitConverter.Speed_UnitName : string.Empty;
            // The "G" format uses the current culture's short date and long time.
            infoTime = device.GPSInfo.InfoDate.ToString("G");
            carGosNumber = manager.CustomFieldsExtensions.GetValueByFieldKey(device, "PLATE_NUMBER");
            make = manager.CustomFieldsExtensions.GetValueByFieldKey(device, "CAR_MAKE");
            phone = manager.CustomFieldsExtensions.GetValuesByType(
                device, FieldType.Phone, false).AggregateToString(',');
            email = manager.CustomFieldsExtensions.GetValuesByType(
                device, FieldType.Email, false).AggregateToString(',');
            radioUserId = device.RadioUserId;
            // Any severity above Clear counts as an alarm. CompareDevicesByStatus uses the same
            // test.
            isAlarm = device.StatusSeverity > UISeverity.Clear;
            var iconState = device.State;
            state = (int)iconState;
            imageKey = getImageKey(device);
            // Only the first status whose name starts with "UserActivity" is used. If there is
            // none, or its id cannot be extracted, userActivityStatus stays 0.
            DeviceStatus activityStatus = device.Statuses.Find(s => s.Name.StartsWith("UserActivity"));
            int activityId;
            if (activityStatus != null && PolicyDevicesListUserActivity.ExtractId(activityStatus.Name, out activityId))
            {
                userActivityStatus = activityId;
            }

            // An unknown beacon id leaves monitoringBeacon null, and the ?? operator then turns
            // the name into an empty string.
            var monitoringBeacon = manager.Beacons.FindById(device.BeaconID);
            beacon = monitoringBeacon?.Name ?? string.Empty;
            // DateTime.MinValue means the device has no beacon detection, which gives an empty
            // beaconTime.
            beaconTime = device.LastBeaconDetection != DateTime.MinValue ? device.LastBeaconDetection.ToString("G") : string.Empty;
        }

        public double latitude;
        public double longitude;
        public double altitude;

        public string imageKey;
        public int state;
        public bool isAlarm;
        public string speed;
        public string infoTime;
        public bool isLocked;
        public int direction;
        public int[] radioGroups;
        public int radioId;
        public string carGosNumber;
        public int radioUserId;
        public string phone;
        public string email;
        public string make;
        public int userActivityStatus;
        public string beacon, beaconTime;

        /// <summary>
        /// Builds the device's 32-pixel image key using the default state colours, and keeps only
        /// the text after the first underscore.
        /// </summary>
        private static string getImageKey(Device device)
        {
            string imageKeyString = Settings.Images.GetDeviceImageKey(device,
                DeviceStateColors.GetDefault(),
                ImageSize.Size_32).ToString();
            // For example, "abc_def_32" becomes "def_32". When there is no underscore, IndexOf
            // returns -1 and adding 1 gives 0, so the whole string is returned.
            return imageKeyString.Substring(imageKeyString.IndexOf('_') + 1);
        }

        /// <summary>
        /// Comparison for sorting devices: an alarmed device ranks greater than one that is not
        /// alarmed. Otherwise state order is reversed.
        /// </summary>
        public static int CompareDevicesByStatus(Device d1, Device d2)
        {
            bool d1Alarm = d1.StatusSeverity > UISeverity.Clear;
            bool d2Alarm = d2.StatusSeverity > UISeverity.Clear;
            if (d1Alarm && !d2Alarm)
            {
                return 1;
            }
            else if (d2Alarm && !d1Alarm)
            {
                return -1;
            }
            // When both devices are alarmed, or neither is, the state comparison is negated. For
            // example, state 2 against state 5 gives a positive result, so an ascending sort puts
            // the state-5 device before the state-2 device.
            return -d1.State.CompareTo(d2.State);
        }
    }
}
