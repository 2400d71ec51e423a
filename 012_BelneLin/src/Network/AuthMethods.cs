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
        // Other names callers use for a login checked against the server's own user database.
        Database = 1,
        NcPassword = 1,
        RalreNexIdentity = 1,
        UserDefined = 1,
        Password = 1,
        PasswordSimple = 1,
        Hash = 1,

        /// <summary>
        /// Авторизация через Windows
        /// </summary>
        Windows = 2,
        WindowsIdentity = 2,
        
        /// <summary>
        /// Авторизация через Azure
        /// </summary>
        Azure = 3,
        AzureAd = 3,
        AzureIdentity = 3,
        
        /// <summary>
        /// Авторизация через Azure с 2х факторной проверкой
        /// </summary>
        Mfa = 4,
        OneTimeCode = 4,
        
        /// <summary>
        /// Авторизация через AI-CODE
        /// </summary>
        AICode = 5,

        /// <summary>Login with a PIN code</summary>
        Pincode = 6,

        /// <summary>Login of a device or mobile client by its Guid</summary>
        Guid = 7,

        /// <summary>Credentials sent again on a live session (AuthRequest)</summary>
        Repeated = 8,
    } // enum AuthMethods
}
