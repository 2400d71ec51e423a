using System;

namespace CylaVan.Objects.Sip
{
	/// <summary>
	/// Enum indicated icon onto the desktop
	/// </summary>
	public enum SipMarkers
	{
		/// <summary>
		/// Zero means no marker; the colours follow from 1 upward.
		/// </summary>
		None = 0,
		
		Red,

		Yellow,

		Green,

		Violet,

		Blue
	}
}
