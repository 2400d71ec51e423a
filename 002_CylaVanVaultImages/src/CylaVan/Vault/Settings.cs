namespace CylaVan.Vault
{
   using System.Globalization;

   using CylaVan.Vault.Images;
   using CylaVan.Vault.Properties;

   /// <summary>The settings.</summary>
   public abstract class Settings
   {
      /// <summary>The set culture.</summary>
      /// <param name="culture">The culture.</param>
      public static void SetCulture(CultureInfo culture)
      {
         // Setting this culture also loads the matching lang file, switches the current thread
         // culture and reapplies texts to every open form, so call it on the UI thread.
         Resources.Culture = culture;
      }

      /// <summary>The m_image container.</summary>
      private static readonly ImageContainer m_imageContainer = new ImageContainer();

      /// <summary>The Images.</summary>
      public static ImageContainer Images
      {
         get
         {
            // One container is shared by the whole process and is never replaced.
            return m_imageContainer;
         }
      }

      /// <summary>The m_console image sets directory.</summary>
      private static string m_consoleImageSetsDirectory = string.Empty;

      /// <summary>The console image sets directory.</summary>
      public static string ConsoleImageSetsDirectory
      {
         get
         {
            return m_consoleImageSetsDirectory;
         }

         set
         {
            m_consoleImageSetsDirectory = value;
         }
      }
   }
}
