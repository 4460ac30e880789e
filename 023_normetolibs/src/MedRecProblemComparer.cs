/*
 * Orders wrappers by their problem's start date, ascending or descending through a shared
 * instance, by applying the direction as a sign on DateTime.CompareTo.
 */
using System;
using System.Collections.Generic;

namespace normeto.libs
{
    public class MedRecProblemComparer : IComparer<problemWrapper>
    {
        public static MedRecProblemComparer Ascending = new MedRecProblemComparer(true);
        public static MedRecProblemComparer Descending = new MedRecProblemComparer(false);

        private int sign;

        public MedRecProblemComparer(bool ascending)
        {
            if (ascending)
                sign = 1;
            else
                sign = -1;
        }

        public int Compare(problemWrapper x, problemWrapper y)
        {
            // Null wrappers sort first in both directions, because sign is not applied to the null
            // cases.
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            if (y == null)
            {
                return 1;
            }
            return sign * x.Problem.startDate.CompareTo(y.Problem.startDate);
        }
    }
}
