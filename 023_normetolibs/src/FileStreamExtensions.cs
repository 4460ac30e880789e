using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace normeto.libs
{
    /// <summary>
    /// The file-stream helpers IniSettings reads and rewrites the ini files with.
    /// </summary>
    public static class FileStreamExtensions
    {
        /// <summary>
        /// Opens the file, trying up to maxRetries times with retryDelayMs between tries while it is
        /// missing or locked. Returns null when it could not be opened.
        /// </summary>
        public static FileStream GetFileStreamForPath(this string path, FileMode mode, FileAccess access, FileShare share, int maxRetries, int retryDelayMs)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            for (int i = 0; i < Math.Max(1, maxRetries); i++)
            {
                try
                {
                    return new FileStream(path, mode, access, share);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
                if (i + 1 < maxRetries)
                    Thread.Sleep(retryDelayMs);
            }
            return null;
        }

        /// <summary>
        /// Reads every line of the file from its start, leaving the stream open.
        /// </summary>
        public static string[] ReadAllLinesFromFileStream(this FileStream stream)
        {
            List<string> lines = new List<string>();
            stream.Position = 0;
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    lines.Add(line);
            }
            return lines.ToArray();
        }

        /// <summary>
        /// Replaces the whole content of the file with text, leaving the stream open.
        /// </summary>
        public static void WriteStringToFileStream(this FileStream stream, string text)
        {
            stream.Position = 0;
            stream.SetLength(0);
            using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false), 4096, true))
                writer.Write(text ?? string.Empty);
            stream.Flush();
        }
    }
}
