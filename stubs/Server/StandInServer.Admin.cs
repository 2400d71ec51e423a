// Part of the stand-in for the dispatch server (see StandInServer.cs): the administration requests
// (Swift option boards and their licences, server parameters and status, database administration,
// server tasks, files and import), answered from the state; what has nothing behind it here gets
// the server error that names what is missing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using BelneLin.Common;
using BelneLin.Database;
using BelneLin.Exceptions;
using BelneLin.Network;
using BelneLin.SwiftV1.Messages;
using BelneLin.SwiftV1.Messages.GetSet;
using CylaVan.Objects;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.Custom;
using CylaVan.Objects.Commands.Database;
using CylaVan.Objects.Commands.Devices;
using CylaVan.Objects.Commands.ServerConfig;
using CylaVan.Objects.Commands.Swift;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Messages;
using CylaVan.Objects.ServerTask;
using CylaVan.Objects.Swift;
using GALVETIX.Time;

namespace CylaVan.StandInServer
{
    public sealed partial class StandInServer
    {
        /// <summary>The Swift parameter block each radio holds, by device id (none yet: an empty block, no licence).</summary>
        private readonly Dictionary<int, SwiftParams> m_swift = new Dictionary<int, SwiftParams>();
        /// <summary>The tables created in the stand-in's database (CreateTableRequest).</summary>
        private readonly List<TableInfo> m_tables = new List<TableInfo>();
        /// <summary>The database resources (images, sounds) by id.</summary>
        private readonly Dictionary<int, KeyValuePair<ResourceType, byte[]>> m_resources = new Dictionary<int, KeyValuePair<ResourceType, byte[]>>();
        /// <summary>The open data sessions' ids.</summary>
        private readonly HashSet<string> m_dataSessions = new HashSet<string>();

        partial void registerAdmin()
        {
            // Swift option boards: the radio's parameter block answered as SWIFT_GET_SET_RESPONSE;
            // the stand-in has no licence, so it records only "no licence" and grants none
            on<GetSwiftLicenseRequest>((s, r) => swift(s, r, r.DeviceId));
            on<SetSwiftLicenseRequest>((s, r) => swift(s, r, r.DeviceId, p =>
                p.License = r.SwiftLicense == SwiftLicenseEnum.NoLicense ? r.SwiftLicense : throw new NSException(ExceptionCodes.NotLicensed, "The stand-in server has no Swift licence to grant")));
            on<RadioSwiftConfigurationRequest>((s, r) => swift(s, r, r.DeviceId));
            on<SwiftGetSetRequest>((s, r) => swift(s, r, r.DeviceId, p => { if (r.SwiftParams.Data.Length > 0) p.Data = r.SwiftParams.Data; }));
            on<AddUpdateSwiftConfiguration>((s, r) => { upsert(r.SwiftConfiguration); return null; });
            on<DeleteSwiftConfiguration>((s, r) => { remove<SwiftConfiguration>(r.SwiftConfigurationId); return null; });
            load<GetSwiftEventProfilesRequest, GetSwiftEventProfilesResponse>();
            on<AddUpdateSwiftEventProfileRequest>((s, r) => { upsert(r.SwiftEventProfile); return null; });
            on<DeleteSwiftEventProfileRequest>((s, r) => { remove<SwiftEventProfile>(r.SwiftEventProfileId); return null; });
            on<SendSwiftUserEventRequest>((s, r) => radio(s, r, r.DeviceId, action: d =>
                notify(new NotifyMessage(true, NotifyClass.RadioActivity, NotifyTypes.SwiftEventSend) { DeviceID = d.ID, Text = $"{r.RadioEvent} {r.Param1} {r.Param2}" })));

            // server parameters and status
            on<SetServerParamRequest>((s, r) =>
            {
                m_data.Server.Params[r.ParamType] = r.ParamValue;
                push(CommandEnum.SERVER_PARAM_CHANGED_COMMAND, new ServerParamChangedEvent(r.ParamType).Serialize);
                return new EmptyResponse();
            });
            on<TestServerParamRequest>((s, r) =>
            {
                // the local interfaces are checked against this host's addresses; the other kinds need their services
                if (r.ParamType != Objects.ServerConfig.ServerParamTypes.LocalInterfaces)
                    throw new NSException(ExceptionCodes.ServiceNotFound, $"The stand-in server cannot test {r.ParamType}: the service behind it is not here");
                var local = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().SelectMany(i => i.GetIPProperties().UnicastAddresses).Select(a => a.Address.ToString()).ToList();
                return new TestServerParamResponse { Info = string.Join("\n", r.ParamValue.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(a => a + (local.Contains(a) ? ": an address of this host" : ": not an address of this host"))) };
            });
            on<DiskInformationRequest>((s, r) =>
            {
                // the drive (mount) the stand-in runs from
                string folder = AppDomain.CurrentDomain.BaseDirectory;
                var drive = DriveInfo.GetDrives().Where(d => d.IsReady && folder.StartsWith(d.Name)).OrderBy(d => d.Name.Length).Last();
                return new DiskInformationResponse { Disks = new List<Objects.Custom.DiskInformation> { new Objects.Custom.DiskInformation(drive.Name[0], drive.TotalSize, drive.AvailableFreeSpace) } };
            });
            on<Objects.Commands.Station.UpdateSystemInfoRequest>((s, r) =>
            {
                m_status.Systems.RemoveAll(x => x.Id == r.SystemInfo.Id);
                m_status.Systems.Add(r.SystemInfo);
                push(CommandEnum.SERVER_STATUS_COMMAND, m_status.Serialize);
                return null;
            });
            on<Objects.Commands.Station.UpdateStationInfoRequest>((s, r) =>
            {
                var list = m_status.Systems.SelectMany(x => new[] { x.Services, x.Channels }).FirstOrDefault(l => l.Any(i => i.Id == r.ServiceInfo.Id))
                    ?? throw new NSException(ExceptionCodes.ServiceNotFound, "No such station");
                list[list.FindIndex(i => i.Id == r.ServiceInfo.Id)] = r.ServiceInfo;
                push(CommandEnum.SERVER_STATUS_COMMAND, m_status.Serialize);
                return null;
            });
            on<Objects.Commands.Station.RefreshMasterIOStateRequest>((s, r) => masterIO(r.MasterId));
            on<Objects.Commands.Station.MasterIOCommandRequest>((s, r) => masterIO(r.MasterId));
            on<Objects.Commands.Recorders.TestRecorderChannelsRequest>((s, r) => new Objects.Commands.Recorders.TestRecorderChannelsResponse
                { Result = ServerResultCodes.Failed, ErrorData = $"No recorder at {r.IP}:{r.Port}: the stand-in server has no recorder channels" });
            on<TestZebraPrinterRequest>((s, r) =>
            {
                string error = find<Device>(d => d.ID == r.DeviceID) == null ? "No such radio" : "No Zebra printer: the stand-in server has none for the radio";
                push(CommandEnum.TEST_ZEBRA_PRINTER_RESPONSE_COMMAND, w => { w.Write(false); w.Write(r.DeviceID); w.Write(r.RequestId); w.Write(error); }, s);
                return null;
            });
            load<Objects.Commands.LANRINIX.GetLANRINIXLockersRequest, Objects.Commands.LANRINIX.GetLANRINIXLockersResponse>();
            on<Objects.Commands.LANRINIX.UnlockLANRINIXRequest>((s, r) =>
            {
                // a locker a radio asked for opens and is completed
                var locker = find<Objects.LANRINIX.LANRINIXLockerDescription>(l => l.LockerNumber == r.LockerNumber && l.DeviceId == r.DeviceID && !l.Completed);
                if (locker != null)
                {
                    locker.Complete();
                    push(CommandEnum.LANRINIX_LOCK_DESCRIPTION_CHANGED_COMMAND, w => { w.Write((byte)ChangeAction.ItemChanged); locker.Serialize(w); });
                }
                push(CommandEnum.LANRINIX_UNLOCK_COMMAND, w => { w.Write(locker != null); w.Write(r.RequestID); if (locker == null) w.Write("No such locker request"); }, s);
                return null;
            });
            on<GetServerLogRequest>((s, r) =>
            {
                // the server's own log lines, zipped
                using (var memory = new MemoryStream())
                {
                    using (var zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
                    using (var entry = new StreamWriter(zip.CreateEntry("server.log").Open()))
                        lock (m_log)
                            m_log.ForEach(entry.WriteLine);
                    return new GetServerLogResponse { ZipData = memory.ToArray() };
                }
            });
            load<Objects.Commands.SerialPort.GetSerialPortsRequest, Objects.Commands.SerialPort.GetSerialPortsResponse>();
            load<Objects.Commands.ExternalConnections.GetExternalConnectionsRequest, Objects.Commands.ExternalConnections.GetExternalConnectionsResponse>();
            on<Objects.Commands.Users.TestAdminAccessRequest>((s, r) =>
            {
                var data = m_data.Users.First(u => u.Id == s.User.ID);
                return new Objects.Commands.Users.TestAdminAccessResponse { Success = data.Admin && data.Password == r.Password };
            });

            // database administration: the stand-in's database is its data file
            on<BackupDatabaseRequest>((s, r) =>
            {
                if (string.IsNullOrEmpty(m_data.Server.BackupPath))
                    throw new NSException(ExceptionCodes.Database, "No backup folder is set");
                m_data.Server.Backup.LastArchivingDate = DateTimeEx.Now;
                push(CommandEnum.BACKUP_SETTING_COMMAND, w => { w.Write(r.RequestID); m_data.Server.Backup.Serialize(w); });
                return null;
            });
            on<SaveBackupSettingsRequest>((s, r) =>
            {
                m_data.Server.Backup = r.BackupDatabaseInfo;
                push(CommandEnum.BACKUP_SETTING_COMMAND, w => { w.Write(0); r.BackupDatabaseInfo.Serialize(w); });
                return new EmptyResponse();
            });
            on<QueryDatabasesListRequest>((s, r) => new QueryDatabasesListResponse { DatabasesList = m_data.Server.Database.Name });
            on<TableInfoRequest>((s, r) => new TableInfoResponse { TableInfo = tables().FirstOrDefault(t => t.Name == r.TableName) ?? throw new NSException(ExceptionCodes.Database, "No such table " + r.TableName) });
            on<DatabaseInfoRequest>((s, r) => { push(CommandEnum.DATABASE_INFO_COMMAND, w => { w.Write(0); m_data.Server.Database.Serialize(w); }, s); return null; });
            on<CreateTableRequest>((s, r) =>
            {
                if (tables().Any(t => t.Name == r.Table.Name))
                    throw new NSException(ExceptionCodes.Database, $"Table {r.Table.Name} already exists");
                m_tables.Add(r.Table);
                return new CreateTableResponse { Table = r.Table };
            });
            on<Objects.Commands.BeaconFirebird.TestFirebirdConnectionRequest>((s, r) => new Objects.Commands.BeaconFirebird.TestFirebirdConnectionResponse
                { Error = "No Firebird: the stand-in server has no Firebird client" });
            on<DatabaseResourceRequest>((s, r) =>
            {
                if (r.RequestType != RequestEnum.AddUpdateDbResource || r.ResourceId != 0)
                    if (!m_resources.ContainsKey(r.ResourceId)) throw new NSException(ExceptionCodes.InvalidParameters, "No such resource");
                var response = new DatabaseResourceResponse { ResourceId = r.ResourceId };
                if (r.RequestType == RequestEnum.AddUpdateDbResource)
                    m_resources[response.ResourceId = r.ResourceId != 0 ? r.ResourceId : m_resources.Keys.DefaultIfEmpty().Max() + 1] = new KeyValuePair<ResourceType, byte[]>(r.ResourceType, r.Data);
                else if (r.RequestType == RequestEnum.DeleteDbResource)
                    m_resources.Remove(r.ResourceId);
                else
                    response.Data = m_resources[r.ResourceId].Value;
                return response;
            });
            on<ReportLogoRequest>((s, r) =>
            {
                // the newest image resource
                var logo = m_resources.Where(x => x.Value.Key == ResourceType.Image).OrderBy(x => x.Key).Select(x => x.Value.Value).LastOrDefault()
                    ?? throw new NSException(ExceptionCodes.InvalidParameters, "No report logo: the database holds no image");
                return new ReportLogoResponse { Image = System.Drawing.Image.FromStream(new MemoryStream(logo)) };
            });

            // server tasks, files, import
            on<Objects.Commands.Server.ExceuteTaskActionRequest>((s, r) =>
            {
                var task = find<ServerTaskInfo>(t => t.ID == r.Task?.ID && !t.Finished) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such task");
                if (task.Actions.All(a => a.Key != r.ActionId))
                    throw new NSException(ExceptionCodes.InvalidCommand, "The task has no such action");
                return new EmptyResponse();
            });
            on<DataSessionRequest>((s, r) =>
            {
                // a session downloads a file of the server by its length; the stand-in has no data channel for uploads
                var response = new DataSessionResponse { SessionId = r.SessionId, Mode = r.Mode, Options = r.Options };
                if (r.Mode == DataSessionRequest.SessionModes.Open)
                    m_dataSessions.Add(response.SessionId = Guid.NewGuid().ToString("N"));
                else if (!m_dataSessions.Contains(r.SessionId))
                    throw new NSException(ExceptionCodes.SessionNotFound, "No such data session");
                else if (r.Mode == DataSessionRequest.SessionModes.Download)
                    response.Length = (uint)file(r.FileId).Length;
                else if (r.Mode == DataSessionRequest.SessionModes.Upload)
                    throw new NSException(ExceptionCodes.OperationNotSupported, "No upload: the stand-in server has no data channel to take the file");
                else
                    m_dataSessions.Remove(r.SessionId);
                return response;
            });
            on<DeleteFileRequest>((s, r) => m_files.Remove(Path.GetFileName(r.FileId)) ? new EmptyResponse() : throw new NSException(ExceptionCodes.InvalidParameters, "No such file"));
            on<Objects.Commands.ImportObjects.ImportObjectsRequest>((s, r) => new Objects.Commands.ImportObjects.ImportObjectResponse { Report = import(r) });
            on<Objects.Commands.Voice.TranscriptCallsRequest>((s, r) =>
            {
                r.AudioFiles.ForEach(f => file(f));
                throw new NSException(ExceptionCodes.ServiceNotFound, "No transcription: the stand-in server has no speech recognition service");
            });
        }

        /// <summary>
        /// A Swift command to a radio: the change acts on the radio's parameter block; the block, or
        /// the failure, goes back as SWIFT_GET_SET_RESPONSE under the caller's request id.
        /// </summary>
        private ResponseBase swift(Session session, RequestWithIdBase request, int deviceId, Action<SwiftParams> change = null)
        {
            SwiftParams block = null;
            string error = null;
            try
            {
                online(find<Device>(d => d.ID == deviceId));
                if (!m_swift.TryGetValue(deviceId, out block))
                    block = new SwiftParams();
                change?.Invoke(block);
                m_swift[deviceId] = block;
            }
            catch (NSException ex)
            {
                error = ex.Message;
            }
            push(CommandEnum.SWIFT_GET_SET_RESPONSE_COMMAND, w =>
            {
                w.Write(request.RequestID);
                w.Write(error == null);
                w.Write(deviceId);
                if (error == null) block.Serialize(w); else w.Write(error);
            }, session);
            return null;
        }

        /// <summary>Master IO: the master stations of the stand-in have no inputs and outputs.</summary>
        private ResponseBase masterIO(Guid master) => throw (m_data.Masters.Any(m => m.Id == master)
            ? new NSException(ExceptionCodes.OperationNotSupported, "No master IO: the stand-in server has no inputs and outputs on the master station")
            : new NSException(ExceptionCodes.CannotDetectMasterStation, "No such master station"));

        /// <summary>The tables of the stand-in's database: the lists of its data file (a column a field) and the tables created since.</summary>
        private IEnumerable<TableInfo> tables()
        {
            foreach (var field in typeof(DataFile).GetFields().Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var table = new TableInfo { Name = field.Name, RowCount = ((IList)field.GetValue(m_data)).Count };
                table.Columns.AddRange(field.FieldType.GetGenericArguments()[0].GetFields().Select(f => new TableColumnInfo { Name = f.Name, DataType = f.FieldType.Name, IsNullable = !f.FieldType.IsValueType }));
                yield return table;
            }
            foreach (var table in m_tables)
                yield return table;
        }

        /// <summary>A file the server made or was given (m_files), else a recording.</summary>
        private byte[] file(string id)
        {
            string name = Path.GetFileName(id ?? string.Empty), path = Path.Combine(m_data.Records, name);
            return m_files.TryGetValue(name, out byte[] data) ? data : File.Exists(path) ? File.ReadAllBytes(path) : throw new NSException(ExceptionCodes.InvalidParameters, "No such file " + name);
        }

        /// <summary>
        /// Imports the rows of a CSV file of the server (as ExportObjectsRequest writes it: a header,
        /// ';' between values): the collations name the property (value) of each column (key); a row
        /// whose ID is an object's of the type updates it, when allowed; each other row is a new object.
        /// </summary>
        private Objects.ImportExport.ImportReport import(Objects.Commands.ImportObjects.ImportObjectsRequest request)
        {
            var type = request.ObjectType != null && typeof(ObjectBase).IsAssignableFrom(request.ObjectType) ? request.ObjectType : throw new NSException(ExceptionCodes.InvalidParameters, "No such object type");
            var lines = System.Text.Encoding.UTF8.GetString(file(request.FileId)).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            var header = lines[0].Trim().Split(';').ToList();
            var columns = request.Collations.ToDictionary(c => type.GetProperty(c.Value) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such property " + c.Value),
                c => header.IndexOf(c.Key) is int i && i >= 0 ? i : throw new NSException(ExceptionCodes.InvalidParameters, "No such column " + c.Key));
            var report = new Objects.ImportExport.ImportReport { Total = lines.Length - 1 };
            for (uint row = 1; row < lines.Length; row++)
            {
                try
                {
                    var values = lines[row].Trim().Split(';');
                    var set = columns.ToDictionary(c => c.Key, c => System.ComponentModel.TypeDescriptor.GetConverter(c.Key.PropertyType).ConvertFromInvariantString(values[c.Value]));
                    int id = set.Where(p => p.Key.Name == nameof(ObjectBase.ID)).Select(p => (int)p.Value).FirstOrDefault();
                    var obj = id == 0 ? null : m_objects.OfType<ObjectBase>().FirstOrDefault(o => o.GetType() == type && o.ID == id);
                    if (obj != null && !request.OverwriteExistingObjects)
                        throw new NSException(ExceptionCodes.InvalidParameters, $"{obj.Name} exists");
                    if (obj != null)
                        report.Updated[row] = obj.Name;
                    obj = obj ?? (ObjectBase)Activator.CreateInstance(type);
                    foreach (var p in set)
                        p.Key.SetValue(obj, p.Value);
                    upsert(obj);
                    report.ImportedSuccessfully++;
                }
                catch (Exception ex)
                {
                    report.Errors[row] = ex.Message;
                }
            }
            return report;
        }
    }
}
