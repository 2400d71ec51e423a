/*
 * Telemetry command that sends an event code for a given VioId to a list of recipients of a chosen
 * type. Serialize writes version 2, then the id and the event as single bytes, then the recipient
 * type, a short count and each recipient. Deserialize reads them in that order and chooses the
 * per-recipient layout from the stored version. It clears the list before refilling it, so a
 * reused instance holds only what was read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CylaVan.Objects.Telemetry;
using BelneLin.Common;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Команда выполнения метода ВИО
    /// </summary>
    public class CommandSendTelemetry : CommandInfo, IRecipientCommand
    {
        /// <summary>
        /// Версия данных
        /// </summary>
        const short C_VERSION = 2;

        // ---------------------------------------------------------------------
        /// <summary>
        /// Идентифкатор ВИО
        /// </summary>
        private int m_vioId = 1;
        /// <summary>
        /// Команда
        /// </summary>
        private TelemetryEvent m_command = TelemetryEvent.Request;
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
        public CommandSendTelemetry(TaskInfo owner)
            : base(owner, CommandType.SendTelemetry)
        {
        }
        
        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="writer">Бинарный писатель</param>
        public override void Serialize(BinaryWriter writer) 
        {
            writer.Write(C_VERSION);
            
            // VioId is cut to one byte, so only values from 0 to 255 come back unchanged; for
            // example, 300 is written as 44.
            writer.Write((byte)m_vioId);
            // The event enum is stored as one byte and cast straight back on read.
            writer.Write((byte)m_command);
            // The recipient type comes before the list because RecipientInfo needs it to know
            // whether a SystemId follows each Id.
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

            // ReadByte widens back to int, so an id read from a stream is always between 0 and
            // 255.
            m_vioId = reader.ReadByte();
            m_command = (TelemetryEvent)reader.ReadByte();

            m_recipientType = (BelneLin.Common.ObjectType)reader.ReadByte();
            // Clearing here replaces any recipients an existing instance already held.
            m_recipients.Clear();

            var recipientsCount = reader.ReadInt16();

            for (var i = 0; i < recipientsCount; i++)
            {
                // Below version 2 each recipient is a bare int, and SystemId stays Guid.Empty even
                // for the Device type. Otherwise RecipientInfo reads the Id plus, for Device, 16
                // Guid bytes; two Device recipients then take 2 × (4 + 16) = 40 bytes.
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

        // -------------------------------------------------------------------------------    
        /// <summary>
        /// Идентифкатор ВИО
        /// </summary>
        public int VioId
        {
            get { return m_vioId; }
            // The setter takes any int, but only the low byte survives Serialize.
            set { m_vioId = value; }
        }
        /// <summary>
        /// Команда
        /// </summary>
        public TelemetryEvent Command
        {
            get { return m_command; }
            set { m_command = value; }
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
            // Returns the live list, and edits to it are what the next Serialize writes.
            get { return m_recipients; }
        }
    }
}
