using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 018: CrystalTransition's update job (Form1.Process, Task.Main), run as Form1.init runs it for "/pass /fromUpdate":
    // Crystal.exe beside the helper is replaced by Crystal_temp.exe, the temp copy is removed and the new Crystal.exe is
    // started with "/pass /fromUpdate". The helper's window holds the Windows rich-edit control (msftedit.dll), which
    // Mono cannot create, so the job is run without it. Here the new Crystal.exe is a copy of ScanHelper.exe, which writes
    // the arguments it was started with to scanner.ini in its current folder.
    public class CrystalTransitionTests
    {
        [Fact]
        public void TempCopyReplacesCrystalAndIsStartedFromUpdate()
        {
            string dir = Path.Combine(Path.GetTempPath(), "transition-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            System.IO.File.Copy(Path.Combine(NORMETOAdmin.rootDir, "CrystalTransition.exe"), Path.Combine(dir, "CrystalTransition.exe"));
            System.IO.File.WriteAllText(Path.Combine(dir, "Crystal.exe"), "old build");
            System.IO.File.Copy(Path.Combine(NORMETOAdmin.rootDir, "ScanHelper.exe"), Path.Combine(dir, "Crystal_temp.exe"));
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                Assembly helper = Assembly.LoadFrom(Path.Combine(dir, "CrystalTransition.exe"));
                Type form = helper.GetType("Crystal_Transition.Form1");
                form.GetField("fromUpdate").SetValue(null, true);
                form.GetField("updateSuccess").SetValue(null, false);
                Type task = helper.GetType("Crystal_Transition.Form1+Process+Task");
                NORMETOProcessWrapper wrapper = (NORMETOProcessWrapper)Activator.CreateInstance(helper.GetType("Crystal_Transition.Form1+Process+Wrapper"),
                    Enum.Parse(task, "Main"), null, new List<object>());
                ((NORMETOProcess)Activator.CreateInstance(helper.GetType("Crystal_Transition.Form1+Process"))).runProcess(wrapper);

                string started = Path.Combine(dir, "scanner.ini");
                for (int i = 0; i < 600 && !System.IO.File.Exists(started); i++)
                    System.Threading.Thread.Sleep(100);
                System.Threading.Thread.Sleep(500);
                Assert.False(wrapper.errorTracker != null && wrapper.errorTracker.ContainsFatalError);
                Assert.Equal(System.IO.File.ReadAllBytes(Path.Combine(NORMETOAdmin.rootDir, "ScanHelper.exe")), System.IO.File.ReadAllBytes(Path.Combine(dir, "Crystal.exe")));
                Assert.False(System.IO.File.Exists(Path.Combine(dir, "Crystal_temp.exe")));
                Assert.Equal(new[] { "/pass", "/fromUpdate" }, System.IO.File.ReadAllLines(started));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                Directory.Delete(dir, true);
            }
        }
    }
}
