namespace BelneLin.Common
{
    /// <summary>
    /// Интерфейс класса реализующий шифрование данных
    /// </summary>
    public interface ICrypter
    {
        /// <summary>
        /// Зашифровать строку
        /// </summary>
        /// <param name="value">Исходная строка</param>
        /// <param name="id">Идентификатор</param>
        string Encrypt(string value, int? id = null);

        /// <summary>
        /// Расшифровать строку
        /// </summary>
        /// <param name="value">Исходная строка</param>
        /// <param name="id">Идентификатор</param>
        string Decrypt(string value, int? id = null);


        /// <summary>
        /// Зашифровать массив байт
        /// </summary>
        /// <param name="data">Исходный массив байт</param>
        /// <param name="id">Идентификатор</param>
        byte[] Encrypt(byte[] data, int? id = null);

        /// <summary>
        /// Расшифровать массив байт
        /// </summary>
        /// <param name="data">Исходный массив байт</param>
        /// <param name="id">Идентификатор</param>
        byte[] Decrypt(byte[] data, int? id = null);


        /// <summary>
        /// Добавить клиент
        /// </summary>
        /// <param name="clientId">Идентификатор клиента</param>
        /// <returns>Зашифрованный мастер-ключ</returns>
        byte[] AddClient(int clientId);


        /// <summary>
        /// Опубликовать ключ с сервера на клиент
        /// </summary>
        /// <param name="data">Зашифрованный мастер-ключ</param>
        byte[] AddServer(byte[] data);


        /// <summary>
        /// Установить клиенту ключ
        /// </summary>
        /// <param name="clientId">Идентификатор клиента</param>
        /// <param name="data">Зашифрованный мастер-ключ</param>
        void SetClientsKey(int clientId, byte[] data);
    }
}
