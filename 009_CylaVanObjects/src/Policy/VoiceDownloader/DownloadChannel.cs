/*
 * Voice download channel choices: WiFi 0, AllChannels 1, SelectedChannels 2.
 */
namespace CylaVan.Objects.Policy.VoiceDownloader
{
    public enum DownloadChannel
    {
        WiFi,
        AllChannels,
        SelectedChannels,
    }
}
