/*
 * Holds one notification as a bindable object. Identity and provider are fixed at construction.
 * Type, caption, image, description, time and the action list change only through protected
 * setters, and each setter raises PropertyChanged so bound views refresh. Derived classes choose
 * one of three protected constructors. CancelCommand passes the user's cancel gesture to
 * CancelFeedbackAction, and NotificationUpdated is a delegate that NotificationsControl combines
 * its handler into so it can refilter and resort its view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;
using GALVETIX.Common.WPF.Framework.Commands; using GALVETIX.Common.WPF.ViewModel; using GALVETIX.Controls.Notifications;

namespace GALVETIX.Controls.CustomControls.Notifications
{
    public class Notification: INotifyPropertyChanged
    {
        private Action<Notification> m_RemoveNotificationAction;
        
        private ICommand m_CancelCommand;
        private string m_Caption;
        private ImageSource m_Image;
        private string m_Description;
        private IList<ActionInfo> m_Commands;
        private NotificationType m_Type = NotificationType.Info;
        private DateTime m_DateTime = DateTime.Now;

        /// <summary>
        /// This is a settable delegate property, not an event, so subscribers combine into it
        /// through the getter and setter. NotificationsControl adds and removes its handler for
        /// each item this way.
        /// </summary>
        public EventHandler NotificationUpdated { get; set; }

        /// <summary>
        /// Each value goes through a protected setter, so each assignment raises PropertyChanged,
        /// although no handler can be attached yet. Commands defaults to null, which leaves the
        /// Commands property null.
        /// </summary>
        protected Notification(Guid id, INotificationsProvider provider, NotificationType type, string caption, ImageSource image, string description, DateTime dateTime, Action cancelFeedbackAction = null, List<ActionInfo> commands = null)
        {
            Id = id;
            Provider = provider;
            Type = type;
            Caption = caption;
            Image = image;
            Description = description;
            DateTime = dateTime;
            CancelFeedbackAction = cancelFeedbackAction;
            Commands = commands;
        }

        /// <summary>
        /// Type stays at Info, DateTime stays at the moment of construction, and the other fields
        /// stay null for derived classes to fill in later.
        /// </summary>
        protected Notification(Guid id, INotificationsProvider provider)
        {
            Id = id;
            Provider = provider;
        }

        /// <summary>
        /// Works like the two-argument constructor but creates a new Id with Guid.NewGuid.
        /// </summary>
        protected Notification(INotificationsProvider provider)
        {
            Id = Guid.NewGuid();
            Provider = provider;
        }

        public Guid Id { get; }

        public INotificationsProvider Provider { get; }

        public NotificationType Type
        {
            get { return m_Type; }
            protected set
            {
                m_Type = value;
                OnPropertyChanged("Type");
            }
        }

        public string Caption
        {
            get { return m_Caption; }
            protected set
            {
                m_Caption = value;
                OnPropertyChanged("Caption");
            }
        }

        public ImageSource Image
        {
            get { return m_Image; }
            protected set
            {
                m_Image = value;
                OnPropertyChanged("Image");
            }
        }

        public string Description
        {
            get { return m_Description; }
            protected set
            {
                m_Description = value;
                OnPropertyChanged("Description");
            }
        }

        public DateTime DateTime
        {
            get { return m_DateTime; }
            protected set
            {
                m_DateTime = value;
                OnPropertyChanged("DateTime");
            }
        }

        public Action CancelFeedbackAction { get; protected set; }

        public IList<ActionInfo> Commands
        {
            get { return m_Commands; }
            protected set
            {
                m_Commands = value;
                OnPropertyChanged("Commands");
            }
        }
        
        public ICommand CancelCommand
        {
            // Created on first read and reused afterwards, so every binding sees the same command
            // instance.
            get { return m_CancelCommand ?? (m_CancelCommand = new DelegateCommand(onCancel)); }
        }

        public void SetRemoveNotificationAction(Action<Notification> removeNotificationAction)
        {
            m_RemoveNotificationAction = removeNotificationAction;
        }
        
        private void onCancel(object o)
        {
            // Does nothing when no CancelFeedbackAction was supplied.
            CancelFeedbackAction?.Invoke();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
