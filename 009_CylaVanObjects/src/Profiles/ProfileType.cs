/*
 * Byte profile kinds numbered 1 to 14; SOSClient, Messenger and Radio at the end alias
 * MobileClientSos, BTMessenger and RadioStatus.
 */
using CylaVan.Objects.Policies.Geofencing;
using BelneLin.Network;

namespace CylaVan.Objects.Profiles
{
    public enum ProfileType : byte
    {
        Email = 1,
        SerialPort,
        Sms,
        Gps,
        Tlm,
        SwiftEvents,
        Sip,
        RadioStatus,
        MobileClient,
        TextMessage,
        MobileClientSos,
        BTMessenger,
        RequestToTalk,
        Teltonika,
        SOSClient = MobileClientSos,
        Messenger = BTMessenger,
        Radio = RadioStatus,
    }
}
