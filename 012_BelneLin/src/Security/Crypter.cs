using BelneLin.Common;

namespace BelneLin.Security
{
    #region Crypter

    /// <summary>
    /// Шифрование
    /// </summary>
    public static class Crypter
    {

        /// <summary>
        /// Интсанс дешифратора. ВНИМАНИЕ: По умолчанию шифратор не задан
        /// </summary>
        public static ICrypter Instance { get; set; }

    }

    #endregion

}
