/*
 * Multi-value converter, usable directly as a markup extension, that passes the first bound value
 * through. It returns Binding.DoNothing, leaving the target as it is, when fewer than two values
 * arrive or the second is null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid
{
    public class TriggerConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length < 2)
            {
                return Binding.DoNothing;
            }
            if (values[1] == null)
            {
                return Binding.DoNothing;
            }
            return values[0];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning itself lets XAML use the converter inline without declaring a resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
