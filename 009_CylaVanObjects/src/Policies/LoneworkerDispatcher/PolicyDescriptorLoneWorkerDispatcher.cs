namespace CylaVan.Objects.Policies.LoneworkerDispatcher
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using CylaVan.Objects.Notification;
    using GALVETIX.Lock;
    using BelneLin.Helpers;

    /// <summary>
    /// Определяет настройки политики аварий диспетчера
    /// </summary>
    public class PolicyDescriptorLoneWorkerDispatcher : PolicyDescriptorBase
    {
        private const byte C_VERSION = 2;

        /// <summary>
        /// Время в течении которого считается, что политика аварии диспетчера действует.
        /// По истечению этого времени происходит автоматический сброс политики
        /// </summary>
        private TimeSpan m_policyTimeout = new TimeSpan(0, 10, 0);

        /// <summary>
        /// Тимаут оповещения оператора, оставившего заметку по аварии диспетчера
        /// </summary>
        private TimeSpan m_noteTimeout = new TimeSpan(0, 0, 30);

        /// <summary>
        /// Список диспетчеров, в которые рассылается информация об аварии диспетчера
        /// </summary>
        private List<Int32> m_selectedDispatchers = new List<int>();

        /// <summary>
        /// Тип оповещения
        /// </summary>
        private NotificationRecipients m_notificationRecipients = new NotificationRecipients();

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        // ReSharper disable UnusedMember.Global
        public PolicyDescriptorLoneWorkerDispatcher()
        // ReSharper restore UnusedMember.Global
        {
        }

        /// <summary>
        /// Дешериализация политики
        /// </summary>
        public PolicyDescriptorLoneWorkerDispatcher(BinaryReader reader) : base(reader)
        {
        }

        /// <summary>
        /// Field order here must match Deserialize exactly. The lock keeps the fields from changing
        /// halfway through writing.
        /// </summary>
        public override void Serialize(BinaryWriter writer)
        {
            using (LockManager.Lock(this))
            {
                // Сериализуем базовый класс
                base.Serialize(writer);

                writer.Write(C_VERSION); // Запись версии объекта
                writer.Write(m_policyTimeout.Ticks);
                writer.Write(m_noteTimeout.Ticks);

                m_selectedDispatchers.Serialize(writer);

                m_notificationRecipients.Serialize(writer);
            }
        }

        /// <summary>
        /// Дешериализует политику
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                // Десериализуем родительский класс
                base.Deserialize(reader);

                // The version is read before anything else. The timeouts and the dispatcher list
                // have the same layout in every version; only the recipients block differs.
                byte version = reader.ReadByte();

                // Timeouts
                m_policyTimeout = new TimeSpan(reader.ReadInt64());
                m_noteTimeout = new TimeSpan(reader.ReadInt64());

                // Selected dispatchers
                m_selectedDispatchers.Deserialize(reader);

                // Version 1 stored recipients in the older layout, so it is read through
                // DeserializeOld.
                if (version < 2)
                {
                    m_notificationRecipients.DeserializeOld(reader);
                }
                else
                {
                    m_notificationRecipients.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// Создает информационный класс политики
        /// </summary>
        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoLoneWorkerDispatcher(ID);
        }

        /// <summary>
        /// Тип политики
        /// </summary>
        public override PolicyTypes PolicyType => PolicyTypes.LoneWorkerDispatcher;

        /// <summary>
        /// Признак системного объекта
        /// </summary>
        public override bool IsSystem => false;

        /// <summary>
        /// Признак статического объекта, который создается при старте программы
        /// и не может быть удален через программу
        /// </summary>
        public override bool IsStatic => true;

        /// <summary>
        /// Запущена ли статическая политика на старте сервера?
        /// </summary>
        public override bool AlwaysStarted => false;

        /// <summary>
        /// Отображаемое в программе имя политики
        /// </summary>
        public override string Name
        {
            get { return Properties.Resources.PolicyName_LoneWorkerDispatcher; }

            set { }
        }

        /// <summary>
        /// Получает или устанавливает время в течении которого считается, что политика аварии диспетчера действует.
        /// По истечению этого времени происходит автоматический сброс политики
        /// </summary>
        public TimeSpan PolicyTimeout
        {
            get { return m_policyTimeout; }
            set { m_policyTimeout = value; }
        }

        /// <summary>
        /// Получает или устанавливает таймаут оповещения оператора, оставившего заметку
        /// по аварии диспетчера
        /// </summary>
        public TimeSpan NoteTimeout
        {
            get { return m_noteTimeout; }
            set { m_noteTimeout = value; }
        }

        /// <summary>
        /// Каталог диспетчеров, выбранных для участия в политике
        /// </summary>
        public List<Int32> SelectedDispatchers => m_selectedDispatchers;

        /// <summary>
        /// Replacing this object swaps the whole recipient set. Serialize writes whatever instance
        /// is set at that moment.
        /// </summary>
        public NotificationRecipients NotificationRecipients
        {
            get { return m_notificationRecipients; }
            set { m_notificationRecipients = value; }
        }
    }
}
