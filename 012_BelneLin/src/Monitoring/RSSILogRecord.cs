using System;
using System.IO;
using BelneLin.Common;

namespace BelneLin.Monitoring
{
    /// <summary>
    /// Описывает запись лога RSSI диагностики
    /// </summary>
    [Serializable]
    public class RSSILogRecord : ISerializableObject
    {
        /// <summary>
        /// Идентификатор репитера от которого запись получена
        /// </summary>
        public Guid RepeaterId { get; set; }

        /// <summary>
        /// Начало временного интервала, за который усреднена запись
        /// </summary>
        public DateTime Start { get; set; }

        /// <summary>
        /// Идентификатор слота
        /// </summary>
        public byte SlotId { get; set; }

        /// <summary>
        /// Среднее дБ
        /// </summary>
        public double AvgRSSI { get; set; }

        /// <summary>
        /// Координаты станции, принявшей запрос RSSI
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Координаты станции, принявшей запрос RSSI
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// Радиус покрытия станции
        /// </summary>
        public double Radius { get; set; }
        #region ISerializableObject Members

        /// <summary>
        /// Сериализует данные в объект записи <see cref="BinaryWriter"/>
        /// </summary>
        /// <param name="writer">Объект записи</param>
        public void Serialize(BinaryWriter writer)
        {
            // Fixed layout of 16 + 8 + 1 + 4×8 = 57 bytes. Start is stored as raw Ticks, so its
            // DateTimeKind is not kept.
            writer.Write(RepeaterId.ToByteArray());
            writer.Write(Start.Ticks);
            writer.Write(SlotId);
            writer.Write(AvgRSSI);
            writer.Write(Latitude);
            writer.Write(Longitude);
            writer.Write(Radius);
        }

        /// <summary>
        /// Десериализует данные из объекта чтения <see cref="BinaryReader"/>
        /// </summary>
        /// <param name="reader">Объект чтения</param>
        public void Deserialize(BinaryReader reader)
        {
            RepeaterId = new Guid(reader.ReadBytes(16));
            Start = new DateTime(reader.ReadInt64());
            SlotId = reader.ReadByte();
            AvgRSSI = reader.ReadDouble();
            Latitude = reader.ReadDouble();
            Longitude = reader.ReadDouble();
            Radius = reader.ReadDouble();
        }

        #endregion
    }
}
