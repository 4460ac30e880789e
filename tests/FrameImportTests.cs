using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using ImportZenvedexUPCCD;
using MySql.Data.MySqlClient;
using normeto.libs;
using File = System.IO.File;
using Xunit;

namespace Crystal.Tests
{
    // 026: a frames catalogue zip unpacked as the importZenvedexUPCCD form unpacks it before the import; and a
    // catalogue folder imported as the form imports one (the folder picked as linkLabel1 picks it, then Import Data,
    // button4_Click -> doWork): each catalogue line becomes a frameupccd row, which the program's inventory finds by
    // UPC (getFrameFromUPCCD), and with "update inventory" and a sale-price equation ticked the stocked frame of that
    // UPC gets the list price and the price the equation gives. The form's constructor stops at its encrypted database
    // log-in, a hidden value that is not in the repository, so the import is run on the form built without it (its
    // designer code run) and given the test's connection in its place.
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

        private static string field(string value, int width)
        {
            return value.PadRight(width).Substring(0, width);
        }

        // One line of the catalogue's fixed-width file, in the widths getFUCD reads.
        private static string catalogueLine(long fpcid, long upc, string man, string collection, string style, string color, string listPrice)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(field(fpcid.ToString(), 14)).Append(field(upc == 0 ? "" : upc.ToString(), 14)).Append(field("F1", 8)).Append(field(man, 50))
              .Append(field(collection, 50)).Append(field(style, 20)).Append(field(color, 50)).Append(field("Grey", 20))
              .Append(field("52", 3)).Append(field("18", 10)).Append(field("140", 10)).Append(field("18", 10))
              .Append(field("52", 5)).Append(field("40", 5)).Append(field("160", 5)).Append(field("55", 6)).Append(field("5", 5))
              .Append(field("45.00", 7)).Append(field("", 6)).Append(field("", 6)).Append(field(listPrice, 7))
              .Append(field("Metal", 50)).Append(field("", 50)).Append(field("Full", 50)).Append(field("B", 10)).Append(field("", 15))
              .Append(field("A", 1)).Append(field("", 15)).Append(field("Oval", 25)).Append(field("", 50)).Append(field("", 15))
              .Append(field("F", 1)).Append(field("A", 1)).Append(field("Italy", 30)).Append(field("SKU1", 30)).Append("2024");
            return sb.ToString();
        }

        [Fact]
        public void CatalogueFolderIsImportedAndPricesTheStockedFrame()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            long upc = 700000000000L + new Random().Next(100000000);
            Assert.True(admin.createFrame(new Frame(0, 2, 3000, 4000, 9000, upc, "Maker", "Coll", "Name", "Black", "Metal", "Style", "52",
                "18", "140", "52", "40", "55", "", "", "", false, "F")));

            string root = Path.Combine(Path.GetTempPath(), "tint-upc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "ZenvedexUPC"));
            // The second frame has no UPC: the program keys it by its 14-digit catalogue number.
            long fpcid = 90000000000000L + new Random().Next(100000000);
            File.WriteAllText(Path.Combine(root, "ZenvedexUPC", "0001.UPC"), catalogueLine(4242, upc, "Lindqvist Optics", "Nordic", "Fjord", "Matte Black", "89.50") + "\r\n"
                + catalogueLine(fpcid, 0, "Lindqvist Optics", "Nordic", "Fjell", "Tortoise", "92.00") + "\r\n");
            importZenvedexUPCCD form = (importZenvedexUPCCD)FormatterServices.GetUninitializedObject(typeof(importZenvedexUPCCD));
            try
            {
                typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
                typeof(importZenvedexUPCCD).GetMethod("InitializeComponent", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                string con = "Data Source=" + IniSettings.GetIniValue<string>(IniSettings.Settings.DB_Source) + ";Database=" + IniSettings.GetIniValue<string>(IniSettings.Settings.DB_DataBase)
                    + ";User ID=" + IniSettings.GetIniValue<string>(IniSettings.Settings.DB_User) + ";Password=" + IniSettings.GetIniValue<string>(IniSettings.Settings.DB_Password) + ";Port=3306";
                typeof(importZenvedexUPCCD).GetField("con", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new MySqlConnection(con));
                T control<T>(string name) => (T)typeof(importZenvedexUPCCD).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

                control<CheckBox>("checkBox1").Checked = true;
                control<CheckBox>("checkBox2").Checked = true;
                control<ComboBox>("comboBox5").Text = "L*2";
                ComboBox drive = control<ComboBox>("comboBox1");
                drive.Items.Add(root + "\\");
                drive.SelectedIndex = drive.Items.Count - 1;
                typeof(importZenvedexUPCCD).GetMethod("button4_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });

                Label status = control<Label>("label1");
                DateTime until = DateTime.Now.AddSeconds(60);
                while (!status.Text.StartsWith("Finished Import") && DateTime.Now < until)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.Equal("Finished Import\r\nTotal Manufacturers: 1 Frames: 2", status.Text);

                ImportZenvedexUPCCD.Frame catalogued = admin.getFrameFromUPCCD(upc);
                Assert.NotNull(catalogued);
                Assert.Equal(upc, catalogued.UpcNum);
                Assert.Equal("Lindqvist Optics", catalogued.manufacturer);
                Assert.Equal(8950, catalogued.bbprice);
                ImportZenvedexUPCCD.Frame noUpc = admin.getFrameFromUPCCD(fpcid);
                Assert.Equal(fpcid, noUpc.UpcNum);
                Assert.Equal(9200, noUpc.bbprice);
                ImportZenvedexUPCCD.Frame stocked = admin.getAllFrames(false).Single(f => f.UpcNum == upc);
                Assert.Equal(8950, stocked.bbprice);
                Assert.Equal(17900, stocked.sprice);
                Assert.Equal(3000, stocked.pprice);
            }
            finally
            {
                form.Dispose();
                Directory.Delete(root, true);
            }
        }
    }
}
