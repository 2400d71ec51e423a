namespace CylaVan.Objects.TextMessages
{
    /// <summary>
    /// Тип профиля текстовых сообщений.
    /// </summary>   
    public enum TMSProfileType
    {
        /// <summary>
        /// Mobile follows as 1.
        /// </summary>
        Mototrbo = 0,
        Mobile,
        Motorola = Mototrbo,
    }
}
