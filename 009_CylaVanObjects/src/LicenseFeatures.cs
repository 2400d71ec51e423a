/*
 * Defines the application's license features as static LicenseFeature instances and exposes them
 * as the Features array, plus FeatureExpirations, which pairs some features with an expiry
 * feature. Each feature gets a string key, a display name and, optionally, the isFree flag as its
 * third argument. Some also get a FeatureDataTypes value and a fifth argument whose type follows
 * it: an int for Count, a DateTimeEx for TimeStamp, a string list for HwidList, an enumerator item
 * for Enumerator, and null for SerialNumbers. Features given only a key and a name take the
 * constructor's defaults for everything else. Both arrays are built anew on every read.
 */
using GALVETIX.License;
using GALVETIX.Time;
using System;
using System.Collections.Generic;

namespace CylaVan.Objects
{
    public static class LicenseFeatures
    {
        /// <summary>
        /// The string key, not the field name, is what identifies the feature inside
        /// LicenseFeature. Several keys differ from their field names, so search for the key when
        /// tracing stored license data.
        /// </summary>
        public static readonly LicenseFeature AllowVoice = new("AllowVoice", "Voice Dispatch");
        public static readonly LicenseFeature AllowVoiceRecording = new("AllowVoiceRecording", "Voice Recording");
        /// <summary>
        /// A Count feature whose fifth argument is 5. The keyword default in the third position
        /// passes isFree's default value.
        /// </summary>
        public static readonly LicenseFeature AllowVideo = new("AllowVideo", "Number of concurrent video calls", default, FeatureDataTypes.Count, 5);
        public static readonly LicenseFeature AllowVideoRecording = new("AllowVideoRecording", "Enable video call recording");
        public static readonly LicenseFeature AllowCrossPatch = new("AllowCrossPatch", "System Bridge");
        public static readonly LicenseFeature AllowSIPInterconnect = new("AllowSIPInterconnect", "Phone Interconnect / Telephony");
        public static readonly LicenseFeature AllowGPSMonitoring = new("AllowGPSMonitoring", "GPS Positioning");
        public static readonly LicenseFeature AllowJobTicketing = new("AllowJobTicketing", "Job Ticketing");
        public static readonly LicenseFeature AllowRoutes = new("AllowRoutes", "Route Management / Guard Tour");
        public static readonly LicenseFeature AllowReporting = new("AllowReporting", "Reports and Statistics");
        public static readonly LicenseFeature ArmyIcons = new("ArmyIcons", "Army Icons");
        public static readonly LicenseFeature NetCRR = new("NetCRR", "Support for external voice recorders");
        public static readonly LicenseFeature BeaconFirebird = new("BeaconFirebird", "Indoor data from Firebird");
        /// <summary>
        /// Count features like this one take 0 as their fifth argument, unlike the 5, 3, 20 and 4
        /// given to others.
        /// </summary>
        public static readonly LicenseFeature AllowUnregisteredRadios = new("AllowUnregisteredRadios", "Unregistered radios support", default, FeatureDataTypes.Count, 0);
        public static readonly LicenseFeature AllowToUseSwiftTracker = new("AllowToUseSwiftTracker", "RalreNex Swift GPS Tracker", default, FeatureDataTypes.Count, 3);
        public static readonly LicenseFeature AllowToUseSwiftMotionDetection = new("AllowToUseSwiftMotionDetection", "RalreNex Swift 'No Movement', 'Man Down'", default, FeatureDataTypes.Count, 3);
        /// <summary>
        /// The only SerialNumbers feature, and it passes null where other data types pass a typed
        /// value.
        /// </summary>
        public static readonly LicenseFeature UseSwiftSerialNumbers = new("UseSwiftSerialNumbers", "Licensed serial numbers for RalreNex Swift", default, FeatureDataTypes.SerialNumbers, null);
        public static readonly LicenseFeature AllowWirelineVoice = new("AllowWirelineVoice", "NAI Voice support");
        public static readonly LicenseFeature AllowWirelineData = new("AllowWirelineData", "NAI Data support (MNIS)");
        /// <summary>
        /// Passing isFree: true by name leaves the data type and value at their constructor
        /// defaults.
        /// </summary>
        public static readonly LicenseFeature AllowToUseRalreNexAPI = new("AllowToUseRalreNexAPI", "RalreNex Developer API", isFree: true);
        public static readonly LicenseFeature AllowIndoorMonitoring = new("AllowIndoorMonitoring", "Indoor Positioning");
        public static readonly LicenseFeature AllowToUseWebConsole = new("AllowToUseWebConsole", "Web Console", isFree: true);
        public static readonly LicenseFeature NumberOfWebConnections = new("NumberOfWebConnections", "Web Console - number of simultaneous connections", default, FeatureDataTypes.Count, 0);
        public static readonly LicenseFeature AllowExternalDataSources = new("AllowExternalDataSources", "External Data Sources (RS232, TCP/IP, UDP/IP)");
        public static readonly LicenseFeature AllowOptionBoards = new("AllowOptionBoards", "Option Boards Solutions support");
        public static readonly LicenseFeature AllowAlarmManagement = new("AllowAlarmManagement", "Alarm & Event Management");
        public static readonly LicenseFeature AllowCoverageMap = new("AllowCoverageMap", "RF Coverage Map (RSSI level)");
        public static readonly LicenseFeature AllowEncryptNetworkData = new("AllowEncryptNetworkData", "Allow encrypting network data", isFree: true);
        public static readonly LicenseFeature AllowAESEncryption = new("AllowAESEncryption", "AES 256 encryption", isFree: true);
        public static readonly LicenseFeature AllowMobileClient = new("AllowMobileClient", "Mobile Client Module", default, FeatureDataTypes.Count, 0); // tells how many APK clients are allowed       
        /// <summary>
        /// TimeStamp features pass DateTimeEx.MinValue as their value. This one is the value half
        /// of the first FeatureExpirations pair.
        /// </summary>
        public static readonly LicenseFeature ExpireMobileClient = new("ExpireMobileClient", "PTT over Cellular subscription expiry date", default, FeatureDataTypes.TimeStamp, DateTimeEx.MinValue);
        /// <summary>
        /// Each HwidList feature gets its own new empty List&lt;string&gt; instance.
        /// </summary>
        public static readonly LicenseFeature ExternMobileClients = new("ExternMobileClients", "External PoC Clients", default, FeatureDataTypes.HwidList, new List<string>());
        /// <summary>
        /// The field is named AllowMobileSosClient but its key is "AllowTRBOSOS", which matches the
        /// naming of ExpireTRBOSOS and AllowTRBOSOS_PTT.
        /// </summary>
        public static readonly LicenseFeature AllowMobileSosClient = new("AllowTRBOSOS", "TRBO.SOS Client Module", default, FeatureDataTypes.Count, 0); // tells how many APK clients are allowed
        public static readonly LicenseFeature ExpireTRBOSOS = new("ExpireTRBOSOS", "TRBO.SOS subscription expiry date", default, FeatureDataTypes.TimeStamp, DateTimeEx.MinValue);
        public static readonly LicenseFeature AllowTRBOSOS_PTT = new("AllowTRBOSOS_PTT", "Enable PTT for TRBO.SOS");
        public static readonly LicenseFeature AllowMobileClientWithRepeater = new("AllowMobileClientWithRepeater", "License: Normal");
        public static readonly LicenseFeature DisableDispatchTX = new("DisableDispatchTX", "Disable Dispatch TX");
        public static readonly LicenseFeature SosCallBox = new("SosCallBox", "SOS CallBox");
        public static readonly LicenseFeature AllowTagManagement = new("AllowTagManagement", "RFID Tag Management");
        public static readonly LicenseFeature AllowDebug = new("AllowDebug", "Debug Application");
        public static readonly LicenseFeature AllowAutoTask = new("AllowAutoTask", "Automatic Tasks");
        public static readonly LicenseFeature PhoneLinesLimit = new("PhoneLinesLimit", "Phone lines limit", default, FeatureDataTypes.Count, 20);
        /// <summary>
        /// The key is "HotSOS", not the field name.
        /// </summary>
        public static readonly LicenseFeature AllowHotsos = new("HotSOS", "HotSOS");
        /// <summary>
        /// The key is "Support", and the feature passes isFree: true.
        /// </summary>
        public static readonly LicenseFeature AllowSupport = new("Support", "Support", isFree: true);
        /// <summary>
        /// Uses isFree by name in the third position, followed by positional arguments. This is
        /// only legal because isFree is the third parameter. It is the one Enumerator feature, and
        /// its value is an item numbered 0 and labelled "Default".
        /// </summary>
        public static readonly LicenseFeature ServerType = new("ServerType", "Server Type", isFree: true, FeatureDataTypes.Enumerator, new FeatureDataEnumeratorItem(0, "Default"));
        public static readonly LicenseFeature AllowWebMapServices = new("AllowWebMapServices", "Web Map Services");
        public static readonly LicenseFeature AllowIpCameras = new("AllowIpCameras", "IP Cameras", default, FeatureDataTypes.Count, 4);
        public static readonly LicenseFeature AllowBTMessengers = new("AllowBTMessengers", "RalreNex Communicator", default, FeatureDataTypes.Count, 0);
        /// <summary>
        /// The only feature that passes the third argument as a literal false and also supplies a
        /// sixth argument, true.
        /// </summary>
        public static readonly LicenseFeature UseRedundancyHID = new("UseRedundancyHID", "Enable redundancy mode. List of HWID for redundant servers", false, FeatureDataTypes.HwidList, new List<string>(), true);
        public static readonly LicenseFeature AllowPushServer = new("AllowPushServer", "Enable push server");
        /// <summary>
        /// The value half of the third FeatureExpirations pair, keyed by AllowPushServer, which
        /// itself has no data type.
        /// </summary>
        public static readonly LicenseFeature ExpirePushServer = new("ExpirePushServer", "Push subscription expiry date", default, FeatureDataTypes.TimeStamp, DateTimeEx.MinValue);
        public static readonly LicenseFeature AllowWoC = new("AllowWoC", "WAVE PTX Subscribers", default, FeatureDataTypes.Count, 0);
        public static readonly LicenseFeature AllowPulsar = new("AllowPulsar", "Allow to use Pulsar repeaters");
        public static readonly LicenseFeature AllowTeltonika = new("AllowTeltonika", "Teltonika Module", default, FeatureDataTypes.Count, 0);
        public static readonly LicenseFeature AllowDamm = new("AllowDamm", "Allow to use DAMM controller", default, FeatureDataTypes.Count, 0);
        public static readonly LicenseFeature UseCRA = new("UseCRA", "Require admin password change at first login");
        public static readonly LicenseFeature AllowSTT = new("AllowSTT", "AI Speech to Text");
        public static readonly LicenseFeature AllowMCP = new("AllowMCP", "AI MCP Server");

        /// <summary>
        /// Lists every feature declared above exactly once, so a new feature must be added both as
        /// a field and here. The order differs from the declaration order around AllowWoC,
        /// AllowPushServer and UseRedundancyHID. The getter returns a fresh array each time, so
        /// changing the returned array does not affect later callers.
        /// </summary>
        public static LicenseFeature[] Features => new[]
        {
        AllowVoice,
        AllowVoiceRecording,
        AllowVideo,
        AllowVideoRecording,
        AllowCrossPatch,
        AllowSIPInterconnect,
        AllowGPSMonitoring,
        AllowJobTicketing,
        AllowRoutes,
        AllowReporting,
        ArmyIcons,
        NetCRR,
        BeaconFirebird,
        AllowUnregisteredRadios,
        AllowToUseSwiftTracker,
        AllowToUseSwiftMotionDetection,
        UseSwiftSerialNumbers,
        AllowWirelineVoice,
        AllowWirelineData,
        AllowToUseRalreNexAPI,
        AllowIndoorMonitoring,
        AllowToUseWebConsole,
        NumberOfWebConnections,
        AllowExternalDataSources,
        AllowOptionBoards,
        AllowAlarmManagement,
        AllowCoverageMap,
        AllowEncryptNetworkData,
        AllowAESEncryption,
        AllowMobileClient,
        ExpireMobileClient,
        ExternMobileClients,
        AllowMobileSosClient,
        ExpireTRBOSOS,
        AllowTRBOSOS_PTT,
        AllowMobileClientWithRepeater,
        DisableDispatchTX,
        SosCallBox,
        AllowTagManagement,
        AllowDebug,
        AllowAutoTask,
        PhoneLinesLimit,
        AllowHotsos,
        AllowSupport,
        ServerType,
        AllowWebMapServices,
        AllowIpCameras,
        AllowBTMessengers,
        AllowWoC,
        AllowPushServer,
        ExpirePushServer,
        AllowPulsar,
        AllowTeltonika,
        AllowDamm,
        UseRedundancyHID,
        UseCRA,
        AllowSTT,
        AllowMCP,
        };

        /// <summary>
        /// Each pair's key is an enabling feature and its value is a TimeStamp feature.
        /// AllowMobileClient and AllowMobileSosClient are Count features, while AllowPushServer has
        /// no data type. Like Features, this builds a new array on each access.
        /// </summary>
        public static KeyValuePair<LicenseFeature, LicenseFeature>[] FeatureExpirations => new[]
        {
        new KeyValuePair<LicenseFeature, LicenseFeature>(AllowMobileClient, ExpireMobileClient),
        new KeyValuePair<LicenseFeature, LicenseFeature>(AllowMobileSosClient, ExpireTRBOSOS),
        new KeyValuePair<LicenseFeature, LicenseFeature>(AllowPushServer, ExpirePushServer)
        };
    }
}
