using System.Drawing;
using System.IO;
using BelneLin.Helpers;

namespace BelneLin.Common
{
    /// <summary>
    /// Images in binary messages.
    /// </summary>
    public static class ImageTools
    {
        /// <summary>
        /// Reads an image written as Int32 length and image bytes (BinaryWriter.Write(Image)).
        /// </summary>
        public static void LoadImageFromFile(BinaryReader reader, out Image image)
        {
            image = reader.ReadImage();
        }
    }
}
