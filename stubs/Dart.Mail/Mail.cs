// Stand-in for the Dart.Mail library (PowerTCP Mail for .NET): the members 012's notification code
// calls. SMTP is handed on to System.Net.Mail.SmtpClient; POP3 and IMAP are minimal line clients.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Dart.Mail
{
    public enum Authentication { Auto, Anonymous, Login, Plain, NTLM, CramMd5, Clear, OAuth2 }

    /// <summary>None, STARTTLS (Explicit) or TLS from the first byte (Implicit).</summary>
    public enum Security { None, Explicit, Implicit }

    public class MailSession
    {
        public string RemoteHost { get; set; } = string.Empty;
        public int RemotePort { get; set; }
        public string Username { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public Authentication Authentication { get; set; } = Authentication.Auto;
        public Security Security { get; set; }
    }

    /// <summary>
    /// Sends through System.Net.Mail, which knows STARTTLS only: Implicit is refused, and so is
    /// OAuth2 (no XOAUTH2 there).
    /// </summary>
    public class Smtp : IDisposable
    {
        public MailSession Session { get; set; } = new MailSession();

        public void Send(MailMessage message)
        {
            if (Session.Security == Security.Implicit || Session.Authentication == Authentication.OAuth2)
                throw new NotSupportedException("System.Net.Mail supports neither implicit TLS nor OAuth2");
            using (var client = new SmtpClient(Session.RemoteHost, Session.RemotePort))
            {
                client.EnableSsl = Session.Security == Security.Explicit;
                if (Session.Authentication != Authentication.Anonymous && !string.IsNullOrEmpty(Session.Username))
                    client.Credentials = new NetworkCredential(Session.Username, Session.Password);
                client.Send(message);
            }
        }

        public void Dispose() { }
    }

    /// <summary>
    /// A text-line mail protocol connection (POP3 and IMAP).
    /// </summary>
    public abstract class LineClient : IDisposable
    {
        private TcpClient m_tcp;
        private StreamReader m_reader;
        private Stream m_stream;

        public MailSession Session { get; set; } = new MailSession();

        protected void Open()
        {
            m_tcp = new TcpClient(Session.RemoteHost, Session.RemotePort);
            m_stream = m_tcp.GetStream();
            if (Session.Security != Security.None)
            {
                var ssl = new SslStream(m_stream);
                ssl.AuthenticateAsClient(Session.RemoteHost);
                m_stream = ssl;
            }
            m_reader = new StreamReader(m_stream, Encoding.ASCII);
        }

        protected void Write(string line)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(line + "\r\n");
            m_stream.Write(bytes, 0, bytes.Length);
        }

        protected string ReadLine()
        {
            return m_reader.ReadLine() ?? throw new IOException("Connection closed by " + Session.RemoteHost);
        }

        public void Dispose()
        {
            m_reader?.Dispose();
            m_tcp?.Close();
        }
    }

    public class Pop : LineClient
    {
        /// <summary>Connects and logs in (USER/PASS); returns the number of messages.</summary>
        public int Connect()
        {
            Open();
            Expect(ReadLine());
            if (Session.Authentication != Authentication.Anonymous)
            {
                Command("USER " + Session.Username);
                Command("PASS " + Session.Password);
            }
            return int.Parse(Command("STAT").Split(' ')[1]);
        }

        /// <summary>The raw text of message number (1-based).</summary>
        public string Retrieve(int number)
        {
            Command("RETR " + number);
            var sb = new StringBuilder();
            for (string line = ReadLine(); line != "."; line = ReadLine())
                sb.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
            return sb.ToString();
        }

        public void Delete(int number) => Command("DELE " + number);

        public void Close() => Command("QUIT");

        private string Command(string line)
        {
            Write(line);
            return Expect(ReadLine());
        }

        private static string Expect(string reply)
        {
            if (!reply.StartsWith("+OK"))
                throw new IOException("POP3: " + reply);
            return reply;
        }
    }

    public class Imap : LineClient
    {
        private int m_tag;

        /// <summary>Connects, logs in and selects INBOX.</summary>
        public void Connect()
        {
            Open();
            ReadLine();
            Command("LOGIN " + Quote(Session.Username) + " " + Quote(Session.Password));
            Command("SELECT INBOX");
        }

        /// <summary>Sequence numbers of the unseen messages.</summary>
        public List<int> SearchUnseen()
        {
            var result = new List<int>();
            foreach (string line in Command("SEARCH UNSEEN"))
                if (line.StartsWith("* SEARCH"))
                    foreach (string n in line.Substring(8).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        result.Add(int.Parse(n));
            return result;
        }

        /// <summary>The raw text of the message; marks it seen.</summary>
        public string Retrieve(int number)
        {
            var sb = new StringBuilder();
            bool inBody = false;
            foreach (string line in Command("FETCH " + number + " BODY[]"))
            {
                if (!inBody) { inBody = Regex.IsMatch(line, @"^\* \d+ FETCH"); continue; }
                sb.Append(line).Append("\r\n");
            }
            string text = sb.ToString();
            int end = text.LastIndexOf(")\r\n", StringComparison.Ordinal);
            return end >= 0 ? text.Substring(0, end) : text;
        }

        public void Close() => Command("LOGOUT");

        private List<string> Command(string command)
        {
            string tag = "A" + (++m_tag);
            Write(tag + " " + command);
            var lines = new List<string>();
            for (string line = ReadLine(); ; line = ReadLine())
            {
                if (line.StartsWith(tag + " "))
                {
                    if (!line.StartsWith(tag + " OK"))
                        throw new IOException("IMAP: " + line);
                    return lines;
                }
                lines.Add(line);
            }
        }

        private static string Quote(string s) => "\"" + (s ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
    }

    /// <summary>
    /// Reads a raw RFC 5322 message: From, To, Subject, Date and the first text/plain part
    /// (base64 and quoted-printable decoded).
    /// </summary>
    public static class MessageParser
    {
        public static MailMessage Parse(string raw, out DateTime date)
        {
            var message = new MailMessage();
            var headers = ReadHeaders(ref raw);
            date = DateTime.TryParse(Get(headers, "date"), out DateTime d) ? d : DateTime.Now;
            if (TryAddress(Get(headers, "from"), out MailAddress from)) message.From = from;
            foreach (string to in Get(headers, "to").Split(','))
                if (TryAddress(to, out MailAddress address)) message.To.Add(address);
            message.Subject = DecodeWords(Get(headers, "subject"));
            message.Body = BodyText(headers, raw);
            return message;
        }

        private static Dictionary<string, string> ReadHeaders(ref string text)
        {
            var headers = new Dictionary<string, string>();
            int end = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string head = end < 0 ? text : text.Substring(0, end);
            text = end < 0 ? string.Empty : text.Substring(end + 4);
            string name = null;
            foreach (string line in head.Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                if ((line.StartsWith(" ") || line.StartsWith("\t")) && name != null) { headers[name] += " " + line.Trim(); continue; }
                int colon = line.IndexOf(':');
                if (colon <= 0) continue;
                name = line.Substring(0, colon).Trim().ToLowerInvariant();
                headers[name] = line.Substring(colon + 1).Trim();
            }
            return headers;
        }

        private static string Get(Dictionary<string, string> headers, string name) => headers.TryGetValue(name, out string v) ? v : string.Empty;

        private static bool TryAddress(string text, out MailAddress address)
        {
            try { address = new MailAddress(DecodeWords(text.Trim())); return true; }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException) { address = null; return false; }
        }

        private static string BodyText(Dictionary<string, string> headers, string body)
        {
            string type = Get(headers, "content-type");
            Match boundary = Regex.Match(type, "boundary=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
            if (type.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && boundary.Success)
            {
                foreach (string part in body.Split(new[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None))
                {
                    string p = part.TrimStart('\r', '\n');
                    var partHeaders = ReadHeaders(ref p);
                    string partType = Get(partHeaders, "content-type");
                    if (partType.StartsWith("text/plain", StringComparison.OrdinalIgnoreCase) || partType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
                        return BodyText(partHeaders, p);
                }
                return string.Empty;
            }
            Encoding charset = Charset(type);
            switch (Get(headers, "content-transfer-encoding").ToLowerInvariant())
            {
                case "base64": return charset.GetString(Convert.FromBase64String(Regex.Replace(body, @"\s", "")));
                case "quoted-printable": return charset.GetString(QuotedPrintable(body.Replace("=\r\n", "")));
                default: return body.TrimEnd('\r', '\n');
            }
        }

        private static Encoding Charset(string contentType)
        {
            Match m = Regex.Match(contentType, "charset=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
            try { return m.Success ? Encoding.GetEncoding(m.Groups[1].Value) : Encoding.UTF8; }
            catch (ArgumentException) { return Encoding.UTF8; }
        }

        private static byte[] QuotedPrintable(string text)
        {
            var bytes = new List<byte>();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '=' && i + 2 < text.Length && Uri.IsHexDigit(text[i + 1]) && Uri.IsHexDigit(text[i + 2]))
                {
                    bytes.Add(Convert.ToByte(text.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else bytes.Add((byte)text[i]);
            }
            return bytes.ToArray();
        }

        /// <summary>RFC 2047 encoded words (=?charset?B|Q?text?=).</summary>
        private static string DecodeWords(string text)
        {
            return Regex.Replace(text, @"=\?([^?]+)\?([BbQq])\?([^?]*)\?=", m =>
            {
                Encoding charset = Charset("charset=" + m.Groups[1].Value);
                return m.Groups[2].Value.ToUpperInvariant() == "B"
                    ? charset.GetString(Convert.FromBase64String(m.Groups[3].Value))
                    : charset.GetString(QuotedPrintable(m.Groups[3].Value.Replace('_', ' ')));
            });
        }
    }
}
