using System.Diagnostics;
using System.IO;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 042: BrivaDor.exe, started from its folder, loads brivador.dll from there and checks the caller's passcode before
    // any command. brivador.dll opens the database with credentials it keeps encrypted in its resources, which the
    // repository lacks, so the check fails and no appointment types are given out.
    public class BrivaDorTests
    {
        [Fact]
        public void CommandsWaitForAPasscodeTheDatabaseAccepts()
        {
            Process process = new Process();
            process.StartInfo.FileName = Path.Combine(NORMETOAdmin.rootDir, "BrivaDor.exe");
            process.StartInfo.Arguments = "-v -passcode 1234567 -getappttypes";
            process.StartInfo.WorkingDirectory = NORMETOAdmin.rootDir;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.Start();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000));

            Assert.Contains("BrivaDor.RALNEDORInterface Initialized", output);
            Assert.Contains("Passcode Invalid Error", output);
            Assert.DoesNotContain("\"None\"", output);
        }
    }
}
