/*
 * Location-request command holding a list of recipients whose type is fixed to Subscriber.
 * Serialize writes a version, a short count and each recipient through RecipientInfo using that
 * fixed type. Deserialize clears the list and rebuilds it, choosing the per-recipient layout from
 * the stored version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelneLin.Common;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Команда запроса местоположения
    /// </summary>
    public class CommandRequestLocation : CommandInfo, IRecipientCommand
    {
        /// <summary>
        /// Версия данных
        /// </summary>
        const short C_VERSION = 1;

        // ---------------------------------------------------------------------
        /// <summary>
        /// Рассылаемые сообщения
        /// </summary>
        private List<RecipientInfo> m_recipients = new List<RecipientInfo>();

        // -------------------------------------------------------------------------------
        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="owner">Владелец</param>
        public CommandRequestLocation(TaskInfo owner)
            : base(owner, CommandType.RequestLocation)
        {
        }

        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        public override void Serialize(BinaryWriter writer)
        {
            writer.Write(C_VERSION);

            // The count is stored as a 16-bit short and read back with ReadInt16.
            writer.Write((short)m_recipients.Count);

            foreach (var recipient in m_recipients)
            {
                // Because RecipientType is always Subscriber, RecipientInfo writes only the
                // four-byte Id for each recipient.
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

            // Clearing first makes a reused instance end up with exactly the recipients in the
            // stream instead of appending to old ones.
            m_recipients.Clear();

            var recipientsCount = reader.ReadInt16();

            for (var i = 0; i < recipientsCount; i++)
            {
                // For a version below 2 each recipient is a bare int. Otherwise RecipientInfo
                // reads it, and with the Subscriber type that also consumes one int, so both
                // branches take four bytes per recipient here.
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
        /// Зарегистрированный пользователь
        /// </summary>
        public ObjectType RecipientType
        {
            // The getter always returns Subscriber and the setter discards the assigned value, so
            // the type cannot be changed.
            get { return ObjectType.Subscriber; }
            set { }
        }
        /// <summary>
        /// Рассылаемые сообщения
        /// </summary>
        public List<RecipientInfo> Recipients
        {
            // Returns the live list, so callers edit recipients in place, and Deserialize clears
            // and refills this same instance.
            get { return m_recipients; }
        }
    }
}
