/*
 * Text-message command holding the message text, a recipient type and the recipients. Serialize
 * writes version 2, the text as a length-prefixed string, the type byte, a short count and each
 * recipient. Deserialize reads back in the same order and picks the per-recipient layout from the
 * stored version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelneLin.Common;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Команда текстового сообщения
    /// </summary>
    public class CommandSendTextMessage : CommandInfo, IRecipientCommand
    {
        /// <summary>
        /// Версия данных
        /// </summary>
        const short C_VERSION = 2;

        // ---------------------------------------------------------------------
        /// <summary>
        /// Текст сообшения
        /// </summary>
        private string m_text = string.Empty;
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
        public CommandSendTextMessage(TaskInfo owner)
            : base(owner, CommandType.SendTextMessage)
        {
        }
        
        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        public override void Serialize(BinaryWriter writer) 
        {
            writer.Write(C_VERSION);

            // BinaryWriter.Write(string) writes a length prefix and then the characters in the
            // writer's encoding, which ReadString reverses. Text must not be null here, because
            // that call rejects null.
            writer.Write(m_text);            
            // The type goes before the list because the size of each recipient depends on it.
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

            m_text = reader.ReadString();

            m_recipientType = (BelneLin.Common.ObjectType)reader.ReadByte();
            // Clearing before the read replaces old recipients when an instance is reused, as
            // CommandFactory.Deserialize does when the type matches.
            m_recipients.Clear();

            var recipientsCount = reader.ReadInt16();

            for (var i = 0; i < recipientsCount; i++)
            {
                // Version 1 data holds four-byte ids only, and SystemId stays Guid.Empty. Version
                // 2 data uses the RecipientInfo layout, so type Device with 2 recipients reads 2 ×
                // (4 + 16) = 40 bytes.
                if (version < 2)
                {
                    m_recipients.Add(new RecipientInfo { Id = reader.ReadInt32() });
                }
                else
                {
                    m_recipients.Add(new RecipientInfo(RecipientType, reader));
                }
            }
        }

        // ---------------------------------------------------------------------      
        /// <summary>
        /// Текст сообщения
        /// </summary>
        public string Text
        {
            get { return m_text; }
            // Any value is accepted here, including null, while Serialize requires a non-null
            // string.
            set { m_text = value; }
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
