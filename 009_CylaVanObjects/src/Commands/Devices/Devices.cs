/*
 * Defines the binary wire messages for device commands: each request names its CommandEnum value,
 * and each request or response writes its fields to a BinaryWriter and reads them back from a
 * BinaryReader in the same fixed order. Requests override Serialize and Deserialize directly,
 * while responses override the OnSerialize and OnDeserialize hooks of ResponseBase. Most lists go
 * out as an Int32 count followed by each element; the GPS profile list uses a UInt16 count
 * instead. Optional values are preceded by a boolean presence flag. Any change to the write order
 * must be mirrored in the matching read, or every later field is misread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Commands.Workflow;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Location;
using CylaVan.Objects.Map;
using CylaVan.Objects.Reports.Filters;
using JetBrains.Annotations;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Network;
using BelneLin.ServerEvents;
using BelneLin.Status;
using GALVETIX.Time;

namespace CylaVan.Objects.Commands.Devices
{
    public class GetDeviceListsResponse : ResponseBase
    {
        public List<DeviceList> Lists
        {
            get { return m_lists; }
            set { m_lists = value; }
        }

        /// <summary>
        /// Writes an Int32 count, then each list through its own Serialize, so OnDeserialize knows
        /// how many DeviceList records to read back.
        /// </summary>
        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_lists.Count);
            foreach (DeviceList list in m_lists)
                list.Serialize(writer);
        }
        protected override void OnDeserialize(BinaryReader reader)
        {
            var count = reader.ReadInt32();
            // Clears the list first so that reading into a reused instance replaces its contents
            // instead of appending to them.
            m_lists.Clear();
            for (int i = 0; i < count; i++)
                m_lists.Add(new DeviceList(reader));
        }

        private List<DeviceList> m_lists = new List<DeviceList>();
    }

    /// <summary>
    /// Carries no payload: Serialize and Deserialize are empty, so the command value alone
    /// identifies the request.
    /// </summary>
    public class GetDeviceListsRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GET_DEVICE_LISTS;

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }

    public class GetDevicesResponse : ResponseBase
    {
        public List<Device> Devices
        {
            get { return m_devices; }
            set { m_devices = value; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_devices.Count);
            foreach (Device device in m_devices)
                device.Serialize(writer);
        }

        /// <summary>
        /// Each device is built through Factory.CreateObject with ObjectType.Device rather than a
        /// Device constructor, and the result is cast to Device.
        /// </summary>
        protected override void OnDeserialize(BinaryReader reader)
        {
            var count = reader.ReadInt32();
            m_devices.Clear();
            for (int i = 0; i < count; i++)
                m_devices.Add((Device)Factory.CreateObject(ObjectType.Device, reader));
        }

        private List<Device> m_devices = new List<Device>();
    }

    public class GetUnregisteredDevicesRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GET_UNREGISTERED_DEVICES;

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }

    /// <summary>
    /// Extends the workflow base request, so the base fields come first on the wire, followed by
    /// the event's own fields.
    /// </summary>
    public class SendSwiftUserEventRequest : Workflow.WorkflowCustomCommands.WorkflowBaseRequest
    {
        public override CommandEnum Command => CommandEnum.REQUEST_SWIFT_USER_EVENT;

        public SendSwiftUserEventRequest()
        {            
        }

        /// <summary>
        /// deviceId goes to the base constructor along with commandId and requestId, and is also
        /// kept in DeviceId, which Serialize writes after the base fields.
        /// </summary>
        public SendSwiftUserEventRequest(int deviceId, RadioEvents radioEvent, uint param1, uint param2, int commandId, int requestId) : base(deviceId, commandId, requestId)
        {            
            DeviceId = deviceId;
            RadioEvent = radioEvent;
            Param1 = param1;
            Param2 = param2;
        }

        public int DeviceId { get; set; }

        public RadioEvents RadioEvent { get; set; }

        public uint Param1 { get; set; }

        public uint Param2 { get; set; }

        public override void Serialize(BinaryWriter writer)
        {
            // The base fields must come first, because Deserialize reads them first through
            // base.Deserialize.
            base.Serialize(writer);
            writer.Write(DeviceId);
            // The event is narrowed to a single byte, so only RadioEvents values from 0 to 255
            // survive the round trip unchanged.
            writer.Write((byte)RadioEvent);
            writer.Write(Param1);
            writer.Write(Param2);
        }
        
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            DeviceId = reader.ReadInt32();
            RadioEvent = (RadioEvents)reader.ReadByte();
            Param1 = reader.ReadUInt32();
            Param2 = reader.ReadUInt32();
        }
    }

    public class SetDeviceActiveRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.SET_DEVICE_ACTIVE;

        public int DeviceID
        {
            get;
            set;
        }

        public Boolean Active
        {
            get;
            set;
        }

        public SetDeviceActiveRequest()
        {
        }

        public SetDeviceActiveRequest(int deviceId, Boolean active)
        {
            DeviceID = deviceId;
            Active = active;
        }

        /// <summary>
        /// The payload is 5 bytes: the Int32 device id followed by a one-byte boolean.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(DeviceID);
            writer.Write(Active);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceID = reader.ReadInt32();
            Active = reader.ReadBoolean();
        }
    }

    /// <summary>
    /// Each device is paired with an optional list of logical group ids, where null means no group
    /// list was supplied.
    /// </summary>
    public class AddDevicesRangeRequest : RequestBase
    {
        public AddDevicesRangeRequest()
        {
        }

        /// <summary>
        /// Every device gets a null group list, so Serialize writes false as its presence flag.
        /// </summary>
        public AddDevicesRangeRequest(IEnumerable<Device> devices)
        {
            foreach (var device in devices)
            {
                m_devices.Add(new Tuple<Device, List<int>>(device, null));
            }            
        }

        /// <summary>
        /// All tuples share the single logicalGroups list instance passed in, so a later change to
        /// that list shows in every entry.
        /// </summary>
        public AddDevicesRangeRequest(IEnumerable<Device> devices, List<int> logicalGroups)
        {
            foreach (var device in devices)
            {
                m_devices.Add(new Tuple<Device, List<int>>(device, logicalGroups));
            }
        }

        public AddDevicesRangeRequest(IEnumerable<Tuple<Device, List<int>>> devices)
        {
            m_devices.AddRange(devices);
        }

        /// <summary>
        /// Devices exposes the internal list itself, not a copy.
        /// </summary>
        public override CommandEnum Command => CommandEnum.ADD_DEVICES_RANGE;

        public List<Tuple<Device, List<int>>> Devices => m_devices;

        /// <summary>
        /// Per entry, the layout is the device record, then a boolean presence flag, then the group
        /// ids only when the flag is true. For example, two devices with groups for the second only
        /// give: count 2, device A, false, device B, true, groups.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_devices.Count);
            foreach (var pair in m_devices)
            {
                pair.Item1.Serialize(writer);
                writer.Write(pair.Item2 != null);
                // The null-conditional call writes nothing when the flag above was false, which
                // keeps the stream in step with Deserialize.
                pair.Item2?.Serialize(writer);
            }                
        }

        public override void Deserialize(BinaryReader reader)
        {
            var count = reader.ReadInt32();
            m_devices.Clear();
            for (var i = 0; i < count; i++)
            {
                // Devices are read with the Device constructor here, not through
                // Factory.CreateObject as GetDevicesResponse does.
                var device = new Device(reader);

                var hasGroups = reader.ReadBoolean();
                List<int> groups = null;
                // A false flag leaves groups null, which restores the null the sender had.
                if (hasGroups)
                {
                    groups = new List<int>();
                    groups.Deserialize(reader);
                }                
                m_devices.Add(new Tuple<Device, List<int>>(device, groups));
            }
        }

        private readonly List<Tuple<Device, List<int>>> m_devices = new List<Tuple<Device, List<int>>>();
    }

    public class AddUpdateDeviceGroupRequest : RequestBase
    {
        private DeviceGroup m_deviceGroup;

        public DeviceGroup DeviceGroup
        {
            get { return m_deviceGroup; }
            set { m_deviceGroup = value; }
        }

        public AddUpdateDeviceGroupRequest(DeviceGroup device)
        {
            m_deviceGroup = device;
        }

        /// <summary>
        /// Starts with a DeviceGroup built with 0, so Serialize has an object to write even if
        /// DeviceGroup is never assigned.
        /// </summary>
        public AddUpdateDeviceGroupRequest()
        {
            m_deviceGroup = new DeviceGroup(0);
        }

        public override CommandEnum Command => CommandEnum.ADD_UPDATE_DEVICEGROUP;

        public override void Serialize(BinaryWriter writer)
        {
            m_deviceGroup.Serialize(writer);
        }

        /// <summary>
        /// Deserialize always replaces the group with a new instance read from the stream.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            m_deviceGroup = new DeviceGroup(reader);
        }
    }

    public class AddUpdateGpsProfileRequest : RequestBase
    {
        private GPSProfile m_profile;

        public override CommandEnum Command => CommandEnum.REQ_GPS_ADD_UPDATE_PROFILE;

        /// <summary>
        /// Leaves the profile null; Profile must be set before Serialize, which calls Serialize on
        /// it.
        /// </summary>
        public AddUpdateGpsProfileRequest()
        {
        }

        public AddUpdateGpsProfileRequest(GPSProfile profile)
        {
            m_profile = profile;
        }

        public GPSProfile Profile
        {
            get { return m_profile; }
            set { m_profile = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            m_profile.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Replaces any existing profile with a new GPSProfile read from the stream.
            m_profile = new GPSProfile(reader);
        }
    }

    public class DeleteGpsProfileRequest : RequestBase
    {
        private int m_profileId;

        public override CommandEnum Command => CommandEnum.REQ_GPS_DELETE_PROFILE;

        public DeleteGpsProfileRequest()
        {
        }

        public DeleteGpsProfileRequest(int profileId)
        {
            m_profileId = profileId;
        }

        public int ProfileId
        {
            get { return m_profileId; }
            set { m_profileId = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(m_profileId);
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_profileId = reader.ReadInt32();
        }
    }

    /// <summary>
    /// Unlike the other list responses, this one writes its count as a UInt16.
    /// </summary>
    public class GetGpsProfilesResponse : ResponseBase
    {
        private List<GPSProfile> m_profiles = new List<GPSProfile>();

        public GetGpsProfilesResponse() { }

        /// <summary>
        /// The property has no setter, so callers fill the list returned here.
        /// </summary>
        public List<GPSProfile> Profiles => m_profiles;

        protected override void OnSerialize(BinaryWriter writer)
        {
            // The cast limits the list to 65535 profiles; for 3 profiles the count takes 2 bytes
            // holding 3, and OnDeserialize reads it with ReadUInt16.
            writer.Write((UInt16)m_profiles.Count);
            foreach (var profile in m_profiles)
                profile.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            m_profiles.Clear();
            ushort count = reader.ReadUInt16();
            for (int i = 0; i < count; ++i)
                m_profiles.Add(new GPSProfile(reader));
        }
    }

    public class GetGpsProfilesRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.REQ_GET_GPS_PROFILES;

        public GetGpsProfilesRequest()
        {

        }

        public override void Serialize(BinaryWriter writer)
        {

        }

        public override void Deserialize(BinaryReader reader)
        {

        }
    }

    public class SetDeviceMasterRadioRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.SET_DEVICE_MASTER_RADIO;

        public int DeviceID
        {
            get;
            set;
        }

        public Guid MasterRadioID
        {
            get;
            set;
        }

        public SetDeviceMasterRadioRequest()
        {

        }

        public SetDeviceMasterRadioRequest(int deviceId, Guid masterRadioId)
        {
            DeviceID = deviceId;
            MasterRadioID = masterRadioId;
        }

        /// <summary>
        /// Guid.ToByteArray always yields 16 bytes, which is why Deserialize reads exactly 16 back.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(DeviceID);
            writer.Write(MasterRadioID.ToByteArray());
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceID = reader.ReadInt32();
            MasterRadioID = new Guid(reader.ReadBytes(16));
        }        
    }

    /// <summary>
    /// Deletes either an explicit list of devices or a whole class of devices chosen by Mode.
    /// </summary>
    public class DeleteDeviceRequest : RequestBase
    {
        private List<Device> m_devices;
        /// <summary>
        /// Defaults to DeleteMode.Device, value 0, when not set.
        /// </summary>
        private DeleteMode m_mode;

        public override CommandEnum Command => CommandEnum.DEL_DEVICE;

        public DeleteDeviceRequest()
        {
            m_devices = new List<Device>();
        }

        /// <summary>
        /// Wraps a single device in a one-element list so Serialize handles one or many the same
        /// way.
        /// </summary>
        public DeleteDeviceRequest(Device device)
        {
            m_devices = new List<Device> { device };
        }

        public DeleteDeviceRequest(IEnumerable<Device> devices)
        {
            m_devices = new List<Device>(devices);
        }

        public List<Device> Devices
        {
            get { return m_devices; }
            set { m_devices = value; }
        }

        public DeleteMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        [UsedImplicitly]
        public enum DeleteMode
        {
            Device = 0,
            AllRegistered = 1,
            AllUnregistered = 2,
            /// <summary>
            /// An alias with the same numeric value 2 as AllUnregistered, so both go over the wire
            /// as the same byte.
            /// </summary>
            DeleteUnregistered = AllUnregistered,
        }

        /// <summary>
        /// The mode byte is always written; the device count and records follow only in Device
        /// mode. In any other mode the payload is just that one byte.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write((byte)m_mode);
            if (m_mode == DeleteMode.Device)
            {
                writer.Write(m_devices.Count);
                foreach (var device in m_devices)
                    device.Serialize(writer);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            m_mode = (DeleteMode)reader.ReadByte();
            if (m_mode == DeleteMode.Device)
            {
                int count = reader.ReadInt32();
                m_devices = new List<Device>();
                for (int i = 0; i < count; ++i)
                    m_devices.Add(new Device(reader));
            }
            else
            {
                // Outside Device mode no list is sent, so Devices comes back null rather than
                // empty, and code reading it must allow for that.
                m_devices = null;
            }
        }
    }

    public class DeleteGroupRequest : RequestBase
    {
        /// <summary>
        /// A get-only list initialised at construction; the constructors and Deserialize fill this
        /// same instance.
        /// </summary>
        public List<DeviceGroup> DeviceGroups { get; } = new List<DeviceGroup>();

        public DeleteGroupRequest()
        {
        }

        public DeleteGroupRequest(DeviceGroup group)
        {
            DeviceGroups.Add(group);
        }

        public DeleteGroupRequest(IEnumerable<DeviceGroup> groups)
        {
            DeviceGroups.AddRange(groups);
        }

        public override CommandEnum Command => CommandEnum.DELETE_DEVICEGROUP;

        /// <summary>
        /// The whole group list is written through a List Serialize extension from the imported
        /// helper namespaces.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            DeviceGroups.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceGroups.Deserialize(reader);
        }
    }

    public class GetDeviceMasterRadioRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GET_DEVICE_MASTER_RADIO;


        public int DeviceID
        {
            get;
            set;
        }

        public bool ForCall
        {
            get;
            set;
        }

        public GetDeviceMasterRadioRequest()
        {

        }

        /// <summary>
        /// forCall is carried over the wire as one boolean after the device id.
        /// </summary>
        public GetDeviceMasterRadioRequest(int deviceId, bool forCall)
        {
            DeviceID = deviceId;
            ForCall = forCall;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(DeviceID);
            writer.Write(ForCall);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceID = reader.ReadInt32();
            ForCall = reader.ReadBoolean();
        }        
    }

    public class GetDeviceMasterRadioResponse : ResponseBase
    {
        public RadioRouteInfo RouteInfo
        {
            get;
            set;
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            // A presence flag comes first so that a null RouteInfo is sent as a single false byte
            // and read back as null.
            if (RouteInfo != null)
            {
                writer.Write(true);
                RouteInfo.Serialize(writer);
            }
            else
            {
                writer.Write(false);
            }
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            if (reader.ReadBoolean())
                RouteInfo = new RadioRouteInfo(reader);
            else
                RouteInfo = null;
        }
    }

    public class GetDeviceCommandsRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.REQ_GET_DEVICE_COMMANDS;

        public int DeviceID
        {
            get;
            set;
        }

        public String Key
        {
            get;
            set;
        }

        public GetDeviceCommandsRequest()
        {

        }

        public GetDeviceCommandsRequest(int deviceId, String key)
        {
            DeviceID = deviceId;
            Key = key;
        }

        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(DeviceID);
            // BinaryWriter.Write(string) writes a length-prefixed string and throws on null, so
            // Key must be set before serializing.
            writer.Write(Key);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceID = reader.ReadInt32();
            Key = reader.ReadString();
        }        
    }

    public class GetDeviceCommandsResponse : ResponseBase
    {
        public List<Int32> CommandIds
        {
            get { return m_commandIds; }
            set { m_commandIds = value; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            m_commandIds.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Fills the existing m_commandIds list in place through the List Deserialize
            // extension.
            m_commandIds.Deserialize(reader);
        }

        private List<Int32> m_commandIds = new List<Int32>();

    }

    public class GetDeviceGroupsRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GET_DEVICEGROUPS;

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }

    public class GetDeviceGroupsResponse : ResponseBase
    {
        public List<DeviceGroup> Groups
        {
            get { return m_groups; }
            set { m_groups = value; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_groups.Count);
            foreach (DeviceGroup group in m_groups)
                group.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            var count = reader.ReadInt32();
            m_groups.Clear();
            // Each group is built through Factory.CreateObject with ObjectType.Group and cast to
            // DeviceGroup.
            for (int i = 0; i < count; i++)
                m_groups.Add((DeviceGroup)Factory.CreateObject(ObjectType.Group, reader));
        }

        private List<DeviceGroup> m_groups = new List<DeviceGroup>();
    }

    /// <summary>
    /// Asks for the recorded path of one or more devices between From and To, with options for
    /// route optimisation, GPS correction, stop detection and extra event loading.
    /// </summary>
    public class GetDevicePathRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.GET_DEVICE_PATH;

        /// <summary>
        /// Get-only and pre-created so the constructor and Deserialize can add to it directly.
        /// </summary>
        public List<int> Devices
        {
            get;
        } = new List<int>();

        public DateTimeEx From
        {
            get;
            set;
        }

        public DateTimeEx To
        {
            get;
            set;
        }

        public bool OptimizeRoute
        {
            get;
            set;
        }

        public bool Correct
        {
            get;
            set;
        }

        public GPSCorrectParams CorrectParams
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to 100 on both the parameterless path and the constructors' default arguments,
        /// so a request built either way carries the same value.
        /// </summary>
        public int StopBorders
        {
            get;
            set;
        } = 100;

        public bool LoadMapEvents
        {
            get;
            set;
        }

        public bool LoadCanLogEvents
        {
            get;
            set;
        }

        public GetDevicePathRequest()
        {
        }

        /// <summary>
        /// Wraps the single id in a one-element array and delegates to the list constructor, so
        /// both entry points fill the fields the same way.
        /// </summary>
        public GetDevicePathRequest(int deviceId, DateTimeEx from, DateTimeEx to, bool optimizeRoute, bool correct, GPSCorrectParams correctParams, bool loadMapEvents = false, bool loadCanLogEvents = false, int stopBorders = 100)
            : this(new[] { deviceId }, from, to, optimizeRoute, correct, correctParams, loadMapEvents, loadCanLogEvents, stopBorders)
        {
        }

        public GetDevicePathRequest(IEnumerable<int> devices, DateTimeEx from, DateTimeEx to, bool optimizeRoute, bool correct, GPSCorrectParams correctParams, bool loadMapEvents = false,
            bool loadCanLogEvents = false, int stopBorders = 100)
        {
            Devices.AddRange(devices);
            From = from;
            To = to;
            OptimizeRoute = optimizeRoute;            
            Correct = correct;
            CorrectParams = correctParams;
            LoadMapEvents = loadMapEvents;
            LoadCanLogEvents = loadCanLogEvents;
            StopBorders = stopBorders;
        }

        /// <summary>
        /// The wire order differs from the constructor order: StopBorders is written before
        /// LoadMapEvents and LoadCanLogEvents, and Deserialize reads in this same order.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            Devices.Serialize(writer);
            DateTimeExExtensions.Write(writer, From);
            DateTimeExExtensions.Write(writer, To);
            writer.Write(OptimizeRoute);
            writer.Write(Correct);
            // CorrectParams is dereferenced without a null check, so it must be set before
            // serializing, even when Correct is false.
            CorrectParams.Serialize(writer);
            writer.Write(StopBorders);
            writer.Write(LoadMapEvents);
            writer.Write(LoadCanLogEvents);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Devices.Deserialize(reader);
            // Both times are read with false passed to ReadDateTimeEx, matching the
            // DateTimeExExtensions.Write calls in Serialize.
            From = reader.ReadDateTimeEx(false);
            To = reader.ReadDateTimeEx(false);
            OptimizeRoute = reader.ReadBoolean();
            Correct = reader.ReadBoolean();
            // A fresh GPSCorrectParams is created before it is filled, because the property may be
            // null on an instance built with the parameterless constructor.
            CorrectParams = new GPSCorrectParams();
            CorrectParams.Deserialize(reader);
            StopBorders = reader.ReadInt32();
            LoadMapEvents = reader.ReadBoolean();
            LoadCanLogEvents = reader.ReadBoolean();
        }
    }

    public class GetDevicePathResponse : ResponseBase
    {
        public List<GPSInfo> Points
        {
            get;
            set;
        } = new List<GPSInfo>();

        /// <summary>
        /// Defaults to true; it is sent after the points so the receiver can tell whether the
        /// returned path is complete.
        /// </summary>
        public bool AllDataLoaded
        {
            get;
            set;
        } = true;

        protected override void OnSerialize(BinaryWriter writer)
        {
            Points.Serialize(writer);
            writer.Write(AllDataLoaded);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // The delegate builds each point through Factory.CreateObject with ObjectType.Location
            // and casts it to GPSInfo, since the list itself does not know how to construct
            // elements.
            Points.Deserialize(reader, delegate(BinaryReader binaryReader) { return (GPSInfo)Factory.CreateObject(ObjectType.Location, binaryReader); });
            AllDataLoaded = reader.ReadBoolean();
        }
    }

    public class GetLockedDevicesRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.LOCK_DEVICE;

        public override void Serialize(BinaryWriter writer)
        {
        }

        public override void Deserialize(BinaryReader reader)
        {
        }
    }

    public class GetLockedDevicesResponse : ResponseBase
    {
        public List<DeviceLockInfo> LockedDevices
        {
            get { return m_devices; }
            set { m_devices = value; }
        }

        protected override void OnSerialize(BinaryWriter writer)
        {
            writer.Write(m_devices.Count);
            foreach (var lockinfo in m_devices)
                lockinfo.Serialize(writer);
        }

        protected override void OnDeserialize(BinaryReader reader)
        {
            // Clears first, so a reused response holds only the lock records just read.
            m_devices.Clear();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i)
                m_devices.Add(new DeviceLockInfo(reader));
        }

        private List<DeviceLockInfo> m_devices = new List<DeviceLockInfo>();
    }

    public class ResetGpsTriggerRequest : RequestBase
    {
        public ResetGpsTriggerRequest()
        {

        }

        /// <summary>
        /// Interval travels as whole milliseconds, so sub-millisecond precision is lost.
        /// </summary>
        public ResetGpsTriggerRequest(int deviceId, int groupId, TimeSpan interval, bool force)
        {
            DeviceID = deviceId;
            GroupID = groupId;
            Interval = interval;
            Force = force;
        }

        public int DeviceID
        {
            get;
            set;
        }

        public int GroupID
        {
            get;
            set;
        }

        public TimeSpan Interval
        {
            get;
            set;
        }

        public bool Force
        {
            get;
            set;
        }

        public override CommandEnum Command => CommandEnum.REQ_RESET_GPS;

        /// <summary>
        /// Writes DeviceID before GroupID, the reverse of SetGpsEnabledRequest, so each class's
        /// Deserialize must keep its own order.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(DeviceID);
            writer.Write(GroupID);
            // The interval is truncated to an Int32 millisecond count: 90 seconds becomes 90000
            // and 1.7 ms becomes 1. Values must stay under Int32.MaxValue milliseconds, about 24.8
            // days.
            writer.Write((Int32)Interval.TotalMilliseconds);
            writer.Write(Force);
        }

        public override void Deserialize(BinaryReader reader)
        {
            DeviceID = reader.ReadInt32();
            GroupID = reader.ReadInt32();
            // Rebuilds the TimeSpan from the millisecond count written by Serialize.
            Interval = TimeSpan.FromMilliseconds(reader.ReadInt32());
            Force = reader.ReadBoolean();
        }
    }

    public class SetDeviceLocationRequest : RequestBase
    {
        private GPSInfo m_gps;

        public override CommandEnum Command => CommandEnum.SET_DEVICE_LOCATION;

        public SetDeviceLocationRequest()
        {
        }

        /// <summary>
        /// The parameterless constructor leaves the location null, so GPS must be assigned before
        /// Serialize calls Serialize on it.
        /// </summary>
        public SetDeviceLocationRequest(GPSInfo gps)
        {
            m_gps = gps;
        }

        public GPSInfo GPS
        {
            get { return m_gps; }
            set { m_gps = value; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            m_gps.Serialize(writer);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Reads the location with the GPSInfo constructor rather than through
            // Factory.CreateObject, as GetDevicePathResponse does.
            m_gps = new GPSInfo(reader);
        }
    }

    public class SetGpsEnabledRequest : RequestBase
    {
        public override CommandEnum Command => CommandEnum.REQ_ENABLE_DISABLE_GPS;

        public SetGpsEnabledRequest()
        {
        }

        public SetGpsEnabledRequest(int groupId, int deviceId, TimeSpan interval, bool enabled,
            bool force)
        {
            GroupID = groupId;
            DeviceID = deviceId;
            Interval = interval;
            Enabled = enabled;
            Force = force;
        }

        public int GroupID
        {
            get;
            set;
        }

        public int DeviceID
        {
            get;
            set;
        }

        public TimeSpan Interval
        {
            get;
            set;
        }

        public bool Enabled
        {
            get;
            set;
        }

        public bool Force
        {
            get;
            set;
        }

        /// <summary>
        /// Field order is GroupID, DeviceID, interval in Int32 milliseconds, Enabled and Force;
        /// Deserialize reads them back in exactly this order.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(GroupID);
            writer.Write(DeviceID);
            // The same millisecond truncation and Int32 range apply as in ResetGpsTriggerRequest:
            // 2.5 minutes becomes 150000.
            writer.Write((Int32)Interval.TotalMilliseconds);
            writer.Write(Enabled);
            writer.Write(Force);
        }

        public override void Deserialize(BinaryReader reader)
        {
            GroupID = reader.ReadInt32();
            DeviceID = reader.ReadInt32();
            Interval = TimeSpan.FromMilliseconds(reader.ReadInt32());
            Enabled = reader.ReadBoolean();
            Force = reader.ReadBoolean();
        }
    }
}
