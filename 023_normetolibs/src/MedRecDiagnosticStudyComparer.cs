/*
 * Orders diagnostic study wrappers by their study's ordered date/time, ascending or descending
 * through the shared Ascending and Descending instances.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class MedRecDiagnosticStudyComparer : IComparer<diagnosticStudyWrapper>
    {
        private int sign;
        public static MedRecDiagnosticStudyComparer Ascending = new MedRecDiagnosticStudyComparer(true);
        public static MedRecDiagnosticStudyComparer Descending = new MedRecDiagnosticStudyComparer(false);

        public MedRecDiagnosticStudyComparer(bool ascending) {
            if (ascending)
                this.sign = 1;
            else
                this.sign = -1;
        }
        #region IComparer Members

        /// <summary>
        /// Null wrappers sort first in both directions, because sign applies only to the date
        /// comparison. For example, Descending puts a study ordered on the 5th before one on the
        /// 1st. Non-null wrappers need a study with orderedDateTime set.
        /// </summary>
        public int Compare(diagnosticStudyWrapper x, diagnosticStudyWrapper y)
        {
            if (x == null)
                if (y == null)
                    return 0;
                else
                    return -1;
            else
                if (y == null)
                    return 1;
                else
                    return sign * x.DiagnosticStudy.orderedDateTime.Value.CompareTo(y.DiagnosticStudy.orderedDateTime.Value);
        }

        #endregion
    }
}
