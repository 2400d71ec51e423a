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

        /// <summary>The packet's bytes in an array of their own.</summary>
        public byte[] ToArray()
        {
            byte[] result = new byte[Length];
            System.Buffer.BlockCopy(Buffer, 0, result, 0, Length);
            return result;
        }
    }

    /// <summary>
    /// An audio packet received from a repeater.
    /// </summary>
    public interface IAudioPacket
    {
    }
}
