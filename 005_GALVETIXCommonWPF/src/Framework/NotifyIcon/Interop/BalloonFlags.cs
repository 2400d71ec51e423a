using System;

namespace GALVETIX.Common.WPF.Framework.NotifyIcon.Interop
{
    /// <summary>
    /// Flags that can be used in the <see cref="NotifyIconData"/>' Info member.
    /// </summary>
    public enum BalloonFlags
    {
        /// <summary>
        /// No icon.
        /// </summary>
        None = 0x0,
        /// <summary>
        /// An information icon.
        /// </summary>
        Info = 0x1,
        /// <summary>
        /// A warning icon.
        /// </summary>
        Warning = 0x2,
        /// <summary>
        /// An error icon.
        /// </summary>
        Error = 0x3,
        /// <summary>
        /// Windows XP. Use a custom icon as the title icon.
        /// </summary>
        User = 0x4,

        /// <summary>
        /// Do not play the associated sound. Applies only to balloon ToolTips.
        /// </summary>
        NoSound = 0x10,
        /// <summary>
        /// Windows Vista and later. Use the large version of the default icon
        /// as the title icon.
        /// </summary>
        LargeIcon = 0x20,
        /// <summary>
        /// Windows XP SP2 and later. Do not display the balloon notification
        /// if the current user is in "quiet time," which is the first hour
        /// after a user logs into his or her account for the first time.
        /// During quiet time, most programs should not present messages to
        /// the user. However, critical notifications, such as battery monitoring,
        /// can be presented during this time.
        /// </summary>
        RespectQuietTime = 0x80
    }
}
