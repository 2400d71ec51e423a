using System.Linq;

namespace CylaVan.Objects.Map.SosCallBox
{
    /// <summary>
    /// Call box message type tokens are exact strings matched on the wire; changing the text breaks
    /// the protocol.
    /// </summary>
    public static class CommandType
    {
        public const string C_INFO = "INFO";       // Information/Request (from Call Box to Server)
        public const string C_SOS = "SOS";         // SOS Button (from Call Box to Server)
        public const string C_ALARM = "ALRM";      // Call Box Alarms (from Call Box to Server)
        public const string C_CONF = "CONF";       // Configuration Message (from Server to Call Box)
		/// <summary>
		/// Error message reply; unlike the others, its direction is not given.
		/// </summary>
		public const string C_ERROR = "ERROR"; // Error message
	}

    /// <summary>
    /// Subtype tokens; some share text with other classes or types, so the command type is needed
    /// to tell them apart.
    /// </summary>
    public static class CommandSubType
    {
        public const string C_STATUS = "ST";        // Call Box status
        public const string C_POWER  = "PW";        // Call Box power saving status
        public const string C_REQUEST = "RQST";     // Complete Information Request
        public const string C_RESET  = "RSET";      // Call Box system reset warning
        public const string C_MAINTENANCE = "MN";   // Call Box maintenance status
        public const string C_SYSTEM_STATUS = "SY"; // Call Box system status
        public const string C_USER_LOG_IN = "USLI"; // User log in/out
        /// <summary>
        /// The logout subtype, paired with USLI for login.
        /// </summary>
        public const string C_USER_LOG_OUT = "USLO"; // User log in/out
		public const string C_RTC = "RTC";          // Clock calibration information
               
        // --- Call Box SMS ---
        public const string C_INFO = "INFO";        // Tunnel SIP SMS message from Call Box to system user
        public const string C_SMSI = "SMSI";        // SMS Inbox (from Call Box to Server)
        // --- Call Box Call ---
        public const string C_CALL = "CALL";        // Phone Call (from Call Box to Server)
        // --- Call Box SMS ---
        public const string C_SMSO = "SMSO";        // SMS Outbox (from Server to Call Box)
        // --- Call Box Configuration ---
        public const string C_USER = "USER";        // Set logged in user's language, voiceID, 
        /// <summary>
        /// Maintenance configuration token; different from C_MAINTENANCE ("MN") used in status
        /// messages.
        /// </summary>
        public const string C_MNT = "MNT";
	}

    /// <summary>
    /// Items a server info request can ask for; ALL requests every item.
    /// </summary>
    public static class InfoRequestType
    {
        public const string C_STATUS = "ST";
        public const string C_POWER = "PW";
        public const string C_MAINTENANCE = "MN";
        public const string C_SYSTEM_STATUS = "SY";
        public const string C_USER_LOG_ACTION = "USLA";
        public const string C_ALL = "ALL";
    }

    /// <summary>
    /// Operation verbs for managing call box settings.
    /// </summary>
    public static class ManageType
    {
        public const string C_GET = "GET";
        public const string C_SET = "SET";
        public const string C_REM = "REM";
        public const string C_STS = "STS";
    }
}
