// Part of the stand-in for the dispatch server (StandInServer.cs): the requests of beacons and beacon
// maps (upload, download, delete, object locations, beacon path and history, alarms, Firebird import),
// map objects deleted at once, custom map object images and indoor layer containers, tags (registered
// and unregistered), tag supervisors and RF readers, SCADA tags (of devices, custom, system) and their
// values written, virtual Modbus devices.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BelneLin.Common;
using BelneLin.Exceptions;
using BelneLin.Network;
using CylaVan.Objects.Beacons;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.BeaconFirebird;
using CylaVan.Objects.Commands.Beacons;
using CylaVan.Objects.Commands.Beacons.BeaconMaps;
using CylaVan.Objects.Commands.MapObjects;
using CylaVan.Objects.Commands.Modbus;
using CylaVan.Objects.Commands.Modbus.SCADA;
using CylaVan.Objects.Commands.SCADA;
using CylaVan.Objects.Commands.Tags;
using CylaVan.Objects.Devices;
using CylaVan.Objects.LogicalGroups;
using CylaVan.Objects.Map;
using CylaVan.Objects.Modbus;
using CylaVan.Objects.SCADA;
using CylaVan.Objects.Tags;
using GALVETIX.Time;

namespace CylaVan.StandInServer
{
    public sealed partial class StandInServer
    {
        /// <summary>Beacon maps being uploaded, by their upload id (the counter gives upload and download ids).</summary>
        private readonly Dictionary<int, MemoryStream> m_uploads = new Dictionary<int, MemoryStream>();
        private int m_transfers;

        partial void registerMaps()
        {
            // beacons and beacon maps
            load<GetBeaconAlarmsRequest, GetBeaconAlarmsResponse>();
            load<GetObjectLocationsRequest, GetObjectLocationsResponse>();
            on<AddBeaconsRangeRequest>((s, r) => { r.Beacons.ForEach(upsert); return new EmptyResponse(); });
            on<DeleteBeaconRequest>((s, r) => { remove(r.Beacon); return new EmptyResponse(); });
            on<ClearBeaconDevicesRequest>((s, r) =>
            {
                beaconOf(r.IDBeacon);
                foreach (var d in m_objects.OfType<Device>().Where(d => d.BeaconID == r.IDBeacon).ToList())
                    atBeacon(d, 0);
                return new EmptyResponse();
            });
            on<SetDeviceLocationOnBeaconMap>((s, r) => { atBeacon(deviceOf(r.DeviceId), beaconOf(r.BeaconId).ID); return new EmptyResponse(); });
            on<SetObjectLocationRequest>((s, r) =>
            {
                mapOf(r.MapGuid);
                // beacons come by their hardware id, map objects by their map object id: the location keeps the object's id
                int id = r.ObjectType == ObjectType.Beacon ? (find<Beacon>(b => b.HardwareBeaconId == r.ObjectID) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such beacon")).ID
                    : r.ObjectType == ObjectType.Device ? deviceOf((int)r.ObjectID).ID
                    : (find<BaseGpsMapObject>(m => m.ObjectType == r.ObjectType && m.MapObjectId == r.ObjectID) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such map object")).ID;
                var location = find<ObjectLocation>(l => l.IDObject == id && l.IDObjectType == r.ObjectType && l.MapGuid == r.MapGuid);
                if (location == null)
                    upsert(new ObjectLocation(id, r.ObjectType, r.MapGuid, r.X, r.Y, r.Z));
                else
                {
                    location.X = r.X;
                    location.Y = r.Y;
                    location.Z = r.Z;
                    pushChange(location, ChangeAction.ItemChanged);
                }
                return new EmptyResponse();
            });
            on<DeleteObjectFromMapRequest>((s, r) =>
            {
                remove(find<ObjectLocation>(l => l.IDObject == r.IDObject && l.IDObjectType == r.ObjectType && l.MapGuid == r.MapGuid));
                return new EmptyResponse();
            });
            on<DeleteBeaconMapRequest>((s, r) =>
            {
                remove(mapOf(r.MapGuid));
                m_files.Remove(mapFile(r.MapGuid));
                foreach (var l in m_objects.OfType<ObjectLocation>().Where(l => l.MapGuid == r.MapGuid).ToList())
                    remove(l);
                return new EmptyResponse();
            });
            on<GetBeaconPathRequest>((s, r) => new GetBeaconPathResponse { Path = beaconHistory(new List<int> { deviceOf(r.DeviceID).ID }, r.From, r.To) });
            on<GetBeaconHistoryRequest>((s, r) => new GetBeaconHistoryResponse { Values = beaconHistory(r.Radios.Select(id => deviceOf(id).ID).ToList(), r.From, r.To) });
            on<StartMapUploadingRequest>((s, r) =>
            {
                m_uploads[++m_transfers] = new MemoryStream();
                return new StartMapUploadingResponse { RequestID = m_transfers };
            });
            on<UploadMapPackageRequest>((s, r) => { upload(r.RequestID).Write(r.Data, 0, r.Data.Length); return new EmptyResponse(); });
            on<AbortMapUploadingRequest>((s, r) => { upload(r.RequestID); m_uploads.Remove(r.RequestID); return new EmptyResponse(); });
            on<FinishMapLoadingRequest>((s, r) =>
            {
                // the packages are whole blocks: the map is the zip archive up to its end record
                byte[] data = upload(r.RequestID).ToArray();
                m_uploads.Remove(r.RequestID);
                int end = data.Length - 22;
                while (end >= 0 && BitConverter.ToUInt32(data, end) != 0x06054B50) end--;
                if (end < 0)
                    throw new NSException(ExceptionCodes.InvalidParameters, "The map is not a zip archive");
                m_files[mapFile(r.MapGuid)] = data.Take(end + 22 + BitConverter.ToUInt16(data, end + 20)).ToArray();
                var old = find<BeaconMap>(m => m.MapGuid == r.MapGuid);
                upsert(new BeaconMap(old?.ID ?? 0, r.Name, r.MapGuid, r.MapType) { Version = (old?.Version ?? 0) + 1 });
                return new EmptyResponse();
            });
            on<DownloadBeaconMapRequest>((s, r) =>
            {
                var map = mapOf(r.MapGuid);
                byte[] data = m_files.TryGetValue(mapFile(map.MapGuid), out byte[] file) ? file : throw new NSException(ExceptionCodes.InvalidParameters, $"The stand-in server has no file of the map {map.Name}");
                int id = ++m_transfers;
                // the client takes the data for the id once it has the answer
                Task.Delay(C_AIR_TIME).ContinueWith(t =>
                {
                    for (int offset = 0; offset < data.Length; offset += 1024)
                    {
                        byte[] chunk = data.Skip(offset).Take(1024).ToArray();
                        push(CommandEnum.DOWNLOAD_MAP_COMMAND, w => { w.Write(id); w.Write(chunk); }, s);
                    }
                    push(CommandEnum.END_DOWNLOAD_MAP_COMMAND, w => { w.Write(id); w.Write(map.Name); w.Write(map.BeaconMapType); w.Write(map.MapGuid.ToByteArray()); }, s);
                });
                return new DownloadBeaconMapResponse { DataSize = data.Length, RequestID = id };
            });
            on<ImportRequest>((s, r) =>
            {
                push(CommandEnum.IMPORT_BEACON_FIREBIRD_RESPONSE_COMMAND, new ImportResponse { Command = ImportBeaconFirebirdCommand.Error,
                    Error = $"The stand-in server has no Firebird database ({r.ConnectionParams.Datasource}:{r.ConnectionParams.Port} {r.ConnectionParams.Database})" }.Serialize, s);
                return null;
            });

            // map objects, indoor layers
            on<DeleteManyMapObjectsRequest>((s, r) =>
            {
                var all = r.GetObjects().SelectMany(kv => kv.Value.Select(id => find<BaseMapObject>(o => o.ObjectType == kv.Key && o.ID == id))).ToList();
                if (all.Contains(null))
                    return new ResultResponse(false, "No such map object");
                all.ForEach(remove);
                return new ResultResponse();
            });
            on<AddUpdateCustomMapObjectRequest>((s, r) => { upsert(r.CustomMapObject); return new EmptyResponse(); });
            on<DeleteCustomMapObjectRequest>((s, r) => { remove(r.CustomMapObject); return new EmptyResponse(); });
            objects<GetIndoorLayerContainersRequest, IndoorLayerContainer>();

            // tags (unregistered ones are the tags RF readers heard that are not registered), tag supervisors, RF readers
            on<AddUpdateTagRequest>((s, r) =>
            {
                if (r.LogicalGroupIds.Any(id => find<LogicalGroup>(g => g.ID == id) == null))
                    throw new NSException(ExceptionCodes.InvalidParameters, "No such logical group");
                upsert(r.Tag);
                if (r.IsLogicalGroupsChanged)
                    foreach (var g in m_objects.OfType<LogicalGroup>())
                        if (r.LogicalGroupIds.Contains(g.ID) ? g.GroupObjects.Add(new GroupObject(r.Tag)) : g.GroupObjects.Remove(new GroupObject(r.Tag)))
                            pushChange(g, ChangeAction.ItemChanged);
                return new AddUpdateTagResponse { TagId = r.Tag.ID };
            });
            on<DeleteTagRequest>((s, r) => { remove(r.Tag); return new EmptyResponse(); });
            on<AddTagDetectingTaskRequest>((s, r) =>
            {
                var tag = find<Tag>(t => t.ID == r.TagId && !(t is UnregisteredTag)) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such tag");
                tag.IsDetecting = true;
                pushChange(tag, ChangeAction.ItemChanged);
                return new EmptyResponse();
            });
            on<GetAllUnregisteredTagsRequest>((s, r) => new GetAllUnregisteredTagsResponse { Tags = m_objects.OfType<UnregisteredTag>().ToList<Tag>() });
            on<DeleteUnregisteredTagRequest>((s, r) => { remove(find<UnregisteredTag>(t => t.ID == r.Tag.ID)); return new EmptyResponse(); });
            on<DeleteAllUnregisteredTagsRequest>((s, r) => { m_objects.OfType<UnregisteredTag>().ToList().ForEach(remove); return new EmptyResponse(); });
            on<GetAllTagSupervisorsRequest>((s, r) => new GetAllTagSupervisorsResponse { TagSupervisors = m_objects.OfType<TagSupervisor>().ToList() });
            on<AddUpdateTagSupervisorRequest>((s, r) => { upsert(r.TagSupervisor); return new AddUpdateTagSupervisorResponse { SupervisorId = r.TagSupervisor.ID }; });
            on<DeleteTagSupervisorRequest>((s, r) => { remove(r.TagSupervisor); return new EmptyResponse(); });
            on<GetAllRfReadersRequest>((s, r) => new GetAllRfReadersResponse { RfReaders = m_objects.OfType<RfReader>().ToList() });
            on<AddUpdateRfReaderRequest>((s, r) => { upsert(r.RfReader); return new EmptyResponse(); });
            on<DeleteRfReaderRequest>((s, r) => { remove(r.RfReader); return new EmptyResponse(); });

            // SCADA tags of devices (queries), custom tags (formulas), system tags (from the data); virtual Modbus devices
            on<AddUpdateScadaDeviceRequest>((s, r) => { r.quieries.ForEach(upsert); return new EmptyResponse(); });
            on<GetScadaQueriesRequest>((s, r) => fill(new GetScadaQueriesResponse()));
            load<GetRequestedScadaTagsRequest, BaseObjectResponse<RequestedScadaTag>>();
            on<AddUpdateCustomTagRequest>((s, r) => { r.quieries.ForEach(upsert); return new EmptyResponse(); });
            on<GetCustomTagsRequest>((s, r) => fill(new GetCustomTagsResponse()));
            load<GetCustomScadaTagsRequest, BaseObjectResponse<CustomScadaTag>>();
            on<DeleteScadaQueryRequest>((s, r) => { remove(r.IsQueryOrTag ? (object)r.ScadaDevice : r.CustomTag); return new EmptyResponse(); });
            on<CheckCustomTagRequest>((s, r) => throw new NSException(ExceptionCodes.OperationNotSupported, "The stand-in server has no compiler for custom tag formulas"));
            load<GetSystemScadaTagsRequest, BaseObjectResponse<SystemScadaTag>>();
            on<SendCommandScadaDeviceRequest>((s, r) =>
            {
                var tags = r.Commands.Select(c => find<RequestedScadaTag>(t => t.ScadaGuid == c.TagGuid) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such SCADA device tag")).ToList();
                for (int i = 0; i < tags.Count; i++)
                {
                    r.Commands[i].Status = true;
                    r.Commands[i].LastUpdateTime = DateTime.Now;
                    tags[i].Update(r.Commands[i]);
                    tags[i].LastUpdateTime = DateTimeEx.Now;
                }
                push(CommandEnum.SCADA_TAG_VALUE_INFO_COMMAND, w => { w.Write((ushort)tags.Count); tags.ForEach(t => t.ValueInfo.Serialize(w)); });
                return new EmptyResponse();
            });
            objects<VirtualModbusDeviceRequest, VirtualModbusDevice>();
        }

        private Beacon beaconOf(int id) => find<Beacon>(b => b.ID == id) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such beacon");

        private BeaconMap mapOf(Guid guid) => find<BeaconMap>(m => m.MapGuid == guid) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such beacon map");

        private static string mapFile(Guid guid) => "beacon-map-" + guid;

        private MemoryStream upload(int id) => m_uploads.TryGetValue(id, out MemoryStream upload) ? upload : throw new NSException(ExceptionCodes.InvalidParameters, "No such map upload");

        /// <summary>The radios' beacon detections in the period, in time order.</summary>
        private List<BeaconInfo> beaconHistory(List<int> devices, DateTimeEx from, DateTimeEx to) =>
            m_objects.OfType<BeaconInfo>().Where(b => devices.Contains(b.DeviceID) && b.Date >= from && b.Date <= to).OrderBy(b => b.Date.UtcDateTime).ToList();

        /// <summary>Puts the radio at the beacon (0: at none), adds it to the beacon history and pushes the signal.</summary>
        private void atBeacon(Device device, int beacon)
        {
            int at = beacon != 0 ? beacon : device.BeaconID;
            device.BeaconID = beacon;
            device.LastBeaconDetection = DateTimeEx.Now;
            m_objects.Add(new BeaconInfo(at, device.ID, device.LastBeaconDetection, beacon != 0 ? DeviceBeaconState.Detected : DeviceBeaconState.Lost));
            push(CommandEnum.BEACON_SIGNAL_COMMAND, w => { w.Write((ushort)1); new BeaconDataInfo(at, beacon != 0, device.ID, BatteryLevel.Unknown, device.LastBeaconDetection).Serialize(w); });
        }
    }
}
