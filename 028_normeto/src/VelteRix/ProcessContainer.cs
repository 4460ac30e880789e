/*
 * Holds a process either as a live Process object or as a bare id and name. The Process_id and
 * Process_name properties prefer the live object and fall back to the stored fields, so both kinds
 * of container sort together under the cached comparers, which order them by id or by name.
 * Dispose releases only the live Process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace VelteRix
{
    public class ProcessContainer : IDisposable
    {
        public int Process_id
        {
            // Order of precedence is process, then process_id, then 0, so a container with neither
            // set reports id 0.
            get { if (process != null) return process.Id; else if (process_id != null) return (int)process_id; return 0; }
        }
        public string Process_name
        {
            get
            {
                if (process != null) return process.ProcessName;
                else if (process_name != null) return process_name;
                // Null when neither process nor process_name is set; the name comparer then
                // receives null.
                return null;
            }
        }
        public int? process_id;
        public string process_name;
        public Process process;
        public ProcessContainer()
        {

        }
        public ProcessContainer(Process process)
        {
            this.process = process;
        }
        public void Dispose()
        {
            // The container owns process, so disposing the container disposes the wrapped Process,
            // which must not be used afterwards; BasicUtilities.Dispose swallows any exception.
            BasicUtilities.Dispose(process);
        }
        private static IComparer<ProcessContainer> ComparerLockingProcessId = null;
        public static IComparer<ProcessContainer> CompareLockingProcessId()
        {
            if (ComparerLockingProcessId == null)
                ComparerLockingProcessId = new ComparerClasses.CompareLockingProcessId();
            return ComparerLockingProcessId;
        }
        private static IComparer<ProcessContainer> ComparerLockingProcessName = null;
        public static IComparer<ProcessContainer> CompareLockingProcessName()
        {
            if (ComparerLockingProcessName == null)
                ComparerLockingProcessName = new ComparerClasses.CompareLockingProcessName();
            return ComparerLockingProcessName;
        }
        public class ComparerClasses
        {
            public class CompareLockingProcessId : IComparer<ProcessContainer>
            {
                public int Compare(ProcessContainer a, ProcessContainer b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(ProcessContainer a, ProcessContainer b)
                {
                    // Compares the resolved properties, so a container holding only process_id is
                    // ordered against one holding a live Process by the same kind of number.
                    return normeto.opti.utilities.NORMETOInt.CompareNormal().Compare(a.Process_id, b.Process_id);
                }
            }
            public class CompareLockingProcessName : IComparer<ProcessContainer>
            {
                public int Compare(ProcessContainer a, ProcessContainer b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(ProcessContainer a, ProcessContainer b)
                {
                    return normeto.opti.utilities.NORMETOString.CompareNormal().Compare(a.Process_name, b.Process_name);
                }
            }
        }
    }
}
