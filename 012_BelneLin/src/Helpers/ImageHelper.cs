using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace BelneLin.Helpers
{
    /// <summary>
    /// Images to and from bytes (PNG on the way out; any format GDI+ reads on the way in).
    /// </summary>
    public static class ImageHelper
    {
        private static readonly string[] s_extensions = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff", ".ico" };

        public static byte[] GetImageBytes(this Image image)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The image is copied into a bitmap of its own, so the bytes' stream may be closed.
        /// </summary>
        public static Image CreateFromByteArray(byte[] data)
        {
            if (data == null || data.Length == 0) return null;
            using (MemoryStream stream = new MemoryStream(data))
            using (Image image = Image.FromStream(stream))
                return new Bitmap(image);
        }

        public static Image GetImageFromBytes(byte[] data) => CreateFromByteArray(data);

        public static bool IsImageFile(string fileName)
        {
            return s_extensions.Contains(Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant());
        }
    }
}
