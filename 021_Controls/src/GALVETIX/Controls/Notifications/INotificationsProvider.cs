using System;
using System.Windows.Media;

namespace GALVETIX.Controls.Notifications
{
    public interface INotificationsProvider
    {
        /// <summary>
        /// Notifications provider identifier
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Notifications provider name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Notifications provider image
        /// </summary>
        ImageSource Image { get; }

        /// <summary>
        /// Filter object is passed through as is; its shape is defined by each provider.
        /// </summary>
        void ClearAllProviderNotifications(object notificationsFilter);
    }
}
