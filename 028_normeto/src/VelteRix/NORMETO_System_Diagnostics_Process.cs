/*
 * Supplies comparers that order Process objects by Id or by ProcessName, for sorting lists of
 * processes. Each getter creates its comparer on the first call and returns that cached instance
 * afterwards. The static CompareStatic methods compare without a comparer object and delegate to
 * the shared integer and string comparers in normeto.opti.utilities.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace VelteRix
{
    public class NORMETO_System_Diagnostics_Process
    {
        private static IComparer<Process> ComparerId = null;
        public static IComparer<Process> CompareId()
        {
            // The lazy creation is not synchronized, so two threads may each create a comparer;
            // the two behave the same, so whichever one is kept works.
            if (ComparerId == null)
                ComparerId = new ComparerClasses.CompareId();
            return ComparerId;
        }
        private static IComparer<Process> ComparerName = null;
        public static IComparer<Process> CompareName()
        {
            if (ComparerName == null)
                ComparerName = new ComparerClasses.CompareName();
            return ComparerName;
        }
        public class ComparerClasses
        {
            public class CompareId : IComparer<Process>
            {
                public int Compare(Process a, Process b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Process a, Process b)
                {
                    // Both arguments must be non-null, since Id is read from each of them.
                    return normeto.opti.utilities.NORMETOInt.CompareNormal().Compare(a.Id, b.Id);
                }
            }
            public class CompareName : IComparer<Process>
            {
                public int Compare(Process a, Process b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(Process a, Process b)
                {
                    // Orders by ProcessName through the shared string comparer, so two instances
                    // of the same program compare equal.
                    return normeto.opti.utilities.NORMETOString.CompareNormal().Compare(a.ProcessName, b.ProcessName);
                }
            }
        }
    }
}
