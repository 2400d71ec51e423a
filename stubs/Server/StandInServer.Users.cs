// Part of the stand-in for the dispatch server: users (delete, enable/disable), user groups, radio
// users (a range, missed allocation data) and profiles (e-mail, SMS, GPS, telemetry, text message,
// radio status, mobile client; the e-mail and SMS configurations).
using System.Linq;
using BelneLin.Common;
using BelneLin.Exceptions;
using CylaVan.Objects;
using CylaVan.Objects.Authorization;
using CylaVan.Objects.Commands;
using CylaVan.Objects.Commands.RadioUsers;
using CylaVan.Objects.Commands.Users;
using CylaVan.Objects.Users;
using GALVETIX.Time;

namespace CylaVan.StandInServer
{
    public sealed partial class StandInServer
    {
        /// <summary>A radio user's allocation of a radio in a period, as the allocation history records it.</summary>
        private sealed class Allocation { public int DeviceId; public int RadioUserId; public DateTimeEx From; public DateTimeEx To; }

        partial void registerUsers()
        {
            // users: a deleted one leaves the logon data too; a disabled one is locked and refused at logon
            on<DeleteUserRequest>((s, r) =>
            {
                remove(r.User);
                m_data.Users.RemoveAll(u => u.Id == r.User.ID);
                return new EmptyResponse();
            });
            on<EnableOrDisableUserRequest>((s, r) =>
            {
                var user = find<UserInfo>(u => u.ID == r.UserId) ?? throw new NSException(ExceptionCodes.InvalidParameters, "No such user");
                user.IsLocked = !r.Enabled;
                pushChange(user, ChangeAction.ItemChanged);
                return new EmptyResponse();
            });
            on<AddUpdateUserGroupRequest>((s, r) => added(r.UserGroup));
            on<DeleteUserGroupRequest>((s, r) => { remove(r.UserGroup); return new EmptyResponse(); });

            // radio users
            on<AddUpdateRadioUsersRangeRequest>((s, r) => { r.RadioUsers.ForEach(upsert); return new EmptyResponse(); });
            on<AddMissedAllocationDataRequest>((s, r) =>
            {
                deviceOf(r.DeviceId);
                if (find<RadioUser>(u => u.ID == r.RadioUserId) == null)
                    throw new NSException(ExceptionCodes.InvalidParameters, "No such radio user");
                if (r.StartDate >= r.EndDate)
                    throw new NSException(ExceptionCodes.InvalidParameters, "The period ends before it starts");
                // the radio's allocations the period overlaps are answered (taken, returned) and kept, unless rewritten
                var overlapping = m_objects.OfType<Allocation>().Where(a => a.DeviceId == r.DeviceId && a.From < r.EndDate && a.To > r.StartDate).ToList();
                var response = new AddMissedAllocationDataResponse { Success = overlapping.Count == 0 || r.Rewrite };
                foreach (var a in overlapping)
                {
                    string name = find<RadioUser>(u => u.ID == a.RadioUserId)?.Name ?? string.Empty;
                    response.AdditionalData.Add(new AddMissedAllocationDataResponse.Data(a.From, name, (int)RadioAllocationAction.Take, a.RadioUserId));
                    response.AdditionalData.Add(new AddMissedAllocationDataResponse.Data(a.To, name, (int)RadioAllocationAction.Return, a.RadioUserId));
                }
                if (response.Success)
                {
                    overlapping.ForEach(a => m_objects.Remove(a));
                    m_objects.Add(new Allocation { DeviceId = r.DeviceId, RadioUserId = r.RadioUserId, From = r.StartDate, To = r.EndDate });
                }
                return response;
            });

            // profiles: add/update/delete change the state and are pushed; loads fill from it
            on<Objects.Commands.Email.GetEmailConfigRequest>((s, r) => new Objects.Commands.Email.GetEmailConfigResponse
                { EmailConfigs = m_data.EmailConfig ?? throw new NSException(ExceptionCodes.ServiceNotFound, "The server has no e-mail configuration") });
            on<Objects.Commands.Sms.GetSmsConfigRequest>((s, r) => new Objects.Commands.Sms.GetSmsConfigResponse
                { SmsConfigs = m_data.SmsConfig ?? throw new NSException(ExceptionCodes.ServiceNotFound, "The server has no SMS configuration") });
            on<Objects.Commands.Profiles.AddUpdateProfileRequest>((s, r) => { upsert(r.EmailProfile); return new EmptyResponse(); });
            on<Objects.Commands.Profiles.DeleteProfileRequest>((s, r) => { remove(r.EmailProfile); return new EmptyResponse(); });
            load<Objects.Commands.Profiles.GetSmsProfilesRequest, Objects.Commands.Profiles.GetSmsProfilesResponse>();
            on<Objects.Commands.Profiles.AddUpdateSmsProfileRequest>((s, r) => { upsert(r.SmsProfile); return new EmptyResponse(); });
            on<Objects.Commands.Profiles.DeleteSmsProfileRequest>((s, r) => { remove(r.SmsProfile); return new EmptyResponse(); });
            on<Objects.Commands.Devices.AddUpdateGpsProfileRequest>((s, r) => added(r.Profile));
            on<Objects.Commands.Devices.DeleteGpsProfileRequest>((s, r) => { remove<Objects.Location.GPSProfile>(r.ProfileId); return new EmptyResponse(); });
            on<Objects.Commands.Telemetry.CreateTelemetryProfileRequest>((s, r) => added(r.Profile));
            on<Objects.Commands.Telemetry.UpdateTelemetryProfileRequest>((s, r) => update(r.Profile, "profile"));
            on<Objects.Commands.Telemetry.DeleteTelemetryProfileRequest>((s, r) => { remove<Objects.Telemetry.TLMProfile>(r.ProfileId); return new EmptyResponse(); });
            load<Objects.Commands.TextMessages.GetTextMessageProfilesRequest, Objects.Commands.TextMessages.GetTextMessageProfilesResponse>();
            on<Objects.Commands.TextMessages.CreateTextMessageProfileRequest>((s, r) => added(r.Profile));
            on<Objects.Commands.TextMessages.UpdateTextMessageProfileRequest>((s, r) => update(r.Profile, "profile"));
            on<Objects.Commands.TextMessages.DeleteTextMessageProfileRequest>((s, r) => { remove<Objects.TextMessages.TMSProfile>(r.ProfileId); return new EmptyResponse(); });
            load<Objects.Commands.RadioStatus.GetRadioStatusConfigRequest, Objects.Commands.RadioStatus.GetRadioStatusConfigResponse>();
            on<Objects.Commands.RadioStatus.CreateRadioStatusProfileRequest>((s, r) => added(r.Profile));
            on<Objects.Commands.RadioStatus.UpdateRadioStatusProfileRequest>((s, r) => update(r.Profile, "profile"));
            on<Objects.Commands.RadioStatus.DeleteRadioStatusProfileRequest>((s, r) => { remove<Objects.RadioStatus.RadioStatusProfile>(r.ProfileId); return new EmptyResponse(); });
            on<Objects.Commands.MobileClient.CreateMobileClientProfileRequest>((s, r) => added(r.Profile));
            on<Objects.Commands.MobileClient.UpdateMobileClientProfileRequest>((s, r) => update(r.Profile, "profile"));
            on<Objects.Commands.MobileClient.DeleteMobileClientProfileRequest>((s, r) => { remove<Objects.Profiles.MobileClientProfiles.MobileClientProfile>(r.ProfileId); return new EmptyResponse(); });
        }

        /// <summary>Whether the user of the logon data is disabled (locked).</summary>
        private bool disabled(UserData data)
        {
            lock (m_objects)
                return find<UserInfo>(u => u.ID == data.Id)?.IsLocked == true;
        }
    }
}
