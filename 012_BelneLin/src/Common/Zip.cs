using System.IO;
using System.IO.Compression;

namespace BelneLin.Common
{
    /// <summary>
    /// Zip archives.
    /// </summary>
    public static class Zip
    {
        /// <summary>
        /// Extracts every file of the archive below the folder, keeping the archive's folders and
        /// overwriting files that are there.
        /// </summary>
        public static void UnzipFiles(string zipFile, string folder)
        {
            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                string root = Path.GetFullPath(folder);
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string path = Path.GetFullPath(Path.Combine(root, entry.FullName));
                    if (!path.StartsWith(root)) throw new IOException("Entry outside the target folder: " + entry.FullName);
                    if (entry.FullName.EndsWith("/"))
                    {
                        Directory.CreateDirectory(path);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    entry.ExtractToFile(path, true);
                }
            }
        }
    }
}
