using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALVETIX.Controls
{
    /// <summary>
    /// One custom-colour slot of the colour picker: the radio button that shows it and the brush it
    /// holds (white until the user stores a colour).
    /// </summary>
    public class CustomColorButton : INotifyPropertyChanged
    {
        private Brush m_customColor = Brushes.White;

        public RadioButton Radio { get; set; }

        public Brush CustomColor
        {
            get => m_customColor;
            set { m_customColor = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CustomColor))); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
