using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BelneLin.Common
{
    /// <summary>
    /// Encrypts short secrets (passwords, user names) kept in configuration text. The AES key is
    /// the SHA-256 of the given key string; the result is Base64 of a fresh IV followed by the
    /// AES-CBC cipher text. Null or empty text stays empty.
    /// </summary>
    public static class DefaultCrypter
    {
        public static string Encrypt(string key, string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            using (Aes aes = create(key))
            {
                aes.GenerateIV();
                using (MemoryStream memory = new MemoryStream())
                {
                    memory.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(memory, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(value);
                        crypto.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(memory.ToArray());
                }
            }
        }

        public static string Decrypt(string key, string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            byte[] data = Convert.FromBase64String(value);
            using (Aes aes = create(key))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes create(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? string.Empty));
            return aes;
        }
    }
}
