/*
 * A single member, so ED137 is both the only value and the default.
 */
namespace CylaVan.Objects.Policies.VoiceGateway
{
    public enum VoiceGatewayTypes
    {
        ED137
    }
}
