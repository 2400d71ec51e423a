/*
 * Key kinds numbered consecutively from ALARM_AID at 1 to Text at 18; 0 has no name.
 */
namespace CylaVan.Objects.Profiles.MobileClientProfiles
{
    public enum MobileKeyTypes
    {
        ALARM_AID = 1,
        ALARM_EMG,
        ALARM_FIRE,
        ALARM_POLICE,
        INFO,
        LONEWORKER,
        CALL,
        RTT,
        PHONE,
        BUTTON,
        STATUS,
        STATUSR,
        STATE,
        Icsc,
        Sds,
        Ssms,
        Pswd,
        Text,
    }
}
