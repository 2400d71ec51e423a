namespace GALVETIX.Audio.Filters
{
    /// <summary>A filter that changes 16-bit PCM in place.</summary>
    internal interface IAudioFilter
    {
        void Initialize(short level);
        void Reset();
        void Filter(int sampleRate, byte[] data);
    }
}
