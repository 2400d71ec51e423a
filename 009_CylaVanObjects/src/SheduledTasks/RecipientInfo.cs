/*
 * One recipient entry with an integer Id and, for the Device type, a SystemId Guid. The caller
 * passes the recipient type to both Serialize and Deserialize. They write or read the Id as four
 * bytes and add 16 Guid bytes only for Device, so writer and reader must use the same type.
 */
using BelneLin.Common;
using System;
using System.IO;

namespace CylaVan.Objects.SheduledTasks
{
    /// <summary>
    /// Получатель
    /// </summary>
    public class RecipientInfo
    {
        /// <summary>
        /// Идентификатор получателя
        /// </summary>
        public System.Guid SystemId { get; set; } = System.Guid.Empty;

        /// <summary>
        /// Used when only an Id is read, as in the older command layouts; SystemId then stays
        /// Guid.Empty.
        /// </summary>
        public RecipientInfo() { }

        public RecipientInfo(BelneLin.Common.ObjectType recipientType, BinaryReader reader)
        {
            Deserialize(recipientType, reader);
        }

        /// <summary>
        /// Идентификатор получателя
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="recipientType">Тип получателя</param>
        /// <param name="writer">Бинарный писатель</param>
        public void Serialize(BelneLin.Common.ObjectType recipientType, BinaryWriter writer)
        {
            writer.Write(Id);

            // Only Device recipients carry the Guid, so one entry takes 20 bytes for Device and 4
            // bytes for any other type.
            if (recipientType == ObjectType.Device)
            {
                writer.Write(SystemId.ToByteArray());
            }
        }

        /// <summary>
        /// Десериализация
        /// </summary>
        /// <param name="reader">Бинарный ридер</param>
        /// <param name="recipientType">Тип получателя</param>
        public void Deserialize(BelneLin.Common.ObjectType recipientType, BinaryReader reader)
        {
            Id = reader.ReadInt32();

            // For other types SystemId is left as it was, which is Guid.Empty on a new instance.
            if (recipientType == ObjectType.Device)
            {
                SystemId = new Guid(reader.ReadBytes(16));
            }
        }
    }
}
