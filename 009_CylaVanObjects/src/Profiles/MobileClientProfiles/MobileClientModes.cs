/*
 * Feature flags where 0x10 has no member; AllMobileClient (0x0F) combines the first four, and
 * AllBTMessenger (0x42) is Text plus Actions.
 */
using System;

namespace CylaVan.Objects.Profiles.MobileClientProfiles
{
    [Flags]
    public enum MobileClientModes
    {
        Voice = 0x01,
        Text = 0x02,
        Location = 0x04,
        Job = 0x08,
        Sos = 0x20,
        Actions = 0x40,
        AllMobileClient = 0x0F,
        AllSOSClient = 0x20,
        AllBTMessenger = 0x42,
        None = 0
    }
}
