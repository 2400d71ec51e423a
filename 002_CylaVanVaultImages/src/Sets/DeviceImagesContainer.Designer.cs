using System.Windows.Forms;
using CylaVan.Vault.Properties;
using DevExpress.Utils;
using System.Drawing;
using System.ComponentModel;

namespace CylaVan.Vault.Images.Sets
{
	public class DeviceImagesContainer : System.Windows.Forms.UserControl
	{
		private static DeviceImagesContainer m_images
			=	null;
		private System.ComponentModel.IContainer components;
		private ImageList	m_status16;
		private ImageList	m_status24;
		private ImageList	m_status32;
		private ImageList	m_status48;
		private ImageCollection m_imagesListDeviceIconsEx48;
		private ImageCollection m_imagesListDeviceIconsEx32;
		private ImageCollection m_imagesListDeviceIconsEx24;
		private ImageCollection m_imagesListDeviceIconsEx16;
		private ImageCollection m_imagesTreeListDeviceIconsEx24;
		private ImageCollection m_imageStatesEx16;
		private ImageCollection	m_imageStatesEx24;
		private ImageCollection m_imageStatesEx32;
		private ImageCollection m_imageStatesEx48;
		private ImageCollection m_imagesTreeStatesEx24;
		private ImageCollection m_imageRectStates16;
		private ImageCollection m_imageRectStates24;
		private ImageCollection m_imageRectStates32;
		private ImageCollection m_imageRectStates48;
		private ImageCollection m_imageRectTreeStates24;		
		public DeviceImagesContainer()
		{
			InitializeComponent();			
		}
		public static ImageList	Status16
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_status16;
			}
		}
		public static ImageList	Status24
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_status24;
			}
		}
		public static ImageList	Status32
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_status32;
			}
		}
		public static ImageList	Status48
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_status48;
			}
		}
		public static ImageCollection StatesEx16
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imageStatesEx16;
			}
		}
		public static ImageCollection StatesEx24
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imageStatesEx24;
			}
		}
		public static ImageCollection StatesEx32
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imageStatesEx32;
			}
		}
		public static ImageCollection StatesEx48
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imageStatesEx48;
			}
		}		
		public static ImageCollection RectStates48
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imageRectStates48;
			}
		}
		public static ImageCollection RectStates32
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imageRectStates32;
			}
		}
		public static ImageCollection RectStates24
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imageRectStates24;
			}
		}
		public static ImageCollection RectStates16
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imageRectStates16;
			}
		}
		public static ImageCollection DeviceIconsEx48
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imagesListDeviceIconsEx48;
			}
		}
		public static ImageCollection DeviceIconsEx32
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imagesListDeviceIconsEx32;
			}
		}
		public static ImageCollection DeviceIconsEx24
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imagesListDeviceIconsEx24;
			}
		}
		public static ImageCollection DeviceIconsEx16
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imagesListDeviceIconsEx16;
			}
		}
		public static ImageCollection TreeListEx24
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imagesTreeListDeviceIconsEx24;
			}
		}
		public static ImageCollection TreeStates24
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imagesTreeStatesEx24;
			}
		}
		public static ImageCollection TreeRectStates24
		{
			get 
			{				
				if (m_images == null)
				{
					m_images	=	new DeviceImagesContainer();
				}
				return m_images.m_imageRectTreeStates24;
			}
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			CylaVan.Vault.Properties.WinFormsResourceManager resources = new CylaVan.Vault.Properties.WinFormsResourceManager(typeof(DeviceImagesContainer));
			this.m_status16 = new System.Windows.Forms.ImageList(this.components);
			this.m_status24 = new System.Windows.Forms.ImageList(this.components);
			this.m_status32 = new System.Windows.Forms.ImageList(this.components);
			this.m_status48 = new System.Windows.Forms.ImageList(this.components);
			this.m_imagesListDeviceIconsEx48 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imagesListDeviceIconsEx32 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imagesListDeviceIconsEx24 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imagesListDeviceIconsEx16 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imagesTreeListDeviceIconsEx24 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imageStatesEx16 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imageStatesEx24 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imageStatesEx32 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imageStatesEx48 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imagesTreeStatesEx24 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imageRectStates16 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imageRectStates24 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imageRectStates32 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imageRectStates48 = new DevExpress.Utils.ImageCollection(this.components);
			this.m_imageRectTreeStates24 = new DevExpress.Utils.ImageCollection(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_imagesListDeviceIconsEx48)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imagesListDeviceIconsEx32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imagesListDeviceIconsEx24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imagesListDeviceIconsEx16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imagesTreeListDeviceIconsEx24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageStatesEx16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageStatesEx24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageStatesEx32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageStatesEx48)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imagesTreeStatesEx24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageRectStates16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageRectStates24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageRectStates32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageRectStates48)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageRectTreeStates24)).BeginInit();
			this.SuspendLayout();
			// 
			// m_status16
			// 
			this.m_status16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_status16.ImageStream")));
			this.m_status16.TransparentColor = System.Drawing.Color.Transparent;
			this.m_status16.Images.SetKeyName(0, "lock.ico");
			this.m_status16.Images.SetKeyName(1, "schedule.ico");
			this.m_status16.Images.SetKeyName(2, "killed.png");
			this.m_status16.Images.SetKeyName(3, "16x16_3.png");
			this.m_status16.Images.SetKeyName(4, "warning16.png");
			this.m_status16.Images.SetKeyName(5, "inactive.ico");
			this.m_status16.Images.SetKeyName(6, "status_gray_16.png");
			this.m_status16.Images.SetKeyName(7, "status_blue_16.png");
			this.m_status16.Images.SetKeyName(8, "status_green_16.png");
			this.m_status16.Images.SetKeyName(9, "status_yellow_16.png");
			// 
			// m_status24
			// 
			this.m_status24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_status24.ImageStream")));
			this.m_status24.TransparentColor = System.Drawing.Color.Transparent;
			this.m_status24.Images.SetKeyName(0, "lock.ico");
			this.m_status24.Images.SetKeyName(1, "schedule.ico");
			this.m_status24.Images.SetKeyName(2, "killed.png");
			this.m_status24.Images.SetKeyName(3, "24x24.png");
			this.m_status24.Images.SetKeyName(4, "warning24.png");
			this.m_status24.Images.SetKeyName(5, "inactive.ico");
			this.m_status24.Images.SetKeyName(6, "status_gray_24.png");
			this.m_status24.Images.SetKeyName(7, "status_blue_24.png");
			this.m_status24.Images.SetKeyName(8, "status_green_24.png");
			this.m_status24.Images.SetKeyName(9, "status_yellow_24.png");
			// 
			// m_status32
			// 
			this.m_status32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_status32.ImageStream")));
			this.m_status32.TransparentColor = System.Drawing.Color.Transparent;
			this.m_status32.Images.SetKeyName(0, "lock.ico");
			this.m_status32.Images.SetKeyName(1, "schedule.ico");
			this.m_status32.Images.SetKeyName(2, "killed.png");
			this.m_status32.Images.SetKeyName(3, "32x32.png");
			this.m_status32.Images.SetKeyName(4, "warning32.png");
			this.m_status32.Images.SetKeyName(5, "inactive.ico");
			this.m_status32.Images.SetKeyName(6, "status_gray_32.png");
			this.m_status32.Images.SetKeyName(7, "status_blue_32.png");
			this.m_status32.Images.SetKeyName(8, "status_green_32.png");
			this.m_status32.Images.SetKeyName(9, "status_yellow_32.png");
			// 
			// m_status48
			// 
			this.m_status48.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_status48.ImageStream")));
			this.m_status48.TransparentColor = System.Drawing.Color.Transparent;
			this.m_status48.Images.SetKeyName(0, "lock.ico");
			this.m_status48.Images.SetKeyName(1, "schedule.ico");
			this.m_status48.Images.SetKeyName(2, "killed.png");
			this.m_status48.Images.SetKeyName(3, "48x48.png");
			this.m_status48.Images.SetKeyName(4, "warning48.png");
			this.m_status48.Images.SetKeyName(5, "inactive.ico");
			this.m_status48.Images.SetKeyName(6, "status_gray_48.png");
			this.m_status48.Images.SetKeyName(7, "status_blue_48.png");
			this.m_status48.Images.SetKeyName(8, "status_green_48.png");
			this.m_status48.Images.SetKeyName(9, "status_yellow_48.png");
			// 
			// m_imagesListDeviceIconsEx48
			// 
			this.m_imagesListDeviceIconsEx48.ImageSize = new System.Drawing.Size(48, 48);
			this.m_imagesListDeviceIconsEx48.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imagesListDeviceIconsEx48.ImageStream")));
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(0, "car.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(1, "bus.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(2, "fireman.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(3, "hellicopter.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(4, "moto.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(5, "man.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(6, "police.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(7, "yacht.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(8, "tank1.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(9, "tank2.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(10, "large_car.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(11, "train2.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(12, "bycicle.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(13, "samosval.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(14, "ekskavator.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(15, "cater.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(16, "pusher.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(17, "boat.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(18, "train1.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(19, "11_48.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(20, "12_48.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(21, "13_48.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(22, "14_48.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(23, "15_48.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(24, "16_48.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(25, "17_48.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(26, "fire.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(27, "hospital.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(28, "doctor.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(29, "fence.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(30, "water.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(31, "wc.png");
			this.m_imagesListDeviceIconsEx48.Images.SetKeyName(32, "coach48.png");
			// 
			// m_imagesListDeviceIconsEx32
			// 
			this.m_imagesListDeviceIconsEx32.ImageSize = new System.Drawing.Size(32, 32);
			this.m_imagesListDeviceIconsEx32.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imagesListDeviceIconsEx32.ImageStream")));
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(0, "car.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(1, "bus.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(2, "fireman.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(3, "hellicopter.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(4, "moto.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(5, "man.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(6, "police.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(7, "yacht.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(8, "tank1.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(9, "tank2.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(10, "large_car.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(11, "train2.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(12, "bycicle.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(13, "samosval.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(14, "ekskavator.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(15, "cater.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(16, "pusher.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(17, "boat.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(18, "train1.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(19, "11_32.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(20, "12_32.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(21, "13_32.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(22, "14_32.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(23, "15_32.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(24, "16_32.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(25, "17_32.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(26, "32fire.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(27, "32hospital.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(28, "32doctor.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(29, "fence32.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(30, "water32.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(31, "wc32.png");
			this.m_imagesListDeviceIconsEx32.Images.SetKeyName(32, "coach32.png");
			// 
			// m_imagesListDeviceIconsEx24
			// 
			this.m_imagesListDeviceIconsEx24.ImageSize = new System.Drawing.Size(24, 24);
			this.m_imagesListDeviceIconsEx24.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imagesListDeviceIconsEx24.ImageStream")));
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(0, "car.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(1, "bus.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(2, "fireman.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(3, "hellicopter.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(4, "moto.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(5, "man.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(6, "police.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(7, "yacht.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(8, "tank1.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(9, "tank2.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(10, "large_car.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(11, "train2.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(12, "bycicle.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(13, "samosval.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(14, "ekskavator.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(15, "cater.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(16, "pusher.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(17, "boat.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(18, "train1.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(19, "11_24.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(20, "12_24.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(21, "13_24.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(22, "14_24.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(23, "15_24.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(24, "16_24.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(25, "17_24.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(26, "24fire.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(27, "24hospital.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(28, "24doctor.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(29, "fence24.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(30, "water24.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(31, "wc24.png");
			this.m_imagesListDeviceIconsEx24.Images.SetKeyName(32, "coach24.png");
			// 
			// m_imagesListDeviceIconsEx16
			// 
			this.m_imagesListDeviceIconsEx16.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imagesListDeviceIconsEx16.ImageStream")));
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(0, "car.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(1, "bus.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(2, "fireman.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(3, "hellicopter.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(4, "moto.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(5, "man.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(6, "police.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(7, "yacht.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(8, "tank1.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(9, "tank2.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(10, "large_car.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(11, "train2.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(12, "bycicle.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(13, "samosval.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(14, "ekskavator.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(15, "cater.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(16, "pusher.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(17, "boat.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(18, "train1.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(19, "11_16.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(20, "12_16.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(21, "13_16.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(22, "14_16.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(23, "15_16.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(24, "16_16.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(25, "17_16.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(26, "16_fire.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(27, "16_hospital.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(28, "16doctor.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(29, "fence16.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(30, "water16.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(31, "wc16.png");
			this.m_imagesListDeviceIconsEx16.Images.SetKeyName(32, "coach16.png");
			// 
			// m_imagesTreeListDeviceIconsEx24
			// 
			this.m_imagesTreeListDeviceIconsEx24.ImageSize = new System.Drawing.Size(24, 24);
			this.m_imagesTreeListDeviceIconsEx24.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imagesTreeListDeviceIconsEx24.ImageStream")));
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(0, "car.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(1, "bus.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(2, "fireman.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(3, "hellicopter.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(4, "moto.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(5, "man.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(6, "police.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(7, "yacht.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(8, "tank1.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(9, "tank2.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(10, "large_car.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(11, "train2.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(12, "bycicle.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(13, "samosval.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(14, "ekskavator.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(15, "cater.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(16, "pusher.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(17, "boat.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(18, "train1.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(19, "11_20.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(20, "12_20.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(21, "13_20.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(22, "14_20.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(23, "15_20.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(24, "16_20.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(25, "17_20.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(26, "20fire.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(27, "20_hospital.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(28, "20_doctor.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(29, "fence20.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(30, "water20.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(31, "wc20.png");
			this.m_imagesTreeListDeviceIconsEx24.Images.SetKeyName(32, "coach20.png");
			// 
			// m_imageStatesEx16
			// 
			this.m_imageStatesEx16.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imageStatesEx16.ImageStream")));
			this.m_imageStatesEx16.Images.SetKeyName(0, "grey.png");
			this.m_imageStatesEx16.Images.SetKeyName(1, "blue.png");
			this.m_imageStatesEx16.Images.SetKeyName(2, "green.png");
			this.m_imageStatesEx16.Images.SetKeyName(3, "red.png");
			this.m_imageStatesEx16.Images.SetKeyName(4, "violet.png");
			this.m_imageStatesEx16.Images.SetKeyName(5, "yellow.png");
			this.m_imageStatesEx16.Images.SetKeyName(6, "orange.png");
			this.m_imageStatesEx16.Images.SetKeyName(7, "purple.png");
			this.m_imageStatesEx16.Images.SetKeyName(8, "sea.png");
			this.m_imageStatesEx16.Images.SetKeyName(9, "16.png");
			// 
			// m_imageStatesEx24
			// 
			this.m_imageStatesEx24.ImageSize = new System.Drawing.Size(24, 24);
			this.m_imageStatesEx24.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imageStatesEx24.ImageStream")));
			this.m_imageStatesEx24.Images.SetKeyName(0, "grey.png");
			this.m_imageStatesEx24.Images.SetKeyName(1, "blue.png");
			this.m_imageStatesEx24.Images.SetKeyName(2, "green.png");
			this.m_imageStatesEx24.Images.SetKeyName(3, "red.png");
			this.m_imageStatesEx24.Images.SetKeyName(4, "violet.png");
			this.m_imageStatesEx24.Images.SetKeyName(5, "yellow.png");
			this.m_imageStatesEx24.Images.SetKeyName(6, "orange.png");
			this.m_imageStatesEx24.Images.SetKeyName(7, "purple.png");
			this.m_imageStatesEx24.Images.SetKeyName(8, "sea.png");
			this.m_imageStatesEx24.Images.SetKeyName(9, "24.png");
			// 
			// m_imageStatesEx32
			// 
			this.m_imageStatesEx32.ImageSize = new System.Drawing.Size(32, 32);
			this.m_imageStatesEx32.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imageStatesEx32.ImageStream")));
			this.m_imageStatesEx32.Images.SetKeyName(0, "grey.png");
			this.m_imageStatesEx32.Images.SetKeyName(1, "blue.png");
			this.m_imageStatesEx32.Images.SetKeyName(2, "green.png");
			this.m_imageStatesEx32.Images.SetKeyName(3, "red.png");
			this.m_imageStatesEx32.Images.SetKeyName(4, "violet.png");
			this.m_imageStatesEx32.Images.SetKeyName(5, "yellow.png");
			this.m_imageStatesEx32.Images.SetKeyName(6, "orange.png");
			this.m_imageStatesEx32.Images.SetKeyName(7, "purple.png");
			this.m_imageStatesEx32.Images.SetKeyName(8, "sea.png");
			this.m_imageStatesEx32.Images.SetKeyName(9, "32.png");
			// 
			// m_imageStatesEx48
			// 
			this.m_imageStatesEx48.ImageSize = new System.Drawing.Size(48, 48);
			this.m_imageStatesEx48.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imageStatesEx48.ImageStream")));
			this.m_imageStatesEx48.Images.SetKeyName(0, "grey.png");
			this.m_imageStatesEx48.Images.SetKeyName(1, "blue.png");
			this.m_imageStatesEx48.Images.SetKeyName(2, "green.png");
			this.m_imageStatesEx48.Images.SetKeyName(3, "red.png");
			this.m_imageStatesEx48.Images.SetKeyName(4, "violet.png");
			this.m_imageStatesEx48.Images.SetKeyName(5, "yellow.png");
			this.m_imageStatesEx48.Images.SetKeyName(6, "orange.png");
			this.m_imageStatesEx48.Images.SetKeyName(7, "purple.png");
			this.m_imageStatesEx48.Images.SetKeyName(8, "sea.png");
			this.m_imageStatesEx48.Images.SetKeyName(9, "48.png");
			// 
			// m_imagesTreeStatesEx24
			// 
			this.m_imagesTreeStatesEx24.ImageSize = new System.Drawing.Size(24, 24);
			this.m_imagesTreeStatesEx24.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imagesTreeStatesEx24.ImageStream")));
			this.m_imagesTreeStatesEx24.Images.SetKeyName(0, "grey.png");
			this.m_imagesTreeStatesEx24.Images.SetKeyName(1, "blue.png");
			this.m_imagesTreeStatesEx24.Images.SetKeyName(2, "green.png");
			this.m_imagesTreeStatesEx24.Images.SetKeyName(3, "red.png");
			this.m_imagesTreeStatesEx24.Images.SetKeyName(4, "violet.png");
			this.m_imagesTreeStatesEx24.Images.SetKeyName(5, "yellow.png");
			this.m_imagesTreeStatesEx24.Images.SetKeyName(6, "orange.png");
			this.m_imagesTreeStatesEx24.Images.SetKeyName(7, "purple.png");
			this.m_imagesTreeStatesEx24.Images.SetKeyName(8, "sea.png");
			this.m_imagesTreeStatesEx24.Images.SetKeyName(9, "20.png");
			// 
			// m_imageRectStates16
			// 
			this.m_imageRectStates16.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imageRectStates16.ImageStream")));
			this.m_imageRectStates16.Images.SetKeyName(0, "9_24.png");
			this.m_imageRectStates16.Images.SetKeyName(1, "4_16.png");
			this.m_imageRectStates16.Images.SetKeyName(2, "3_16.png");
			this.m_imageRectStates16.Images.SetKeyName(3, "2_16.png");
			this.m_imageRectStates16.Images.SetKeyName(4, "7_16.png");
			this.m_imageRectStates16.Images.SetKeyName(5, "6_16.png");
			this.m_imageRectStates16.Images.SetKeyName(6, "1_16.png");
			this.m_imageRectStates16.Images.SetKeyName(7, "8_20.png");
			this.m_imageRectStates16.Images.SetKeyName(8, "5_16.png");
			this.m_imageRectStates16.Images.SetKeyName(9, "10_16.png");
			// 
			// m_imageRectStates24
			// 
			this.m_imageRectStates24.ImageSize = new System.Drawing.Size(24, 24);
			this.m_imageRectStates24.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imageRectStates24.ImageStream")));
			this.m_imageRectStates24.Images.SetKeyName(0, "9_24.png");
			this.m_imageRectStates24.Images.SetKeyName(1, "4_24.png");
			this.m_imageRectStates24.Images.SetKeyName(2, "3_24.png");
			this.m_imageRectStates24.Images.SetKeyName(3, "2_24.png");
			this.m_imageRectStates24.Images.SetKeyName(4, "7_24.png");
			this.m_imageRectStates24.Images.SetKeyName(5, "6_24.png");
			this.m_imageRectStates24.Images.SetKeyName(6, "1_24.png");
			this.m_imageRectStates24.Images.SetKeyName(7, "8_24.png");
			this.m_imageRectStates24.Images.SetKeyName(8, "5_24.png");
			this.m_imageRectStates24.Images.SetKeyName(9, "10_24.png");
			// 
			// m_imageRectStates32
			// 
			this.m_imageRectStates32.ImageSize = new System.Drawing.Size(32, 32);
			this.m_imageRectStates32.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imageRectStates32.ImageStream")));
			this.m_imageRectStates32.Images.SetKeyName(0, "9_32.png");
			this.m_imageRectStates32.Images.SetKeyName(1, "4_32.png");
			this.m_imageRectStates32.Images.SetKeyName(2, "3_32.png");
			this.m_imageRectStates32.Images.SetKeyName(3, "2_32.png");
			this.m_imageRectStates32.Images.SetKeyName(4, "7_32.png");
			this.m_imageRectStates32.Images.SetKeyName(5, "6_32.png");
			this.m_imageRectStates32.Images.SetKeyName(6, "1_32.png");
			this.m_imageRectStates32.Images.SetKeyName(7, "8_32.png");
			this.m_imageRectStates32.Images.SetKeyName(8, "5_32.png");
			this.m_imageRectStates32.Images.SetKeyName(9, "10_32.png");
			// 
			// m_imageRectStates48
			// 
			this.m_imageRectStates48.ImageSize = new System.Drawing.Size(48, 48);
			this.m_imageRectStates48.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imageRectStates48.ImageStream")));
			this.m_imageRectStates48.Images.SetKeyName(0, "9_48.png");
			this.m_imageRectStates48.Images.SetKeyName(1, "4_48.png");
			this.m_imageRectStates48.Images.SetKeyName(2, "3_48.png");
			this.m_imageRectStates48.Images.SetKeyName(3, "2_48.png");
			this.m_imageRectStates48.Images.SetKeyName(4, "7_48.png");
			this.m_imageRectStates48.Images.SetKeyName(5, "6_48.png");
			this.m_imageRectStates48.Images.SetKeyName(6, "1_48.png");
			this.m_imageRectStates48.Images.SetKeyName(7, "8_48.png");
			this.m_imageRectStates48.Images.SetKeyName(8, "5_48.png");
			this.m_imageRectStates48.Images.SetKeyName(9, "10_48.png");
			// 
			// m_imageRectTreeStates24
			// 
			this.m_imageRectTreeStates24.ImageSize = new System.Drawing.Size(24, 24);
			this.m_imageRectTreeStates24.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_imageRectTreeStates24.ImageStream")));
			this.m_imageRectTreeStates24.Images.SetKeyName(0, "9_20.png");
			this.m_imageRectTreeStates24.Images.SetKeyName(1, "4_20.png");
			this.m_imageRectTreeStates24.Images.SetKeyName(2, "3_20.png");
			this.m_imageRectTreeStates24.Images.SetKeyName(3, "2_20.png");
			this.m_imageRectTreeStates24.Images.SetKeyName(4, "7_20.png");
			this.m_imageRectTreeStates24.Images.SetKeyName(5, "6_20.png");
			this.m_imageRectTreeStates24.Images.SetKeyName(6, "1_20.png");
			this.m_imageRectTreeStates24.Images.SetKeyName(7, "8_20.png");
			this.m_imageRectTreeStates24.Images.SetKeyName(8, "5_20.png");
			this.m_imageRectTreeStates24.Images.SetKeyName(9, "10_20.png");
			// 
			// DeviceImagesContainer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "DeviceImagesContainer";
			this.Size = new System.Drawing.Size(300, 300);
			((System.ComponentModel.ISupportInitialize)(this.m_imagesListDeviceIconsEx48)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imagesListDeviceIconsEx32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imagesListDeviceIconsEx24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imagesListDeviceIconsEx16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imagesTreeListDeviceIconsEx24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageStatesEx16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageStatesEx24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageStatesEx32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageStatesEx48)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imagesTreeStatesEx24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageRectStates16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageRectStates24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageRectStates32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageRectStates48)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_imageRectTreeStates24)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
