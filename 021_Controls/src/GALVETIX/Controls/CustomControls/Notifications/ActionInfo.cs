/*
 * Describes one action with a command, caption, numeric id, icon, optional target object and a
 * collection of child actions. Cmd and Icon are fixed at construction, while the other values can
 * be changed later. Change notifications are raised only for IsEnabled and ShowOnlyIcon, and only
 * when the new value differs from the old one.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace GALVETIX.Controls.CustomControls.Notifications
{
    #region Public Types

    public class ActionInfo : INotifyPropertyChanged
    {
        private readonly ICommand m_cmd;
        private readonly Geometry m_icon;
        private bool m_showOnlyIcon;
        private string m_caption = string.Empty;
        private object m_target;
        private bool m_isEnabled = true;

        /// <summary>
        /// Starts empty, and the collection instance itself cannot be replaced. Adding or removing
        /// child actions raises collection-change events for observers.
        /// </summary>
        public ObservableCollection<ActionInfo> Children { get; } = new ObservableCollection<ActionInfo>();

        /// <summary>
        /// Target defaults to null. A null caption is stored as given, replacing the empty-string
        /// default.
        /// </summary>
        public ActionInfo(ICommand cmd, string caption, int id, Geometry icon, object target = null)
        {
            Id = id;
            m_cmd = cmd;
            m_caption = caption;
            m_icon = icon;
            m_target = target;
        }

        public int Id { get; set; }

        public string Caption
        {
            get { return m_caption; }
            // No PropertyChanged is raised here, so bindings keep showing the old caption until
            // they read the value again.
            set { m_caption = value;}
        }

        public ICommand Cmd
        {
            get { return m_cmd; }
        }

        public Geometry Icon
        {
            get { return m_icon; }
        }

        public object Target
        {
            get { return m_target; }
            set { m_target = value; }
        }

        public bool IsEnabled
        {
            get { return m_isEnabled; }
            set
            {
                // Assigning the current value raises no event.
                if (value != m_isEnabled)
                {
                    m_isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        public DependencyObject AssociatedUIObject { get; set; }

        public bool ShowOnlyIcon
        {
            get { return m_showOnlyIcon; }
            set
            {
                if (value != m_showOnlyIcon)
                {
                    m_showOnlyIcon = value;
                    OnPropertyChanged("ShowOnlyIcon");
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The ?. skips the call when there are no subscribers. With CallerMemberName, calling
            // this without an argument from a property passes that property's name.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
