/*
 * Walks a directory tree depth-first, starting at the given folder and calling itself for each
 * subfolder.
 */
using System;
using ElteVel;
using VelteRix;
using System.IO;
using System.Security.AccessControl;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class LocalFileManager
    {
        public static void checkPath(string path)
        {
        }

        public static void WalkDirectoryTree(System.IO.DirectoryInfo root)
        {
            System.IO.FileInfo[] files = null;
            System.IO.DirectoryInfo[] subDirs = null;

            // First, process all the files directly under this folder
            try
            {
                // A folder that cannot be read or no longer exists is skipped without error, and
                // files stays null.
                files = root.GetFiles("*.*");
            }
            catch (UnauthorizedAccessException)
            {

            }

            catch (System.IO.DirectoryNotFoundException)
            {

            }

            // Subfolders are visited only when the file listing succeeded; GetDirectories is
            // outside the try, so an error there propagates to the caller.
            if (files != null)
            {
                foreach (System.IO.FileInfo fi in files)
                {
                }

                // Now find all the subdirectories under this directory.
                subDirs = root.GetDirectories();

                foreach (System.IO.DirectoryInfo dirInfo in subDirs)
                {
                    // Resursive call for each subdirectory.
                    WalkDirectoryTree(dirInfo);
                }
            }
        }
    }
}
