/*
 * Channel choices 0 to 2, with WiFi as the default.
 */
namespace CylaVan.Objects.Policies.VoiceDownloader
{
    public enum DownloadChannel
    {
        WiFi,
        AllChannels,
        SelectedChannels
    }
}
