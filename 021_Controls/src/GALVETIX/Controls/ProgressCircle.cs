using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

// ReSharper disable once CheckNamespace
namespace GALVETIX.Controls
{


    /// <summary>
    /// A control to show a running progress using animated circles.
    /// </summary>
    public class ProgressCircle : Control
    {
        /// <summary>
        /// Identifies the <see cref="CirclesColor"/> dependency property.
        /// </summary>
        public static DependencyProperty CirclesColorProperty;

        /// <summary>
        /// Registration runs once per type before any instance exists, so CirclesColorProperty is
        /// set before the first GetValue or SetValue call.
        /// </summary>
        static ProgressCircle()
        {
            // Black is the shared default for every instance until a style or local value sets
            // CirclesColor.
            CirclesColorProperty = DependencyProperty.Register(
                "CirclesColor",
                typeof(Brush),
                typeof(ProgressCircle),
                new PropertyMetadata(Brushes.Black));
        }

        /// <summary>
        /// Gets or sets the color of the progress balls animation.
        /// </summary>
        public Brush CirclesColor
        {
            get => (Brush)GetValue(CirclesColorProperty);
            set => SetValue(CirclesColorProperty, value);
        }
    }
}
