// Stand-in for BK.Util.FastCompress: compresses one file into another and back (GZip format).
using System.IO;
using System.IO.Compression;

namespace BK.Util
{
    public static class FastCompress
    {
        /// <summary>
        /// Compresses sourcePath into destPath; returns 0 on success. An existing destPath is
        /// replaced only when overwrite is set.
        /// </summary>
        public static int CompressFast(string destPath, string sourcePath, bool overwrite)
        {
            using (FileStream source = File.OpenRead(sourcePath))
            using (FileStream dest = new FileStream(destPath, overwrite ? FileMode.Create : FileMode.CreateNew))
            using (GZipStream zip = new GZipStream(dest, CompressionMode.Compress))
                source.CopyTo(zip);
            return 0;
        }

        /// <summary>
        /// Decompresses sourcePath (made by CompressFast) into destPath; returns 0 on success.
        /// </summary>
        public static int UncompressFast(string destPath, string sourcePath, bool overwrite)
        {
            using (FileStream source = File.OpenRead(sourcePath))
            using (GZipStream zip = new GZipStream(source, CompressionMode.Decompress))
            using (FileStream dest = new FileStream(destPath, overwrite ? FileMode.Create : FileMode.CreateNew))
                zip.CopyTo(dest);
            return 0;
        }
    }
}
