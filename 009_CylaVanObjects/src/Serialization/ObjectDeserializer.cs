/*
 * Turns a binary stream into objects by reading a type tag and dispatching on it.
 * CreateObject(BinaryReader) reads the tag as a four-byte Int32 and casts it to ObjectType. It
 * then passes the tag and the same reader to CreateObject(ObjectType, BinaryReader), whose switch
 * builds the matching class so that the body that follows is read by that class's constructor or
 * factory. Most cases call a constructor taking the reader; a few use a static factory, a
 * parameterless constructor plus Deserialize, or also hand over this factory. Instance exposes one
 * shared deserializer, created on first use.
 */
using System;
using System.IO;
using CylaVan.Objects.Alarms;
using CylaVan.Objects.Authorization;
using CylaVan.Objects.Beacons;
using CylaVan.Objects.CrossPatch;
using CylaVan.Objects.Custom;
using CylaVan.Objects.CustomFields;
using CylaVan.Objects.Devices;
using CylaVan.Objects.ExternalConnections;
using CylaVan.Objects.IpCameras;
using CylaVan.Objects.JobTickets;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.Map;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Modbus;
using CylaVan.Objects.PublicAnnouncement;
using CylaVan.Objects.RadioStatus;
using CylaVan.Objects.RequestToTalk;
using CylaVan.Objects.Routes;
using CylaVan.Objects.SCADA;
using CylaVan.Objects.SerialPort;
using CylaVan.Objects.SheduledTasks;
using CylaVan.Objects.Sip;
using CylaVan.Objects.Swift;
using CylaVan.Objects.TextMessages;
using CylaVan.Objects.Telemetry;
using CylaVan.Objects.Tags;
using BelneLin.Common;
using DeviceGroup = CylaVan.Objects.Devices.DeviceGroup;
using GPSInfo = CylaVan.Objects.Map.GPSInfo;
using GPSProfile = CylaVan.Objects.Location.GPSProfile;
using ObjectType = BelneLin.Common.ObjectType;
using PolicyFactory = CylaVan.Objects.Policies.PolicyFactory;
using ProfileFactory = CylaVan.Objects.Profiles.ProfileFactory;
using RadioUser = CylaVan.Objects.Authorization.RadioUser;
using SwiftParams = BelneLin.SwiftV1.Messages.SwiftParams;
using TLMInfo = CylaVan.Objects.Telemetry.TLMInfo;
using UserGroup = CylaVan.Objects.UserGroup;
using UserInfo = CylaVan.Objects.Users.UserInfo;
using NotifyChangeStatusMessage = CylaVan.Objects.Messages.NotifyChangeStatusMessage;
using CommandResultBase = CylaVan.Objects.Commands.Workflow.CommandResultBase;
using RegisteredClient = CylaVan.Objects.Users.RegisteredClient;
using IpCameraConfig = CylaVan.Objects.IpCameras.IpCameraConfig;
using MobileClientProfile = CylaVan.Objects.Profiles.MobileClientProfiles.MobileClientProfile;
using ModbusConfig = CylaVan.Objects.Modbus.ModbusConfig;
using PLCConfig = CylaVan.Objects.SCADA.PLCConfig;
using TeltonikaProfile = CylaVan.Objects.Profiles.TeltonikaProfiles.TeltonikaProfile;
using NotifyMessage = CylaVan.Objects.Messages.NotifyMessage;
using Trigger = CylaVan.Objects.Triggers.Trigger;

namespace CylaVan.Objects.Serialization
{
    /// <summary>
    /// As an IObjectFactory it can be passed where a factory is expected, as it is below to
    /// CommandResultBase, ObjectSet and ServerTaskInfo.
    /// </summary>
    public class ObjectDeserializer : IObjectFactory
    {
        /// <summary>
        /// Backing field for Instance, null until Instance is first read.
        /// </summary>
        private static ObjectDeserializer m_instance;

        /// <summary>
        /// Expects the reader to be positioned at the object's body, just past its tag, and each
        /// case reads that body from the reader. A new ObjectType value needs its own case here;
        /// otherwise it reaches the default branch and throws.
        /// </summary>
        public object CreateObject(ObjectType objectType, BinaryReader reader)
        {
            switch (objectType)
            {
                // None reads nothing from the reader and returns null, so callers of either
                // overload must handle a null result.
                case ObjectType.None:
                    return null;
                case ObjectType.Device:
                    return new Device(reader);
                case ObjectType.DeviceGroup:
                    return new DeviceGroup(reader);
                case ObjectType.LogicalGroup:
                    return new LogicalGroup(reader);
                case ObjectType.GPSInfo:
                    return new GPSInfo(reader);
                case ObjectType.TLMInfo:
                    return new TLMInfo(reader);
                case ObjectType.NotifyChangeStatusMessage:
                    return new NotifyChangeStatusMessage(reader);
                case ObjectType.NotifyMessage:
                    return new NotifyMessage(reader);
                case ObjectType.UserInfo:
                    return new UserInfo(reader);
                case ObjectType.RadioUser:
                    return new RadioUser(reader);
                case ObjectType.RegisteredClient:
                    return new RegisteredClient(reader);
                // Policies are not constructed directly: PolicyFactory.CreatePolicy receives the
                // reader and decides what to return, and the Profile case works the same way
                // through ProfileFactory.
                case ObjectType.Policy:
                    return PolicyFactory.CreatePolicy(reader);
                
                case ObjectType.ScheduledTask:
                    return new ScheduledTaskInfo(reader);

                case ObjectType.CrossPatchDescriptor:
                    return new CrossPatchDescriptor(reader);

                case ObjectType.CrossPatchSession:
                    return new CrossPatchSession(reader);

                case ObjectType.MapPolygon:
                    return new MapPolygon(reader);

                case ObjectType.MapWay:
                    return new MapWay(reader);

                case ObjectType.MapObjectPolygon:
                    return new MapObjectPolygon(reader);

                case ObjectType.Beacon:
                    return new Beacon(reader);

                case ObjectType.BeaconInfo:
                    return new BeaconInfo(reader);

                case ObjectType.BeaconDescriptor:
                    return new BeaconDescriptor(reader);

                case ObjectType.BeaconMap:
                    return new BeaconMap(reader);

                case ObjectType.ObjectLocation:
                    return new ObjectLocation(reader);

                case ObjectType.MessageTemplate:
                    return new MessageTemplate(reader);

                case ObjectType.BinaryPatchMode:
                    return new BinaryPatchMode(reader);

                case ObjectType.JobTicket:
                    return new JobTicket(reader);

                case ObjectType.JobTicketTemplate:
                    return new JobTicketTemplate(reader);

                case ObjectType.JobStatusDescriptor:
                    return new JobStatusDescriptor(reader);

                case ObjectType.SwiftParams:
                    return new SwiftParams(reader);

                case ObjectType.SwiftConfiguration:
                    return new SwiftConfiguration(reader);

                case ObjectType.Route:
                    return new Route(reader);

                // RadioRouteInfo and InitTransmitInfo live in BelneLin.Status, which is not
                // imported above, so both are written with their full names.
                case ObjectType.RadioRouteInfo:
                    return new BelneLin.Status.RadioRouteInfo(reader);

                case ObjectType.CustomImage:
                    return new CustomImage(reader);
                case ObjectType.Profile:
                    return ProfileFactory.CreateProfile(reader);

                case ObjectType.GPSProfile:
                    return new GPSProfile(reader);

                case ObjectType.TLMProfile:
                    return new TLMProfile(reader);

                case ObjectType.TMSProfile:
                    return new TMSProfile(reader);

                case ObjectType.RadioStatusProfile:
                    return new RadioStatusProfile(reader);

                case ObjectType.SipProfile:
                    return new SipProfile(reader);

                case ObjectType.Tag:
                    return new Tag(reader);

                case ObjectType.UserGroup:
                    return new UserGroup(reader);

                case ObjectType.TagSupervisor:
                    return new TagSupervisor(reader);

                case ObjectType.SwiftEventProfile:
                    return new SwiftEventProfile(reader);

                case ObjectType.RfReader:
                    return new RfReader(reader);

                // CommandResultBase gets this factory alongside the reader; together with
                // ObjectSet and the ServerTask case, these are the only cases that pass the
                // factory on.
                case ObjectType.CommandResult:
                    return new CommandResultBase(this, reader);

                case ObjectType.CustomJobTicketField:
                    return new CustomJobTicketField(reader);

                case ObjectType.InitTransmitInfo:
                    return new BelneLin.Status.InitTransmitInfo(reader);

                case ObjectType.VirtualModbusDevice:
                    return new VirtualModbusDevice(reader);

                case ObjectType.RequestedScadaTag:
                    return new RequestedScadaTag(reader);

                case ObjectType.BinaryData:
                    return new BinaryData(reader);

                case ObjectType.ObjectSet:
                    return new ObjectSet(this, reader);

                case ObjectType.CustomScadaTag:
                    return new CustomScadaTag(reader);

                case ObjectType.IpCameraConfig:
                    return new IpCameraConfig(reader);

                case ObjectType.ModbusConfig:
                    return new ModbusConfig(reader);

                case ObjectType.MobileClientProfile:
                    return new MobileClientProfile(reader);

                case ObjectType.PLC_Config:
                    return new PLCConfig(reader);

                // Several tags map to classes with other names, so search by tag rather than by
                // class when changing one. Examples: PLC_Config gives PLCConfig and
                // TriggerDefinition gives Trigger.TriggerInfo. PhoneBookRecord gives PhoneContact,
                // ScadaDeviceUpdateQuery gives ScadaTagValueInfo and AdamModbus gives
                // TelemetryObject. UserActivity gives PolicyDevicesListUserActivity and Email
                // gives EmailConfig.
                case ObjectType.TriggerDefinition:
                    return new Trigger.TriggerInfo(reader);

                case ObjectType.CustomField:
                    return new CustomField(reader);

                case ObjectType.CustomFieldValue:
                    return new CustomFieldValue(reader);
                case ObjectType.DeviceList:
                    return new DeviceList(reader);
                case ObjectType.DeviceActiveList:
                    return new DeviceActiveList(reader);
                case ObjectType.IndoorLayerContainer:
                    return new IndoorLayerContainer(reader);
                case ObjectType.IndoorLayer:
                    return new IndoorLayer(reader);
                case ObjectType.PublicAnnouncementUnit:
                    return new PublicAnnouncementUnit(reader);
                case ObjectType.RequestToTalkProfile:
                    return new CylaVan.Objects.Profiles.RequestToTalkProfiles.RequestToTalkProfile(reader);
                case ObjectType.RequestToTalkInfo:
                    return new RequestToTalkInfo(reader);
                case ObjectType.PublicAnnouncementZone:
                    return new PublicAnnouncementZone(reader);
                case ObjectType.SipContact:
                    return new SipContact(reader);
                case ObjectType.SipRedirect:
                    return new SipRedirect(reader);
                case ObjectType.PhoneBookRecord:
                    return new PhoneContact(reader);
                case ObjectType.SystemScadaTag:
                    return new SystemScadaTag(reader);
                case ObjectType.PublicAnnouncementCommand:
                    return new PublicAnnouncementCommand(reader);
                case ObjectType.MapCircle:
                    return new MapCircle(reader);
                case ObjectType.ExternalConnectionConfig:
                    return new ExternalConnectionConfig(reader);
                // The SerialPortConfig constructor runs its Deserialize, so the body after this
                // tag must start with the Enabled flag and follow that class's field order.
                case ObjectType.SerialPortConfig:
                    return new SerialPortConfig(reader);
                case ObjectType.CallChannelInfo:
                    return new CylaVan.Objects.Voice.CallChannelInfo(reader);
                case ObjectType.CallInfo:
                    return new CylaVan.Objects.Voice.CallInfo(reader);
                case ObjectType.EscalationAlarm:
                    return new EscalationAlarm(reader);
                case ObjectType.TeltonikaProfile:
                    return new TeltonikaProfile(reader);
                case ObjectType.ActivePolicy:
                    return new CylaVan.Objects.Policies.ActivePolicyInfo(reader);
                case ObjectType.AdamModbus:
                    return new CylaVan.Objects.TelemtryFan.TelemetryObject(reader);
                case ObjectType.BeaconLocation:
                    return new BeaconLocation(reader);
                case ObjectType.CustomMapObject:
                    return new CustomMapObject(reader);
                case ObjectType.DeviceCommand:
                    return new DeviceCommand(reader);
                case ObjectType.Email:
                    return new CylaVan.Objects.Email.EmailConfig(reader);
                case ObjectType.EmailProfile:
                    return new CylaVan.Objects.Profiles.EmailProfiles.EmailProfile(reader);
                case ObjectType.GroupObject:
                    return new GroupObject(reader);
                case ObjectType.JobTicketChangeStatus:
                    return new JobTicketChangeStatus(reader);
                case ObjectType.MapEvent:
                    return new MapEvent(reader);
                case ObjectType.MapPath:
                    return new MapPath(reader);
                case ObjectType.NotifyDispatcherMessage:
                    return new CylaVan.Objects.Notification.NotifyDispatcherMessage(reader);
                case ObjectType.SmsConfig:
                    return new CylaVan.Objects.Sms.SmsConfig(reader);
                case ObjectType.ScadaDeviceUpdateQuery:
                    return new ScadaTagValueInfo(reader);
                case ObjectType.UserActivity:
                    return new CylaVan.Objects.Policies.UserActivity.PolicyDevicesListUserActivity(reader);
                // SystemGroup and ServerTaskInfo are built with a parameterless constructor and
                // then filled by Deserialize, unlike the reader-taking constructors above. The
                // braces give each case's local variable its own scope.
                case ObjectType.SystemGroup:
                {
                    var group = new SystemGroup();
                    group.Deserialize(reader);
                    return group;
                }
                case ObjectType.ServerTask:
                {
                    // The body carries no task kind, so it is read as the base task.
                    var task = new CylaVan.Objects.ServerTask.ServerTaskInfo();
                    task.Deserialize(this, reader);
                    return task;
                }
                    
                // Any tag without a case ends here. By then the tag has already been read but the
                // body has not.
                default: throw new Exception("Unknown ObjectType: " + objectType.ToString());
            }
        }

        /// <summary>
        /// Reads the tag that precedes the body and dispatches on it. For example, a stream holding
        /// the SerialPortConfig tag followed by that class's body yields a SerialPortConfig. A tag
        /// equal to ObjectType.None yields null and reads nothing more.
        /// </summary>
        public object CreateObject(BinaryReader reader)
        {
            // The Int32 is cast to ObjectType without a range check, so a number with no matching
            // case flows on to the default branch.
            return CreateObject((ObjectType)reader.ReadInt32(), reader);
        }

        /// <summary>
        /// Created on the first read and returned on every later one. CreateObject uses no instance
        /// fields, so sharing this one instance carries no state from one call to the next.
        /// </summary>
        public static ObjectDeserializer Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new ObjectDeserializer();

                return m_instance;
            }
        }
    }
}
