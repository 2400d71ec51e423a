/*
 * Maps each ImageSize value to a square pixel size of 16, 24, 32 or 48 on a side; any other value
 * throws ArgumentOutOfRangeException instead of falling back to a default.
 */
using System;
using System.Drawing;

namespace CylaVan.Vault.Images
{
    public static class ImageSizeHelper
    {
        public static Size GetImageSize(this ImageSize size)
        {
            switch (size)
            {
                case ImageSize.Images_16:
                    return new Size(16, 16);
                case ImageSize.Images_24:
                    return new Size(24, 24);
                case ImageSize.Images_32:
                    return new Size(32, 32);
                case ImageSize.Images_48:
                    return new Size(48, 48);
                default:
                    throw new ArgumentOutOfRangeException("size");
            }
        }
    }
}
