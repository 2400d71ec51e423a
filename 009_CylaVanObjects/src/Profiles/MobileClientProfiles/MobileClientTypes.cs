/*
 * None is 0x0F, not zero, so the default value is MobileClient.
 */
namespace CylaVan.Objects.Profiles.MobileClientProfiles
{
    public enum MobileClientTypes
    {
        None = 0x0F,
        MobileClient = 0x00,
        SOSClient = 0x01,
        Messenger = 0x02
    }
}
