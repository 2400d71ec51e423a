/*
 * Holds the map-object icon lists inside a WinForms user control: object icons and status icons,
 * each at 16, 24, 32 and 48 pixels, all loaded from the class's resources. The static getters
 * create one shared instance on first use and return that instance's lists. Callers therefore all
 * receive the same ImageList objects rather than copies.
 */
using System.ComponentModel;
using CylaVan.Vault.Properties;

namespace CylaVan.Vault.Images.Sets
{
    /// <summary>
    ///     Контейнер для объектов
    /// </summary>
    public class ObjectsImagesContainer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The shared instance. It stays null until the first static getter runs, and nothing in
        /// this class sets it back to null afterwards.
        /// </summary>
        private static ObjectsImagesContainer m_images;
        /// <summary>
        /// The 16-pixel object icon list. The 24, 32 and 48 pixel lists use the same nine keys in
        /// the same index order.
        /// </summary>
        private System.Windows.Forms.ImageList m_icons16;
        private System.Windows.Forms.ImageList m_icons24;
        private System.Windows.Forms.ImageList m_icons32;
        private System.Windows.Forms.ImageList m_icons48;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Each status list holds a single image, keyed at index 0.
        /// </summary>
        private System.Windows.Forms.ImageList m_iconsStatus48;
        private System.Windows.Forms.ImageList m_iconsStatus32;
        private System.Windows.Forms.ImageList m_iconsStatus24;
        private System.Windows.Forms.ImageList m_iconsStatus16;

        /// <summary>
        /// The static getters return these lists straight away, so InitializeComponent must create
        /// and fill every list here.
        /// </summary>
        public ObjectsImagesContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any of the eight getters creates the shared instance if it is still null, and later
        /// reads reuse it. A change a caller makes to a returned list is seen by every other
        /// caller.
        /// </summary>
        public static System.Windows.Forms.ImageList Icons16
        {
            get
            {
                if (m_images == null)
                {
                    m_images = new ObjectsImagesContainer();
                }
                return m_images.m_icons16;
            }
        }

        public static System.Windows.Forms.ImageList Icons24
        {
            get
            {
                if (m_images == null)
                {
                    m_images = new ObjectsImagesContainer();
                }
                return m_images.m_icons24;
            }
        }

        public static System.Windows.Forms.ImageList Icons32
        {
            get
            {
                if (m_images == null)
                {
                    m_images = new ObjectsImagesContainer();
                }
                return m_images.m_icons32;
            }
        }

        public static System.Windows.Forms.ImageList Icons48
        {
            get
            {
                if (m_images == null)
                {
                    m_images = new ObjectsImagesContainer();
                }
                return m_images.m_icons48;
            }
        }

        public static System.Windows.Forms.ImageList StatusIcons48
        {
            get
            {
                if (m_images == null)
                {
                    m_images = new ObjectsImagesContainer();
                }
                return m_images.m_iconsStatus48;
            }
        }

        public static System.Windows.Forms.ImageList StatusIcons32
        {
            get
            {
                if (m_images == null)
                {
                    m_images = new ObjectsImagesContainer();
                }
                return m_images.m_iconsStatus32;
            }
        }

        public static System.Windows.Forms.ImageList StatusIcons24
        {
            get
            {
                if (m_images == null)
                {
                    m_images = new ObjectsImagesContainer();
                }
                return m_images.m_iconsStatus24;
            }
        }

        public static System.Windows.Forms.ImageList StatusIcons16
        {
            get
            {
                if (m_images == null)
                {
                    m_images = new ObjectsImagesContainer();
                }
                return m_images.m_iconsStatus16;
            }
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Every ImageList was constructed with components as its container, so disposing the
            // container disposes the lists as well.
            if ((disposing) && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates components first because each ImageList constructor takes it. Each list's
        /// ImageStream is then cast from the resource stored under "&lt;field&gt;.ImageStream", and
        /// its images are named by position. For example, index 7 is "station_16.png" in the
        /// 16-pixel list and "station_24.png" in the 24-pixel list.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new WinFormsResourceManager(typeof (ObjectsImagesContainer));
            m_icons16 = new System.Windows.Forms.ImageList(components);
            m_icons24 = new System.Windows.Forms.ImageList(components);
            m_icons32 = new System.Windows.Forms.ImageList(components);
            m_icons48 = new System.Windows.Forms.ImageList(components);
            m_iconsStatus48 = new System.Windows.Forms.ImageList(components);
            m_iconsStatus32 = new System.Windows.Forms.ImageList(components);
            m_iconsStatus24 = new System.Windows.Forms.ImageList(components);
            m_iconsStatus16 = new System.Windows.Forms.ImageList(components);
            SuspendLayout();
            m_icons16.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("m_icons16.ImageStream")));
            m_icons16.TransparentColor = System.Drawing.Color.Transparent;
            m_icons16.Images.SetKeyName(0, "clinic16.ico");
            m_icons16.Images.SetKeyName(1, "fire_16.ico");
            m_icons16.Images.SetKeyName(2, "flafg_16.ico");
            m_icons16.Images.SetKeyName(3, "home_16.ico");
            m_icons16.Images.SetKeyName(4, "police_16.ico");
            m_icons16.Images.SetKeyName(5, "warn_16.ico");
            m_icons16.Images.SetKeyName(6, "PathPoint.ico");
            m_icons16.Images.SetKeyName(7, "station_16.png");
            m_icons16.Images.SetKeyName(8, "camera_16.png");
            m_icons24.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("m_icons24.ImageStream")));
            m_icons24.TransparentColor = System.Drawing.Color.Transparent;
            m_icons24.Images.SetKeyName(0, "clinic24.ico");
            m_icons24.Images.SetKeyName(1, "fire_24.ico");
            m_icons24.Images.SetKeyName(2, "flafg_24.ico");
            m_icons24.Images.SetKeyName(3, "home_24.ico");
            m_icons24.Images.SetKeyName(4, "police_24.ico");
            m_icons24.Images.SetKeyName(5, "warn_24.ico");
            m_icons24.Images.SetKeyName(6, "PathPoint.ico");
            m_icons24.Images.SetKeyName(7, "station_24.png");
            m_icons24.Images.SetKeyName(8, "camera_24.png");
            m_icons32.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("m_icons32.ImageStream")));
            m_icons32.TransparentColor = System.Drawing.Color.Transparent;
            m_icons32.Images.SetKeyName(0, "clinic32.ico");
            m_icons32.Images.SetKeyName(1, "fire_32.ico");
            m_icons32.Images.SetKeyName(2, "flafg_32.ico");
            m_icons32.Images.SetKeyName(3, "home_32.ico");
            m_icons32.Images.SetKeyName(4, "police_32.ico");
            m_icons32.Images.SetKeyName(5, "warn_32.ico");
            m_icons32.Images.SetKeyName(6, "PathPoint.ico");
            m_icons32.Images.SetKeyName(7, "station_32.png");
            m_icons32.Images.SetKeyName(8, "camera_32.png");
            m_icons48.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("m_icons48.ImageStream")));
            m_icons48.TransparentColor = System.Drawing.Color.Transparent;
            m_icons48.Images.SetKeyName(0, "clinic48.ico");
            m_icons48.Images.SetKeyName(1, "fire_48.ico");
            m_icons48.Images.SetKeyName(2, "flafg_48.ico");
            m_icons48.Images.SetKeyName(3, "home_48.ico");
            m_icons48.Images.SetKeyName(4, "police_48.ico");
            m_icons48.Images.SetKeyName(5, "warn_48.ico");
            m_icons48.Images.SetKeyName(6, "PathPoint.ico");
            m_icons48.Images.SetKeyName(7, "station_48.png");
            m_icons48.Images.SetKeyName(8, "camera_48.png");
            m_iconsStatus48.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("m_iconsStatus48.ImageStream")));
            m_iconsStatus48.TransparentColor = System.Drawing.Color.Transparent;
            m_iconsStatus48.Images.SetKeyName(0, "mapObjStatus48.png");
            m_iconsStatus32.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("m_iconsStatus32.ImageStream")));
            m_iconsStatus32.TransparentColor = System.Drawing.Color.Transparent;
            m_iconsStatus32.Images.SetKeyName(0, "mapObjStatus32.png");
            m_iconsStatus24.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("m_iconsStatus24.ImageStream")));
            m_iconsStatus24.TransparentColor = System.Drawing.Color.Transparent;
            m_iconsStatus24.Images.SetKeyName(0, "mapObjStatus24.png");
            m_iconsStatus16.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("m_iconsStatus16.ImageStream")));
            m_iconsStatus16.TransparentColor = System.Drawing.Color.Transparent;
            m_iconsStatus16.Images.SetKeyName(0, "mapObjStatus16.png");
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "ObjectsImagesContainer";
            Size = new System.Drawing.Size(396, 377);
            ResumeLayout(false);
        }
    }
}
