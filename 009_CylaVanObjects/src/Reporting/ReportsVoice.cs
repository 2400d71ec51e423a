/*
 * Holds the settings of a report on radio transmissions: call type, mode, priority and result
 * filters, radio system ids, contact lists, logical group schemes, duration and recording ranges,
 * and two text filters. WriteParams stores them after the base period fields in a fixed binary
 * order, and ReadParams picks one of three readers by the stored version. Versions 0 and 1 have
 * their own readers, which map an older layout onto the current lists by turning old notification
 * types into call types and plain id lists into contact entries. Fields those layouts lack keep
 * their existing values.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CylaVan.Objects.Voice;
using CylaVan.Objects.Messages;
using GALVETIX.Localization;
using GALVETIX.Logger;
using BelneLin.Common;
using BelneLin.Helpers;
using BelneLin.Logic.Utils;
using BelneLin.Objects;
using BelneLin.Reporting;
using GALVETIX.Time;

namespace CylaVan.Objects.Reporting
{
    #region class TransmitsReport : ReportByPeriodBase

    public class TransmitsReport : ReportByPeriodBase
    {
        private const short C_VERSION = 3;

        // Параметры
        private bool m_printDetails = false;

        private List<CallTypes> m_types = new List<CallTypes>();
        private List<CallModes> m_modes = new List<CallModes>();
        private List<CallPriority> m_priorities = new List<CallPriority>();
        private List<CallResults> m_states = new List<CallResults>();
        private List<Guid> m_systems = new List<Guid>();
        private List<ContactInfo> m_initializers = new List<ContactInfo>();
        private List<ContactInfo> m_targets = new List<ContactInfo>();
        private List<ContactInfo> m_members = new List<ContactInfo>();

        private List<int> m_logicalGroups = new List<int>();
        private String m_radiosFilter = string.Empty;
        private String m_transcriptFilter = string.Empty;


        /// <summary>
        /// Range bounds, where TimeSpan.Zero means no limit. Each one is stored as whole
        /// milliseconds in an Int32.
        /// </summary>
        private TimeSpan m_durationMin = TimeSpan.Zero;
        private TimeSpan m_durationMax = TimeSpan.Zero;
        private TimeSpan m_recordOffsetMin = TimeSpan.Zero;
        private TimeSpan m_recordOffsetMax = TimeSpan.Zero;
        private TimeSpan m_recordDurationMin = TimeSpan.Zero;
        private TimeSpan m_recordDurationMax = TimeSpan.Zero;

        // ---------------------------------------------------------------
        /// <summary>
        /// Подготовка для работы с сервера
        /// </summary>
        public TransmitsReport(ReportEnum reportType, String reportName)
          : base(reportType, reportName)
        {
        }

        /// <summary>The transmissions report as a web service asks for it.</summary>
        public TransmitsReport()
          : this(ReportEnum.Transmits, ReportEnum.Transmits.ToString())
        {
        }

        // ---------------------------------------------------------------
        /// <summary>
        /// Подготовка для оператора
        /// </summary>
        public TransmitsReport(BinaryReader reader)
            : base(reader)
        {
        }

        public override Int16 ParamVersion => C_VERSION;

        // ---------------------------------------------------------------
        #region PUBLIC PROPERTIES

        public bool PrintDetails { get { return m_printDetails; } set { m_printDetails = value; } }
        /// <summary>
        /// The list properties have getters only, so callers change a filter by editing these lists
        /// in place. ReadParams clears and refills the same list objects.
        /// </summary>
        public List<CallTypes> Types { get { return m_types; } }
        public List<CallModes> Modes { get { return m_modes; } }
        public List<CallPriority> Priorities { get { return m_priorities; } }
        public List<CallResults> States { get { return m_states; } }
        public List<Guid> Systems { get { return m_systems; } }
        public List<ContactInfo> Initializers { get { return m_initializers; } }
        public List<ContactInfo> Targets { get { return m_targets; } }
        public List<ContactInfo> Members { get { return m_members; } }
        public List<Int32> LogicalGroups { get { return m_logicalGroups; } }

        public String RadiosFilter { get { return m_radiosFilter; } set { m_radiosFilter = value; } }
        public String TranscriptFilter { get { return m_transcriptFilter; } set { m_transcriptFilter = value; } }

        /// <summary>
        /// Продолжительность передачи (TimeSpan.Zero - для всех)
        /// </summary>
        public TimeSpan DurationMin { get { return m_durationMin; } set { m_durationMin = value; } }
        public TimeSpan DurationMax { get { return m_durationMax; } set { m_durationMax = value; } }

        /// <summary>
        /// Смещение фонограммы записи (TimeSpan.Zero - для всех)
        /// </summary>
        public TimeSpan RecordOffsetMin { get { return m_recordOffsetMin; } set { m_recordOffsetMin = value; } }
        public TimeSpan RecordOffsetMax { get { return m_recordOffsetMax; } set { m_recordOffsetMax = value; } }

        /// <summary>
        /// Продолжительность записи (TimeSpan.Zero - для всех)
        /// </summary>
        public TimeSpan RecordDurationMin { get { return m_recordDurationMin; } set { m_recordDurationMin = value; } }
        public TimeSpan RecordDurationMax { get { return m_recordDurationMax; } set { m_recordDurationMax = value; } }
        #endregion

        // ---------------------------------------------------------------
        public override void WriteParams(System.IO.BinaryWriter writer)
        {
            base.WriteParams(writer);

            // PrintDetails is written as one byte, 1 or 0, and read back as true for any non-zero
            // byte.
            writer.Write((byte)(m_printDetails ? 1 : 0));

            // Durations are cast to Int32 milliseconds, which drops fractions: 2.5 s is written as
            // 2500, and 1.7 ms as 1.
            writer.Write((Int32)m_durationMin.TotalMilliseconds);
            writer.Write((Int32)m_durationMax.TotalMilliseconds);

            writer.Write((Int32)m_recordOffsetMin.TotalMilliseconds);
            writer.Write((Int32)m_recordOffsetMax.TotalMilliseconds);

            writer.Write((Int32)m_recordDurationMin.TotalMilliseconds);
            writer.Write((Int32)m_recordDurationMax.TotalMilliseconds);

            // Типы вызовов
            writer.Write((Byte)m_types.Count);
            // Each of the four enum lists is written as a one-byte count followed by one byte per
            // value, with both the count and the values cast to Byte.
            foreach (CallTypes type in m_types)
                writer.Write((Byte)type);

            // Режимы вызовов
            writer.Write((Byte)m_modes.Count);
            foreach (CallModes mode in m_modes)
                writer.Write((Byte)mode);

            // Приоритеты вызовов
            writer.Write((Byte)m_priorities.Count);
            foreach (CallPriority prio in m_priorities)
                writer.Write((Byte)prio);

            // Состояния вызовов
            writer.Write((Byte)m_states.Count);
            foreach (CallResults state in m_states)
                writer.Write((Byte)state);

            // Радиосети
            writer.Write((UInt16)m_systems.Count);
            // Radio systems are written as a 16-bit unsigned count followed by the 16 bytes from
            // each Guid's ToByteArray. The Guid(byte[]) constructor in ReadParams turns these
            // bytes back into the same Guid.
            foreach (Guid sysID in m_systems)
                writer.Write(sysID.ToByteArray());


            // СПИСКИ Радиообъектов
            // Инициаторы
            writer.Write(m_initializers.Count);
            // The three contact lists and the group schemes use Int32 counts. Each ContactInfo
            // writes itself and is rebuilt by its reader constructor.
            foreach (var item in m_initializers)
                item.Serialize(writer);

            // Адресаты
            writer.Write(m_targets.Count);
            foreach (var item in m_targets)
                item.Serialize(writer);

            // Участники
            writer.Write(m_members.Count);
            foreach (var item in m_members)
                item.Serialize(writer);

            // добавили для списка схем логических групп
            // Схемы логических групп
            writer.Write(m_logicalGroups.Count);
            foreach (var item in m_logicalGroups)
                writer.Write(item);

            // Фильтр для радиообъектов
            writer.Write(m_radiosFilter);
            // The transcript filter is the last field and exists only from version 3 on, which is
            // why ReadParams checks the version before reading it.
            writer.Write(m_transcriptFilter);
        }


        // -----------------------------------------------------------------
        public override void ReadParams(BinaryReader reader, Int16 version)
        {
            // The version selects the reader: 0 and 1 go to the obsolete readers, and any other
            // value, such as 2 or 3, uses the current layout.
            switch (version)
            {
            case (0):
                // Version 0 data has no base parameter block, so ReadParamsObsoleteV0 reads the
                // type, name and period itself.
                ReadParamsObsoleteV0(reader);
                break;
            case (1):
                ReadParamsObsoleteV1(reader);
                break;
            default:
                {
                    // From version 2 on, the base period fields come first, followed by this
                    // class's fields in WriteParams order.
                    base.ReadParams(reader, version);

                    m_printDetails = (reader.ReadByte() != 0);

                    m_durationMin = TimeSpan.FromMilliseconds(reader.ReadInt32());
                    m_durationMax = TimeSpan.FromMilliseconds(reader.ReadInt32());

                    m_recordOffsetMin = TimeSpan.FromMilliseconds(reader.ReadInt32());
                    m_recordOffsetMax = TimeSpan.FromMilliseconds(reader.ReadInt32());

                    m_recordDurationMin = TimeSpan.FromMilliseconds(reader.ReadInt32());
                    m_recordDurationMax = TimeSpan.FromMilliseconds(reader.ReadInt32());

                    // Типы вызовов
                    Int32 count = reader.ReadByte();
                    // Each enum list is cleared and then refilled from a byte count, so an empty
                    // list is stored as a single zero byte.
                    m_types.Clear();
                    for (Int32 i = 0; i < count; i++)
                        m_types.Add((CallTypes)reader.ReadByte());

                    // Режимы вызовов
                    count = reader.ReadByte();
                    m_modes.Clear();
                    for (Int32 i = 0; i < count; i++)
                        m_modes.Add((CallModes)reader.ReadByte());

                    // Приоритеты вызовов
                    count = reader.ReadByte();
                    m_priorities.Clear();
                    for (Int32 i = 0; i < count; i++)
                        m_priorities.Add((CallPriority)reader.ReadByte());

                    // Состояния вызовов
                    count = reader.ReadByte();
                    m_states.Clear();
                    for (Int32 i = 0; i < count; i++)
                        m_states.Add((CallResults)reader.ReadByte());

                    // Радиосети
                    count = reader.ReadUInt16();
                    // The Guid count here is a UInt16, matching WriteParams; the version 0 and 1
                    // readers read it as an Int32.
                    m_systems.Clear();
                    for (Int32 i = 0; i < count; i++)
                        m_systems.Add(new Guid(reader.ReadBytes(16)));

                    ///// СПИСКИ Радиообъектов
                    // Инициаторы
                    count = reader.ReadInt32();
                    m_initializers.Clear();
                    for (Int32 i = 0; i < count; i++)
                        m_initializers.Add(new ContactInfo(reader));

                    // Адресаты
                    count = reader.ReadInt32();
                    m_targets.Clear();
                    for (Int32 i = 0; i < count; i++)
                        m_targets.Add(new ContactInfo(reader));

                    // Участники
                    count = reader.ReadInt32();
                    m_members.Clear();
                    for (Int32 i = 0; i < count; i++)
                        m_members.Add(new ContactInfo(reader));

                    // Добавили для списка схем
                    // Список Схем логических групп
                    count = reader.ReadInt32();
                    m_logicalGroups.Clear();
                    for (Int32 i = 0; i < count; i++)
                        m_logicalGroups.Add(reader.ReadInt32());

                    // Фильтр для радиообъектов
                    m_radiosFilter = reader.ReadString();

                    // Version 2 data ends after the radios filter, so TranscriptFilter keeps its
                    // current value, which is empty on a new report.
                    if (version >= 3)
                        m_transcriptFilter = reader.ReadString();
                }
                break;
            } // switch
        }


        // ---------------------------------------------------------------
        private void ReadParamsObsoleteV0(BinaryReader reader)
        {
            // The version 0 layout starts with the report type as an Int16, then the name, then
            // the start and end as Int64 values passed to DateTimeEx.
            ReportType = (ReportEnum)reader.ReadInt16();
            Name = reader.ReadString();
            DateBeg = new DateTimeEx(reader.ReadInt64());
            DateEnd = new DateTimeEx(reader.ReadInt64());

            // The old device filter string is read only to move the stream forward and is not
            // stored.
            String deviceFilter = reader.ReadString();

            // isWithDuration
            bool isWithDuration = reader.ReadBoolean();
            // The old duration flag becomes a one-second minimum duration; when it is false,
            // DurationMin keeps its value.
            if (isWithDuration)
                m_durationMin = TimeSpan.FromSeconds(1.0);

            Int32 count = reader.ReadInt32();
            m_types.Clear();
            for (Int32 i = 0; i < count; i++)
            {
                // Old notification types are stored as Int32 values and mapped to call types. Any
                // value outside these five cases is read and dropped, so a count of 3 can produce
                // fewer than three types.
                switch ((NotifyTypes)reader.ReadInt32())
                {
                    case NotifyTypes.CallPrivate:
                        m_types.Add(CallTypes.Private);
                        break;
                    case NotifyTypes.CallGroup:
                        m_types.Add(CallTypes.Group);
                        break;
                    case NotifyTypes.CallBroadcast:
                        m_types.Add(CallTypes.Broadcast);
                        break;
                    case NotifyTypes.CallRemote:
                        m_types.Add(CallTypes.Remote);
                        break;
                    case NotifyTypes.CallConference:
                        m_types.Add(CallTypes.Conference);
                        break;
                } // switch
            } // for (Int32 i = 0; i < count; i++)

            // Here the system count is an Int32, not the UInt16 of the current layout, though each
            // Guid is still 16 bytes.
            count = reader.ReadInt32();
            m_systems.Clear();
            for (Int32 i = 0; i < count; i++)
                m_systems.Add(new Guid(reader.ReadBytes(16)));

            // Initializers are only cleared. Three Int32-counted id lists follow: device ids and
            // user ids both become Members, as Device and User contacts with empty names.
            m_initializers.Clear();
            m_targets.Clear();
            m_members.Clear();
            {
                count = reader.ReadInt32();
                for (Int32 i = 0; i < count; i++)
                {
                    Int32 memberID = reader.ReadInt32();
                    m_members.Add(new ContactInfo(ContactTypes.Device, memberID, string.Empty));
                }
            }

            {
                count = reader.ReadInt32();
                for (Int32 i = 0; i < count; i++)
                {
                    Int32 memberID = reader.ReadInt32();
                    m_members.Add(new ContactInfo(ContactTypes.User, memberID, string.Empty));
                }
            }
            {
                // Logic group ids go into Targets rather than Members.
                count = reader.ReadInt32();
                for (Int32 i = 0; i < count; i++)
                {
                    Int32 memberID = reader.ReadInt32();
                    m_targets.Add(new ContactInfo(ContactTypes.LogicGroup, memberID, string.Empty));
                }
            }
        }

        /// <summary>
        /// Для совместимости
        /// </summary>
        public void ReadParamsObsoleteV1(System.IO.BinaryReader reader)
        {
            // After the base block, read as version 1, the fields come in the same order
            // ReportByPeriodAndDevices.WriteParams writes them: a layout byte, device ids, group
            // schemes, a filter string, and device groups when the layout byte is above 1.
            base.ReadParams(reader, 1);

            var c = reader.ReadByte();

            // Device ids are read but discarded; only the scheme list, and the filter string as
            // RadiosFilter, are kept.
            var devices = reader.ReadListOfInt32();
            LogicalGroups.Clear();
            LogicalGroups.AddRange(reader.ReadListOfInt32());

            RadiosFilter = reader.ReadString();

            // With a layout byte of 2 or more, a device group list follows and is skipped; with 1
            // it is absent.
            if (c > 1)
                reader.ReadListOfInt32();
           
            // A further string with no counterpart in the current layout is read and dropped.
            reader.ReadString();

            // isWithDuration
            bool isWithDuration = reader.ReadBoolean();
            // As in version 0, the duration flag becomes a one-second minimum.
            if (isWithDuration)
                m_durationMin = TimeSpan.FromSeconds(1.0);

            Int32 count = reader.ReadInt32();
            m_types.Clear();
            for (Int32 i = 0; i < count; i++)
            {
                // This mapping has four cases, without the conference case of version 0, and any
                // other value is dropped.
                switch ((NotifyTypes)reader.ReadInt32())
                {
                    case NotifyTypes.CallPrivate:
                        m_types.Add(CallTypes.Private);
                        break;
                    case NotifyTypes.CallGroup:
                        m_types.Add(CallTypes.Group);
                        break;
                    case NotifyTypes.CallBroadcast:
                        m_types.Add(CallTypes.Broadcast);
                        break;
                    case NotifyTypes.CallRemote:
                        m_types.Add(CallTypes.Remote);
                        break;
                } // switch
            } // for (Int32 i = 0; i < count; i++)

            // Systems and contacts then follow the version 0 layout: an Int32 Guid count and three
            // Int32-counted id lists.
            count = reader.ReadInt32();
            m_systems.Clear();
            for (Int32 i = 0; i < count; i++)
                m_systems.Add(new Guid(reader.ReadBytes(16)));

            m_initializers.Clear();
            m_targets.Clear();
            m_members.Clear();
            {
                count = reader.ReadInt32();
                for (Int32 i = 0; i < count; i++)
                {
                    Int32 memberID = reader.ReadInt32();
                    m_members.Add(new ContactInfo(ContactTypes.Device, memberID, string.Empty));
                }
            }

            {
                count = reader.ReadInt32();
                for (Int32 i = 0; i < count; i++)
                {
                    Int32 memberID = reader.ReadInt32();
                    m_members.Add(new ContactInfo(ContactTypes.User, memberID, string.Empty));
                }
            }
            {
                count = reader.ReadInt32();
                for (Int32 i = 0; i < count; i++)
                {
                    Int32 memberID = reader.ReadInt32();
                    m_targets.Add(new ContactInfo(ContactTypes.LogicGroup, memberID, string.Empty));
                }
            }
        }
    }

    #endregion
}
