/*
 * Supplies device icons from one CustomImage. Its Guid and Name give the set's identity and
 * caption, and its DrawBackground setting decides whether backgrounds are drawn. Its per-size
 * images replace the built-in device icons in the base class's compositing, and a size with no
 * stored image is produced by scaling Image48.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CylaVan.Objects.Map;

namespace CylaVan.Vault.Images.Sets
{
    public class CustomDeviceIconSet : BaseDeviceIconSet
    {
        #region MEMBERS

        private CustomImage m_customMapObject;

        #endregion

        #region CONSTRUCTION

        /// <summary>
        /// Rejects null; IconSetGuid, Caption, DrawBackground and getMainImage all read the stored
        /// object.
        /// </summary>
        public CustomDeviceIconSet(CustomImage customMapObject)
            : base()
        {
            if (customMapObject == null)
            {
                throw new ArgumentNullException("customMapObject");
            } 
        
            m_customMapObject = customMapObject;
        }

        #endregion

        #region PROPERTIES

        public override Guid IconSetGuid
        {
            get
            {
                return m_customMapObject.Guid;
            }
        }

        public override string Caption
        {
            get
            {
                return m_customMapObject.Name;
            }
        }

        public override bool DrawBackground
        {
            get
            {
                return m_customMapObject.DrawBackground;
            }
        }

        public CustomImage CustomMapObject
        {
            get
            {
                return m_customMapObject;
            }
            // Replacing the object changes IconSetGuid, so the set's equality and hash follow the
            // new object.
            set
            {
                m_customMapObject = value;
            }
        }

        #endregion

        #region FUNCTIONS

        /// <summary>
        /// Scales the whole Image48 into a new bitmap of the size's dimensions using bicubic
        /// interpolation.
        /// </summary>
        private Bitmap createImage(ImageSize size)
        {
            Size sz = size.GetImageSize();
            Bitmap image = new Bitmap(sz.Width, sz.Height);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(m_customMapObject.Image48, new Rectangle(0, 0, image.Width, image.Height), new Rectangle(0, 0, m_customMapObject.Image48.Width, m_customMapObject.Image48.Height), GraphicsUnit.Pixel);
            }

            return image;
        }

        /// <summary>
        /// Returns the stored image for the size itself, not a copy, or a scaled one when that size
        /// is missing; m_index is not used. Unlike the base, tree requests never throw, the tree
        /// variant is distinguished only at 24, and an unknown size throws
        /// ArgumentOutOfRangeException instead of using 16.
        /// </summary>
        protected override Image getMainImage(ImageSize size, bool forTree)
        {
            switch (size)
            {
                case ImageSize.Images_16:
                    {
                        return m_customMapObject.Image16 ?? createImage(size);
                    }
                case ImageSize.Images_24:
                    {
                        if (forTree)
                        {
                            return m_customMapObject.Image24Tree ?? createImage(size);
                        }
                        else
                        {
                            return m_customMapObject.Image24 ?? createImage(size);
                        }
                    }
                case ImageSize.Images_32:
                    {
                        return m_customMapObject.Image32 ?? createImage(size);
                    }
                case ImageSize.Images_48:
                    {
                        return m_customMapObject.Image48 ?? createImage(size);
                    }

                default: throw new ArgumentOutOfRangeException("size", size, null);
            }
        }

        #endregion
    }
}
