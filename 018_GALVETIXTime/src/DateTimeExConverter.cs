/*
 * Type converter attached to DateTimeEx through its TypeConverter attribute. It maps a DateTime in
 * through DateTimeEx(DateTime), and maps a DateTimeEx out as its LocalDateTime or as a "G" string.
 * Other source and target types are passed to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace GALVETIX.Time
{
    public class DateTimeExConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(DateTime);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is DateTime)
            {
                DateTime d = (DateTime)value;
                return new DateTimeEx(d);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(DateTime);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is DateTimeEx)
            {
                DateTimeEx dtEx = (DateTimeEx)value;

                if (destinationType == typeof(DateTime))
                {
                    return dtEx.LocalDateTime;
                }

                if (destinationType == typeof(String))
                {
                    // MinValue, compared by instant, becomes an empty string; other values format
                    // LocalDateTime with the current culture.
                    return dtEx == DateTimeEx.MinValue ? String.Empty : dtEx.LocalDateTime.ToString("G");
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
