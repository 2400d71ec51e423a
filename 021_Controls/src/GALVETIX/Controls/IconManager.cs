using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using Galvetix.Controls.Attributes;

namespace Galvetix.Controls
{
    /// <summary>
    /// The controls' icons: the image named by an IconKey's ResourceName in the library resources,
    /// optionally painted in one colour (the icon's shape, kept by its alpha, in that colour).
    /// Images are made once per key and colour.
    /// </summary>
    public sealed class IconManager
    {
        public static IconManager Instance { get; } = new IconManager();

        private readonly Dictionary<(IconKey, int), Image> _cache = new Dictionary<(IconKey, int), Image>();

        private IconManager() { }

        /// <summary>The icon, or null for a key without a resource; an empty colour keeps its own colours.</summary>
        public Image GetIcon(IconKey key, Color color = default)
        {
            lock (_cache)
            {
                if (_cache.TryGetValue((key, color.ToArgb()), out var cached)) return cached;
                string name = typeof(IconKey).GetField(key.ToString())?.GetCustomAttribute<ResourceNameAttribute>()?.Name;
                Image image = name == null ? null : Properties.Resources.ResourceManager.GetObject(name, Properties.Resources.Culture) as Image;
                if (image != null && !color.IsEmpty) image = Tint(image, color);
                return _cache[(key, color.ToArgb())] = image;
            }
        }

        private static Image Tint(Image source, Color color)
        {
            var result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(result))
            using (var attributes = new ImageAttributes())
            {
                // Every pixel takes the colour's RGB; alpha stays the icon's, scaled by the colour's.
                attributes.SetColorMatrix(new ColorMatrix(new[]
                {
                    new float[] { 0, 0, 0, 0, 0 },
                    new float[] { 0, 0, 0, 0, 0 },
                    new float[] { 0, 0, 0, 0, 0 },
                    new float[] { 0, 0, 0, color.A / 255f, 0 },
                    new float[] { color.R / 255f, color.G / 255f, color.B / 255f, 0, 1 },
                }));
                g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }
    }
}
