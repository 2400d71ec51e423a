namespace CylaVan.Objects.Policies.SchedulerReport
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using BelneLin.Common;
    using BelneLin.Helpers;
    using BelneLin.Reporting;
    using CylaVan.Objects.Reporting;
    using GALVETIX.Time;

    /// <summary>
    /// Класс, содержащий параметры работы политики формирования и отправки отчетов с толкогениратора
    /// </summary>
    public sealed class PolicyDescriptorSchedulerReport : PolicyDescriptorBase
    {
        /// <summary>
        /// Задача на формирование отчета
        /// </summary>
        public string NameTask { get; set; } = string.Empty;

        /// <summary>
        /// Признак периода определения отчета
        /// (За день, за предыдущий месяц, за текущий месяц...)
        /// </summary>
        public TypeTimeInterval TypeTimeInterval { get; set; } = TypeTimeInterval.Days;

        private DateTimeEx m_dateBegin = DateTimeEx.MinValue;

        /// <summary>
        /// Дата начала действия политики
        /// (Если задано в дате, а в отчете используется TypeTimeInterval != TypeTimeInterval.Dates,
        /// то в дату подставляется текущий день: m_dateBegin.Now.Date)
        /// </summary>
        public DateTimeEx DateBegin
        {
            get { return m_dateBegin; }
            set { m_dateBegin = value; }
        }

        private DateTimeEx m_dateEnd = DateTimeEx.MinValue;

        /// <summary>
        /// Дата окончания действия политики
        /// </summary>
        public DateTimeEx DateEnd
        {
            get { return m_dateEnd; }
            set { m_dateEnd = value; }
        }

        /// <summary>
        /// Список дней, в которы должна быть сформирована и отправлена политика
        /// </summary>
        public List<DayOfWeek> DaysOfWeek { get; set; } = new List<DayOfWeek>();

        private TimeSpan m_timeBegin;

        /// <summary>
        /// Время в течении дня, в которое должен быть отправлен отчет
        /// </summary>
        public TimeSpan TimeBegin
        {
            get { return m_timeBegin; }
            set { m_timeBegin = value; }
        }

        /// <summary>
        /// Количество интервалов TypeTimeInterval в политике
        /// </summary>
        public Byte CountInterval { get; set; }

        /// <summary>
        /// Отправлять ли по email
        /// </summary>
        public List<int> EmailProfileId { get; set; } = new List<int>();

        /// <summary>
        /// Текстовая информация, которая будет добавлена к отчету
        /// </summary>
        public string AdditionalInfo { get; set; } = string.Empty;

        /// <summary>
        /// Отчет
        /// </summary>
        public ReportBase Report { get; set; }

        /// <summary>
        /// Кому отправлять
        /// </summary>
        public List<int> Schedulers { get; set; } = new List<int>();

        /// <summary>
        /// Номер версии
        /// </summary>
        public Byte Version
        {
            get;
            private set;
        }

        /// <summary>
        /// Константа, содержащия текущую версию объекта
        /// </summary>
        private const Byte C_VERSION = 6;

        /// <summary>
        /// Создает информационный класс политики
        /// </summary>
        public override PolicyInfoBase CreatePolicyInfo()
        {
            return new PolicyInfoSchedulerReport(ID);
        }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public PolicyDescriptorSchedulerReport()
        {
        }

        /// <summary>
        /// Конструктор с параметрами, полученными из объекта reader
        /// </summary>
        public PolicyDescriptorSchedulerReport(BinaryReader reader) : base(reader)
        {
        }

        /// <summary>
        /// Тип политики
        /// </summary>
        public override PolicyTypes PolicyType => PolicyTypes.SchedulerReport;

        /// <summary>
        /// Признак системного объекта
        /// </summary>
        public override bool IsSystem => true;

        /// <summary>
        /// Признак статического объекта, который создается при старте программы
        /// и не может быть удален через программу
        /// </summary>
        public override bool IsStatic => false;

        /// <summary>
        /// Запущена ли статическая политика на старте сервера?
        /// </summary>
        public override Boolean AlwaysStarted => true;

        /// <summary>
        /// Метод сериализации
        /// </summary>
        /// <param name="writer">Объект поток для записи данных</param>
        public override void Serialize(BinaryWriter writer)
        {
            // Сериализуем родительский класс
            base.Serialize(writer);

            // Запись версии объекта
            writer.Write(C_VERSION);

            writer.Write(NameTask);

            // Dates are packed as year, month and day of the UTC value. The time of day is not
            // stored.
            writer.Write(dateToInt(m_dateBegin));
            writer.Write(dateToInt(m_dateEnd));

            // One bit per weekday, shifted by the DayOfWeek value, with Sunday being 0. For
            // example, Monday and Friday give 2 | 32 = 34. Duplicate days collapse into one bit.
            Byte _days = 0;
            foreach (DayOfWeek _day in DaysOfWeek)
            {
                _days |= (Byte) (1 << (Int32) _day);
            }
            writer.Write(_days);
            writer.Write(m_timeBegin.Ticks);
            writer.Write(CountInterval);

            writer.Write((Byte) TypeTimeInterval);

            // Report type, parameter version and parameters must stay in this order. Deserialize
            // builds the report from the type before it reads the parameters. Report must be set
            // before saving.
            writer.Write((Byte) Report.ReportType);
            writer.Write(Report.ParamVersion);
            Report.WriteParams(writer);

            EmailProfileId.Serialize(writer);

            Schedulers.Serialize(writer);
        }

        /// <summary>
        /// Метод десериализации
        /// </summary>
        /// <param name="reader">Объект поток для чтения данных</param>
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            Version = reader.ReadByte();

            NameTask = reader.ReadString();

            // Versions below 5 stored the date fields directly. From version 5 they are the UTC
            // date parts, reinterpreted as local by MakeUtcAsLocal.
            if (Version < 5)
            {
                m_dateBegin = intToDateOld(reader.ReadUInt32());
                m_dateEnd = intToDateOld(reader.ReadUInt32());
            }
            else
            {
                m_dateBegin = intToDate(reader.ReadUInt32()).MakeUtcAsLocal();
                m_dateEnd = intToDate(reader.ReadUInt32()).MakeUtcAsLocal();
            }

            DaysOfWeek.Clear();
            Byte _days = reader.ReadByte();
            // The days are rebuilt in enum order, Sunday first, not in the order they were saved.
            // Bits 7 and above are ignored.
            foreach (DayOfWeek _day in Enum.GetValues(typeof (DayOfWeek)))
            {
                if ((_days & (1 << (Int32) _day)) != 0)
                {
                    DaysOfWeek.Add(_day);
                }
            }

            m_timeBegin = TimeSpan.FromTicks(reader.ReadInt64());
            CountInterval = reader.ReadByte();

            TypeTimeInterval = (TypeTimeInterval) reader.ReadByte();
            // Version 3 data is rejected with a load error after the interval type has already
            // been read.
            if (Version == 3)
            {
                throw new BelneLin.Exceptions.ObjectLoadException(
                    string.Format(Properties.Resources.Info_InvalidObjectVersion, Name));
            }
            ReportEnum _reportEnum = (ReportEnum) reader.ReadByte();

            // Before version 4 no parameter version was stored, so the report reads its parameters
            // as version 0.
            Int16 _reportParamVersion = 0;
            if (Version >= 4)
            {
                _reportParamVersion = reader.ReadInt16();
            }

            Report = Reports.ReportFactory.CreateReport(_reportEnum, "");
            Report.ReadParams(reader, _reportParamVersion);

            EmailProfileId.Deserialize(reader);

            // Only version 2 has an extra string at this point. It is read and discarded so that
            // the following fields stay aligned.
            if (Version == 2)
            {
                reader.ReadString();
            }

            // The recipient list exists only from version 6. Older data leaves Schedulers as it
            // was.
            if (Version >= 6)
            {
                Schedulers.Deserialize(reader);
            }
        }

        /// <summary>
        /// Same bit layout as intToDate: the year is in bits 16 and up, the month in bits 8 to 15,
        /// the day in bits 0 to 7.
        /// </summary>
        private DateTimeEx intToDateOld(UInt32 date)
        {
            return new DateTimeEx(
                ((Int32) date) >> 16 & 0xffff,
                ((Int32) date) >> 8 & 0xff,
                ((Int32) date) & 0xff);
        }

        private UInt32 dateToInt(DateTimeEx date)
        {
            // Packs as year * 65536 + month * 256 + day. Year Y, month M, day D becomes (Y << 16)
            // | (M << 8) | D, so unpacking with shifts returns the three parts unchanged.
            return (UInt32) (date.UtcDateTime.Year << 16 | date.UtcDateTime.Month << 8 | date.UtcDateTime.Day);
        }

        private DateTimeEx intToDate(UInt32 date)
        {
            return new DateTimeEx(
                ((Int32) date) >> 16 & 0xffff,
                ((Int32) date) >> 8 & 0xff,
                ((Int32) date) & 0xff);
        }
    }
}
