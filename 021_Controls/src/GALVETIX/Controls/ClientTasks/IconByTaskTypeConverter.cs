/*
 * Turns a ClientTasksIconEnum value into an icon Geometry taken from the application's resources,
 * for use as a one-way binding converter. It can be written inline in XAML because it is also a
 * markup extension.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace GALVETIX.Controls.ClientTasks
{
    public class IconByTaskTypeConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value that cannot be unboxed as ClientTasksIconEnum throws here.
                ClientTasksIconEnum iconType = (ClientTasksIconEnum)value;
                switch (iconType)
                {


                    case ClientTasksIconEnum.DeviceTask:
                        // For a missing key the resource indexer gives null, and the cast passes
                        // that null through.
                        return (Geometry)Application.Current.Resources["Icon_RouteTask"];

                    case ClientTasksIconEnum.CallDeviceRemoteControl:
                        return (Geometry)Application.Current.Resources["Icon_PresenceInNetwork"];

                    case ClientTasksIconEnum.QueryDeviceLocation:
                        return (Geometry)Application.Current.Resources["Icon_RequestLocation"];

                    case ClientTasksIconEnum.MapTask:
                        return (Geometry)Application.Current.Resources["Icon_Map"];
                }
            }
            // Both null input and enum members not listed above end here, so no icon is shown.
            return null;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning the converter itself lets XAML use it inline without declaring it as a
            // resource.
            return this;
        }
    }
}
