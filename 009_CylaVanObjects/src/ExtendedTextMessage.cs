/*
 * Holds a text message as a template GUID, a map from short keys to strings, a sender and a
 * recipient, and converts it to and from a versioned binary form. The layout is: a version byte,
 * 16 GUID bytes, an Int32 entry count, that many Int16 key and length-prefixed string pairs, then
 * the sender and the recipient. Deserialize reads the sender and recipient only when the version
 * byte is above 1. The static helpers wrap Serialize and Deserialize around byte arrays and
 * streams.
 */
using GALVETIX.Logger;
using BelneLin.Common;
using System;
using System.Collections.Generic;
using System.IO;

namespace CylaVan.Objects
{
    public class ExtendedTextMessage : ISerializableObject
    {
        /// <summary>
        /// Written as the first byte. Deserialize tests the byte it reads against 1 to decide
        /// whether the sender and recipient follow, so any change to the layout needs a matching
        /// change there.
        /// </summary>
        const byte C_VERSION = 2;
        /// <summary>
        /// Has no setter, so only Deserialize changes it. A message built in code serializes
        /// Guid.Empty.
        /// </summary>
        System.Guid m_templateGuid = System.Guid.Empty;

        /// <summary>
        /// The Values property hands out this same dictionary, so callers fill the message by
        /// adding to it directly.
        /// </summary>
        protected Dictionary<short, string> m_values = new Dictionary<short, string>();
        string m_sender = "";
        string m_recepient = "";

        public ExtendedTextMessage()
        { }

        public ExtendedTextMessage(BinaryReader reader)
        {
            Deserialize(reader);
        }

        public System.Guid TemplateGuid
        {
            get { return m_templateGuid; }
        }

        public Dictionary<short, string> Values
        {
            get { return m_values; }
        }

        public string Sender
        {
            get { return m_sender; }
            set { m_sender = value; }
        }

        public string Recepient
        {
            get { return m_recepient; }
            set { m_recepient = value; }
        }

        public void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);
            writer.Write(m_templateGuid.ToByteArray());
            writer.Write(m_values.Count);

            foreach (var pair in m_values)
            {
                writer.Write(pair.Key);
                // BinaryWriter.Write(string) throws on null. A null entry value, Sender or
                // Recipient therefore makes serialization fail partway through.
                writer.Write(pair.Value);
            }
            writer.Write(m_sender);
            writer.Write(m_recepient);
        }

        public void Deserialize(BinaryReader reader)
        {
            // Any version above 1 is read with the sender and recipient fields.
            byte verRead = reader.ReadByte();
            m_templateGuid = new System.Guid(reader.ReadBytes(16));
            // Clearing first stops a reused instance from merging old entries. Add throws if the
            // stream repeats a key.
            m_values.Clear();

            int count = reader.ReadInt32();
            for (int i = 0; i < count; ++i)
            {
                System.Int16 key = reader.ReadInt16();
                String val = reader.ReadString();
                m_values.Add(key, val);
            }
            // For version-1 data, the sender and recipient keep their previous values, which are
            // "" on a new instance.
            if (verRead > 1)
            {
                m_sender = reader.ReadString();
                m_recepient = reader.ReadString();
            }
        }

        /// <summary>
        /// Closing the writer flushes it into the stream before ToArray runs. MemoryStream.ToArray
        /// still works after the stream is closed.
        /// </summary>
        public static byte[] ConvertToByteArray(ExtendedTextMessage message)
        {
            using MemoryStream memstream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memstream);
            message.Serialize(writer);
            writer.Close();
            return memstream.ToArray();
        }

        /// <summary>
        /// Exceptions are logged and swallowed, so the caller may get a partly filled message, for
        /// example a GUID with truncated values. The reader is not disposed, so the stream stays
        /// open.
        /// </summary>
        public static ExtendedTextMessage ConvertFromByteArray(Stream data, ILogger logger)
        {
            BinaryReader reader = new BinaryReader(data);
            ExtendedTextMessage msg = new ExtendedTextMessage();
            try
            {
                msg.Deserialize(reader);
            }
            catch (Exception e)
            {
                logger.WriteLog(e);
            }

            return msg;
        }

        /// <summary>
        /// Unlike the stream overload, this one lets deserialization exceptions reach the caller.
        /// </summary>
        public static ExtendedTextMessage ConvertFromByteArray(byte[] data)
        {
            using MemoryStream stream = new MemoryStream(data);
            BinaryReader reader = new BinaryReader(stream);
            ExtendedTextMessage msg = new ExtendedTextMessage();
            msg.Deserialize(reader);
            return msg;
        }
    }
}
