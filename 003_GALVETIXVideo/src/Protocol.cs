namespace GALVETIX.Video
{
    /// <summary>
    /// Transport of a stream: RTSP interleaved over TCP, or RTP over UDP.
    /// </summary>
    public enum Protocol
    {
        Udp,
        Tcp
    }
}
