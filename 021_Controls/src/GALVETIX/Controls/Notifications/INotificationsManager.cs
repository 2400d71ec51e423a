/*
 * Manages notifications: publishing adds a Notification, and callers can look one up by Guid, list
 * them all, disable one by Guid, or detach an INotificationsProvider.
 */
using System;
using System.Collections.Generic; using GALVETIX.Controls.CustomControls.Notifications;

namespace GALVETIX.Controls.Notifications
{
    public interface INotificationsManager
    {
        void Publish(Notification notification);

        void Disable(Guid notificationId);

        Notification GetNotification(Guid notificationId);

        IList<Notification> GetNotifications();

        void Detach(INotificationsProvider provider);
    }
}
