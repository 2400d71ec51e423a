// Part of the stand-in for the dispatch server: answers the requests of SIP telephony (calls,
// phone contacts and redirects, SIP profiles and registration), messages to radios (telemetry,
// user data), the notification log (notes, user and status change messages, comments), alarms
// (escalation, lone worker, event management calls), SOS call boxes and requests to talk.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BelneLin.Common;
using BelneLin.Exceptions;
using BelneLin.Network;
using BelneLin.Objects;
using BelneLin.Status;
using CylaVan.Objects;
using CylaVan.Objects.Alarms;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.Custom;
using CylaVan.Objects.Commands.EscalationAlarms;
using CylaVan.Objects.Commands.MapObjects.SosCallBox;
using CylaVan.Objects.Commands.Messages;
using CylaVan.Objects.Commands.Policies;
using CylaVan.Objects.Commands.ServerConfig;
using CylaVan.Objects.Commands.Sip;
using CylaVan.Objects.Commands.SosCallBox;
using CylaVan.Objects.Commands.Voice;
using CylaVan.Objects.Commands.Workflow.WorkflowCustomCommands;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Event_args;
using CylaVan.Objects.Map.SosCallBox;
using CylaVan.Objects.Messages;
using CylaVan.Objects.RequestToTalk;
using CylaVan.Objects.Sip;
using CylaVan.Objects.Telemetry;
using CylaVan.Objects.Users;
using CylaVan.Objects.Voice;
using GALVETIX.Time;

namespace CylaVan.StandInServer
{
    public sealed partial class StandInServer
    {
        partial void registerMessages()
        {
            // SIP calls: a phone call (CallInfo) with its phone session (a SipCall channel)
            on<SipInviteRequest>((s, r) =>
            {
                if (r.Contact.ContactType == ContactTypes.Radio) deviceOf(r.Contact.ContactId);
                if (r.Contact.ContactType == ContactTypes.User && find<UserInfo>(u => u.ID == r.Contact.ContactId) == null)
                    throw new NSException(ExceptionCodes.AbonentNotFound, "No such user");
                var call = sipCall(s, r.Contact, CallTypes.Private);
                pushSip(call, ChangeAction.Add);
                return new SipInviteResponse { CallId = call.ID };
            });
            on<SipAcceptRequest>((s, r) => sip(r.CallID, (call, session) => { call.State = CallStates.Receive; session.State = SessionStates.Open; }));
            on<SipHoldRequest>((s, r) => sip(r.CallID, (call, _) => call.StateDescription = r.Hold ? CallActions.Hold.ToString() : string.Empty));
            on<SipMuteRequest>((s, r) => sip(r.CallID, (call, _) =>
                (find<CallChannelInfo>(c => c.ID == r.SessionID && c.CallId == call.ID) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such session")).MicrophoneActive = !r.Mute));
            on<SipByeRequest>((s, r) => hangUp(r.CallID, CallResults.Success));
            on<SipDeclineRequest>((s, r) => hangUp(r.CallID, CallResults.Missed));
            on<SipMergeRequest>((s, r) =>
            {
                // the second call's session joins the first call, the second call ends
                CallInfo into = callOf(r.CallId1), from = callOf(r.CallId2);
                var session = sessionOf(from);
                sessionOf(into);
                session.CallId = into.ID;
                into.Channels.Add(new CallChannelId(session));
                push(CommandEnum.VOICE_CALL_MERGE_COMMAND, new CallMergeEventArgs(from.ID, into.ID).Serialize);
                end(from);
                pushSip(into, ChangeAction.ItemChanged);
                return new EmptyResponse();
            });
            on<SipConferenceRequest>((s, r) =>
            {
                // a conference of the console (its SSRC) and the party of the call
                var call = callOf(r.CallId);
                var conference = sipCall(s, call.Target, CallTypes.Conference);
                conference.ConferenceMembers.Add(new ConferenceMemberInfo(conference, sessionOf(conference), conference.Initializer, r.Ssrc));
                conference.ConferenceMembers.Add(new ConferenceMemberInfo(conference, sessionOf(call), call.Target, 0));
                pushSip(conference, ChangeAction.Add);
                return new SipInviteResponse { CallId = conference.ID };
            });

            objects<SipPhoneContactRequest, PhoneContact>();
            objects<SipPhoneRedirectRequest, SipRedirect>();
            load<SipGetProfilesRequest, SipGetProfilesResponse>();
            on<SipModifyProfileRequest>((s, r) =>
            {
                // pushed in its own layout (SipProfileChangedEvent), not as a collection change
                if (r.Action == ChangeAction.Delete)
                    remove<SipProfile>(r.Profile.ID);
                else if (r.Profile.ID != 0 && find<SipProfile>(p => p.ID == r.Profile.ID) == null)
                    throw new NSException(ExceptionCodes.InvalidParameters, "No such profile");
                else
                    upsert(r.Profile);
                push(CommandEnum.SIP_PROFILE_CHANGED_COMMAND, w => w.Write(new SipProfileChangedEvent(r.Action, r.Profile).Render()));
                return new AddUpdateResponse { ObjectId = r.Profile.ID };
            });
            on<SipSetConfigRequest>((s, r) =>
            {
                m_data.Server.Sip = r.Config;
                push(CommandEnum.SIP_CONFIG_CHANGED_COMMAND, w => w.Write(new SipConfigChangedEvent(r.Config).Render()));
                return new EmptyResponse();
            });
            on<SipGetRegistrationRequest>((s, r) =>
            {
                // the phone users' accounts; the stand-in takes no SIP registrations, so none is registered
                var response = new SipGetRegistrationResponse();
                response.Registrations.AddRange(m_objects.OfType<SipContact>().Where(c => !(c is PhoneContact))
                    .Select(c => new SipRegistrationInfo { ServerName = Environment.MachineName, SipId = c.SipId, RegisterError = "Not registered" }));
                return response;
            });

            // messages to radios: telemetry outputs set on the radios (or a group's active radios), user data
            on<PostTelemetryRequest>((s, r) => radio(s, r, r.TargetID, many: r.GroupId != 0, action: d =>
            {
                foreach (var x in d != null ? new[] { d } : members(r.GroupId))
                {
                    // a pulse sets the output and clears it again
                    ushort value = x.TLMInfo.GetValue((byte)r.VioId, TelemetryVioTypes.DOut);
                    x.TLMInfo.SetValue((byte)r.VioId, TelemetryVioTypes.DOut, (ushort)(r.TLMAction == TLMActions.Set ? 1 : r.TLMAction == TLMActions.Toggle ? (value == 0 ? 1 : 0) : r.TLMAction == TLMActions.Clear ? 0 : value));
                    pushTelemetry(x);
                }
                notify(new NotifyMessage(true, NotifyClass.Telemetry, NotifyTypes.TelemetrySend) { DeviceID = d?.ID ?? 0, RadioGroupID = r.GroupId, Text = $"{r.TLMAction} output {r.VioId}" });
            }));
            on<RefreshTlmRequest>((s, r) => radio(s, r, r.TargetID, action: d => { d.TLMInfo.LastStateUpdateDate = DateTimeEx.Now; pushTelemetry(d); }));
            on<PostUserDataDeviceMessageRequest>((s, r) => radio(s, r, r.TargetID, allowOffline: r.Passive, many: r.GroupID != 0, action: d =>
            {
                if (d == null) members(r.GroupID); // an unknown group fails
                notify(new NotifyMessage(true, NotifyClass.TextMessages, NotifyTypes.ExtendedTextMessageSend)
                    { DeviceID = d?.ID ?? 0, RadioGroupID = r.GroupID, Text = $"{r.DataType}, {r.Data.Length} bytes" });
            }));

            // the notification log: notes, user messages, status change messages and their comments, the comment form
            on<AddExtendedNoteToMessageRequest>((s, r) => logged(find<NotifyMessage>(m => m.NotifyID == r.NotifyID), m => m.ExtendedNote = r.ExtendedNote));
            on<AddExtendedNoteToStatusMessageRequest>((s, r) => logged(find<NotifyChangeStatusMessage>(m => m.NotifyID == r.NotifyID), m => m.ExtendedNote = r.ExtendedNote));
            on<SetNotifyChangeStatusCommentRequest>((s, r) => logged(find<NotifyChangeStatusMessage>(m => m.NotifyID == r.NotifyID), m =>
            {
                var comment = new UserComment(false, DateTimeEx.Now, contact(s.User), r.Text);
                comment.Extensions.AddRange(r.Extensions);
                m.SetComment(comment);
            }));
            on<AddNotifyMessageRequest>((s, r) =>
            {
                var to = r.Recipient;
                if (to.ContactType == ContactTypes.User && to.ContactId != 0 && find<UserInfo>(u => u.ID == to.ContactId) == null)
                    throw new NSException(ExceptionCodes.AbonentNotFound, "No such user");
                if (to.ContactType == ContactTypes.UserGroup && find<UserGroup>(g => g.ID == to.ContactId) == null)
                    throw new NSException(ExceptionCodes.AbonentNotFound, "No such user group");
                notify(new NotifyMessage(false, NotifyClass.User, NotifyTypes.User) { Severity = r.Severity, Text = r.Message, SenderContact = contact(s.User), RecipientContact = to,
                    UserID = to.ContactType == ContactTypes.User ? to.ContactId : 0, UserGroupID = to.ContactType == ContactTypes.UserGroup ? to.ContactId : 0 });
                return new EmptyResponse();
            });
            on<AddNotifyChangeStatusMessageRequest>((s, r) =>
            {
                var device = deviceOf(r.DeviceID);
                upsert(new NotifyChangeStatusMessage(device.ID, device.Name, s.User.ID, s.User.Caption, r.Severity, string.Empty, r.Message, NotifyChangeStatusAction.User, device.GPSInfo));
                return new EmptyResponse();
            });
            on<GetCustomCommentControlsRequest>((s, r) => new GetCustomCommentControlsResponse
                { Element = find<XElement>(e => true) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No custom comment controls are saved") });
            on<AddUpdateCustomCommentControlsRequest>((s, r) =>
            {
                m_objects.RemoveAll(o => o is XElement);
                m_objects.Add(r.Element);
                push(CommandEnum.COMMENT_TEMPLATE_COMMAND, w => { });
                return new EmptyResponse();
            });

            // alarms: an escalation alarm handled stays until it is reset; each step goes to the notification log
            on<HandleEscalationAlarmRequest>((s, r) => { escalation(s, r.AlarmId, "handled"); return new EmptyResponse(); });
            on<ResetEscalationAlarmRequest>((s, r) => { remove(escalation(s, r.AlarmId, ("reset " + r.Comment).Trim())); return new EmptyResponse(); });
            on<ActivateLoneWorkerDispatcherAlarmRequest>((s, r) =>
            {
                notify(new NotifyMessage(false, NotifyClass.Alarm, NotifyTypes.PolicyLoneWorkerDispatcher)
                    { Severity = SeverityLevel.Alarm, Text = "Lone worker alarm of " + s.User.Caption, UserID = s.User.ID, SenderContact = contact(s.User) });
                return new EmptyResponse();
            });
            on<EventManagementAcceptPrivateCallRequest>((s, r) =>
            {
                var device = deviceOf(r.DeviceId);
                push(CommandEnum.MANAGEMENT_PRIVATE_CALL_ACCEPTED_COMMAND, w => { w.Write(device.ID); w.Write(s.ClientId); });
                return new EmptyResponse();
            });

            // SOS call boxes: one log of the boxes' messages (as they send them) and the server's answers to them
            on<GetSosCallBoxRequest>((s, r) =>
            {
                // each box's latest message of each kind, its alarms and SOS calls until answered
                var response = new GetSosCallBoxResponse();
                foreach (var box in m_objects.OfType<BaseSosCallBoxIncoming>().Where(open).GroupBy(m => m.BoxNumber))
                    response.Infos[box.Key] = box.GroupBy(m => m.CommandType + "," + m.CommandSubType).Select(k => k.Last()).ToList();
                return response;
            });
            on<GetSosCallBoxLogRequest>((s, r) =>
            {
                callBox(r.BoxNumber);
                return new GetSosCallBoxLogResponse { Log = m_objects.OfType<BaseSosCallBox>().Where(m => m.BoxNumber == r.BoxNumber
                    && (r.CommandTypes.Count == 0 || r.CommandTypes.Contains(m.CommandType)) && (r.CommandSubtypes.Count == 0 || r.CommandSubtypes.Contains(m.CommandSubType))).ToList() };
            });
            on<ResetAlarmRequest>((s, r) => answer(r.CallBoxId, m => m is AlarmIncoming a && a.AlarmCode == r.AlarmCode,
                new ResetAlarm(r.CallBoxId, r.AlarmCode, DateTimeEx.Now) { Description = r.Message }, "No such alarm on the call box"));
            on<ConfirmSosRequest>((s, r) => answer(r.CallBoxId, m => m is SosIncoming, new SosServed(r.CallBoxId, DateTimeEx.Now), "No SOS call from the call box"));
            on<RequestInfoRequest>((s, r) =>
            {
                // the box answers with its state of that kind, the latest it has sent
                var info = callBox(r.CallBoxId).LastOrDefault(m => m.CommandType == "INFO" && m.CommandSubType == r.InfoType)
                    ?? throw new NSException(ExceptionCodes.InvalidParameters, "The call box has sent no INFO," + r.InfoType);
                logSos(new InfoRequest(r.CallBoxId, r.InfoType));
                pushSos(info, ChangeAction.ItemChanged);
                return new EmptyResponse();
            });
            on<ManageConfRequest>((s, r) =>
            {
                // the box takes the configuration and reports it back
                callBox(r.BoxNumber);
                if (r.Parms.FirstOrDefault() != "CONF")
                    throw new NSException(ExceptionCodes.InvalidParameters, "Not a call box configuration");
                pushSos(logSos(BaseSosCallBoxIncoming.Create(r.BoxNumber, new ManageConf(r.BoxNumber, r.Parms).GetText(), (b, t, st, d, p) => 0)), ChangeAction.ItemChanged);
                return new EmptyResponse();
            });

            // requests to talk (from radios) and their profile
            on<RequestToTalkRequest>((s, r) =>
            {
                var rtt = find<RequestToTalkInfo>(x => x.ID == r.RttId) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such request to talk");
                var by = contact(s.User);
                switch (r.Action)
                {
                    case RequestToTalkCommands.Accept: rtt.RttState = RequestToTalkStates.Accepted; rtt.AcceptedDate = DateTimeEx.Now; rtt.AcceptedContact = by; rtt.AcceptedClientId = s.ClientId; break;
                    case RequestToTalkCommands.Queue: rtt.RttState = RequestToTalkStates.Queued; rtt.QueuedDate = DateTimeEx.Now; rtt.QueuedContact = by; break;
                    case RequestToTalkCommands.Redirect: rtt.TargetContact = r.Rtt?.TargetContact ?? throw new NSException(ExceptionCodes.InvalidParameters, "No one to redirect to"); break;
                    case RequestToTalkCommands.Process: rtt.ProcessContact = by; break;
                    case RequestToTalkCommands.Hide: remove(rtt); return new EmptyResponse();
                    default: // reject, finish, close
                        rtt.RttState = RequestToTalkStates.Finished; rtt.FinishDate = DateTimeEx.Now; rtt.FinishContact = by;
                        rtt.FinishSuccess = r.Action == RequestToTalkCommands.Finish; rtt.FinishNotification = r.Reason;
                        break;
                }
                pushChange(rtt, ChangeAction.ItemChanged);
                return new EmptyResponse();
            });
            on<GetRequestToTalkConfigRequest>((s, r) =>
            {
                var response = new GetRequestToTalkConfigResponse();
                response.Profile.Update(m_data.RequestToTalk);
                return response;
            });
            on<SetRequestToTalkConfigRequest>((s, r) =>
            {
                m_data.RequestToTalk.Update(r.Profile);
                push(CommandEnum.RTO_CONFIG_COMMAND, m_data.RequestToTalk.Serialize);
                return new EmptyResponse();
            });
        }

        /// <summary>The escalation alarm; the caller's step on it goes to the notification log.</summary>
        private EscalationAlarm escalation(Session session, Guid id, string step)
        {
            var alarm = find<EscalationAlarm>(a => a.ID == id) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such alarm");
            notify(new NotifyMessage(false, NotifyClass.Alarm, NotifyTypes.PolicyEvent) { Text = $"{alarm.Name}: {step}", UserID = session.User.ID, SenderContact = contact(session.User) });
            return alarm;
        }

        /// <summary>The messages a call box has sent, in order.</summary>
        private List<BaseSosCallBoxIncoming> callBox(string box)
        {
            var messages = m_objects.OfType<BaseSosCallBoxIncoming>().Where(m => m.BoxNumber == box).ToList();
            return messages.Count > 0 ? messages : throw new NSException(ExceptionCodes.AbonentNotFound, "No such call box");
        }

        /// <summary>A box's alarm or SOS call is open until the server has answered it (alarm reset, SOS served).</summary>
        private bool open(BaseSosCallBoxIncoming message) => !m_objects.OfType<BaseSosCallBoxOutgoing>().Any(o => o.BoxNumber == message.BoxNumber && o.ID > message.ID
            && (message is AlarmIncoming alarm ? o is ResetAlarm reset && reset.AlarmCode == alarm.AlarmCode : message is SosIncoming && o is SosServed));

        /// <summary>Answers the box's open message of the kind: the answer goes to the log, the message is pushed as removed.</summary>
        private ResponseBase answer(string box, Func<BaseSosCallBoxIncoming, bool> kind, BaseSosCallBoxOutgoing reply, string none)
        {
            var message = callBox(box).Where(kind).LastOrDefault(open) ?? throw new NSException(ExceptionCodes.InvalidParameters, none);
            logSos(reply);
            pushSos(message, ChangeAction.Remove);
            return new EmptyResponse();
        }

        private BaseSosCallBox logSos(BaseSosCallBox message)
        {
            message.ID = m_objects.OfType<BaseSosCallBox>().Select(m => m.ID).DefaultIfEmpty().Max() + 1;
            m_objects.Add(message);
            return message;
        }

        private void pushSos(BaseSosCallBox message, ChangeAction action) => push(CommandEnum.SOS_CALL_BOX_CHANGED_COMMAND, w => { w.Write((byte)action); message.Serialize(w); });

        /// <summary>Changes a message of the notification log and pushes it.</summary>
        private ResponseBase logged<T>(T message, Action<T> change) where T : class
        {
            change(message ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such message"));
            pushChange(message, ChangeAction.ItemChanged);
            return new EmptyResponse();
        }

        /// <summary>The active radios of a group (its home radios and those bound to it).</summary>
        private Device[] members(int group) => devicesOf(group, 0).Where(d => d.IsActive).ToArray();

        private void pushTelemetry(Device device) => push(CommandEnum.DEVICE_TELEMETRY_CHANGED, w => { w.Write(device.ID); device.TLMInfo.Serialize(w); });

        private CallInfo sipCall(Session session, ContactInfo target, CallTypes type)
        {
            var call = new CallInfo(type, CallPriority.Normal, contact(session.User), target, null) { CallMode = CallModes.Phone, State = CallStates.Calling };
            var channel = new CallChannelInfo(Guid.Empty, Guid.Empty, Guid.NewGuid()) { Active = true, CallId = call.ID, SessionType = CallSessionTypes.SipCall,
                State = SessionStates.OutRinging, DuplexMode = true, MicrophoneActive = true, SpeakerActive = true, Initializer = call.Initializer, Target = call.Target };
            call.Channels.Add(new CallChannelId(channel));
            m_objects.Add(call);
            m_objects.Add(channel);
            return call;
        }

        private CallChannelInfo sessionOf(CallInfo call) =>
            m_objects.OfType<CallChannelInfo>().FirstOrDefault(c => c.CallId == call.ID) ?? throw new NSException(ExceptionCodes.InvalidParameters, "Not a SIP call");

        /// <summary>Changes a SIP call and its session and pushes them.</summary>
        private ResponseBase sip(Guid id, Action<CallInfo, CallChannelInfo> change)
        {
            var call = callOf(id);
            change(call, sessionOf(call));
            pushSip(call, ChangeAction.ItemChanged);
            return new EmptyResponse();
        }

        private ResponseBase hangUp(Guid id, CallResults result)
        {
            var call = callOf(id);
            sessionOf(call);
            var sessions = m_objects.OfType<CallChannelInfo>().Where(c => c.CallId == call.ID).ToList();
            call.Result = result;
            call.Clear();
            sessions.ForEach(c => c.State = SessionStates.Close);
            pushSip(call, ChangeAction.Remove);
            sessions.ForEach(c => { c.Active = false; m_objects.Remove(c); });
            m_objects.Remove(call);
            return new EmptyResponse();
        }

        /// <summary>A SIP call with its sessions, as a voice call state change.</summary>
        private void pushSip(CallInfo call, ChangeAction action)
        {
            var change = new VoiceCallStateInfoEventArgs();
            change.Channels.AddRange(m_objects.OfType<CallChannelInfo>().Where(c => c.CallId == call.ID).Select(c => new ObjectChangedActionEventArgs<CallChannelInfo>(action, c)));
            change.Calls.Add(new ObjectChangedActionEventArgs<CallInfo>(action, call));
            push(CommandEnum.VOICE_CALL_STATE_COMMAND, change.Serialize);
        }
    }
}
