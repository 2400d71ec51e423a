namespace BelneLin.Network
{
    /// <summary>
    /// Byte-backed and numbered explicitly, so the values must stay stable.
    /// </summary>
    public enum AuthMethods : byte
    {
        /// <summary>
        /// Не определен
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Авторизация через имя/пароль
        /// </summary>
        RalreNex = 1,

        /// <summary>
        /// Авторизация через Windows
        /// </summary>
        Windows = 2,
        
        /// <summary>
        /// Авторизация через Azure
        /// </summary>
        Azure = 3,
        
        /// <summary>
        /// Авторизация через Azure с 2х факторной проверкой
        /// </summary>
        Mfa = 4,
        
        /// <summary>
        /// Авторизация через AI-CODE
        /// </summary>
        AICode = 5
    } // enum AuthMethods
}
