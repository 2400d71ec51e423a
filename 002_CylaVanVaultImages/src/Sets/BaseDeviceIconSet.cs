/*
 * Builds device icons for a requested size in one of two ways. For state and main-image values,
 * GetImage picks a background (a predefined state bitmap or an ellipse filled with a custom
 * color), draws the device icon from m_index over it, and passes the result through
 * changeMainImage. For other values, it returns a status overlay from a per-size image list. Which
 * background is used depends on flags in the DeviceImageInfo value and on per-state settings in
 * DeviceStateColors. GetBackgroundAverageColor reads the same flags to return one darkened color
 * for a background. The base collections provide tree variants only at the 24 size.
 */
using System;
using DevExpress.Utils;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using CylaVan.Objects.Devices;
using CylaVan.Objects.Images;

namespace CylaVan.Vault.Images.Sets
{
    public abstract class BaseDeviceIconSet : BaseIconSet
    {
        #region MEMBERS

        /// <summary>
        /// Positions of each status overlay within the Status16/24/32/48 lists read by the status
        /// branch of GetImage; they are protected so a derived set can point a status at another
        /// slot in the same lists.
        /// </summary>
        protected int m_statusAddPolicyIndex = 1;
        protected int m_statusAddKilledIndex = 2;
        protected int m_statusAddLowBatteryIndex = 3;
        protected int m_statusAddWarningIndex = 4;
        protected int m_statusAddNotDisturbIndex = 5;
        protected int m_slaveOffline = 6;
        protected int m_slaveOnline = 7;
        protected int m_slaveGps = 8;
        protected int m_slaveBeacon = 9;

        protected int m_statusAddLockedIndex = 0;
        /// <summary>
        /// Position of this set's device icon inside every DeviceIcons and DeviceTreeIcons
        /// collection, read by getMainImage; this class never assigns it after initialization, so
        /// it stays 0 unless a derived set changes it.
        /// </summary>
        protected int m_index = 0;
        /// <summary>
        /// Multiplier applied to each channel by adjustBrightness; 0.8 darkens, e.g. a channel of
        /// 200 becomes 160.
        /// </summary>
        private float C_COLOR_FACTOR = 0.8f;

        #endregion

        #region CONSTRUCTION

        protected BaseDeviceIconSet(): base()
        {
    
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Read-only view of m_index, the icon slot this set draws.
        /// </summary>
        public int Index
        {
            get
            {
                return m_index;
            }
        }

        /// <summary>
        /// When false, getBitmap returns the main icon alone and the background built for it is
        /// ignored; CustomDeviceIconSet ties this to its custom image's setting.
        /// </summary>
        public virtual bool DrawBackground
        { 
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The collection properties are virtual so a derived set can supply its own images; the
        /// background code expects state bitmaps at fixed positions 0 through 9 in each state
        /// collection.
        /// </summary>
        protected virtual ImageCollection State16
        {
            get
            {
                return DeviceImagesContainer.StatesEx16;
            }
        }

        protected virtual ImageCollection State24
        {
            get
            {
                return DeviceImagesContainer.StatesEx24;
            }
        }

        protected virtual ImageCollection TreeState24
        {
            get
            {
                return  DeviceImagesContainer.TreeStates24;
            }
        }

        protected virtual ImageCollection State32
        {
            get
            {
                return DeviceImagesContainer.StatesEx32;
            }
        }

        protected virtual ImageCollection State48
        {
            get
            {
                return DeviceImagesContainer.StatesEx48;
            }
        }
        
        /// <summary>
        /// Device icon collections per size, indexed by m_index in getMainImage.
        /// </summary>
        protected virtual ImageCollection DeviceIcons16
        {
            get
            {
                return DeviceImagesContainer.DeviceIconsEx16;
            }
        }

        protected virtual ImageCollection DeviceIcons24
        {
            get
            {
                return DeviceImagesContainer.DeviceIconsEx24;
            }
        }

        protected virtual ImageCollection DeviceTreeIcons24
        {
            get
            {
                return DeviceImagesContainer.TreeListEx24;
            }
        }

        protected virtual ImageCollection DeviceIcons32
        {
            get
            {
                return DeviceImagesContainer.DeviceIconsEx32;
            }
        }

        protected virtual ImageCollection DeviceIcons48
        {
            get
            {
                return DeviceImagesContainer.DeviceIconsEx48;
            }
        }
        

        #endregion

        #region FUNCTIONS

        /// <summary>
        /// In this class getMainImage runs first, so a tree request at an unsupported size throws
        /// before any background work is done.
        /// </summary>
        public virtual Image GetImage(DeviceImageInfo imageType, DeviceStateColors deviceStateColors, ImageSize size, bool forTree)
        {
            // Any bit in the main-image or state masks selects compositing; every other value is
            // treated as a single status overlay value.
            if (((imageType & DeviceImageInfo.MaskMainImage) != 0) || ((imageType & DeviceImageInfo.MaskState) != 0))
            {
                Image mainImage = getMainImage(size, forTree);

                Image background;
                Image r;

                // A color carried inside imageType itself outranks every state flag and every
                // DeviceStateColors setting.
                if (imageType.HasFlag(DeviceImageInfo.CustomColor))
                {
                    Color customColor = imageType.ExtractColor();
                    background = createCustomBackground(customColor, size, forTree);
                }
                else
                {
                    // State flags are tested in a fixed order and the first match wins, so a value
                    // carrying both StateDisabled and StateOnline gets the disabled background.
                    var stateCollection = getBackgroundCollection(size, forTree);
                    if (imageType.HasFlag(DeviceImageInfo.StateDisabled))
                    {
                        // Each configurable state either draws an ellipse in its custom color or
                        // copies the predefined bitmap named by its configured ImageInfo, which
                        // may name a different background than the state itself; an ImageInfo
                        // outside the list in createPredefinedBackground throws.
                        background = deviceStateColors.Disabled.UseCustomColor ?
                            createCustomBackground(deviceStateColors.Disabled.CustomColor, size, forTree) :
                            createPredefinedBackground(stateCollection, deviceStateColors.Disabled.ImageInfo);
                    }
                    else if (imageType.HasFlag(DeviceImageInfo.StateOnline))
                    {
                        background = deviceStateColors.Online.UseCustomColor ?
                            createCustomBackground(deviceStateColors.Online.CustomColor, size, forTree) :
                            createPredefinedBackground(stateCollection, deviceStateColors.Online.ImageInfo);
                    }
                    else if (imageType.HasFlag(DeviceImageInfo.StateOnlineGps))
                    {
                        background = deviceStateColors.OnlineGps.UseCustomColor ?
                            createCustomBackground(deviceStateColors.OnlineGps.CustomColor, size, forTree) :
                            createPredefinedBackground(stateCollection, deviceStateColors.OnlineGps.ImageInfo);
                    }
                    else if (imageType.HasFlag(DeviceImageInfo.StateOnlineBeacon))
                    {
                        background = deviceStateColors.OnlineBeacon.UseCustomColor ?
                            createCustomBackground(deviceStateColors.OnlineBeacon.CustomColor, size, forTree) :
                            createPredefinedBackground(stateCollection, deviceStateColors.OnlineBeacon.ImageInfo);;
                    }
                    else if (imageType.HasFlag(DeviceImageInfo.StateAlarm))
                    {
                        background = deviceStateColors.Alarm.UseCustomColor ?
                             createCustomBackground(deviceStateColors.Alarm.CustomColor, size, forTree) :
                             createPredefinedBackground(stateCollection, deviceStateColors.Alarm.ImageInfo);
                    }
                    else if (imageType.HasFlag(DeviceImageInfo.BackgroundPressedProgress))
                    {
                        // These flags have no per-state setting and use the collection bitmap
                        // directly; getBitmap draws on a copy, never on this shared image.
                        background = stateCollection.Images[4];
                    }
                    else if (imageType.HasFlag(DeviceImageInfo.BackgroundOnlineBeaconLost))
                    {
                        background = stateCollection.Images[9];
                    }
                    else if (imageType.HasFlag(DeviceImageInfo.BackgroundInactiveBeacon))
                    {
                        background = stateCollection.Images[6];
                    }
                    else if (imageType.HasFlag(DeviceImageInfo.BackgroundInactiveGps))
                    {
                        background = stateCollection.Images[7];
                    }
                    else if (imageType.HasFlag(DeviceImageInfo.BackgroundInterference))
                    {
                        background = stateCollection.Images[8];
                    }
                    else
                    {
                        // Reached when a mask bit is set but no background flag matches.
                        throw new InvalidOperationException(string.Format("Unsupported image type: {0} ", imageType));
                    }
                }


                // Layers the main icon over the background, then lets a derived set alter the
                // finished image.
                r = getBitmap(background, mainImage);
                return changeMainImage(r, size);
            }
            else
            {
                ImageList imageList = null;
                // An unrecognized size falls back to the 16 list.
                switch (size)
                {
                    case ImageSize.Images_16:
                        imageList = DeviceImagesContainer.Status16;
                        break;
                    case ImageSize.Images_24:
                        imageList = DeviceImagesContainer.Status24;
                        break;
                    case ImageSize.Images_32:
                        imageList = DeviceImagesContainer.Status32;
                        break;
                    case ImageSize.Images_48:
                        imageList = DeviceImagesContainer.Status48;
                        break;
                    default:
                        imageList = DeviceImagesContainer.Status16;
                        break;
                }

                // The switch compares the whole value, so a status value combined with any other
                // bit matches no case and throws.
                switch (imageType)
                {
                    case DeviceImageInfo.StatusLockBroken:
                        return imageList.Images[m_statusAddKilledIndex];
                    case DeviceImageInfo.StatusLocked:
                        return imageList.Images[m_statusAddLockedIndex];
                    case DeviceImageInfo.StatusPolicy:
                        return imageList.Images[m_statusAddPolicyIndex];
                    case DeviceImageInfo.StatusLowBattery:
                        return imageList.Images[m_statusAddLowBatteryIndex];
                    case DeviceImageInfo.StatusWarning:
                        return imageList.Images[m_statusAddWarningIndex];
                    case DeviceImageInfo.StatusNotDisturb:
                        return imageList.Images[m_statusAddNotDisturbIndex];
                    case DeviceImageInfo.SlaveOffline:
                        return imageList.Images[m_slaveOffline];
                    case DeviceImageInfo.SlaveOnline:
                        return imageList.Images[m_slaveOnline];
                    case DeviceImageInfo.SlaveGps:
                        return imageList.Images[m_slaveGps];
                    case DeviceImageInfo.SlaveBeacon:
                        return imageList.Images[m_slaveBeacon];
                    default:
                        throw new InvalidOperationException(string.Format("Unsupported image type: {0} ", imageType));
                }
            }    
        }

        /// <summary>
        /// Returns one color for a state's background, always taken from the non-tree collections.
        /// Predefined backgrounds are averaged over their colored pixels and darkened, and
        /// configured custom colors are darkened directly. The order of checks differs from
        /// GetImage: CustomColor is tested after all state flags, and a value matching nothing
        /// falls back to the disabled background instead of throwing.
        /// </summary>
        public Color GetBackgroundAverageColor(DeviceStateColors deviceStateColors, DeviceImageInfo imgInfo, ImageSize size)
        {
            var stateCollection = getBackgroundCollection(size, false);
            if (imgInfo.HasFlag(DeviceImageInfo.StateOnline))
            {
                // Each slot read here is the one createPredefinedBackground uses for the same
                // flag, e.g. StateOnline reads position 1 in both; the casts require the
                // collection images to be Bitmap instances.
                return deviceStateColors.Online.UseCustomColor ?
                    adjustBrightness(deviceStateColors.Online.CustomColor) :
                    calculateAverageColor((Bitmap)stateCollection.Images[1]);
            }
            if (imgInfo.HasFlag(DeviceImageInfo.StateOnlineGps))
            {
                return deviceStateColors.OnlineGps.UseCustomColor ?
                    adjustBrightness(deviceStateColors.OnlineGps.CustomColor) :
                    calculateAverageColor((Bitmap)stateCollection.Images[2]);
            }
            if (imgInfo.HasFlag(DeviceImageInfo.StateOnlineBeacon))
            {
                return deviceStateColors.OnlineBeacon.UseCustomColor ?
                    adjustBrightness(deviceStateColors.OnlineBeacon.CustomColor) :
                    calculateAverageColor((Bitmap)stateCollection.Images[5]);
            }
            if (imgInfo.HasFlag(DeviceImageInfo.StateAlarm))
            {
                return deviceStateColors.Alarm.UseCustomColor ?
                    adjustBrightness(deviceStateColors.Alarm.CustomColor) :
                    calculateAverageColor((Bitmap)stateCollection.Images[3]);
            }
            if (imgInfo.HasFlag(DeviceImageInfo.BackgroundPressedProgress))
            {
                return calculateAverageColor((Bitmap)stateCollection.Images[4]);
            }
            if (imgInfo.HasFlag(DeviceImageInfo.BackgroundOnlineBeaconLost))
            {
                return calculateAverageColor((Bitmap)stateCollection.Images[9]);
            }
            if (imgInfo.HasFlag(DeviceImageInfo.BackgroundInactiveBeacon))
            {
                return calculateAverageColor((Bitmap)stateCollection.Images[6]);
            }
            if (imgInfo.HasFlag(DeviceImageInfo.BackgroundInactiveGps))
            {
                return calculateAverageColor((Bitmap)stateCollection.Images[7]);
            }
            if (imgInfo.HasFlag(DeviceImageInfo.BackgroundInterference))
            {
                return calculateAverageColor((Bitmap)stateCollection.Images[8]);
            }
            // Only reached when no state flag matched; a CustomColor value that also carries a
            // state flag gets that state's color instead. The extracted color is returned without
            // darkening.
            if (imgInfo.HasFlag(DeviceImageInfo.CustomColor))
            {
                return imgInfo.ExtractColor();
            }

            // Nothing matched, which covers a plain StateDisabled value, so the disabled settings
            // apply.
            return deviceStateColors.Disabled.UseCustomColor ?
                adjustBrightness(deviceStateColors.Disabled.CustomColor) :
                calculateAverageColor((Bitmap)stateCollection.Images[0]);
        }

        /// <summary>
        /// Tree backgrounds exist only at 24, and every other size throws for a tree request; a
        /// non-tree request with an unknown size uses the 16 collection.
        /// </summary>
        private ImageCollection getBackgroundCollection(ImageSize size, bool forTree)
        {
            switch (size)
            {
                case ImageSize.Images_16:
                    return forTree ? throw new Exception(string.Format("Unsupported size for tree icon: {0}", 16)) : State16;
                    
                case ImageSize.Images_24:
                    return forTree ? TreeState24 : State24;
                    
                case ImageSize.Images_32:
                    return forTree ? throw new Exception(string.Format("Unsupported size for tree icon: {0}", 32)) : State32;
                    
                case ImageSize.Images_48:
                    return forTree ? throw new Exception(string.Format("Unsupported size for tree icon: {0}", 48)) : State48;
                default:
                    return forTree ? throw new Exception(string.Format("Unsupported size for tree icon: {0}", 16)) : State16;   
            }
        }

        /// <summary>
        /// Copies the background into a new Bitmap and draws the main icon at its top-left corner,
        /// leaving both source images unchanged; with DrawBackground false the main icon itself is
        /// returned.
        /// </summary>
        private Image getBitmap(Image background, Image mainImage)
        {
            if (DrawBackground)
            {
                Image toreturn = new Bitmap(background);
                using (Graphics g = Graphics.FromImage(toreturn))
                {
                    g.DrawImage(mainImage, 0, 0);
                }

                return toreturn;
            }
            else
            {
                return mainImage;
            }
        }

        /// <summary>
        /// Draws a filled, outlined ellipse on a new, initially transparent bitmap with the size's
        /// dimensions.
        /// </summary>
        private Image createCustomBackground(Color color, ImageSize size, bool forTree)
        {
            Size sz = size.GetImageSize();
            Image toReturn = new Bitmap(sz.Width, sz.Height);
            using (Graphics g = Graphics.FromImage(toReturn))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Example: if GetImageSize gives 24 by 24, a tree ellipse covers 19 by 19 starting
                // at (2,2), and a normal one covers 23 by 23 starting at the origin.
                sz.Height = sz.Height - (forTree ? 5 : 1);
                sz.Width = sz.Width - (forTree ? 5 : 1);
                // The 48 size loses two more pixels and is outlined with a 2-pixel pen instead of
                // 1.5; at 48 by 48 a normal ellipse becomes 45 by 45.
                if (size == ImageSize.Images_48)
                {
                    sz.Height -= 2;
                    sz.Width -= 2;
                }

                Point p = forTree ? new Point(2, 2) : Point.Empty;
                Rectangle r = new Rectangle(p, sz);
                float penWidth = size == ImageSize.Images_48 ? 2f : 1.5f;
                // Tree icons get a lighter gray outline than the near-black one used elsewhere.
                Color penColor = forTree ? Color.FromArgb(156, 156, 156) : Color.FromArgb(26, 26, 26);
                g.FillEllipse(new SolidBrush(color), r);
                g.DrawEllipse(new Pen(penColor, penWidth), r);
            }

            return toReturn;
        }

        /// <summary>
        /// Maps a single background value to a fresh copy of its slot, so callers may draw on or
        /// dispose the result; only the ten listed values are accepted, and any other or combined
        /// value throws.
        /// </summary>
        private Image createPredefinedBackground(ImageCollection imgCollection, DeviceImageInfo imgInfo)
        {
            switch (imgInfo)
            {
                case DeviceImageInfo.StateOnline:
                    return new Bitmap(imgCollection.Images[1]);
                case DeviceImageInfo.StateOnlineGps:
                    return new Bitmap(imgCollection.Images[2]);
                case DeviceImageInfo.StateOnlineBeacon:
                    return new Bitmap(imgCollection.Images[5]);
                case DeviceImageInfo.StateAlarm:
                    return new Bitmap(imgCollection.Images[3]);
                case DeviceImageInfo.BackgroundPressedProgress:
                    return new Bitmap(imgCollection.Images[4]);
                case DeviceImageInfo.BackgroundOnlineBeaconLost:
                    return new Bitmap(imgCollection.Images[9]);
                case DeviceImageInfo.BackgroundInactiveBeacon:
                    return new Bitmap(imgCollection.Images[6]);
                case DeviceImageInfo.BackgroundInactiveGps:
                    return new Bitmap(imgCollection.Images[7]);
                case DeviceImageInfo.BackgroundInterference:
                    return new Bitmap(imgCollection.Images[8]);
                case DeviceImageInfo.StateDisabled:
                    return new Bitmap(imgCollection.Images[0]);
                default:
                    throw new Exception("Not supported DeviceImageInfo");
            }
        }

        /// <summary>
        /// Averages only pixels whose channels differ from each other by more than 2, so gray,
        /// white, black and transparent pixels stored as black do not dilute the color; e.g.
        /// (200,100,50) counts while (128,129,127) is skipped. The result is darkened, so a bitmap
        /// whose colored pixels are all (200,100,50) gives (160,80,40). Alpha is ignored.
        /// </summary>
        private unsafe Color calculateAverageColor(Bitmap bm)
        {
            int width = bm.Width;
            int height = bm.Height;
            int same = 0;
            long[] totals = new long[] { 0, 0, 0 };
            // Bytes per pixel: 3 for 24-bit RGB, otherwise 4.
            int bppModifier = bm.PixelFormat == PixelFormat.Format24bppRgb ? 3 : 4;

            // Locking gives direct read access to pixel memory; UnlockBits below releases it.
            BitmapData srcData = bm.LockBits(new Rectangle(0, 0, bm.Width, bm.Height), ImageLockMode.ReadOnly, bm.PixelFormat);
            int stride = srcData.Stride;
            byte* Scan0 = (byte*)srcData.Scan0.ToPointer();

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Rows can be padded, so each row starts at y times Stride rather than y times
                    // width; within a pixel GDI+ stores blue, green, red in that order.
                    int idx = (y * stride) + x * bppModifier;
                    int red = Scan0[idx + 2];
                    int green = Scan0[idx + 1];
                    int blue = Scan0[idx];

                    if (Math.Abs(red - green) > 2 || Math.Abs(red - blue) > 2 || Math.Abs(green - blue) > 2)
                    {
                        totals[2] += red;
                        totals[1] += green;
                        totals[0] += blue;
                    }
                    else
                    {
                        same++;
                    }
                }
            }

            int count = width * height - same;
            // If every pixel was grayish, the sums are 0 and the divisor becomes 1, giving black.
            if (count == 0) count = 1;
            int avgR = (int)(totals[2] / count);
            int avgG = (int)(totals[1] / count);
            int avgB = (int)(totals[0] / count);

            bm.UnlockBits(srcData);

            return adjustBrightness(Color.FromArgb(avgR, avgG, avgB));
        }

        /// <summary>
        /// Scales each channel by C_COLOR_FACTOR, caps it at 255, truncates to int and keeps alpha;
        /// a channel of 255 becomes 204.
        /// </summary>
        private Color adjustBrightness(Color c1)
        {
            float r = c1.R * C_COLOR_FACTOR > 255 ? 255 : c1.R * C_COLOR_FACTOR;
            float g = c1.G * C_COLOR_FACTOR > 255 ? 255 : c1.G * C_COLOR_FACTOR;
            float b = c1.B * C_COLOR_FACTOR > 255 ? 255 : c1.B * C_COLOR_FACTOR;

            return Color.FromArgb(c1.A, (int)r, (int)g, (int)b);
        }

        /// <summary>
        /// Returns a new copy of the icon at m_index, so later drawing cannot alter the collection;
        /// a tree icon is available only at 24, and an unknown non-tree size uses the 16
        /// collection.
        /// </summary>
        protected virtual Image getMainImage(ImageSize size, bool forTree)
        {
            switch (size)
            {
                case ImageSize.Images_16:
                    return forTree ? throw new Exception(string.Format("Unsupported size for tree icon: {0}", 16)) :
                        new Bitmap(DeviceIcons16.Images[m_index]);
                case ImageSize.Images_24:
                        return forTree ? new Bitmap(DeviceTreeIcons24.Images[m_index]) : new Bitmap(DeviceIcons24.Images[m_index]);
                case ImageSize.Images_32:
                    return forTree ? throw new Exception(string.Format("Unsupported size for tree icon: {0}", 32)) : 
                        new Bitmap(DeviceIcons32.Images[m_index]);
                case ImageSize.Images_48:
                    return forTree ? throw new Exception(string.Format("Unsupported size for tree icon: {0}", 48)) :
                        new Bitmap(DeviceIcons48.Images[m_index]);

                default:
                    return forTree ? throw new Exception(string.Format("Unsupported size for tree icon: {0}", 16)) : 
                        new Bitmap(DeviceIcons16.Images[m_index]);            
            }
        }

        /// <summary>
        /// Hook applied to every composed image before GetImage returns it; the base returns the
        /// image untouched.
        /// </summary>
        protected virtual Image changeMainImage(Image img, ImageSize size)
        {
            return img;
        }

        #endregion
    }
}
