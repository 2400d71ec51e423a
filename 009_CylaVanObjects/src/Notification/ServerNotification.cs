/*
 * Two kinds: Parameterized (0) and RedundancyExpires (1).
 */
namespace CylaVan.Objects.Notification
{
    public enum ServerNotification
    {
        Parameterized,
        RedundancyExpires
    }
}
