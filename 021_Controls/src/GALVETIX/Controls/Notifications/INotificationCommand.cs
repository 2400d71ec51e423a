/*
 * An action offered on a notification, with an icon and caption to display and the ICommand that
 * runs when it is chosen.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace GALVETIX.Controls.Notifications
{
    public interface INotificationCommand
    {
        ImageSource Icon { get; }

        string Caption { get; }

        ICommand Execute { get; }
    }
}
