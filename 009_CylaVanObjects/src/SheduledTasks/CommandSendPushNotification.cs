using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelneLin.Common;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Push-уведомление
    /// </summary>
    public class CommandSendPushNotification : CommandInfo, IRecipientCommand
    {
        /// <summary>
        /// Версия данных
        /// </summary>
        const short C_VERSION = 2;

        // ---------------------------------------------------------------------
        /// <summary>
        /// Тема сообщения
        /// </summary>
        private string m_subject = string.Empty;
        /// <summary>
        /// Текст сообшения
        /// </summary>
        private string m_text = string.Empty;
        /// <summary>
        /// Уровень важности сообщения
        /// </summary>
        private SeverityLevel m_severity = SeverityLevel.Information;
        /// <summary>
        /// Тип передаваемых данных
        /// Зарегистрированный пользователь, Пользовательские устройства
        /// </summary>
        private BelneLin.Common.ObjectType m_recipientType = BelneLin.Common.ObjectType.Subscriber;
        /// <summary>
        /// Рассылаемые сообщения
        /// </summary>
        private List<RecipientInfo> m_recipients = new List<RecipientInfo>();

        // -------------------------------------------------------------------------------        
        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="owner">Владелец</param>
        public CommandSendPushNotification(TaskInfo owner)
            :base(owner, CommandType.SendPushNotification)
        {
        }
        
        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);

            // BinaryWriter length-prefixes strings, so empty strings round-trip; a null subject or
            // text would throw here.
            writer.Write(m_subject);
            writer.Write(m_text);
            writer.Write((byte)m_severity);
            // The recipient type must be written before the list because it controls the size of
            // each recipient record.
            writer.Write((byte)m_recipientType);
            writer.Write((short)m_recipients.Count);

            foreach (var recipient in m_recipients)
            {
                recipient.Serialize(RecipientType, writer);
            }
        }

        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="reader">Бинарный ридер</param>
        public override void Deserialize(BinaryReader reader)
        {
            var version = reader.ReadInt16();

            m_subject = reader.ReadString();
            m_text = reader.ReadString();

            // Version 1 had no severity byte, so older data keeps the field's current value,
            // Information on a new instance.
            if (version >= 2)
            {
                m_severity = (SeverityLevel)reader.ReadByte();
            }

            // The field order here must match Serialize: subject, text, severity from version 2,
            // then type and recipients.
            m_recipientType = (BelneLin.Common.ObjectType)reader.ReadByte();
            m_recipients.Clear();

            var recipientsCount = reader.ReadInt16();

            // Unlike the other recipient commands, there is no version 1 branch: every stored
            // version reads the full RecipientInfo format.
            for (var i = 0; i < recipientsCount; i++)
            {
                // RecipientType was just read above, so Device recipients also read their 16-byte
                // system ID.
                m_recipients.Add(new RecipientInfo(RecipientType, reader));
            }
        }

        // ---------------------------------------------------------------------
        /// <summary>
        /// Тема сообщения
        /// </summary>
        public string Subject
        {
            get { return m_subject; }
            set { m_subject = value; }
        }
        /// <summary>
        /// Текст сообшения
        /// </summary>
        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }
        /// <summary>
        /// Уровень важности сообщения
        /// </summary>
        public SeverityLevel Severity
        {
            get { return m_severity; }
            set { m_severity = value; }
        }
        /// <summary>
        /// Тип передаваемых данных
        /// Зарегистрированный пользователь, Пользовательские устройства
        /// </summary>
        public BelneLin.Common.ObjectType RecipientType
        {
            get { return m_recipientType; }
            set { m_recipientType = value; }
        }
        /// <summary>
        /// Рассылаемые сообщения
        /// </summary>
        public List<RecipientInfo> Recipients
        {
            get { return m_recipients; }
        }
    }
}
