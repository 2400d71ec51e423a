/*
 * Turns enum values from this project and from the BelneLin libraries into display text taken from
 * the project's resource strings. Each Localize overload is a self-contained switch over one enum
 * or descriptor type. Known members map to a resource string, and the rest fall back to ToString,
 * EnumHelper.Format, an empty string or an "unknown" text, depending on the overload. The class
 * holds no state, so calls need no order. A few overloads take extra arguments (priority, mode, a
 * caption flag) that choose between two strings. RadioEvents has three entry points that differ in
 * flag reporting and grouping.
 */
using System;
using System.Collections.Generic;

namespace CylaVan.Objects
{
	/// <summary>
	/// The compiler picks the overload from the argument's static type. A new enum needs a new
	/// overload here, and a member added to an existing enum lands in that overload's default
	/// branch until a case is added. Some overloads are extension methods and some are plain static
	/// calls, so call sites differ.
	/// </summary>
	public static class EnumLocalizer2
	{
		public static string Localize(DayOfWeek value)
		{
			// Out-of-range values reach the default, for example (DayOfWeek)9, and Enum.ToString
			// then returns the number itself, "9", rather than a day name.
			switch (value)
			{
				case DayOfWeek.Sunday: return Properties.Resources.Text_Sunday;
				case DayOfWeek.Monday: return Properties.Resources.Text_Monday;
				case DayOfWeek.Tuesday: return Properties.Resources.Text_Tuesday;
				case DayOfWeek.Wednesday: return Properties.Resources.Text_Wednesday;
				case DayOfWeek.Thursday: return Properties.Resources.Text_Thursday;
				case DayOfWeek.Friday: return Properties.Resources.Text_Friday;
				case DayOfWeek.Saturday: return Properties.Resources.Text_Saturday;
				default: return value.ToString();
			}
		}

		/// <summary>
		/// TextMessage and Sms are separate members with separate resources (Text_TextMessage vs
		/// Text_SMS), so both must be kept in step when translations change.
		/// </summary>
		public static string Localize(CylaVan.Objects.Policies.EventManager.EventActions.EscalationNotificationType value)
		{
			switch (value)
			{
				case CylaVan.Objects.Policies.EventManager.EventActions.EscalationNotificationType.TextMessage: return Properties.Resources.Text_TextMessage;
				case CylaVan.Objects.Policies.EventManager.EventActions.EscalationNotificationType.Email: return Properties.Resources.Text_Email;
				case CylaVan.Objects.Policies.EventManager.EventActions.EscalationNotificationType.Voice: return Properties.Resources.Text_Voice;
				case CylaVan.Objects.Policies.EventManager.EventActions.EscalationNotificationType.Telemetry: return Properties.Resources.Text_Telemetry;
				case CylaVan.Objects.Policies.EventManager.EventActions.EscalationNotificationType.Pause: return Properties.Resources.Text_Pause;
				case CylaVan.Objects.Policies.EventManager.EventActions.EscalationNotificationType.Sms: return Properties.Resources.Text_SMS;
				case CylaVan.Objects.Policies.EventManager.EventActions.EscalationNotificationType.Swift: return Properties.Resources.Text_SwiftCommand;
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Set and Clear reuse the TelemetryEvent_High and TelemetryEvent_Low resources that the
		/// TLMEvents overload below also returns, so editing those two resources changes the text
		/// of both enums.
		/// </summary>
		public static string Localize(this CylaVan.Objects.Telemetry.TLMActions value)
		{
			switch (value)
			{
				case CylaVan.Objects.Telemetry.TLMActions.Set: return Properties.Resources.TelemetryEvent_High;
				case CylaVan.Objects.Telemetry.TLMActions.Clear: return Properties.Resources.TelemetryEvent_Low;
				case CylaVan.Objects.Telemetry.TLMActions.Pulse: return Properties.Resources.TelemetryEvent_Pulse;
				case CylaVan.Objects.Telemetry.TLMActions.Toggle: return Properties.Resources.TelemetryEvent_Toggle;
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Extension overload for TLMEvents. Status has its own resource, and any member not listed
		/// falls back to its enum name.
		/// </summary>
		public static string Localize(this CylaVan.Objects.Telemetry.TLMEvents value)
		{
			switch (value)
			{
				case CylaVan.Objects.Telemetry.TLMEvents.High: return Properties.Resources.TelemetryEvent_High;
				case CylaVan.Objects.Telemetry.TLMEvents.Low: return Properties.Resources.TelemetryEvent_Low;
				case CylaVan.Objects.Telemetry.TLMEvents.Pulse: return Properties.Resources.TelemetryEvent_Pulse;
				case CylaVan.Objects.Telemetry.TLMEvents.Status: return Properties.Resources.TelemetryEvent_Status;
				default: return value.ToString();
			}
		}
		public static string Localize(BelneLin.ServerEvents.EmergencyEvents value)
		{
			switch (value)
			{
				// None yields an empty string rather than a resource text, so callers that
				// concatenate or display the result show nothing when no emergency is set.
				case BelneLin.ServerEvents.EmergencyEvents.None:
					return string.Empty;
				case BelneLin.ServerEvents.EmergencyEvents.Alarm:
					return Properties.Resources.EmergencyEvents_Alarm;
				case BelneLin.ServerEvents.EmergencyEvents.LoneWorker:
					return Properties.Resources.EmergencyEvents_LoneWorker;
				case BelneLin.ServerEvents.EmergencyEvents.LoneWorkerOffline:
					return Properties.Resources.EmergencyEvents_LoneWorkerOffline;
				case BelneLin.ServerEvents.EmergencyEvents.ManDown:
					return Properties.Resources.EmergencyEvents_ManDown;
				case BelneLin.ServerEvents.EmergencyEvents.NoMovement:
					return Properties.Resources.EmergencyEvents_NoMovement;
				case BelneLin.ServerEvents.EmergencyEvents.Geofencing:
					return Properties.Resources.EmergencyEvents_Geofencing;
				case BelneLin.ServerEvents.EmergencyEvents.SOSKey:
					return Properties.Resources.EmergencyEvents_SOSKey;
				case BelneLin.ServerEvents.EmergencyEvents.Shake:
					return Properties.Resources.EmergencyEvents_Shake;
				case BelneLin.ServerEvents.EmergencyEvents.LowBattery:
					return Properties.Resources.EmergencyEvents_LowBattery;
				default: return value.ToString();
			}
		}
		/// <summary>
		/// Four event states have resources; anything else is shown by its enum name via ToString.
		/// </summary>
		public static string Localize(CylaVan.Objects.Policies.EventManager.EventSources.EventState value)
		{
			switch (value)
			{
				case CylaVan.Objects.Policies.EventManager.EventSources.EventState.Offline: return Properties.Resources.EventState_Offline;
				case CylaVan.Objects.Policies.EventManager.EventSources.EventState.Online: return Properties.Resources.EventState_Online;
				case CylaVan.Objects.Policies.EventManager.EventSources.EventState.GpsFixed: return Properties.Resources.EventState_GpsFixed;
				case CylaVan.Objects.Policies.EventManager.EventSources.EventState.GpsLost: return Properties.Resources.EventState_GpsLost;
				default: return value.ToString();
			}
		}
		/// <summary>
		/// Resource names do not mirror the member names: OnlineNoGps uses DeviceState_Online and
		/// OnlineBeaconDetected uses DeviceState_OnlineIndoor. Search by resource name when
		/// changing the texts.
		/// </summary>
		public static string Localize(CylaVan.Objects.Devices.UIDeviceState value)
		{
			switch (value)
			{
				case CylaVan.Objects.Devices.UIDeviceState.OnlineGps: return Properties.Resources.DeviceState_OnlineGps;
				case CylaVan.Objects.Devices.UIDeviceState.OnlineNoGps: return Properties.Resources.DeviceState_Online;
				case CylaVan.Objects.Devices.UIDeviceState.Offline: return Properties.Resources.DeviceState_Offline;
				case CylaVan.Objects.Devices.UIDeviceState.OnlineBeaconDetected: return Properties.Resources.DeviceState_OnlineIndoor;
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Extension form that throws away the found flag. Callers that must tell a real
		/// translation from the ToString fallback should call the two-argument overload.
		/// </summary>
		public static string Localize(this BelneLin.ServerEvents.RadioEvents radioEvent)
		{
			bool found;
			return Localize(radioEvent, out found);
		}

		/// <summary>
		/// Text, Command and Status members use three different format resources
		/// (Text_SwiftUserEvent, Text_SwiftUserEvent1, Text_SwiftUserEvent2), each filled with the
		/// member's trailing number. For example, Status3 formats Text_SwiftUserEvent2 with 3, and
		/// the number fills the resource's {0} placeholder. BatteryDischarge is returned
		/// unformatted.
		/// </summary>
		public static string Localize(BelneLin.ServerEvents.RadioEvents radioEvent, out bool found)
		{
			// Set before the switch so that every matched case returns with found true; only the
			// default branch clears it.
			found = true;
			switch (radioEvent)
			{
				case BelneLin.ServerEvents.RadioEvents.Text1: return string.Format(Properties.Resources.Text_SwiftUserEvent, 1);
				case BelneLin.ServerEvents.RadioEvents.Text2: return string.Format(Properties.Resources.Text_SwiftUserEvent, 2);
				case BelneLin.ServerEvents.RadioEvents.Text3: return string.Format(Properties.Resources.Text_SwiftUserEvent, 3);
				case BelneLin.ServerEvents.RadioEvents.Text4: return string.Format(Properties.Resources.Text_SwiftUserEvent, 4);
				case BelneLin.ServerEvents.RadioEvents.Command1: return string.Format(Properties.Resources.Text_SwiftUserEvent1, 1);
				case BelneLin.ServerEvents.RadioEvents.Command2: return string.Format(Properties.Resources.Text_SwiftUserEvent1, 2);
				case BelneLin.ServerEvents.RadioEvents.Command3: return string.Format(Properties.Resources.Text_SwiftUserEvent1, 3);
				case BelneLin.ServerEvents.RadioEvents.Command4: return string.Format(Properties.Resources.Text_SwiftUserEvent1, 4);
				case BelneLin.ServerEvents.RadioEvents.Status1: return string.Format(Properties.Resources.Text_SwiftUserEvent2, 1);
				case BelneLin.ServerEvents.RadioEvents.Status2: return string.Format(Properties.Resources.Text_SwiftUserEvent2, 2);
				case BelneLin.ServerEvents.RadioEvents.Status3: return string.Format(Properties.Resources.Text_SwiftUserEvent2, 3);
				case BelneLin.ServerEvents.RadioEvents.Status4: return string.Format(Properties.Resources.Text_SwiftUserEvent2, 4);
				case BelneLin.ServerEvents.RadioEvents.BatteryDischarge: return Properties.Resources.Text_BatteryDischarge;
				default:
					// Signals that the returned text is just the enum name, not a resource string.
					found = false;
					return radioEvent.ToString();
			}
		}

		/// <summary>
		/// CallAlert and CallRequest share Info_RequestToCall, so the returned text cannot tell
		/// them apart. The fallback goes through EnumHelper.Format instead of ToString.
		/// </summary>
		public static string Localize(CylaVan.Objects.RequestToTalk.RequestToTalkTypes value)
		{
			switch (value)
			{
				case CylaVan.Objects.RequestToTalk.RequestToTalkTypes.CallAlert: return Properties.Resources.Info_RequestToCall;
				case CylaVan.Objects.RequestToTalk.RequestToTalkTypes.CallRequest: return Properties.Resources.Info_RequestToCall;
				case CylaVan.Objects.RequestToTalk.RequestToTalkTypes.MissedCall: return Properties.Resources.Info_MissedCall;
				default: return BelneLin.Common.EnumHelper.Format(value);
			}
		}

		/// <summary>
		/// Each of the ten listed actions has its own resource. Unlisted values use
		/// EnumHelper.Format, as the RequestToTalkTypes overload does.
		/// </summary>
		public static string Localize(CylaVan.Objects.RequestToTalk.RequestToTalkActions value)
		{
			switch (value)
			{
				case CylaVan.Objects.RequestToTalk.RequestToTalkActions.Initiate: return Properties.Resources.RequestToTalkActions_Initiate;
				case CylaVan.Objects.RequestToTalk.RequestToTalkActions.Subscribe: return Properties.Resources.RequestToTalkActions_Subscribe;
				case CylaVan.Objects.RequestToTalk.RequestToTalkActions.Accept: return Properties.Resources.RequestToTalkActions_Accept;
				case CylaVan.Objects.RequestToTalk.RequestToTalkActions.Reject: return Properties.Resources.RequestToTalkActions_Reject;
				case CylaVan.Objects.RequestToTalk.RequestToTalkActions.Queue: return Properties.Resources.RequestToTalkActions_Queue;
				case CylaVan.Objects.RequestToTalk.RequestToTalkActions.Redirect: return Properties.Resources.RequestToTalkActions_Redirect;
				case CylaVan.Objects.RequestToTalk.RequestToTalkActions.Unsubscribe: return Properties.Resources.RequestToTalkActions_Unsubscribe;
				case CylaVan.Objects.RequestToTalk.RequestToTalkActions.Process: return Properties.Resources.RequestToTalkActions_Process;
				case CylaVan.Objects.RequestToTalk.RequestToTalkActions.Finish: return Properties.Resources.RequestToTalkActions_Finish;
				case CylaVan.Objects.RequestToTalk.RequestToTalkActions.Close: return Properties.Resources.RequestToTalkActions_Close;
				default: return BelneLin.Common.EnumHelper.Format(value);
			}
		}

        /// <summary>
        /// Low, Normal and High map to resources; other values show their enum name.
        /// </summary>
        public static string Localize(CylaVan.Objects.Voice.VideoQualities value)
        {
            switch (value)
            {
                case CylaVan.Objects.Voice.VideoQualities.Low: return Properties.Resources.VideoQuality_Low;
                case CylaVan.Objects.Voice.VideoQualities.Normal: return Properties.Resources.VideoQuality_Normal;
                case CylaVan.Objects.Voice.VideoQualities.High: return Properties.Resources.VideoQuality_Hight;
                default: return value.ToString();
            }
        }

        /// <summary>
        /// Groups the Text, Command and Status members by their trailing number and formats all of
        /// them with Text_SwiftUserEvent. So Command2 returns the same text as Text2 here, while
        /// Localize uses Text_SwiftUserEvent1 for Command2. BatteryDischarge has no case, so it
        /// returns its enum name, not the resource Localize gives it. There is no found flag.
        /// </summary>
        public static string LocalizeNoParameters(BelneLin.ServerEvents.RadioEvents radioEvent)
		{
			switch (radioEvent)
			{
				case BelneLin.ServerEvents.RadioEvents.Text1:
				case BelneLin.ServerEvents.RadioEvents.Command1:
				case BelneLin.ServerEvents.RadioEvents.Status1:
					return string.Format(Properties.Resources.Text_SwiftUserEvent, 1);
				case BelneLin.ServerEvents.RadioEvents.Text2:
				case BelneLin.ServerEvents.RadioEvents.Command2:
				case BelneLin.ServerEvents.RadioEvents.Status2:
					return string.Format(Properties.Resources.Text_SwiftUserEvent, 2);
				case BelneLin.ServerEvents.RadioEvents.Text3:
				case BelneLin.ServerEvents.RadioEvents.Command3:
				case BelneLin.ServerEvents.RadioEvents.Status3:
					return string.Format(Properties.Resources.Text_SwiftUserEvent, 3);
				case BelneLin.ServerEvents.RadioEvents.Text4:
				case BelneLin.ServerEvents.RadioEvents.Command4:
				case BelneLin.ServerEvents.RadioEvents.Status4:
					return string.Format(Properties.Resources.Text_SwiftUserEvent, 4);
				default: return radioEvent.ToString();
			}
		}

		/// <summary>
		/// Unassigned is shown with the JobStatus_Pending resource. Unlike most overloads, the
		/// default returns the generic Text_Unknown rather than the enum name, so an unmapped
		/// status loses its raw value in the output.
		/// </summary>
		public static string Localize(CylaVan.Objects.JobTickets.JobStatus value)
		{
			switch (value)
			{
				case CylaVan.Objects.JobTickets.JobStatus.Accepted: return Properties.Resources.JobStatus_Accepted;
				case CylaVan.Objects.JobTickets.JobStatus.Assigned: return Properties.Resources.JobStatus_Assigned;
				case CylaVan.Objects.JobTickets.JobStatus.Cancelled: return Properties.Resources.JobStatus_Cancelled;
				case CylaVan.Objects.JobTickets.JobStatus.Completed: return Properties.Resources.JobStatus_Completed;
				case CylaVan.Objects.JobTickets.JobStatus.InProgress: return Properties.Resources.JobStatus_InProgress;
				case CylaVan.Objects.JobTickets.JobStatus.Unassigned: return Properties.Resources.JobStatus_Pending;
				case CylaVan.Objects.JobTickets.JobStatus.Rejected: return Properties.Resources.JobStatus_Rejected;
				default:
					return CylaVan.Objects.Properties.Resources.Text_Unknown;
			}
		}

		/// <summary>
		/// No resource lookup is done: the descriptor's own Name is returned as is. This overload
		/// translates nothing; it only gives descriptors the same Localize call shape as the
		/// JobStatus enum.
		/// </summary>
		public static string Localize(CylaVan.Objects.JobTickets.JobStatusDescriptor descriptor)
		{
			return descriptor.Name;
		}

		/// <summary>
		/// Three priorities map to resources; any other value falls back to ToString.
		/// </summary>
		public static string Localize(CylaVan.Objects.JobTickets.JobPriority value)
		{
			switch (value)
			{
				case CylaVan.Objects.JobTickets.JobPriority.Low: return Properties.Resources.JobPriority_Low;
				case CylaVan.Objects.JobTickets.JobPriority.Medium: return Properties.Resources.JobPriority_Medium;
				case CylaVan.Objects.JobTickets.JobPriority.High: return Properties.Resources.JobPriority_High;
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Custom, BeaconAlarms and RegionAlarms map to resources; other behaviours show their enum
		/// name.
		/// </summary>
		public static string Localize(CylaVan.Objects.Modbus.ModbusBehavior value)
		{
			switch (value)
			{
				case CylaVan.Objects.Modbus.ModbusBehavior.Custom: return Properties.Resources.ModbusBehavior_Custom;
				case CylaVan.Objects.Modbus.ModbusBehavior.BeaconAlarms: return Properties.Resources.ModbusBehavior_BeaconAlarms;
				case CylaVan.Objects.Modbus.ModbusBehavior.RegionAlarms: return Properties.Resources.ModbusBehavior_RegionAlarms;
				default: return value.ToString();
			}
		}

        /// <summary>
        /// Uses the fully qualified resource class, which is the same Properties.Resources the
        /// other overloads use through the namespace. Six timer states are mapped.
        /// </summary>
        public static string Localize(CylaVan.Objects.Policies.PolicyTimer.PolicyTimerState value)
        {
            switch (value)
            {
                case CylaVan.Objects.Policies.PolicyTimer.PolicyTimerState.Started: return CylaVan.Objects.Properties.Resources.PolicyTimerStateText_Started;
                case CylaVan.Objects.Policies.PolicyTimer.PolicyTimerState.StoppedByDevice: return CylaVan.Objects.Properties.Resources.PolicyTimerStateText_StoppedByDevice;
                case CylaVan.Objects.Policies.PolicyTimer.PolicyTimerState.StoppedByDispatcher: return CylaVan.Objects.Properties.Resources.PolicyTimerStateText_StoppedByDispatcher;
                case CylaVan.Objects.Policies.PolicyTimer.PolicyTimerState.StoppedBySystem: return CylaVan.Objects.Properties.Resources.PolicyTimerStateText_StoppedBySystem;
                case CylaVan.Objects.Policies.PolicyTimer.PolicyTimerState.TimeElapsed: return CylaVan.Objects.Properties.Resources.PolicyTimerStateText_TimeElapsed;
                case CylaVan.Objects.Policies.PolicyTimer.PolicyTimerState.Paused: return CylaVan.Objects.Properties.Resources.PolicyTimerStateText_Paused;
                default: return value.ToString();
            }
        }
		/// <summary>
		/// Internal, so only code in this assembly can call it. STATUSR maps to the
		/// MobileKeyTypes_STATUS_ON resource, not a resource named after it. Unmapped keys use
		/// EnumHelper.Format.
		/// </summary>
		internal static string Localize(CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes value)
		{
			switch (value)
			{
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.ALARM_AID: return Properties.Resources.MobileKeyTypes_ALARM_AID;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.ALARM_EMG: return Properties.Resources.MobileKeyTypes_ALARM_EMG;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.ALARM_FIRE: return Properties.Resources.MobileKeyTypes_ALARM_FIRE;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.ALARM_POLICE: return Properties.Resources.MobileKeyTypes_ALARM_POLICE;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.CALL: return Properties.Resources.MobileKeyTypes_CALL;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.PHONE: return Properties.Resources.MobileKeyTypes_PHONE;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.RTT: return Properties.Resources.MobileKeyTypes_RTT;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.INFO: return Properties.Resources.MobileKeyTypes_INFO;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.LONEWORKER: return Properties.Resources.MobileKeyTypes_LONEWORKER;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.BUTTON: return Properties.Resources.MobileKeyTypes_BUTTON;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.STATUS: return Properties.Resources.MobileKeyTypes_STATUS;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.STATUSR: return Properties.Resources.MobileKeyTypes_STATUS_ON;
				case CylaVan.Objects.Profiles.MobileClientProfiles.MobileKeyTypes.STATE: return Properties.Resources.MobileKeyTypes_STATE;
				default: return BelneLin.Common.EnumHelper.Format(value);
			}
		}
		/// <summary>
		/// caption picks between two resource families: true gives ActionTypeCaption_*, false gives
		/// ActionType_*. For example, Queue with caption true returns ActionTypeCaption_Queue. The
		/// default branch ignores caption.
		/// </summary>
		internal static string Localize(CylaVan.Objects.Profiles.RequestToTalkProfiles.RequestToTalkActionTypes value, bool caption)
		{
			switch (value)
			{
				case CylaVan.Objects.Profiles.RequestToTalkProfiles.RequestToTalkActionTypes.Accept: return caption ? Properties.Resources.ActionTypeCaption_Accept : Properties.Resources.ActionType_Accept;
				case CylaVan.Objects.Profiles.RequestToTalkProfiles.RequestToTalkActionTypes.AcceptSelect: return caption ? Properties.Resources.ActionTypeCaption_AcceptSelect : Properties.Resources.ActionType_AcceptSelect;
				case CylaVan.Objects.Profiles.RequestToTalkProfiles.RequestToTalkActionTypes.Queue: return caption ? Properties.Resources.ActionTypeCaption_Queue : Properties.Resources.ActionType_Queue;
				case CylaVan.Objects.Profiles.RequestToTalkProfiles.RequestToTalkActionTypes.Reject: return caption ? Properties.Resources.ActionTypeCaption_Reject : Properties.Resources.ActionType_Reject;
				case CylaVan.Objects.Profiles.RequestToTalkProfiles.RequestToTalkActionTypes.Hide: return caption ? Properties.Resources.ActionTypeCaption_Hide : Properties.Resources.ActionType_Hide;
				case CylaVan.Objects.Profiles.RequestToTalkProfiles.RequestToTalkActionTypes.Close: return caption ? Properties.Resources.ActionTypeCaption_Close : Properties.Resources.ActionType_Close;
				default: return BelneLin.Common.EnumHelper.Format(value);
			}
		}

		/// <summary>
		/// Five members collapse to CallType_Phone: BroadcastPhoneCall, GroupPhoneCall,
		/// PrivatePhoneCall, EmergencyPhoneCall and SipCall. EmergencyCall keeps its own emergency
		/// text, so only the non-phone emergency call is labelled as emergency.
		/// </summary>
		public static string Localize(CylaVan.Objects.Voice.CallSessionTypes value)
		{
			switch (value)
			{
				case CylaVan.Objects.Voice.CallSessionTypes.BroadcastCall: return Properties.Resources.CallType_Broadcast;
				case CylaVan.Objects.Voice.CallSessionTypes.BroadcastPhoneCall: return Properties.Resources.CallType_Phone;
				case CylaVan.Objects.Voice.CallSessionTypes.EmergencyCall: return Properties.Resources.CallType_Emergency;
				case CylaVan.Objects.Voice.CallSessionTypes.GroupCall: return Properties.Resources.CallType_Group;
				case CylaVan.Objects.Voice.CallSessionTypes.GroupPhoneCall: return Properties.Resources.CallType_Phone;
				case CylaVan.Objects.Voice.CallSessionTypes.Intercom: return Properties.Resources.CallType_Intercom;
				case CylaVan.Objects.Voice.CallSessionTypes.PrivateCall: return Properties.Resources.CallType_Private;
				case CylaVan.Objects.Voice.CallSessionTypes.PrivatePhoneCall: return Properties.Resources.CallType_Phone;
				case CylaVan.Objects.Voice.CallSessionTypes.RemoteMonitor: return Properties.Resources.CallType_RemoteMonitor;
				case CylaVan.Objects.Voice.CallSessionTypes.EmergencyPhoneCall: return Properties.Resources.CallType_Phone;
				case CylaVan.Objects.Voice.CallSessionTypes.SipCall: return Properties.Resources.CallType_Phone;
				default: return value.ToString();
			}
		}

		/// <summary>
		/// The optional parameters default to Normal priority and HalfDuplex mode, so a
		/// one-argument call gives the plain text for each type. priority matters only for
		/// GroupCall, and mode only for PrivateCall and RemoteMonitor. BroadcastCall and Conference
		/// ignore both.
		/// </summary>
		public static string Localize(CylaVan.Objects.Voice.CallTypes value, CylaVan.Objects.Voice.CallPriority priority = CylaVan.Objects.Voice.CallPriority.Normal, CylaVan.Objects.Voice.CallModes mode = CylaVan.Objects.Voice.CallModes.HalfDuplex)
		{
			switch (value)
			{
				case CylaVan.Objects.Voice.CallTypes.BroadcastCall: return Properties.Resources.CallType_Broadcast;
				// An emergency-priority group call is labelled with CallType_Emergency instead of
				// CallType_Group.
				case CylaVan.Objects.Voice.CallTypes.GroupCall: return priority == CylaVan.Objects.Voice.CallPriority.Emergency ? Properties.Resources.CallType_Emergency : Properties.Resources.CallType_Group;
				// Video mode turns a private call into CallType_Video. Any other mode, including
				// the default HalfDuplex, gives CallType_Private.
				case CylaVan.Objects.Voice.CallTypes.PrivateCall: return mode == CylaVan.Objects.Voice.CallModes.Video ? Properties.Resources.CallType_Video : Properties.Resources.CallType_Private;
				case CylaVan.Objects.Voice.CallTypes.RemoteMonitor:
					// Same mode test as for PrivateCall: Video selects CallType_VideoMonitor, and
					// every other mode selects CallType_RemoteMonitor.
					return mode == CylaVan.Objects.Voice.CallModes.Video ?
							Properties.Resources.CallType_VideoMonitor :
							Properties.Resources.CallType_RemoteMonitor;
				case CylaVan.Objects.Voice.CallTypes.Conference: return Properties.Resources.CallType_Conference;
				default: return value.ToString();
			}
		}

		/// <summary>
		/// All five listed modes have their own resources; note the resource for Simplex is named
		/// CallMode_Simples.
		/// </summary>
		public static string Localize(CylaVan.Objects.Voice.CallModes value)
		{
			switch (value)
			{
				case CylaVan.Objects.Voice.CallModes.Simplex: return Properties.Resources.CallMode_Simples;
				case CylaVan.Objects.Voice.CallModes.HalfDuplex: return Properties.Resources.CallMode_HalfDuplex;
				case CylaVan.Objects.Voice.CallModes.Duplex: return Properties.Resources.CallMode_Duplex;
				case CylaVan.Objects.Voice.CallModes.Video: return Properties.Resources.CallMode_Video;
				case CylaVan.Objects.Voice.CallModes.Phone: return Properties.Resources.CallMode_Phone;
				default: return value.ToString();
			}
		}
		/// <summary>
		/// Only Success and Missed have resources; every other result is shown by its enum name.
		/// </summary>
		public static string Localize(CylaVan.Objects.Voice.CallResults value)
		{
			switch (value)
			{
				case CylaVan.Objects.Voice.CallResults.Success: return Properties.Resources.CallResult_Success;
				case CylaVan.Objects.Voice.CallResults.Missed: return Properties.Resources.CallResult_Missed;
				default: return value.ToString();
			}
		}

		/// <summary>
		/// This is the Voice.CallActions enum, distinct from the nested EventSourceCall.CallActions
		/// handled further down. Call maps to the CallAction_Initialize resource.
		/// </summary>
		public static string Localize(CylaVan.Objects.Voice.CallActions value)
		{
			switch (value)
			{
				case CylaVan.Objects.Voice.CallActions.Call: return Properties.Resources.CallAction_Initialize;
				case CylaVan.Objects.Voice.CallActions.Notify: return Properties.Resources.CallAction_Notify;
				case CylaVan.Objects.Voice.CallActions.Decline: return Properties.Resources.CallAction_Decline;
				case CylaVan.Objects.Voice.CallActions.Transmit: return Properties.Resources.CallAction_Transmit;
				case CylaVan.Objects.Voice.CallActions.Hold: return Properties.Resources.CallAction_Hold;
				case CylaVan.Objects.Voice.CallActions.Forward: return Properties.Resources.CallAction_Forward;
				case CylaVan.Objects.Voice.CallActions.Conference: return Properties.Resources.CallAction_Conference;
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Each audio, photo and video mode has a dedicated resource, matched name for name.
		/// </summary>
		public static string Localize(CylaVan.Objects.DeviceWorkflow.RemoteMonitorModes value)
		{
			switch (value)
			{
				case CylaVan.Objects.DeviceWorkflow.RemoteMonitorModes.Audio: return Properties.Resources.RemoteMonitorModes_Audio;
				case CylaVan.Objects.DeviceWorkflow.RemoteMonitorModes.Audio_Record: return Properties.Resources.RemoteMonitorModes_Audio_Record;
				case CylaVan.Objects.DeviceWorkflow.RemoteMonitorModes.Photo_Front: return Properties.Resources.RemoteMonitorModes_Photo_Front;
				case CylaVan.Objects.DeviceWorkflow.RemoteMonitorModes.Photo_Back: return Properties.Resources.RemoteMonitorModes_Photo_Back;
				case CylaVan.Objects.DeviceWorkflow.RemoteMonitorModes.Video_Front: return Properties.Resources.RemoteMonitorModes_Video_Front;
				case CylaVan.Objects.DeviceWorkflow.RemoteMonitorModes.Video_Back: return Properties.Resources.RemoteMonitorModes_Video_Back;
				default: return value.ToString();
			}
		}

		/// <summary>
		/// The default returns an empty string, not the enum name, so an unknown grouping renders
		/// blank.
		/// </summary>
		public static string Localize(CylaVan.Objects.Reporting.RadioAllocationReportGrouping grouping)
		{
			switch (grouping)
			{
				case CylaVan.Objects.Reporting.RadioAllocationReportGrouping.ByDevice: return Properties.Resources.Report_RadioAllocationGroupingEnumDevice;
				case CylaVan.Objects.Reporting.RadioAllocationReportGrouping.ByRadioUser: return Properties.Resources.Report_RadioAllocationGroupingEnumUser;
				default: return string.Empty;
			}
		}

		/// <summary>
		/// Extension for the event-source call actions. Its resource names differ from the member
		/// names: CallInitialize uses Event_CallInit and CallFinish uses Event_CallEnd.
		/// </summary>
		public static string Localize(this CylaVan.Objects.Policies.EventManager.EventSources.EventSourceCall.CallActions value)
		{
			switch (value)
			{
				case CylaVan.Objects.Policies.EventManager.EventSources.EventSourceCall.CallActions.CallInitialize: return Properties.Resources.Event_CallInit;
				case CylaVan.Objects.Policies.EventManager.EventSources.EventSourceCall.CallActions.CallStart: return Properties.Resources.Event_CallStart;
				case CylaVan.Objects.Policies.EventManager.EventSources.EventSourceCall.CallActions.CallFinish: return Properties.Resources.Event_CallEnd;
				default: return value.ToString();
			}
		}

		/// <summary>
		/// Default reuses the shared Text_Default resource rather than a
		/// SystemBehaviorTypes-specific one.
		/// </summary>
		public static string Localize(BelneLin.Status.Behavior.SystemBehaviorTypes value)
		{
			switch (value)
			{
				case BelneLin.Status.Behavior.SystemBehaviorTypes.Default: return Properties.Resources.Text_Default;
				case BelneLin.Status.Behavior.SystemBehaviorTypes.PersonalChannel: return Properties.Resources.SystemBehaviorTypes_PersonalChannel;
				case BelneLin.Status.Behavior.SystemBehaviorTypes.SimplexPriority: return Properties.Resources.SystemBehaviorTypes_SimplexPriority;
				default: return BelneLin.Common.EnumHelper.Format(value);
			}
		}

		/// <summary>
		/// Dispatches on the NotificationType property, not on the runtime type, so a descriptor's
		/// declared type and its class must agree for the Parameterized branch to work.
		/// </summary>
		public static string Localize(CylaVan.Objects.Notification.BaseServerNotificationDescriptor value)
		{
			switch (value.NotificationType)
			{
				case CylaVan.Objects.Notification.ServerNotification.Parameterized:
					// Checks the runtime class before the as-cast below, so notification is never
					// null when SubType is read. A mismatch raises an exception with the message
					// "Wrong notification type".
					if (!(value is CylaVan.Objects.Notification.ParameterizedNotificationDescriptor))
					{
						throw new NullReferenceException("Wrong notification type");
					}
					var notification = value as CylaVan.Objects.Notification.ParameterizedNotificationDescriptor;
					// No resource lookup: the text is the subtype's own ToString, so it is not
					// translated.
					return notification.SubType.ToString();
				case CylaVan.Objects.Notification.ServerNotification.RedundancyExpires: return Properties.Resources.ServerNotification_RedundancyExpires;

				// Calls ToString on the descriptor object itself, not on an enum. Unless the
				// descriptor overrides it, object.ToString returns the type's full name.
				default: return value.ToString();
			}
		}
	}
}
