/*
 * 16-bit capability codes starting at 1, so 0 has no name; the values run in declaration order up
 * to PrivateVideoCalls at 8.
 */
namespace CylaVan.Objects.Devices
{
    public enum DeviceCapability : ushort
    {
        RemoteMonitorAudio = 1, 
        RemoteMonitorVideo,
        RemoteMonitorAudioRec,
        RemoteMonitorPhotoFront,
        RemoteMonitorPhotoBack,
        RemoteMonitorVideoFront,
        RemoteMonitorVideoBack,
        PrivateVideoCalls
    }
}
