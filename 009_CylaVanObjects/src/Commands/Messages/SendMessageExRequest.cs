/*
 * Carries a message, its recipients and its delivery options: device, radio group, client and user
 * group ids, radio group extensions, flags, subject, severity and attachment names. Serialize and
 * Deserialize turn it into a binary stream and back. The stream has no field tags, so the two
 * methods must keep exactly the same field order. The full constructor replaces null lists and
 * text with empty values so that Serialize can write counts without checks. AttachmentsUploaded is
 * not part of the stream.
 */
namespace CylaVan.Objects.Commands.Messages
{
    using System.Collections.Generic;
    using System.IO;

    using CylaVan.Objects.Devices;
    using CylaVan.Objects.Messages;
    using BelneLin.Common;
    using BelneLin.Network;
    
    /// <summary>
    /// Запрос отправки сообщения.
    /// </summary>
    public class SendMessageExRequest : RequestBase
    {
        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public override CommandEnum Command
        {
            get { return CommandEnum.SendMessageExRequest; }
        }

        /// <summary>
        /// файлы-прикрепления
        /// </summary>
        private readonly List<AttachInfo> m_attachments = new List<AttachInfo>();
        
        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public SendMessageExRequest()
        {
        }
        
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="devices">Идентификаторы устройств-получателей.</param>
        /// <param name="userGroups">Идентификаторы групп пользователей-получателей.</param>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="allowPassive">Печать пассивных ТП.</param>
        /// <param name="radioGroups">Идентификаторы групп ТП-получателей.</param>
        /// <param name="sendSms">Отправить SMS-сообщения.</param>
        /// <param name="clients">Идентификаторы передавателей</param>
        /// <param name="radioGroupExtentions">Методы последней радиосвязи устройств.</param>
        /// <param name="sendEmail">Отправить E-mail.</param>
        /// <param name="sendAsPush">Отправить push-уведомление</param>
        /// <param name="subject">Тема сообщения.</param>
        /// <param name="severity">уровень критичности</param>
        /// <param name="attachments">файлы-прикрепления</param>
        public SendMessageExRequest
            (List<int> devices,
             List<int> userGroups,
             List<int> radioGroups,
             List<DeviceGroupExtention> radioGroupExtentions,
             List<int> clients,
             string text,
             bool allowPassive,
             bool sendEmail,
             bool sendSms,
             bool sendAsPush,
             string subject,
             SeverityLevel severity,
             List<AttachInfo> attachments)
        {
            // Null lists become empty lists, so Serialize writes a zero count for them. The
            // default constructor leaves these properties null, so Serialize needs this
            // constructor or a prior Deserialize.
            Devices = devices ?? new List<int>(0);
            RadioGroups = radioGroups ?? new List<int>(0);
            RadioGroupExtentions = radioGroupExtentions ?? new List<DeviceGroupExtention>(0);
            Clients = clients ?? new List<int>(0);
            UserGroups = userGroups ?? new List<int>(0);
            // Text must not be null, because BinaryWriter.Write(string) throws on null. Subject is
            // kept as given, and Serialize substitutes an empty string for it instead.
            Text = text ?? string.Empty;
            AllowPassive = allowPassive;
            SendEmail = sendEmail;
            SendSms = sendSms;
            SendAsPush = sendAsPush;
            Subject = subject;
            Severity = severity;
            // AddRange copies the caller's elements into the readonly list, so later changes to
            // the caller's list do not reach the request.
            if (attachments != null)
            {
                m_attachments.AddRange(attachments);
            }
        }

        /// <summary>
        /// Идентификатор запроса.
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// Идентификаторы устройств-получателей.
        /// </summary>
        public List<int> Devices { get; private set; }
        /// <summary>
        /// Идентификаторы групп ТП-получателей.
        /// </summary>
        public List<int> RadioGroups { get; private set; }
        /// <summary>
        /// Методы последней радиосвязи устройств.
        /// </summary>
        public List<DeviceGroupExtention> RadioGroupExtentions { get; private set; }
        /// <summary>
        /// Идентификаторы передавателей
        /// </summary>
        public List<int> Clients { get; private set; }
        /// <summary>
        /// Идентификаторы групп пользователей-получателей.
        /// </summary>
        public List<int> UserGroups { get; private set; }
        /// <summary>
        /// Тема сообщения.
        /// </summary>
        public string Subject { get; private set; }
        /// <summary>
        /// Текст сообщения.
        /// </summary>
        public string Text { get; private set; }
        /// <summary>
        /// степень критичности
        /// </summary>
        public SeverityLevel Severity { get; set; }
        /// <summary>
        /// Печать пассивных ТП.
        /// </summary>
        public bool AllowPassive { get; set; }
        /// <summary>
        /// Отправить E-mail.
        /// </summary>
        public bool SendEmail { get; set; }
        /// <summary>
        /// Отправить SMS-сообщения.
        /// </summary>
        public bool SendSms { get; set; }
        /// <summary>
        /// Отправить push-уведомление
        /// </summary>
        public bool SendAsPush { get; set; }

        /// <summary>
        /// файлы-прикрепления
        /// </summary>
        public List<AttachInfo> Attachments { get { return m_attachments; } }

        /// <summary>
        /// выполнена ли отправка файлов-вложений
        /// </summary>
        internal bool AttachmentsUploaded { get; set; }

        /// <summary>
        /// Сериализовать команду.
        /// </summary>
        /// <param name="writer">Поток записи.</param>
        public override void Serialize(BinaryWriter writer)
        {
            // Layout: an int32 RequestID, then five blocks that each hold an int32 count followed
            // by the items, then text, flags, subject, severity and attachments.
            writer.Write(RequestID);

            // For example, Devices {5, 9} writes 2, 5, 9 as three little-endian int32 values,
            // which is 12 bytes.
            writer.Write(Devices.Count);
            foreach (var id in Devices)
            {
                writer.Write(id);   
            }

            writer.Write(RadioGroups.Count);
            foreach (int id in RadioGroups)
            {
                writer.Write(id);   
            }

            writer.Write(RadioGroupExtentions.Count);
            foreach (DeviceGroupExtention extention in RadioGroupExtentions)
            {
                // Each extension writes its own layout, which must match what the
                // DeviceGroupExtention(BinaryReader) constructor in Deserialize reads back.
                extention.Serialize(writer);   
            }

            writer.Write(Clients.Count);
            foreach (int id in Clients)
            {
                writer.Write(id);
            }

            writer.Write(UserGroups.Count);
            foreach (int id in UserGroups)
            {
                writer.Write(id);
            }

            // BinaryWriter prefixes the string with its byte length as a 7-bit encoded integer,
            // followed by the bytes in the writer's encoding.
            writer.Write(Text);
		    // Each bool takes one byte. The order AllowPassive, SendEmail, SendSms, SendAsPush
		    // must match the reads in Deserialize.
		    writer.Write(AllowPassive);
		    writer.Write(SendEmail);
            writer.Write(SendSms);
		    writer.Write(SendAsPush);

		    // A null Subject is written as empty, so after a round trip it comes back as an empty
		    // string, not null.
		    writer.Write(Subject ?? string.Empty);
            // Severity takes one byte, so its numeric value must lie in 0..255 to read back
            // unchanged.
            writer.Write((byte)Severity);

            // payload
            writer.Write((byte)m_attachments.Count);
            // The attachment count goes out as a single byte just before this loop, so the list
            // must hold at most 255 items for the reader to see the same number.
            foreach (var attach in m_attachments)
            {
                // FileName and Caption must be non-null, because BinaryWriter throws on a null
                // string.
                writer.Write(attach.FileName);
                writer.Write(attach.Caption);
            }
        }

        /// <summary>
        /// Десериализовать команду.
        /// </summary>
        /// <param name="reader">Поток чтения.</param>
        public override void Deserialize(BinaryReader reader)
        {
            // Every read below mirrors one write in Serialize, in the same order.
            RequestID = reader.ReadInt32();

            // ReadCount rejects a negative count before any list is built. A count of zero yields
            // an empty list.
            int count = ReadCount(reader);
            // Each list is replaced by a new instance, so references that callers took from these
            // properties earlier keep the old contents.
            Devices = new List<int>();
            for (int index = 0; index < count; index++)
            {
                Devices.Add(reader.ReadInt32());
            }

            count = ReadCount(reader);
            RadioGroups = new List<int>();
            for (int index = 0; index < count; index++)
            {
                RadioGroups.Add(reader.ReadInt32());
            }

            count = ReadCount(reader);
            RadioGroupExtentions = new List<DeviceGroupExtention>();
            for (int index = 0; index < count; index++)
            {
                // The DeviceGroupExtention constructor consumes its own fields from the reader,
                // and that leaves the stream positioned at the next block.
                RadioGroupExtentions.Add(new DeviceGroupExtention(reader));
            }

            count = ReadCount(reader);
            Clients = new List<int>();
            for (int index = 0; index < count; index++)
            {
                Clients.Add(reader.ReadInt32());
            }

            count = ReadCount(reader);
            UserGroups = new List<int>();
            for (int index = 0; index < count; index++)
            {
                UserGroups.Add(reader.ReadInt32());
            }

            Text = reader.ReadString();
            AllowPassive = reader.ReadBoolean();
            SendEmail = reader.ReadBoolean();
            SendSms = reader.ReadBoolean();
            SendAsPush = reader.ReadBoolean();
            Subject = reader.ReadString();
            // The byte is cast back to the enum without checking that the value is defined.
            Severity = (SeverityLevel)reader.ReadByte();

            // payload
            m_attachments.Clear();
            // Unlike the other lists, the readonly attachment list is cleared and refilled in
            // place. A reference taken from Attachments earlier therefore sees the new items. A
            // byte count is always in 0..255 and needs no sign check.
            var attachmentsCount = reader.ReadByte();
            for (var i = 0; i < attachmentsCount; i++)
            {
                // C# evaluates arguments left to right, so the first string read becomes FileName
                // and the second Caption, matching the write order.
                m_attachments.Add(new AttachInfo(reader.ReadString(), reader.ReadString()));
            }
        }

        /// <summary>
        /// Reads an int32 and throws InvalidDataException if it is negative. For example, the bytes
        /// FF FF FF FF give -1 and throw. Large positive counts are not capped here, and a short
        /// stream makes the later reads throw EndOfStreamException.
        /// </summary>
        private static int ReadCount(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            if (count < 0)
            {
                throw new InvalidDataException();
            }
            return count;
        }
    }
}
