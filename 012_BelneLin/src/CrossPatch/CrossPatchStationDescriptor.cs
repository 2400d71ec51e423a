using System;
using BelneLin.Common;
using System.IO;

namespace BelneLin.CrossPatch
{
	/// <summary>
	/// Характеризует выбранную для кросс-соединения станции
	/// </summary>
	public class CrossPatchStationDescriptor : ISerializableObject
	{
		/// <summary>
		/// Guid.Empty means no station is selected (see IsEmpty).
		/// </summary>
		private Guid m_id = Guid.Empty;
		/// <summary>
		/// Starts at -1 here, but Parse resets it to 0 for empty or short strings.
		/// </summary>
		private int m_activeGroup = -1;
		private int m_activeRadio = 0;
		private GroupPatchModes m_mode = GroupPatchModes.Always;

		/// <summary>
		/// Инициализация
		/// </summary>
		public CrossPatchStationDescriptor()
		{
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="source">Источник для копирования</param>
        public CrossPatchStationDescriptor(CrossPatchStationDescriptor source)
        {
            // Copies all four fields by value. The source must not be null.
            Update(source);
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="reader">Объект чтения</param>
        public CrossPatchStationDescriptor(BinaryReader reader)
        {
            Deserialize(reader);
        }

		/// <summary>
		/// Идентификатор станции
		/// </summary>
		public Guid Id
		{
			get { return m_id; }
			set { m_id = value; }
		}

		/// <summary>
		/// Активная группа
		/// </summary>
		public int ActiveGroup
		{
			get { return m_activeGroup; }
            set { m_activeGroup = value; }
		}

        /// <summary>
        /// Активное радио (для PrivateCalls)
        /// </summary>
        public int ActiveRadio
        {
            get { return m_activeRadio; }
            set { m_activeRadio = value; }
        }

		/// <summary>
		/// Режим работы группового коннекта
		/// </summary>
		public GroupPatchModes Mode
		{
			get { return m_mode; }
			set { m_mode = value; }
		}

        /// <summary>
        /// Признак того, что станция не выбрана
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return m_id.Equals(Guid.Empty);
            }
        }

        /// <summary>
        /// Копирует значения свойств объекта-источника в собственные свойства
        /// </summary>
        /// <param name="source">Объект-источник</param>
        public void Update(CrossPatchStationDescriptor source)
        {
            m_id = source.m_id;
            m_activeGroup = source.m_activeGroup;
            m_activeRadio = source.m_activeRadio;
            m_mode = source.m_mode;
        }

		/// <summary>
		/// Сериализует данные в объект записи
		/// </summary>
		/// <param name="writer">Объект записи</param>
		public void Serialize(BinaryWriter writer)
		{
			// Binary layout: 16-byte Guid, int32 group, int32 radio, one byte mode. That is 25
			// bytes, read back in the same order by Deserialize.
			writer.Write(m_id.ToByteArray());
			writer.Write(m_activeGroup);
            writer.Write(m_activeRadio);
			writer.Write((byte)m_mode);
		}

		/// <summary>
		/// Десериализует данные из объекта чтения
		/// </summary>
		/// <param name="reader">Объект чтения</param>
		public void Deserialize(BinaryReader reader)
		{
			m_id = new Guid(reader.ReadBytes(16));
			m_activeGroup = reader.ReadInt32();
            m_activeRadio = reader.ReadInt32();
			// Any byte value is accepted, even one that no GroupPatchModes member defines.
			m_mode = (GroupPatchModes)reader.ReadByte();
		}

        /// <summary>
        /// Конвертит значение свойства в строку
        /// </summary>
        /// <returns>Сроковое представление</returns>
        public override string ToString()
        {
            if (IsEmpty)
            {
                return string.Empty;
            }

            // The string form is "id:group:mode" with mode as a number, for example "…:3:1" for
            // ByRadio. ActiveRadio is not included in the string.
            return m_id.ToString() + ":" + m_activeGroup + ":" + (byte)m_mode;
        }

        /// <summary>
        /// Парсит свойства объекта из строкового представления
        /// </summary>
        /// <param name="value">Строковое представление</param>
        public void Parse(string value)
        {
            // An empty or blank string clears the selection. ActiveRadio is left unchanged here
            // and in the parsing below.
            if (value.Trim() == string.Empty)
            {
                m_id = Guid.Empty;
                m_activeGroup = 0;
                m_mode = GroupPatchModes.Always;

                return;
            }

            string[] values = value.Trim().Split(':');
            m_id = new Guid(values[0]);
            // Missing trailing parts fall back to group 0 and Always. Malformed parts make Guid,
            // int.Parse or byte.Parse throw.
            if (values.Length > 1)
            {
                m_activeGroup = int.Parse(values[1]);
            }
            else
            {
                m_activeGroup = 0;
            }
            if (values.Length > 2)
            {
                m_mode = (GroupPatchModes)byte.Parse(values[2]);
            }
            else
            {
                m_mode = GroupPatchModes.Always;
            }
        }
	}
}
