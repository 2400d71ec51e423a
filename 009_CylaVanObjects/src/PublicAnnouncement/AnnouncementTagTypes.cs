/*
 * Tag kinds numbered consecutively from None at 0 to PlayingState at 12.
 */
namespace CylaVan.Objects.PublicAnnouncement
{
    public enum AnnouncementTagTypes
    {
        None = 0,
        VoiceServiceState,
        DataServiceState,
        ActiveChannel,
        MainPowerFault,
        BackupPowerFault,
        CriticalFault,
        AccessFault,
        AmpFault,
        LineFault,
        LampFault,
        DCOutputFault,
        PlayingState
    }
}
