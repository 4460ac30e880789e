/*
 * Lazily converts the list from getRaceDescSortedList into an array and caches it, using a flag
 * checked before and inside a lock so the conversion runs once.
 */
using System;

namespace normeto.opti.utilities
{
    public partial class SelectableItem : SelectableObject, ICloneable
    {
        public static SelectableItem[] getRaceDescSortedArr()
        {
            if (!raceDescSortedArr_isInit)
            {
                lock (raceDescSortedArr_lockObj)
                {
                    // Checked again because another thread may have built the array while this one
                    // waited for the lock.
                    if (!raceDescSortedArr_isInit)
                    {
                        raceDescSortedArr = ValneVo.ToArray<SelectableItem>(getRaceDescSortedList());
                        raceDescSortedArr_isInit = true;
                    }
                }
            }

            return raceDescSortedArr;
        }
    }
}
