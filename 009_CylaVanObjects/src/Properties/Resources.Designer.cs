using BelneLin.Properties;

namespace CylaVan.Objects.Properties {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GALVETIX.Localization;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LocalizationTool2.LocalizationCore", "1.0.0.0")]
    public partial class Resources {

        internal const string localizationFileTemplate = @"Settings\lang.{0}.lxml";

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    resourceMan = new global::CylaVan.Objects.Properties.Resources.RM(localizationReader);
                }
                return resourceMan;
            }
        }

        public static event Resources.LocalizationCultureChangedDelegate LocalizationCultureChangedEvent;

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                if (object.ReferenceEquals(resourceCulture, value)) {
                    return;
                }
                resourceCulture = value;

                if (object.ReferenceEquals(resourceCulture, null))
                {
                    resourceCulture = System.Globalization.CultureInfo.InvariantCulture;
                }
                localizationReader.ChangeLocalizationSourceFile(string.Format(localizationFileTemplate, resourceCulture.TwoLetterISOLanguageName ));

                global::System.Threading.Thread.CurrentThread.CurrentCulture = resourceCulture;
                global::System.Threading.Thread.CurrentThread.CurrentUICulture = resourceCulture;

                foreach (var form in global::System.Windows.Forms.Application.OpenForms.OfType<global::System.Windows.Forms.Form>())
                {
                    global::GALVETIX.Localization.WinFormsResourceManager manager = new global::GALVETIX.Localization.WinFormsResourceManager(form.GetType());
                    manager.ApplyResources(form, "$this", value); 
                    foreach (global::System.Windows.Forms.Control c in form.AllControls())
                    {
                        if (!(c is global::System.Windows.Forms.UserControl))
                        {
                            manager.ApplyResources(c, c.Name, value);                            
                        }
                    }
                    foreach (global::System.Windows.Forms.UserControl uc in form.AllUserControls())
                    {
                        global::GALVETIX.Localization.WinFormsResourceManager ucManager = new global::GALVETIX.Localization.WinFormsResourceManager(uc.GetType());
                        foreach (global::System.Windows.Forms.Control c in uc.AllControls())
                        {
                            if (!(c is global::System.Windows.Forms.UserControl))
                            {
                                if (c is global::System.Windows.Forms.ToolStrip)
                                {
                                    foreach (global::System.Windows.Forms.ToolStripItem tsi in (c as global::System.Windows.Forms.ToolStrip).AllItems().ToList())
                                    {
                                        ucManager.ApplyResources(tsi, tsi.Name, value);
                                    }
                                }
                                ucManager.ApplyResources(c, c.Name, value);
                            }
                        }
                    }
                }

                if (LocalizationCultureChangedEvent != null)
                {
                    LocalizationCultureChangedEvent(value);
                }
            }
        }

        public static string PolicyName_ExportData {
            get {
                return ResourceManager.GetString("PolicyName_ExportData", resourceCulture);
            }
        }

        public static string PolicyName_Geofencing {
            get {
                return ResourceManager.GetString("PolicyName_Geofencing", resourceCulture);
            }
        }

        public static string PolicyName_IdleTime {
            get {
                return ResourceManager.GetString("PolicyName_IdleTime", resourceCulture);
            }
        }

        public static string PolicyName_LoneWorker {
            get {
                return ResourceManager.GetString("PolicyName_LoneWorker", resourceCulture);
            }
        }

        public static string PolicyName_Notifications {
            get {
                return ResourceManager.GetString("PolicyName_Notifications", resourceCulture);
            }
        }

        public static string PolicyName_UserActivity {
            get {
                return ResourceManager.GetString("PolicyName_UserActivity", resourceCulture);
            }
        }

        public static string PolicyName_VoiceMessage {
            get {
                return ResourceManager.GetString("PolicyName_VoiceMessage", resourceCulture);
            }
        }

        public static string PolicyUserActivity_OffDuty {
            get {
                return ResourceManager.GetString("PolicyUserActivity_OffDuty", resourceCulture);
            }
        }

        public static string PolicyUserActivity_OnDuty {
            get {
                return ResourceManager.GetString("PolicyUserActivity_OnDuty", resourceCulture);
            }
        }

        public static string Default_ScheduledTaskName {
            get {
                return ResourceManager.GetString("Default_ScheduledTaskName", resourceCulture);
            }
        }

        public static string Default_CrossPatchName {
            get {
                return ResourceManager.GetString("Default_CrossPatchName", resourceCulture);
            }
        }

        public static string Report_RadioAllocationGroupingEnumDevice {
            get {
                return ResourceManager.GetString("Report_RadioAllocationGroupingEnumDevice", resourceCulture);
            }
        }

        public static string Report_RadioAllocationGroupingEnumUser {
            get {
                return ResourceManager.GetString("Report_RadioAllocationGroupingEnumUser", resourceCulture);
            }
        }

        public static string PolicyName_RecorderNetCRR {
            get {
                return ResourceManager.GetString("PolicyName_RecorderNetCRR", resourceCulture);
            }
        }

        public static string PolicyName_SumChannels {
            get {
                return ResourceManager.GetString("PolicyName_SumChannels", resourceCulture);
            }
        }

        public static string PolicyName_Agenda {
            get {
                return ResourceManager.GetString("PolicyName_Agenda", resourceCulture);
            }
        }

        public static string PolicyName_ShiftRadioName {
            get {
                return ResourceManager.GetString("PolicyName_ShiftRadioName", resourceCulture);
            }
        }

        public static string PolicyName_BeaconFirebird {
            get {
                return ResourceManager.GetString("PolicyName_BeaconFirebird", resourceCulture);
            }
        }

        public static string LicenseFeature_AllowUnregisteredRadios {
            get {
                return ResourceManager.GetString("LicenseFeature_AllowUnregisteredRadios", resourceCulture);
            }
        }

        public static string LicenseFeature_AllowWirelineVoice {
            get {
                return ResourceManager.GetString("LicenseFeature_AllowWirelineVoice", resourceCulture);
            }
        }

        public static string LicenseFeature_AllowWirelineData {
            get {
                return ResourceManager.GetString("LicenseFeature_AllowWirelineData", resourceCulture);
            }
        }

        public static string RouteOptions_DefaultNotificationAssignText {
            get {
                return ResourceManager.GetString("RouteOptions_DefaultNotificationAssignText", resourceCulture);
            }
        }

        public static string RouteOptions_DefaultNotificationStartText {
            get {
                return ResourceManager.GetString("RouteOptions_DefaultNotificationStartText", resourceCulture);
            }
        }

        public static string RouteOptions_DefaultNotificationSuspendText {
            get {
                return ResourceManager.GetString("RouteOptions_DefaultNotificationSuspendText", resourceCulture);
            }
        }

        public static string RouteOptions_DefaultNotificationResumeText {
            get {
                return ResourceManager.GetString("RouteOptions_DefaultNotificationResumeText", resourceCulture);
            }
        }

        public static string RouteOptions_DefaultNotificationStopText {
            get {
                return ResourceManager.GetString("RouteOptions_DefaultNotificationStopText", resourceCulture);
            }
        }

        public static string RouteOptions_DefaultNotificationBeforeText {
            get {
                return ResourceManager.GetString("RouteOptions_DefaultNotificationBeforeText", resourceCulture);
            }
        }

        public static string RouteOptions_DefaultNotificationAfterText {
            get {
                return ResourceManager.GetString("RouteOptions_DefaultNotificationAfterText", resourceCulture);
            }
        }

        public static string RouteOptions_DefaultNotificationAfterLastText {
            get {
                return ResourceManager.GetString("RouteOptions_DefaultNotificationAfterLastText", resourceCulture);
            }
        }

        public static string RouteOptions_DefaultNotificationNotServedText {
            get {
                return ResourceManager.GetString("RouteOptions_DefaultNotificationNotServedText", resourceCulture);
            }
        }

        public static string RouteOptions_DefaultNotificationAlarmText {
            get {
                return ResourceManager.GetString("RouteOptions_DefaultNotificationAlarmText", resourceCulture);
            }
        }

        public static string PolicyName_EventManagement {
            get {
                return ResourceManager.GetString("PolicyName_EventManagement", resourceCulture);
            }
        }

        public static string Text_ActiveRadios {
            get {
                return ResourceManager.GetString("Text_ActiveRadios", resourceCulture);
            }
        }

        public static string Text_All {
            get {
                return ResourceManager.GetString("Text_All", resourceCulture);
            }
        }

        public static string Text_Command {
            get {
                return ResourceManager.GetString("Text_Command", resourceCulture);
            }
        }

        public static string Text_DtmfCommand {
            get {
                return ResourceManager.GetString("Text_DtmfCommand", resourceCulture);
            }
        }

        public static string Text_Port {
            get {
                return ResourceManager.GetString("Text_Port", resourceCulture);
            }
        }

        public static string Text_Txt {
            get {
                return ResourceManager.GetString("Text_Txt", resourceCulture);
            }
        }

        public static string Text_Vio {
            get {
                return ResourceManager.GetString("Text_Vio", resourceCulture);
            }
        }

        public static string TelemetryEvent_High {
            get {
                return ResourceManager.GetString("TelemetryEvent_High", resourceCulture);
            }
        }

        public static string TelemetryEvent_Low {
            get {
                return ResourceManager.GetString("TelemetryEvent_Low", resourceCulture);
            }
        }

        public static string TelemetryEvent_Pulse {
            get {
                return ResourceManager.GetString("TelemetryEvent_Pulse", resourceCulture);
            }
        }

        public static string TelemetryEvent_Status {
            get {
                return ResourceManager.GetString("TelemetryEvent_Status", resourceCulture);
            }
        }

        public static string Text_Source {
            get {
                return ResourceManager.GetString("Text_Source", resourceCulture);
            }
        }

        public static string Text_Alarm {
            get {
                return ResourceManager.GetString("Text_Alarm", resourceCulture);
            }
        }

        public static string EmergencyEvents_Alarm {
            get {
                return ResourceManager.GetString("EmergencyEvents_Alarm", resourceCulture);
            }
        }

        public static string EmergencyEvents_LoneWorker {
            get {
                return ResourceManager.GetString("EmergencyEvents_LoneWorker", resourceCulture);
            }
        }

        public static string EmergencyEvents_LoneWorkerOffline {
            get {
                return ResourceManager.GetString("EmergencyEvents_LoneWorkerOffline", resourceCulture);
            }
        }

        public static string EmergencyEvents_ManDown {
            get {
                return ResourceManager.GetString("EmergencyEvents_ManDown", resourceCulture);
            }
        }

        public static string EmergencyEvents_NoMovement {
            get {
                return ResourceManager.GetString("EmergencyEvents_NoMovement", resourceCulture);
            }
        }

        public static string EmergencyEvents_Geofencing {
            get {
                return ResourceManager.GetString("EmergencyEvents_Geofencing", resourceCulture);
            }
        }

        public static string EmergencyEvents_SOSKey {
            get {
                return ResourceManager.GetString("EmergencyEvents_SOSKey", resourceCulture);
            }
        }

        public static string EmergencyEvents_Shake {
            get {
                return ResourceManager.GetString("EmergencyEvents_Shake", resourceCulture);
            }
        }

        public static string EmergencyEvents_LowBattery {
            get {
                return ResourceManager.GetString("EmergencyEvents_LowBattery", resourceCulture);
            }
        }

        public static string ArsEvent_Register {
            get {
                return ResourceManager.GetString("ArsEvent_Register", resourceCulture);
            }
        }

        public static string ArsEvent_Unregister {
            get {
                return ResourceManager.GetString("ArsEvent_Unregister", resourceCulture);
            }
        }

        public static string Text_States {
            get {
                return ResourceManager.GetString("Text_States", resourceCulture);
            }
        }

        public static string EventState_GpsFixed {
            get {
                return ResourceManager.GetString("EventState_GpsFixed", resourceCulture);
            }
        }

        public static string EventState_GpsLost {
            get {
                return ResourceManager.GetString("EventState_GpsLost", resourceCulture);
            }
        }

        public static string EventState_Offline {
            get {
                return ResourceManager.GetString("EventState_Offline", resourceCulture);
            }
        }

        public static string EventState_Online {
            get {
                return ResourceManager.GetString("EventState_Online", resourceCulture);
            }
        }

        public static string DeviceState_Offline {
            get {
                return ResourceManager.GetString("DeviceState_Offline", resourceCulture);
            }
        }

        public static string DeviceState_Online {
            get {
                return ResourceManager.GetString("DeviceState_Online", resourceCulture);
            }
        }

        public static string DeviceState_OnlineGps {
            get {
                return ResourceManager.GetString("DeviceState_OnlineGps", resourceCulture);
            }
        }

        public static string Text_Sender {
            get {
                return ResourceManager.GetString("Text_Sender", resourceCulture);
            }
        }

        public static string Name_PlicySwd {
            get {
                return ResourceManager.GetString("Name_PlicySwd", resourceCulture);
            }
        }

        public static string Text_Max {
            get {
                return ResourceManager.GetString("Text_Max", resourceCulture);
            }
        }

        public static string Text_Min {
            get {
                return ResourceManager.GetString("Text_Min", resourceCulture);
            }
        }

        public static string Text_Parameter1 {
            get {
                return ResourceManager.GetString("Text_Parameter1", resourceCulture);
            }
        }

        public static string Text_Parameter2 {
            get {
                return ResourceManager.GetString("Text_Parameter2", resourceCulture);
            }
        }

        public static string Text_SwiftUserEvent {
            get {
                return ResourceManager.GetString("Text_SwiftUserEvent", resourceCulture);
            }
        }

        public static string Text_SwiftUserEvent1 {
            get {
                return ResourceManager.GetString("Text_SwiftUserEvent1", resourceCulture);
            }
        }

        public static string Text_SwiftUserEvent2 {
            get {
                return ResourceManager.GetString("Text_SwiftUserEvent2", resourceCulture);
            }
        }

        public static string Text_ConnectionLost {
            get {
                return ResourceManager.GetString("Text_ConnectionLost", resourceCulture);
            }
        }

        public static string Text_ConnectionRestored {
            get {
                return ResourceManager.GetString("Text_ConnectionRestored", resourceCulture);
            }
        }

        public static string Text_Events {
            get {
                return ResourceManager.GetString("Text_Events", resourceCulture);
            }
        }

        public static string Text_OtherSystemEvents {
            get {
                return ResourceManager.GetString("Text_OtherSystemEvents", resourceCulture);
            }
        }

        public static string Text_ReserveOff {
            get {
                return ResourceManager.GetString("Text_ReserveOff", resourceCulture);
            }
        }

        public static string Text_ReserveOn {
            get {
                return ResourceManager.GetString("Text_ReserveOn", resourceCulture);
            }
        }

        public static string PolicyName_LoneWorkerDispatcher {
            get {
                return ResourceManager.GetString("PolicyName_LoneWorkerDispatcher", resourceCulture);
            }
        }

        public static string Info_InvalidObjectVersion {
            get {
                return ResourceManager.GetString("Info_InvalidObjectVersion", resourceCulture);
            }
        }

        public static string Text_SelectedDispatchers {
            get {
                return ResourceManager.GetString("Text_SelectedDispatchers", resourceCulture);
            }
        }

        public static string Name_CustomEvent {
            get {
                return ResourceManager.GetString("Name_CustomEvent", resourceCulture);
            }
        }

        public static string JobStatus_Accepted {
            get {
                return ResourceManager.GetString("JobStatus_Accepted", resourceCulture);
            }
        }

        public static string JobStatus_Assigned {
            get {
                return ResourceManager.GetString("JobStatus_Assigned", resourceCulture);
            }
        }

        public static string JobStatus_Cancelled {
            get {
                return ResourceManager.GetString("JobStatus_Cancelled", resourceCulture);
            }
        }

        public static string JobStatus_Completed {
            get {
                return ResourceManager.GetString("JobStatus_Completed", resourceCulture);
            }
        }

        public static string JobStatus_InProgress {
            get {
                return ResourceManager.GetString("JobStatus_InProgress", resourceCulture);
            }
        }

        public static string JobStatus_Pending {
            get {
                return ResourceManager.GetString("JobStatus_Pending", resourceCulture);
            }
        }

        public static string JobStatus_Rejected {
            get {
                return ResourceManager.GetString("JobStatus_Rejected", resourceCulture);
            }
        }

        public static string JobPriority_High {
            get {
                return ResourceManager.GetString("JobPriority_High", resourceCulture);
            }
        }

        public static string JobPriority_Low {
            get {
                return ResourceManager.GetString("JobPriority_Low", resourceCulture);
            }
        }

        public static string JobPriority_Medium {
            get {
                return ResourceManager.GetString("JobPriority_Medium", resourceCulture);
            }
        }

        public static string Text_Recipient {
            get {
                return ResourceManager.GetString("Text_Recipient", resourceCulture);
            }
        }

        public static string Text_SelectedRadioUsers {
            get {
                return ResourceManager.GetString("Text_SelectedRadioUsers", resourceCulture);
            }
        }

        public static string Text_UserSignIn {
            get {
                return ResourceManager.GetString("Text_UserSignIn", resourceCulture);
            }
        }

        public static string Text_UserSignOut {
            get {
                return ResourceManager.GetString("Text_UserSignOut", resourceCulture);
            }
        }

        public static string Text_TelemetryDelivered {
            get {
                return ResourceManager.GetString("Text_TelemetryDelivered", resourceCulture);
            }
        }

        public static string Text_TelemetryNotDelivered {
            get {
                return ResourceManager.GetString("Text_TelemetryNotDelivered", resourceCulture);
            }
        }

        public static string Text_TextMessageDelivered {
            get {
                return ResourceManager.GetString("Text_TextMessageDelivered", resourceCulture);
            }
        }

        public static string Text_TextMessageNotDelivered {
            get {
                return ResourceManager.GetString("Text_TextMessageNotDelivered", resourceCulture);
            }
        }

        public static string Workflow_ClearStatusEvent {
            get {
                return ResourceManager.GetString("Workflow_ClearStatusEvent", resourceCulture);
            }
        }

        public static string TelemetryEvent_Toggle {
            get {
                return ResourceManager.GetString("TelemetryEvent_Toggle", resourceCulture);
            }
        }

        public static string Text_SelectedRules {
            get {
                return ResourceManager.GetString("Text_SelectedRules", resourceCulture);
            }
        }

        public static string Text_Status {
            get {
                return ResourceManager.GetString("Text_Status", resourceCulture);
            }
        }

        public static string PolicyName_Timer {
            get {
                return ResourceManager.GetString("PolicyName_Timer", resourceCulture);
            }
        }

        public static string ModbusBehavior_BeaconAlarms {
            get {
                return ResourceManager.GetString("ModbusBehavior_BeaconAlarms", resourceCulture);
            }
        }

        public static string ModbusBehavior_Custom {
            get {
                return ResourceManager.GetString("ModbusBehavior_Custom", resourceCulture);
            }
        }

        public static string PolicyTimerStateText_Started {
            get {
                return ResourceManager.GetString("PolicyTimerStateText_Started", resourceCulture);
            }
        }

        public static string PolicyTimerStateText_StoppedByDevice {
            get {
                return ResourceManager.GetString("PolicyTimerStateText_StoppedByDevice", resourceCulture);
            }
        }

        public static string PolicyTimerStateText_StoppedByDispatcher {
            get {
                return ResourceManager.GetString("PolicyTimerStateText_StoppedByDispatcher", resourceCulture);
            }
        }

        public static string PolicyTimerStateText_StoppedBySystem {
            get {
                return ResourceManager.GetString("PolicyTimerStateText_StoppedBySystem", resourceCulture);
            }
        }

        public static string PolicyTimerStateText_TimeElapsed {
            get {
                return ResourceManager.GetString("PolicyTimerStateText_TimeElapsed", resourceCulture);
            }
        }

        public static string PolicyTimerStateText_Paused {
            get {
                return ResourceManager.GetString("PolicyTimerStateText_Paused", resourceCulture);
            }
        }

        public static string PolicyName_MissingGpsData {
            get {
                return ResourceManager.GetString("PolicyName_MissingGpsData", resourceCulture);
            }
        }

        public static string Text_Unknown {
            get {
                return ResourceManager.GetString("Text_Unknown", resourceCulture);
            }
        }

        public static string Text_SelectedStatuses {
            get {
                return ResourceManager.GetString("Text_SelectedStatuses", resourceCulture);
            }
        }

        public static string PolicyName_SignInNotification {
            get {
                return ResourceManager.GetString("PolicyName_SignInNotification", resourceCulture);
            }
        }

        public static string smsColon {
            get {
                return ResourceManager.GetString("smsColon", resourceCulture);
            }
        }

        public static string fromColon {
            get {
                return ResourceManager.GetString("fromColon", resourceCulture);
            }
        }

        public static string txtAnyNumber {
            get {
                return ResourceManager.GetString("txtAnyNumber", resourceCulture);
            }
        }

        public static string txtEmptyList {
            get {
                return ResourceManager.GetString("txtEmptyList", resourceCulture);
            }
        }

        public static string PolicyName_ImportRoutes {
            get {
                return ResourceManager.GetString("PolicyName_ImportRoutes", resourceCulture);
            }
        }

        public static string PolicyName_ImportPhoneLocations {
            get {
                return ResourceManager.GetString("PolicyName_ImportPhoneLocations", resourceCulture);
            }
        }

        public static string ModbusBehavior_RegionAlarms {
            get {
                return ResourceManager.GetString("ModbusBehavior_RegionAlarms", resourceCulture);
            }
        }

        public static string Info_LogicalGroupNotFound {
            get {
                return ResourceManager.GetString("Info_LogicalGroupNotFound", resourceCulture);
            }
        }

        public static string TextMessageAction_Resend {
            get {
                return ResourceManager.GetString("TextMessageAction_Resend", resourceCulture);
            }
        }

        public static string TextMessageAction_ResendAsPrivate {
            get {
                return ResourceManager.GetString("TextMessageAction_ResendAsPrivate", resourceCulture);
            }
        }

        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        public static string Text_SelectedSystems {
            get {
                return ResourceManager.GetString("Text_SelectedSystems", resourceCulture);
            }
        }

        public static string Text_SelectedTimers {
            get {
                return ResourceManager.GetString("Text_SelectedTimers", resourceCulture);
            }
        }

        public static string Text_SelectedTimerStates {
            get {
                return ResourceManager.GetString("Text_SelectedTimerStates", resourceCulture);
            }
        }

        public static string Text_SwiftAgentAlarm {
            get {
                return ResourceManager.GetString("Text_SwiftAgentAlarm", resourceCulture);
            }
        }

        public static string Text_SwiftAgentEvent {
            get {
                return ResourceManager.GetString("Text_SwiftAgentEvent", resourceCulture);
            }
        }

        public static string Text_Interval {
            get {
                return ResourceManager.GetString("Text_Interval", resourceCulture);
            }
        }

        public static string Text_PttPress {
            get {
                return ResourceManager.GetString("Text_PttPress", resourceCulture);
            }
        }

        public static string Text_Seconds {
            get {
                return ResourceManager.GetString("Text_Seconds", resourceCulture);
            }
        }

        public static string Text_SourceSipId {
            get {
                return ResourceManager.GetString("Text_SourceSipId", resourceCulture);
            }
        }

        public static string Error_InvalidFieldFormat {
            get {
                return ResourceManager.GetString("Error_InvalidFieldFormat", resourceCulture);
            }
        }

        public static string DeviceState_OnlineIndoor {
            get {
                return ResourceManager.GetString("DeviceState_OnlineIndoor", resourceCulture);
            }
        }

        public static string Name_UnbindFromGroup {
            get {
                return ResourceManager.GetString("Name_UnbindFromGroup", resourceCulture);
            }
        }

        public static string Prop_RadioID {
            get {
                return ResourceManager.GetString("Prop_RadioID", resourceCulture);
            }
        }

        public static string Prop_DeviceName {
            get {
                return ResourceManager.GetString("Prop_DeviceName", resourceCulture);
            }
        }

        public static string Prop_DeviceType {
            get {
                return ResourceManager.GetString("Prop_DeviceType", resourceCulture);
            }
        }

        public static string Prop_DeviceSubType {
            get {
                return ResourceManager.GetString("Prop_DeviceSubType", resourceCulture);
            }
        }

        public static string Prop_GPSType {
            get {
                return ResourceManager.GetString("Prop_GPSType", resourceCulture);
            }
        }

        public static string Prop_HasGps {
            get {
                return ResourceManager.GetString("Prop_HasGps", resourceCulture);
            }
        }

        public static string Prop_MdcId {
            get {
                return ResourceManager.GetString("Prop_MdcId", resourceCulture);
            }
        }

        public static string Prop_RadioGroups {
            get {
                return ResourceManager.GetString("Prop_RadioGroups", resourceCulture);
            }
        }

        public static string Prop_Select5 {
            get {
                return ResourceManager.GetString("Prop_Select5", resourceCulture);
            }
        }

        public static string Prop_WaveId {
            get {
                return ResourceManager.GetString("Prop_WaveId", resourceCulture);
            }
        }

        public static string Prop_BatteryLevel {
            get {
                return ResourceManager.GetString("Prop_BatteryLevel", resourceCulture);
            }
        }

        public static string Prop_BlockIncomingPhoneCalls {
            get {
                return ResourceManager.GetString("Prop_BlockIncomingPhoneCalls", resourceCulture);
            }
        }

        public static string Prop_BlockOutgoingPhoneCalls {
            get {
                return ResourceManager.GetString("Prop_BlockOutgoingPhoneCalls", resourceCulture);
            }
        }

        public static string Prop_GpsEnabled {
            get {
                return ResourceManager.GetString("Prop_GpsEnabled", resourceCulture);
            }
        }

        public static string Prop_GpsProfile {
            get {
                return ResourceManager.GetString("Prop_GpsProfile", resourceCulture);
            }
        }

        public static string Prop_GpsStartDate {
            get {
                return ResourceManager.GetString("Prop_GpsStartDate", resourceCulture);
            }
        }

        public static string Prop_HasTMS {
            get {
                return ResourceManager.GetString("Prop_HasTMS", resourceCulture);
            }
        }

        public static string Prop_LogicalGroups {
            get {
                return ResourceManager.GetString("Prop_LogicalGroups", resourceCulture);
            }
        }

        public static string Prop_MobileClientProfile {
            get {
                return ResourceManager.GetString("Prop_MobileClientProfile", resourceCulture);
            }
        }

        public static string Prop_OptionboardType {
            get {
                return ResourceManager.GetString("Prop_OptionboardType", resourceCulture);
            }
        }

        public static string Prop_QuickCall1 {
            get {
                return ResourceManager.GetString("Prop_QuickCall1", resourceCulture);
            }
        }

        public static string Prop_QuickCall2 {
            get {
                return ResourceManager.GetString("Prop_QuickCall2", resourceCulture);
            }
        }

        public static string Prop_SipId {
            get {
                return ResourceManager.GetString("Prop_SipId", resourceCulture);
            }
        }

        public static string Prop_SipName {
            get {
                return ResourceManager.GetString("Prop_SipName", resourceCulture);
            }
        }

        public static string Prop_SipProfile {
            get {
                return ResourceManager.GetString("Prop_SipProfile", resourceCulture);
            }
        }

        public static string Prop_TlmProfile {
            get {
                return ResourceManager.GetString("Prop_TlmProfile", resourceCulture);
            }
        }

        public static string Prop_TLMType {
            get {
                return ResourceManager.GetString("Prop_TLMType", resourceCulture);
            }
        }

        public static string Prop_TmsProfile {
            get {
                return ResourceManager.GetString("Prop_TmsProfile", resourceCulture);
            }
        }

        public static string Prop_TMSType {
            get {
                return ResourceManager.GetString("Prop_TMSType", resourceCulture);
            }
        }

        public static string Prop_AllowRecord {
            get {
                return ResourceManager.GetString("Prop_AllowRecord", resourceCulture);
            }
        }

        public static string Prop_PttPriority {
            get {
                return ResourceManager.GetString("Prop_PttPriority", resourceCulture);
            }
        }

        public static string Text_No {
            get {
                return ResourceManager.GetString("Text_No", resourceCulture);
            }
        }

        public static string Text_Yes {
            get {
                return ResourceManager.GetString("Text_Yes", resourceCulture);
            }
        }

        public static string Text_Default {
            get {
                return ResourceManager.GetString("Text_Default", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_Friendly_OB {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_Friendly_OB", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_KTERM_OB {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_KTERM_OB", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_Mobile_BT_IP {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_Mobile_BT_IP", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_Novox {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_Novox", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_SpriteTw20x_UsbIp {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_SpriteTw20x_UsbIp", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_SpriteTw20x_UsbNonIp {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_SpriteTw20x_UsbNonIp", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_SpriteTW25x_OB {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_SpriteTW25x_OB", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_SwiftDT200_UsbIP_IP {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_SwiftDT200_UsbIP_IP", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_SwiftDT500_UsbNonIp {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_SwiftDT500_UsbNonIp", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_SwiftDT600_UsbIP_IP {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_SwiftDT600_UsbIP_IP", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_SwiftV1Tr001_OB {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_SwiftV1Tr001_OB", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_SwiftV1_OB {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_SwiftV1_OB", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_SwiftV2Tr001_OB_IP {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_SwiftV2Tr001_OB_IP", resourceCulture);
            }
        }

        public static string DeviceOptionboardTypes_SwiftV2_OB_IP {
            get {
                return ResourceManager.GetString("DeviceOptionboardTypes_SwiftV2_OB_IP", resourceCulture);
            }
        }

        public static string DeviceTypes_Mobile {
            get {
                return ResourceManager.GetString("DeviceTypes_Mobile", resourceCulture);
            }
        }

        public static string DeviceTypes_Mototrbo {
            get {
                return ResourceManager.GetString("DeviceTypes_Mototrbo", resourceCulture);
            }
        }

        public static string DeviceTypes_Wave {
            get {
                return ResourceManager.GetString("DeviceTypes_Wave", resourceCulture);
            }
        }

        public static string GPSType_ExtendedDevice {
            get {
                return ResourceManager.GetString("GPSType_ExtendedDevice", resourceCulture);
            }
        }

        public static string GPSType_Motorola {
            get {
                return ResourceManager.GetString("GPSType_Motorola", resourceCulture);
            }
        }

        public static string GPSType_NoGps {
            get {
                return ResourceManager.GetString("GPSType_NoGps", resourceCulture);
            }
        }

        public static string TLMType_ExtendedDevice {
            get {
                return ResourceManager.GetString("TLMType_ExtendedDevice", resourceCulture);
            }
        }

        public static string TLMType_Motorola {
            get {
                return ResourceManager.GetString("TLMType_Motorola", resourceCulture);
            }
        }

        public static string TLMType_NoTlm {
            get {
                return ResourceManager.GetString("TLMType_NoTlm", resourceCulture);
            }
        }

        public static string TMSType_Dmr {
            get {
                return ResourceManager.GetString("TMSType_Dmr", resourceCulture);
            }
        }

        public static string TMSType_Motorola {
            get {
                return ResourceManager.GetString("TMSType_Motorola", resourceCulture);
            }
        }

        public static string TMSType_NoTMS {
            get {
                return ResourceManager.GetString("TMSType_NoTMS", resourceCulture);
            }
        }

        public static string CallType_Broadcast {
            get {
                return ResourceManager.GetString("CallType_Broadcast", resourceCulture);
            }
        }

        public static string CallType_Conference {
            get {
                return ResourceManager.GetString("CallType_Conference", resourceCulture);
            }
        }

        public static string CallType_Recording {
            get {
                return ResourceManager.GetString("CallType_Recording", resourceCulture);
            }
        }

        public static string Prop_SpeedLimit {
            get {
                return ResourceManager.GetString("Prop_SpeedLimit", resourceCulture);
            }
        }

        public static string Text_NotDefined {
            get {
                return ResourceManager.GetString("Text_NotDefined", resourceCulture);
            }
        }

        public static string PolicyName_ImportObjects {
            get {
                return ResourceManager.GetString("PolicyName_ImportObjects", resourceCulture);
            }
        }

        public static string Prop_RsProfile {
            get {
                return ResourceManager.GetString("Prop_RsProfile", resourceCulture);
            }
        }

        public static string Prop_Cameras {
            get {
                return ResourceManager.GetString("Prop_Cameras", resourceCulture);
            }
        }

        public static string PolicyName_ExportObjects {
            get {
                return ResourceManager.GetString("PolicyName_ExportObjects", resourceCulture);
            }
        }

        public static string MapObjects {
            get {
                return ResourceManager.GetString("MapObjects", resourceCulture);
            }
        }

        public static string Radios {
            get {
                return ResourceManager.GetString("Radios", resourceCulture);
            }
        }

        public static string RadioUsers {
            get {
                return ResourceManager.GetString("RadioUsers", resourceCulture);
            }
        }

        public static string MapRegions {
            get {
                return ResourceManager.GetString("MapRegions", resourceCulture);
            }
        }

        public static string MapWays {
            get {
                return ResourceManager.GetString("MapWays", resourceCulture);
            }
        }

        public static string Beacons {
            get {
                return ResourceManager.GetString("Beacons", resourceCulture);
            }
        }

        public static string Error_RequiredColumnNotFound {
            get {
                return ResourceManager.GetString("Error_RequiredColumnNotFound", resourceCulture);
            }
        }

        public static string Text_ImportedSuccessfully {
            get {
                return ResourceManager.GetString("Text_ImportedSuccessfully", resourceCulture);
            }
        }

        public static string Text_UnableToImport {
            get {
                return ResourceManager.GetString("Text_UnableToImport", resourceCulture);
            }
        }

        public static string Text_UpdateObjects {
            get {
                return ResourceManager.GetString("Text_UpdateObjects", resourceCulture);
            }
        }

        public static string Error_StringEmpty {
            get {
                return ResourceManager.GetString("Error_StringEmpty", resourceCulture);
            }
        }

        public static string MobileKeyTypes_ALARM_AID {
            get {
                return ResourceManager.GetString("MobileKeyTypes_ALARM_AID", resourceCulture);
            }
        }

        public static string MobileKeyTypes_ALARM_EMG {
            get {
                return ResourceManager.GetString("MobileKeyTypes_ALARM_EMG", resourceCulture);
            }
        }

        public static string MobileKeyTypes_ALARM_FIRE {
            get {
                return ResourceManager.GetString("MobileKeyTypes_ALARM_FIRE", resourceCulture);
            }
        }

        public static string MobileKeyTypes_ALARM_POLICE {
            get {
                return ResourceManager.GetString("MobileKeyTypes_ALARM_POLICE", resourceCulture);
            }
        }

        public static string MobileKeyTypes_CALL {
            get {
                return ResourceManager.GetString("MobileKeyTypes_CALL", resourceCulture);
            }
        }

        public static string MobileKeyTypes_PHONE {
            get {
                return ResourceManager.GetString("MobileKeyTypes_PHONE", resourceCulture);
            }
        }

        public static string MobileKeyTypes_RTT {
            get {
                return ResourceManager.GetString("MobileKeyTypes_RTT", resourceCulture);
            }
        }

        public static string MobileKeyTypes_INFO {
            get {
                return ResourceManager.GetString("MobileKeyTypes_INFO", resourceCulture);
            }
        }

        public static string MobileKeyTypes_LONEWORKER {
            get {
                return ResourceManager.GetString("MobileKeyTypes_LONEWORKER", resourceCulture);
            }
        }

        public static string MobileKeyTypes_BUTTON {
            get {
                return ResourceManager.GetString("MobileKeyTypes_BUTTON", resourceCulture);
            }
        }

        public static string MobileKeyTypes_STATUS {
            get {
                return ResourceManager.GetString("MobileKeyTypes_STATUS", resourceCulture);
            }
        }

        public static string MobileKeyTypes_STATUS_ON {
            get {
                return ResourceManager.GetString("MobileKeyTypes_STATUS_ON", resourceCulture);
            }
        }

        public static string MobileKeyTypes_STATE {
            get {
                return ResourceManager.GetString("MobileKeyTypes_STATE", resourceCulture);
            }
        }

        public static string Error_StringLessThanMinLength {
            get {
                return ResourceManager.GetString("Error_StringLessThanMinLength", resourceCulture);
            }
        }

        public static string Exception_UniqueValue {
            get {
                return ResourceManager.GetString("Exception_UniqueValue", resourceCulture);
            }
        }

        public static string PolicyName_SignOutNotification {
            get {
                return ResourceManager.GetString("PolicyName_SignOutNotification", resourceCulture);
            }
        }

        public static string ActionType_Accept {
            get {
                return ResourceManager.GetString("ActionType_Accept", resourceCulture);
            }
        }

        public static string ActionType_AcceptSelect {
            get {
                return ResourceManager.GetString("ActionType_AcceptSelect", resourceCulture);
            }
        }

        public static string ActionType_Reject {
            get {
                return ResourceManager.GetString("ActionType_Reject", resourceCulture);
            }
        }

        public static string ActionType_Hide {
            get {
                return ResourceManager.GetString("ActionType_Hide", resourceCulture);
            }
        }

        public static string ActionType_Close {
            get {
                return ResourceManager.GetString("ActionType_Close", resourceCulture);
            }
        }

        public static string ActionType_Queue {
            get {
                return ResourceManager.GetString("ActionType_Queue", resourceCulture);
            }
        }

        public static string ActionTypeCaption_Accept {
            get {
                return ResourceManager.GetString("ActionTypeCaption_Accept", resourceCulture);
            }
        }

        public static string ActionTypeCaption_AcceptSelect {
            get {
                return ResourceManager.GetString("ActionTypeCaption_AcceptSelect", resourceCulture);
            }
        }

        public static string ActionTypeCaption_Reject {
            get {
                return ResourceManager.GetString("ActionTypeCaption_Reject", resourceCulture);
            }
        }

        public static string ActionTypeCaption_Hide {
            get {
                return ResourceManager.GetString("ActionTypeCaption_Hide", resourceCulture);
            }
        }

        public static string ActionTypeCaption_Close {
            get {
                return ResourceManager.GetString("ActionTypeCaption_Close", resourceCulture);
            }
        }

        public static string ActionTypeCaption_Queue {
            get {
                return ResourceManager.GetString("ActionTypeCaption_Queue", resourceCulture);
            }
        }

        public static string PhoneContacts {
            get {
                return ResourceManager.GetString("PhoneContacts", resourceCulture);
            }
        }

        public static string Text_BatteryDischarge {
            get {
                return ResourceManager.GetString("Text_BatteryDischarge", resourceCulture);
            }
        }

        public static string Prop_DisplayName {
            get {
                return ResourceManager.GetString("Prop_DisplayName", resourceCulture);
            }
        }

        public static string Prop_UserExtension {
            get {
                return ResourceManager.GetString("Prop_UserExtension", resourceCulture);
            }
        }

        public static string Info_MissedCall {
            get {
                return ResourceManager.GetString("Info_MissedCall", resourceCulture);
            }
        }

        public static string Info_RequestToCall {
            get {
                return ResourceManager.GetString("Info_RequestToCall", resourceCulture);
            }
        }

        public static string RequestToTalkActions_Initiate {
            get {
                return ResourceManager.GetString("RequestToTalkActions_Initiate", resourceCulture);
            }
        }

        public static string RequestToTalkActions_Subscribe {
            get {
                return ResourceManager.GetString("RequestToTalkActions_Subscribe", resourceCulture);
            }
        }

        public static string RequestToTalkActions_Unsubscribe {
            get {
                return ResourceManager.GetString("RequestToTalkActions_Unsubscribe", resourceCulture);
            }
        }

        public static string RequestToTalkActions_Accept {
            get {
                return ResourceManager.GetString("RequestToTalkActions_Accept", resourceCulture);
            }
        }

        public static string RequestToTalkActions_Reject {
            get {
                return ResourceManager.GetString("RequestToTalkActions_Reject", resourceCulture);
            }
        }

        public static string RequestToTalkActions_Queue {
            get {
                return ResourceManager.GetString("RequestToTalkActions_Queue", resourceCulture);
            }
        }

        public static string RequestToTalkActions_Redirect {
            get {
                return ResourceManager.GetString("RequestToTalkActions_Redirect", resourceCulture);
            }
        }

        public static string RequestToTalkActions_Process {
            get {
                return ResourceManager.GetString("RequestToTalkActions_Process", resourceCulture);
            }
        }

        public static string RequestToTalkActions_Finish {
            get {
                return ResourceManager.GetString("RequestToTalkActions_Finish", resourceCulture);
            }
        }

        public static string RequestToTalkActions_Close {
            get {
                return ResourceManager.GetString("RequestToTalkActions_Close", resourceCulture);
            }
        }

        public static string Name_Total {
            get {
                return ResourceManager.GetString("Name_Total", resourceCulture);
            }
        }

        public static string IpCameras {
            get {
                return ResourceManager.GetString("IpCameras", resourceCulture);
            }
        }

        public static string Text_IfBatteryLow {
            get {
                return ResourceManager.GetString("Text_IfBatteryLow", resourceCulture);
            }
        }

        public static string MapCircles {
            get {
                return ResourceManager.GetString("MapCircles", resourceCulture);
            }
        }

        public static string Text_UserBlocked {
            get {
                return ResourceManager.GetString("Text_UserBlocked", resourceCulture);
            }
        }

        public static string CallType_Group {
            get {
                return ResourceManager.GetString("CallType_Group", resourceCulture);
            }
        }

        public static string CallType_RemoteMonitor {
            get {
                return ResourceManager.GetString("CallType_RemoteMonitor", resourceCulture);
            }
        }

        public static string CallType_VideoMonitor {
            get {
                return ResourceManager.GetString("CallType_VideoMonitor", resourceCulture);
            }
        }

        public static string CallType_Private {
            get {
                return ResourceManager.GetString("CallType_Private", resourceCulture);
            }
        }

        public static string CallType_Video {
            get {
                return ResourceManager.GetString("CallType_Video", resourceCulture);
            }
        }

        public static string CallType_Intercom {
            get {
                return ResourceManager.GetString("CallType_Intercom", resourceCulture);
            }
        }

        public static string CallType_Phone {
            get {
                return ResourceManager.GetString("CallType_Phone", resourceCulture);
            }
        }

        public static string CallType_Emergency {
            get {
                return ResourceManager.GetString("CallType_Emergency", resourceCulture);
            }
        }

        public static string CallMode_Simples {
            get {
                return ResourceManager.GetString("CallMode_Simples", resourceCulture);
            }
        }

        public static string CallMode_HalfDuplex {
            get {
                return ResourceManager.GetString("CallMode_HalfDuplex", resourceCulture);
            }
        }

        public static string CallMode_Duplex {
            get {
                return ResourceManager.GetString("CallMode_Duplex", resourceCulture);
            }
        }

        public static string CallMode_Video {
            get {
                return ResourceManager.GetString("CallMode_Video", resourceCulture);
            }
        }

        public static string CallMode_Phone {
            get {
                return ResourceManager.GetString("CallMode_Phone", resourceCulture);
            }
        }

        public static string CallResult_Success {
            get {
                return ResourceManager.GetString("CallResult_Success", resourceCulture);
            }
        }

        public static string CallResult_Redirected {
            get {
                return ResourceManager.GetString("CallResult_Redirected", resourceCulture);
            }
        }

        public static string CallResult_Missed {
            get {
                return ResourceManager.GetString("CallResult_Missed", resourceCulture);
            }
        }

        public static string Name_Called {
            get {
                return ResourceManager.GetString("Name_Called", resourceCulture);
            }
        }

        public static string CallAction_Initialize {
            get {
                return ResourceManager.GetString("CallAction_Initialize", resourceCulture);
            }
        }

        public static string CallAction_Notify {
            get {
                return ResourceManager.GetString("CallAction_Notify", resourceCulture);
            }
        }

        public static string CallAction_Decline {
            get {
                return ResourceManager.GetString("CallAction_Decline", resourceCulture);
            }
        }

        public static string CallAction_Redirect {
            get {
                return ResourceManager.GetString("CallAction_Redirect", resourceCulture);
            }
        }

        public static string CallAction_Transmit {
            get {
                return ResourceManager.GetString("CallAction_Transmit", resourceCulture);
            }
        }

        public static string CallAction_Hold {
            get {
                return ResourceManager.GetString("CallAction_Hold", resourceCulture);
            }
        }

        public static string CallAction_Forward {
            get {
                return ResourceManager.GetString("CallAction_Forward", resourceCulture);
            }
        }

        public static string CallAction_Conference {
            get {
                return ResourceManager.GetString("CallAction_Conference", resourceCulture);
            }
        }

        public static string Text_Subject {
            get {
                return ResourceManager.GetString("Text_Subject", resourceCulture);
            }
        }

        public static string Text_Email {
            get {
                return ResourceManager.GetString("Text_Email", resourceCulture);
            }
        }

        public static string Text_Telemetry {
            get {
                return ResourceManager.GetString("Text_Telemetry", resourceCulture);
            }
        }

        public static string Text_TextMessage {
            get {
                return ResourceManager.GetString("Text_TextMessage", resourceCulture);
            }
        }

        public static string Text_Voice {
            get {
                return ResourceManager.GetString("Text_Voice", resourceCulture);
            }
        }

        public static string Text_Pause {
            get {
                return ResourceManager.GetString("Text_Pause", resourceCulture);
            }
        }

        public static string Text_Friday {
            get {
                return ResourceManager.GetString("Text_Friday", resourceCulture);
            }
        }

        public static string Text_Monday {
            get {
                return ResourceManager.GetString("Text_Monday", resourceCulture);
            }
        }

        public static string Text_Saturday {
            get {
                return ResourceManager.GetString("Text_Saturday", resourceCulture);
            }
        }

        public static string Text_Sunday {
            get {
                return ResourceManager.GetString("Text_Sunday", resourceCulture);
            }
        }

        public static string Text_Thursday {
            get {
                return ResourceManager.GetString("Text_Thursday", resourceCulture);
            }
        }

        public static string Text_Tuesday {
            get {
                return ResourceManager.GetString("Text_Tuesday", resourceCulture);
            }
        }

        public static string Text_Wednesday {
            get {
                return ResourceManager.GetString("Text_Wednesday", resourceCulture);
            }
        }

        public static string Text_CreateConference {
            get {
                return ResourceManager.GetString("Text_CreateConference", resourceCulture);
            }
        }

        public static string Text_SwiftNotification {
            get {
                return ResourceManager.GetString("Text_SwiftNotification", resourceCulture);
            }
        }

        public static string Text_Disk {
            get {
                return ResourceManager.GetString("Text_Disk", resourceCulture);
            }
        }

        public static string Text_FreeSpaceThreshold {
            get {
                return ResourceManager.GetString("Text_FreeSpaceThreshold", resourceCulture);
            }
        }

        public static string Prop_TeltonikaProfile {
            get {
                return ResourceManager.GetString("Prop_TeltonikaProfile", resourceCulture);
            }
        }

        public static string RemoteMonitorModes_Audio {
            get {
                return ResourceManager.GetString("RemoteMonitorModes_Audio", resourceCulture);
            }
        }

        public static string RemoteMonitorModes_Audio_Record {
            get {
                return ResourceManager.GetString("RemoteMonitorModes_Audio_Record", resourceCulture);
            }
        }

        public static string RemoteMonitorModes_Photo_Front {
            get {
                return ResourceManager.GetString("RemoteMonitorModes_Photo_Front", resourceCulture);
            }
        }

        public static string RemoteMonitorModes_Photo_Back {
            get {
                return ResourceManager.GetString("RemoteMonitorModes_Photo_Back", resourceCulture);
            }
        }

        public static string RemoteMonitorModes_Video_Front {
            get {
                return ResourceManager.GetString("RemoteMonitorModes_Video_Front", resourceCulture);
            }
        }

        public static string RemoteMonitorModes_Video_Back {
            get {
                return ResourceManager.GetString("RemoteMonitorModes_Video_Back", resourceCulture);
            }
        }

        public static string Event_CallInit {
            get {
                return ResourceManager.GetString("Event_CallInit", resourceCulture);
            }
        }

        public static string Event_CallStart {
            get {
                return ResourceManager.GetString("Event_CallStart", resourceCulture);
            }
        }

        public static string Event_CallEnd {
            get {
                return ResourceManager.GetString("Event_CallEnd", resourceCulture);
            }
        }

        public static string SystemBehaviorTypes_PersonalChannel {
            get {
                return ResourceManager.GetString("SystemBehaviorTypes_PersonalChannel", resourceCulture);
            }
        }

        public static string SystemBehaviorTypes_SimplexPriority {
            get {
                return ResourceManager.GetString("SystemBehaviorTypes_SimplexPriority", resourceCulture);
            }
        }

        public static string SystemBehaviorTypes_DuplexPriority {
            get {
                return ResourceManager.GetString("SystemBehaviorTypes_DuplexPriority", resourceCulture);
            }
        }

        public static string DeviceGroups {
            get {
                return ResourceManager.GetString("DeviceGroups", resourceCulture);
            }
        }

        public static string Text_SMS {
            get {
                return ResourceManager.GetString("Text_SMS", resourceCulture);
            }
        }

        public static string Text_ModbusConnectionLost {
            get {
                return ResourceManager.GetString("Text_ModbusConnectionLost", resourceCulture);
            }
        }

        public static string Text_ModbusConnectionRestored {
            get {
                return ResourceManager.GetString("Text_ModbusConnectionRestored", resourceCulture);
            }
        }

        public static string Text_SwiftConnectionLost {
            get {
                return ResourceManager.GetString("Text_SwiftConnectionLost", resourceCulture);
            }
        }

        public static string Text_SwiftConnectionRestored {
            get {
                return ResourceManager.GetString("Text_SwiftConnectionRestored", resourceCulture);
            }
        }

        public static string ServiceType_ExcernalConnection {
            get {
                return ResourceManager.GetString("ServiceType_ExcernalConnection", resourceCulture);
            }
        }

        public static string Text_MoreItemsTemplate {
            get {
                return ResourceManager.GetString("Text_MoreItemsTemplate", resourceCulture);
            }
        }

        public static string VideoQuality_Low {
            get {
                return ResourceManager.GetString("VideoQuality_Low", resourceCulture);
            }
        }

        public static string VideoQuality_Normal {
            get {
                return ResourceManager.GetString("VideoQuality_Normal", resourceCulture);
            }
        }

        public static string VideoQuality_Hight {
            get {
                return ResourceManager.GetString("VideoQuality_Hight", resourceCulture);
            }
        }

        public static string License_MobileClientsSubscriptionExpires {
            get {
                return ResourceManager.GetString("License_MobileClientsSubscriptionExpires", resourceCulture);
            }
        }

        public static string License_TrboSosSubscriptionExpires {
            get {
                return ResourceManager.GetString("License_TrboSosSubscriptionExpires", resourceCulture);
            }
        }

        public static string Warning_LicenseExpiration {
            get {
                return ResourceManager.GetString("Warning_LicenseExpiration", resourceCulture);
            }
        }

        public static string Warning_LicenseUpdateExpiration {
            get {
                return ResourceManager.GetString("Warning_LicenseUpdateExpiration", resourceCulture);
            }
        }

        public static string Text_LicenseExpiration {
            get {
                return ResourceManager.GetString("Text_LicenseExpiration", resourceCulture);
            }
        }

        public static string Warning_SupportLicenseExpired {
            get {
                return ResourceManager.GetString("Warning_SupportLicenseExpired", resourceCulture);
            }
        }

        public static string PolicyName_TmsToGps {
            get {
                return ResourceManager.GetString("PolicyName_TmsToGps", resourceCulture);
            }
        }

        public static string Name_SiteN {
            get {
                return ResourceManager.GetString("Name_SiteN", resourceCulture);
            }
        }

        public static string UserAction_AllowActivateCrossPatch {
            get {
                return ResourceManager.GetString("UserAction_AllowActivateCrossPatch", resourceCulture);
            }
        }

        public static string UserAction_AllowActivateCrossPatchDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowActivateCrossPatchDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowAddMissedAllocationData {
            get {
                return ResourceManager.GetString("UserAction_AllowAddMissedAllocationData", resourceCulture);
            }
        }

        public static string UserAction_AllowAddMissedAllocationDataDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowAddMissedAllocationDataDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowCallPreemption {
            get {
                return ResourceManager.GetString("UserAction_AllowCallPreemption", resourceCulture);
            }
        }

        public static string UserAction_AllowCallPreemptionDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowCallPreemptionDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowChangeChannel {
            get {
                return ResourceManager.GetString("UserAction_AllowChangeChannel", resourceCulture);
            }
        }

        public static string UserAction_AllowChangeChannelDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowChangeChannelDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowChangeChannelEncription {
            get {
                return ResourceManager.GetString("UserAction_AllowChangeChannelEncription", resourceCulture);
            }
        }

        public static string UserAction_AllowChangeChannelEncriptionDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowChangeChannelEncriptionDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowConfigureAudio {
            get {
                return ResourceManager.GetString("UserAction_AllowConfigureAudio", resourceCulture);
            }
        }

        public static string UserAction_AllowConfigureAudioDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowConfigureAudioDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowCustomizeInterface {
            get {
                return ResourceManager.GetString("UserAction_AllowCustomizeInterface", resourceCulture);
            }
        }

        public static string UserAction_AllowCustomizeInterfaceDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowCustomizeInterfaceDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowDeleteCustomObjects {
            get {
                return ResourceManager.GetString("UserAction_AllowDeleteCustomObjects", resourceCulture);
            }
        }

        public static string UserAction_AllowDeleteCustomObjectsDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowDeleteCustomObjectsDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowEditDevices {
            get {
                return ResourceManager.GetString("UserAction_AllowEditDevices", resourceCulture);
            }
        }

        public static string UserAction_AllowEditDevicesDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowEditDevicesDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowEditGeofencing {
            get {
                return ResourceManager.GetString("UserAction_AllowEditGeofencing", resourceCulture);
            }
        }

        public static string UserAction_AllowEditGeofencingDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowEditGeofencingDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowEditLogicalGroups {
            get {
                return ResourceManager.GetString("UserAction_AllowEditLogicalGroups", resourceCulture);
            }
        }

        public static string UserAction_AllowEditLogicalGroupsDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowEditLogicalGroupsDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowEditMapObjects {
            get {
                return ResourceManager.GetString("UserAction_AllowEditMapObjects", resourceCulture);
            }
        }

        public static string UserAction_AllowEditMapObjectsDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowEditMapObjectsDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowEditRequestToTalk {
            get {
                return ResourceManager.GetString("UserAction_AllowEditRequestToTalk", resourceCulture);
            }
        }

        public static string UserAction_AllowEditRequestToTalkDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowEditRequestToTalkDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowEditUserActivity {
            get {
                return ResourceManager.GetString("UserAction_AllowEditUserActivity", resourceCulture);
            }
        }

        public static string UserAction_AllowEditUserActivityDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowEditUserActivityDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowExportReports {
            get {
                return ResourceManager.GetString("UserAction_AllowExportReports", resourceCulture);
            }
        }

        public static string UserAction_AllowExportReportsDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowExportReportsDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowIntercom {
            get {
                return ResourceManager.GetString("UserAction_AllowIntercom", resourceCulture);
            }
        }

        public static string UserAction_AllowIntercomDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowIntercomDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowMapManagement {
            get {
                return ResourceManager.GetString("UserAction_AllowMapManagement", resourceCulture);
            }
        }

        public static string UserAction_AllowMapManagementDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowMapManagementDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowPlaybackRecords {
            get {
                return ResourceManager.GetString("UserAction_AllowPlaybackRecords", resourceCulture);
            }
        }

        public static string UserAction_AllowPlaybackRecordsDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowPlaybackRecordsDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowPlaybackRecordsAll {
            get {
                return ResourceManager.GetString("UserAction_AllowPlaybackRecordsAll", resourceCulture);
            }
        }

        public static string UserAction_AllowPlaybackRecordsAllDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowPlaybackRecordsAllDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowRadioAllocationNoPassword {
            get {
                return ResourceManager.GetString("UserAction_AllowRadioAllocationNoPassword", resourceCulture);
            }
        }

        public static string UserAction_AllowRadioAllocationNoPasswordDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowRadioAllocationNoPasswordDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowRemoteDisable {
            get {
                return ResourceManager.GetString("UserAction_AllowRemoteDisable", resourceCulture);
            }
        }

        public static string UserAction_AllowRemoteDisableDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowRemoteDisableDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowRemoteMonitor {
            get {
                return ResourceManager.GetString("UserAction_AllowRemoteMonitor", resourceCulture);
            }
        }

        public static string UserAction_AllowRemoteMonitorDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowRemoteMonitorDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowRequestLocation {
            get {
                return ResourceManager.GetString("UserAction_AllowRequestLocation", resourceCulture);
            }
        }

        public static string UserAction_AllowRequestLocationDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowRequestLocationDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowResetGpsTrigger {
            get {
                return ResourceManager.GetString("UserAction_AllowResetGpsTrigger", resourceCulture);
            }
        }

        public static string UserAction_AllowResetGpsTriggerDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowResetGpsTriggerDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowResetMasterStation {
            get {
                return ResourceManager.GetString("UserAction_AllowResetMasterStation", resourceCulture);
            }
        }

        public static string UserAction_AllowResetMasterStationDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowResetMasterStationDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowSaveAudio {
            get {
                return ResourceManager.GetString("UserAction_AllowSaveAudio", resourceCulture);
            }
        }

        public static string UserAction_AllowSaveAudioDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowSaveAudioDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowSaveAudioAll {
            get {
                return ResourceManager.GetString("UserAction_AllowSaveAudioAll", resourceCulture);
            }
        }

        public static string UserAction_AllowSaveAudioAllDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowSaveAudioAllDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowSendMessages {
            get {
                return ResourceManager.GetString("UserAction_AllowSendMessages", resourceCulture);
            }
        }

        public static string UserAction_AllowSendMessagesDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowSendMessagesDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowSendTone {
            get {
                return ResourceManager.GetString("UserAction_AllowSendTone", resourceCulture);
            }
        }

        public static string UserAction_AllowSendToneDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowSendToneDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowSetLocation {
            get {
                return ResourceManager.GetString("UserAction_AllowSetLocation", resourceCulture);
            }
        }

        public static string UserAction_AllowSetLocationDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowSetLocationDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowSIP {
            get {
                return ResourceManager.GetString("UserAction_AllowSIP", resourceCulture);
            }
        }

        public static string UserAction_AllowSIPDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowSIPDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowToViewAllCalls {
            get {
                return ResourceManager.GetString("UserAction_AllowToViewAllCalls", resourceCulture);
            }
        }

        public static string UserAction_AllowToViewAllCallsDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowToViewAllCallsDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowVoiceInterface {
            get {
                return ResourceManager.GetString("UserAction_AllowVoiceInterface", resourceCulture);
            }
        }

        public static string UserAction_AllowVoiceInterfaceDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowVoiceInterfaceDescr", resourceCulture);
            }
        }

        public static string UserAction_DisableChangePassword {
            get {
                return ResourceManager.GetString("UserAction_DisableChangePassword", resourceCulture);
            }
        }

        public static string UserAction_DisableChangePasswordDescr {
            get {
                return ResourceManager.GetString("UserAction_DisableChangePasswordDescr", resourceCulture);
            }
        }

        public static string UserAction_DisableCloseApplication {
            get {
                return ResourceManager.GetString("UserAction_DisableCloseApplication", resourceCulture);
            }
        }

        public static string UserAction_DisableCloseApplicationDescr {
            get {
                return ResourceManager.GetString("UserAction_DisableCloseApplicationDescr", resourceCulture);
            }
        }

        public static string UserAction_DisableCrossPatch {
            get {
                return ResourceManager.GetString("UserAction_DisableCrossPatch", resourceCulture);
            }
        }

        public static string UserAction_DisableCrossPatchDescr {
            get {
                return ResourceManager.GetString("UserAction_DisableCrossPatchDescr", resourceCulture);
            }
        }

        public static string UserAction_DisableCustomCrossPatch {
            get {
                return ResourceManager.GetString("UserAction_DisableCustomCrossPatch", resourceCulture);
            }
        }

        public static string UserAction_DisableCustomCrossPatchDescr {
            get {
                return ResourceManager.GetString("UserAction_DisableCustomCrossPatchDescr", resourceCulture);
            }
        }

        public static string UserAction_DisableMuteChannel {
            get {
                return ResourceManager.GetString("UserAction_DisableMuteChannel", resourceCulture);
            }
        }

        public static string UserAction_DisableMuteChannelDescr {
            get {
                return ResourceManager.GetString("UserAction_DisableMuteChannelDescr", resourceCulture);
            }
        }

        public static string UserAction_DisablePrivateCalls {
            get {
                return ResourceManager.GetString("UserAction_DisablePrivateCalls", resourceCulture);
            }
        }

        public static string UserAction_DisablePrivateCallsDescr {
            get {
                return ResourceManager.GetString("UserAction_DisablePrivateCallsDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowFullDuplexCalls {
            get {
                return ResourceManager.GetString("UserAction_AllowFullDuplexCalls", resourceCulture);
            }
        }

        public static string UserAction_AllowFullDuplexCallsDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowFullDuplexCallsDescr", resourceCulture);
            }
        }

        public static string UserAction_DisableSendMessagesDispatcher {
            get {
                return ResourceManager.GetString("UserAction_DisableSendMessagesDispatcher", resourceCulture);
            }
        }

        public static string UserAction_DisableSendMessagesDispatcherDescr {
            get {
                return ResourceManager.GetString("UserAction_DisableSendMessagesDispatcherDescr", resourceCulture);
            }
        }

        public static string UserAction_DisableVideoCalls {
            get {
                return ResourceManager.GetString("UserAction_DisableVideoCalls", resourceCulture);
            }
        }

        public static string UserAction_DisableVideoCallsDescr {
            get {
                return ResourceManager.GetString("UserAction_DisableVideoCallsDescr", resourceCulture);
            }
        }

        public static string UserAction_DisallowSendAudio {
            get {
                return ResourceManager.GetString("UserAction_DisallowSendAudio", resourceCulture);
            }
        }

        public static string UserAction_DisallowSendAudioDescr {
            get {
                return ResourceManager.GetString("UserAction_DisallowSendAudioDescr", resourceCulture);
            }
        }

        public static string UserAction_DisallowShowRoute {
            get {
                return ResourceManager.GetString("UserAction_DisallowShowRoute", resourceCulture);
            }
        }

        public static string UserAction_DisallowShowRouteDescr {
            get {
                return ResourceManager.GetString("UserAction_DisallowShowRouteDescr", resourceCulture);
            }
        }

        public static string UserAction_DisplayInFullScreenMode {
            get {
                return ResourceManager.GetString("UserAction_DisplayInFullScreenMode", resourceCulture);
            }
        }

        public static string UserAction_DisplayInFullScreenModeDescr {
            get {
                return ResourceManager.GetString("UserAction_DisplayInFullScreenModeDescr", resourceCulture);
            }
        }

        public static string UserAction_EnableReceiveAlarm {
            get {
                return ResourceManager.GetString("UserAction_EnableReceiveAlarm", resourceCulture);
            }
        }

        public static string UserAction_EnableReceiveAlarmDescr {
            get {
                return ResourceManager.GetString("UserAction_EnableReceiveAlarmDescr", resourceCulture);
            }
        }

        public static string UserAction_HideToolsMenu {
            get {
                return ResourceManager.GetString("UserAction_HideToolsMenu", resourceCulture);
            }
        }

        public static string UserAction_HideToolsMenuDescr {
            get {
                return ResourceManager.GetString("UserAction_HideToolsMenuDescr", resourceCulture);
            }
        }

        public static string UserAction_MandatoryFillNoteOnCallAlertReject {
            get {
                return ResourceManager.GetString("UserAction_MandatoryFillNoteOnCallAlertReject", resourceCulture);
            }
        }

        public static string UserAction_MandatoryFillNoteOnCallAlertRejectDescr {
            get {
                return ResourceManager.GetString("UserAction_MandatoryFillNoteOnCallAlertRejectDescr", resourceCulture);
            }
        }

        public static string UserAction_ShowGpsOnlyAlarmed {
            get {
                return ResourceManager.GetString("UserAction_ShowGpsOnlyAlarmed", resourceCulture);
            }
        }

        public static string UserAction_ShowGpsOnlyAlarmedDescr {
            get {
                return ResourceManager.GetString("UserAction_ShowGpsOnlyAlarmedDescr", resourceCulture);
            }
        }

        public static string UserAction_ShowSpeed {
            get {
                return ResourceManager.GetString("UserAction_ShowSpeed", resourceCulture);
            }
        }

        public static string UserAction_ShowSpeedDescr {
            get {
                return ResourceManager.GetString("UserAction_ShowSpeedDescr", resourceCulture);
            }
        }

        public static string UserAction_DisallowSetRadioChannel {
            get {
                return ResourceManager.GetString("UserAction_DisallowSetRadioChannel", resourceCulture);
            }
        }

        public static string UserAction_DisallowSetRadioChannelDescr {
            get {
                return ResourceManager.GetString("UserAction_DisallowSetRadioChannelDescr", resourceCulture);
            }
        }

        public static string UserActionTitle_Application {
            get {
                return ResourceManager.GetString("UserActionTitle_Application", resourceCulture);
            }
        }

        public static string UserActionTitle_LocationTracking {
            get {
                return ResourceManager.GetString("UserActionTitle_LocationTracking", resourceCulture);
            }
        }

        public static string UserActionTitle_LocationTrackingDescr {
            get {
                return ResourceManager.GetString("UserActionTitle_LocationTrackingDescr", resourceCulture);
            }
        }

        public static string UserActionTitle_RadioAllocation {
            get {
                return ResourceManager.GetString("UserActionTitle_RadioAllocation", resourceCulture);
            }
        }

        public static string UserActionTitle_RadioAllocationDescr {
            get {
                return ResourceManager.GetString("UserActionTitle_RadioAllocationDescr", resourceCulture);
            }
        }

        public static string UserActionTitle_RadioContextMenu {
            get {
                return ResourceManager.GetString("UserActionTitle_RadioContextMenu", resourceCulture);
            }
        }

        public static string UserActionTitle_TextMessages {
            get {
                return ResourceManager.GetString("UserActionTitle_TextMessages", resourceCulture);
            }
        }

        public static string UserActionTitle_TextMessagesDescr {
            get {
                return ResourceManager.GetString("UserActionTitle_TextMessagesDescr", resourceCulture);
            }
        }

        public static string UserActionTitle_VoiceDispatch {
            get {
                return ResourceManager.GetString("UserActionTitle_VoiceDispatch", resourceCulture);
            }
        }

        public static string UserActionTitle_VoiceDispatchDescr {
            get {
                return ResourceManager.GetString("UserActionTitle_VoiceDispatchDescr", resourceCulture);
            }
        }

        public static string UserAction_AllowEmptyComments {
            get {
                return ResourceManager.GetString("UserAction_AllowEmptyComments", resourceCulture);
            }
        }

        public static string UserAction_AllowEmptyCommentsDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowEmptyCommentsDescr", resourceCulture);
            }
        }

        public static string UserAction_ClearAlarms {
            get {
                return ResourceManager.GetString("UserAction_ClearAlarms", resourceCulture);
            }
        }

        public static string UserAction_ClearAlarmsDescr {
            get {
                return ResourceManager.GetString("UserAction_ClearAlarmsDescr", resourceCulture);
            }
        }

        public static string ServerNotification_RedundancyExpires {
            get {
                return ResourceManager.GetString("ServerNotification_RedundancyExpires", resourceCulture);
            }
        }

        public static string Error_LicenseRequired {
            get {
                return ResourceManager.GetString("Error_LicenseRequired", resourceCulture);
            }
        }

        public static string Exception_FeatureNotLicensed {
            get {
                return ResourceManager.GetString("Exception_FeatureNotLicensed", resourceCulture);
            }
        }

        public static string LicenseLimit_Object {
            get {
                return ResourceManager.GetString("LicenseLimit_Object", resourceCulture);
            }
        }

        public static string Info_ServerInReadOnlyMode {
            get {
                return ResourceManager.GetString("Info_ServerInReadOnlyMode", resourceCulture);
            }
        }

        public static string Info_AccessDenied {
            get {
                return ResourceManager.GetString("Info_AccessDenied", resourceCulture);
            }
        }

        public static string PolicyName_Transmitter {
            get {
                return ResourceManager.GetString("PolicyName_Transmitter", resourceCulture);
            }
        }

        public static string Error_StopDeviceActiveTasks {
            get {
                return ResourceManager.GetString("Error_StopDeviceActiveTasks", resourceCulture);
            }
        }

        public static string UserAction_AllowAddEditCustomObjects {
            get {
                return ResourceManager.GetString("UserAction_AllowAddEditCustomObjects", resourceCulture);
            }
        }

        public static string UserAction_AllowAddEditCustomObjectsDescr {
            get {
                return ResourceManager.GetString("UserAction_AllowAddEditCustomObjectsDescr", resourceCulture);
            }
        }

        public static string Text_Primary {
            get {
                return ResourceManager.GetString("Text_Primary", resourceCulture);
            }
        }

        public static string Text_Secondary {
            get {
                return ResourceManager.GetString("Text_Secondary", resourceCulture);
            }
        }

        public static string Text_Standalone {
            get {
                return ResourceManager.GetString("Text_Standalone", resourceCulture);
            }
        }

        public static string Error_ItemNotSelected {
            get {
                return ResourceManager.GetString("Error_ItemNotSelected", resourceCulture);
            }
        }

        public static string Error_InvalidAuthCode {
            get {
                return ResourceManager.GetString("Error_InvalidAuthCode", resourceCulture);
            }
        }

        public static string Permission_AllowAdministration {
            get {
                return ResourceManager.GetString("Permission_AllowAdministration", resourceCulture);
            }
        }

        public static string Permission_AdminSystemSettings {
            get {
                return ResourceManager.GetString("Permission_AdminSystemSettings", resourceCulture);
            }
        }

        public static string Permission_AdminLogon {
            get {
                return ResourceManager.GetString("Permission_AdminLogon", resourceCulture);
            }
        }

        public static string Permission_AdminEventManager {
            get {
                return ResourceManager.GetString("Permission_AdminEventManager", resourceCulture);
            }
        }

        public static string Permission_AdminCustomFields {
            get {
                return ResourceManager.GetString("Permission_AdminCustomFields", resourceCulture);
            }
        }

        public static string Permission_AdminDatabase {
            get {
                return ResourceManager.GetString("Permission_AdminDatabase", resourceCulture);
            }
        }

        public static string Permission_AdminModbus {
            get {
                return ResourceManager.GetString("Permission_AdminModbus", resourceCulture);
            }
        }

        public static string Permission_AdminTelephony {
            get {
                return ResourceManager.GetString("Permission_AdminTelephony", resourceCulture);
            }
        }

        public static string Permission_AdminPriority {
            get {
                return ResourceManager.GetString("Permission_AdminPriority", resourceCulture);
            }
        }

        public static string Permission_AdminPublicAnnouncement {
            get {
                return ResourceManager.GetString("Permission_AdminPublicAnnouncement", resourceCulture);
            }
        }

        public static string Permission_AdminRtt {
            get {
                return ResourceManager.GetString("Permission_AdminRtt", resourceCulture);
            }
        }

        public static string Permission_AdminSchedulers {
            get {
                return ResourceManager.GetString("Permission_AdminSchedulers", resourceCulture);
            }
        }

        public static string Permission_AdminCrossPatch {
            get {
                return ResourceManager.GetString("Permission_AdminCrossPatch", resourceCulture);
            }
        }

        public static string Permission_AdminSystems {
            get {
                return ResourceManager.GetString("Permission_AdminSystems", resourceCulture);
            }
        }

        public static string Permission_AdminPolicies {
            get {
                return ResourceManager.GetString("Permission_AdminPolicies", resourceCulture);
            }
        }

        public static string Permission_AdminTools {
            get {
                return ResourceManager.GetString("Permission_AdminTools", resourceCulture);
            }
        }

        public static string Permission_AdminVirtualModbus {
            get {
                return ResourceManager.GetString("Permission_AdminVirtualModbus", resourceCulture);
            }
        }

        public static string Permission_AdminCameras {
            get {
                return ResourceManager.GetString("Permission_AdminCameras", resourceCulture);
            }
        }

        public static string Permission_AdminProfiles {
            get {
                return ResourceManager.GetString("Permission_AdminProfiles", resourceCulture);
            }
        }

        public static string Permission_AdminProfileLocation {
            get {
                return ResourceManager.GetString("Permission_AdminProfileLocation", resourceCulture);
            }
        }

        public static string Permission_AdminProfileMobile {
            get {
                return ResourceManager.GetString("Permission_AdminProfileMobile", resourceCulture);
            }
        }

        public static string Permission_AdminProfileStatus {
            get {
                return ResourceManager.GetString("Permission_AdminProfileStatus", resourceCulture);
            }
        }

        public static string Permission_AdminProfileTeltonika {
            get {
                return ResourceManager.GetString("Permission_AdminProfileTeltonika", resourceCulture);
            }
        }

        public static string Permission_AdminProfileTelemetry {
            get {
                return ResourceManager.GetString("Permission_AdminProfileTelemetry", resourceCulture);
            }
        }

        public static string Permission_AdminProfileText {
            get {
                return ResourceManager.GetString("Permission_AdminProfileText", resourceCulture);
            }
        }

        public static string Permission_AdminGroupManagement {
            get {
                return ResourceManager.GetString("Permission_AdminGroupManagement", resourceCulture);
            }
        }

        public static string Permission_AdminSmsGroups {
            get {
                return ResourceManager.GetString("Permission_AdminSmsGroups", resourceCulture);
            }
        }

        public static string Permission_AdminDeviceLists {
            get {
                return ResourceManager.GetString("Permission_AdminDeviceLists", resourceCulture);
            }
        }

        public static string Permission_AdminUserGroups {
            get {
                return ResourceManager.GetString("Permission_AdminUserGroups", resourceCulture);
            }
        }

        public static string Permission_AdminEmailGroups {
            get {
                return ResourceManager.GetString("Permission_AdminEmailGroups", resourceCulture);
            }
        }

        public static string Permission_AdminRadioGroups {
            get {
                return ResourceManager.GetString("Permission_AdminRadioGroups", resourceCulture);
            }
        }

        public static string Permission_AdminLogicGroup {
            get {
                return ResourceManager.GetString("Permission_AdminLogicGroup", resourceCulture);
            }
        }

        public static string Permission_AdminUnitManagement {
            get {
                return ResourceManager.GetString("Permission_AdminUnitManagement", resourceCulture);
            }
        }

        public static string Permission_AdminDispatchers {
            get {
                return ResourceManager.GetString("Permission_AdminDispatchers", resourceCulture);
            }
        }

        public static string Permission_AdminRoles {
            get {
                return ResourceManager.GetString("Permission_AdminRoles", resourceCulture);
            }
        }

        public static string Permission_AdminRadios {
            get {
                return ResourceManager.GetString("Permission_AdminRadios", resourceCulture);
            }
        }

        public static string Permission_AdminMobiles {
            get {
                return ResourceManager.GetString("Permission_AdminMobiles", resourceCulture);
            }
        }

        public static string Permission_AdminRadioUsers {
            get {
                return ResourceManager.GetString("Permission_AdminRadioUsers", resourceCulture);
            }
        }

        public static string Permission_AllowApplication {
            get {
                return ResourceManager.GetString("Permission_AllowApplication", resourceCulture);
            }
        }

        public static string Permission_AllowDispatch {
            get {
                return ResourceManager.GetString("Permission_AllowDispatch", resourceCulture);
            }
        }

        public static string Permission_AllowDispatchGeneral {
            get {
                return ResourceManager.GetString("Permission_AllowDispatchGeneral", resourceCulture);
            }
        }

        public static string Permission_AllowVoice {
            get {
                return ResourceManager.GetString("Permission_AllowVoice", resourceCulture);
            }
        }

        public static string Permission_AllowVoiceDescr {
            get {
                return ResourceManager.GetString("Permission_AllowVoiceDescr", resourceCulture);
            }
        }

        public static string Permission_AllowJobTickets {
            get {
                return ResourceManager.GetString("Permission_AllowJobTickets", resourceCulture);
            }
        }

        public static string Permission_AllowJobTicketsDescr {
            get {
                return ResourceManager.GetString("Permission_AllowJobTicketsDescr", resourceCulture);
            }
        }

        public static string Permission_AllowRoutes {
            get {
                return ResourceManager.GetString("Permission_AllowRoutes", resourceCulture);
            }
        }

        public static string Permission_AllowRoutesDescr {
            get {
                return ResourceManager.GetString("Permission_AllowRoutesDescr", resourceCulture);
            }
        }

        public static string Permission_AllowTextMessages {
            get {
                return ResourceManager.GetString("Permission_AllowTextMessages", resourceCulture);
            }
        }

        public static string Permission_AllowTextMessagesDescr {
            get {
                return ResourceManager.GetString("Permission_AllowTextMessagesDescr", resourceCulture);
            }
        }

        public static string Permission_AllowSendMessages {
            get {
                return ResourceManager.GetString("Permission_AllowSendMessages", resourceCulture);
            }
        }

        public static string Permission_AllowSendMessagesDescr {
            get {
                return ResourceManager.GetString("Permission_AllowSendMessagesDescr", resourceCulture);
            }
        }

        public static string Permission_AllowRecording {
            get {
                return ResourceManager.GetString("Permission_AllowRecording", resourceCulture);
            }
        }

        public static string Permission_AllowRecordingDescr {
            get {
                return ResourceManager.GetString("Permission_AllowRecordingDescr", resourceCulture);
            }
        }

        public static string Permission_AllowReports {
            get {
                return ResourceManager.GetString("Permission_AllowReports", resourceCulture);
            }
        }

        public static string Permission_AllowReportsDescr {
            get {
                return ResourceManager.GetString("Permission_AllowReportsDescr", resourceCulture);
            }
        }

        public static string Permission_AllowEvents {
            get {
                return ResourceManager.GetString("Permission_AllowEvents", resourceCulture);
            }
        }

        public static string Permission_AllowEventsDescr {
            get {
                return ResourceManager.GetString("Permission_AllowEventsDescr", resourceCulture);
            }
        }

        public static string Permission_AllowTelemetry {
            get {
                return ResourceManager.GetString("Permission_AllowTelemetry", resourceCulture);
            }
        }

        public static string Permission_AllowTelemetryDescr {
            get {
                return ResourceManager.GetString("Permission_AllowTelemetryDescr", resourceCulture);
            }
        }

        public static string Permission_AllowRadioAllocation {
            get {
                return ResourceManager.GetString("Permission_AllowRadioAllocation", resourceCulture);
            }
        }

        public static string Permission_AllowRadioAllocationDescr {
            get {
                return ResourceManager.GetString("Permission_AllowRadioAllocationDescr", resourceCulture);
            }
        }

        public static string Permission_AllowEditName {
            get {
                return ResourceManager.GetString("Permission_AllowEditName", resourceCulture);
            }
        }

        public static string Permission_AllowEditNameDescr {
            get {
                return ResourceManager.GetString("Permission_AllowEditNameDescr", resourceCulture);
            }
        }

        public static string Text_SwiftCommand {
            get {
                return ResourceManager.GetString("Text_SwiftCommand", resourceCulture);
            }
        }

        public static string PermissionGroup_Alarm {
            get {
                return ResourceManager.GetString("PermissionGroup_Alarm", resourceCulture);
            }
        }

        public static string PermissionGroup_VoiceDispatch {
            get {
                return ResourceManager.GetString("PermissionGroup_VoiceDispatch", resourceCulture);
            }
        }

        public static string PermissionGroup_SystemBridging {
            get {
                return ResourceManager.GetString("PermissionGroup_SystemBridging", resourceCulture);
            }
        }

        public static string PermissionGroup_VoiceControl {
            get {
                return ResourceManager.GetString("PermissionGroup_VoiceControl", resourceCulture);
            }
        }

        public static string PermissionGroup_LocationTracking {
            get {
                return ResourceManager.GetString("PermissionGroup_LocationTracking", resourceCulture);
            }
        }

        public static string PermissionGroup_JobTickets {
            get {
                return ResourceManager.GetString("PermissionGroup_JobTickets", resourceCulture);
            }
        }

        public static string PermissionGroup_Routes {
            get {
                return ResourceManager.GetString("PermissionGroup_Routes", resourceCulture);
            }
        }

        public static string PermissionGroup_TextMessages {
            get {
                return ResourceManager.GetString("PermissionGroup_TextMessages", resourceCulture);
            }
        }

        public static string PermissionGroup_VoiceRecording {
            get {
                return ResourceManager.GetString("PermissionGroup_VoiceRecording", resourceCulture);
            }
        }

        public static string PermissionGroup_Reports {
            get {
                return ResourceManager.GetString("PermissionGroup_Reports", resourceCulture);
            }
        }

        public static string PermissionGroup_EventViewer {
            get {
                return ResourceManager.GetString("PermissionGroup_EventViewer", resourceCulture);
            }
        }

        public static string PermissionGroup_Telemetry {
            get {
                return ResourceManager.GetString("PermissionGroup_Telemetry", resourceCulture);
            }
        }

        public static string PermissionGroup_RadioAllocation {
            get {
                return ResourceManager.GetString("PermissionGroup_RadioAllocation", resourceCulture);
            }
        }

        public static string PermissionGroup_RadioManagement {
            get {
                return ResourceManager.GetString("PermissionGroup_RadioManagement", resourceCulture);
            }
        }

        public static string PermissionGroup_UserActivity {
            get {
                return ResourceManager.GetString("PermissionGroup_UserActivity", resourceCulture);
            }
        }

        public static string PermissionGroup_LogicalGroups {
            get {
                return ResourceManager.GetString("PermissionGroup_LogicalGroups", resourceCulture);
            }
        }

        public static string PermissionGroup_OtherModules {
            get {
                return ResourceManager.GetString("PermissionGroup_OtherModules", resourceCulture);
            }
        }

        public static string PermissionGroup_ObjectManagement {
            get {
                return ResourceManager.GetString("PermissionGroup_ObjectManagement", resourceCulture);
            }
        }

        public static string PermissionGroup_Application {
            get {
                return ResourceManager.GetString("PermissionGroup_Application", resourceCulture);
            }
        }

        public static string Permission_AdminSpeechToText {
            get {
                return ResourceManager.GetString("Permission_AdminSpeechToText", resourceCulture);
            }
        }

        public static string Permission_AdminMCP {
            get {
                return ResourceManager.GetString("Permission_AdminMCP", resourceCulture);
            }
        }

        public static string Permission_AdminAccessControl {
            get {
                return ResourceManager.GetString("Permission_AdminAccessControl", resourceCulture);
            }
        }

        public static string Text_Any {
            get {
                return ResourceManager.GetString("Text_Any", resourceCulture);
            }
        }

        internal static List<global::System.Globalization.CultureInfo> GetInstalledCultures()
        {
            return GALVETIX.Localization.LocalizationStorage.GetInstalledCultures(Resources.localizationFileTemplate);
        }
        internal static List<global::System.Globalization.CultureInfo> GetInstalledCultures(string folderPath)
        {
            return GALVETIX.Localization.LocalizationStorage.GetInstalledCultures(System.IO.Path.Combine(folderPath, Resources.localizationFileTemplate));
        }
    }
    public partial class Resources
    {
        private static Resources.LocalizationReader localizationReader = new Resources.LocalizationReader();

        private static global::System.Globalization.CultureInfo resourceCulture = new global::System.Globalization.CultureInfo("en");

        private class RM : global::System.Resources.ResourceManager
        {
            public RM(Resources.LocalizationReader reader)
                : base("CylaVan.Objects.Properties.Resources", typeof(Resources).Assembly)
            {
                Reader = reader;
            }

            public Resources.LocalizationReader Reader { get; private set; }

            public override object GetObject(string name, System.Globalization.CultureInfo culture)
            {
                if (Reader == null)
                {
                    return base.GetObject(name, culture);
                }
                string result = Reader.GetLocalizationString("CylaVan.Objects.Properties.Resources." + name);
                if (result == null)
                {
                    result = base.GetString(name, culture);
                }

                return result;
            }

            public override string GetString(string name, System.Globalization.CultureInfo culture)
            {
                if (Reader == null)
                {
                    return base.GetString(name, culture);
                }
                string result = Reader.GetLocalizationString("CylaVan.Objects.Properties.Resources." + name);

                if (result == null)
                {
                    result = base.GetString(name, culture);
                }

                if (result == null)
                {
                    return "??? ?? ????";
                }

                return result;
            }
        }

        internal class LocalizationReader
        {
            internal LocalizationReader()
            {
                GALVETIX.Localization.LocalizationStorage.SetLocalization(@"Settings\lang.en.lxml");
            }
            internal void ChangeLocalizationSourceFile(string localizationFileName)
            {
                GALVETIX.Localization.LocalizationStorage.SetLocalization(localizationFileName);
            }
            internal string GetLocalizationString(string resourceName)
            {
                return GALVETIX.Localization.LocalizationStorage.GetLocalizedString(resourceName);
            }
        }

        public delegate void LocalizationCultureChangedDelegate(global::System.Globalization.CultureInfo Culture);
    }
}
