/*
 * Formats a stored metric speed in the current display unit with the unit name, or the not-defined
 * text when it is zero.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using CylaVan.Objects.Properties;
using BelneLin.Logic.Utils;


namespace CylaVan.Objects.Converters
{
    public class SpeedConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Convert.ToInt32 rounds fractions to the nearest integer, ties to even, so 0.4
            // becomes 0 and shows as not defined; null also gives 0.
            int speed = Convert.ToInt32(value);

            if (speed == 0)
            {
                // На 0 нет смысла вообще ничего писать.
                return Resources.Text_NotDefined;
            }

            return getFullSpeedDescription(speed);
        }

        private string getFullSpeedDescription(double value)
        {
            return string.Format("{0} {1}", UnitConverter.Speed_MetricToCurrent(value), UnitConverter.Speed_UnitName);
        }
    }
}
