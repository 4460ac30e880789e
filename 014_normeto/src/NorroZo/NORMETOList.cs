/*
 * Null-tolerant helpers over List<T> for guarding, copying, adding, inserting, removing, sorting
 * and binary searching. Methods that may need to create or replace the list take it by ref, so a
 * null destination becomes a new list and a comparer-based sort result is handed back through the
 * same variable. Searching uses List.BinarySearch, so the list must already be ordered by the same
 * comparer, and the negative complement it returns for a miss is turned back into an insertion
 * index with ~. InsertIntoSortedList builds on the search: it looks for a match, refuses
 * duplicates unless asked, and inserts at the reported position, appending and re-sorting if
 * Insert throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using normeto.opti.utilities;

// Search Algorithms: https://code.msdn.microsoft.com/windowsdesktop/Search-algorithms-binary-15dd6e98/sourcecode?fileId=49075&pathId=142410808

namespace NorroZo
{
    public static class NORMETOList
    {
        /// <summary>
        /// Takes the non-generic IList so arrays and other collections can be checked too; a null
        /// list and a zero count both give false.
        /// </summary>
        public static bool NotNullOrEmpty(IList list)
        {
            if (list == null)
                return false;
            else if (list.Count < 1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// For a List&lt;T&gt; argument this overload is the better match than the IList one; the
        /// result is the same.
        /// </summary>
        public static bool NotNullOrEmpty<T>(List<T> list)
        {
            if (list == null)
                return false;
            else if (list.Count < 1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Gives 0 for a null list instead of throwing.
        /// </summary>
        public static int getCount<T>(List<T> list)
        {
            if (!NotNullOrEmpty(list))
                return 0;
            else
                return list.Count;
        }

        /// <summary>
        /// The copy is shallow: a new list holding the same element references, or null for a null
        /// input.
        /// </summary>
        public static List<T> getNewList<T>(List<T> list)
        {
            if (list == null)
                return null;
            else
                return new List<T>(list);
        }

        public static void Clear<T>(List<T> list)
        {
            if (!NotNullOrEmpty(list))
                return;

            list.Clear();
            return;
        }

        /// <summary>
        /// A null or empty list and any index outside 0..Count-1 all yield default(T), so a default
        /// result cannot tell a missing slot from a stored default value.
        /// </summary>
        public static T getValueAtIndex<T>(List<T> list, int index)
        {
            if (!NotNullOrEmpty(list))
                return default(T);
            if (index < 0 || index > list.Count-1)
                return default(T);

            return list[index];
        }

        /// <summary>
        /// Null items are refused with false; a null destList is replaced through ref by a new list
        /// before the add.
        /// </summary>
        public static bool Add<T>(ref List<T> destList, T item)
        {
            if (item == null)
                return false;

            if (destList == null)
                destList = new List<T>();

            destList.Add(item);

            return true;
        }

        /// <summary>
        /// A null or empty sourceList returns false and leaves destList untouched, even when
        /// destList is null.
        /// </summary>
        public static bool AddRange<T>(ref List<T> destList, List<T> sourceList)
        {
            if (!NotNullOrEmpty(sourceList))
                return false;

            if (destList == null)
                destList = new List<T>();

            destList.AddRange(sourceList);

            return true;
        }

        public static bool Insert<T>(ref List<T> destList, T item, int? index)
        {
            return Insert(ref destList, item, index, null);
        }

        /// <summary>
        /// Without a comparer an out-of-range index simply ends with the item appended.
        /// </summary>
        public static bool Insert<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer)
        {
            if (item == null)
                return false;

            if (destList == null)
                destList = new List<T>();

            // Only a non-empty list with a given index inserts by position; a negative index is
            // read as a BinarySearch complement, so -3 becomes 2.
            if (destList.Count > 0 && index != null)
            { 
                // trim min
                if (index < 0)
                    index = ~(int)index;
                
                // An index past the end, e.g. 7 on a 4-item list, makes List.Insert throw; the
                // catch appends instead and re-sorts only when a comparer was given.
                try
                {
                    destList.Insert((int)index, item);
                }
                catch (Exception /*ex*/)
                {
                    // try sort
                    destList.Add(item);
                    if(comparer != null)
                        Sort(ref destList, comparer);
                }

                return true;
            }

            // Empty lists and a null index both end here with a plain append.
            destList.Add(item);
            return true;
        }

        // -- Remove --
        public static bool RemoveAt<T>(List<T> list, int? index)
        {
            // A null or negative index is refused before the int overload is reached.
            if (!NotNullOrEmpty(list) || index == null || (int)index < 0)
                 return false;

            return RemoveAt(list, (int)index);
        }

        public static bool RemoveAt<T>(List<T> list, int index)
        {
            if (!NotNullOrEmpty(list) || index < 0)
                return false;
            // An index beyond the last item returns false rather than letting List.RemoveAt throw.
            if (index > list.Count - 1)
                return false;

            list.RemoveAt(index);
            return true;
        }

        public static void Sort<T>(ref List<T> list, IComparer<T> comparer)
        {
            Sort(ref list, comparer, false, null);
        }

        public static void Sort<T>(ref List<T> list, IComparer<T> comparer, ThreadWrapper bwWrap)
        {
            Sort(ref list, comparer, false, bwWrap);
        }

        public static void Sort<T>(ref List<T> list, IComparer<T> comparer, bool reverse)
        {
            Sort(ref list, comparer, reverse, null);
        }

        /// <summary>
        /// A null list, a null comparer or fewer than two items leaves the list as it is.
        /// </summary>
        public static void Sort<T>(ref List<T> list, IComparer<T> comparer, bool reverse, ThreadWrapper bwWrap)
        {
            if (list == null || comparer == null)
                return;

            if (list.Count < 2)
                return;

            // Linq
            // OrderBy is an Ascending Sort (Consider OrderByDescending)
            IEnumerable<T> result = list.OrderBy(a => a, comparer);
            // OrderBy is a stable sort that yields a new list; assigning it to the ref parameter
            // replaces the caller's variable, while the old list object keeps its order. Reverse
            // then flips the whole list, so equal elements end up in reversed relative order.
            list = result.ToList();
            if (reverse)
                list.Reverse();
        }

        // -- No Comparer (ie. defaults to IComparable) ---
        public static void Sort<T>(ref List<T> list)
        {
            Sort(ref list, false, null);
        }

        public static void Sort<T>(ref List<T> list, ThreadWrapper bwWrap)
        {
            Sort(ref list, false, bwWrap);
        }

        public static void Sort<T>(ref List<T> list, bool reverse)
        {
            Sort(ref list, reverse, null);
        }

        /// <summary>
        /// List.Sort with the default comparer reorders the caller's list object in place; it
        /// throws InvalidOperationException when T offers no IComparable implementation.
        /// </summary>
        public static void Sort<T>(ref List<T> list, bool reverse, ThreadWrapper bwWrap)
        {
            if (list == null)
                return;

            if (list.Count < 2)
                return;

            list.Sort();
            if (reverse)
                list.Reverse();
        }

        // -- Search List --
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer)
        {
            int? index = null;
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, false, out index);
        }

        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, ThreadWrapper bwWrap)
        {
            int? index = null;
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, false, out index, default(T), bwWrap);
        }

        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, T emptyValue)
        {
            int? index = null;
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, false, out index, emptyValue, null);
        }

        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, bool sort)
        {
            int? index = null;
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, sort, out index);
        }

        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, bool sort, out int? index)
        {
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, sort, out index, default(T), null);
        }

        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, T emptyValue, ThreadWrapper bwWrap)
        {
            int? index = null;
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, false, out index, emptyValue, bwWrap);
        }

        // Returns object matching search criteria
        // Returns emptyValue if nothing exists
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, bool sort, out int? index, T emptyValue, ThreadWrapper bwWrap)
        {
            // index starts null and stays null on every early return, which InsertIntoSortedList
            // reads as a reason to refuse the insert.
            index = null;

            // Cancellation, a null criterion, an empty list or a missing comparer all return
            // emptyValue, or default(T) when emptyValue is null.
            if (ThreadWrapper.cancelled(bwWrap) || searchCriteria == null || !NotNullOrEmpty(list) || comparer == null)
            {
                if(emptyValue != null)
                    return emptyValue;
                else
                    return default(T);
            }

            T item = default(T);
            if(emptyValue != null)
                item = emptyValue;

            if (sort)
                Sort(ref list, comparer, bwWrap);

            // Example: in [10, 20, 30] a search for 25 returns ~2 = -3, so item stays emptyValue
            // and index becomes 2, the slot where 25 would go; a search for 40 gives index 3,
            // equal to Count. A hit keeps its own index, so only the returned item tells a hit
            // from a miss.
            int findex = list.BinarySearch(searchCriteria, comparer);
            if (findex > -1)
                item = list[findex];

            index = findex;
            if (index < 0) // returns ~lastIndex if not found, ~List.Count if search greater
                index = ~(int)index;

            return item;
        }

        // Returns List matching search criteria
        // Returns null if nothing exists
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer)
        {
            bool sorted = true;
            return SearchList_GetAllMatching(searchCriteria, list, comparer, ref sorted);
        }

        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, ThreadWrapper bwWrap)
        {
            bool sorted = true;
            return SearchList_GetAllMatching(searchCriteria, list, comparer, ref sorted, bwWrap);
        }

        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, ref bool sorted)
        {
            return SearchList_GetAllMatching(searchCriteria, list, comparer, ref sorted, null);
        }

        /// <summary>
        /// The list is sorted only when the caller says it is unsorted, and sorted is then set to
        /// true; the overloads without ref pass true, so their lists must already be ordered by
        /// comparer.
        /// </summary>
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, ref bool sorted, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap) || searchCriteria == null || !NotNullOrEmpty(list) || comparer == null)
                return null;

            // if not already sorted, sort before searching
            if (!sorted)
            {
                Sort(ref list, comparer, bwWrap);
                sorted = true;
            }

            // attempt binary search
            int index = list.BinarySearch(searchCriteria, comparer);
            // A miss returns null, not an empty list.
            if (index < 0) // returns ~lastIndex if not found, ~List.Count if search greater
                return null;

            // Get index range in both directions
            int firstIndex = index;
            // BinarySearch may land on any one of several equal elements, so the range is widened
            // both ways while the comparer still returns 0. Example: in [1, 2, 2, 2, 3] a search
            // for 2 that hits index 2 walks back to 1 and forward to 3, giving GetRange(1, 3).
            if (index - 1 >= 0)
            {
                for (int backwardIndex = index - 1; backwardIndex >= 0; backwardIndex--)
                {
                    // Cancellation during the walk returns null, the same result as no match.
                    if (ThreadWrapper.cancelled(bwWrap)) return null;
                    if (comparer.Compare(searchCriteria, list[backwardIndex]) != 0)
                    { 
                        break;
                    }
                    firstIndex = backwardIndex;
                }
            }
            int lastIndex = index;
            if (index + 1 < list.Count)
            {
                for (int forwardIndex = index + 1; forwardIndex < list.Count; forwardIndex++)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return null;
                    if (comparer.Compare(searchCriteria, list[forwardIndex]) != 0)
                    { 
                        break;
                    }
                    lastIndex = forwardIndex;
                }
            }

            if (ThreadWrapper.cancelled(bwWrap)) return null;
            // GetRange returns a new list holding the matching elements, not a view of the source.
            return list.GetRange(firstIndex, lastIndex - firstIndex + 1);
        }
        
        // -- Add to Sorted List --
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer)
        {
            return InsertIntoSortedList(ref destList, item, comparer, false);
        }

        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer,
            ThreadWrapper bwWrap)
        {
            // This overload always refuses duplicates and uses default(T) as the no-match marker.
            return InsertIntoSortedList(ref destList, item, null, comparer, false, default(T), bwWrap);
        }

        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer, T emptyValue)
        {
            return InsertIntoSortedList(ref destList, item, null, comparer, false, emptyValue, null);
        }

        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer, bool insertMatching)
        {
            return InsertIntoSortedList(ref destList, item, null, comparer, insertMatching);
        }

        
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer, bool insertMatching,
            ThreadWrapper bwWrap)
        {
            return InsertIntoSortedList(ref destList, item, null, comparer, insertMatching, default(T), bwWrap);
        }

        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer)
        {
            return InsertIntoSortedList(ref destList, item, index, comparer, false);
        }

        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer, bool insertMatching)
        {
            return InsertIntoSortedList(ref destList, item, index, comparer, insertMatching, default(T), null);
        }

        // Inserts Item at correct location
        // If a match is found and insertMatching is false, fail insert
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer, bool insertMatching, T emptyValue, ThreadWrapper bwWrap)
        {
            // Cancellation or a null item returns false before any list is created.
            if (ThreadWrapper.cancelled(bwWrap) || item == null)
                return false;

            if (destList == null)
                destList = new List<T>();

            // An empty list skips the search and just takes the item.
            if (destList.Count > 0)
            {
                // verify item should be inserted
                if (index == null || !insertMatching)
                {
                    // check for exact match. -- If a match is found and insertMatching is false, fail insert
                    T hit = SearchList_GetFirstMatching(item, destList, comparer, false, out index, emptyValue, bwWrap);
                    // The search above overwrites index with the match position or the insertion
                    // point, so a caller-supplied index is used only when insertMatching is true.
                    // A hit other than null or emptyValue means a match exists, and without
                    // insertMatching the insert is refused.
                    if (emptyValue == null)
                    {
                        if (!insertMatching && hit != null)
                            return false;
                    }
                    else
                    {
                        if (!insertMatching && !hit.Equals(emptyValue))
                            return false;
                    }
                }
                // index is still null when the search returned early, e.g. for a null comparer, so
                // nothing is inserted.
                if (index == null)
                    return false;

                // fix index to Insert at proper placement   Ex. bitwiseComplement(-2) -> 1, bitwiseComplement(-1) -> 0
                if (index < 0)
                    index = ~(int)index;

                // Example: inserting 25 into [10, 20, 30] gets index 2 and gives [10, 20, 25, 30];
                // with insertMatching and an equal item present, the new item goes in front of the
                // match found.
                try
                {
                    destList.Insert((int)index, item);
                }
                catch (Exception /*ex*/)
                {
                    // fail.Sort
                    destList.Add(item);
                    // The fallback appends and then re-sorts so the list stays ordered.
                    Sort(ref destList, comparer);
                }
            }
            else
                destList.Add(item);

            return true;
        }
    }
}
