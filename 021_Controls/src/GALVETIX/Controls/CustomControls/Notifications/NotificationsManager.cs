using System;
using System.Collections.Generic;
using System.Linq;
using GALVETIX.Controls.Notifications;

namespace GALVETIX.Controls.CustomControls.Notifications
{
    /// <summary>
    /// The application's one notifications manager: holds the published notifications by id.
    /// </summary>
    public class NotificationsManager : INotificationsManager
    {
        private static readonly NotificationsManager s_instance = new NotificationsManager();
        private readonly object m_lock = new object();
        private readonly Dictionary<Guid, Notification> m_notifications = new Dictionary<Guid, Notification>();

        public static INotificationsManager GetInstance() => s_instance;

        public void Publish(Notification notification)
        {
            notification.SetRemoveNotificationAction(n => Disable(n.Id));
            lock (m_lock) m_notifications[notification.Id] = notification;
        }

        public void Disable(Guid notificationId)
        {
            lock (m_lock) m_notifications.Remove(notificationId);
        }

        public Notification GetNotification(Guid notificationId)
        {
            lock (m_lock) return m_notifications.TryGetValue(notificationId, out var n) ? n : null;
        }

        public IList<Notification> GetNotifications()
        {
            lock (m_lock) return m_notifications.Values.ToList();
        }

        public void Detach(INotificationsProvider provider)
        {
            lock (m_lock)
                foreach (var id in m_notifications.Values.Where(n => n.Provider == provider).Select(n => n.Id).ToList())
                    m_notifications.Remove(id);
        }

        /// <summary>
        /// Takes the given notifications off the list and asks each of their providers to clear its
        /// own, passing the ids that belong to it.
        /// </summary>
        public void ClearAllNotifications(IList<Guid> notificationIds)
        {
            List<Notification> cleared;
            lock (m_lock)
            {
                cleared = notificationIds.Where(m_notifications.ContainsKey).Select(id => m_notifications[id]).ToList();
                foreach (var n in cleared) m_notifications.Remove(n.Id);
            }
            foreach (var group in cleared.Where(n => n.Provider != null).GroupBy(n => n.Provider))
                group.Key.ClearAllProviderNotifications(group.Select(n => n.Id).ToList());
        }
    }
}
