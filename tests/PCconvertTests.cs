using System;
using System.IO;
using System.Reflection;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 011: _PCconvert's patient export (Program.runPatients) writes PCPatients.txt into its current folder, a line a
    // patient. The program opens the database with credentials kept encrypted in its resources, which the repository
    // lacks (the run stops there), so the export is given the test's connection in their place.
    public class PCconvertTests
    {
        [Fact]
        public void PatientsAreExportedToPCPatients()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Ada";
            pat.patient_last_name = "Export" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int acctid = admin.createPatient(pat, true);
            Assert.True(acctid > 0);

            string dir = Path.Combine(Path.GetTempPath(), "pcconvert-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                Type program = Assembly.LoadFrom(Path.Combine(NORMETOAdmin.rootDir, "_PCconvert.exe")).GetType("_PCconvert.Program");
                object exporter = Activator.CreateInstance(program, true);
                program.GetField("dbinfoRun", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(exporter, true);
                program.GetField("normeto", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(exporter, admin);
                program.GetMethod("runPatients", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(exporter, null);

                string[] lines = System.IO.File.ReadAllLines(Path.Combine(dir, "PCPatients.txt"));
                Assert.StartsWith("PatientID,Last,First", lines[0]);
                Assert.Contains(lines, l => l.Contains(acctid + "") && l.Contains(pat.patient_last_name) && l.Contains("Ada"));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                Directory.Delete(dir, true);
            }
        }
    }
}
