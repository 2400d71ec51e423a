namespace BelneLin.Network.Audio
{
    /// <summary>
    /// A rendered packet: the first Length bytes of Buffer. The buffer may be longer and may be
    /// reused by the packet that rendered it.
    /// </summary>
    public struct RTPBuffer
    {
        public RTPBuffer(byte[] buffer, int length)
        {
            Buffer = buffer;
            Length = length;
        }

        public byte[] Buffer { get; }
        public int Length { get; }
    }

    /// <summary>
    /// An audio packet received from a repeater.
    /// </summary>
    public interface IAudioPacket
    {
    }
}
