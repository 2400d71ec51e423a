/*
 * GSM gateway kinds numbered from 1, so the default value 0 matches no member.
 */
namespace BelneLin.Policies.Notification
{
    /// <summary>Типы шлюзов для Delphi</summary>
    public enum GSMGatewayType
    {
        NokiaCellPhone = 1,
        VianettServiceProvider,
        SmsBroadcast,
        Clickatell,
        Comport_GSM_Modem,
        Gemalto_EHS6T_GSM_Modem_LAN
    }
}
