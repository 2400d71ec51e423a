using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using GALVETIX.Time;

namespace GALVETIX.Controls.Notifications
{
    public interface INotification
    {
        /// <summary>
        /// Source that raised this notification; used to group and clear its notifications.
        /// </summary>
        INotificationsProvider Provider { get; }

        NotificationType Type { get; }

        /// <summary>
        /// Time the notification was raised, in the application's own time type.
        /// </summary>
        DateTimeEx DateTime { get; }

        string Caption { get; }

        string Description { get; }

        ImageSource ImageNotification { get; }

        /// <summary>
        /// Deletes the notification
        /// </summary>
        Action CancelCommand { get; }

        /// <summary>
        /// Actions that can be applied to the notification
        /// </summary>
        ObservableCollection<INotificationCommand> Commands { get; }
    }
}
