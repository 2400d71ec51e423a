/*
 * Stream delivery choices numbered 0 to 3, with Multicast as the default.
 */
namespace CylaVan.Objects.IpCameras
{
    public enum DeliveryMethod
    {
        Multicast,
        Unicast,
        TcpInterleave,
        RtspOverHttp
    }
}
