/*
 * Reads a whole stream into a byte array and disposes of the stream. The buffer is sized from
 * Length, so the stream must support Length.
 */
namespace BelneLin.Extensions
{
    using System;
    using System.IO;

    public static class StreamExtensions
    {
        public static byte[] ReadAllBytesAndDispose(this Stream sourceStream)
        {
            using (Stream source = sourceStream)
            {
                byte[] numArray = new byte[source.Length];
                int offset = 0, read;
                while (offset < numArray.Length && (read = source.Read(numArray, offset, numArray.Length - offset)) > 0) offset += read;
                return numArray;
            }
        }
        public static byte[] ReadAllBytesAndDispose(this Func<Stream> sourceStream)
        {
            using (Stream source = sourceStream())
            {
                // A factory that returns null produces null; the using statement accepts a null
                // resource.
                if (source == null) return null;
                byte[] numArray = new byte[source.Length];
                int offset = 0, read;
                while (offset < numArray.Length && (read = source.Read(numArray, offset, numArray.Length - offset)) > 0) offset += read;
                return numArray;
            }
        }
    }
}
