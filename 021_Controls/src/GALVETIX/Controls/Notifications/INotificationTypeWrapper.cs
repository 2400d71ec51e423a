/*
 * Pairs a notification type with a settable caption and an UpdateCaption hook.
 */
namespace GALVETIX.Controls.Notifications
{
    public interface INotificationTypeWrapper
    {
        NotificationType NotificationType { get; }

        string Caption { get; set; }

        void UpdateCaption();
    }
}
