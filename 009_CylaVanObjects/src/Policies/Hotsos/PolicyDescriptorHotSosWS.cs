/*
 * Holds the HotSOS web-service policy settings: login, password, URL, message format, provider,
 * polling period, a text-message flag and a map from integer job states to strings. Serialize and
 * Deserialize each take the object's lock and handle the base class first, then a version byte.
 * The stream therefore holds the base block followed by this class's fields in a fixed order.
 * Deserialize reads older layouts by that byte and leaves fields missing from old data at their
 * current values.
 */
namespace CylaVan.Objects.Policies.Hotsos
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using GALVETIX.Lock;
    using BelneLin.Network;

    public class PolicyDescriptorHotSosWS: PolicyDescriptorBase
    {
        /// <summary>
        /// Версия объекта для сериализации
        /// </summary>
        private const byte C_VERSION = 4;

        public string Login = String.Empty;
        public string Password = String.Empty;
        public string Url = String.Empty;
        public string MessageFormat = String.Empty;
        public string Provider = String.Empty;
        /// <summary>
        /// Stored as ticks, so the 15-second default is written as 150,000,000.
        /// </summary>
        public TimeSpan PollingPeriod = TimeSpan.FromSeconds(15);
        public bool SendTextMessages = false;


        /// <summary>
        /// Initial capacity 4. JobStatuses returns this same instance, so callers edit it in place,
        /// and Deserialize clears and refills it rather than replacing it.
        /// </summary>
        private readonly Dictionary<int, string> m_jobStatuses = new Dictionary<int, string>(4);
        public Dictionary<Int32, String> JobStatuses
        {
            get { return m_jobStatuses; }
        }

        public PolicyDescriptorHotSosWS()
        {
            Name = "HotSOS";
        }

        public PolicyDescriptorHotSosWS(BinaryReader reader)
            : base(reader)
        {
        }

        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoHotSos(ID);
        }

        public override PolicyTypes PolicyType
        {
            get
            {
                return PolicyTypes.HotSosWS;
            }
        }

        public override bool IsSystem
        {
            get { return false; }
        }

        public override bool IsStatic
        {
            get { return false; }
        }

        public override bool AlwaysStarted
        {
            get { return false; }
        }

        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                // Сериализуем базовый класс
                base.Serialize(writer);

                // Сериализуем поля текущего класса
                writer.Write(C_VERSION); // Версия объекта

                writer.Write(Login);
                // The password goes through PasswordSerializer instead of a plain string write.
                // Deserialize expects this form only for version 4 and up and reads older streams
                // as a plain string.
                PasswordSerializer.Instance.Serialize(writer, Password);
                writer.Write(Url);
                writer.Write(MessageFormat);
                writer.Write(Provider);

                // The count comes first as an Int32 so the reader knows how many key/value pairs
                // follow.
                writer.Write(m_jobStatuses.Count);
                foreach (var kp in m_jobStatuses)
                {
                    writer.Write(kp.Key);
                    writer.Write(kp.Value);
                }

                // Written after the status map. Deserialize reads it only for version 2 and up, so
                // older streams end before this value.
                writer.Write(PollingPeriod.Ticks);
                writer.Write(SendTextMessages);
            }
        }

        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                // Десериализуем родительский класс
                base.Deserialize(reader);

                // Читаем версию
                Byte _version = reader.ReadByte();

                Login = reader.ReadString();
                if (_version >= 4)
                {
                    Password = PasswordSerializer.Instance.Deserialize(reader);
                }
                else
                {
                    Password = reader.ReadString();
                }

                Url = reader.ReadString();
                MessageFormat = reader.ReadString();
                Provider = reader.ReadString();

                // Clearing first leaves only the stream's entries. A key repeated in the stream
                // overwrites the earlier value through the indexer, so the last one wins.
                m_jobStatuses.Clear();
                Int32 status_count = reader.ReadInt32();
                for (int i = 0; i < status_count; i++)
                {
                    int state = reader.ReadInt32();
                    string str = reader.ReadString();
                    m_jobStatuses[state] = str;
                }

                if (_version > 1)
                {
                    PollingPeriod = TimeSpan.FromTicks(reader.ReadInt64());
                }

                // The flag is read only from version 3, so older data leaves SendTextMessages at
                // the value it already had.
                if (_version > 2)
                {
                    SendTextMessages = reader.ReadBoolean();
                }
            }
        }
    }
}
