/*
 * Wraps one NotificationType as a checkable item with a display caption, for lists where the user
 * ticks which types to show. NotificationsFilter reads IsChecked on each wrapper to build its type
 * mask and its filter.
 */
using System.ComponentModel; using GALVETIX.Controls.Notifications;

namespace GALVETIX.Controls.CustomControls.Notifications
{
    public class NotificationTypeWrapper : INotifyPropertyChanged
    {
        private string m_caption;
        private bool m_isChecked;

        public NotificationTypeWrapper(NotificationType notificationType)
        {
            NotificationType = notificationType;
            // Starts checked, so a new wrapper lets its type through the filter. It is set here,
            // before any handler can attach.
            IsChecked = true;
            UpdateCaption();
        }

        public NotificationType NotificationType { get; }

        public string Caption
        {
            get { return m_caption; }
            set
            {
                if (m_caption == value)
                    return;

                m_caption = value;
                OnPropertyChanged("Caption");
            }
        }

        public bool IsChecked
        {
            get { return m_isChecked; }
            set
            {
                if (m_isChecked == value)
                    return;

                m_isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Maps Alarm, Warning and Rtt to fixed labels and any other type to an empty string.
        /// Caption skips equal values, so calling this again raises no change.
        /// </summary>
        public void UpdateCaption()
        {
            switch (NotificationType)
            {
                case NotificationType.Alarm:
                    Caption = "Alarm";
                    break;
                
                case NotificationType.Warning:
                    Caption = "Warning";
                    break;
                
                case NotificationType.Rtt:
                    Caption = "RTT";
                    break;
                
                default:
                    Caption = string.Empty;
                    break;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
