/*
 * Request-to-talk kinds, with Unknown as the zero default value.
 */
namespace CylaVan.Objects.RequestToTalk
{
    public enum RequestToTalkTypes
    {
        Unknown,
        CallAlert,
        CallRequest,
        MissedCall
    }
}
