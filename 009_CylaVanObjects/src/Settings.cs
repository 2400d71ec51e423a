/*
 * Process-wide static settings: the resource culture, the embedded installer bytes, the crypter,
 * the client, and the collection provider.
 */
using BelneLin.Common;
using System.IO;
using System.Runtime.Versioning;
namespace CylaVan.Objects
{
    public static class Settings
    {
        private static CollectionProviderDefault m_collectionProvider;

        public static void SetCulture(System.Globalization.CultureInfo culture)
        {
          Properties.Resources.Culture = culture;
        }


    /// <summary>
    /// Each call wraps a new MemoryStream around the resource bytes.
    /// </summary>
    public static Stream GetInstaller() => new MemoryStream(Properties.Files.Install);

        public static ICrypter Crypter { get; set; }

        /// <summary>
        /// Set by the client API when its client starts.
        /// </summary>
        public static IClient Client { get; set; }

        public static CollectionProviderDefault CollectionProvider
        {
            // When a client is set, its manager's provider takes precedence. The setter only
            // stores the fallback, which is used when there is no client or the client's provider
            // is null.
            get => Client?.ClientManager.CollectionProvider ?? m_collectionProvider;
            set => m_collectionProvider = value;
        }
    }
}
