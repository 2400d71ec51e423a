/*
 * Carries an authentication method and optional info to event handlers, which answer through
 * Accepted; it stays false unless set.
 */
using System;

namespace BelneLin.Network
{

    public class AuthRequestEventArgs : EventArgs
    {
        public AuthRequestEventArgs( AuthMethods authMethod, object info = null )
        {
            AuthMethod = authMethod;
            Info = info;
        }

        public AuthMethods AuthMethod { get; }

        public object Info { get; }
        public bool Accepted { get; set; } = false;
    }
}
