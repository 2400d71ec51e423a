// Part of the stand-in for the dispatch server: answers the requests of SIP telephony (calls,
// phone contacts and redirects, SIP profiles and registration), messages to radios (telemetry,
// user data) and the notification log (notes, user and status change messages, comments).
using System;
using System.Linq;
using System.Xml.Linq;
using BelneLin.Common;
using BelneLin.Exceptions;
using BelneLin.Network;
using BelneLin.Objects;
using BelneLin.Status;
using CylaVan.Objects;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.Messages;
using CylaVan.Objects.Commands.Sip;
using CylaVan.Objects.Commands.Workflow.WorkflowCustomCommands;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Messages;
using CylaVan.Objects.Event_args;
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
                from.Clear();
                m_objects.Remove(from);
                push(CommandEnum.VOICE_CALL_MERGE_COMMAND, new CallMergeEventArgs(from.ID, into.ID).Serialize);
                pushCall(from, ChangeAction.Remove);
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
                if (d == null) members(r.GroupID);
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
        }

        /// <summary>Changes a message of the notification log and pushes it.</summary>
        private ResponseBase logged<T>(T message, Action<T> change) where T : class
        {
            change(message ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such message"));
            pushChange(message, ChangeAction.ItemChanged);
            return new EmptyResponse();
        }

        /// <summary>The active radios of a group (its home radios and those bound to it).</summary>
        private Device[] members(int group)
        {
            if (find<DeviceGroup>(g => g.ID == group) == null)
                throw new NSException(ExceptionCodes.AbonentNotFound, "No such group");
            return m_objects.OfType<Device>().Where(d => d.IsActive && (d.HomeGroupId == group || d.RadioGroups.Contains(group))).ToArray();
        }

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
