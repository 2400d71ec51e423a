/*
 * Connection kinds 0 to 2, with None as the default.
 */
namespace CylaVan.Objects.PublicAnnouncement
{
    public enum AnnouncementRadioConnectionTypes
    {
        None = 0,
        OptionBoard,
        IpAccessory
    }
}
