/*
 * Supplies one custom image for every map-object kind, choosing only by size, and takes the
 * CustomImage's Guid and Name as identity and caption. Missing 16, 24 or 32 images are scaled down
 * from Image48 before the resolution is adjusted.
 */
using System;
using System.Drawing;
using CylaVan.Objects.Images;
using CylaVan.Objects.Map;

namespace CylaVan.Vault.Images.Sets
{
    public class CustomObjectsIconSet: BaseObjectsIconSet
    {
        /// <summary>
        /// Rejects null; every later lookup reads CustomMapObject.
        /// </summary>
        public CustomObjectsIconSet(CustomImage customMapObject):
            base()
        {
            if (customMapObject == null)
            {
                throw new ArgumentNullException("customMapObject");
            }

            CustomMapObject = customMapObject;
        }

        public override Guid IconSetGuid
        {
            get { return CustomMapObject.Guid; }
        }

        public override string Caption
        {
            get { return CustomMapObject.Name; }
        }

        public CustomImage CustomMapObject { get; set; }

        /// <summary>
        /// imageInfo is never consulted, so all object kinds share the image; at 48 there is no
        /// scaling fallback, so a missing Image48 yields null.
        /// </summary>
        public override Image GetImage(MapObjectImageInfo imageInfo, ImageSize size)
        {
            Bitmap image = null;

            switch (size)
            {
                case ImageSize.Images_16:
                    image = CustomMapObject.Image16 ?? createImage(size);
                    break;
                case ImageSize.Images_24:
                    image = CustomMapObject.Image24 ?? createImage(size);
                    break;
                case ImageSize.Images_32:
                    image = CustomMapObject.Image32 ?? createImage(size);
                    break;
                case ImageSize.Images_48:
                    if (CustomMapObject.Image48 != null)
                        image = CustomMapObject.Image48;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("size");

            }

            // Sets the resolution to 96 dpi only when neither axis is already 96, which may change
            // the bitmap held by CustomMapObject; any failure from SetResolution is ignored and
            // the image is still returned.
            if (image != null)
            {
                try
                {
                    if (image.HorizontalResolution != 96 && image.VerticalResolution != 96)
                    {
                        image.SetResolution(96, 96);
                    }
                }
                catch
                {
                    //not interested
                }
            }
            return image;
        }

        /// <summary>
        /// Draws all of Image48 into a new bitmap of the target size using bicubic interpolation,
        /// the same scaling as in CustomDeviceIconSet.
        /// </summary>
        private Bitmap createImage(ImageSize size)
        {
            Size sz = size.GetImageSize();
            Bitmap image = new Bitmap(sz.Width, sz.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(CustomMapObject.Image48, new Rectangle(0, 0, image.Width, image.Height), new Rectangle(0, 0, CustomMapObject.Image48.Width, CustomMapObject.Image48.Height), GraphicsUnit.Pixel);
            }
            return image;
        }
    }
}
