/*
 * Turns the loading switches inherited from DefaultLoadingObjects into plain read-write flags, so
 * web code can choose which object kinds are loaded. Each override is an auto-implemented property
 * with its own backing field, which replaces whatever the base class produced for that switch.
 * Switches not overridden here keep the base behaviour.
 */
using System.Web;

using CylaVan.Objects;

namespace CylaVan.WebConsole
{
    public class WebLoadingObjects : DefaultLoadingObjects
    {
        /// <summary>
        /// An auto-property's backing field starts as false, so each flag reads false until
        /// something writes it through the setter. Because these properties are overrides, a write
        /// made through a DefaultLoadingObjects reference also lands here.
        /// </summary>
        public override bool LoadUnregisteredBeacons { get; set; }
        public override bool LoadBeaconMaps { get; set; }
        public override bool LoadRoutes { get; set; }
        public override bool LoadSwiftEventProfiles { get; set; }
        public override bool LoadSwiftConfigurations { get; set; }
        public override bool LoadVirtualModbusDevices { get; set; }
        public override bool LoadModbusConfigurations { get; set; }
        public override bool LoadScadaQueries { get; set; }
        public override bool LoadCrossPatchSessions { get; set; }
        public override bool LoadExternalConnections { get; set; }
        public override bool LoadSerialPortConfigs { get; set; }
        public override bool LoadTags { get; set; }
        public override bool LoadUnregisteredTags { get; set; }
        public override bool LoadTagSupervisors { get; set; }
        public override bool LoadRfReaders { get; set; }
        public override bool LoadMessageTemplates { get; set; }
        public override bool LoadDeviceLists { get; set; }
        public override bool LoadDeviceActiveLists { get; set; }
        public override bool LoadEmailProfiles { get; set; }
        public override bool LoadEmailConfigs { get; set; }
        public override bool LoadSmsProfiles { get; set; }
        public override bool LoadSmsConfigs { get; set; }
        public override bool LoadCrossPatchDescriptors { get; set; }
        public override bool LoadScheduledTasks { get; set; }
        /// <summary>
        /// Containers and layers are separate switches, so setting one leaves the other unchanged.
        /// </summary>
        public override bool LoadIndoorLayerContainers { get; set; }
        public override bool LoadIndoorLayers { get; set; }
        public override bool LoadTmsProfiles { get; set; }
        public override bool LoadTlmProfiles { get; set; }
        public override bool LoadSipProfiles { get; set; }
        public override bool LoadRadioStatusProfiles { get; set; }
        public override bool LoadCameraConfigs { get; set; }
        public override bool LoadUnregisteredDevices { get; set; }
        public override bool LoadTriggers { get; set; }
        public override bool LoadPhoneUsers { get; set; }
        public override bool LoadPhoneContacts { get; set; }
        public override bool LoadPhoneRedirects { get; set; }
        public override bool LoadSystemScadaTags { get; set; }
        public override bool LoadCustomScadaTags { get; set; }
        public override bool LoadRequestedScadaTags { get; set; }
        public override bool LoadPublicAnnouncementConfigs { get; set; }
        public override bool LoadPublicAnnouncementZones { get; set; }
        public override bool LoadPublicAnnouncementCommands { get; set; }
        public override bool LoadBinaryPatchModes { get; set; }
        public override bool LoadUserRoles { get; set; }
        public override bool LoadObjectLocations { get; set; }

        /// <summary>
        /// Adds nothing beyond the base constructor, which runs first. Any setter it calls on these
        /// properties dispatches to the overrides above, so such writes are kept.
        /// </summary>
        public WebLoadingObjects()
            : base()
        { }
    }
}
