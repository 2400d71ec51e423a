namespace BelneLin.Common
{
    /// <summary>
    /// Интерфейс преобразователя объектов в строку и обратно
    /// </summary>
    public interface IObjectToStringConverter<T>
    {
        /// <summary>
        /// Функция преобразования объекта в строку. Вызывается через reflection
        /// </summary>
        /// <param name="value">Преобразуемый объект</param>
        /// <returns>Строка - результат преобразования</returns>
        string ConvertToString(T value);

        /// <summary>
        /// Функция преобразования строки в объект
        /// </summary>
        /// <param name="value">Преобразуемая строка</param>
        /// <returns>Объект - результат преобразования</returns>
        T ConvertFromString(string value);
    }
}
