/*
 * Holds a privacy mode (clear, basic with one key id, or enhanced with a list of keys) and writes
 * it to and reads it from either XML or a compact binary stream. Every key value passes through
 * Common.DefaultCrypter with a caller-supplied cryptoKey on the way out and on the way in, so the
 * same cryptoKey must be given to the matching Serialize and Deserialize. PrivacyKeyInfo holds one
 * enhanced key and packs its algorithm and key id into one int. Its Value getter cuts the stored
 * text to a length set by the algorithm. PrivacyEnhancedAlgorithmFormatter turns an algorithm into
 * display text, and EqualsContent compares two settings field by field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BelneLin.Common;
using System.IO;

namespace BelneLin.Status
{
    public class PrivacyInfo
    {
        public PrivacyInfo() { }

        /// <summary>
        /// Starts as Clear, so a new instance carries no key until a mode is set or loaded.
        /// </summary>
        private PrivacyTypes m_privacyType = PrivacyTypes.Clear;

        //key info
        private byte m_privacyBasedKeyId = 1;
        //list of PrivacyKeyInfo
        List<PrivacyKeyInfo> m_privacyKeys = new List<PrivacyKeyInfo>();

        public PrivacyTypes PrivacyType
        {
            get => m_privacyType;
            set => m_privacyType = value;
        }
        public byte PrivacyBasedKeyId
        {
            get => m_privacyBasedKeyId;
            set => m_privacyBasedKeyId = value;
        }   
        /// <summary>
        /// Returns the live list, not a copy, so callers add and remove keys in place and both
        /// serializers read that same list.
        /// </summary>
        public List<PrivacyKeyInfo> PrivacyKeys => m_privacyKeys;

        #region Methods: ISerially implementation
        /// <summary>
        /// The XML form always writes the mode, the Based key id and every enhanced key, whatever
        /// the mode; the binary form writes only the part the mode uses.
        /// </summary>
        public void Serialize(XmlElement node, string cryptoKey)
        {
            XmlHelper.AppendAttribute(node.OwnerDocument, node, "PrivacyType", (byte)m_privacyType);
            XmlElement basedNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Based");
            XmlHelper.AppendAttribute(node.OwnerDocument, basedNode, "KeyId", m_privacyBasedKeyId);
            XmlElement enhanNode = XmlHelper.AppendElement(node.OwnerDocument, node, "Enhanced");
            foreach (PrivacyKeyInfo key in m_privacyKeys)
            {
                XmlElement keyNode = XmlHelper.AppendElement(node.OwnerDocument, enhanNode, "Key");
                XmlHelper.AppendAttribute(node.OwnerDocument, keyNode, "AlgId", ((byte)key.AlgId).ToString());
                XmlHelper.AppendAttribute(node.OwnerDocument, keyNode, "KeyId", key.KeyId.ToString());
                XmlHelper.AppendAttribute(node.OwnerDocument, keyNode, "Name", key.Name);
                // Encrypts the truncated Value, so at most KeyLen / 4 characters of the stored
                // text are written.
                XmlHelper.AppendAttribute(node.OwnerDocument, keyNode, "Value", Common.DefaultCrypter.Encrypt(cryptoKey, key.Value));
            }
        }
        public void Deserialize(XmlElement node, string cryptoKey)
        {
            // A missing PrivacyType keeps the current mode; the text is parsed as int and then
            // narrowed to byte, so "2" gives mode byte 2.
            m_privacyType = (PrivacyTypes)(byte)int.Parse(XmlHelper.GetAttributeValue(node, "PrivacyType", ((byte)m_privacyType).ToString()));
            
            XmlNode basedNode = node.SelectSingleNode("Based");
            if (basedNode != null)
            {
                // With no Based element the current id is kept; if the attribute is there but not
                // a valid byte, TryParse leaves the id at 0.
                byte.TryParse(XmlHelper.GetAttributeValue(basedNode, "KeyId", m_privacyBasedKeyId.ToString()), out m_privacyBasedKeyId);
            }

            // Cleared first so that loading twice does not append a second copy of the keys.
            m_privacyKeys.Clear();
            XmlNode enhanNode = node.SelectSingleNode("Enhanced");
            if (enhanNode != null)
            {
                foreach (XmlNode keyNode in enhanNode.SelectNodes("Key"))
                {
                    PrivacyKeyInfo keyInfo = new PrivacyKeyInfo();
                    // A key's own AlgId wins; otherwise the Enhanced element's AlgId applies; if
                    // both are missing, the new key's default ARC4 is kept.
                    if (XmlHelper.AttributeExists(keyNode, "AlgId"))
                    {
                        keyInfo.AlgId = (PrivacyEnhancedAlgorithms)byte.Parse(XmlHelper.GetAttributeValue(keyNode, "AlgId", ((byte)keyInfo.AlgId).ToString()));
                    }
                    else
                    {
                        keyInfo.AlgId = (PrivacyEnhancedAlgorithms)byte.Parse(XmlHelper.GetAttributeValue(enhanNode, "AlgId", ((byte)keyInfo.AlgId).ToString()));
                    }
                    // A missing KeyId takes the key's 1-based position, so a third key without
                    // KeyId gets 3.
                    keyInfo.KeyId = byte.Parse(XmlHelper.GetAttributeValue(keyNode, "KeyId", (m_privacyKeys.Count + 1).ToString()));
                    keyInfo.Name = XmlHelper.GetAttributeValue(keyNode, "Name");
                    keyInfo.Value = Common.DefaultCrypter.Decrypt(cryptoKey, XmlHelper.GetAttributeValue(keyNode, "Value"));
                    m_privacyKeys.Add(keyInfo);
                }
            }
        }

        /// <summary>
        /// Layout: one mode byte; Basic adds one key-id byte; Enhanced adds a count byte, then for
        /// each key an algorithm byte, a key-id byte, the length-prefixed Name and the
        /// length-prefixed encrypted Value. Clear writes only the mode byte.
        /// </summary>
        public void Serialize(BinaryWriter writer, string cryptoKey)
        {
            writer.Write((byte)m_privacyType);
            switch (m_privacyType)
            {
                case PrivacyTypes.Basic:
                    writer.Write(m_privacyBasedKeyId);
                    break;
                case PrivacyTypes.Enhanced:
                    writer.Write((byte)m_privacyKeys.Count);
                    foreach (PrivacyKeyInfo key in m_privacyKeys)
                    {
                        writer.Write((byte)key.AlgId);
                        writer.Write(key.KeyId);
                        writer.Write(key.Name);
                        writer.Write(Common.DefaultCrypter.Encrypt(cryptoKey, key.Value));
                    }
                    break;
            }
        }
        /// <summary>
        /// Must read in exactly the order Serialize(BinaryWriter) writes. The key list and the base
        /// id are reset first, so after loading a mode other than Basic the id is 0, and after a
        /// mode other than Enhanced the list is empty.
        /// </summary>
        public void Deserialize(BinaryReader reader, string cryptoKey)
        {
            m_privacyType = (PrivacyTypes)reader.ReadByte();
            m_privacyKeys.Clear();
            m_privacyBasedKeyId = 0;
            int count;
            switch (m_privacyType)
            {
                case PrivacyTypes.Basic:
                    m_privacyBasedKeyId = reader.ReadByte();
                    break;
                case PrivacyTypes.Enhanced:
                    count = reader.ReadByte();
                    for (int i = 0; i < count; i++)
                    {
                        PrivacyKeyInfo keyInfo = new PrivacyKeyInfo();
                        keyInfo.AlgId = (PrivacyEnhancedAlgorithms)reader.ReadByte();
                        keyInfo.KeyId = reader.ReadByte();
                        keyInfo.Name = reader.ReadString();
                        keyInfo.Value = Common.DefaultCrypter.Decrypt(cryptoKey, reader.ReadString());
                        m_privacyKeys.Add(keyInfo);
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Checks the mode, then the base key id when either side is Basic or Enhanced, then the
        /// key count, then the keys pair by pair in list order. Two null arguments compare equal
        /// because every ?. comparison yields null on both sides. The same keys in a different
        /// order compare unequal.
        /// </summary>
        public static bool EqualsContent(PrivacyInfo a, PrivacyInfo b)
        {
            if (a?.m_privacyType != b?.m_privacyType)
                return false;
            if ((a?.m_privacyType == PrivacyTypes.Basic || a?.m_privacyType == PrivacyTypes.Enhanced || b?.m_privacyType == PrivacyTypes.Basic || b?.m_privacyType == PrivacyTypes.Enhanced) &&
                a.m_privacyBasedKeyId != b.m_privacyBasedKeyId)
                return false;
            if (a?.m_privacyKeys?.Count !=  b?.m_privacyKeys?.Count)
                return false;
            if (a?.m_privacyKeys != null && b?.m_privacyKeys != null)
            {
                for (int i = 0; i < a.m_privacyKeys.Count; i++)
                {
                    if (a.m_privacyKeys[i] == null && b.m_privacyKeys[i] != null)
                        return false;
                    else if (a.m_privacyKeys[i] != null && !a.m_privacyKeys[i].EqualsContent(b.m_privacyKeys[i]))
                        return false;
                }
            }
            return true;
        }

    }  


   

    public static class PrivacyEnhancedAlgorithmFormatter
    {
        /// <summary>
        /// Named algorithms get text with their bit length; any other value falls back to the enum
        /// member name or its number.
        /// </summary>
        public static string Format(PrivacyEnhancedAlgorithms algId)
        {
            switch (algId)
            {
                case PrivacyEnhancedAlgorithms.ARC4: return "ARC4 (40 bit)";
                case PrivacyEnhancedAlgorithms.DES: return "DES (64 bit)";
                case PrivacyEnhancedAlgorithms.AES_128: return "AES (128 bit)";
                case PrivacyEnhancedAlgorithms.AES_256: return "AES (256 bit)";
                case PrivacyEnhancedAlgorithms.AES_Motorola: return "AES (256 bit) Legacy";
                default: return algId.ToString();
            }
        }
    }

    public class PrivacyKeyInfo
    {
        /// <summary>
        /// A full id keeps the algorithm byte in bits 8 to 15 and the key id in bits 0 to 7. For
        /// example, algorithm byte 2 and key 5 give 0x205 = 517; GetAlgId(517) gives 2 and
        /// GetKeyId(517) gives 5.
        /// </summary>
        public static PrivacyEnhancedAlgorithms GetAlgId(int keyId)
        {
            return (PrivacyEnhancedAlgorithms)((keyId >> 8) & 0xFF);
        }

        public static byte GetKeyId(int keyId)
        {
            return (byte)(keyId & 0xFF);
        }

        public static int GetFullId(PrivacyEnhancedAlgorithms algId, byte keyId)
        {
            return (((byte)algId) << 8) | keyId;
        }

        private PrivacyEnhancedAlgorithms m_algId = PrivacyEnhancedAlgorithms.ARC4;
        private byte m_keyId;
        private string m_name = string.Empty;
        private string m_value = string.Empty;

        public int FullId => GetFullId(m_algId, m_keyId);

        public PrivacyEnhancedAlgorithms AlgId 
        { 
            get => m_algId;
            set => m_algId = value;
        }
        /// <summary>
        /// Key size in bits for each algorithm; any value without a case counts as 40.
        /// </summary>
        public int KeyLen
        {
            get
            {
                switch (m_algId)
                {
                    case PrivacyEnhancedAlgorithms.ARC4: return 40;
                    case PrivacyEnhancedAlgorithms.AES_128: return 128;
                    case PrivacyEnhancedAlgorithms.AES_256: return 256;
                    case PrivacyEnhancedAlgorithms.DES: return 64;
                    case PrivacyEnhancedAlgorithms.AES_Motorola: return 256;
                    default: return 40;
                }
            }
        }
        public byte KeyId 
        { 
            get => m_keyId;
            set => m_keyId = value; 
        }
        public string Name 
        {
            get => m_name ?? string.Empty;
            set => m_name = value; 
        }
        public string Value 
        {
            get 
            {
                // The limit is KeyLen / 4 characters: 40 bits allows 10 and 256 allows 64. Longer
                // text is cut only on read, and m_value keeps the full text.
                int max = KeyLen / 4;
                if (m_value.Length > max)
                    return m_value.Substring(0, max);
                else
                    return m_value;
            }
            // Null is stored as empty, which keeps the Length check in the getter from meeting
            // null.
            set => m_value = value ?? string.Empty;
        }

        /// <summary>
        /// Compares the raw fields, not the properties. Two keys whose Value reads the same but
        /// whose stored text differs past the cut are unequal, and so are a null name and an empty
        /// name.
        /// </summary>
        public bool EqualsContent(PrivacyKeyInfo other)
        {
            if (other == null)
                return false;
            if (m_algId != other.m_algId)
                return false;
            if (m_keyId != other.m_keyId)
                return false;
            if (m_name != other.m_name)
                return false;
            if (m_value != other.m_value)
                return false;
            return true;
        }
    }

}
