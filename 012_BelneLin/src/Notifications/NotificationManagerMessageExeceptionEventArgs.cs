using System;

namespace BelneLin.Notifications
{
  /// <summary>
  /// EventArgs used when sending a notification message throws an exception
  /// </summary>
  public class NotificationManagerMessageExeceptionEventArgs : EventArgs
  {
    /// <summary>
    /// Gets Notification message that got an exception
    /// </summary>
    public NotificationMessage Message
    {
      get;
      // The private setters make these arguments read-only for event handlers once constructed.
      private set;
    }
    /// <summary>
    /// Gets Exception that was thrown by the notification message send function
    /// </summary>
    public Exception SendExeception
    {
      get;
      private set;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NotificationManagerMessageExeceptionEventArgs"/> class
    /// </summary>
    /// <param name="msg">The notification message that got an exception</param>
    /// <param name="sendEx">The exception that was thrown by the notification message send function</param>
    public NotificationManagerMessageExeceptionEventArgs(NotificationMessage msg, Exception sendEx)
    {
      // The message that failed to send, so that handlers can tell which notification caused the
      // error.
      Message = msg;
      SendExeception = sendEx;
    }
  }
}
