/*
 * Byte call session types, None zero through System twelve; values one to four match the same
 * names in CallTypes.
 */
using CylaVan.Objects.Telemetry;

namespace CylaVan.Objects.Voice
{   
    /// <summary>
    /// Тип сессии.
    /// </summary>    
    public enum CallSessionTypes : byte
    {
        None = 0,
        PrivateCall = 1,
        GroupCall = 2,
        BroadcastCall = 3,
        RemoteMonitor = 4,
        EmergencyCall = 5,
        Intercom = 6,
        SipCall = 7,
        /// <summary>
        /// Phone variants follow the radio ones in the same private, group, broadcast, emergency
        /// order.
        /// </summary>
        PrivatePhoneCall = 8,
        GroupPhoneCall = 9,
        BroadcastPhoneCall = 10,
        EmergencyPhoneCall = 11,
        System = 12
    }
}
