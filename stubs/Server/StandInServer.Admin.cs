// Part of the stand-in for the dispatch server (see StandInServer.cs): the administration requests
// (Swift option boards and their licences), answered from the state.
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
    }
}
