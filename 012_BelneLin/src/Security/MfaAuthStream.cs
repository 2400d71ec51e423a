using BelneLin.Exceptions;
using BelneLin.Properties;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace BelneLin.Security
{
    #region MfaAuthStream

    /// <summary>
    /// Предоставляет поток для передачи MFA информации
    /// </summary>
    public class MfaAuthStream : IDisposable
    {
        /// <summary>
        /// Внутренний поток
        /// </summary>
        private Stream m_stream;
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
        /// Флаг, указывающий на необходимость оставлять внутренний поток открытым
        /// </summary>
        private bool m_leaveInnerStreamOpen = true;

        /// <summary>
        /// Создает экземпляр на базе указанного потока
        /// </summary>
        /// <param name="stream">Внутренний поток</param>
        /// <param name="leaveInnerStreamOpen">Специальный флаг, указывающий на необходимость оставлять внутренний поток (stream) при освобождении потока-обертки открытым</param>
        public MfaAuthStream(Stream stream, bool leaveInnerStreamOpen = true)
        {
            // The exchange goes over the given stream as is, so any encryption has to come from
            // that stream.
            m_stream = stream;
            m_leaveInnerStreamOpen = leaveInnerStreamOpen;
            // Opened with leaveOpen true. Whether the inner stream closes is decided only in
            // Dispose, by m_leaveInnerStreamOpen.
            m_br = new BinaryReader(stream, Encoding.UTF8, true);
            m_bw = new BinaryWriter(stream, Encoding.UTF8, true);
        }

        #region IDisposable Support

        /// <summary>
        /// Освобождает ресурсы
        /// </summary>
        public void Dispose()
        {
            m_br?.Dispose();
            m_br = null;
            m_bw?.Dispose();
            m_bw = null;
            // The inner stream is closed only when the caller asked for it. Either way, m_stream
            // is cleared so IsDisposed reads true.
            if (!m_leaveInnerStreamOpen)
            {
                try
                {
                    m_stream?.Dispose();
                }
                catch
                {
                }
            }
            m_stream = null;
        }

        #endregion

        /// <summary>
        /// Возвращает текущее состояния аутентификации
        /// </summary>
        public bool IsAuthenticated { get { return m_authenticated; } }

        /// <summary>
        /// Возвращает флаг используемости. true - объект был освобожден и не может быть использован, иначе - false
        /// </summary>
        public bool IsDisposed { get { return m_stream == null; } }

        /// <summary>
        /// Аутентификация как клиент
        /// </summary>
        /// <param name="code">Код подтверждения</param>
        public void AuthenticateAsClient(string code)
        {
            writeString(code);
            // An empty code is still sent, as a zero-length prefix, but no reply is awaited: the
            // server throws on an empty code without writing one. Each call reads one reply, so a
            // client retries by calling again.
            if (!string.IsNullOrWhiteSpace(code))
                m_authenticated = readBool();
        }

        /// <summary>
        /// Асинхронно выполняет аутентификацию как клиент
        /// </summary>
        /// <returns></returns>
        public async Task AuthenticateAsClientAsync(string code)
        {
            await Task.Run(() =>
            {
                AuthenticateAsClient(code);
            });
        }

        /// <summary>
        /// Аутентификация как сервер
        /// </summary>
        /// <param name="fixedCode">Код подтверждения, который считается валидным, или empty</param>
        /// <param name="userName">Имя пользователя</param>
        /// <param name="secret">Секретный ключ для генератора кода подтверждения</param>
        public void AuthenticateAsServer(string fixedCode, string userName, string secret)
        {
            // count starts at 1 and grows on each failure, so the fifth wrong code throws instead
            // of being answered. The first four each get a false reply.
            int count = 1;
            // The loop repeats until a code passes, or until Dispose clears m_stream from another
            // thread.
            while (!m_authenticated && m_stream != null)
            {
                bool auth = false;
                string code;
                try
                {
                    // A closed connection makes the read throw, typically EndOfStreamException.
                    // The loop then ends quietly with m_authenticated false.
                    code = readString();
                }
                catch
                {
                    //Клиент отключился
                    break;
                }
                // An empty code throws at once, without a reply and without counting as an
                // attempt.
                if (string.IsNullOrWhiteSpace(code))
                    throw new NSException(Exceptions.ExceptionCodes.InvalidAuthorization, 
                        Resources.Error_MFA_Required);
                //Проверка выполняется, только если код для проверки был определен
                if (!auth
                    && !string.IsNullOrWhiteSpace(fixedCode))
                    auth = fixedCode == code;
                //Проверка выполняется, только если код для проверки был определен,
                // т.к. однажды может выполнить 1 раз проверку перед вызовом
                if (!auth
                    && !string.IsNullOrWhiteSpace(secret))
                    auth = new AuthCodeGenerator(secret, userName).ValidateCode(code);
                // The fixed code is tried first, then the generator. Either one alone is enough,
                // and if both are empty no code can pass.
                if (!auth)
                {
                    count++;
                    if (count > 5)
                        throw new NSException(Exceptions.ExceptionCodes.InvalidAuthorization, 
                            Resources.Error_MFA_AttemptExceed);
                }
                // A reply goes out after every counted attempt so the client can decide whether to
                // send another code.
                writeBool(auth);
                m_authenticated = auth;
            }
        }

        /// <summary>
        /// Асинхронная аутентификация как сервер
        /// </summary>
        /// <param name="fixedCode">Код подтверждения, который считается валидным, или empty</param>
        /// <param name="userName">Имя пользователя</param>
        /// <param name="secret">Секретный ключ для генератора кода подтверждения</param>
        /// <returns></returns>
        public async Task AuthenticateAsServerAsync(string fixedCode, string userName, string secret)
        {
            await Task.Run(() =>
            {
                AuthenticateAsServer(fixedCode, userName, secret);
            });
        }

        /// <summary>
        /// Пишет строку в базовый поток
        /// </summary>
        /// <param name="value">Строка</param>
        private void writeString(string value)
        {
            m_bw.Flush();
            byte[] sba = Encoding.ASCII.GetBytes(value);
            byte[] ba = new byte[sba.Length + 1];
            // The length prefix is a single byte, so a code must stay within 255 ASCII bytes. For
            // example, "123456" goes out as 0x06 followed by six bytes.
            ba[0] = (byte)sba.Length;
            Buffer.BlockCopy(sba, 0, ba, 1, sba.Length);
            m_bw?.Write(ba);
            m_bw?.Flush();
        }

        /// <summary>
        /// Читает строку из базового потока
        /// </summary>
        /// <returns>Строка</returns>
        private string readString()
        {
            // Reads the one-byte length written by writeString. A zero length returns an empty
            // string without reading further.
            int size = m_br?.ReadByte() ?? 0;
            if (size == 0)
                return string.Empty;
            byte[] ba = m_br?.ReadBytes(size) ?? null;
            return Encoding.ASCII.GetString(ba);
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

    #region PasswordRules

    /// <summary>
    /// Правила пароля
    /// </summary>
    public class PasswordRules
    {
        /// <summary>
        /// Мимнимальная длина
        /// </summary>
        public int MinLength { get; set; } = 3;

        /// <summary>
        /// требование большего и меньшего регистров
        /// </summary>
        public bool RequireDiffCase { get; set; }

        /// <summary>
        /// Требование цифр
        /// </summary>
        public bool RequireDigit { get; set; }

        /// <summary>
        /// Требование спецсимволов
        /// </summary>
        public bool RequireSpecial { get; set; }

        /// <summary>
        /// Возвращает текстовое описание
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The minimum length line is always present and takes MinLength as the format
            // argument. Each enabled requirement adds one more "- " line, with no trailing
            // newline. For example, MinLength 8 with RequireDigit gives two lines.
            string ret = "- " + string.Format(Properties.Resources.Info_PassRequireMinLength, MinLength);
            if (RequireDiffCase)
                ret += Environment.NewLine + "- " + Properties.Resources.Info_PassRequireUpLowCase;
            if (RequireDigit)
                ret += Environment.NewLine + "- " + Properties.Resources.Info_PassRequireDigits;
            if (RequireSpecial)
                ret += Environment.NewLine + "- " + Properties.Resources.Info_PassRequireSpecial;
            return ret;
        }
    }

    #endregion

}
