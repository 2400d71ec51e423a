/*
 * Shows a collection of Notification objects through a ListCollectionView that applies a bound
 * filter predicate and comparer. When NotificationsCollection is set, the control unhooks the old
 * collection, hooks the new one and each item's NotificationUpdated, and builds a new view; later
 * filter or sorter changes are pushed into that view. Item updates refresh the view and toggle
 * IsNotificationUpdated so templates can react. ClearAllCommand collects the Ids of the items the
 * view currently shows and passes them to the NotificationsManager instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GALVETIX.Common.WPF.Framework.Commands;

namespace GALVETIX.Controls.CustomControls.Notifications
{
    public class NotificationsControl : Control, INotifyPropertyChanged
    {
        private static readonly DependencyProperty NotificationsCollectionProperty
            = DependencyProperty.Register("NotificationsCollection", typeof(ObservableCollection<Notification>), typeof(NotificationsControl), new PropertyMetadata(null, NotificationsCollectionChanged));

        private static readonly DependencyProperty NotificationFilterProperty
            = DependencyProperty.Register("NotificationFilter", typeof(Predicate<object>), typeof(NotificationsControl), new PropertyMetadata(null, OnNotificationFilterChanged));

        private static readonly DependencyProperty NotificationSorterProperty
            = DependencyProperty.Register("NotificationSorter", typeof(IComparer), typeof(NotificationsControl), new PropertyMetadata(null, OnNotificationSorterChanged));

        /// <summary>
        /// This default caption is shown until a binding or setter supplies another.
        /// </summary>
        private static readonly DependencyProperty ControlCaptionProperty =
            DependencyProperty.Register("ControlCaption", typeof(string), typeof(NotificationsControl), new PropertyMetadata("Notifications"));

        private ICommand m_clearAllCommand;
        private bool m_isGrouped;
        private ListCollectionView m_view;
        private bool m_IsNotificationUpdated;

        public ObservableCollection<Notification> NotificationsCollection
        {
            get { return (ObservableCollection<Notification>) GetValue(NotificationsCollectionProperty); }
            set { SetValue(NotificationsCollectionProperty, value); }
        }

        public Predicate<object> NotificationFilter
        {
            get { return (Predicate<object>) GetValue(NotificationFilterProperty); }
            set { SetValue(NotificationFilterProperty, value); }
        }

        public IComparer NotificationSorter
        {
            get { return (IComparer) GetValue(NotificationSorterProperty); }
            set { SetValue(NotificationSorterProperty, value); }
        }

        public ListCollectionView View
        {
            get { return m_view; }
            private set
            {
                if (m_view == value)
                {
                    return;
                }

                m_view = value;
                OnPropertyChanged("View");
            }
        }

        public bool IsGrouped
        {
            get { return m_isGrouped; }
            private set
            {
                if (m_isGrouped == value)
                    return;

                m_isGrouped = value;
                OnPropertyChanged("IsGrouped");
            }
        }

        public string ControlCaption
        {
            get { return (string)GetValue(ControlCaptionProperty); }
            set { SetValue(ControlCaptionProperty, value); }
        }

        /// <summary>
        /// The value means nothing by itself. It flips on each item update so that every update
        /// produces a PropertyChanged for triggers to react to.
        /// </summary>
        public bool IsNotificationUpdated
        {
            get { return m_IsNotificationUpdated; }
            private set
            {
                if (m_IsNotificationUpdated == value)
                    return;

                m_IsNotificationUpdated = value;
                OnPropertyChanged("IsNotificationUpdated");
            }
        }

        public ICommand ClearAllCommand
        {
            get
            {
                if(m_clearAllCommand == null)
                {
                    m_clearAllCommand = new DelegateCommand(OnClearAll);
                }
                return m_clearAllCommand;
            }
        }

        /// <summary>
        /// The old collection is unhooked before the new one is hooked, so the control never
        /// listens to two collections at once. The filter and sorter already stored in the
        /// dependency properties are copied into the new view, because they may have been set
        /// before any collection existed.
        /// </summary>
        private static void NotificationsCollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is NotificationsControl control))
                return;

            if (e.OldValue is ObservableCollection<Notification> oldCollection)
            {
                control.Unsubscribe(oldCollection);
            }
            
            if (e.NewValue is ObservableCollection<Notification> newCollection)
            {
                control.Subscribe(newCollection);
                control.View = new ListCollectionView(newCollection);
                control.View.IsLiveSorting = true;
                control.View.Filter = control.NotificationFilter;
                control.View.CustomSort = control.NotificationSorter;
            }
            else
            {
                // A null value, or a value that is not a collection of notifications, leaves the
                // control without a view; the filter and sorter stay stored for the next
                // collection.
                control.View = null;
            }
        }

        /// <summary>
        /// Example: starting from false, two updates set IsNotificationUpdated to true and then to
        /// false, raising PropertyChanged each time. Refresh then reruns the filter and sort, so a
        /// changed item may move or drop out of view.
        /// </summary>
        private void notification_Updated(object sender, EventArgs e)
        {
            IsNotificationUpdated = !IsNotificationUpdated;
            View?.Refresh();
        }

        private static void OnNotificationFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is NotificationsControl control))
                return;

            var newFilter = e.NewValue as Predicate<object>;

            // If there is no view yet, the new predicate stays in the dependency property and is
            // applied when a collection arrives.
            if (control.View == null)
                return;

            control.View.Filter = newFilter;
        }

        private static void OnNotificationSorterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is NotificationsControl control))
                return;

            var newSorter = e.NewValue as IComparer;

            // The comparer is deferred the same way as the filter: it waits in the property until
            // a view exists.
            if (control.View == null)
                return;

            control.View.CustomSort = newSorter;
        }

        /// <summary>
        /// Removes the collection handler and each item's handler. The NotificationUpdated delegate
        /// is read, reduced and written back through the Notification property.
        /// </summary>
        private void Unsubscribe(ObservableCollection<Notification> notifications)
        {
            notifications.CollectionChanged -= NotificationsOnCollectionChanged;
            foreach (var notification in notifications)
            {
                notification.NotificationUpdated -= notification_Updated; 
            }
        }

        /// <summary>
        /// Called after the old collection has been unhooked, so an item that belongs to both
        /// collections ends up with exactly one handler.
        /// </summary>
        private void Subscribe(ObservableCollection<Notification> notifications)
        {
            notifications.CollectionChanged += NotificationsOnCollectionChanged;
            foreach (var notification in notifications)
            {
                notification.NotificationUpdated += notification_Updated;
            }
        }

        List<Guid> notificationGuids = new List<Guid>();
        private void NotificationsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add and Remove keep item handlers in step with membership; Replace and Move are not
            // handled here.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (Notification item in e.NewItems)
                    {
                        item.NotificationUpdated += notification_Updated;
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    foreach (Notification item in e.OldItems)
                    {
                        item.NotificationUpdated -= notification_Updated;
                    }
                    break;
                
                // Reset carries no OldItems, so handlers are removed from the items reached
                // through View. View is then set to null, and only a change of
                // NotificationsCollection creates a new one.
                case NotifyCollectionChangedAction.Reset:
                    if (View == null)
                        break;
                    foreach (Notification item in View)
                    {
                        item.NotificationUpdated -= notification_Updated;
                    }

                    View = null;
                    break;
            }
        }

        /// <summary>
        /// The view enumerates only items that pass the current filter, so Ids of hidden
        /// notifications are not collected. The collected Ids are appended to notificationGuids
        /// before the list is handed over.
        /// </summary>
        private void OnClearAll(object o)
        {
            if (View == null) return;
            foreach (var item in View)
            {
                notificationGuids.Add((item as Notification).Id);
            }
            // If GetInstance returns null or another type, the cast gives null and nothing is
            // cleared.
            var manager = NotificationsManager.GetInstance() as NotificationsManager;
            manager?.ClearAllNotifications(notificationGuids);
        }

        #region --INotifyPropertyChanged--

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion --INotifyPropertyChanged--
    }
}
