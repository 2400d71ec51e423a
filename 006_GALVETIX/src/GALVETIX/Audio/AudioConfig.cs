namespace GALVETIX.Audio
{
    public static class AudioConfig
    {
        /// <summary>Length of one audio frame, in milliseconds.</summary>
        public static int FrameSizeMs { get; set; } = 20;
    }
}
