using System;

namespace GALVETIX.Common.WPF.Framework.NotifyIcon.Interop
{
    /// <summary>
    /// Flags for <see cref="NotifyIconData"/>.
    /// </summary>
    [Flags]
    public enum IconDataMembers
    {
        /// <summary>
        /// The member callbackMessage is valid.
        /// </summary>
        Message = 0x1,
        /// <summary>
        /// The member icon is valid.
        /// </summary>
        Icon = 0x2,
        /// <summary>
        /// The member tip is valid.
        /// </summary>
        Tip = 0x4,

        /// <summary>
        /// The member state is valid.
        /// </summary>
        State = 0x8,
        /// <summary>
        /// The member balloonText, balloonTitle, timeout, and balloonIcon are valid.
        /// </summary>
        Info = 0x10,

        /// <summary>
        /// Version 6.0. The NotifyIcon function does not time out.
        /// </summary>
        /// <remarks>IE 5.0</remarks>
        Realtime = 0x40,
        /// <summary>
        /// Use legacy tooltips.
        /// </summary>
        /// <remarks>IE 5.0</remarks>
        UseLegacyToolTips = 0x80
    }
}
