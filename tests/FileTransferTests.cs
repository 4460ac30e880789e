using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using normeto.libs;
using normeto.opti.utilities;
using File = System.IO.File;
using Xunit;

namespace Crystal.Tests
{
    // 001 RennoZa (the callers' NORMETOFile) and fileDownload.
    public class FileTransferTests
    {
        // The update's file transfer: a file cut into numbered pieces (RennoZa.Task.split) and joined back as
        // UpdateSync's updateGarteLixInternal2 joins them: a base file named without a path, its pieces found by
        // FilePiece.getListForPath, then RennoZa.Task.merge into the output folder.
        [Fact]
        public void SplitPiecesAreMergedBackIntoTheFile()
        {
            string root = Path.Combine(Path.GetTempPath(), "tint-fp-" + Guid.NewGuid().ToString("N"));
            string pieces = Path.Combine(root, "pieces"), output = Path.Combine(root, "out");
            Directory.CreateDirectory(pieces);
            Directory.CreateDirectory(output);
            long pieceSize = RennoZa.maxFilePieceSize;
            try
            {
                byte[] content = new byte[2500];
                new Random(7).NextBytes(content);
                string source = Path.Combine(root, "cpmiu.zip");
                File.WriteAllBytes(source, content);

                RennoZa.maxFilePieceSize = 1000;
                NORMETOErrorTracker errors = null;
                bool found;
                RennoZa.File file = new RennoZa.File(source, true, true, true, true, ref errors, out found, false);
                Assert.True(found);
                var split = new RennoZa.Task.TaskData(RennoZa.Task.split, null, false, RennoZa.Task.TaskType.Split,
                    false, pieces, RennoZa.maxFilePieceSize, false, new List<RennoZa.File> { file }, null);
                new RennoZa.Task().runTask(split);
                Assert.Equal(3, Directory.GetFiles(pieces, "cpmiu_fp*.cpmfp").Length);

                RennoZa.File baseFile = new RennoZa.File(null, false, false, false, false, ref errors, out found, false);
                baseFile.name = "cpmiu";
                baseFile.extension = ".zip";
                baseFile.isDirectory = false;
                List<RennoZa.FilePiece> list = RennoZa.FilePiece.getListForPath(pieces, "cpmiu_fp*.cpmfp", "_fp", ".cpmfp", baseFile, ref errors);
                Assert.Equal(3, list.Count);
                var merge = new RennoZa.Task.TaskData(RennoZa.Task.merge, RennoZa.Task.taskCompleted, false, RennoZa.Task.TaskType.Merge,
                    false, output, RennoZa.maxFilePieceSize, true, new List<RennoZa.File> { baseFile }, null);
                new RennoZa.Task().runTask(merge);

                Assert.True(merge.Success);
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(output, "cpmiu.zip")));
            }
            finally
            {
                RennoZa.maxFilePieceSize = pieceSize;
                Directory.Delete(root, true);
            }
        }

        // A reference file fetched as the records page fetches its download (recPage.31: downloadFiles(files, true,
        // false, false, folder, "Downloads")). The download host, fixed in fileDownload, is reached through the
        // machine's web proxy setting, here pointed at a listener on 127.0.0.1 that serves the file.
        [Fact]
        public void ReferenceFileIsDownloadedIntoTheFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "tint-dl-" + Guid.NewGuid().ToString("N"));
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            using (var host = new LocalHttpHost(r => LocalHttpHost.Reply(200, "text/plain", "Dx,H52.13\r\n")))
            {
                try
                {
                    WebRequest.DefaultWebProxy = new WebProxy(host.Url);
                    fileDownload.downloadFiles(new string[] { "sample.cpmscript.txt" }, true, false, false, folder, "Downloads");

                    Assert.Equal("http://downloads.example/Downloads/sample.cpmscript.txt", host.Requests.Single().Target);
                    Assert.Equal("Dx,H52.13\r\n", File.ReadAllText(Path.Combine(folder, "sample.cpmscript.txt")));
                }
                finally
                {
                    WebRequest.DefaultWebProxy = proxy;
                    if (Directory.Exists(folder)) Directory.Delete(folder, true);
                }
            }
        }
    }
}
