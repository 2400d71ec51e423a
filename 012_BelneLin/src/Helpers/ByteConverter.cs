/*
 * Turns byte counts into megabytes by dividing by 1024 twice, and formats them as text, e.g.
 * 1572864 gives "1.5Mb".
 */
namespace BelneLin.Helpers
{
    public static class ByteConverter
    {
        public static double ConvertBytesToMegabytes(long bytes)
        {
            return (bytes/1024f)/1024f;
        }

        public static string ConvertBytesToMegabytesToString(long bytes)
        {
            return ConvertBytesToMegabytes(bytes).ToString("0.0Mb");
        }
    }
}
