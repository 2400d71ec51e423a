/*
 * Byte-sized file kinds from 0 to 6; AudioRecord is an alias that equals Audio (1).
 */
namespace CylaVan.Objects.Commands.Custom
{
    public enum DownloadFileTypes : byte
    {
        None = 0,
        Audio,
        File,
        Attachment,
        Thumbnail,
        Video,
        AudioTranscription,
        AudioRecord = Audio,
    }
}
