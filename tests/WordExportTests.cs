using System.Diagnostics;
using System.IO;
using normeto.libs;
using normeto.opti.utilities;
using normeto.word;
using Xunit;

namespace Crystal.Tests
{
    // 024/075: a letter mail merge handed to NORMETOWord_x86.exe as ExportToWord.sendToWord_mailMerge2 hands it (the
    // argument file beside the program, /argFileName, the SendToWord_Output line read back). Word is not on this
    // machine, so the helper reports the failed start of Word as a COMException, the sign the caller turns into
    // "Microsoft Office is not installed".
    public class WordExportTests
    {
        [Fact]
        public void MailMergeWithoutWordReportsTheComFailure()
        {
            string dir = Path.GetDirectoryName(typeof(NORMETOAdmin).Assembly.Location);
            string argName = SendToWord_Arg.sendToWordArgBaseFileName + "_" + System.Guid.NewGuid().ToString("N") + SendToWord_Arg.sendToWordArgBaseFileExtension;
            string argPath = Path.Combine(dir, argName);
            VelteRix.BasicUtilities.WriteToBinaryFile(argPath, new SendToWord_Arg(SendToWord_Arg.Program.Word, Path.Combine(Path.GetTempPath(), "recall letter.docx"),
                Path.GetTempPath(), new[] { "First Name", "Last Name" }, new[] { new[] { "Emmy", "Noether" } }));
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = Path.Combine(dir, "NORMETOWord_x86.exe");
                process.StartInfo.Arguments = "/argFileName \"" + argName + "\"";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                string line = process.StandardOutput.ReadLine();
                Assert.True(process.WaitForExit(60000));

                SendToWord_Output output = Utilities.Deserialize<SendToWord_Output>(line, true);
                Assert.False(output.Success);
                Assert.Equal("Error", output.MessageTitle);
                Assert.Equal("System.Runtime.InteropServices.COMException", output.ExceptionType);
            }
            finally { System.IO.File.Delete(argPath); }
        }
    }
}
