using System.Linq;
using GALVETIX.Localization;

namespace BelneLin
{
    namespace Properties
    {
        /// <summary>
        ///    A strongly-typed resource class, for looking up localized strings, etc.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LocalizationTool2.LocalizationCore", "1.0.0.0")]
        public class Resources
        {
            public delegate void LocalizationCultureChangedDelegate(System.Globalization.CultureInfo Culture); public static event LocalizationCultureChangedDelegate LocalizationCultureChangedEvent;
            internal const string localizationFileTemplate
                = @"Settings\lang.{0}.lxml";

            private static global::System.Resources.ResourceManager resourceMan;

            internal Resources()
            {
            }

            class RM : global::System.Resources.ResourceManager
            {
                public RM(LocalizationReader reader) : base("BelneLin.Properties.Resources", typeof(Resources).Assembly)
                {
                    Reader = reader;
                }

                public LocalizationReader Reader
                {
                    get;
                    private set;
                }

                public override object GetObject(string name, System.Globalization.CultureInfo culture)
                {
                    if (Reader == null) return base.GetObject(name, culture);

                    string localizedValue = Reader
                        .GetLocalizationString(@"BelneLin.Properties.Resources." + name);

                    if (localizedValue == null)
                        localizedValue = base.GetString(name, culture);

                    return localizedValue;
                }
                public override string GetString(string name, System.Globalization.CultureInfo culture)
                {
                    if (Reader == null) return base.GetString(name, culture);

                    string localizedValue = Reader
                        .GetLocalizationString(@"BelneLin.Properties.Resources." + name);

                    if (localizedValue == null)
                        localizedValue = base.GetString(name, culture);

                    if (localizedValue == null)
                        localizedValue = "??? ?? ????";

                    return localizedValue;
                }
            }

            internal class LocalizationReader
            {
                internal LocalizationReader()
                {
                    global::GALVETIX.Localization.LocalizationStorage.SetLocalization(@"Settings\lang.en.lxml");
                }

                internal void ChangeLocalizationSourceFile(string localizationFileName)
                {
                    global::GALVETIX.Localization.LocalizationStorage
                        .SetLocalization(localizationFileName);
                }

                internal string GetLocalizationString(string resourceName)
                {
                    return global::GALVETIX.Localization.LocalizationStorage
                        .GetLocalizedString(resourceName);
                }
            }

            static LocalizationReader localizationReader = new LocalizationReader();
            static System.Globalization.CultureInfo resourceCulture = new System.Globalization.CultureInfo("en");

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Resources.ResourceManager ResourceManager
            {
                get
                {
                    if (object.ReferenceEquals(resourceMan, null))
                    {
                        global::System.Resources.ResourceManager temp = new RM(localizationReader);
                        resourceMan = temp;
                    }

                    return resourceMan;
                }

            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Globalization.CultureInfo Culture
            {
                get
                {
                    return resourceCulture;
                }
                set
                {
                    if (ReferenceEquals(resourceCulture, value)) return;

                    resourceCulture = value;
                    if (resourceCulture is null)
                        resourceCulture = System.Globalization.CultureInfo.InvariantCulture;
                    value = resourceCulture;

                    localizationReader.ChangeLocalizationSourceFile(
                        string.Format(localizationFileTemplate, resourceCulture.TwoLetterISOLanguageName));

                    System.Threading.Thread.CurrentThread.CurrentCulture = value;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = value;

                    foreach (var form in System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>())
                    {
                        WinFormsResourceManager manager = new WinFormsResourceManager(form.GetType());
                        manager.ApplyResources(form, @"$this", value);
                        foreach (System.Windows.Forms.Control control in form.AllControls())
                            if (!(control is System.Windows.Forms.UserControl))
                                manager.ApplyResources(control, control.Name, value);

                        foreach (System.Windows.Forms.UserControl userControl
                            in form.AllUserControls())
                        {
                            WinFormsResourceManager uManager = new WinFormsResourceManager(userControl.GetType());
                            foreach (System.Windows.Forms.Control control in userControl.AllControls())
                            {
                                if (!(control is System.Windows.Forms.UserControl))
                                {
                                    switch(control)
                                    {
                                        case System.Windows.Forms.ToolStrip toolStrip:
                                            foreach (var item
                                                in toolStrip.AllItems().ToList())
                                                uManager.ApplyResources(item, item.Name, value);
                                            break;
                                    }

                                    uManager.ApplyResources(control, control.Name, value);
                                }
                            }
                        }
                    }

                    if(LocalizationCultureChangedEvent != null)
                        LocalizationCultureChangedEvent(value);
                }
            }

            public static string Error_DatabaseNotConfigured
            {
                get
                {
                    return ResourceManager.GetString(@"Error_DatabaseNotConfigured", resourceCulture);
                }
            }
            public static string Info_DbTestInvalidDb
            {
                get
                {
                    return ResourceManager.GetString(@"Info_DbTestInvalidDb", resourceCulture);
                }
            }
            public static string Info_DbTestInvalidVersion
            {
                get
                {
                    return ResourceManager.GetString(@"Info_DbTestInvalidVersion", resourceCulture);
                }
            }
            public static string Info_CannotUpgradeDb
            {
                get
                {
                    return ResourceManager.GetString(@"Info_CannotUpgradeDb", resourceCulture);
                }
            }
            public static string Info_CannotCreateDb
            {
                get
                {
                    return ResourceManager.GetString(@"Info_CannotCreateDb", resourceCulture);
                }
            }
            public static string Exception_MethodNotImplemented
            {
                get
                {
                    return ResourceManager.GetString(@"Exception_MethodNotImplemented", resourceCulture);
                }
            }
            public static string PolicyName_LoneWorker
            {
                get
                {
                    return ResourceManager.GetString(@"PolicyName_LoneWorker", resourceCulture);
                }
            }
            public static string PolicyName_Geofencing
            {
                get
                {
                    return ResourceManager.GetString(@"PolicyName_Geofencing", resourceCulture);
                }
            }
            public static string PolicyName_Notifications
            {
                get
                {
                    return ResourceManager.GetString(@"PolicyName_Notifications", resourceCulture);
                }
            }
            public static string Error_InvalidPhone
            {
                get
                {
                    return ResourceManager.GetString(@"Error_InvalidPhone", resourceCulture);
                }
            }
            public static string Error_SMS_AccessDenied
            {
                get
                {
                    return ResourceManager.GetString(@"Error_SMS_AccessDenied", resourceCulture);
                }
            }
            public static string Error_SMS_CheckConnection
            {
                get
                {
                    return ResourceManager.GetString(@"Error_SMS_CheckConnection", resourceCulture);
                }
            }
            public static string Error_SMS
            {
                get
                {
                    return ResourceManager.GetString(@"Error_SMS", resourceCulture);
                }
            }
            public static string PolicyName_UserActivity
            {
                get
                {
                    return ResourceManager.GetString(@"PolicyName_UserActivity", resourceCulture);
                }
            }
            public static string PolicyUserActivity_OffDuty
            {
                get
                {
                    return ResourceManager.GetString(@"PolicyUserActivity_OffDuty", resourceCulture);
                }
            }
            public static string PolicyUserActivity_OnDuty
            {
                get
                {
                    return ResourceManager.GetString(@"PolicyUserActivity_OnDuty", resourceCulture);
                }
            }
            public static string Info_DemoVersion
            {
                get
                {
                    return ResourceManager.GetString(@"Info_DemoVersion", resourceCulture);
                }
            }
            public static string GSMGateway_Nokia
            {
                get
                {
                    return ResourceManager.GetString(@"GSMGateway_Nokia", resourceCulture);
                }
            }
            public static string GSMGateway_Vianett
            {
                get
                {
                    return ResourceManager.GetString(@"GSMGateway_Vianett", resourceCulture);
                }
            }
            public static string Error_SMS_CheckCellPhone
            {
                get
                {
                    return ResourceManager.GetString(@"Error_SMS_CheckCellPhone", resourceCulture);
                }
            }
            public static string Error_EmailParser_InvalidSubject
            {
                get
                {
                    return ResourceManager.GetString(@"Error_EmailParser_InvalidSubject", resourceCulture);
                }
            }
            public static string Telemerty_VK1
            {
                get
                {
                    return ResourceManager.GetString(@"Telemerty_VK1", resourceCulture);
                }
            }
            public static string Telemerty_VK2
            {
                get
                {
                    return ResourceManager.GetString(@"Telemerty_VK2", resourceCulture);
                }
            }
            public static string Telemerty_VK3
            {
                get
                {
                    return ResourceManager.GetString(@"Telemerty_VK3", resourceCulture);
                }
            }
            public static string Telemerty_VK4
            {
                get
                {
                    return ResourceManager.GetString(@"Telemerty_VK4", resourceCulture);
                }
            }
            public static string Telemerty_VK5
            {
                get
                {
                    return ResourceManager.GetString(@"Telemerty_VK5", resourceCulture);
                }
            }
            public static string Channel_Name
            {
                get
                {
                    return ResourceManager.GetString(@"Channel_Name", resourceCulture);
                }
            }
            public static string Channel_Unknown
            {
                get
                {
                    return ResourceManager.GetString(@"Channel_Unknown", resourceCulture);
                }
            }
            public static string Zone_Name
            {
                get
                {
                    return ResourceManager.GetString(@"Zone_Name", resourceCulture);
                }
            }
            public static string Zone_Unknown
            {
                get
                {
                    return ResourceManager.GetString(@"Zone_Unknown", resourceCulture);
                }
            }
            public static string PolicyName_ExportData
            {
                get
                {
                    return ResourceManager.GetString(@"PolicyName_ExportData", resourceCulture);
                }
            }
            public static string Info_TableNotFound
            {
                get
                {
                    return ResourceManager.GetString(@"Info_TableNotFound", resourceCulture);
                }
            }
            public static string Info_InvalidTableName
            {
                get
                {
                    return ResourceManager.GetString(@"Info_InvalidTableName", resourceCulture);
                }
            }
            public static string Default_ScheduledTaskName
            {
                get
                {
                    return ResourceManager.GetString(@"Default_ScheduledTaskName", resourceCulture);
                }
            }
            public static string Error_EmailMessageEmpty
            {
                get
                {
                    return ResourceManager.GetString(@"Error_EmailMessageEmpty", resourceCulture);
                }
            }
            public static string Default_CrossPatchName
            {
                get
                {
                    return ResourceManager.GetString(@"Default_CrossPatchName", resourceCulture);
                }
            }
            public static string UnitTypes_American
            {
                get
                {
                    return ResourceManager.GetString(@"UnitTypes_American", resourceCulture);
                }
            }
            public static string UnitTypes_Metric
            {
                get
                {
                    return ResourceManager.GetString(@"UnitTypes_Metric", resourceCulture);
                }
            }
            public static string LocationFormatTypes_DecimalDegrees
            {
                get
                {
                    return ResourceManager.GetString(@"LocationFormatTypes_DecimalDegrees", resourceCulture);
                }
            }
            public static string LocationFormatTypes_DegreesMinutesSeconds
            {
                get
                {
                    return ResourceManager.GetString(@"LocationFormatTypes_DegreesMinutesSeconds", resourceCulture);
                }
            }
            public static string Unit_DistanceMeters
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_DistanceMeters", resourceCulture);
                }
            }
            public static string Unit_DistanceMiles
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_DistanceMiles", resourceCulture);
                }
            }
            public static string Unit_Hours
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_Hours", resourceCulture);
                }
            }
            public static string Unit_Minutes
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_Minutes", resourceCulture);
                }
            }
            public static string Unit_Seconds
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_Seconds", resourceCulture);
                }
            }
            public static string Unit_SpeedMeters
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_SpeedMeters", resourceCulture);
                }
            }
            public static string Unit_SpeedMiles
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_SpeedMiles", resourceCulture);
                }
            }
            public static string PolicyName_IdleTime
            {
                get
                {
                    return ResourceManager.GetString(@"PolicyName_IdleTime", resourceCulture);
                }
            }
            public static string Exception_ArgumentMusBe
            {
                get
                {
                    return ResourceManager.GetString(@"Exception_ArgumentMusBe", resourceCulture);
                }
            }
            public static string Info_VoIP_CannotOpenPort
            {
                get
                {
                    return ResourceManager.GetString(@"Info_VoIP_CannotOpenPort", resourceCulture);
                }
            }
            public static string Info_TrialPeriod
            {
                get
                {
                    return ResourceManager.GetString(@"Info_TrialPeriod", resourceCulture);
                }
            }
            public static string PolicyName_VoiceMessage
            {
                get
                {
                    return ResourceManager.GetString(@"PolicyName_VoiceMessage", resourceCulture);
                }
            }
            public static string Info_SysUserNotFound
            {
                get
                {
                    return ResourceManager.GetString(@"Info_SysUserNotFound", resourceCulture);
                }
            }
            public static string Info_SysGroupNotFound
            {
                get
                {
                    return ResourceManager.GetString(@"Info_SysGroupNotFound", resourceCulture);
                }
            }
            public static string DB_LogClean_positiveResult
            {
                get
                {
                    return ResourceManager.GetString(@"DB_LogClean_positiveResult", resourceCulture);
                }
            }
            public static string DB_LogClean_NoNeedToShrink
            {
                get
                {
                    return ResourceManager.GetString(@"DB_LogClean_NoNeedToShrink", resourceCulture);
                }
            }
            public static string DB_LogClean_cantFindLog
            {
                get
                {
                    return ResourceManager.GetString(@"DB_LogClean_cantFindLog", resourceCulture);
                }
            }
            public static string DB_LogClean_cantShrinkLog
            {
                get
                {
                    return ResourceManager.GetString(@"DB_LogClean_cantShrinkLog", resourceCulture);
                }
            }
            public static string DB_LogClean_fullShrinked
            {
                get
                {
                    return ResourceManager.GetString(@"DB_LogClean_fullShrinked", resourceCulture);
                }
            }
            public static string DB_LogClean_shrinkLogFailure
            {
                get
                {
                    return ResourceManager.GetString(@"DB_LogClean_shrinkLogFailure", resourceCulture);
                }
            }
            public static string Unknown
            {
                get
                {
                    return ResourceManager.GetString(@"Unknown", resourceCulture);
                }
            }
            public static string Unit_meter
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_meter", resourceCulture);
                }
            }
            public static string Unit_Foot
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_Foot", resourceCulture);
                }
            }
            public static string Exception_ObjectNotFound
            {
                get
                {
                    return ResourceManager.GetString(@"Exception_ObjectNotFound", resourceCulture);
                }
            }
            public static string Info_DiagnosticMode
            {
                get
                {
                    return ResourceManager.GetString(@"Info_DiagnosticMode", resourceCulture);
                }
            }
            public static string Info_LabelLength
            {
                get
                {
                    return ResourceManager.GetString(@"Info_LabelLength", resourceCulture);
                }
            }
            public static string Info_PrinterIsAvailable
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PrinterIsAvailable", resourceCulture);
                }
            }
            public static string Info_PrinterMode
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PrinterMode", resourceCulture);
                }
            }
            public static string Agent_cooler1
            {
                get
                {
                    return ResourceManager.GetString(@"Agent_cooler1", resourceCulture);
                }
            }
            public static string Agent_cooler2
            {
                get
                {
                    return ResourceManager.GetString(@"Agent_cooler2", resourceCulture);
                }
            }
            public static string Agent_InputPins
            {
                get
                {
                    return ResourceManager.GetString(@"Agent_InputPins", resourceCulture);
                }
            }
            public static string Agent_OutputPins
            {
                get
                {
                    return ResourceManager.GetString(@"Agent_OutputPins", resourceCulture);
                }
            }
            public static string Agent_temperature
            {
                get
                {
                    return ResourceManager.GetString(@"Agent_temperature", resourceCulture);
                }
            }
            public static string Unit_rpm
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_rpm", resourceCulture);
                }
            }
            public static string Latitude
            {
                get
                {
                    return ResourceManager.GetString(@"Latitude", resourceCulture);
                }
            }
            public static string Longitude
            {
                get
                {
                    return ResourceManager.GetString(@"Longitude", resourceCulture);
                }
            }
            public static string Altitude
            {
                get
                {
                    return ResourceManager.GetString(@"Altitude", resourceCulture);
                }
            }
            public static string Direction
            {
                get
                {
                    return ResourceManager.GetString(@"Direction", resourceCulture);
                }
            }
            public static string Radius
            {
                get
                {
                    return ResourceManager.GetString(@"Radius", resourceCulture);
                }
            }
            public static string Speed
            {
                get
                {
                    return ResourceManager.GetString(@"Speed", resourceCulture);
                }
            }
            public static string GpsDate
            {
                get
                {
                    return ResourceManager.GetString(@"GpsDate", resourceCulture);
                }
            }
            public static string Date
            {
                get
                {
                    return ResourceManager.GetString(@"Date", resourceCulture);
                }
            }
            public static string Info_Provider
            {
                get
                {
                    return ResourceManager.GetString(@"Info_Provider", resourceCulture);
                }
            }
            public static string Info_Version
            {
                get
                {
                    return ResourceManager.GetString(@"Info_Version", resourceCulture);
                }
            }
            public static string Info_RemoteAgents
            {
                get
                {
                    return ResourceManager.GetString(@"Info_RemoteAgents", resourceCulture);
                }
            }
            public static string Info_AgentAvailable
            {
                get
                {
                    return ResourceManager.GetString(@"Info_AgentAvailable", resourceCulture);
                }
            }
            public static string Name_Serial
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Serial", resourceCulture);
                }
            }
            public static string Name_Version
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Version", resourceCulture);
                }
            }
            public static string State_Stopped
            {
                get
                {
                    return ResourceManager.GetString(@"State_Stopped", resourceCulture);
                }
            }
            public static string Info_SericeAvailable
            {
                get
                {
                    return ResourceManager.GetString(@"Info_SericeAvailable", resourceCulture);
                }
            }
            public static string Info_ClientDisconnected
            {
                get
                {
                    return ResourceManager.GetString(@"Info_ClientDisconnected", resourceCulture);
                }
            }
            public static string Enum_RCMCallSources_NaiApplication
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_RCMCallSources_NaiApplication", resourceCulture);
                }
            }
            public static string Enum_RCMCallSources_PhonePatch
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_RCMCallSources_PhonePatch", resourceCulture);
                }
            }
            public static string Enum_RCMCallSources_Radio
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_RCMCallSources_Radio", resourceCulture);
                }
            }
            public static string Enum_RCMCallSources_RemoteSite
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_RCMCallSources_RemoteSite", resourceCulture);
                }
            }
            public static string Enum_RCMCallSources_Unknown
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_RCMCallSources_Unknown", resourceCulture);
                }
            }
            public static string ServiceType_Data
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Data", resourceCulture);
                }
            }
            public static string Info_MessageQueuedButNotSend
            {
                get
                {
                    return ResourceManager.GetString(@"Info_MessageQueuedButNotSend", resourceCulture);
                }
            }
            public static string GSMGateway_SmsBroadcast
            {
                get
                {
                    return ResourceManager.GetString(@"GSMGateway_SmsBroadcast", resourceCulture);
                }
            }
            public static string Info_OperationCanceledByUser
            {
                get
                {
                    return ResourceManager.GetString(@"Info_OperationCanceledByUser", resourceCulture);
                }
            }
            public static string Info_ReserveMode
            {
                get
                {
                    return ResourceManager.GetString(@"Info_ReserveMode", resourceCulture);
                }
            }
            public static string Info_ServerMulticastAudio
            {
                get
                {
                    return ResourceManager.GetString(@"Info_ServerMulticastAudio", resourceCulture);
                }
            }
            public static string GSMGateway_Clickatell
            {
                get
                {
                    return ResourceManager.GetString(@"GSMGateway_Clickatell", resourceCulture);
                }
            }
            public static string StationMode_CapacityPlus
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_CapacityPlus", resourceCulture);
                }
            }
            public static string StationMode_ConnectPlus
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_ConnectPlus", resourceCulture);
                }
            }
            public static string StationMode_Single
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_Single", resourceCulture);
                }
            }
            public static string StationMode_CommonChannel
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_CommonChannel", resourceCulture);
                }
            }
            public static string StationMode_IPSite
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_IPSite", resourceCulture);
                }
            }
            public static string StationMode_LinkedCapacityPlus
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_LinkedCapacityPlus", resourceCulture);
                }
            }
            public static string StationMode_Phone
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_Phone", resourceCulture);
                }
            }
            public static string StationMode_Intercom
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_Intercom", resourceCulture);
                }
            }
            public static string StationMode_TierIII
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_TierIII", resourceCulture);
                }
            }
            public static string StationMode_TrunkGeneric
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_TrunkGeneric", resourceCulture);
                }
            }
            public static string StationMode_Announcement
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_Announcement", resourceCulture);
                }
            }
            public static string StationMode_Cloud
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_Cloud", resourceCulture);
                }
            }
            public static string StationMode_Wave
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_Wave", resourceCulture);
                }
            }
            public static string StationMode_CapacityMax
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_CapacityMax", resourceCulture);
                }
            }
            public static string StationMode_ERDM
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_ERDM", resourceCulture);
                }
            }
            public static string txtComport_GSM_modem
            {
                get
                {
                    return ResourceManager.GetString(@"txtComport_GSM_modem", resourceCulture);
                }
            }
            public static string Info_CannotDetectHostAddress
            {
                get
                {
                    return ResourceManager.GetString(@"Info_CannotDetectHostAddress", resourceCulture);
                }
            }
            public static string Info_ServerInactive
            {
                get
                {
                    return ResourceManager.GetString(@"Info_ServerInactive", resourceCulture);
                }
            }
            public static string Info_ServerActive
            {
                get
                {
                    return ResourceManager.GetString(@"Info_ServerActive", resourceCulture);
                }
            }
            public static string txtGemaltoCinterionEHS6TLAN
            {
                get
                {
                    return ResourceManager.GetString(@"txtGemaltoCinterionEHS6TLAN", resourceCulture);
                }
            }
            public static string StationMode_Empty
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_Empty", resourceCulture);
                }
            }
            public static string StationMode_Tetra
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_Tetra", resourceCulture);
                }
            }
            public static string Name_Error
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Error", resourceCulture);
                }
            }
            public static string StationMode_IPChannel
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_IPChannel", resourceCulture);
                }
            }
            public static string StationMode_Mobile
            {
                get
                {
                    return ResourceManager.GetString(@"StationMode_Mobile", resourceCulture);
                }
            }
            public static string Info_FileNotFound
            {
                get
                {
                    return ResourceManager.GetString(@"Info_FileNotFound", resourceCulture);
                }
            }
            public static string GSMGateway_IntelliSoftware
            {
                get
                {
                    return ResourceManager.GetString(@"GSMGateway_IntelliSoftware", resourceCulture);
                }
            }
            public static string Info_EquipmentAvailable
            {
                get
                {
                    return ResourceManager.GetString(@"Info_EquipmentAvailable", resourceCulture);
                }
            }
            public static string Info_EquipmentUnavailable
            {
                get
                {
                    return ResourceManager.GetString(@"Info_EquipmentUnavailable", resourceCulture);
                }
            }
            public static string Info_IntervalDaysHours
            {
                get
                {
                    return ResourceManager.GetString(@"Info_IntervalDaysHours", resourceCulture);
                }
            }
            public static string Info_IntervalHoursMinutes
            {
                get
                {
                    return ResourceManager.GetString(@"Info_IntervalHoursMinutes", resourceCulture);
                }
            }
            public static string Beacon
            {
                get
                {
                    return ResourceManager.GetString(@"Beacon", resourceCulture);
                }
            }
            public static string Beacon_Major
            {
                get
                {
                    return ResourceManager.GetString(@"Beacon_Major", resourceCulture);
                }
            }
            public static string Beacon_Minor
            {
                get
                {
                    return ResourceManager.GetString(@"Beacon_Minor", resourceCulture);
                }
            }
            public static string Beacon_Name
            {
                get
                {
                    return ResourceManager.GetString(@"Beacon_Name", resourceCulture);
                }
            }
            public static string Beacon_RSSI
            {
                get
                {
                    return ResourceManager.GetString(@"Beacon_RSSI", resourceCulture);
                }
            }
            public static string Beacon_TXPower
            {
                get
                {
                    return ResourceManager.GetString(@"Beacon_TXPower", resourceCulture);
                }
            }
            public static string Beacon_Type
            {
                get
                {
                    return ResourceManager.GetString(@"Beacon_Type", resourceCulture);
                }
            }
            public static string Beacon_UUID
            {
                get
                {
                    return ResourceManager.GetString(@"Beacon_UUID", resourceCulture);
                }
            }
            public static string Name_Unknown
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Unknown", resourceCulture);
                }
            }
            public static string Unit_dBm
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_dBm", resourceCulture);
                }
            }
            public static string Info_ServiceInactive
            {
                get
                {
                    return ResourceManager.GetString(@"Info_ServiceInactive", resourceCulture);
                }
            }
            public static string Name_Day
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Day", resourceCulture);
                }
            }
            public static string Name_Days
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Days", resourceCulture);
                }
            }
            public static string Name_Hour
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Hour", resourceCulture);
                }
            }
            public static string Name_Hours
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Hours", resourceCulture);
                }
            }
            public static string Name_Minute
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Minute", resourceCulture);
                }
            }
            public static string Name_Minutes
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Minutes", resourceCulture);
                }
            }
            public static string Name_Second
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Second", resourceCulture);
                }
            }
            public static string Name_Seconds
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Seconds", resourceCulture);
                }
            }
            public static string Info_PatternLegend
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PatternLegend", resourceCulture);
                }
            }
            public static string UnitTypes_Nautical
            {
                get
                {
                    return ResourceManager.GetString(@"UnitTypes_Nautical", resourceCulture);
                }
            }
            public static string Unit_DistanceNauticalMile
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_DistanceNauticalMile", resourceCulture);
                }
            }
            public static string Unit_SpeedNauticalMiles
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_SpeedNauticalMiles", resourceCulture);
                }
            }
            public static string Info_PassNotSet
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PassNotSet", resourceCulture);
                }
            }
            public static string Info_PassTooShort
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PassTooShort", resourceCulture);
                }
            }
            public static string Info_PassTrimError
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PassTrimError", resourceCulture);
                }
            }
            public static string Info_PassDiff
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PassDiff", resourceCulture);
                }
            }
            public static string Info_OperationTimeout
            {
                get
                {
                    return ResourceManager.GetString(@"Info_OperationTimeout", resourceCulture);
                }
            }
            public static string Info_OperationCanceled
            {
                get
                {
                    return ResourceManager.GetString(@"Info_OperationCanceled", resourceCulture);
                }
            }
            public static string Unit_MilesFull
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_MilesFull", resourceCulture);
                }
            }
            public static string Unit_FootsFull
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_FootsFull", resourceCulture);
                }
            }
            public static string Unit_MetersFull
            {
                get
                {
                    return ResourceManager.GetString(@"Unit_MetersFull", resourceCulture);
                }
            }
            public static string ServiceType_RalrenexCloud
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_RalrenexCloud", resourceCulture);
                }
            }
            public static string ServiceType_ED137
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_ED137", resourceCulture);
                }
            }
            public static string ServiceType_Kairos
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Kairos", resourceCulture);
                }
            }
            public static string ServiceType_CapacityMax
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_CapacityMax", resourceCulture);
                }
            }
            public static string ServiceType_DDMS
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_DDMS", resourceCulture);
                }
            }
            public static string ServiceType_MNIS
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_MNIS", resourceCulture);
                }
            }
            public static string ServiceType_FS1000
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_FS1000", resourceCulture);
                }
            }
            public static string ServiceType_Repeater
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Repeater", resourceCulture);
                }
            }
            public static string ServiceType_Selex
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Selex", resourceCulture);
                }
            }
            public static string ServiceType_Swift
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Swift", resourceCulture);
                }
            }
            public static string ServiceType_XRC
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_XRC", resourceCulture);
                }
            }
            public static string ServiceType_XRT
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_XRT", resourceCulture);
                }
            }
            public static string ServiceType_Pulsar
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Pulsar", resourceCulture);
                }
            }
            public static string ServiceType_Tetra
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Tetra", resourceCulture);
                }
            }
            public static string ServiceType_Wave
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Wave", resourceCulture);
                }
            }
            public static string ServiceType_Zenitel
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Zenitel", resourceCulture);
                }
            }
            public static string ServiceType_SwiftGsm
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_SwiftGsm", resourceCulture);
                }
            }
            public static string Name_SlotN
            {
                get
                {
                    return ResourceManager.GetString(@"Name_SlotN", resourceCulture);
                }
            }
            public static string Name_Analog
            {
                get
                {
                    return ResourceManager.GetString(@"Name_Analog", resourceCulture);
                }
            }
            public static string ServiceType_Voice
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Voice", resourceCulture);
                }
            }
            public static string ServiceType_Authorization
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Authorization", resourceCulture);
                }
            }
            public static string ServiceMode_Reserve
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceMode_Reserve", resourceCulture);
                }
            }
            public static string ServiceType_LRRP
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_LRRP", resourceCulture);
                }
            }
            public static string ServiceType_TMS
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_TMS", resourceCulture);
                }
            }
            public static string ServiceType_Monitor
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Monitor", resourceCulture);
                }
            }
            public static string ServiceType_Damm
            {
                get
                {
                    return ResourceManager.GetString(@"ServiceType_Damm", resourceCulture);
                }
            }
            public static string Name_TetraListener
            {
                get
                {
                    return ResourceManager.GetString(@"Name_TetraListener", resourceCulture);
                }
            }
            public static string Name_TetraConsole
            {
                get
                {
                    return ResourceManager.GetString(@"Name_TetraConsole", resourceCulture);
                }
            }
            public static string Error_WrongSqlVersion
            {
                get
                {
                    return ResourceManager.GetString(@"Error_WrongSqlVersion", resourceCulture);
                }
            }
            public static string Info_CannotDetectNetworkInterface
            {
                get
                {
                    return ResourceManager.GetString(@"Info_CannotDetectNetworkInterface", resourceCulture);
                }
            }
            public static string Info_PassNotSecured
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PassNotSecured", resourceCulture);
                }
            }
            public static string Info_PassRequireMinLength
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PassRequireMinLength", resourceCulture);
                }
            }
            public static string Info_PassRequireUpLowCase
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PassRequireUpLowCase", resourceCulture);
                }
            }
            public static string Info_PassRequireDigits
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PassRequireDigits", resourceCulture);
                }
            }
            public static string Info_PassRequireSpecial
            {
                get
                {
                    return ResourceManager.GetString(@"Info_PassRequireSpecial", resourceCulture);
                }
            }
            public static string Enum_NotifyClass_Registration
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_NotifyClass_Registration", resourceCulture);
                }
            }
            public static string Enum_NotifyClass_Telemetry
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_NotifyClass_Telemetry", resourceCulture);
                }
            }
            public static string Enum_NotifyClass_TextMessages
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_NotifyClass_TextMessages", resourceCulture);
                }
            }
            public static string Enum_NotifyClass_Location
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_NotifyClass_Location", resourceCulture);
                }
            }
            public static string Enum_NotifyClass_System
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_NotifyClass_System", resourceCulture);
                }
            }
            public static string Enum_NotifyClass_Voice
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_NotifyClass_Voice", resourceCulture);
                }
            }
            public static string Enum_NotifyClass_User
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_NotifyClass_User", resourceCulture);
                }
            }
            public static string Enum_NotifyClass_Data
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_NotifyClass_Data", resourceCulture);
                }
            }
            public static string Enum_NotifyClass_OptionBoard
            {
                get
                {
                    return ResourceManager.GetString(@"Enum_NotifyClass_OptionBoard", resourceCulture);
                }
            }
            public static string Warning_AzureRoleRequired
            {
                get
                {
                    return ResourceManager.GetString(@"Warning_AzureRoleRequired", resourceCulture);
                }
            }
            public static string Warning_ScopeNotFound {
                get {
                    return ResourceManager.GetString("Warning_ScopeNotFound", resourceCulture);
                }
            }
            public static string Error_AuthorizationRequired {
                get {
                    return ResourceManager.GetString("Error_AuthorizationRequired", resourceCulture);
                }
            }
            public static string Error_AuthorizationError {
                get {
                    return ResourceManager.GetString("Error_AuthorizationError", resourceCulture);
                }
            }
            public static string Error_MFA_Required {
                get {
                    return ResourceManager.GetString("Error_MFA_Required", resourceCulture);
                }
            }
            public static string Error_MFA_Timeout {
                get {
                    return ResourceManager.GetString("Error_MFA_Timeout", resourceCulture);
                }
            }
            public static string Error_MFA_AttemptExceed {
                get {
                    return ResourceManager.GetString("Error_MFA_AttemptExceed", resourceCulture);
                }
            }

            internal static System.Collections.Generic.List<System.Globalization.CultureInfo> GetInstalledCultures()
            {
                return global::GALVETIX.Localization.LocalizationStorage.GetInstalledCultures(localizationFileTemplate);
            }

            internal static System.Collections.Generic.List<System.Globalization.CultureInfo> GetInstalledCultures(string folderPath)
            {
                return global::GALVETIX.Localization.LocalizationStorage
                    .GetInstalledCultures(System.IO.Path.Combine(folderPath, localizationFileTemplate));
            }
        }
    }

}
