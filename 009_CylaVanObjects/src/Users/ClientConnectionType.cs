/*
 * Byte client connection kinds from one; Normal aliases Dispatcher's value one.
 */
namespace CylaVan.Objects.Users
{
    public enum ClientConnectionType : byte
    {        
        Dispatcher = 1,
        VoiceConsole,
        WebConsole,
        ClientApi,
        Control,
        Normal = Dispatcher,
    }
}
