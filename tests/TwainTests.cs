using System.Diagnostics;
using System.IO;
using normeto.libs;
using normeto.libs.Twain;
using Xunit;

namespace Crystal.Tests
{
    // 048/023: RALNEDORTwain.exe selects the scanner and scans a page, started with the arguments and read back
    // the way 023's TwainHandler starts it and reads its TwainOutput line (the TWAIN source is a stand-in that
    // yields a blank page). TwainHandler itself names the exe without a folder, which Mono looks up only on PATH.
    public class TwainTests
    {
        private static TwainOutput Run(string args)
        {
            Process process = new Process();
            process.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(typeof(NORMETOAdmin).Assembly.Location), "RALNEDORTwain.exe");
            process.StartInfo.Arguments = args;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.Start();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000));
            int idx = output.IndexOf("<TwainOutput>");
            Assert.True(idx >= 0, output);
            return NORMETOAdmin.Deserialize<TwainOutput>(output.Substring(idx, output.IndexOf("</TwainOutput>") - idx + 14), true);
        }

        [Fact]
        public void SelectedScannerScansAPngPage()
        {
            TwainOutput selected = Run("/select");
            Assert.Equal(TwainOutput.Purpose.SelectComplete, selected.PurposeProp);
            Assert.True(selected.Success);

            string file = Path.Combine(Path.GetTempPath(), "scan1-" + System.Guid.NewGuid().ToString("N") + ".png");
            TwainOutput scanned = Run("/scan /imageType PNG /filePath \"" + file + "\" /showDialog 0");
            Assert.Equal(TwainOutput.Purpose.ScanComplete, scanned.PurposeProp);
            Assert.True(scanned.Success);
            byte[] head = new byte[8];
            using (var fs = System.IO.File.OpenRead(file))
                fs.Read(head, 0, 8);
            System.IO.File.Delete(file);
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, head);
        }
    }
}
