/*
 * Identifies one rendered map object image by its size, icon set, image type and alarm flag. It
 * turns that identity into an underscore-separated string and parses it back, so the string can
 * serve as an image-list key.
 */
using System;
using CylaVan.Objects.Images;

namespace CylaVan.Vault.Images
{
    public class MapObjectImageKey : BaseImageKey
    {
        private string m_cachedString = null;
        public MapObjectImageKey(ImageSize size, Guid iconSetGuid, MapObjectImageInfo imageInfo, bool isAlarm)
            :base(size, iconSetGuid)
        {
            ImageInfo = imageInfo;
            IsAlarm = isAlarm;
        }

        public static MapObjectImageKey Parse(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new Exception("Unable to parse empty string");
            }

            // Expects four fields in ToString order; a Guid in default text form holds hyphens,
            // not underscores, so it stays one field. Too few fields or non-numeric text throw,
            // and any flag but "T" reads as false.
            string[] parts = key.Split(new[] {'_'});
            var size = (ImageSize) int.Parse(parts[0]);
            var iconSetGuid = Guid.Parse(parts[1]);
            var objectImageInfo = (MapObjectImageInfo) int.Parse(parts[2]);
            var isAlarm = (parts[3] == "T");
            return new MapObjectImageKey(size, iconSetGuid, objectImageInfo, isAlarm);
        }

        public override string ToString()
        {
            // Built on the first call and reused by every later call on this instance.
            if (m_cachedString == null)
            {
                m_cachedString = (int) Size + "_" + IconSetGuid + "_" + (int)ImageInfo + "_" + (IsAlarm ? "T" : "F");
            }
            return m_cachedString;
        }

        public MapObjectImageInfo ImageInfo { get; }
        public bool IsAlarm { get; }
    }

}
