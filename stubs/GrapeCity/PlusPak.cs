// Stand-in for GrapeCity PlusPak for Windows Forms (GrapeCity.Win.PlusPak): the colour set per button state.
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace GrapeCity.Win.PlusPak
{
    /// <summary>
    /// One colour per control state; setting one raises PropertyChanged.
    /// </summary>
    public class StateColorSet : INotifyPropertyChanged
    {
        Color m_normal, m_hover, m_selected, m_disable;

        public event PropertyChangedEventHandler PropertyChanged;

        public Color Normal { get => m_normal; set => Set(ref m_normal, value); }
        public Color Hover { get => m_hover; set => Set(ref m_hover, value); }
        public Color Selected { get => m_selected; set => Set(ref m_selected, value); }
        public Color Disable { get => m_disable; set => Set(ref m_disable, value); }

        /// <summary>Resets every state to Color.Empty.</summary>
        public void Initialize()
        {
            Normal = Hover = Selected = Disable = Color.Empty;
        }

        void Set(ref Color field, Color value, [CallerMemberName] string name = null)
        {
            if (field == value)
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
