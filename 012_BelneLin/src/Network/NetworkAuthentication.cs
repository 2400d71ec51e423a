using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Threading;
using BelneLin.Common;
using BelneLin.Exceptions;
using BelneLin.Properties;
using BelneLin.Security;

namespace BelneLin.Network
{
    /// <summary>
    /// The credentials handshake of a command connection. The server sends AuthenticationRequest
    /// (byte AuthMethods, then for Mfa the AuthInfoMfa of the user), and both sides then run the
    /// proof of that method (SRP for the server's own users, an MFA code, an Azure token over
    /// TLS, Windows negotiation) as a byte stream whose blocks travel as AuthenticationData
    /// messages. Both messages are system commands and are never encrypted.
    /// </summary>
    internal sealed class ClientAuthenticator : IDisposable
    {
        private readonly object m_sender;
        private readonly Action<byte[]> m_sendData;
        private readonly Func<string> m_host;
        private readonly Action<AuthRequestEventArgs> m_authRequest;
        private readonly Action<Exception> m_error;
        private readonly Dictionary<AuthMethods, string> m_credentials = new Dictionary<AuthMethods, string>();
        private string m_userName = string.Empty;
        private string m_password = string.Empty;
        private StreamLink m_link;

        public ClientAuthenticator(object sender, Action<byte[]> sendData, Func<string> host, Action<AuthRequestEventArgs> authRequest, Action<Exception> error)
        {
            m_sender = sender;
            m_sendData = sendData;
            m_host = host;
            m_authRequest = authRequest;
            m_error = error;
        }

        public void SetCredentials(string userName, string password)
        {
            m_userName = userName ?? string.Empty;
            m_password = password ?? string.Empty;
        }

        /// <summary>
        /// Keeps the token (Azure) or code (Mfa) for the next request of that method; a proof
        /// waiting for it goes on at once.
        /// </summary>
        public bool SetCredentials(AuthMethods authMethod, string credentials)
        {
            lock (m_credentials)
            {
                m_credentials[authMethod] = credentials ?? string.Empty;
                Monitor.PulseAll(m_credentials);
            }
            return true;
        }

        /// <summary>
        /// Takes the system commands of the handshake; false for any other command.
        /// </summary>
        public bool Process(NetworkCommand command)
        {
            if (command.Command == CommandEnum.AuthenticationData)
            {
                m_link?.Receive(command.Data);
                return true;
            }
            if (command.Command != CommandEnum.AuthenticationRequest)
                return false;
            byte[] data = command.Data;
            StreamLink link = new StreamLink(m_sendData) { ReadTimeout = 30000 };
            Interlocked.Exchange(ref m_link, link)?.Dispose();
            // The proof reads from the link, which this connection's receive thread fills, so it
            // runs on a thread of its own.
            ThreadManager.QueueUserWorkItem("Network authentication", () => authenticate(link, data), null, (ok, ex) =>
            {
                if (!ok) m_error(ex);
                Interlocked.CompareExchange(ref m_link, null, link);
                link.Dispose();
            });
            return true;
        }

        private void authenticate(StreamLink link, byte[] data)
        {
            AuthMethods method = (AuthMethods)data[0];
            switch (method)
            {
                case AuthMethods.RalreNex:
                    using (SrpAuthStream srp = new SrpAuthStream(link))
                        srp.AuthenticateAsClient(m_userName, m_password);
                    break;
                case AuthMethods.Mfa:
                    AuthInfoMfa info = null;
                    if (data.Length > 1)
                    {
                        info = new AuthInfoMfa();
                        using (BinaryReader reader = new BinaryReader(new MemoryStream(data, 1, data.Length - 1)))
                            info.Deserializer(reader);
                    }
                    using (MfaAuthStream mfa = new MfaAuthStream(link))
                    {
                        string code;
                        do
                        {
                            code = waitCode(info);
                            mfa.AuthenticateAsClient(code);
                        } while (!mfa.IsAuthenticated && !string.IsNullOrWhiteSpace(code));
                    }
                    break;
                case AuthMethods.Azure:
                    using (AzureAuthStream azure = new AzureAuthStream(link))
                        azure.AuthenticateAsClient(m_host(), take(AuthMethods.Azure));
                    break;
                case AuthMethods.Windows:
                    using (NegotiateStream negotiate = new NegotiateStream(link, true))
                        negotiate.AuthenticateAsClient();
                    break;
                default:
                    throw new NotSupportedException(method.ToString());
            }
        }

        /// <summary>
        /// Asks the application for a code through ClientAuthRequest. Nobody accepting the request
        /// gives an empty code, which ends the proof.
        /// </summary>
        private string waitCode(AuthInfoMfa info)
        {
            lock (m_credentials) m_credentials.Remove(AuthMethods.Mfa);
            AuthRequestEventArgs args = new AuthRequestEventArgs(AuthMethods.Mfa, info);
            m_authRequest(args);
            if (!args.Accepted) return string.Empty;
            DateTime end = DateTime.UtcNow + Constants.C_WAIT_MFA_MAX;
            lock (m_credentials)
            {
                string code;
                while (!m_credentials.TryGetValue(AuthMethods.Mfa, out code))
                {
                    TimeSpan left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || m_link == null)
                        return string.Empty;
                    Monitor.Wait(m_credentials, left);
                }
                m_credentials.Remove(AuthMethods.Mfa);
                return code;
            }
        }

        private string take(AuthMethods method)
        {
            lock (m_credentials)
                return m_credentials.TryGetValue(method, out string value) ? value : string.Empty;
        }

        public void Dispose()
        {
            Interlocked.Exchange(ref m_link, null)?.Dispose();
            lock (m_credentials) Monitor.PulseAll(m_credentials);
        }
    }

    /// <summary>
    /// Server side of the handshake for one client: credentials are the stored proof of the user
    /// (AuthCredentialsSrp, AuthCredentialsMfa, AuthCredentialsAzure text, or the Windows user id).
    /// It must not run on the thread that reads this client's messages.
    /// </summary>
    internal static class ServerAuthenticator
    {
        public static bool Authenticate(NetworkClientInfo client, Action<byte[], CommandEnum> send, X509Certificate certificate,
            string userName, string credentials, AuthMethods authMethod, out SystemPrincipalInfo user, out string errorText)
        {
            user = null;
            errorText = string.Empty;
            StreamLink link = new StreamLink(data => send(data, CommandEnum.AuthenticationData)) { ReadTimeout = 30000 };
            client.AuthStream = link;
            try
            {
                byte[] request = new byte[] { (byte)authMethod };
                AuthCredentialsMfa mfa = null;
                if (authMethod == AuthMethods.Mfa)
                {
                    mfa = AuthCredentialsMfa.Parse(credentials);
                    link.ReadTimeout = (int)mfa.Timeout.TotalMilliseconds;
                    if (mfa.Info != null)
                    {
                        using (MemoryStream memory = new MemoryStream())
                        using (BinaryWriter writer = new BinaryWriter(memory))
                        {
                            writer.Write((byte)authMethod);
                            mfa.Info.Serialize(writer);
                            writer.Flush();
                            request = memory.ToArray();
                        }
                    }
                }
                send(request, CommandEnum.AuthenticationRequest);
                switch (authMethod)
                {
                    case AuthMethods.RalreNex:
                        AuthCredentialsSrp srp = AuthCredentialsSrp.Parse(credentials);
                        using (SrpAuthStream stream = new SrpAuthStream(link))
                            stream.AuthenticateAsServer(srp.Solt, srp.Verifier);
                        return true;
                    case AuthMethods.Mfa:
                        using (MfaAuthStream stream = new MfaAuthStream(link))
                        {
                            stream.AuthenticateAsServer(mfa.FixedCode, userName, mfa.AuthSecret);
                            if (!stream.IsAuthenticated) errorText = Resources.Error_MFA_Timeout;
                            return stream.IsAuthenticated;
                        }
                    case AuthMethods.Azure:
                        using (AzureAuthStream stream = new AzureAuthStream(link))
                        {
                            stream.AuthenticateAsServer(certificate, AuthCredentialsAzure.Parse(credentials));
                            user = stream.User;
                            if (!stream.IsAuthenticated) errorText = Resources.Error_AuthorizationError;
                            return stream.IsAuthenticated;
                        }
                    case AuthMethods.Windows:
                        using (NegotiateStream stream = new NegotiateStream(link, true))
                        {
                            stream.AuthenticateAsServer();
                            string userId = (stream.RemoteIdentity as WindowsIdentity)?.User?.Value ?? string.Empty;
                            if (!userId.Equals(credentials, StringComparison.InvariantCultureIgnoreCase))
                            {
                                errorText = Resources.Error_AuthorizationError;
                                return false;
                            }
                            user = Windows.GetUserById(new AuthApiCredentialsWindows(true), userId);
                            return true;
                        }
                    default:
                        throw new NSException(ExceptionCodes.InvalidAuthorization, Resources.Error_AuthorizationError);
                }
            }
            catch (Exception ex)
            {
                errorText = ex.Message;
                return false;
            }
            finally
            {
                client.AuthStream = null;
                link.Dispose();
            }
        }
    }
}
