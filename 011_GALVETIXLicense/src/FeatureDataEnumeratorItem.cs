using System.IO;

namespace GALVETIX.License
{
    /// <summary>
    /// Класс описывающий значение элемента перечисления
    /// </summary>
    public class FeatureDataEnumeratorItem
    {
        private int m_value;
        private string m_description;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="value">Значение элемента перечисления</param>
        /// <param name="description">Описание элемента перечисления</param>
        public FeatureDataEnumeratorItem(int value, string description)
        {
            m_value = value;
            m_description = description;
        }

        /// <summary>
        /// Конструктор класса, с чтением состояния класса из потока
        /// </summary>
        /// <param name="reader">Поток чтения</param>
        internal FeatureDataEnumeratorItem(BinaryReader reader)
        {
            // Field order must match Write: Int32 value first, then the length-prefixed string.
            m_value = reader.ReadInt32();
            m_description = reader.ReadString();
        }

        /// <summary>
        /// Значение элемента перечисления
        /// </summary>
        public int Value { get { return m_value; } }

        /// <summary>
        /// Описание элемента перечисления
        /// </summary>
        public string Description { get { return m_description; } }

        /// <summary>
        /// Записывает состояние класса в поток
        /// </summary>
        /// <param name="writer">Поток записи</param>
        internal void Write(BinaryWriter writer)
        {
            writer.Write(m_value);
            // BinaryWriter.Write(string) throws on null, so a null description cannot be
            // serialized.
            writer.Write(m_description);
        }

        /// <summary>
        /// Возвращает строку, описывающую состояние класса
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return m_value.ToString() + ":" + m_description;
        }

        /// <summary>
        /// Парсит строку и возвращает соответствующий экземпляр класса FeatureDataEnumeratorItem
        /// </summary>
        /// <param name="value">Парсируемая строка</param>
        /// <returns>Экземпляр класса FeatureDataEnumeratorItem</returns>
        public static FeatureDataEnumeratorItem Parse(string value)
        {
            // Input without ':' is read as a bare number with an empty description, and ":x" gives
            // key 0 with description "x". An unparsable number silently becomes 0 rather than
            // throwing.
            int key = 0;
            string data = string.Empty;
            int pos = value.IndexOf(':');
            if (pos < 0)
                int.TryParse(value, out key);
            else
                if (pos == 0)
                data = value.Substring(1);
            else
            {
                // Only the first ':' splits, so "3:a:b" gives value 3 and description "a:b",
                // matching the ToString layout "value:description".
                int.TryParse(value.Substring(0, pos), out key);
                data = value.Substring(pos + 1);
            }
            return new FeatureDataEnumeratorItem(key, data);
        }
    }
}
