using System;

namespace BelneLin
{
    /// <summary>
    /// Values shared by the library and its callers.
    /// </summary>
    public static class Constants
    {
        /// <summary>How long StopQueue waits for a worker to finish its current item.</summary>
        public static readonly TimeSpan C_WAIT_STOP_QUEUE = TimeSpan.FromSeconds(5);
        /// <summary>How long StopForce waits after dropping the pending items.</summary>
        public static readonly TimeSpan C_WAIT_STOP_QUEUE_FORCE = TimeSpan.FromSeconds(1);
        /// <summary>Default time a user has to enter a multi-factor code.</summary>
        public static readonly TimeSpan C_WAIT_MFA = TimeSpan.FromMinutes(2);
        /// <summary>Longest wait for a logon reply while the server waits for a multi-factor code.</summary>
        public static readonly TimeSpan C_WAIT_MFA_MAX = TimeSpan.FromMinutes(5);
        /// <summary>Transmit id that stands for all transmits.</summary>
        public static readonly Guid C_ALL_TRANSMIT_ID = Guid.Empty;
        /// <summary>System id of the intercom (client to client) calls.</summary>
        public static readonly Guid C_INTERCOM_SYSTEM_ID = new Guid("00000000-0000-0000-0000-000000000001");
        /// <summary>Version 0.0.0.0, meaning "not known".</summary>
        public static readonly Version C_EMPTY_VERSION = new Version(0, 0, 0, 0);
    }
}
