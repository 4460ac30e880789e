using System;
using System.IO;
using System.Text;
using File = System.IO.File;
using Xunit;

namespace Crystal.Tests
{
    // 026: a frames catalogue zip unpacked as the importZenvedexUPCCD form unpacks it before the import. (The form
    // itself stops at its encrypted database log-in, a hidden value that is not in the repository.)
    public class FrameImportTests
    {
        [Fact]
        public void CatalogueZipIsUnpackedWithoutItsIniFiles()
        {
            // The zip branch (linkLabel2 -> doWork2): the catalogue's folders kept, .ini entries left out.
            string root = Path.Combine(Path.GetTempPath(), "tint-zip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string zip = Path.Combine(root, "upc.zip");
            try
            {
                using (var zs = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(zip)))
                {
                    foreach (string name in new[] { "ZenvedexUPC/0001.UPC", "ZenvedexUPC/disk.ini" })
                    {
                        zs.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry(name));
                        byte[] data = Encoding.ASCII.GetBytes(name);
                        zs.Write(data, 0, data.Length);
                    }
                }
                var files = ImportZenvedexUPCCD.importZenvedexUPCCD.unZipFiles(zip, Path.Combine(root, "upcdata"), null, false, true, null);

                Assert.Single(files);
                Assert.Equal("ZenvedexUPC/0001.UPC", File.ReadAllText(Path.Combine(root, "upcdata", "ZenvedexUPC", "0001.UPC")));
                Assert.False(File.Exists(Path.Combine(root, "upcdata", "ZenvedexUPC", "disk.ini")));
                Assert.True(File.Exists(zip));
            }
            finally { Directory.Delete(root, true); }
        }
    }
}
