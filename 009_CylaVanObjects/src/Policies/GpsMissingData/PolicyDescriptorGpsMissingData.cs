namespace CylaVan.Objects.Policies.GpsMissingData
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using BelneLin.Helpers;

    /// <summary>
    /// Дескриптор политики ОГОЛТ
    /// </summary>
    public class PolicyDescriptorGpsMissingData : PolicyDescriptorBase
    {
        /// <summary>
        /// Версия объекта для сериализации
        /// </summary>
        private const byte C_VERSION = 5;

        /// <summary>
        /// Список радиостанций, по которым создается политика
        /// </summary>
        public List<int> Radios { get; } = new List<int>();

        /// <summary>
        /// Допустимое кол-во одновременных запросов
        /// </summary>
        public int MaxSimultaneousRequests { get; set; } = 3;

        /// <summary>
        /// Предельное количество одновременно хранимых запросов
        /// </summary>
        public int MaxKeptReports { get; set; } = 100;

        /// <summary>
        /// Набор выбранных регионов
        /// </summary>
        public HashSet<int> Regions { get; set; } = new HashSet<int>();

        /// <summary>
        /// Минимальный временной интервал между удачными определениями местоположения
        /// </summary>
        public TimeSpan MinTimeIntervalBetweenGps { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Максимальный временной интервал между удачными определениями местоположения
        /// </summary>
        public TimeSpan MaxTimeIntervalBetweenGps { get; set; } = TimeSpan.FromMinutes(30);

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public PolicyDescriptorGpsMissingData()
        {
            // Only the default constructor sets the name. A deserialized object gets its name from
            // the base data.
            Name = Properties.Resources.PolicyName_MissingGpsData;
        }

        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        /// <param name="reader">Объект класса <see cref="BinaryReader"/></param>
        public PolicyDescriptorGpsMissingData(BinaryReader reader)
            : base(reader)
        {
        }

        /// <summary>
        /// Создает объект течения параметров политики
        /// </summary>
        public override PolicyInfoBase CreatePolicyInfo() => new PolicyInfoGpsMissingData(ID);

        /// <summary>
        /// Возвращает тип политики
        /// </summary>
        public override PolicyTypes PolicyType => PolicyTypes.MissingGpsData;

        /// <summary>
        /// Признак системной политики
        /// </summary>
        public override bool IsSystem => false;

        /// <summary>
        /// Признак статической политики
        /// </summary>
        public override bool IsStatic => false;

        /// <summary>
        /// Всегда запущена?
        /// </summary>
        public override bool AlwaysStarted => false;

        /// <summary>
        /// Сериализует объект
        /// </summary>
        /// <param name="writer">Объект класса <see cref="BinaryWriter"/></param>
        public override void Serialize(BinaryWriter writer)
        {
            // Сериализуем базовый класс
            base.Serialize(writer);

            // Сериализуем поля текущего класса
            writer.Write(C_VERSION); // Версия объекта

            Radios.Serialize(writer);
            writer.Write(this.MaxSimultaneousRequests);
            writer.Write(this.MaxKeptReports);
            writer.Write(this.MinTimeIntervalBetweenGps.Ticks);
            writer.Write(this.MaxTimeIntervalBetweenGps.Ticks);
            Regions.Serialize(writer);
        }

        /// <summary>
        /// Десериализует объект
        /// </summary>
        /// <param name="reader">Объект класса <see cref="BinaryReader"/></param>
        public override void Deserialize(BinaryReader reader)
        {
            // Десериализуем родительский класс
            base.Deserialize(reader);

            // Each later field is guarded by the version that added it. Fields absent from older
            // data keep their initializer defaults: 3 requests, 100 reports, 30 seconds and 30
            // minutes, and no regions.
            Byte _version = reader.ReadByte();

            // Читаем поля текущего класса
            Radios.Deserialize(reader);

            // The thresholds use ">", so version 2 is the first to carry MaxSimultaneousRequests.
            // Version 1 holds only the radio list.
            if (_version > 1)
            {
                this.MaxSimultaneousRequests = reader.ReadInt32();
            }
            if (_version > 2)
            {
                this.MaxKeptReports = reader.ReadInt32();
            }
            // Both interval bounds arrived together in version 4 and are read as a pair.
            if (_version > 3)
            {
                this.MinTimeIntervalBetweenGps = TimeSpan.FromTicks(reader.ReadInt64());
                this.MaxTimeIntervalBetweenGps = TimeSpan.FromTicks(reader.ReadInt64());
            }
            // Regions are read into the existing set without being cleared here. Whether old
            // entries remain depends on the shared Deserialize helper.
            if (_version > 4)
            {
                Regions.Deserialize(reader);
            }
        }
    }
}
