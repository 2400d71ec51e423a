namespace GALVETIX.Common.WPF.HotKeys
{
    /// <summary>
    /// Тип графической кнопки
    /// </summary>
    public enum HotKeyType
    {
        /// <summary>
        /// Кнопка устройства
        /// </summary>
        Device,

        /// <summary>
        /// Кнопка ноутбука
        /// </summary>
        Notebook,

        /// <summary>
        /// Кнопка речевого управления
        /// </summary>
        VoiceBox
    }
}
