namespace CylaVan.Vault.Images
{
   using System;
   using System.Drawing;
   using System.Drawing.Imaging;

   /// <summary>Ключ доступа к картинке в наборе</summary>
   public abstract class BaseImageKey
   {
      /// <summary>Сепаратор ключей</summary>
      public const Char C_SEPARATOR = '_'; 
      
      /// <summary>Размер картинки</summary>
      public ImageSize Size { get; private set; } 
      
      /// <summary>Уникальный идентификатор набора</summary>
      public Guid IconSetGuid { get; private set; }

      /// <summary>Конструктор класса</summary>
      /// <param name="size">Размер картинки</param>
      /// <param name="iconSetGuid">Набор</param>
      protected BaseImageKey(ImageSize size, Guid iconSetGuid)
      {
         // Size and IconSetGuid are set only here, so a key never changes after construction and
         // can serve as a stable lookup key.
         Size = size;
         IconSetGuid = iconSetGuid;
      }
   }
}
