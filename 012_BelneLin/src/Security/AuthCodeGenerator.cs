using System;
using System.Security.Cryptography;
using System.Text;

namespace BelneLin.Security
{
    /// <summary>
    /// Time-based one-time codes (RFC 6238) of an authenticator app: HMAC-SHA1 of the 30-second
    /// step number under the user's Base32 secret, cut to six digits. A code of the step before
    /// or after the current one is accepted too, for clock drift.
    /// </summary>
    public class AuthCodeGenerator
    {
        private const string C_BASE32 = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";
        private readonly byte[] m_key;

        /// <param name="secret">Base32 secret shared with the authenticator</param>
        /// <param name="userName">The user the secret belongs to; the code does not depend on it</param>
        public AuthCodeGenerator(string secret, string userName)
        {
            m_key = fromBase32(secret);
        }

        public bool ValidateCode(string code)
        {
            if (string.IsNullOrWhiteSpace(code)) return false;
            long step = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds / 30;
            for (long i = step - 1; i <= step + 1; i++)
                if (getCode(i) == code.Trim()) return true;
            return false;
        }

        private string getCode(long step)
        {
            byte[] counter = BitConverter.GetBytes(step);
            if (BitConverter.IsLittleEndian) Array.Reverse(counter);
            byte[] hash;
            using (HMACSHA1 hmac = new HMACSHA1(m_key))
                hash = hmac.ComputeHash(counter);
            int offset = hash[hash.Length - 1] & 0x0F;
            int value = ((hash[offset] & 0x7F) << 24) | (hash[offset + 1] << 16) | (hash[offset + 2] << 8) | hash[offset + 3];
            return (value % 1000000).ToString("D6");
        }

        private static byte[] fromBase32(string text)
        {
            text = (text ?? string.Empty).Trim().TrimEnd('=').Replace(" ", string.Empty).ToUpperInvariant();
            byte[] result = new byte[text.Length * 5 / 8];
            int buffer = 0, bits = 0, index = 0;
            foreach (char c in text)
            {
                int value = C_BASE32.IndexOf(c);
                if (value < 0) throw new FormatException("Invalid Base32 secret");
                buffer = (buffer << 5) | value;
                bits += 5;
                if (bits >= 8)
                {
                    result[index++] = (byte)(buffer >> (bits - 8));
                    bits -= 8;
                }
            }
            return result;
        }
    }
}
