using System;
using System.IO;
using System.Reflection;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 011: _PCconvert's patient export, as Main runs it: the office must allow the integration (the "a" flag that Admin >
    // Integrations writes, checkForAvail), then runPatients writes PCPatients.txt into the current folder, a line a
    // patient. The program opens the database with credentials kept encrypted in its resources, which the repository
    // lacks (the run stops there), so the exporter is given the test's connection in their place.
    public class PCconvertTests
    {
        private static object Exporter(Type program, NORMETOAdmin admin)
        {
            object exporter = Activator.CreateInstance(program, true);
            program.GetField("dbinfoRun", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(exporter, true);
            program.GetField("normeto", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(exporter, admin);
            return exporter;
        }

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
                Assert.True(admin.write4PatientCare(CNIcomponent.makexml(false, "a")));
                Assert.False((bool)program.GetMethod("checkForAvail", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Exporter(program, admin), null));
                Assert.True(admin.write4PatientCare(CNIcomponent.makexml(true, "a")));
                object exporter = Exporter(program, admin);
                Assert.True((bool)program.GetMethod("checkForAvail", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(exporter, null));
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
