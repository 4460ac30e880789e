/*
 * Runs each helper executable from the program folder with a file path, then checks that the
 * program's own lookup returns that path. Run quotes the argument, because the path could contain
 * spaces, and fails the test if the helper takes more than 60 seconds. Each test deletes the ini
 * file it caused, so later runs start clean.
 */
using System.Diagnostics;
using System.IO;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 022/012/023: ScanHelper.exe (run by the scanner software) and ScanHelperRemote.exe (run by the PDF printer) write
    // the file they are handed to scanner.ini / pdf<user>.ini beside the program, where 023's NORMETOAdmin.getLastScanned
    // (File.getScannerFile) and File.getPrintedPdfFile find it.
    public class ScanHelperTests
    {
        private static void Run(string exe, string arg)
        {
            Process process = new Process();
            process.StartInfo.FileName = Path.Combine(NORMETOAdmin.rootDir, exe);
            process.StartInfo.Arguments = "\"" + arg + "\"";
            process.StartInfo.WorkingDirectory = NORMETOAdmin.rootDir;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.Start();
            // Closing stdin and reading stdout to the end before waiting keeps the helper from
            // blocking on input or on a full output pipe.
            process.StandardInput.Close();
            process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000));
        }

        [Fact]
        public void ScannedFileIsTheLastScanned()
        {
            string scanned = Path.Combine(Path.GetTempPath(), "scan-" + System.Guid.NewGuid().ToString("N") + ".pdf");
            // Only a PDF header is written; the file just has to exist.
            System.IO.File.WriteAllText(scanned, "%PDF-1.4");
            try
            {
                Run("ScanHelper.exe", scanned);
                Assert.Equal(scanned, NORMETOAdmin.getLastScanned());
            }
            finally
            {
                System.IO.File.Delete(scanned);
                System.IO.File.Delete(normeto.libs.File.getScannerFile());
            }
        }

        [Fact]
        public void PrintedPdfIsFoundThroughTheUsersIni()
        {
            string printed = Path.Combine(Path.GetTempPath(), "SPRX_" + System.Guid.NewGuid().ToString("N") + ".pdf");
            // The printed file is never created; only its path is handed to the helper.
            Run("ScanHelperRemote.exe", printed);
            string ini = normeto.libs.File.getPrintedPdfFile();
            try
            {
                // The path must be the first line of the user's ini file.
                Assert.Equal(printed, System.IO.File.ReadAllLines(ini)[0]);
            }
            finally { System.IO.File.Delete(ini); }
        }
    }
}
