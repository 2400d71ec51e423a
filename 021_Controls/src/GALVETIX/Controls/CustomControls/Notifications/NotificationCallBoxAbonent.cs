/*
 * Describes one party of a call box notification as a bindable item. Type, display caption and
 * numeric id are given at construction, and a system Guid, which starts as Guid.Empty, can be
 * assigned later.
 */
using System;
using System.ComponentModel; using GALVETIX.Controls.Notifications;

namespace GALVETIX.Controls.CustomControls.Notifications
{
    public class NotificationCallBoxAbonent: INotifyPropertyChanged
    {
        private string m_caption;
        
        public NotificationCallBoxAbonent(NotificationCallBoxAbonentType type, string caption, int id)
        {
            Type = type;
            Caption = caption;
            Id = id;
            SystemGuid = Guid.Empty;
        }
         public NotificationCallBoxAbonentType Type { get; }

        public string Caption
        {
            get { return m_caption; }
            set
            {
                // PropertyChanged is raised only when the text actually changes; assigning the
                // same text is ignored.
                if (m_caption == value)
                    return;

                m_caption = value;
                OnPropertyChanged("Caption");
            }
        }

        public int Id { get; }

        public Guid SystemGuid { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
