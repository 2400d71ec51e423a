using BelneLin;

namespace CylaVan.Objects.Voice
{
	/// <summary>
	/// The types of transmits.
	/// </summary>
    public enum TransmitTypes : byte
    {
        /// <summary>
        /// The transmit was not defined by the service.
        /// </summary>
        None = 0,
        /// <summary>
        /// Private transmit.
        /// </summary>
        PrivateCall = 1,
        /// <summary>
        /// Group transmit.
        /// </summary>
        GroupCall = 2,
        /// <summary>
        /// Broadcast transmit.
        /// </summary>
        BroadcastCall = 3,
        /// <summary>
        /// Remote monitor. 
        /// </summary>
        RemoteMonitor = 4,
        /// <summary>
        /// Emergency transmit.
        /// </summary>
        EmergencyCall = 5,
        /// <summary>
        /// Intercom
        /// </summary>
        Intercom = 6,

        /// <summary>
        /// Вызов SIP абонента
        /// </summary>
        SipCall = 7,

        /// <summary>
        /// Phone counterparts of values 1 to 5. EmergencyPhoneCall, like EmergencyCall, makes
        /// TransmitInfoBase.Priority report Emergency. Values are sent as one byte.
        /// </summary>
        PrivatePhoneCall=8,
        GroupPhoneCall=9,
        BroadcastPhoneCall=10,
        EmergencyPhoneCall=11
    }
}
