using System.Windows;

namespace GALVETIX.Controls
{
    /// <summary>
    /// Dialog window of the console; its look (title bar with the optional minimize and full-screen
    /// buttons, title alignment) comes from the CustomWindow style of the control resources.
    /// </summary>
    public class CustomWindow : Window
    {
        public static readonly DependencyProperty TitleLeftProperty =
            DependencyProperty.Register("TitleLeft", typeof(bool), typeof(CustomWindow), new PropertyMetadata(false));
        public static readonly DependencyProperty ShowMinimizeButtonProperty =
            DependencyProperty.Register("ShowMinimizeButton", typeof(bool), typeof(CustomWindow), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowFullScreenButtonProperty =
            DependencyProperty.Register("ShowFullScreenButton", typeof(bool), typeof(CustomWindow), new PropertyMetadata(true));

        public CustomWindow() { }

        public CustomWindow(object dialogContent) { Content = dialogContent; }

        /// <summary>Title drawn at the left instead of centred.</summary>
        public bool TitleLeft { get => (bool)GetValue(TitleLeftProperty); set => SetValue(TitleLeftProperty, value); }
        public bool ShowMinimizeButton { get => (bool)GetValue(ShowMinimizeButtonProperty); set => SetValue(ShowMinimizeButtonProperty, value); }
        public bool ShowFullScreenButton { get => (bool)GetValue(ShowFullScreenButtonProperty); set => SetValue(ShowFullScreenButtonProperty, value); }
    }
}
