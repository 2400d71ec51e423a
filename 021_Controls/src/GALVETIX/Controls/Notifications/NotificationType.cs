/*
 * Each flag value is a single bit, bits 24 through 27, so types combine with |; All is their union
 * and Empty is none.
 */
using System;

namespace GALVETIX.Controls.Notifications
{
    [Flags]
    public enum NotificationType : long
    {
        Alarm = 16777216,
        Warning = 33554432,
        Rtt = 67108864,
        Info = 134217728,
        Empty = 0,
        All = Info | Rtt | Warning | Alarm
    }
}
