using System.Reflection;

namespace CylaVan.Objects
{
    /// <summary>
    /// Each switch says whether one kind of data is loaded at startup, and every switch starts as
    /// true through its initializer. A new instance therefore loads everything until a caller turns
    /// items off one by one or all at once through SetProperties. Every switch is virtual so that a
    /// subclass can change the default or react when a value is set. A new member added to this
    /// class or a subclass has to be a public bool property with a public setter, or SetProperties
    /// will fail on it. Public fields and methods are not touched by that loop, so they are free to
    /// use.
    /// </summary>
    public class DefaultLoadingObjects
    {

        /// <summary>
        /// Sets every switch to the same value at once. Passing false and then turning on only the
        /// few needed is shorter than listing the rest, and a switch added later is covered without
        /// changing this method. Calling it with true puts everything back to the defaults the
        /// initializers give. The cost is one reflection lookup and one late-bound set per property
        /// on every call, so it belongs to setup and not to a busy path.
        /// </summary>
        public void SetProperties(bool value)
        {
            // GetType() returns the runtime type, so a derived class's public properties are
            // included as well as those declared here, and inherited ones count too because
            // BindingFlags.DeclaredOnly is not given. Static properties are left out by
            // BindingFlags.Instance, and non-public ones by BindingFlags.Public. Every public
            // instance property is written, whatever its type or purpose. That includes one added
            // here or in a subclass that is not a load switch. Reflection does not return these
            // properties in any guaranteed order, so no setter may rely on another switch having
            // been set first.
            foreach (PropertyInfo p in this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // The bool is boxed and passed to the property's set accessor. A public property
                // that is not bool makes this throw ArgumentException, and so does one with no
                // public setter. An indexer throws TargetParameterCountException because no index
                // is passed. Any of these stops the loop part way and leaves the earlier switches
                // changed and the later ones as they were. Because the setter is called through
                // reflection on a virtual property, an override in a subclass runs here just as it
                // would for a normal assignment. Such an override is called once per property,
                // since the overriding and overridden members come back as a single entry.
                p.SetValue(this, value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether to Load Beacons.
        /// </summary>
        public virtual bool LoadBeacons { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to load <see cref="UnregisteredBeaconContainer">Unregistered BeaconContainer</see>s
        /// into <see cref="BeaconContainerLayer">BeaconContainerLayer</see>.
        /// </summary>
        public virtual bool LoadUnregisteredBeacons { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to load <see cref="BeaconMap"/>s
        /// into <see cref="BeaconMapLayer"/>.
        /// </summary>
        public virtual bool LoadBeaconMaps { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load JobTickets.
        /// </summary>
        public virtual bool LoadJobTickets { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load JobTicketTemplates.
        /// </summary>
        public virtual bool LoadJobTicketTemplates { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load JobStatusDescriptors.
        /// </summary>
        public virtual bool LoadJobStatusDescriptors { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load CustomJobTicketFields.
        /// </summary>
        public virtual bool LoadCustomJobTicketFields { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load Routes.
        /// </summary>
        public virtual bool LoadRoutes { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load SwiftEventProfiles.
        /// </summary>
        public virtual bool LoadSwiftEventProfiles { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load SwiftConfigurations.
        /// </summary>
        public virtual bool LoadSwiftConfigurations { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load VirtualModbusDevices.
        /// </summary>
        public virtual bool LoadVirtualModbusDevices { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load ModbusConfigurations.
        /// </summary>
        public virtual bool LoadModbusConfigurations { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load Scada Queries.
        /// </summary>
        public virtual bool LoadScadaQueries { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load CrossPatchSessions.
        /// </summary>
        public virtual bool LoadCrossPatchSessions { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load CustomMapObjectImages.
        /// </summary>
        public virtual bool LoadCustomMapObjectImages { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load CustomDeviceImages.
        /// </summary>
        public virtual bool LoadCustomDeviceImages { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load External Connections.
        /// </summary>
        public virtual bool LoadExternalConnections { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load SerialPortConfigs.
        /// </summary>
        public virtual bool LoadSerialPortConfigs { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load NotifyMessages.
        /// </summary>
        public virtual bool LoadNotifyMessages { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load NotifyChangeStatusMessages.
        /// </summary>
        public virtual bool LoadNotifyChangeStatusMessages { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load Tags.
        /// </summary>
        public virtual bool LoadTags { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load PLCConfigs.
        /// </summary>
        public virtual bool LoadPLCConfigs { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load UnregisteredTags.
        /// </summary>
        public virtual bool LoadUnregisteredTags { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load TagSupervisors.
        /// </summary>
        public virtual bool LoadTagSupervisors { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load RFReaders.
        /// </summary>
        public virtual bool LoadRfReaders { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load MessageTemplates.
        /// </summary>
        public virtual bool LoadMessageTemplates { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load DeviceLists.
        /// </summary>
        public virtual bool LoadDeviceLists { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load DeviceActiveLists.
        /// </summary>
        public virtual bool LoadDeviceActiveLists { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load EmailProfiles.
        /// </summary>
        public virtual bool LoadEmailProfiles { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load EmailConfigs.
        /// </summary>
        public virtual bool LoadEmailConfigs { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load SmsProfiles.
        /// </summary>
        public virtual bool LoadSmsProfiles { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load SmsConfigs.
        /// </summary>
        public virtual bool LoadSmsConfigs { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load CrossPatchDescriptors.
        /// </summary>
        public virtual bool LoadCrossPatchDescriptors { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load ScheduledTasks.
        /// </summary>
        public virtual bool LoadScheduledTasks { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load IndoorLayerContainers.
        /// </summary>
        public virtual bool LoadIndoorLayerContainers { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load IndoorLayers.
        /// </summary>
        public virtual bool LoadIndoorLayers { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load LogicalGroups.
        /// <para> LogicalGroups are logical groupings, shared between tenants in GDM</para>
        /// </summary>
        public virtual bool LoadLogicalGroups { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load DeviceGroups.
        /// </summary>
        public virtual bool LoadDeviceGroups { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load Policies.
        /// </summary>
        public virtual bool LoadPolicies { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load UserGroups.
        /// </summary>
        public virtual bool LoadUserGroups { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load Custom Fields.
        /// </summary>
        public virtual bool LoadCustomFields { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load Custom Field Values.
        /// </summary>
        public virtual bool LoadCustomFieldValues { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load GPSProfiles.
        /// </summary>
        public virtual bool LoadGpsProfiles { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load MobileClientProfiles.
        /// </summary>
        public virtual bool LoadMobileClientProfiles { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load TMSProfiles.
        /// </summary>
        public virtual bool LoadTmsProfiles { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load TLMProfiles.
        /// </summary>
        public virtual bool LoadTlmProfiles { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load SIPProfiles.
        /// </summary>
        public virtual bool LoadSipProfiles { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load RadioStatusProfiles.
        /// </summary>
        public virtual bool LoadRadioStatusProfiles { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load CameraConfigurations.
        /// </summary>
        public virtual bool LoadCameraConfigs { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load TeltonikaSlaveDevices.
        /// </summary>
        public virtual bool LoadTeltonikaSlaveDevices { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load RegisteredDevices.
        /// </summary>
        public virtual bool LoadRegisteredDevices { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load UnregisteredDevices.
        /// </summary>
        public virtual bool LoadUnregisteredDevices { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load RadioUsers.
        /// </summary>
        public virtual bool LoadRadioUsers { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load the collection of <see cref="Trigger"/>.
        /// </summary>
        public virtual bool LoadTriggers { get; set; }  = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load PhoneUsers.
        /// </summary>
        public virtual bool LoadPhoneUsers { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load PhoneContacts.
        /// </summary>
        public virtual bool LoadPhoneContacts { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load PhoneRedirects.
        /// </summary>
        public virtual bool LoadPhoneRedirects { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load System Scada Tags.
        /// </summary>
        public virtual bool LoadSystemScadaTags { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load Custom Scada Tags.
        /// </summary>
        public virtual bool LoadCustomScadaTags { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load Requested Scada Tags.
        /// </summary>
        public virtual bool LoadRequestedScadaTags { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load Active Policies.
        /// </summary>
        public virtual bool LoadActivePolicies { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load PublicAnnouncementConfigs.
        /// </summary>
        public virtual bool LoadPublicAnnouncementConfigs { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load PublicAnnouncementZones.
        /// </summary>
        public virtual bool LoadPublicAnnouncementZones { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load PublicAnnouncementCommands.
        /// </summary>
        public virtual bool LoadPublicAnnouncementCommands { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load BinaryPatchModes.
        /// </summary>
        public virtual bool LoadBinaryPatchModes { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load MapObjects.
        /// </summary>
        public virtual bool LoadMapObjects { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load Users.
        /// </summary>
        public virtual bool LoadUsers { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load UserRoles.
        /// </summary>
        public virtual bool LoadUserRoles { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load ObjectLocations.
        /// </summary>
        public virtual bool LoadObjectLocations { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load ActiveCalls.
        /// </summary>
        public virtual bool LoadActiveCalls { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load EscalationAlarms.
        /// </summary>
        public virtual bool LoadEscalationAlarms { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load TeltonikaProfiles.
        /// </summary>
        public virtual bool LoadTeltonikaProfiles { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether to Load Chat.
        /// </summary>
        public virtual bool LoadChat { get; set; } = true;
    }
}
