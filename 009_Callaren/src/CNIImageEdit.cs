/*
 * Lets an image held in a normeto.libs.File be edited by a separate CNIImageEditor.exe located
 * beside the running assembly. LauchEditor writes the image bytes to a GUID-named .bmp in the temp
 * folder, or passes "CreateNew" when there are no bytes, then starts the editor with that path. It
 * collects each line the editor prints on standard output or error through proc_DataReceived. A
 * line that names a readable file replaces the File's data with that file's bytes and queues the
 * file for deletion. Once the editor exits, the queued files are deleted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using normeto.libs;

namespace Callaren
{
    public class CNIImageEdit
    {
        private normeto.libs.File currentFile;
        private string tempfilename;
        /// <summary>
        /// Filled by the output handler and emptied into deleteFile once the editor has exited. The
        /// temp name is added once per received line, so it can appear many times; FileInfo.Delete
        /// does nothing for a missing file, so repeated deletes are harmless.
        /// </summary>
        private List<string> deletefiles = new List<string>();

        public CNIImageEdit(normeto.libs.File f)
        {
            this.currentFile = f;
            // With no bytes to write, the editor receives the literal "CreateNew" in place of a
            // path.
            if (f != null && f.data != null)
                this.tempfilename = writeFileToDisk(this.currentFile);
            else
                this.tempfilename = "CreateNew";
        }

        // Opens the image in the external editor and waits until the editor is closed
        public static bool LauchEditor(normeto.libs.File f)
        {
            // Returns false without starting anything when the 3.5 check fails. A true result only
            // means the editor ran and exited, not that the image changed.
            if (IsDotNet35Installed())
            {
                CNIImageEdit editor = new CNIImageEdit(f);
                Process proc = new Process();
                proc.StartInfo.FileName = getEditorFullpath();
                // Builds GarteLix followed by the quoted temp path; the quotes keep a path
                // containing spaces as a single argument.
                proc.StartInfo.Arguments = new StringBuilder("GarteLix").Append(" ").Append("\"").Append(editor.tempfilename).Append("\"").ToString();
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;
                proc.EnableRaisingEvents = true;
                proc.StartInfo.CreateNoWindow = true;
                proc.ErrorDataReceived += new DataReceivedEventHandler(editor.proc_DataReceived);
                proc.OutputDataReceived += new DataReceivedEventHandler(editor.proc_DataReceived);
                proc.Start();
                proc.BeginErrorReadLine();
                proc.BeginOutputReadLine();
                // WaitForExit with no timeout also waits for the asynchronous output and error
                // reads to finish, so deletefiles is complete before the loop below runs.
                proc.WaitForExit();
                foreach (string filename in editor.deletefiles)
                    deleteFile(filename);
                return true;
            }
            else
                return false;
        }

        // The editor writes the path of the edited image, read it back into the current file
        private void proc_DataReceived(object sender, DataReceivedEventArgs e)
        {
            // Null arrives when a stream closes. Null and empty lines skip the read, but they
            // still queue the temp file below.
            if (e.Data != null && !String.Empty.Equals(e.Data))
            {
                try
                {
                    using (FileStream fs = System.IO.File.OpenRead(e.Data))
                    {
                        byte[] buffer = new byte[fs.Length];
                        long remaining = fs.Length;
                        // Copies the file in 1000-byte pieces at offset chunk*1000. For a
                        // 2500-byte file it reads 1000 bytes at 0, 1000 at 1000, then 500 at 2000.
                        for (int chunk = 0; remaining > 0; chunk++)
                        {
                            int count = 1000;
                            if (remaining < count)
                                count = (int)remaining;
                            fs.Read(buffer, chunk * 1000, count);
                            remaining -= count;
                        }
                        this.currentFile.data = buffer;
                    }
                    // Only reached after a successful read, so a line that is not an openable path
                    // leaves the data unchanged and queues nothing. Only the three listed
                    // exception types are caught here.
                    this.deletefiles.Add(e.Data);
                }
                catch (ArgumentException)
                {
                }
                catch (FileNotFoundException)
                {
                }
                catch (PathTooLongException)
                {
                }
            }
            this.deletefiles.Add(this.tempfilename);
        }

        private static void deleteFile(string filename)
        {
            if (filename == null || String.Empty.Equals(filename))
                return;
            FileInfo file = new FileInfo(filename);
            try
            {
                file.Delete();
            }
            catch (IOException)
            {
            }
        }

        private static string getEditorFullpath()
        {
            string location = Assembly.GetExecutingAssembly().Location;
            string dir = Path.GetDirectoryName(location);
            return dir + "\\CNIImageEditor.exe";
        }

        public static bool IsDotNet35Installed()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\NET Framework Setup\\NDP\\v3.5"))
            {
                if (key == null)
                    return false;
                // A missing Install value defaults to 0, so only a stored value of 1 counts as
                // installed.
                return (int)key.GetValue("Install", 0) == 1;
            }
        }

        public static string writeFileToDisk(normeto.libs.File f)
        {
            string dir = NORMETOAdmin.rootDir + "\\temp\\";
            // CreateDirectory does nothing when the folder already exists, so reaching it on every
            // call is harmless.
            if (!System.IO.File.Exists(dir))
                Directory.CreateDirectory(dir);
            Guid guid = Guid.NewGuid();
            string filename = dir + guid.ToString() + ".bmp";
            try
            {
                System.IO.File.WriteAllBytes(filename, f.data);
            }
            catch (ArgumentNullException)
            {
                // When f.data is null, WriteAllBytes throws ArgumentNullException and an empty
                // file is created at the same path instead, so a file exists at the returned name
                // in both cases.
                FileStream fs = System.IO.File.OpenWrite(filename);
                fs.Close();
            }
            return filename;
        }
    }
}
