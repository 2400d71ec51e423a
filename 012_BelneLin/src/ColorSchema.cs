/*
 * Holds the application's fixed palette as static properties: colors, gradient modes, brushes and
 * fonts, with no instance state. The title brush methods build their brushes from the color and
 * gradient-mode properties, so changing one of those colors changes every brush made from it. The
 * four fonts are created on first access and then kept in private static fields for the life of
 * the process. FontBold is derived from FontDefault.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BelneLin
{
	public class ColorSchema
	{
		/// <summary>
		/// Each call builds a new vertical gradient across rect, from TitleInactiveBackColor to
		/// TitleInactiveBackColor2, so the caller owns the brush. LinearGradientBrush rejects a
		/// rectangle with zero width or height.
		/// </summary>
		public static System.Drawing.Brush GetTitleInactiveBackBrush(Rectangle rect)
		{
			return new LinearGradientBrush(rect,
				TitleInactiveBackColor,
				TitleInactiveBackColor2,
				TitleInactiveGradientMode
				);
		}

		/// <summary>
		/// Uses the same two colors as GetTitleInactiveBackBrush, but the gradient runs left to
		/// right.
		/// </summary>
		public static System.Drawing.Brush GetTitleInactiveHorizontalBackBrush(Rectangle rect)
		{
			return new LinearGradientBrush(rect,
				TitleInactiveBackColor,
				TitleInactiveBackColor2,
				TitleInactiveGradientModeHorizontal
				);
		}

		/// <summary>
		/// Returns a shared system brush rather than a new one, so unlike the back-brush methods it
		/// is not the caller's to dispose.
		/// </summary>
		public static System.Drawing.Brush GetTitleInactiveForeBrush()
		{
			return SystemBrushes.ControlText;
		}

		/// <summary>
		/// Returns a new solid brush in TitleActiveBackColor rather than a gradient.
		/// </summary>
		public static System.Drawing.Brush GetTitleActiveBackBrush(Rectangle rect)
		{
			return new SolidBrush(TitleActiveBackColor);
		}
		/// <summary>
		/// Returns a shared system brush, so the caller should not dispose it.
		/// </summary>
		public static System.Drawing.Brush GetTitleActiveForeBrush()
		{
			return SystemBrushes.HighlightText;
		}

		public static Color BoxColor
		{
			get { return Color.FromArgb(173, 219, 255); }
		}

		public static Color LegendaBackColor
		{
			get{ return Color.FromArgb(232,242,251); }
		}

		public static Color SubHeaderForeColor
		{
			get{ return Color.Black;}
		}

		public static Color BaseColorScheme
		{
			get { return Color.FromArgb(137,182,224); }
		}

		public static Color BorderColor
		{
			get { return Color.FromKnownColor(KnownColor.GrayText); }
		}

		public static Color TitleInactiveBackColor
		{
			get { return Color.FromArgb(219,239,254); }
		}

		public static Color TitleInactiveBackColor2
		{
			get {return  Color.FromArgb(162,214,254);} 
		}

		public static LinearGradientMode TitleInactiveGradientMode
		{
			get { return LinearGradientMode.Vertical; }
		}

		public static LinearGradientMode TitleInactiveGradientModeHorizontal
		{
			get { return LinearGradientMode.Horizontal; }
		}

		public static Color TitleInactiveForeColor
		{
			get {return Color.FromKnownColor(KnownColor.ControlText);}
		}

		/// <summary>
		/// Has the same RGB as BaseColorScheme but is a separate property, so changing one does not
		/// change the other.
		/// </summary>
		public static Color TitleActiveBackColor
		{
			get {return Color.FromArgb(137,182,224);} 
		}

		/// <summary>
		/// Equals TitleActiveBackColor, so a gradient between the two would paint one flat color.
		/// </summary>
		public static Color TitleActiveBackColor2
		{
			get {return TitleActiveBackColor;} 
		}

		public static LinearGradientMode TitleActiveGradientMode
		{
			get { return LinearGradientMode.Vertical; }
		}

		public static Color TitleActiveForeColor
		{
			get {return Color.FromKnownColor(KnownColor.HighlightText);}
		}

		/// <summary>
		/// Tracks TitleInactiveBackColor, so changing that color also recolors the active grid row.
		/// </summary>
		public static Color GridActiveRowBackColor
		{ 
			get{ return TitleInactiveBackColor; }
		}

		public static Color GridActiveRowForeColor
		{ 
			get{ return Color.Black; }
		}

		public static Color ChartSerieColor1
		{
			get{return Color.Black;}
		}

		public static Color ChartSerieColor2
		{
			get{return Color.FromArgb(246,0,0);}
		}

		public static Color ChartSerieColor3
		{
			get{return Color.FromArgb(0,160,246);}
		}

		public static Color ChartSerieColor4
		{
			get{return Color.FromArgb(250,253,105);}
		}

		public static Color ChartSerieColor5
		{
			get{return Color.FromArgb(123,224,0);}
		}

		/// <summary>
		/// These caches stay null until the matching font property is first read.
		/// </summary>
		private static Font m_fontDefault;
		private static Font m_fontBold;
		private static Font m_fontLarge;
		private static Font m_fontSmall;

		public static Font FontDefault
		{
			get
			{
				// The font is created on the first read, and every later caller gets that same
				// Font instance.
				if (m_fontDefault == null)
				{
					m_fontDefault = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(204)));
				}
				return m_fontDefault;

			}
		}

		public static Font FontBold
		{
			get
			{
				if (m_fontBold == null)
				{
					// Derived from FontDefault, so reading FontBold first also creates and caches
					// the default font.
					m_fontBold = new Font(FontDefault, FontStyle.Bold);
				}
				return m_fontBold;
			}
		}

		public static Font FontLarge
		{
			get
			{
				if (m_fontLarge == null)
				{
					m_fontLarge = new Font("Tahoma", 11.25F, FontStyle.Bold,
						GraphicsUnit.Point, ((Byte)(204)));
				}
				return m_fontLarge;
			}
		}

		public static Font FontSmall
		{
			get
			{
				if (m_fontSmall == null)
				{
					m_fontSmall = new Font("Tahoma", 6.5F, FontStyle.Regular,
						GraphicsUnit.Point, ((Byte)(204)));
				}
				return m_fontSmall;

			}
		}
	}
}
