/*
 * Resolves four named libraries that the runtime fails to find, preferring a copy that matches the
 * process bitness. After SetEvent registers the handler, each failed load whose name starts with
 * one of the four base names is sent to AssemblyResolve. That method looks beside the executing
 * assembly for the bitness-specific file, name-32.dll or name-64.dll. If that file's checksum
 * differs from name.dll, it copies the file over name.dll, then loads name.dll, falling back to
 * the bitness-specific file. Every other name returns null, leaving the failure to the runtime.
 */
using VelteRix;
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace normeto.opti.utilities
{
    public class AssemblyResolver
    {
        public static readonly string MailBrowserControlFileName = "MailBrowserControl";
        public static readonly string ProtocolExFileName = "ProtocolEx";
        public static readonly string MicrosoftInkFileName = "Microsoft.Ink";
        public static readonly string POSLinkFileName = "POSLink";

        public static void SetEvent()
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        public static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Matching is a case-insensitive prefix test on the requested display name, such as
            // "POSLink, Version=..."; checks run in this order, and the first match wins.
            if (args.Name.StartsWith(MailBrowserControlFileName, StringComparison.InvariantCultureIgnoreCase))
                return AssemblyResolve(MailBrowserControlFileName);
            else if (args.Name.StartsWith(ProtocolExFileName, StringComparison.InvariantCultureIgnoreCase))
                return AssemblyResolve(ProtocolExFileName);
            else if (args.Name.StartsWith(MicrosoftInkFileName, StringComparison.InvariantCultureIgnoreCase))
                return AssemblyResolve(MicrosoftInkFileName);
            else if (args.Name.StartsWith(POSLinkFileName, StringComparison.InvariantCultureIgnoreCase))
                return AssemblyResolve(POSLinkFileName);
            else
                return null;

        }

        /// <summary>
        /// Returns the loaded assembly or null; only errors while building paths or checking files
        /// escape, after being written to standard error.
        /// </summary>
        private static System.Reflection.Assembly AssemblyResolve(string baseLibraryFileName)
        {
            string x64LibraryPath = string.Empty;
            string directoryPath = string.Empty;
            try
            {
                directoryPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                // Despite its name, x64LibraryPath holds the file for the current bitness: in a
                // 64-bit process, IntPtr.Size is 8, so POSLink resolves to POSLink-64.dll, and a
                // 32-bit process gets POSLink-32.dll.
                x64LibraryPath = Path.Combine(directoryPath, baseLibraryFileName + string.Format("-{0}.dll", IntPtr.Size == 4 ? "32" : "64"));
                string mainLibraryPath = Path.Combine(directoryPath, baseLibraryFileName + ".dll");
                if (File.Exists(x64LibraryPath))
                {
                    string checksum_1 = RennoZa.calculateMd5Checksum(x64LibraryPath);
                    string checksum_2 = RennoZa.calculateMd5Checksum(mainLibraryPath);
                    // String.Equals accepts nulls, so two null checksums count as equal and
                    // nothing is copied; a missing name.dll gives a null that differs from a real
                    // checksum, so the copy runs.
                    if (!String.Equals(checksum_1, checksum_2))
                    {
                        NORMETOErrorTracker errorTracker = null;
                        try
                        {
                            // The tracker stays local and any exception is swallowed, so a failed
                            // copy only shows up as a load of whichever file exists below.
                            RennoZa.copyFile(x64LibraryPath, mainLibraryPath, true, 30000, ref errorTracker, null);
                        }
                        catch (Exception) { };
                    }
                }
                Assembly result = null;
                // name.dll is preferred; if loading it fails, the bitness-specific file is tried
                // directly.
                if (File.Exists(mainLibraryPath))
                {
                    try
                    {
                        result = Assembly.LoadFrom(mainLibraryPath);
                        return result;
                    }
                    catch (Exception) { }
                }
                if (File.Exists(x64LibraryPath))
                {
                    try
                    {
						result = Assembly.LoadFrom(x64LibraryPath);
                        return result;
                    }
                    catch (Exception) { }
                }
                return null;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                throw;
            }
        }
    }

}
