namespace CylaVan.Objects.Policies.Swd
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;

    using GALVETIX.Lock;

    /// <summary>
    /// Дескриптор политики МнСВД
    /// </summary>
    public class PolicyDescriptorSwd : PolicyDescriptorBase
    {
        /// <summary>
        /// Версия объекта для сериализации
        /// </summary>
        private const byte C_VERSION = 3;

        private string m_serverAddress = String.Empty;

        private int m_serverPort = 5000;

        private IPAddress m_localAddress = IPAddress.None;

        private int m_localPort;

        private bool m_useConfirmation;

        private bool m_allowAllRadios = true;

        private List<int> m_radios = new List<int>();

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public PolicyDescriptorSwd()
        {
        }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        /// <param name="reader">
        /// Объект класса <see cref="BinaryReader"/>
        /// </param>
        public PolicyDescriptorSwd(BinaryReader reader) : base(reader)
        {
        }

        /// <summary>
        /// Создает объект течения параметров политики
        /// </summary>
        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoSwd(ID);
        }

        /// <summary>
        /// Возвращает тип политики
        /// </summary>
        public override PolicyTypes PolicyType => PolicyTypes.Swd;

        /// <summary>
        /// Признак системной политики
        /// </summary>
        public override bool IsSystem => true;

        /// <summary>
        /// Признак статической политики
        /// </summary>
        public override bool IsStatic => true;

        /// <summary>
        /// Всегда запущена?
        /// </summary>
        public override bool AlwaysStarted => false;

        /// <summary>
        /// Отображаемое в программе имя системной политики
        /// </summary>
        public override string Name
        {
            get { return Properties.Resources.Name_PlicySwd; }

            set { }
        }

        /// <summary>
        /// Серверный адрес
        /// </summary>
        public string ServerAddress
        {
            get { return m_serverAddress; }
            set { m_serverAddress = value; }
        }

        /// <summary>
        /// Серверный порт
        /// </summary>
        public int ServerPort
        {
            get { return m_serverPort; }
            set { m_serverPort = value; }
        }

        /// <summary>
        /// IP адрес
        /// </summary>
        public IPAddress LocalAddress
        {
            get { return m_localAddress; }
            set { m_localAddress = value; }
        }

        /// <summary>
        /// Локальный порт
        /// </summary>
        public int LocalPort
        {
            get { return m_localPort; }
            set { m_localPort = value; }
        }

        /// <summary>
        /// Использовать подтверждение
        /// </summary>
        public bool UseConfirmation
        {
            get { return m_useConfirmation; }
            set { m_useConfirmation = value; }
        }

        /// <summary>
        /// Допустимы сообщения от всех радио
        /// </summary>
        public bool AllowAllRadios
        {
            get { return m_allowAllRadios; }
            set { m_allowAllRadios = value; }
        }

        /// <summary>
        /// Список допустимых радиостанций
        /// </summary>
        public List<int> Radios => m_radios;

        /// <summary>
        /// Сериализует объект
        /// </summary>
        /// <param name="writer">
        /// Объект класса <see cref="BinaryWriter"/>
        /// </param>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                // Сериализуем базовый класс
                base.Serialize(writer);

                // Сериализуем поля текущего класса
                writer.Write(C_VERSION); // Версия объекта
                writer.Write(m_serverAddress);
                // The port is stored as two bytes, so only values 0 to 65535 round-trip; a larger
                // value comes back with its high bits dropped.
                writer.Write((UInt16) m_serverPort);

                // From version 3 the local address goes through the shared IP helper. Version 1
                // and 2 data stored exactly four raw bytes here, which only fits IPv4.
                BelneLin.Common.SerializeHelper.SerializeIPAddress(writer, m_localAddress);

                writer.Write((UInt16) m_localPort);
                writer.Write(m_useConfirmation);
                writer.Write(m_allowAllRadios);

                // The radio list is written only when not every radio is allowed. Deserialize
                // reads the count only under the same condition, so this flag and the list must
                // stay in step.
                if (!m_allowAllRadios)
                {
                    // The count is a UInt16, so at most 65535 radio identifiers survive a round
                    // trip.
                    writer.Write((UInt16) m_radios.Count);
                    foreach (Int32 _radioId in m_radios)
                    {
                        writer.Write(_radioId);
                    }
                }
            }
        }

        /// <summary>
        /// Десериализует объект
        /// </summary>
        /// <param name="reader">
        /// Объект класса <see cref="BinaryReader"/>
        /// </param>
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                // Десериализуем родительский класс
                base.Deserialize(reader);

                // Читаем версию
                Byte _version = reader.ReadByte();

                // Читаем поля текущего класса
                m_serverAddress = reader.ReadString();
                m_serverPort = reader.ReadUInt16();

                // Versions below 3 hold a fixed four-byte IPv4 address. Later versions use the
                // helper's own layout, so the two branches read different byte lengths.
                if (_version < 3)
                {
                    m_localAddress = new IPAddress(reader.ReadBytes(4));
                }
                else
                {
                    m_localAddress = BelneLin.Common.SerializeHelper.DeserializeIPAddress(reader);
                }

                m_localPort = reader.ReadUInt16();

                // Version 1 data ends after the local port. For it, confirmation, the allow-all
                // flag and the radio list keep whatever values the object already had.
                if (_version >= 2)
                {
                    m_useConfirmation = reader.ReadBoolean();
                    m_allowAllRadios = reader.ReadBoolean();

                    // The list is cleared before reading, so loading into an existing object does
                    // not add to stale radios; with the allow-all flag set it stays empty.
                    m_radios.Clear();
                    if (!m_allowAllRadios)
                    {
                        // The count was written as UInt16 and widened here, so it is never
                        // negative.
                        Int32 _radiosCount = reader.ReadUInt16();
                        for (Int32 _i = 0; _i < _radiosCount; _i++)
                        {
                            m_radios.Add(reader.ReadInt32());
                        }
                    }
                }
            }
        }
    }
}
