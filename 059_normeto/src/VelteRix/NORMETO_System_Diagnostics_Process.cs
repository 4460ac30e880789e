/*
 * Kills a process while ignoring errors, and supplies comparers that order Process objects by Id
 * or by ProcessName. Each comparer getter creates its comparer on the first call, keeps it in a
 * static field and returns that instance afterwards. Both comparers pass the two values to shared
 * integer and string comparers through static methods, which can also be called without an
 * instance.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace VelteRix {
  public class NORMETO_System_Diagnostics_Process {
    /// <summary>
    /// Kills the process
    /// </summary>
    /// <param name="process">The process to kill</param>
    /// <param name="dispose">true to call process.Dispose() after calling process.Kill()</param>
    public static void kill(Process process, bool dispose) {
      // A null process or one that has already exited returns at once, so dispose is not applied
      // in that case.
      if (process == null || process.HasExited) return;

      // Any exception from Kill is swallowed, such as the process exiting between the check and
      // the call, so the dispose step below still runs.
      try {
        process.Kill();
      } catch (Exception) { }
      if (dispose) BasicUtilities.Dispose(process);
    }// kill()

    private static IComparer<Process> ComparerId;
    private static IComparer<Process> ComparerName;
    public static IComparer<Process> CompareId() {
      if (ComparerId == null) ComparerId = new ComparerClasses.CompareId();
      return ComparerId;
    }// CompareId()
    public static IComparer<Process> CompareName() {
      if (ComparerName == null) ComparerName = new ComparerClasses.CompareName();
      return ComparerName;
    }// CompareName()

    public class ComparerClasses {
      public class CompareId : IComparer<Process> {
        public int Compare(Process a, Process b) { return CompareStatic(a, b); }
        public static int CompareStatic(Process a, Process b) { return normeto.opti.utilities.NORMETOInt.CompareNormal().Compare(a.Id, b.Id); }
      }// CompareId

      public class CompareName : IComparer<Process> {
        public int Compare(Process a, Process b) { return CompareStatic(a, b); }
        public static int CompareStatic(Process a, Process b) { return normeto.opti.utilities.NORMETOString.CompareNormal().Compare(a.ProcessName, b.ProcessName); }
      }// CompareName
    }// ComparerClasses
  }// class NORMETO_System_Diagnostics_Process
}// namespace
