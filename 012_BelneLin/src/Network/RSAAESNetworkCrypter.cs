/*
 * Sets up a per-connection AES key through an RSA key exchange, then wraps and unwraps byte
 * payloads with that key. AddClient creates or reuses an RSA key pair for a client id and returns
 * its public exponent and modulus. A peer passes those bytes to AddServer, which generates an AES
 * key, stores it under id 1 and returns it RSA-encrypted. SetClientsKey decrypts that reply with
 * the stored RSA key and files the AES key under the client id. Until AddServer or SetClientsKey
 * has run, Encrypt and Decrypt return their input unchanged; encrypted messages carry a 4-byte IV
 * length, the IV, then the ciphertext.
 */
using BelneLin.Common;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace BelneLin.Network
{
    public class RSAAESNetworkCrypter : ICrypter
    {
        /// <summary>
        /// AES keys by client id; AddServer stores its key under id 1, which Encrypt and Decrypt
        /// use when no id is given.
        /// </summary>
        private Dictionary<int, Aes> m_clients = new Dictionary<int, Aes>();
        /// <summary>
        /// RSA key pairs from AddClient, kept so SetClientsKey can decrypt the AES key that comes
        /// back for the same id.
        /// </summary>
        private Dictionary<int, RSACryptoServiceProvider> m_connectingClients = new Dictionary<int, RSACryptoServiceProvider>();
        private bool m_canCrypt = false;

        public byte[] AddClient(int clientId)
        {
            // A repeated call for the same id returns the existing public key, so Add below never
            // meets a duplicate id.
            if (m_connectingClients.ContainsKey(clientId))
            {
                return GetPKey(m_connectingClients[clientId].ExportParameters(false));
            }
            RSACryptoServiceProvider clientRsa = new RSACryptoServiceProvider();
            m_connectingClients.Add(clientId, clientRsa);
            return GetPKey(clientRsa.ExportParameters(false));
        }

        public byte[] AddServer(byte[] data)
        {
            Aes aes = Aes.Create();
            aes.GenerateKey();
            byte[] result = aes.Key;
            // Dictionary.Add throws ArgumentException if id 1 is already present, as on a second
            // AddServer call for this instance.
            m_clients.Add(1, aes);

            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            RSAParameters key = GetPKey(data);
            rsa.ImportParameters(key);

            // Passing false selects PKCS#1 v1.5 padding; SetClientsKey decrypts with the same
            // setting.
            byte[] ret = rsa.Encrypt(result, false);
            m_canCrypt = true;

            return ret;
        }

        public void SetClientsKey(int clientId, byte[] data)
        {
            // Removing any earlier key lets the same id be given a new key.
            if(m_clients.ContainsKey(clientId))
            {
                m_clients.Remove(clientId);
            }
            Aes aes = Aes.Create();

            // Throws KeyNotFoundException if AddClient was never called for this id.
            RSACryptoServiceProvider rsa = m_connectingClients[clientId];
            aes.Key = rsa.Decrypt(data, false);
            m_clients.Add(clientId, aes);
            m_canCrypt = true;
        }

        public byte[] Decrypt(byte[] data, int? id = null)
        {
            if (!m_canCrypt)
            {
                return data;
            }
            if(!id.HasValue)
            {
                id = 1;
            }
            // Data passes through unchanged when no key exists, or when several exist and none
            // matches the id. With exactly one key the id is ignored: with only key 1 stored,
            // Decrypt(data, 7) still uses it.
            if((m_clients.Count > 1 && !m_clients.ContainsKey(id.Value)) || m_clients.Count == 0)
            {
                return data;
            }

            Aes aes;
            if (m_clients.Count == 1)
            {
                aes = m_clients.Last().Value;
            }
            else
            {
                aes = m_clients[id.Value];
            }
            
            byte[] result;
            int IVSize;
            byte[] IV;
            IVSize = ConverterBinaryLE.ReadInt32(data, 0);
            IV = new byte[IVSize];
            System.Buffer.BlockCopy(data, 4, IV, 0, IV.Length);

            // The IV length must equal the AES block size in bytes (128 / 8 = 16); otherwise the
            // data is returned as is.
            if (IVSize != aes.BlockSize / 8)
            {
                return data;
            }
            aes.IV = IV;
            ICryptoTransform dec = aes.CreateDecryptor();
            using (MemoryStream ms = new MemoryStream(data, 4 + IV.Length, data.Length - 4 - IV.Length))
            {
                using (CryptoStream cs = new CryptoStream(ms, dec, CryptoStreamMode.Read))
                {
                    using (BinaryReader br = new BinaryReader(cs))
                    {
                        // The count asked for is the ciphertext length, which is the most the
                        // plaintext can be; ReadBytes stops at the end of the stream, so 32
                        // ciphertext bytes holding 20 padded bytes of data return 20.
                        result = br.ReadBytes(data.Length - 4 - IV.Length);
                    }
                }
            }
            return result;
        }

        public string Decrypt(string value, int? id = null)
        {
            throw new System.NotImplementedException();
        }

        public byte[] Encrypt(byte[] data, int? id = null)
        {
            if (!m_canCrypt)
            {
                return data;
            }
            if (!id.HasValue)
            {
                id = 1;
            }
            // Unlike Decrypt, an unknown id is never replaced by a sole stored key.
            if (!m_clients.ContainsKey(id.Value))
            {
                return data;
            }
            Aes aes = m_clients[id.Value];
            // A new IV for each call, sent in the header so Decrypt can set it.
            aes.GenerateIV();
            byte[] ret = new byte[4 + aes.IV.Length + data.Length];
            ICryptoTransform enc = aes.CreateEncryptor();
            using (var mem = new MemoryStream())
            {
                ConverterBinaryLE.WriteInt32(mem, aes.IV.Length);
                mem.Write(aes.IV, 0, aes.IV.Length);
                // Disposing the CryptoStream writes the final padded block into mem; ToArray still
                // works after the stream is closed.
                using (CryptoStream cstr = new CryptoStream(mem, enc, CryptoStreamMode.Write))
                {
                    using (BinaryWriter bw = new BinaryWriter(cstr))
                    {
                        bw.Write(data);
                    }
                }
                ret = mem.ToArray();
            }
            return ret;
        }
        public string Encrypt(string value, int? id = null)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Writes each field as a 4-byte length then its bytes, exponent first, the layout the
        /// reader below expects.
        /// </summary>
        private byte[] GetPKey(RSAParameters PKey)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(PKey.Exponent.Length);
            bw.Write(PKey.Exponent);
            bw.Write(PKey.Modulus.Length);
            bw.Write(PKey.Modulus);
            return ms.GetBuffer();
        }

        /// <summary>
        /// Reads only the two length-prefixed fields, so any trailing bytes after the modulus are
        /// ignored.
        /// </summary>
        private RSAParameters GetPKey(byte[] data)
        {
            RSAParameters rsaKeyInfo = new RSAParameters();
            MemoryStream stream = new MemoryStream(data);
            BinaryReader reader = new BinaryReader(stream);
            int size = reader.ReadInt32();
            rsaKeyInfo.Exponent = reader.ReadBytes(size);
            size = reader.ReadInt32();
            rsaKeyInfo.Modulus = reader.ReadBytes(size);
            return rsaKeyInfo;
        }
    }
}
