/*
 * Resolves map objects to images that are cached in four shared, size-specific image lists taken
 * from Settings, each keyed by the MapObjectImageKey string. Every lookup builds a key from the
 * object, then calcImageIndex locks that size's list and renders the image through cacheNewImage
 * only when the key is missing, returning the list index. Icon sets registered by InitIconSets are
 * chosen by guid, and the default set covers unknown guids. GetObjectImagePath also writes the
 * cached image to a file under the image-sets directory and remembers that path per key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using CylaVan.Objects.Map;
using CylaVan.Vault.Images.Sets;
using GALVETIX.Lock;

namespace CylaVan.Vault.Images
{
    public class ObjectImages
    {
        private static readonly ImageFormat m_formatIcon = new ImageFormat(new System.Guid("{b96b3cb5-0728-11d3-9d7b-0000f81ef32e}"));
        private BaseObjectsIconSet m_defaultIconSet = null;
        /// <summary>
        /// Icon sets by guid; cacheNewImage reads it, and InitIconSets replaces its contents.
        /// </summary>
        private ConcurrentDictionary<Guid, BaseObjectsIconSet> m_objectIconSets = new ConcurrentDictionary<Guid, BaseObjectsIconSet>();
        /// <summary>
        /// Key string to the file path written by GetObjectImagePath; it is only touched under a
        /// LockManager lock on itself.
        /// </summary>
        Dictionary<string,string> m_filesCache = new Dictionary<string, string>();

        public ObjectImages()
        {
            m_defaultIconSet = new Sets.ObjectIconSet();
        }

        private ImageList Images16
        {
            get { return Settings.Images.DeviceImages16; }
        }

        private ImageList Images24
        {
            get { return Settings.Images.DeviceImages24; }
        }

        private ImageList Images32
        {
            get { return Settings.Images.DeviceImages32; }
        }

        private ImageList Images48
        {
            get { return Settings.Images.DeviceImages48; }
        }

        private string ImagesDirectory
        {
            get { return Settings.ConsoleImageSetsDirectory; }
        }

        public void InitIconSets(IEnumerable<BaseObjectsIconSet> iconSets)
        {
            // Earlier sets are dropped first; if two sets share a guid, TryAdd keeps the first
            // one.
            m_objectIconSets.Clear();
            foreach (BaseObjectsIconSet iconSet in iconSets)
            {
                m_objectIconSets.TryAdd(iconSet.IconSetGuid, iconSet);
            }
        }

        public int GetObjectImageIndex(CylaVan.Objects.Map.MapObjectPolygon mapObject, ImageSize size)
        {
            MapObjectImageKey key = null;
            return calcImageIndex(mapObject, size, out key);
        }

        public Image GetObjectImage(MapObjectPolygon mapObject, ImageSize size, Guid iconSetGuid)
        {
            int i = GetObjectImageIndex(mapObject, size);
            // The index is only meaningful in the list for this same size, the list calcImageIndex
            // filled.
            return GetImageList(size).Images[i];
        }

        public Image GetObjectImage(MapObjectImageKey key)
        {
            int i = calcImageIndex(key);
            return GetImageList(key.Size).Images[i];
        }

        public MapObjectImageKey GetObjectKey(CylaVan.Objects.Map.MapObjectPolygon mapObject, ImageSize size)
        {
            MapObjectImageKey key;
            calcImageIndex(mapObject, size, out key);
            return key;
        }

        public Image GetObjectImageByKey(string imageKey)
        {
            // Searches the lists in order 16, 24, 32, 48 and returns the first match, or null when
            // no list has the key.
            if (Images16.Images.ContainsKey(imageKey))
                return Images16.Images[imageKey];
            if (Images24.Images.ContainsKey(imageKey))
                return Images24.Images[imageKey];
            if (Images32.Images.ContainsKey(imageKey))
                return Images32.Images[imageKey];
            if (Images48.Images.ContainsKey(imageKey))
                return Images48.Images[imageKey];
            return null;
        }

        public string GetObjectImagePath(MapObjectPolygon mapObject, ImageSize size)
        {
            MapObjectImageKey key = null;
            calcImageIndex(mapObject, size, out key);
            // The check, the save and the Add run under one lock, so a key is written to disk at
            // most once while its entry stays cached.
            using (LockManager.Lock(m_filesCache))
            {
                if (!m_filesCache.ContainsKey(key.ToString()))
                {
                    // The keyed lookup works because calcImageIndex has just made sure this key
                    // exists in the list for this size; the clone is what gets saved.
                    Image img = (Image) GetImageList(size).Images[key.ToString()].Clone();
                    string uniqueFileName = getImageFileName(key.ToString());
                    img.Save(uniqueFileName, m_formatIcon);
                    if (!m_filesCache.ContainsKey(key.ToString()))
                    {
                        m_filesCache.Add(key.ToString(), uniqueFileName);
                    }
                }

                return m_filesCache[key.ToString()];
            }
        }

        private String getImageFileName(string key)
        {
            // Throws when no directory is configured, since no path could be built.
            if (string.IsNullOrEmpty(ImagesDirectory)) throw new Exception("ImagesDirectory has no value");
            string filePath = null;
            int i = 0;
            // Tries suffixes 0 to 9. For key K it builds "K0.ico"; if that file exists and
            // deleting it succeeds, the name is reused, and if the delete throws, "K1.ico" is
            // tried next.
            while (i < 10)
            {
                filePath = Path.Combine(ImagesDirectory, key);
                filePath += i.ToString();
                filePath = Path.ChangeExtension(filePath, "ico");
                if (!File.Exists(filePath)) break;
                try
                {
                    File.Delete(filePath);
                }
                catch
                {
                    i++;
                    continue;
                }
                break;                
            }
            return filePath;
        }

        private int calcImageIndex(MapObjectPolygon mapObj, ImageSize size, out MapObjectImageKey key)
        {            
            // The key comes from the object's icon set guid, image type and alarm flag, so objects
            // matching in all three share one cached image.
            key = new MapObjectImageKey(size, mapObj.IconSetGuid, mapObj.ImageType, mapObj.IsAlarm);
            return calcImageIndex(key);
        }

        private int calcImageIndex(MapObjectImageKey key)
        {
            ImageList cacheImageList = GetImageList(key.Size);
            using (LockManager.Lock(cacheImageList))
            {
                // Images are rendered lazily, on the first request for each key and size.
                if (!cacheImageList.Images.ContainsKey(key.ToString()))
                {
                    cacheNewImage(cacheImageList, key);
                }
                return cacheImageList.Images.IndexOfKey(key.ToString());
            }
        }

        public ImageList GetImageList(ImageSize size)
        {
            switch (size)
            {
                case ImageSize.Images_16:
                    return Images16;
                case ImageSize.Images_24:
                    return Images24;
                case ImageSize.Images_32:
                    return Images32;
                case ImageSize.Images_48:
                    return Images48;
                // An unknown size falls back to the 16 list, whereas ImageSizeHelper.GetImageSize
                // throws.
                default:
                    return Images16;
            }
        }

        private void cacheNewImage(ImageList cacheImageList, MapObjectImageKey key)
        {
            using (LockManager.Lock(cacheImageList))
            {
                // The registered set for the key's guid is used when present; otherwise the
                // default set renders the image.
                Image img = (m_objectIconSets.ContainsKey(key.IconSetGuid)
                    ? m_objectIconSets[key.IconSetGuid]
                    : m_defaultIconSet).GetImage(key.ImageInfo, key.Size);
                img = (Image) img.Clone();

                // Composes a fresh bitmap the size of the icon: it is cleared to transparent, the
                // icon is drawn unscaled at the origin, and for alarm keys the first status icon
                // of the matching size is laid over it at the origin.
                Bitmap res = new Bitmap(img.Size.Width, img.Size.Height);
                using (Graphics graph = Graphics.FromImage(res))
                {
                    graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graph.Clear(Color.Transparent);
                    graph.DrawImageUnscaled(img, 0, 0);
                    if (key.IsAlarm)
                    {
                        Image alarmStatus = null;
                        switch (key.Size)
                        {
                            case ImageSize.Images_16:
                                alarmStatus = Sets.ObjectsImagesContainer.StatusIcons16.Images[0];
                                break;
                            case ImageSize.Images_24:
                                alarmStatus = Sets.ObjectsImagesContainer.StatusIcons24.Images[0];
                                break;
                            case ImageSize.Images_32:
                                alarmStatus = Sets.ObjectsImagesContainer.StatusIcons32.Images[0];
                                break;
                            case ImageSize.Images_48:
                                alarmStatus = Sets.ObjectsImagesContainer.StatusIcons48.Images[0];
                                break;
                        }

                        if (alarmStatus != null)
                        {
                            graph.DrawImageUnscaled(alarmStatus, 0, 0);
                        }
                    }
                }

                // Adds the bitmap with Transparent as its mask colour, then reads the new last
                // entry back; if that read throws, the bitmap is added again and the read retried.
                int imgIndexInImageList = 0;
                while (true)
                {
                    cacheImageList.Images.Add(res, Color.Transparent);
                    imgIndexInImageList = cacheImageList.Images.Count - 1;
                    try
                    {
                        img = cacheImageList.Images[imgIndexInImageList];
                        break;
                    }
                    catch
                    {
                    }
                }

                // The key name is set last, so the ContainsKey and IndexOfKey calls in
                // calcImageIndex find this entry from then on.
                cacheImageList.Images.SetKeyName(imgIndexInImageList, key.ToString());
            }
        }
    }
}
