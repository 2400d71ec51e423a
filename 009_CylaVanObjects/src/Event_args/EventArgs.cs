/*
 * Defines event-argument carriers for device, telemetry, SCADA, call box, lock and
 * command-completion notifications. Most are holders filled once by their constructor.
 * IOStateChangedEventArgs and TelemetryObjectCommandArgs also implement ISerializableObject and
 * can be rebuilt from a BinaryReader, so the writer and the reader must agree on field order and
 * branching. Lists passed to constructors are mostly stored as given, so later changes by the
 * sender are visible to handlers. ResetDeviceDisplayTextEventArgs is the exception: it copies its
 * device ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CylaVan.Objects.Custom;
using CylaVan.Objects.Map;
using CylaVan.Objects.Map.SosCallBox;
using CylaVan.Objects.Modbus;
using CylaVan.Objects.SCADA;
using BelneLin;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Network;
using BelneLin.Status;
using GALVETIX.Time;

namespace CylaVan.Objects.Event_args
{
    #region DevicesEventArgs


    /// <summary>
    /// Hands subscribers the changed Modbus configurations; the list is stored as passed, not
    /// copied, so later changes by the sender reach handlers.
    /// </summary>
    public class ModbusConfigsChangedEventArgs : EventArgs {
        public List<ModbusConfig> Configs { get; private set; }
        public ModbusConfigsChangedEventArgs(List<ModbusConfig> configs) {
            Configs = configs;
        }
    }

    /// <summary>
    /// Pairs a call box object with the kind of change applied to it; both are fixed at
    /// construction.
    /// </summary>
    public class CallBoxChangedEventArgs : EventArgs {
        public ChangeAction Action { get; private set; }

        public BaseSosCallBoxIncoming Object { get; private set; }
        public CallBoxChangedEventArgs(ChangeAction action, BaseSosCallBoxIncoming o) {
            Action = action;
            Object = o;
        }
    }
    public class DataSessionRequestEventArgs : EventArgs
    {
        private readonly Commands.Custom.DataSessionRequest m_request;

        public DataSessionRequestEventArgs(Commands.Custom.DataSessionRequest request)
        {
            m_request = request;
        }



        public Commands.Custom.DataSessionRequest Request
        {
            get
            {
                return m_request;
            }
        }
    }
    #endregion

    /// <summary>
    /// Identifies which client accepted a private call from which device.
    /// </summary>
    public class EventManagementPrivateCallAcceptedEventArgs : EventArgs {
        public int DeviceId { get; private set; }
        public int ClientId { get; private set; }

        public EventManagementPrivateCallAcceptedEventArgs(int deviceId, int clientId) {
            DeviceId = deviceId;
            ClientId = clientId;
        }
    }

    /// <summary>
    /// Bundles the profile, device, description and time of a private call, all read-only after
    /// construction.
    /// </summary>
    public class EventManagementPrivateCallEventArgs : EventArgs {
        public int ProfileId { get; private set; }
        public int DeviceId { get; private set; }
        public string Description { get; private set; }
        public DateTimeEx Date { get; private set; }

        public EventManagementPrivateCallEventArgs(int profileId, int deviceId, string description, DateTimeEx date) {
            ProfileId = profileId;
            DeviceId = deviceId;
            Description = description;
            Date = date;
        }

    }

    #region GetRssiDataEventArgs
    /// <summary>
    /// Ties a list of RSSI points to a request id; the list is stored as passed.
    /// </summary>
    public class GetRssiDataEventArgs : EventArgs
    {
        public int RequestId { get; private set; }
        public List<RSSIPoint> GpsData { get; private set; }
        public GetRssiDataEventArgs(int requestId, List<RSSIPoint> gpsData)
        {
            RequestId = requestId;
            GpsData = gpsData;
        }
    }
    #endregion
    #region IOStateChangedEventArgs

    /// <summary>
    /// Carries IO state entries that can travel as bytes. Serialize writes a ushort count followed
    /// by each entry, and Deserialize reads them back in the same order. Because the count is a
    /// ushort, the format holds at most 65535 entries.
    /// </summary>
    public class IOStateChangedEventArgs : EventArgs, ISerializableObject {

        /// <summary>
        /// Initialized here and never replaced, so both constructors and Deserialize work on the
        /// same list instance.
        /// </summary>
        public List<IOStateInfo> Infos { get; } = new List<IOStateInfo>();

        public IOStateChangedEventArgs()
        {
        }

        /// <summary>
        /// Builds the object directly from a stream; the reader must be positioned at a count
        /// written by Serialize.
        /// </summary>
        public IOStateChangedEventArgs(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write((ushort)Infos.Count);
            foreach(var info in Infos)
            {
                info.Serialize(writer);
            }
        }

        public void Deserialize(BinaryReader reader)
        {
            var count = reader.ReadUInt16();
            // Clearing first means that deserializing into a reused instance replaces its entries
            // instead of appending to them.
            Infos.Clear();
            for(int i = 0; i<count; i++)
            {
                Infos.Add(new IOStateInfo(reader));
            }
        }

        /// <summary>
        /// Holds one service's IO configuration and state. Its wire form is the 16 raw bytes of the
        /// service Guid, then the config, then the state.
        /// </summary>
        public class IOStateInfo
        {
            private Guid m_serviceId;
            private StationIOConfig m_config;
            private StationIOState m_state;

            public IOStateInfo(Guid serviceId, StationIOConfig config, StationIOState state)
            {
                m_serviceId = serviceId;
                m_config = config;
                m_state = state;
            }

            public IOStateInfo(BinaryReader reader)
            {
                Deserialize(reader);
            }

            public Guid ServiceId
            {
                get
                {
                    return m_serviceId;
                }
            }


            public StationIOConfig Config
            {
                get
                {
                    return m_config;
                }
            }

            public StationIOState State
            {
                get
                {
                    return m_state;
                }
            }

            public void Serialize(BinaryWriter writer)
            {
                // Guid.ToByteArray always yields 16 bytes, which is why Deserialize reads back
                // exactly 16.
                writer.Write(m_serviceId.ToByteArray());
                m_config.Serialize(writer);
                m_state.Serialize(writer);
            }

            public void Deserialize(BinaryReader reader)
            {
                m_serviceId = new Guid(reader.ReadBytes(16));
                // Fresh config and state objects are created before reading, so nothing from a
                // previous read carries over into them.
                m_config = new StationIOConfig();
                m_config.Deserialize(reader);
                m_state = new StationIOState();
                m_state.Deserialize(reader);
            }
        }
    }
    #endregion

    #region LockUnlockByRadioIdEventArgs
    /// <summary>
    /// Reports whether the lock or unlock request with the given id succeeded.
    /// </summary>
    public class LockUnlockByRadioIdEventArgs : EventArgs
    {
        public int RequestId { get; private set; }
        public bool Success { get; private set; }

        public LockUnlockByRadioIdEventArgs(int requestId, bool success)
        {
            RequestId = requestId;
            Success = success;
        }
    }
    #endregion

    #region NoteLoneWorkerDispatcherEventArgs
    public class NoteLoneWorkerDispatcherEventArgs : EventArgs
    {
        public TimeSpan NoteTimeout { get; private set; }

        public NoteLoneWorkerDispatcherEventArgs(TimeSpan noteTimeout)
        {
            NoteTimeout = noteTimeout;
        }
    }
    #endregion

    #region OptionboardRawDataEventArgs
    /// <summary>
    /// Bundles the outcome flag, error text, task id and returned data of an option board raw-data
    /// task; all are fixed at construction.
    /// </summary>
    public class OptionboardRawDataEventArgs : EventArgs
    {
        public bool Success { get; }
        public string ErrorText { get; }
        public Guid TaskId { get; }

        public BinaryData Data { get; }

        public OptionboardRawDataEventArgs(bool success, string errorText, Guid taskId, BinaryData data)
        {
            Success = success;
            ErrorText = errorText;
            TaskId = taskId;
            Data = data;
        }

    }
    #endregion

    #region ResetDeviceDisplayTextEventArgs
    public class ResetDeviceDisplayTextEventArgs
    {
        public List<int> Devices { get; }

        public ResetDeviceDisplayTextEventArgs(IEnumerable<int> devices)
        {
            // Copies the sequence, so later changes to the caller's collection do not reach
            // handlers.
            Devices = new List<int>(devices);
        }

        /// <summary>
        /// Wraps one device id in an array, so both constructors share the copying path.
        /// </summary>
        public ResetDeviceDisplayTextEventArgs(int device) : this(new[] { device })
        {
        }
    }
    #endregion
    #region ScadaTagValueInfoChangedEventArgs
    public class ScadaTagValueInfoChangedEventArgs : EventArgs
    {
        List<ScadaTagValueInfo> m_scadaValues;

        public List<ScadaTagValueInfo> ScadaValues
        {
            get
            {
                return m_scadaValues;
            }
        }

        public ScadaTagValueInfoChangedEventArgs(List<ScadaTagValueInfo> scadaValuesData)
        {
            m_scadaValues = scadaValuesData;
        }
    }
    #endregion
    #region TelemetryObjectCommandArgs

    /// <summary>
    /// Reports the outcome of a telemetry object command and can be sent as bytes. The wire form
    /// starts with Success. A success then carries Completed and the 16-byte TaskId, while a
    /// failure carries only ErrorText.
    /// </summary>
    public class TelemetryObjectCommandArgs : EventArgs, ISerializableObject
    {
        /// <summary>
        /// These defaults describe a failed, incomplete command with empty error text and an empty
        /// task id.
        /// </summary>
        public TelemetryObjectCommandArgs()
        {
            Success = false;
            ErrorText = string.Empty;
            Completed = false;
            TaskId = Guid.Empty;
        }

        /// <summary>
        /// This constructor does not run the defaults above. Fields outside the branch that was
        /// read keep their type defaults, so after a successful read ErrorText is null.
        /// </summary>
        public TelemetryObjectCommandArgs(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public bool Success { get; set; }
        public string ErrorText { get; set; }
        public bool Completed { get; set; }
        public Guid TaskId { get; set; }


        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Success);
            // Only the fields of the chosen branch are written. Deserialize must therefore read
            // Success first and follow the same branch, or every later read from the stream is
            // shifted.
            if (Success)
            {
                writer.Write(Completed);
                writer.Write(TaskId.ToByteArray());
            }
            else
            {
                writer.Write(ErrorText);
            }
        }

        public void Deserialize(BinaryReader reader)
        {

            Success = reader.ReadBoolean();
            if (Success)
            {
                Completed = reader.ReadBoolean();
                // Reads back the 16 bytes written by TaskId.ToByteArray.
                TaskId = new Guid(reader.ReadBytes(16));


            }
            else
            {
                ErrorText = reader.ReadString();
            }
        }
    }
    #endregion

    #region BeaconAlarmsChangedEventArgs
    /// <summary>
    /// Passes the beacon alarm list to handlers as given, without copying it.
    /// </summary>
    public class BeaconAlarmsChangedEventArgs : EventArgs
    {
        public List<Beacons.BeaconAlarmInfo> Alarms { get; private set; }

        public BeaconAlarmsChangedEventArgs(List<Beacons.BeaconAlarmInfo> alarms)
        {
            Alarms = alarms;
        }
    }
    #endregion
    #region CommandFinishedEventArgs
    /// <summary>
    /// Reports a finished command with its task id, request id and result, all read-only after
    /// construction.
    /// </summary>
    public class CommandFinishedEventArgs : EventArgs
    {
        private readonly Guid m_taskId;
        private readonly int m_requestId;
        private readonly Commands.Workflow.CommandResultBase m_result;

        public CommandFinishedEventArgs(Guid taskId, int requestId, Commands.Workflow.CommandResultBase result)
        {
            m_taskId = taskId;
            m_requestId = requestId;
            m_result = result;
        }

        public Guid TaskId
        {
            get
            {
                return m_taskId;
            }
        }

        public int RequestId
        {
            get
            {
                return m_requestId;
            }
        }

        public Commands.Workflow.CommandResultBase Result
        {
            get
            {
                return m_result;
            }
        }

    }
    #endregion
    #region DeviceLocationChangedEventArgs

    /// <summary>
    /// Carries a batch of GPS fixes plus an Immediate flag chosen by the sender; the list is stored
    /// as passed.
    /// </summary>
    public class DeviceLocationChangedEventArgs : EventArgs
    {
        List<GPSInfo> m_gps;
        bool m_immediate;

        public List<GPSInfo> GPSData
        {
            get
            {
                return m_gps;
            }
        }

        public bool Immediate
        {
            get
            {
                return m_immediate;
            }
        }

        public DeviceLocationChangedEventArgs(List<GPSInfo> gpsData, bool immediate)
        {
            m_gps = gpsData;
            m_immediate = immediate;
        }
    }
    #endregion
    #region DeviceStateChangedEventArgs
    /// <summary>
    /// Passes the device state infos to handlers as given, without copying them.
    /// </summary>
    public class DeviceStateChangedEventArgs : EventArgs {
        public DeviceStateChangedEventArgs(List<Devices.DeviceStateInfo> infos) {
            Infos = infos;
        }

        public List<Devices.DeviceStateInfo> Infos { get; private set; }
    }


    #endregion
    #region DeviceTelemetryChangedEventArgs
    /// <summary>
    /// Associates one device id with its telemetry info.
    /// </summary>
    public class DeviceTelemetryChangedEventArgs : EventArgs {
        public DeviceTelemetryChangedEventArgs(int deviceId, Telemetry.TLMInfo state) {
            DeviceId = deviceId;
            State = state;
        }

        public int DeviceId { get; private set; }
        public Telemetry.TLMInfo State { get; private set; }
    }
    #endregion
    #region DownloadDataReceivedEventArgs
    /// <summary>
    /// Hands handlers the BinaryReader holding the downloaded payload, together with the command
    /// and request id it belongs to. Reading from it advances the shared stream, so a second
    /// handler sees only what remains unless the position is reset.
    /// </summary>
    public class DownloadDataReceivedEventArgs : EventArgs
    {
        private CommandEnum m_command;
        private int m_requestId;
        private BinaryReader m_reader;

        public DownloadDataReceivedEventArgs(CommandEnum command, int requestId, BinaryReader reader)
        {
            m_command = command;
            m_requestId = requestId;
            m_reader = reader;
        }

        public CommandEnum Command
        {
            get
            {
                return m_command;
            }
        }

        public int RequestId
        {

            get
            {
                return m_requestId;
            }
        }

        public BinaryReader Reader
        {
            get
            {
                return m_reader;
            }
        }
    }
    #endregion
    #region LANRINIXLockChangedEventArgs

    /// <summary>
    /// Pairs a lock description with the kind of change applied to it.
    /// </summary>
    public class LANRINIXLockChangedEventArgs : EventArgs
    {
        public LANRINIX.LANRINIXLockerDescription LANRINIXDescription { get; private set; }
        public ChangeAction ChangeAction { get; private set; }

        public LANRINIXLockChangedEventArgs(LANRINIX.LANRINIXLockerDescription g4Sdescription, ChangeAction action)
        {
            LANRINIXDescription = g4Sdescription;
            ChangeAction = action;
        }
    }

    /// <summary>
    /// Reports an unlock result for a request id, with error text alongside the success flag.
    /// </summary>
    public class LANRINIXUnlockEventArgs : EventArgs
    {
        public int RequestId { get; private set; }

        public bool Success { get; private set; }

        public string Error { get; private set; }

        public LANRINIXUnlockEventArgs(int requestId, bool success, string error)
        {
            RequestId = requestId;
            Success = success;
            Error = error;
        }
    }
    #endregion
}
