using static GALVETIX.Logger.Settings;
using BelneLin.Common;
using BelneLin.Network;
using System;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace BelneLin.Security
{
    #region AzureAuthStream

    /// <summary>
    /// Предоставляет поток для передачи MFA информации
    /// </summary>
    public class AzureAuthStream : IDisposable
    {
        /// <summary>
        /// Защищенный поток
        /// </summary>
        private SslStream m_stream;
        /// <summary>
        /// Читатель входящих
        /// </summary>
        private BinaryReader m_br;
        /// <summary>
        /// Писатель исходящих
        /// </summary>
        private BinaryWriter m_bw;
        /// <summary>
        /// Специальный флаг, указывающий, что аутентификация состоялась успешно
        /// </summary>
        private bool m_authenticated;
        /// <summary>
        /// Информация пользователя
        /// </summary>
        private SystemPrincipalInfo m_user;
        /// <summary>
        /// Флаг, указывающий на необходимость оставлять внутренний поток открытым
        /// </summary>
        private bool m_leaveInnerStreamOpen = true;

        /// <summary>
        /// Создает экземпляр на базе указанного потока
        /// </summary>
        /// <param name="stream">Внутренний поток</param>
        /// <param name="leaveInnerStreamOpen">Специальный флаг, указывающий на необходимость оставлять внутренний поток (stream) при освобождении потока-обертки открытым</param>
        public AzureAuthStream(Stream stream, bool leaveInnerStreamOpen = true)
        {
            // The flag is handed to the SslStream, which then decides whether the inner stream
            // closes when it is disposed.
            m_leaveInnerStreamOpen = leaveInnerStreamOpen;
            m_stream = new SslStream(stream, leaveInnerStreamOpen, validateServerCertificate);
        }

        #region IDisposable Support

        /// <summary>
        /// Освобождает ресурсы
        /// </summary>
        public void Dispose()
        {
            // The reader and writer were opened with leaveOpen true, so disposing them leaves
            // m_stream for the step below.
            m_br?.Dispose();
            m_br = null;
            m_bw?.Dispose();
            m_bw = null;
            try
            {
                // Failures while closing the TLS stream are swallowed so that Dispose still clears
                // the field. IsDisposed then reads true.
                m_stream?.Dispose();
            }
            catch
            {
            }
            m_stream = null;
        }

        #endregion

        /// <summary>
        /// Возвращает текущее состояния аутентификации
        /// </summary>
        public bool IsAuthenticated { get { return m_authenticated; } }

        /// <summary>
        /// Возвращает данные пользователя
        /// </summary>
        public SystemPrincipalInfo User { get { return m_user; } }

        /// <summary>
        /// Возвращает флаг используемости. true - объект был освобожден и не может быть использован, иначе - false
        /// </summary>
        public bool IsDisposed { get { return m_stream == null; } }

        /// <summary>
        /// Аутентификация как клиент
        /// </summary>
        /// <param name="host">Адрес сервера, в котором зарегистрировано приложение</param>
        /// <param name="token">Токен авторизации</param>
        public void AuthenticateAsClient(string host, string token)
        {
            // The host name must match the server certificate, since validateServerCertificate
            // accepts only a connection with no policy errors. A failed handshake throws from
            // here.
            m_stream.AuthenticateAsClient(host);
            if (m_stream.IsAuthenticated)
            {
                // The reader and writer are created only after the handshake, so the token and the
                // reply travel inside the TLS session.
                m_br = new BinaryReader(m_stream, Encoding.UTF8, true);
                m_bw = new BinaryWriter(m_stream, Encoding.UTF8, true);
                writeString(token);
                // Reads the one-byte result that AuthenticateAsServer writes after checking the
                // token.
                m_authenticated = readBool();
            }
        }

        /// <summary>
        /// Асинхронно выполняет аутентификацию как клиент
        /// </summary>
        /// <param name="host">Адрес сервера, в котором зарегистрировано приложение</param>
        /// <param name="token">Токен авторизации</param>
        /// <returns></returns>
        public async Task AuthenticateAsClientAsync(string host, string token)
        {
            // Runs the blocking handshake and exchange on a pool thread. Exceptions surface
            // through the returned task.
            await Task.Run(() =>
            {
                AuthenticateAsClient(host, token);
            });
        }

        /// <summary>
        /// Callback-метод для проверки правильности сертификата сервера
        /// </summary>
        /// <param name="sender">Объект-инициатор события</param>
        /// <param name="certificate">Сертификат сервера</param>
        /// <param name="chain">Вcпомогательная объект цепочки сертификатов</param>
        /// <param name="sslPolicyErrors">Флаги состояния SSL соединения</param>
        /// <returns>true - сертификат валиден и соединение возможно, иначе - false</returns>
        private bool validateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Any name mismatch, chain error or missing certificate rejects the connection.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Аутентификация как сервер
        /// </summary>
        /// <param name="certificate">сертификат безопасности</param>
        /// <param name="credentials">Параметры авторизации в Azure</param>
        public void AuthenticateAsServer(X509Certificate certificate, AuthCredentialsAzure credentials)
        {
            m_stream.AuthenticateAsServer(certificate);
            if (m_stream.IsAuthenticated)
            {
                // Same framing as on the client side: a big-endian two-byte length followed by
                // ASCII bytes.
                m_br = new BinaryReader(m_stream, Encoding.UTF8, true);
                m_bw = new BinaryWriter(m_stream, Encoding.UTF8, true);
                string token = readString();
                // An empty token ends the exchange here with no reply written, and m_authenticated
                // stays false.
                if (string.IsNullOrWhiteSpace(token))
                    return;
                // Only the tenant, client id and scope from the credentials take part in
                // validation. The second out value is discarded.
                if (Azure.ValidateToken(new AuthInfoAzure(credentials.TenantId, credentials.ClientId, credentials.Scope), token, out string msg, out bool _))
                {
                    // The user is read from the token only after it has passed validation.
                    m_user = Azure.GetTokenUser(token, true);
                    m_authenticated = true;
                }
                else
                {
                    // Only the validation message is logged, not the token.
                    GALVETIX.Logger.Settings.Logger.WriteLog(GALVETIX.Logger.LogSeverity.Error, "Invalid MSAL token: " + msg);
                }
                // Once a non-empty token has arrived, the reply is always sent, true or false, so
                // the client's readBool gets an answer.
                writeBool(m_authenticated);
            }
        }

        /// <summary>
        /// Асинхронная аутентификация как сервер
        /// </summary>
        /// <param name="certificate">сертификат безопасности</param>
        /// <param name="credentials">Параметры авторизации в Azure</param>
        /// <returns></returns>
        public async Task AuthenticateAsServerAsync(X509Certificate certificate, AuthCredentialsAzure credentials)
        {
            await Task.Run(() =>
            {
                AuthenticateAsServer(certificate, credentials);
            });
        }

        /// <summary>
        /// Пишет строку в базовый поток
        /// </summary>
        /// <param name="value">Строка</param>
        private void writeString(string value)
        {
            // Pushes out anything still pending so the framed string is written as one block after
            // it.
            m_bw?.Flush();
            // Encoding.ASCII replaces non-ASCII characters with '?', so the token must be pure
            // ASCII to arrive unchanged.
            byte[] sba = Encoding.ASCII.GetBytes(value);
            byte[] ba = new byte[sba.Length + 2];
            // The length fits in two bytes, so the token must stay within 65535 bytes. For
            // example, 1200 bytes gives the prefix 0x04 0xB0.
            ConverterBinaryBE.WriteUInt16(ba, 0, (ushort)sba.Length);
            Buffer.BlockCopy(sba, 0, ba, 2, sba.Length);
            m_bw?.Write(ba);
            m_bw?.Flush();
        }

        /// <summary>
        /// Читает строку из базового потока
        /// </summary>
        /// <returns>Строка</returns>
        private string readString()
        {
            byte[] sizeBytes = m_br?.ReadBytes(2);
            int size = sizeBytes != null ? ConverterBinaryBE.ReadUInt16(sizeBytes, 0) : 0;
            // A zero length means the empty string, and no body bytes follow.
            if (size == 0)
                return string.Empty;
            byte[] ba = m_br?.ReadBytes(size);
            return ba != null ? Encoding.ASCII.GetString(ba) : string.Empty;
        }

        /// <summary>
        /// Пишет логическое в базовый поток
        /// </summary>
        /// <param name="value">Логическое</param>
        private void writeBool(bool value)
        {
            m_bw?.Write(value);
            m_bw?.Flush();
        }

        /// <summary>
        /// Читает логическое из базового потока
        /// </summary>
        /// <returns>Логическое</returns>
        private bool readBool()
        {
            return m_br?.ReadBoolean() ?? false;
        }
    }

    #endregion

}
