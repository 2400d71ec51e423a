namespace CylaVan.Objects
{
    /// <summary>
    /// Enumerator the стек типов файлов ресурсов
    /// </summary>
    public enum ResourceType : byte
    {
        /// <summary>
        /// Неизвестный тип
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Изображение в формате PNG/JPG/BMP
        /// </summary>
        Image = 1,
        
        /// <summary>
        /// Файл синтезатора речи в формате TNA
        /// </summary>
        AudioTna = 2,

        /// <summary>
        /// Файл аудио в формате wav
        /// </summary>
        AudioWav = 3
    }
}
