/*
 * Replaces the main executable with a staged temp copy and then starts the new copy. The
 * constructor shows the form and calls init, which builds a Process.Wrapper holding Task.Main, the
 * task_completed callback and the progress control, and passes it to runProcess. Process.main runs
 * the steps in a fixed order: delete the two libraries, check that both executables exist, kill
 * both processes, delete the old executable, copy the temp executable and its config over it,
 * delete the temp files, and start the new executable. Every failure is logged, recorded in the
 * wrapper's errorTracker and ends main at once. task_completed then either shows the recorded
 * error or exits, and Program.Main sets the static flags before the form is built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using normeto.opti.utilities;

namespace Crystal_Transition
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Every path below is a sibling of this program's own assembly. For example, an assembly
        /// at C:\App\Transition.exe gives rootDir C:\App and crystalExePath C:\App\Crystal.exe.
        /// </summary>
        private static string rootDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// The bare name, without ".exe", is what killProcess receives. The delete and copy steps
        /// use the full paths built from it.
        /// </summary>
        private static string crystalExeName = "Crystal";
        private static string crystalExeFullName = crystalExeName + ".exe";
        private static string crystalExePath = rootDir + "\\" + crystalExeFullName;
        /// <summary>
        /// The config name is the whole executable file name plus ".config", which gives
        /// "Crystal.exe.config" rather than a name with the extension replaced.
        /// </summary>
        private static string crystalExeConfigFullName = crystalExeFullName + ".config";
        private static string crystalExeConfigPath = rootDir + "\\" + crystalExeConfigFullName;
        /// <summary>
        /// These two libraries are removed at the start of main, before either executable is
        /// touched.
        /// </summary>
        private static string msdteditDllFullName = "msftedit.dll";
        private static string msdteditDllPath = rootDir + "\\" + msdteditDllFullName;
        private static string SQLiteInteropDllFullName = "SQLite.Interop.dll";
        private static string SQLiteInteropDllPath = rootDir + "\\" + SQLiteInteropDllFullName;

        /// <summary>
        /// The staged copy. Its executable and config are the source of the copy steps, and both
        /// are deleted once the copy has succeeded.
        /// </summary>
        private static string crystalTempExeName = "Crystal_temp";
        private static string crystalTempExeFullName = crystalTempExeName + ".exe";
        private static string crystalTempExePath = rootDir + "\\" + crystalTempExeFullName;
        private static string crystalTempConfigFileName = crystalTempExeFullName + ".config";
        private static string crystalTempExeConfigPath = rootDir + "\\" + crystalTempConfigFileName;

        /// <summary>
        /// Program.Main overwrites both flags before Form1 is constructed, so these initial values
        /// are replaced on that path. main reads the flags only at the end, to build the launch
        /// arguments.
        /// </summary>
        public static bool fromUpdate = false;
        public static bool updateSuccess = true;

        /// <summary>
        /// Runs the update as a single Task.Main job through the NORMETOProcess base.
        /// </summary>
        class Process : NORMETOProcess
        {
            /// <summary>
            /// Stays null until run2 has received a non-null wrapper.
            /// </summary>
            public Wrapper Wrap
            {
                get { return this.wrap; }
            }
            private Wrapper wrap;
            public Process() : base() { }

            /// <summary>
            /// Casts the base wrapper to the inner Wrapper and dispatches on TaskProp. Task.Main is
            /// the only value, so main is the only path. A wrapper of any other
            /// NORMETOProcessWrapper type makes the cast throw InvalidCastException.
            /// </summary>
            protected override void run2(NORMETOProcessWrapper wrap)
            {
                if (wrap == null) return;

                //convert NORMETOProcessWrapper to Wrapper (the inner class)
                if (wrap == null) return;
                this.wrap = (Wrapper)wrap;

                //determine what we need to do
                if (this.wrap.TaskProp.Equals(Task.Main)) this.main();
            }

            /// <summary>
            /// Each step must succeed before the next one starts. A failure logs a message, adds it
            /// to wrap.errorTracker and returns, leaving every later step undone. The one exception
            /// is the existence checks, which both run before the program stops. Cancellation is
            /// checked only once, at entry, so a cancel after that point does not interrupt the
            /// file work.
            /// </summary>
            private void main()
            {
                // Reused to build each multi-line failure message.
                StringBuilder sb = null;
                string msg = "Process.main(): starting";
                NORMETOLog.printToLog(msg);

                //check to see if we should stop
                if (BwWrapper.cancelled(wrap.bwWrap)) return;

                //default values
                LoadingProgressCtrl loadingProgressCtrl = null;

                //set values
                if (ValneVo.NotNullOrEmpty((List<Object>)wrap.ctrlList))
                {
                    // Takes the first LoadingProgressCtrl in the list. If the list is empty or
                    // holds none, the control stays null and the tracker is built without one.
                    foreach (object obj in (List<object>)wrap.ctrlList)
                    {
                        if (obj is LoadingProgressCtrl)
                        {
                            loadingProgressCtrl = (LoadingProgressCtrl)obj;
                            break;
                        }
                    }
                }


                //initialize some objects
                int numSteps = 11;
                // numSteps equals the eleven incrementAction calls made on a full successful run.
                // A step added or removed here needs numSteps changed to match, or the progress
                // will not end exactly at its total.
                ProgressTracker pt = new ProgressTracker(loadingProgressCtrl, numSteps);
                // Binds the control to the tracker only when one was found. Without a control,
                // progress is still counted but nothing is drawn.
                if (loadingProgressCtrl != null)
                {
                    loadingProgressCtrl.initFromProgressTracker(pt, null);
                }

                pt.addLog(msg);

                // Written to the log only, not to the progress tracker.
                msg = "Process.main(): deleting old files";
                NORMETOLog.printToLog(msg);

                //delete msftedit.dll if it exists
                msg = "Process.main(): deleting msftedit.dll if it exists";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                // The libraries go first, so a copy still holding them fails here before either
                // executable is touched. The step is meant to pass when the file is absent, so
                // RennoZa.delete is relied on to report success for a missing file.
                if (RennoZa.delete(msdteditDllPath, true, 60000, ref wrap.errorTracker, null) == false)
                {
                    // Every failure block follows this pattern: the file-specific first line, the
                    // same advice text, logging in dark red, a fatal entry in the error tracker,
                    // and a return. task_completed shows that message instead of exiting.
                    sb = new StringBuilder();
                    sb.Append("Failed to delete " + msdteditDllFullName);
                    sb.Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("Make sure there are not other instances of Crystal or Crystal related programs running already.").Append(Environment.NewLine);
                    sb.Append("You can check this by looking at your Task Bar or in Task Manager (Processes Tab, Details Tab, and/or Users Tab).").Append(Environment.NewLine);
                    sb.Append("You can stop these by right-clicking the process in the ListView and clicking \"End Task\"").Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("If that doesn't resolve the issue, please contact GarteLix.");
                    msg = sb.ToString();
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                    return;
                }

                //delete SQLite.Interop.dll if it exists
                msg = "Process.main(): deleting SQLite.Interop.dll if it exists";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                if (RennoZa.delete(SQLiteInteropDllPath, true, 60000, ref wrap.errorTracker, null) == false)
                {
                    sb = new StringBuilder();
                    sb.Append("Failed to delete " + SQLiteInteropDllFullName);
                    sb.Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("Make sure there are not other instances of Crystal or Crystal related programs running already.").Append(Environment.NewLine);
                    sb.Append("You can check this by looking at your Task Bar or in Task Manager (Processes Tab, Details Tab, and/or Users Tab).").Append(Environment.NewLine);
                    sb.Append("You can stop these by right-clicking the process in the ListView and clicking \"End Task\"").Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("If that doesn't resolve the issue, please contact GarteLix.");
                    msg = sb.ToString();
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                    return;
                }

                // One increment covers both library deletions.
                pt.incrementAction();

                //check to see if said exe files exists
                msg = "Process.main(): Checking for existence of Crystal.exe";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                bool crystalExe1Exists = false;
                // Only the out flag is read afterwards. The File object is not used again.
                RennoZa.File crystalExe1 = new RennoZa.File(crystalExePath, true, true, true, false, ref wrap.errorTracker, out crystalExe1Exists);
                if (crystalExe1Exists == false)
                {
                    msg = "Process.main(): Error: Crystal.exe is missing";
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                }

                pt.incrementAction();

                //check to see if said exe files exists
                msg = "Process.main(): Checking for existence of Crystal_temp.exe";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                bool crystalTempExe1Exists = false;
                // This check makes sure the copy source is present before anything is killed or
                // deleted.
                RennoZa.File crystalTempExe1 = new RennoZa.File(crystalTempExePath, true, true, true, false, ref wrap.errorTracker, out crystalTempExe1Exists);
                if (crystalTempExe1Exists == false)
                {
                    msg = "Process.main(): Error: Crystal_temp.exe is missing";
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                }

                pt.incrementAction();

                if (crystalExe1Exists == false || crystalTempExe1Exists == false)
                {
                    // Failed to check for existence of Crystal.exe and/or Crystal_temp.exe 
                    sb = new StringBuilder();
                    sb.Append("Files required to update GarteLix could not be found.");
                    sb.Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("Make sure there are not other instances of Crystal or Crystal related programs running already.").Append(Environment.NewLine);
                    sb.Append("You can check this by looking at your Task Bar or in Task Manager (Processes Tab, Details Tab, and/or Users Tab).").Append(Environment.NewLine);
                    sb.Append("You can stop these by right-clicking the process in the ListView and clicking \"End Task\"").Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("If that doesn't resolve the issue, please contact GarteLix.");
                    msg = sb.ToString();
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                    return;
                }

                //wait for Crystal.exe & Crystal_temp.exe to exit/finish
                msg = "Process.main(): Killing and waiting for Crystal.exe to exit";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                if (RennoZa.killProcess(crystalExeName, ref wrap.errorTracker) == false)
                {
                    // Failed to kill all Crystal.exe instances
                    sb = new StringBuilder();
                    sb.Append("Failed to kill and wait for Crystal.exe to exit.");
                    sb.Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("Make sure there are not other instances of Crystal or Crystal related programs running already.").Append(Environment.NewLine);
                    sb.Append("You can check this by looking at your Task Bar or in Task Manager (Processes Tab, Details Tab, and/or Users Tab).").Append(Environment.NewLine);
                    sb.Append("You can stop these by right-clicking the process in the ListView and clicking \"End Task\"").Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("If that doesn't resolve the issue, please contact GarteLix.");
                    msg = sb.ToString();
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                    return;
                }

                pt.incrementAction();

                msg = "Process.main(): Killing and waiting for Crystal_temp.exe to exit";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                // The temp executable is also ended, because it is the copy source and is deleted
                // afterwards.
                if (RennoZa.killProcess(crystalTempExeName, ref wrap.errorTracker) == false)
                {
                    // Failed to kill all Crystal_temp.exe instances
                    sb = new StringBuilder();
                    sb.Append("Failed to kill and wait for Crystal_temp.exe to exit.");
                    sb.Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("Make sure there are not other instances of Crystal or Crystal related programs running already.").Append(Environment.NewLine);
                    sb.Append("You can check this by looking at your Task Bar or in Task Manager (Processes Tab, Details Tab, and/or Users Tab).").Append(Environment.NewLine);
                    sb.Append("You can stop these by right-clicking the process in the ListView and clicking \"End Task\"").Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("If that doesn't resolve the issue, please contact GarteLix.");
                    msg = sb.ToString();
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                    return;
                }

                pt.incrementAction();

                //delete the old Crystal.exe
                msg = "Process.main(): Deleting old Crystal.exe";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                // The old executable is deleted before the copy. If the copy then fails, the main
                // executable is gone while the temp copy remains, because the temp file is deleted
                // only after a successful copy.
                if (RennoZa.delete(crystalExePath, true, 60000, ref wrap.errorTracker, null) == false)
                {
                    // Failed to delete Crystal.exe
                    sb = new StringBuilder();
                    sb.Append("Failed to delete old " + crystalExeFullName);
                    sb.Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("Make sure there are not other instances of Crystal or Crystal related programs running already.").Append(Environment.NewLine);
                    sb.Append("You can check this by looking at your Task Bar or in Task Manager (Processes Tab, Details Tab, and/or Users Tab).").Append(Environment.NewLine);
                    sb.Append("You can stop these by right-clicking the process in the ListView and clicking \"End Task\"").Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("If that doesn't resolve the issue, please contact GarteLix.");
                    msg = sb.ToString();
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                    return;
                }

                pt.incrementAction();

                //copy Crystal_temp.exe to Crystal.exe
                msg = "Process.main(): Copying Crystal_temp.exe to Crystal.exe";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                if (RennoZa.copyFile(crystalTempExePath, crystalExePath, true, 60000, ref wrap.errorTracker, null) == false)
                {
                    // Failed to copy Crystal_temp.exe to Crystal.exe
                    sb = new StringBuilder();
                    sb.Append("Failed to copy " + crystalTempExeFullName + " to " + crystalExeFullName);
                    sb.Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("Make sure there are not other instances of Crystal or Crystal related programs running already.").Append(Environment.NewLine);
                    sb.Append("You can check this by looking at your Task Bar or in Task Manager (Processes Tab, Details Tab, and/or Users Tab).").Append(Environment.NewLine);
                    sb.Append("You can stop these by right-clicking the process in the ListView and clicking \"End Task\"").Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("If that doesn't resolve the issue, please contact GarteLix.");
                    msg = sb.ToString();
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                    return;
                }

                pt.incrementAction();

                // copy Crystal_temp.config.exe to Crystal.config.exe if it exists
                msg = "Process.main(): Copying Crystal_temp.config.exe to Crystal.config.exe";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                // The config is copied only when a staged config exists. Nothing here deletes the
                // existing Crystal.exe.config, so without a staged config the old one stays in
                // use.
                if (File.Exists(crystalTempExeConfigPath))
                {
                    if (RennoZa.copyFile(crystalTempExeConfigPath, crystalExeConfigPath, true, 60000, ref wrap.errorTracker, null) == false)
                    {
                        // Failed to copy Crystal_temp.exe.config to Crystal.exe.config
                        sb = new StringBuilder();
                        sb.Append("Failed to copy " + crystalTempExeFullName + " to " + crystalExeFullName);
                        sb.Append(Environment.NewLine).Append(Environment.NewLine);
                        sb.Append("Make sure there are not other instances of Crystal or Crystal related programs running already.").Append(Environment.NewLine);
                        sb.Append("You can check this by looking at your Task Bar or in Task Manager (Processes Tab, Details Tab, and/or Users Tab).").Append(Environment.NewLine);
                        sb.Append("You can stop these by right-clicking the process in the ListView and clicking \"End Task\"").Append(Environment.NewLine).Append(Environment.NewLine);
                        sb.Append("If that doesn't resolve the issue, please contact GarteLix.");
                        msg = sb.ToString();
                        NORMETOLog.printToLog(msg, Color.DarkRed);
                        pt.addLog(msg);

                        //add to error tracker
                        NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                        return;
                    }
                }

                pt.incrementAction();

                //delete Crystal_temp.exe
                msg = "Process.main(): Deleting Crystal_temp.exe";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                // Reached only after the copy succeeded, so removing the staged executable cannot
                // lose the only copy.
                if (RennoZa.delete(crystalTempExePath, true, 60000, ref wrap.errorTracker, null) == false)
                {
                    // failed to delete Crystal_temp.exe
                    sb = new StringBuilder();
                    sb.Append("Failed to delete GarteLix_temp.exe after copying it to " + crystalExeFullName);
                    sb.Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("Make sure there are not other instances of Crystal or Crystal related programs running already.").Append(Environment.NewLine);
                    sb.Append("You can check this by looking at your Task Bar or in Task Manager (Processes Tab, Details Tab, and/or Users Tab).").Append(Environment.NewLine);
                    sb.Append("You can stop these by right-clicking the process in the ListView and clicking \"End Task\"").Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("If that doesn't resolve the issue, please contact GarteLix.");
                    msg = sb.ToString();
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                    return;
                }

                pt.incrementAction();

                // delete Crystal_temp.config.exe if it exists
                msg = "Process.main(): Deleting Crystal_temp.config.exe if it exists";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                // This runs without an existence test, so it depends on RennoZa.delete treating a
                // missing file as success. Otherwise an update without a config would stop here.
                if (RennoZa.delete(crystalTempExeConfigPath, true, 60000, ref wrap.errorTracker, null) == false)
                {
                    // failed to delete Crystal_temp.exe.config
                    sb = new StringBuilder();
                    sb.Append("Failed to delete GarteLix_temp.config.exe after copying it to Crystal.config.exe");
                    sb.Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("Make sure there are not other instances of Crystal or Crystal related programs running already.").Append(Environment.NewLine);
                    sb.Append("You can check this by looking at your Task Bar or in Task Manager (Processes Tab, Details Tab, and/or Users Tab).").Append(Environment.NewLine);
                    sb.Append("You can stop these by right-clicking the process in the ListView and clicking \"End Task\"").Append(Environment.NewLine).Append(Environment.NewLine);
                    sb.Append("If that doesn't resolve the issue, please contact GarteLix.");
                    msg = sb.ToString();
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                    return;
                }

                pt.incrementAction();

                //execute Crystal.exe
                msg = "Process.main(): Starting new Crystal.exe";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
                // "/pass" is always sent, and each flag is added only when true. For example,
                // fromUpdate true and updateSuccess false give "/pass /fromUpdate".
                try
                {
                    StringBuilder arguments = new StringBuilder("/pass");
                    if(fromUpdate == true) arguments.Append(" /fromUpdate");
                    if(updateSuccess == true) arguments.Append(" /updateSuccess");
                    // Process.Start returns once the process is launched, without waiting for it.
                    // main then finishes while the new executable runs on its own.
                    System.Diagnostics.Process.Start(crystalExePath, arguments.ToString());
                }
                catch (Exception e)
                {
                    // Unlike the other failure blocks, this one includes the exception message
                    // and, when present, the inner exception message, so the cause of the launch
                    // failure reaches the user.
                    sb = new StringBuilder();
                    sb.Append("Process.main(): Error: failed to start new Crystal.exe").Append(Environment.NewLine);
                    sb.Append("\t").Append("Exception: ").Append(e.Message);
                    if (e.InnerException != null)
                    {
                        sb.Append(Environment.NewLine);
                        sb.Append("\t\t").Append("InnerException: ").Append(e.InnerException.Message);
                    }
                    sb.Append(Environment.NewLine);
                    sb.Append("Make sure you're running GarteLix.exe with administrative privileges.");
                    sb.Append(Environment.NewLine);
                    sb.Append("If that doesn't resolve the issue, please contact GarteLix.");
                    msg = sb.ToString();
                    NORMETOLog.printToLog(msg, Color.DarkRed);
                    pt.addLog(msg);

                    //add to error tracker
                    NORMETOErrorTracker.addStr(wrap.errorTracker, msg, true);
                    return;
                }

                // The eleventh increment. On a full run it brings the tracker to numSteps.
                pt.incrementAction();

                msg = "Process.main(): finished successfully";
                NORMETOLog.printToLog(msg);
                pt.addLog(msg);
            }
            /// <summary>
            /// Passes the finished wrapper to its TaskComplete callback. A null wrapper, a wrapper
            /// of another type, or a wrapper without a callback makes this do nothing, so
            /// task_completed never runs in those cases.
            /// </summary>
            protected override void syncDone(NORMETOProcessWrapper wrap)
            {
                if (wrap == null || !(wrap is Wrapper)) return;
                Wrapper wrapper = (Wrapper)wrap;
                if (wrapper.TaskComplete != null) wrapper.TaskComplete(wrapper);
            }

            public enum Task { Main }
            /// <summary>
            /// Carries the task to run, the completion callback and the list of controls that main
            /// searches for a progress control. Setting async to true comes after the base
            /// constructor has run.
            /// </summary>
            public class Wrapper : NORMETOProcessWrapper
            {
                public Task TaskProp
                {
                    get { return this.task; }
                }
                private Task task;
                public Task_complete TaskComplete
                {
                    get { return this.taskComplete; }
                }
                private Task_complete taskComplete;
                /// <summary>
                /// Callback signature. It receives the same wrapper whose errorTracker main filled.
                /// </summary>
                public delegate void Task_complete(Wrapper procWrap);
                public Wrapper(Task task, Task_complete taskComplete, List<object> ctrlList)
                    : base(false, false, false, ctrlList)
                {
                    this.async = true;
                    this.task = task;
                    this.taskComplete = taskComplete;
                }
            }
        }

        /// <summary>
        /// Show comes before init, so the window is visible before the update work starts. The work
        /// begins from the constructor itself, not from a later event.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            this.Show();
            this.init();
        }
        private void init()
        {
            // The control list holds only the progress control, which main finds by type.
            Process.Wrapper wrapper = new Process.Wrapper(Process.Task.Main, this.task_completed, new List<object>() { this.loadingProgressCtrl });
            Process proc = new Process();
            proc.runProcess(wrapper);
        }
        /// <summary>
        /// A null wrapper throws. If a fatal error was recorded, the message is shown on the UI
        /// thread and the form stays open. Otherwise the form is redrawn and the process ends with
        /// exit code 0.
        /// </summary>
        private void task_completed(Process.Wrapper procWrap)
        {
            if (procWrap == null) throw new Exception();

            //show error if there was one
            if (procWrap.errorTracker != null && procWrap.errorTracker.ContainsFatalError)
            {
                // Runs the message box synchronously on the UI thread, because this callback is
                // not guaranteed to be on that thread.
                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    CustomMessageBox.ShowBox("Error", procWrap.errorTracker.ErrorMsg, true);
                }));
            }
            else
            {
                //especially for linux, need to force the form to redraw
                UIHelper.UIThreadInvokeSync(this, new MethodInvoker(delegate
                {
                    this.Invalidate();
                    this.Refresh();
                }));

                //exit
                Environment.Exit(0);
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
        }
    }
}
