/*
 * Call-alert command carrying a recipient type and a list of recipients. Serialize writes version
 * 2, the type byte, a short count and each recipient. Deserialize reads the type first, because
 * RecipientInfo's layout depends on it, then picks the per-recipient format from the stored
 * version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelneLin.Common;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Команда вызова дежурного
    /// </summary>
    public class CommandSendCallAlert : CommandInfo, IRecipientCommand
    {
        /// <summary>
        /// Версия данных
        /// </summary>
        const short C_VERSION = 2;

        // ---------------------------------------------------------------------
        /// <summary>
        /// Тип получателя
        /// </summary>
        private ObjectType m_recipientType = ObjectType.Subscriber;
        /// <summary>
        /// Рассылаемые сообщения
        /// </summary>
        private List<RecipientInfo> m_recipients = new List<RecipientInfo>();

        // -------------------------------------------------------------------------------        
        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="owner">Владелец</param>
        public CommandSendCallAlert(TaskInfo owner)
            : base(owner, CommandType.SendCallAlert)
        {
        }

        
        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        public override void Serialize(BinaryWriter writer) 
        {
            writer.Write(C_VERSION);
            // The recipient type is written ahead of the list so the reader knows whether each
            // entry carries a SystemId.
            writer.Write((byte)m_recipientType);
            writer.Write((short)m_recipients.Count);

            foreach (var recipient in m_recipients)
            {
                // For the Device type each recipient adds 16 Guid bytes after its four-byte Id;
                // any other type writes only the Id.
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

            m_recipientType = (ObjectType)reader.ReadByte();
            // Clearing before the read means deserializing into an existing instance replaces its
            // recipients rather than adding to them.
            m_recipients.Clear();

            var recipientsCount = reader.ReadInt16();

            for (var i = 0; i < recipientsCount; i++)
            {
                // Version 1 with a count of 3 reads three ints. Version 2 with type Device and a
                // count of 3 reads three ints, each followed by 16 bytes, which is 60 bytes in
                // all.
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
        /// Тип передаваемых данных
        /// Зарегистрированный пользователь, Пользовательские устройства
        /// </summary>
        public ObjectType RecipientType
        {
            // The type set here decides how Serialize lays out each recipient, so changing it
            // changes the size of every entry written.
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
