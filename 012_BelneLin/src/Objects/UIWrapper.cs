namespace BelneLin.Objects
{
    /// <summary>
    /// Класс обёртка для UI возможностей - содержит заголовок и пользовательский тэг для расширения функционала
    /// </summary>
    public class UIWrapper
    {
        #region Переменные
        private object m_tag;
        private string m_title = string.Empty;
        #endregion

        #region Конструкторы
        /// <summary>
        /// Конструктор
        /// </summary>
        public UIWrapper()
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="title">Заголовок обёрнутого объекта</param>
        public UIWrapper(string title)
        {
            m_title = title;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="title">Заголовок обёрнутого объекта</param>
        /// <param name="tag">Пользовательский TAG</param>
        public UIWrapper(string title, object tag)
        {
            m_title = title;
            m_tag = tag;
        }
        #endregion

        #region Методы
        /// <summary>
        /// Создаёт копию оболочки
        /// </summary>
        public UIWrapper Copy()
        {
            // The copy shares the same Tag reference; the tag object is not cloned.
            return new UIWrapper(Title, Tag);
        }
        #endregion

        #region Свойства
        /// <summary>
        /// Пользовательский тэг
        /// </summary>
        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        /// <summary>
        /// Заголовок
        /// </summary>
        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }
        #endregion

        /// <summary>
        /// Стандартный вариант вывода, просто выводит заголовок
        /// </summary>
        public override string ToString()
        {
            // Can return null if null was passed as the title.
            return Title;
        }
    }
}
