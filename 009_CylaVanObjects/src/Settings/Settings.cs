/*
 * Sets which culture localized resource strings are looked up for.
 */
using CylaVan.Objects.Properties;

namespace CylaVan.Objects.Settings
{
	public static class Settings
	{
		public static void SetCulture(System.Globalization.CultureInfo culture)
		{
			Resources.Culture = culture;
		}
	}
}
