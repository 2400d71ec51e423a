using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALVETIX.Controls
{
    /// <summary>
    /// Gradient-stop marker on the colour picker's strip; its template (ColorPicker/ThumbPart.xaml)
    /// paints it in ThumbColor.
    /// </summary>
    public class ThumbPart : Control
    {
        public static readonly DependencyProperty ThumbColorProperty =
            DependencyProperty.Register("ThumbColor", typeof(Color), typeof(ThumbPart), new PropertyMetadata(Colors.White));

        public Color ThumbColor { get => (Color)GetValue(ThumbColorProperty); set => SetValue(ThumbColorProperty, value); }
    }
}
