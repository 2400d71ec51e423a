/*
 * Declares operations for setting credentials and for reading, changing, resetting or resending
 * multi-factor authentication settings.
 */
using BelneLin.Network;
using CylaVan.Objects.ServerConfig;
using CylaVan.Objects.Users;

namespace CylaVan.ClientAPI
{
    public interface IOtpApi
    {
        bool SetCredentials(AuthMethods authMethod, string credentials);
        /// <summary>
        /// Besides the configuration, an authentication URI comes back through the out parameter.
        /// </summary>
        MfaConfig GetMFA(out string authUri);
        MfaConfig SetMFA(MfaConfig config, out string authUri);
        string ResetMFA(UserInfo user, bool clear);
        void ResendtMFA();
    }
}
