/*
 * Holds the credential and auth-info types that the network layer turns into text or binary and
 * reads back, plus a helper for routing-table entries. The four AuthCredentials classes each
 * round-trip through a "key=value;key=value" string: ToString writes it, the static Parse reads it
 * back with keys matched case-insensitively, and IsValid says whether the needed parts are
 * present. AuthInfoAzure, AuthInfoMfa and NetworkRouteInfo write their fields to a BinaryWriter
 * and read them back in the same order, so each pair of methods must change together. AuthInfoMfa
 * passes its authenticator URI through PasswordSerializer, which pads and scrambles byte strings
 * and later restores them. NetworkRouteInfo also runs the system route tool and saves itself as
 * XML attributes.
 */
using BelneLin.Common;
using BelneLin.Common.Delegates;
using BelneLin.Network.Web;
using BelneLin.Security;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace BelneLin.Network {
    public class AuthCredentialsSrp {
        public AuthCredentialsSrp(byte[] solt, byte[] verifier) { Solt = solt; Verifier = verifier; }
        /// <summary>
        /// Derives the pair from the user name and password through SrpAuthStream, so this object
        /// keeps only the salt and verifier.
        /// </summary>
        public AuthCredentialsSrp(string userName, string password) {
            (Solt, Verifier) = SrpAuthStream.CreateVerifier(userName, password);
        }
        public byte[] Solt { get; }
        public byte[] Verifier { get; }
        /// <summary>
        /// True only when both arrays exist and are non-empty; Parse leaves an array null when its
        /// key is missing, which fails this check.
        /// </summary>
        public bool IsValid {
            get { return (Solt != null && Solt.Length > 0 && Verifier != null && Verifier.Length > 0); }
        }

        /// <summary>
        /// Base64 keeps the bytes free of ';' so Parse can split on it. Both arrays must be
        /// non-null, since Convert.ToBase64String rejects null.
        /// </summary>
        public override string ToString() {
            return "solt=" + Convert.ToBase64String(Solt) + ";verifier=" + Convert.ToBase64String(Verifier);
        }
        /// <summary>
        /// The lambda cuts each piece at its first '=', so Base64 padding stays in the value:
        /// "solt=AAA=" gives key "solt" and value "AAA=". A piece with no '=', or one starting with
        /// '=', becomes a key with an empty value.
        /// </summary>
        public static AuthCredentialsSrp Parse(string value) {
            // solt={0};verifier={1}
            List<KeyValuePair<string, string>> vs = value.StringToList(s => {
                return s.IndexOf('=') > 0
                    ? new KeyValuePair<string, string>(s.Substring(0, s.IndexOf('=')).Trim(), s.Substring(s.IndexOf('=') + 1).Trim())
                    : new KeyValuePair<string, string>(s.Trim(), string.Empty);
            }, new char[] { ';' });
            byte[] solt = null, verifier = null;
            // A key given twice keeps its last value, and unknown keys are ignored.
            foreach (KeyValuePair<string, string> kv in vs) {
                if (kv.Key.Equals("solt", StringComparison.InvariantCultureIgnoreCase))
                    solt = Convert.FromBase64String(kv.Value);
                if (kv.Key.Equals("verifier", StringComparison.InvariantCultureIgnoreCase))
                    verifier = Convert.FromBase64String(kv.Value);
            }
            return new AuthCredentialsSrp(solt, verifier);
        }
    }
    public class AuthCredentialsMfa {
        public AuthCredentialsMfa(string fixedCode, string authSecret, TimeSpan timeout) {
            FixedCode = fixedCode;
            AuthSecret = authSecret;
            Timeout = timeout;
        }
        public string FixedCode { get; }
        public string AuthSecret { get; }
        public TimeSpan Timeout { get; }
        public AuthInfoMfa Info { get; set; }
        /// <summary>
        /// Either a fixed code or a secret is enough to count as valid.
        /// </summary>
        public bool IsValid {
            get { return (!string.IsNullOrWhiteSpace(FixedCode) || !string.IsNullOrWhiteSpace(AuthSecret)); }
        }

        /// <summary>
        /// Info is written in binary and then hex-encoded, so its bytes fit into one value without
        /// a ';'.
        /// </summary>
        public override string ToString() {
            string info = string.Empty;
            if (Info != null) {
                using (MemoryStream memory = new MemoryStream()) {
                    using (BinaryWriter writer = new BinaryWriter(memory)) {
                        Info.Serialize(writer);
                        writer.Flush();
                        info = memory.ToArray().ArrayToHex();
                    }
                }
            }
            // The timeout is stored as whole seconds, so 90.7 s is written as 90.
            string value = string.Format("fixed={0};secret={1};timeout={2}", FixedCode, AuthSecret, (int)Timeout.TotalSeconds);
            if (!string.IsNullOrEmpty(info)) { value += ";info=" + info; }
            return value;
        }
        /// <summary>
        /// Missing keys leave the fixed code and secret empty and the timeout at
        /// Constants.C_WAIT_MFA. A timeout that is not a number makes int.Parse throw.
        /// </summary>
        public static AuthCredentialsMfa Parse(string value) {
            // fixed={0};secret={1};timeout={2}[;info=...]
            List<KeyValuePair<string, string>> vs = value.StringToList(s => {
                return s.IndexOf('=') > 0
                    ? new KeyValuePair<string, string>(s.Substring(0, s.IndexOf('=')).Trim(), s.Substring(s.IndexOf('=') + 1).Trim())
                    : new KeyValuePair<string, string>(s.Trim(), string.Empty);
            }, new char[] { ';' });
            string fixedCode = string.Empty, authSecret = string.Empty;
            TimeSpan timeout = Constants.C_WAIT_MFA;
            AuthInfoMfa info = null;
            foreach (KeyValuePair<string, string> kv in vs) {
                if (kv.Key.Equals("fixed", StringComparison.InvariantCultureIgnoreCase)) {
                    fixedCode = kv.Value;
                } else if (kv.Key.Equals("secret", StringComparison.InvariantCultureIgnoreCase)) {
                    authSecret = kv.Value;
                } else if (kv.Key.Equals("timeout", StringComparison.InvariantCultureIgnoreCase)) {
                    timeout = TimeSpan.FromSeconds(int.Parse(kv.Value));
                } else if (kv.Key.Equals("info", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrWhiteSpace(kv.Value)) {
                    using (MemoryStream memory = new MemoryStream(kv.Value.HexToArray())) {
                        using (BinaryReader reader = new BinaryReader(memory)) {
                            info = new AuthInfoMfa();
                            info.Deserializer(reader);
                            continue;
                        }
                    }
                }
            }
            return new AuthCredentialsMfa(fixedCode, authSecret, timeout) { Info = info };
        }
    }
    public class AuthCredentialsAzure {
        public AuthCredentialsAzure(string tenantId, string clientId, string scope, string oid) {
            TenantId = tenantId;
            ClientId = clientId;
            Scope = scope;
            Oid = oid;
        }
        public string TenantId { get; }
        public string ClientId { get; }
        public string Scope { get; }
        public string Oid { get; }
        /// <summary>
        /// All four parts must be non-blank.
        /// </summary>
        public bool IsValid {
            get {
                return !string.IsNullOrWhiteSpace(TenantId)
                    && !string.IsNullOrWhiteSpace(ClientId)
                    && !string.IsNullOrWhiteSpace(Scope)
                    && !string.IsNullOrWhiteSpace(Oid);
            }
        }

        public override string ToString() {
            return "tenantId=" + TenantId + ";clientId=" + ClientId + ";scope=" + Scope + ";oid=" + Oid;
        }
        public static AuthCredentialsAzure Parse(string value) {
            // tenantId={0};clientId={1};scope={2};oid={3}
            List<KeyValuePair<string, string>> r = value.StringToList(s => {
                return s.IndexOf('=') > 0
                    ? new KeyValuePair<string, string>(s.Substring(0, s.IndexOf('=')).Trim(), s.Substring(s.IndexOf('=') + 1).Trim())
                    : new KeyValuePair<string, string>(s.Trim(), string.Empty);
            }, new char[] { ';' });
            // When no key matches, List.Find returns a default pair whose Value is null, and ??
            // turns that into an empty string. When a key appears twice, the first match wins.
            string tenantId = r.Find(c => c.Key.Equals("tenantId", StringComparison.InvariantCultureIgnoreCase)).Value ?? string.Empty;
            string clientId = r.Find(c => c.Key.Equals("clientId", StringComparison.InvariantCultureIgnoreCase)).Value ?? string.Empty;
            string scope = r.Find(c => c.Key.Equals("scope", StringComparison.InvariantCultureIgnoreCase)).Value ?? string.Empty;
            string oid = r.Find(c => c.Key.Equals("oid", StringComparison.InvariantCultureIgnoreCase)).Value ?? string.Empty;
            return new AuthCredentialsAzure(tenantId, clientId, scope, oid);
        }
    }
    public class AuthCredentialsWindows {
        public AuthCredentialsWindows(string sid) {
            Sid = sid;
        }
        public string Sid { get; }
        public bool IsValid {
            get { return !string.IsNullOrWhiteSpace(Sid); }
        }

        public override string ToString() {
            return "sid=" + Sid;
        }
        public static AuthCredentialsWindows Parse(string value) {
            // sid={0}
            List<KeyValuePair<string, string>> r = value.StringToList(s => {
                return s.IndexOf('=') > 0
                    ? new KeyValuePair<string, string>(s.Substring(0, s.IndexOf('=')).Trim(), s.Substring(s.IndexOf('=') + 1).Trim())
                    : new KeyValuePair<string, string>(s.Trim(), string.Empty);
            }, new char[] { ';' });
            // A missing sid gives an empty string, so IsValid reports false.
            return new AuthCredentialsWindows(r.Find(c => c.Key.Equals("sid", StringComparison.InvariantCultureIgnoreCase)).Value ?? string.Empty);
        }
    }
    public class AuthInfoAzure {
        public AuthInfoAzure() { }
        public AuthInfoAzure(string tenantId, string clientId, string scope) {
            TenantId = tenantId;
            ClientId = clientId;
            Scope = scope;
        }
        public string TenantId { get; private set; }
        public string ClientId { get; private set; }
        public string Scope { get; private set; }

        /// <summary>
        /// Writes three strings in a fixed order that Deserializer reads back the same way.
        /// BinaryWriter.Write rejects a null string, so after the parameterless constructor all
        /// three must be set before this is called.
        /// </summary>
        public void Serialize(BinaryWriter writer) {
            writer.Write(TenantId);
            writer.Write(ClientId);
            writer.Write(Scope);
        }
        public void Deserializer(BinaryReader reader) {
            TenantId = reader.ReadString();
            ClientId = reader.ReadString();
            Scope = reader.ReadString();
        }
    }
    public class AuthInfoMfa {
        public bool SendToEmail { get; set; } = false;
        public string Email { get; set; } = string.Empty;
        public bool SendToPhone { get; set; } = false;
        public string Phone { get; set; } = string.Empty;
        public bool SendToAuthentificator { get; set; } = false;
        public string AuthentificatorUri { get; set; } = string.Empty;

        /// <summary>
        /// Each flag is written before its value, and the value only when the flag is set, so
        /// Deserializer reads a value only after a true flag. The authenticator URI goes through
        /// PasswordSerializer instead of being written as a plain string.
        /// </summary>
        public void Serialize(BinaryWriter writer) {
            writer.Write(SendToEmail);
            if (SendToEmail) { writer.Write(Email); }
            writer.Write(SendToPhone);
            if (SendToPhone) { writer.Write(Phone); }
            writer.Write(SendToAuthentificator);
            if (SendToAuthentificator) { PasswordSerializer.Instance.Serialize(writer, AuthentificatorUri); }
        }
        /// <summary>
        /// A field whose flag is false keeps its default empty string.
        /// </summary>
        public void Deserializer(BinaryReader reader) {
            SendToEmail = reader.ReadBoolean();
            if (SendToEmail) { Email = reader.ReadString(); }
            SendToPhone = reader.ReadBoolean();
            if (SendToPhone) { Phone = reader.ReadString(); }
            SendToAuthentificator = reader.ReadBoolean();
            if (SendToAuthentificator) { AuthentificatorUri = PasswordSerializer.Instance.Deserialize(reader); }
        }
    }
    /// <summary>
    /// Turns strings into padded, scrambled bytes and back again. Serialize and Deserialize frame
    /// the bytes with a 16-bit length inside a binary stream, while Encrypt and Decrypt carry them
    /// as Base64 text. Callers share the single Instance.
    /// </summary>
    public class PasswordSerializer {
        public void Serialize(BinaryWriter writer, string value) {
            if (value == null) { value = string.Empty; }
            byte[] bytes = encode(Encoding.UTF8.GetBytes(value));
            // The length prefix lets Deserialize read exactly this block and nothing more.
            writer.Write((ushort)bytes.Length);
            writer.Write(bytes);
        }
        public string Deserialize(BinaryReader reader) {
            int length = reader.ReadUInt16();
            byte[] data = reader.ReadBytes(length);
            return Encoding.UTF8.GetString(decode(data));
        }
        public string Encrypt(string value) {
            // Blank or whitespace input gives empty output without encoding anything; Decrypt
            // mirrors this.
            if (string.IsNullOrWhiteSpace(value)) { return string.Empty; }
            return Convert.ToBase64String(encode(Encoding.UTF8.GetBytes(value)));
        }
        public string Decrypt(string value) {
            if (string.IsNullOrWhiteSpace(value)) { return string.Empty; }
            return Encoding.UTF8.GetString(decode(Convert.FromBase64String(value)));
        }

        /// <summary>
        /// Builds a buffer of at least 16 bytes, a multiple of 8, laid out as random filler, a zero
        /// marker, then the data. For 10 bytes, 15 is not above 16, so the size is 16, restLength
        /// is 5, filler sits at 0-4, the zero at 5 and the data at 6-15. For 20 bytes the size
        /// grows 16, 24, 32, giving restLength 11.
        /// </summary>
        byte[] encode(byte[] data) {
            int inputLength = 16;
            while ((data.Length + 5) > inputLength) { inputLength += 8; }
            byte[] bytesResult = new byte[inputLength];
            int restLength = inputLength - data.Length - 1;
            // Random is not thread-safe, so the shared instance is locked. Filler bytes run from 1
            // to 254 and are never zero, so after unmasking the marker is the first zero.
            lock (m_random) {
                for (int i = 0; i < restLength; i++) { bytesResult[i] = (byte)m_random.Next(1, 255); }
            }
            System.Buffer.BlockCopy(data, 0, bytesResult, restLength + 1, data.Length);
            // Masks every byte after the first with the first filler byte; decode undoes this with
            // the same byte.
            for (int j = 1; j < bytesResult.Length; j++) { bytesResult[j] ^= bytesResult[0]; }
            encode(bytesResult, 0, bytesResult, 0, bytesResult.Length);
            return bytesResult;
        }
        /// <summary>
        /// Treats each 8-byte block as two big-endian words and runs 32 rounds on it. Each round
        /// adds DELTA to sum and mixes each word into the other using the four keys. encode calls
        /// this in place on its own buffer.
        /// </summary>
        void encode(byte[] data, int dataOffset, byte[] result, int resultOffset, int length) {
            uint DELTA = 2654435769U;
            for (int i = 0; i < length; i += 8) {
                uint v0 = readInt(data, i + dataOffset), v1 = readInt(data, i + dataOffset + 4);
                uint sum = 0;
                for (int z = 0; z < 32; z++) {
                    sum += DELTA;
                    v0 += ((v1 << 4) + k0) ^ (v1 + sum) ^ ((v1 >> 5) + k1);
                    v1 += ((v0 << 4) + k2) ^ (v0 + sum) ^ ((v0 >> 5) + k3);
                }
                writeInt(result, i + resultOffset, v0); writeInt(result, i + resultOffset + 4, v1);
            }
        }
        /// <summary>
        /// Reverses encode in place on the given array: it undoes the rounds, unmasks with byte 0,
        /// then skips past the first zero (the marker) and returns the bytes that follow.
        /// </summary>
        byte[] decode(byte[] data) {
            this.decode(data, 0, data, 0, data.Length);
            for (int i = 1; i < data.Length; i++) { data[i] ^= data[0]; }
            int index = System.Array.IndexOf(data, (byte)0);
            byte[] bytes = new byte[data.Length - index - 1];
            System.Buffer.BlockCopy(data, index + 1, bytes, 0, bytes.Length);
            return bytes;
        }
        void decode(byte[] data, int dataOffset, byte[] result, int resultOffset, int length) {
            for (int i = 0; i < length; i += 8) {
                uint v0 = readInt(data, i + dataOffset), v1 = readInt(data, i + dataOffset + 4);
                // Starts at DELTA times 32, wrapped to 32 bits, which is the sum encode reaches
                // after its last round. Stepping it back each round undoes the rounds in reverse
                // order.
                uint sum = 3337565984U;
                uint DELTA = 2654435769U;
                for (int z = 0; z < 32; z++) {
                    v1 -= ((v0 << 4) + k2) ^ (v0 + sum) ^ ((v0 >> 5) + k3);
                    v0 -= ((v1 << 4) + k0) ^ (v1 + sum) ^ ((v1 >> 5) + k1);
                    sum -= DELTA;
                }
                writeInt(result, i + resultOffset, v0); writeInt(result, i + resultOffset + 4, v1);
            }
        }
        /// <summary>
        /// Reads 4 bytes big-endian and reads positions past the end as 1. Buffers built by encode
        /// are a multiple of 8, so their full blocks never reach that case.
        /// </summary>
        uint readInt(byte[] data, int offset) {
            uint result = 0;
            for (int i = 0; i < 4; i++) {
                result = result << 8;
                if ((offset + i) < data.Length) { result |= data[offset + i]; } else { result |= (uint)1; }
            }
            return result;
        }
        /// <summary>
        /// Writes big-endian and drops any byte that would fall past the end of the array.
        /// </summary>
        void writeInt(byte[] data, int offset, uint value) {
            for (int i = 0; i < 4; i++) {
                if ((offset + 3 - i) < data.Length) { data[offset + 3 - i] = (byte)(value & 0xFF); }
                value = value >> 8;
            }
        }
        private uint k0 = 1984141505U, k1 = 3985180004U, k2 = 4263868588U,
            k3 = 1061190114U;

        /// <summary>
        /// One Random is shared by all instances, which is why encode locks it.
        /// </summary>
        static readonly System.Random m_random = new System.Random();
        public static PasswordSerializer Instance { get; } = new PasswordSerializer();
    }
    /// <summary>
    /// Pairs an HTTP request with the id of the client it came from.
    /// </summary>
    public class NetworkHttpCommand {
        public NetworkHttpCommand(int clientId, HttpRequest request) {
            ClientId = clientId;
            Request = request;
        }

        public int ClientId { get; private set; }
        public HttpRequest Request { get; private set; }
    }
    public class NetworkRouteInfo {
        private IPAddress m_address = IPAddress.None;
        private IPAddress m_mask = IPAddress.Parse("255.0.0.0");
        private IPAddress m_gateway = IPAddress.None;

        public NetworkRouteInfo() { }
        public NetworkRouteInfo(IPAddress address, IPAddress mask, IPAddress gateway) {
            m_address = address;
            m_mask = mask;
            m_gateway = gateway;
        }
        public NetworkRouteInfo(NetworkRouteInfo source) {
            m_address = source.m_address;
            m_mask = source.m_mask;
            m_gateway = source.m_gateway;
        }

        public IPAddress Address { get { return m_address; } set { m_address = value; } }
        public IPAddress Mask { get { return m_mask; } set { m_mask = value; } }
        public IPAddress Gateway { get { return m_gateway; } set { m_gateway = value; } }
        /// <summary>
        /// Runs the system route tool twice on one Process object: first to delete any route to
        /// Address, then to add it with Mask and Gateway. Each run waits up to 10 seconds. The
        /// returned text gives each argument line followed by that run's error output.
        /// </summary>
        public string RegisterRoute() {
            StringBuilder result = new StringBuilder(255);
            string deleteCommand = @"delete {0}";
            string changeCommand = @"add {0} mask {1} {2}";
            string addTo = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "route.exe");

            ProcessStartInfo start = new ProcessStartInfo();
            start.FileName = addTo;
            Process process = new Process();
            process.StartInfo = start;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.UseShellExecute = false;

            process.StartInfo.Arguments = string.Format(deleteCommand, Address);
            if (process.Start()) { process.WaitForExit(10000); }
            result.AppendLine(process.StartInfo.Arguments);
            result.AppendLine(process.StandardError.ReadToEnd());

            process.StartInfo.Arguments = string.Format(changeCommand, Address, Mask, Gateway);
            if (process.Start()) { process.WaitForExit(10000); }
            result.AppendLine(process.StartInfo.Arguments);
            result.AppendLine(process.StandardError.ReadToEnd());
            return result.ToString();
        }
        /// <summary>
        /// Runs only the delete step of RegisterRoute and returns the same log format.
        /// </summary>
        public string UnregisterRoute() {
            StringBuilder result = new StringBuilder(255);
            string deleteCommand = @"delete {0}";
            string addTo = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "route.exe");

            ProcessStartInfo start = new ProcessStartInfo();
            start.FileName = addTo;
            Process process = new Process();
            process.StartInfo = start;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.UseShellExecute = false;

            process.StartInfo.Arguments = string.Format(deleteCommand, Address);
            if (process.Start()) { process.WaitForExit(10000); }
            result.AppendLine(process.StartInfo.Arguments);
            result.AppendLine(process.StandardError.ReadToEnd());
            return result.ToString();
        }
        /// <summary>
        /// The order address, mask, gateway must match Deserialize.
        /// </summary>
        public void Serialize(BinaryWriter writer) {
            writer.SerializeIPAddress(m_address);
            writer.SerializeIPAddress(m_mask);
            writer.SerializeIPAddress(m_gateway);
        }
        public void Deserialize(BinaryReader reader) {
            m_address = reader.DeserializeIPAddress();
            m_mask = reader.DeserializeIPAddress();
            m_gateway = reader.DeserializeIPAddress();
        }
        public void Serialize(XmlElement node) {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Address", m_address);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Mask", m_mask);
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "Gateway", m_gateway);
        }
        /// <summary>
        /// Current values serve as fallbacks when an attribute is missing. Text that does not parse
        /// makes IPAddress.TryParse set the field to null.
        /// </summary>
        public void Deserialize(XmlElement node) {
            IPAddress.TryParse(node.GetAttributeValue("Address", m_address.ToString()), out m_address);
            IPAddress.TryParse(node.GetAttributeValue("Mask", m_mask.ToString()), out m_mask);
            IPAddress.TryParse(node.GetAttributeValue("Gateway", m_gateway.ToString()), out m_gateway);
        }
    }
}
