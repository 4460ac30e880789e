/*
 * Orders intervention wrappers by the date of their intervention, with one shared instance for
 * ascending order and one for descending order. The direction is a sign multiplied into the date
 * comparison, while null wrappers always sort first.
 */
using System;
using System.Collections.Generic;


using normeto.opti.utilities;

namespace normeto.libs
{
    public class MedRecInterventionComparer : IComparer<interventionWrapper>
    {
        /// <summary>
        /// Either 1 or -1, set once by the constructor.
        /// </summary>
        private int sign;

        public static MedRecInterventionComparer Ascending = new MedRecInterventionComparer(true);
        public static MedRecInterventionComparer Descending = new MedRecInterventionComparer(false);

        public MedRecInterventionComparer(bool ascending)
        {
            if (ascending)
                sign = 1;
            else
                sign = -1;
        }

        public int Compare(interventionWrapper x, interventionWrapper y)
        {
            // The null cases return fixed values without the sign, so a null wrapper sorts first
            // in both directions.
            if (x == null)
            {
                if (y == null)
                {
                    // Both are null, so they're equal
                    return 0;
                }
                else
                {
                    //y is greater
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    //x is greater
                    return 1;
                }
                else
                {
                    // Example: with Descending, a January date against a February date gives a
                    // negative CompareTo, times -1 gives a positive result, so February sorts
                    // first.
                    return sign * x.Intervention.date.Value.CompareTo(y.Intervention.date.Value);
                }
            }
        }
    }
}
