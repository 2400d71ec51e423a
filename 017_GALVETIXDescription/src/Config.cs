using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using GALVETIX.Description.Properties;

namespace GALVETIX.Description {
	public class Config {

		private static ImageContainer	m_imageContainer;

		/// <summary>
		/// The static constructor runs before the first access to any Config member, even a string
		/// one, so that access builds the image control. If building it throws, every later access
		/// to Config fails with TypeInitializationException.
		/// </summary>
		static Config() {
			m_imageContainer = new ImageContainer();
		}

		public static Image ImageSplash {
			// Every read returns the same Image object held by the picture box. A caller that
			// disposes it leaves a disposed image for all later callers.
			get { return m_imageContainer.Splash; }
		}

		public static Image ImageAbout {
			get { return m_imageContainer.About; }
		}

		public static Icon IconAgent {
			// The icons are read from the resource accessor on each call, not held by the image
			// container.
			get { return Properties.Resources.Agent; }
		}

		public static Icon IconServer {
			get { return Properties.Resources.Server; }
		}

		public static Icon IconConsole {
			get { return Properties.Resources.Console; }
		}

		public static Icon IconConfig {
			get { return Properties.Resources.Config; }
		}

		/// <summary>
		/// Base file name for all product related files
		/// </summary>
		public static string AgentFileBase {
			get { return @"RalreNex.Enterprise.Agent"; }
		}
		/// <summary>
		/// Agent Caption (example: RalreNex Plus 6.1 / Agent)
		/// </summary>
		/// <param name="version">Version number for the product.</param>
		/// <returns>Agent caption</returns>
		public static string GetAgentApplicationCaption(Version version) {
			return string.Format("{0} {1}.{2} / Agent", ProductName, version.Major, version.Minor);
		}
		/// <summary>
		/// Application File name (example: RalreNex.Agent.exe)
		/// </summary>
		public static string AgentApplicationFile {
			get { return @"RalreNex.Agent.exe"; }
		}
		/// <summary>
		/// Agent Service Caption (example: RalreNex Plus Agent 6.1)
		/// </summary>
		/// <returns>Agent Service Caption</returns>
		public static string GetAgentServiceCaption(Version version) {
			// The service caption puts the role before the version: "<product> Agent 6.1".
			return string.Format("{0} Agent {1}.{2}", ProductName, version.Major, version.Minor);
		}
		/// <summary>
		/// Agent Service Name
		/// </summary>
		public static string AgentServiceName {
			get { return @"RalreNex.Agent"; }
		}
		/// <summary>
		/// Agent Service File
		/// </summary>
		public static string AgentServiceFile {
			get { return @"Agent.Service.exe"; }
		}
		/// <summary>
		/// Base file name for all product related files
		/// </summary>
		public static string ServerFileBase {
			get { return @"RalreNex.Enterprise.Server"; }
		}
		/// <summary>
		/// Server Caption (example: RalreNex Plus 6.1 / Server)
		/// </summary>
		/// <param name="version">Version number for the product.</param>
		/// <returns>Server caption</returns>
		public static string GetServerApplicationCaption(Version version) {
			return string.Format("{0} {1}.{2} / Server", ProductName, version.Major, version.Minor);
		}
		/// <summary>
		/// Application File name (example: RalreNex.Server.exe)
		/// </summary>
		public static string ServerApplicationFile {
			get { return @"RalreNex.Server.exe"; }
		}
		/// <summary>
		/// Server Service Caption (example: RalreNex Plus Server 6.1)
		/// </summary>
		/// <returns>Server Service Caption</returns>
		public static string GetServerServiceCaption(Version version) {
			return string.Format("{0} Server {1}.{2}", ProductName, version.Major, version.Minor);
		}
		/// <summary>
		/// Service Name
		/// </summary>
		public static string ServerServiceName {
			get { return @"RalreNex.Server"; }
		}
		/// <summary>
		/// Service File
		/// </summary>
		public static string ServerServiceFile {
			get { return @"Server.Service.exe"; }
		}
		/// <summary>
		/// Base file name for all product related files
		/// </summary>
		public static string ConsoleFileBase {
			get { return @"RalreNex.Enterprise.Console"; }
		}
		/// <summary>
		/// Console Caption (example: RalreNex Plus 6.1 / Dispatch Console)
		/// </summary>
		/// <param name="version">Version number for the product.</param>
		/// <returns>Console caption</returns>
		public static string GetConsoleApplicationCaption(Version version) {
			return string.Format("{0} {1}.{2} / Dispatch Console", ProductName, version.Major, version.Minor);
		}
		/// <summary>
		/// Database name
		/// </summary>
		public static string DatabaseVersionName {
			// This value equals ServerServiceName, but it is a separate literal, so changing one
			// leaves the other as it is.
			get { return @"RalreNex.Server"; }
		}
		/// <summary>
		/// Default Database name for all product releases
		/// </summary>
		public static string DatabaseDefaultName {
			get { return @"RalreNex"; }
		}
		/// <summary>
		/// Gets Company Name to be used for all releases of the product.
		/// </summary>
		public static string CompanyName {
			get { return @"Prinoren Software"; }
		}
		/// <summary>
		/// Gets Product Name to be used for all releases of the product.
		/// </summary>
		public static string ProductName {
			get { return @"RalreNex Plus"; }
		}

		public static string ProductFolder {
			// This value is kept apart from ProductName, so renaming the product does not change
			// the folder name.
			get { return @"RalreNex Plus"; }
		}

		/// <summary>
		/// Copyright
		/// </summary>
		public static string Copyright {
			get {
				return @"© 2020 Prinoren Software, Ltd. All rights reserved.";
			}
		}
		/// <summary>
		/// Gets the extension for a product map file.
		/// </summary>
		public static string MapFileExtention {
			// The extension has no leading dot, so callers must add it when building a file name.
			get { return "trbomap"; }
		}
		/// <summary>
		/// Has Company Address
		/// </summary>
		public static bool HasAddress {
			get {
				return false;
			}
		}
		/// <summary>
		/// Company Address
		/// </summary>
		public static string Address {
			get {
				// The two lines are joined with Environment.NewLine, which is "\r\n" on Windows.
				return
					@"Generic Dealer Service – service@dealer.example" + Environment.NewLine
					+ @"Generic Dealer Sales – sales@dealer.example"
					;
			}
		}
		/// <summary>
		/// Indicates if there is support for email
		/// </summary>
		public static bool HasEmail {
			get {
				return true;
			}
		}
		/// <summary>
		/// E-Mail support address
		/// </summary>
		public static string Email {
			get { return @"info@vendor.example"; }
		}
		/// <summary>
		/// Indicates if there is support for web page.
		/// </summary>
		public static bool HasWebSite {
			get {
				return true;
			}
		}
		/// <summary>
		/// Web page address
		/// </summary>
		public static string WebSite {
			get { return @"http://www.vendor.example"; }
		}
		/// <summary>
		/// Indicates if there is support for feedback.
		/// </summary>
		public static bool HasFeedback {
			get {
				return true;
			}
		}
		/// <summary>
		/// Feedback
		/// </summary>
		public static string Feedback {
			get { return @"http://www.vendor.example/contacts/"; }
		}
	}
	/// <summary>
	/// Holds the splash and about images.
	/// </summary>
	public class ImageContainer : System.Windows.Forms.UserControl {
	
		/// <summary>
		/// This loads the splash and about images from the resources into the picture boxes. The
		/// Splash and About properties read them from there.
		/// </summary>
		public ImageContainer() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public Image Splash {
			get { return m_picSplash.Image; }
		}
		public Image About {
			get { return m_picAbout.Image; }
		}
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// InitializeComponent never assigns components, so the picture boxes are released by
			// base.Dispose as child controls.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.m_picSplash = new System.Windows.Forms.PictureBox();
			this.m_picAbout = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.m_picSplash)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_picAbout)).BeginInit();
			this.SuspendLayout();
			// 
			// m_picSplash
			// 
			this.m_picSplash.Image = Properties.Resources.Splash;
			this.m_picSplash.Location = new System.Drawing.Point(24, 20);
			this.m_picSplash.Name = "m_picSplash";
			this.m_picSplash.Size = new System.Drawing.Size(439, 315);
			this.m_picSplash.TabIndex = 0;
			this.m_picSplash.TabStop = false;
			// 
			// m_picAbout
			// 
			this.m_picAbout.Image = Properties.Resources.About;
			this.m_picAbout.Location = new System.Drawing.Point(24, 382);
			this.m_picAbout.Name = "m_picAbout";
			this.m_picAbout.Size = new System.Drawing.Size(409, 130);
			this.m_picAbout.TabIndex = 2;
			this.m_picAbout.TabStop = false;
			// 
			// ImageContainer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_picAbout);
			this.Controls.Add(this.m_picSplash);
			this.Name = "ImageContainer";
			this.Size = new System.Drawing.Size(800, 600);
			((System.ComponentModel.ISupportInitialize)(this.m_picSplash)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_picAbout)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		private System.Windows.Forms.PictureBox m_picSplash;
		private System.Windows.Forms.PictureBox m_picAbout;
	}
}
