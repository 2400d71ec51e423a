using System;
using System.Collections.Generic;
using GALVETIX.Lock;
using BelneLin.Common;
using GALVETIX.Time;

namespace BelneLin.Objects.Database
{
    /// <summary>
    /// Класс-контейнер для информации о настройках архиватора БД
    /// </summary>
    public class BackupDatabaseInfo : ISerializableObject, IComparable, IComparable<BackupDatabaseInfo>
    {
        private bool m_backupEnabled = false;
        private List<DayOfWeek> m_daysOfWeek = new List<DayOfWeek>();
        private TimeSpan m_startTime = TimeSpan.FromSeconds(0);
        /// <summary>
        /// By default the last 180 days stay in the database.
        /// </summary>
        private int m_cleanBeforeDays = 180;
        private DateTimeEx m_lastArchivingDate = DateTimeEx.MinValue;
        private bool m_backupData = true;
        private bool m_backupAudio = false;
        private bool m_deleteAll = false;
        private bool m_deleteData = false;
        private bool m_deleteAudio = false;

        /// <summary>
        /// Создание нового объекта
        /// </summary>
        public BackupDatabaseInfo()
        {
        }

        /// <summary>
        /// Создание нового объекта с копированием полей из другого
        /// </summary>
        /// <param name="pattern">объект с информацией, из которого берётся образец полей</param>
        public BackupDatabaseInfo(BackupDatabaseInfo pattern)
            : this()
        {
            CopyFieldsFrom(pattern);
        }

        /// <summary>
        /// Включить/выключить архивирование базы данных
        /// </summary>
        public bool BackupEnabled
        {
            get { return m_backupEnabled; }
            set { m_backupEnabled = value; }
        }

        /// <summary>
        /// Возвращает список дней, когда нужно проводить архивирование
        /// </summary>
        public List<DayOfWeek> DaysOfWeek
        {
            get { return m_daysOfWeek; }
        }

        /// <summary>
        /// Устанавливает или получает список дней недели, когда необходимо выполнять архивирование (данные представлены в битовом формате)
        /// </summary>
        /// <remarks>Бит 1 - воскресенье, бит 2 - понедельник ... бит 7 - суббота</remarks>
        public byte DaysOfWeekAsByte
        {
            // Bit n is set for the DayOfWeek value n, so Sunday is 1 and Saturday is 64. Example:
            // Monday and Friday give 2 | 32 = 34.
            get
            {
                byte result = 0;

                foreach (DayOfWeek day in m_daysOfWeek)
                    result |= (byte)(1 << (int)day);

                return result;
            }
            set
            {
                byte daysOfWeekAsByte = value;

                // The setter replaces the whole list. Bit 7 has no matching day and is ignored.
                m_daysOfWeek.Clear();

                // Iterating the enum keeps the list in Sunday-to-Saturday order whatever the bit
                // order in the input.
                foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                {
                    if ((daysOfWeekAsByte & (byte)(1 << (int)day)) != 0)
                        m_daysOfWeek.Add(day);
                }
            }
        }

        /// <summary>
        /// Время запуска клоркировщика
        /// </summary>
        public TimeSpan StartTime
        {
            get { return m_startTime; }
            set { m_startTime = value; }
        }

        /// <summary>
        /// Количество дней, последние несколько которых нужно оставить в базе. Остальные данные помещаются в архив.
        /// </summary>
        public int CleanBeforeDays
        {
            get { return m_cleanBeforeDays; }
            set { m_cleanBeforeDays = value; }
        }

        /// <summary>
        /// Дата последнего архивирования (время записывается в UTC формате)
        /// </summary>
        public DateTimeEx LastArchivingDate
        {
            get { return m_lastArchivingDate; }
            set { m_lastArchivingDate = value; }
        }

        /// <summary>
        /// Архивировать базу данных с сообщениями системы/клиентов
        /// </summary>
        public bool BackupData
        {
            get { return m_backupData; }
            set { m_backupData = value; }
        }

        /// <summary>
        /// Архивировать аудиоданные
        /// </summary>
        public bool BackupAudio
        {
            get { return m_backupAudio; }
            set { m_backupAudio = value; }
        }

        /// <summary>
        /// Удалить всю информацию
        /// </summary>
        public bool DeleteAll
        {
            get { return m_deleteAll; }
            set { m_deleteAll = value; }
        }

        /// <summary>
        /// Удалить информацию о треках
        /// </summary>
        public bool DeleteDataFromDB
        {
            get { return m_deleteData; }
            set { m_deleteData = value; }
        }

        /// <summary>
        /// Удалять аудио
        /// </summary>
        public bool DeleteAudio
        {
            get { return m_deleteAudio; }
            set { m_deleteAudio = value; }
        }

        /// <summary>
        /// Сериализация объекта в бинарный формат
        /// </summary>
        /// <param name="writer">объект для записи бинарных данных</param>
        public void Serialize(System.IO.BinaryWriter writer)
        {
            // The binary form leaves out the days of week and the start time, so they survive only
            // in XML. Deserialize must read the fields in this same order.
            using (LockManager.Lock(this))
            {
                writer.Write(m_backupEnabled);
                writer.Write(m_cleanBeforeDays);
                writer.Write(m_lastArchivingDate);
                writer.Write(m_backupAudio);
                writer.Write(m_deleteAll);
                writer.Write(m_deleteData);
                writer.Write(m_deleteAudio);
                writer.Write(m_backupData);
            }
        }

        /// <summary>
        /// Десериализация объекта из бинарного формата
        /// </summary>
        /// <param name="reader">объект для чтения бинарных данных, записанных местом выше</param>
        public void Deserialize(System.IO.BinaryReader reader)
        {
            using (LockManager.Lock(this))
            {
                m_backupEnabled = reader.ReadBoolean();
                m_cleanBeforeDays = reader.ReadInt32();
                m_lastArchivingDate = reader.ReadDateTimeEx(false);
                m_backupAudio = reader.ReadBoolean();
                m_deleteAll = reader.ReadBoolean();
                m_deleteData = reader.ReadBoolean();
                m_deleteAudio = reader.ReadBoolean();
                m_backupData = reader.ReadBoolean();
            }
        }

        /// <summary>
        /// Сохраняет данные о настройках архиватора базы данных в указанный узел XML-документа
        /// </summary>
        /// <param name="node">узел, в который необходимо сохранить настройки архиватора базы данных</param>
        public void Serialize(System.Xml.XmlElement node)
        {
            // OwnerDocument is used to create the child elements, so the node must already belong
            // to a document.
            System.Xml.XmlDocument document = node.OwnerDocument;

            using (LockManager.Lock(this))
            {
                // BackupDaysOfWeek and BackupStartTime are written here and read back by
                // Deserialize.
                XmlHelper.AppendElement(document, node, "BackupEnabled", m_backupEnabled);
                XmlHelper.AppendElement(document, node, "BackupDaysOfWeek", this.DaysOfWeekAsByte);
                XmlHelper.AppendElement(document, node, "BackupStartTime", m_startTime);
                XmlHelper.AppendElement(document, node, "BackupCleanBeforeDays", m_cleanBeforeDays);
                XmlHelper.AppendElement(document, node, "BackupLastArchivingDate", m_lastArchivingDate);
                XmlHelper.AppendElement(document, node, "BackupAudio", m_backupAudio);
                XmlHelper.AppendElement(document, node, "DeleteAll", m_deleteAll);
                XmlHelper.AppendElement(document, node, "DeleteData", m_deleteData);
                XmlHelper.AppendElement(document, node, "DeleteAudio", m_deleteAudio);
                XmlHelper.AppendElement(document, node, "BackupData", m_backupData);
            }
        }

        /// <summary>
        /// Загружает данные о настройках архиватора базы данных из указанного узла XML-документа
        /// </summary>
        /// <param name="node">узел, из которого нужно загрузить настройки архиватора базы данных</param>
        public void Deserialize(System.Xml.XmlNode node)
        {
            using (LockManager.Lock(this))
            {
                // Each read passes the current value as the default, so a missing element leaves
                // that setting unchanged.
                XmlHelper.TryGetBoolean(node, "BackupEnabled", out m_backupEnabled, m_backupEnabled);
                // Days go through their byte form because the XML holds them as a bitmask.
                byte daysOfWeekAsByte = this.DaysOfWeekAsByte;
                XmlHelper.TryGetByte(node, "BackupDaysOfWeek", out daysOfWeekAsByte, daysOfWeekAsByte);
                this.DaysOfWeekAsByte = daysOfWeekAsByte;
                XmlHelper.TryGetTimeSpan(node, "BackupStartTime", out m_startTime, m_startTime);
                XmlHelper.TryGetInt(node, "BackupCleanBeforeDays", out m_cleanBeforeDays, m_cleanBeforeDays);
                XmlHelper.TryGetDateTime(node, "BackupLastArchivingDate", out m_lastArchivingDate, m_lastArchivingDate);
                XmlHelper.TryGetBoolean(node, "BackupAudio", out m_backupAudio, m_backupAudio);
                XmlHelper.TryGetBoolean(node, "DeleteAll", out m_deleteAll, m_deleteAll);
                XmlHelper.TryGetBoolean(node, "DeleteData", out m_deleteData, m_deleteData);
                XmlHelper.TryGetBoolean(node, "DeleteAudio", out m_deleteAudio, m_deleteAudio);
                XmlHelper.TryGetBoolean(node, "BackupData", out m_backupData, m_backupData);
            }
        }

        /// <summary>
        /// Функция сравнения полей двух объектов
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            if (obj is BackupDatabaseInfo)
                return CompareTo((BackupDatabaseInfo)obj);

            // Objects of any other type, including null, always sort before this one.
            return -1;
        }

        /// <summary>
        /// Функция сравнения полей двух объектов
        /// </summary>
        /// <param name="other">объект, с которым сравнивается текущий объект</param>
        /// <returns>0 - идентичны, != 0 - не идентичны</returns>
        public int CompareTo(BackupDatabaseInfo other)
        {
            if (other == null)
                return -1;

            // Instances of different derived types never compare equal.
            if (this.GetType() != other.GetType())
                return -1;

            return this.CompareByFields(other);
        }

        /// <summary>
        /// Проверяет, все ли поля совпадают всех объектов
        /// </summary>
        /// <param name="other">объект, с которым сравнивается текущий объект</param>
        /// <remarks>0 - идентичны, != 0 - не идентичны. Функция проставлена virtual на случай, если вы хотите сравнивать только часть полей для унаследованного типа</remarks>
        protected virtual int CompareByFields(BackupDatabaseInfo other)
        {
            // Sums the absolute per-field results, so the value only tells equal (0) from
            // different and cannot be used for ordering.
            return
              Math.Abs(this.BackupEnabled.CompareTo(other.BackupEnabled)) +
              Math.Abs(this.DaysOfWeekAsByte.CompareTo(other.DaysOfWeekAsByte)) +
              Math.Abs(this.StartTime.CompareTo(other.StartTime)) +
              Math.Abs(this.CleanBeforeDays.CompareTo(other.CleanBeforeDays)) +
              Math.Abs(this.LastArchivingDate.CompareTo(other.LastArchivingDate)) +
              Math.Abs(this.BackupAudio.CompareTo(other.BackupAudio)) +
              Math.Abs(this.DeleteAll.CompareTo(other.DeleteAll)) +
              Math.Abs(this.DeleteDataFromDB.CompareTo(other.DeleteDataFromDB)) +
              Math.Abs(this.DeleteAudio.CompareTo(other.DeleteAudio)) +
              Math.Abs(this.BackupData.CompareTo(other.BackupData));
        }

        /// <summary>
        /// Копирует поля с настройками из объекта-источника в текущий объект
        /// </summary>
        /// <param name="pattern">источник копируемых данных</param>
        public void CopyFieldsFrom(BackupDatabaseInfo pattern)
        {
            this.BackupEnabled = pattern.BackupEnabled;
            // Copies days through the byte form, so this list is rebuilt, not shared with the
            // pattern.
            this.DaysOfWeekAsByte = pattern.DaysOfWeekAsByte;
            this.StartTime = pattern.StartTime;
            this.CleanBeforeDays = pattern.CleanBeforeDays;
            this.LastArchivingDate = pattern.LastArchivingDate;
            this.BackupAudio = pattern.BackupAudio;
            this.DeleteAll = pattern.DeleteAll;
            this.DeleteDataFromDB = pattern.DeleteDataFromDB;
            this.DeleteAudio = pattern.DeleteAudio;
            this.BackupData = pattern.BackupData;
        }
    }
}
