/*
 * Flag set where None is 0 and RadioMisconfiguration is the only bit.
 */
using System;

namespace CylaVan.Objects.PublicAnnouncement
{
    [Flags]
    public enum AnnouncementUnitStatus
    {
        None = 0,
        RadioMisconfiguration = 0x01
    }
}
