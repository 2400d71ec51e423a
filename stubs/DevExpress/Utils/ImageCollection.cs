// Stands in for DevExpress.Utils.ImageCollection and ImageCollectionStreamer (DevExpress WinForms):
// a designer-filled list of same-size images, loaded from one image strip kept in the resources.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace DevExpress.Utils
{
    /// <summary>Images of ImageSize, cut from the strip given as ImageStream.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection(IContainer container) { container.Add(this); }

        public Size ImageSize { get; set; } = new Size(16, 16);

        public ImageCollectionImages Images { get; } = new ImageCollectionImages();

        public ImageCollectionStreamer ImageStream
        {
            set
            {
                Images.Clear();
                Bitmap strip = value.Strip;
                for (int x = 0; x + ImageSize.Width <= strip.Width; x += ImageSize.Width)
                    Images.Add(strip.Clone(new Rectangle(x, 0, ImageSize.Width, ImageSize.Height), strip.PixelFormat));
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>The images of an ImageCollection, by position, with the designer's key names.</summary>
    public class ImageCollectionImages
    {
        private readonly List<Image> m_images = new List<Image>();
        private readonly List<string> m_keys = new List<string>();

        public Image this[int index] => m_images[index];
        internal void Add(Image image) { m_images.Add(image); m_keys.Add(null); }
        internal void Clear() { m_images.Clear(); m_keys.Clear(); }
        public void SetKeyName(int index, string name) { m_keys[index] = name; }
    }

    /// <summary>The images of a collection side by side in one strip (read from an image file's stream).</summary>
    public sealed class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(Stream stream) { using (var image = new Bitmap(stream)) Strip = new Bitmap(image); }
        internal Bitmap Strip { get; }
    }
}
