/*
 * Provides list helpers built around null-tolerant wrappers and searches over sorted lists, plus a
 * parallel sorter. The nested Parallel<T> sorts a permutation array rather than the items.
 * ParallelSorter fills collectionIndexes with 0..n-1 and queues one sort work item per slice on a
 * WorkItemDispatcher. After waiting, it queues rounds of pairwise merges that double the run
 * length until one run covers the list, then builds a new list by reading thisList through the
 * permutation. The static helpers mostly treat a null list as empty, create destination lists on
 * demand through ref parameters and skip null items. The sorted-list helpers rely on
 * List.BinarySearch, so the list they search must already be ordered by the comparer they are
 * given.
 */
namespace normeto.opti.utilities
{
    using System.Buffers;
    using System.Data;

    using Levitronics.Tools.Threading;

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;

    public static class ValneVo
    {
        /// <summary>
        /// This class uses a Task (Thread) per core/item to sort the initial list (pieces),
        /// which usually ends up with 2 partitions per core/item that need combining to
        /// produce a complete sorted list.
        /// </summary>
        public class Parallel<T>
        {
            /// <summary>
            /// Number of slices the list is cut into and the width of the first merge round;
            /// defaults to the processor count. With fewer items than this value the slice size
            /// computes to 0, so every slice but the last is empty and the last slice covers the
            /// whole list.
            /// </summary>
            public int ConcurrentThreads { get; set; } = Environment.ProcessorCount;
            /// <summary>
            /// Comparer used by every compare in the sorter; it stays Comparer&lt;T&gt;.Default
            /// until Init stores the one passed in.
            /// </summary>
            private IComparer<T> comparer = Comparer<T>.Default;
            /// <summary>
            /// Read only by MergeInsertionSort, which hands a range to InsertionSortByIndex when
            /// iFrom is not below iTill plus this value.
            /// </summary>
            public int InsertionSortBoundary { get; set; } = 30;
            /// <summary>
            /// Queue for the slice sorts and merges. Init and the parameterless constructor each
            /// create a fresh one, and ParallelSorter calls WaitOne on it between phases.
            /// </summary>
            private Levitronics.Tools.Threading.WorkItemDispatcher sortWorkItems;
            /// <summary>
            /// The list being sorted in the current call, stored here because queued work items
            /// receive only an args array. The index-based handlers only read it; MSQuickSort
            /// reorders slices of it in place.
            /// </summary>
            private List<T> thisList;
            /// <summary>
            /// Permutation of positions in thisList: after sorting, collectionIndexes[k] is the
            /// position of the k-th smallest item. Each work item writes only inside its own
            /// inclusive range, which lets work items share this array while they run at the same
            /// time.
            /// </summary>
            private int[] collectionIndexes;
            /// <summary>
            /// Scratch copy of the left run of a merge, written at the same positions as the range
            /// being merged, so merges on disjoint ranges do not overlap here either.
            /// </summary>
            private int[] auxIndexes;

            /// <summary>
            /// Signature of the handlers queued by ParallelSorter; args is the object[] { start,
            /// length, midpoint or null, ThreadWrapper } built there.
            /// </summary>
            public delegate void ItemRangeDelegate(object args);

            /// <summary>
            /// Keeps Comparer&lt;T&gt;.Default and creates the dispatcher directly, without going
            /// through Init.
            /// </summary>
            public Parallel()
            {
                this.sortWorkItems = new Levitronics.Tools.Threading.WorkItemDispatcher();
            }

            public Parallel(IComparer<T> compare)
            {
                this.Init(compare);
            }

            /// <summary>
            /// Replaces the comparer and the dispatcher together. Every overload that takes a
            /// comparer calls this first, so each such call also gets a new dispatcher.
            /// </summary>
            public void Init(IComparer<T> compare)
            {
                this.comparer = compare;
                this.sortWorkItems = new Levitronics.Tools.Threading.WorkItemDispatcher();
            }

            /// <summary>
            /// Resets state through Init, then takes the same serial-or-parallel decision as the
            /// overload below.
            /// </summary>
            public List<T> Sort(List<T> unsortedList, IComparer<T> compare, ThreadWrapper bwWrap, int? maxDegreeOfParallelism = null)
            {
                this.Init(compare);
                return this.Sort(unsortedList, bwWrap, maxDegreeOfParallelism);
            }

            /// <summary>
            /// Only an explicit maxDegreeOfParallelism of 1 takes the serial path, which sorts
            /// unsortedList in place with List.Sort and returns the same instance. Null or any
            /// other value goes to the index-based merge sort, which does not use the value to size
            /// the work. That path returns a new list and leaves the order of the input unchanged.
            /// </summary>
            public List<T> Sort(List<T> unsortedList, ThreadWrapper bwWrap, int? maxDegreeOfParallelism = null)
            {
                if (maxDegreeOfParallelism.HasValue && maxDegreeOfParallelism.Value == 1)
                {
                    // Not paralleling, just do a default sort.
                    ValneVo.Sort(ref unsortedList, this.comparer, bwWrap);
                    return unsortedList;
                }

                return this.MergeSort(unsortedList, bwWrap);
            }

            /// <summary>
            /// Each slice is merge-sorted over the permutation by MergeSortHandler, then the slices
            /// are merged pairwise.
            /// </summary>
            public List<T> MergeSort(List<T> unsortedList, ThreadWrapper bwWrap)
            {
                return this.ParallelSorter(this.MergeSortHandler, unsortedList, bwWrap);
            }

            public List<T> MergeSort(List<T> unsortedList, IComparer<T> compare, ThreadWrapper bwWrap)
            {
                this.Init(compare);
                return this.MergeSort(unsortedList, bwWrap);
            }

            /// <summary>
            /// Same pipeline as MergeSort, except that each slice goes through
            /// MergeInsertionSortHandler.
            /// </summary>
            public List<T> MergeInsertionSort(List<T> unsortedList, ThreadWrapper bwWrap)
            {
                return this.ParallelSorter(this.MergeInsertionSortHandler, unsortedList, bwWrap);
            }

            public List<T> MergeInsertionSort(List<T> unsortedList, IComparer<T> compare, ThreadWrapper bwWrap)
            {
                this.Init(compare);
                return this.MergeInsertionSort(unsortedList, bwWrap);
            }

            /// <summary>
            /// Slices are sorted with List.Sort directly on thisList, so unsortedList itself is
            /// reordered slice by slice. The merge rounds still work through collectionIndexes,
            /// which start as the identity, and the merged result comes back as a new list.
            /// </summary>
            public List<T> MSQuickSort(List<T> unsortedList, ThreadWrapper bwWrap)
            {
                return this.ParallelSorter(this.MSQuickSortHandler, unsortedList, bwWrap);
            }

            public List<T> MSQuickSort(List<T> unsortedList, IComparer<T> compare, ThreadWrapper bwWrap)
            {
                this.Init(compare);
                return this.MSQuickSort(unsortedList, bwWrap);
            }

            /// <summary>
            /// Returns null as soon as the cancellation check reports true, at any stage. Slices
            /// are queued as (start, length) pairs: with 10 items and 4 threads itemCount is 2,
            /// giving (0,2), (2,2) and (4,2), and a last slice (6,4) that takes the remainder. This
            /// method overwrites the instance fields, so one instance has to run one sort at a
            /// time.
            /// </summary>
            private List<T> ParallelSorter(
                ItemRangeDelegate sorterDelegate,
                List<T> unsortedList, ThreadWrapper bwWrap)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return null;

                this.thisList = unsortedList;
                this.collectionIndexes = new int[this.thisList.Count];
                // auxIndexes needs no initial content because MergeByIndex copies into it before
                // reading it.
                this.auxIndexes = new int[this.thisList.Count];

                int itemCount;

                //////////// Make Groups of Tasks

                // First default slice size, rough guess.
                itemCount = this.thisList.Count / this.ConcurrentThreads;

                for (int i = 0; i < this.thisList.Count; i++)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return null;
                    // The sort starts from the identity permutation, so the slice sorts permute
                    // positions rather than items.
                    this.collectionIndexes[i] = i;
                }

                for (int i = 0; i < this.ConcurrentThreads; i++)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return null;

                    int iStart = itemCount * i;
                    // iEnd is a length, not an end index: the handlers turn it into the inclusive
                    // end start + length - 1. The last slice absorbs the remainder of the integer
                    // division.
                    int iEnd = i + 1 == this.ConcurrentThreads ? this.thisList.Count - iStart : itemCount;

                    // Slot 2 is null because a slice sort needs no midpoint. Slot 3 carries the
                    // cancellation wrapper, and the handlers type-check it before use.
                    this.sortWorkItems.QueueUserWorkItem(new WaitCallback(sorterDelegate),
                                                             new object[] { iStart, iEnd, null, bwWrap });
                }

                // Wait for all Tasks to finish.
                if (ThreadWrapper.cancelled(bwWrap)) return null;
                // Merging reads the sorted slices, so it may only start after this barrier.
                this.sortWorkItems.WaitOne();


                //////////// Merge until we have one sorted List<T>

                decimal iTasks = Math.Ceiling((decimal)this.ConcurrentThreads / 2);
                // Set when a merge slot's midpoint falls past the end of the list, meaning that
                // slot has no right run to merge. It forces a rounding pass further down.
                bool bLastTask = false;

                // Trace for 10 items and 4 threads: round 1 has iTasks 2 and itemCount 4, and
                // merges [0..1] with [2..3] and [4..5] with [6..9]. iTasks then becomes 1, and
                // round 2 with itemCount 8 merges [0..3] with [4..9]. Finally iTasks becomes 0.5
                // and the loop ends.
                while (iTasks >= 1)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return null;

                    // One new Task for every two old Tasks.
                    itemCount *= 2;

                    for (int i = 0; i < iTasks; i++)
                    {
                        if (ThreadWrapper.cancelled(bwWrap)) return null;

                        int iStart = itemCount * i;
                        int iEnd = i + 1 == iTasks ? this.thisList.Count - iStart : itemCount;
                        // As in the slice phase, the final slot runs to the end of the list. The
                        // midpoint is the last index of the left run, half a merge width after the
                        // start.
                        int iMidPoint = iStart + itemCount / 2 - 1;

                        // A midpoint at or past the end means this slot holds only an already
                        // sorted left run, so nothing is queued for it.
                        if (iMidPoint < this.thisList.Count)
                        {
                            this.sortWorkItems.QueueUserWorkItem(
                                new WaitCallback(this.MergeSortedPartitions),
                                new object[] { iStart, iEnd, iMidPoint, bwWrap });
                        }
                        else
                        {
                            bLastTask = true;
                        }
                    }

                    // Wait for the new Tasks to finish.
                    this.sortWorkItems.WaitOne();

                    // Are there going to be old Tasks remaining (i.e., an odd number total)?
                    if ((iTasks = iTasks / 2) > 1 | bLastTask)
                    {
                        // Round up and try again.  (Not breaking here because we
                        // may have odd total to deal with.)
                        iTasks = Math.Ceiling(iTasks);
                        // The halving above runs on every pass, but the value is rounded up only
                        // when more than one task remains or a slot was skipped; for example, 3
                        // slots become 1.5 and then 2. A value that halves to exactly 1 stays 1
                        // for a final full-width merge. A value below 1 ends the loop unless
                        // bLastTask lifts it back to 1.
                        bLastTask = false;
                    }
                }

                // The result is read from thisList through the permutation into a new list; a
                // cancellation midway returns null, not a partial list.
                List<T> sortedList = new List<T>(this.thisList.Count);

                for (int i = 0; i < this.thisList.Count; i++)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return null;
                    sortedList.Add(this.thisList[this.collectionIndexes[i]]);
                }

                return sortedList;
            }

            /// <summary>
            /// Unpacks the (start, length, -, wrapper) array and sorts the inclusive range
            /// start..start+length-1. If slot 3 is missing or is not a ThreadWrapper, bw stays
            /// null.
            /// </summary>
            private void MergeInsertionSortHandler(object args)
            {
                var argsArray = (object[])args;
                ThreadWrapper bw = null;
                if (argsArray.Length >= 4 && argsArray[3] != null && argsArray[3] is ThreadWrapper) bw = (ThreadWrapper)argsArray[3];
                this.MergeInsertionSort((int)argsArray[0], (int)argsArray[0] + (int)argsArray[1] - 1, bw);
            }

            /// <summary>
            /// Same unpacking as above. A zero-length slice gives an end of start - 1, and
            /// MergeSort treats that as an empty range.
            /// </summary>
            private void MergeSortHandler(object args)
            {
                var argsArray = (object[])args;
                ThreadWrapper bw = null;
                if (argsArray.Length >= 4 && argsArray[3] != null && argsArray[3] is ThreadWrapper) bw = (ThreadWrapper)argsArray[3];
                this.MergeSort((int)argsArray[0], (int)argsArray[0] + (int)argsArray[1] - 1, bw);
            }

            /// <summary>
            /// Top-down sort on the inclusive range [iFrom, iTill] of collectionIndexes. It
            /// recurses only for ranges of three or more items. A two-item range has midpoint iFrom
            /// and goes straight to one merge of two single items. A one-item range merges an empty
            /// or single left run and stays as it was.
            /// </summary>
            private void MergeInsertionSort(int iFrom, int iTill, ThreadWrapper bwWrap)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                if (iFrom < iTill + this.InsertionSortBoundary)
                {
                    int iMidPoint = (iFrom + iTill - 1) / 2;

                    if (iFrom < iTill - 1)
                    {
                        this.MergeInsertionSort(iFrom, iMidPoint, bwWrap);
                        this.MergeInsertionSort(iMidPoint + 1, iTill, bwWrap);
                    }

                    this.MergeByIndex(iFrom, iMidPoint, iTill, bwWrap);
                }
                else
                {
                    this.InsertionSortByIndex(iFrom, iTill, bwWrap);
                }
            }

            /// <summary>
            /// Plain top-down merge sort on the inclusive range. While iFrom &lt; iTill, the
            /// midpoint (iFrom + iTill - 1) / 2 is at least iFrom and below iTill, so both halves
            /// shrink: for [4..7] it is 5, giving [4..5] and [6..7].
            /// </summary>
            private void MergeSort(int iFrom, int iTill, ThreadWrapper bwWrap)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                if (iFrom < iTill)
                {
                    int iMidPoint = (iFrom + iTill - 1) / 2;

                    this.MergeSort(iFrom, iMidPoint, bwWrap);
                    this.MergeSort(iMidPoint + 1, iTill, bwWrap);

                    this.MergeByIndex(iFrom, iMidPoint, iTill, bwWrap);
                }
            }

            /// <summary>
            /// Merge-round work item: unlike the slice handlers it reads a real midpoint from slot
            /// 2, and it converts the length in slot 1 into an inclusive end.
            /// </summary>
            private void MergeSortedPartitions(object args)
            {
                object[] argsArray = (object[])args;
                int iFrom = (int)argsArray[0];
                int iTill = iFrom + (int)argsArray[1] - 1;
                int iMidPoint = (int)argsArray[2];
                ThreadWrapper bwWrap = null;
                if (argsArray.Length >= 4 && argsArray[3] != null && argsArray[3] is ThreadWrapper) bwWrap = (ThreadWrapper)argsArray[3];
                if (ThreadWrapper.cancelled(bwWrap)) return;
                this.MergeByIndex(iFrom, iMidPoint, iTill, bwWrap);
            }

            /// <summary>
            /// Merges the adjacent sorted runs [iFrom..iMidPoint] and [iMidPoint+1..iTill] of
            /// collectionIndexes in place, comparing the items they point to. Only the left run is
            /// copied out, into auxIndexes at the same positions. The right run is read from
            /// collectionIndexes ahead of the write cursor, which never overtakes it.
            /// </summary>
            private void MergeByIndex(int iFrom, int iMidPoint, int iTill, ThreadWrapper bwWrap)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                Array.Copy(this.collectionIndexes, iFrom, this.auxIndexes, iFrom, iMidPoint - iFrom + 1);

                int iAuxCurrent;
                int iCurrent;
                int iRightCurrent;

                // Beginning of left-hand partition.
                iAuxCurrent = iFrom;
                // Beginning of left-hand partition;
                // where insertion sort begins rebuilding merged, sorted list.
                iCurrent = iFrom;
                // Beginning of right-hand partition.
                iRightCurrent = iMidPoint + 1;

                // For as long as we have unsorted items left on both sides.
                while (iCurrent < iRightCurrent && iRightCurrent <= iTill)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    // The right item is taken only when the left item is strictly greater, so
                    // equal items keep left-before-right order. Example, with left values 3,7 and
                    // right values 5,9: the output is 3, 5, 7, and once iCurrent meets
                    // iRightCurrent the 9 already sits in its final slot.
                    if (this.comparer.Compare(this.thisList[this.auxIndexes[iAuxCurrent]],
                                         this.thisList[this.collectionIndexes[iRightCurrent]]) > 0)
                    {
                        this.collectionIndexes[iCurrent++] = this.collectionIndexes[iRightCurrent++];
                    }
                    else
                    {
                        this.collectionIndexes[iCurrent++] = this.auxIndexes[iAuxCurrent++];
                    }
                }

                // Left items remain only when the right run ran out first. Leftover right items
                // need no copy because they already sit at the end of the range.
                while (iCurrent < iRightCurrent)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    this.collectionIndexes[iCurrent++] = this.auxIndexes[iAuxCurrent++];
                }
            }

            /// <summary>
            /// Insertion sort on the inclusive range that moves positions in collectionIndexes
            /// only. Each pass holds position j and shifts greater entries up one slot until it
            /// meets one that is not greater. Equal items are never passed, so their relative order
            /// is kept.
            /// </summary>
            private void InsertionSortByIndex(int iFrom, int iTill, ThreadWrapper bwWrap)
            {
                if (ThreadWrapper.cancelled(bwWrap)) return;
                int i;
                int j;
                int k;

                for (i = iFrom + 1; i <= iTill; i++)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    j = this.collectionIndexes[i];

                    for (k = i; k > iFrom &&
                        this.comparer.Compare(this.thisList[this.collectionIndexes[k - 1]],
                                         this.thisList[j]) > 0;
                        k--)
                    {
                        // Shifting entries in the collection index, not the thisList.
                        this.collectionIndexes[k] = this.collectionIndexes[k - 1];
                    }
                    // Shift index no greater than k, which is still Compare() less than j.
                    this.collectionIndexes[k] = j;
                }
            }

            /// <summary>
            /// Sorts iCount items of thisList itself, starting at iStart, using List.Sort, which is
            /// not stable.
            /// </summary>
            private void MSQuickSort(int iStart, int iCount)
            {
                // Sorting the most-recently-defined slice.
                this.thisList.Sort(iStart, iCount, this.comparer);
            }

            /// <summary>
            /// Slot 1 is a length, passed straight through as the count that List.Sort expects.
            /// </summary>
            private void MSQuickSortHandler(object args)
            {
                object[] argsArray = (object[])args;

                this.MSQuickSort((int)argsArray[0], (int)argsArray[1]);
            }
        }

        /// <summary>
        /// Reverses in place; a null or empty list is left as it is.
        /// </summary>
        public static void reverse<T>(List<T> list)
        {
            if (!NotNullOrEmpty(list)) return;

            list.Reverse();
        }

        /// <summary>
        /// For each item of listA, binary-searches listB, so listB must be sorted by comparer. The
        /// matching item from listB is appended. A miss yields default(T), which Add drops when it
        /// is null. Returns null when either list is null or empty, when comparer is null, or when
        /// nothing was added.
        /// </summary>
        public static List<T> getCommonList<T>(List<T> listA, List<T> listB, IComparer<T> comparer)
        {
            if (!NotNullOrEmpty(listA) || !NotNullOrEmpty(listB) ||
                comparer == null) return null;

            List<T> commonList = null;

            foreach (var item in listA)
            {
                var matchingItem = SearchList_GetFirstMatching(item, listB, comparer);

                Add(ref commonList, matchingItem);
            }

            return commonList;
        }

        /// <summary>
        /// Boxes each item into a new List&lt;object&gt;. Add skips null items, so a list holding
        /// only nulls gives null, while an empty input gives an empty list.
        /// </summary>
        public static List<object> convertListToListOfObject<T>(List<T> list)
        {
            if (list == null) return null;
            if (list.Count < 1) return new List<object>();

            List<object> objList = null;

            foreach (var listItem in list)
                Add(ref objList, listItem);

            return objList;
        }

        /// <summary>
        /// An out-of-range index, a null or empty list and a stored null all come back as null from
        /// getValueAtIndex. allowNull decides whether that null is passed on or turned into an
        /// empty string.
        /// </summary>
        public static string getStrValueAtIndex(List<string> list, int index, bool allowNull)
        {
            var returnStr = getValueAtIndex(list, index);
            if (returnStr == null && !allowNull) return string.Empty;

            return returnStr;
        }

        /// <summary>
        /// Bounds-checked read: any index outside 0..Count-1 yields default(T) instead of throwing,
        /// so a stored default value and a miss look the same.
        /// </summary>
        public static T getValueAtIndex<T>(List<T> list, int index)
        {
            if (!NotNullOrEmpty(list)) return default(T);
            if (index < 0 || index > list.Count - 1) return default(T);

            return list[index];
        }

        /// <summary>
        /// Matches by reference identity through object casts and returns the first matching
        /// position. Returns null when there is no match or the list is null or empty.
        /// </summary>
        public static int? getIndexOfValue<T>(List<T> list, T value)
        {
            if (!NotNullOrEmpty(list)) return null;

            for (var i = 0; i < list.Count; i++)
                if ((object)list[i] == (object)value) return i;

            return null;
        }
        public static void setStrValueAtIndex(ref List<string> list, string item, int index)
        {
            var valueSet = false;
            setStrValueAtIndex(ref list, item, index, ref valueSet);
        }

        /// <summary>
        /// valueSet acts as a latch across calls: once a non-empty string is written it stays true,
        /// and a null or empty item never resets it. A null item is stored as an empty string.
        /// </summary>
        public static void setStrValueAtIndex(ref List<string> list, string item, int index, ref bool valueSet)
        {
            if (item == null) item = string.Empty;
            if (!valueSet) valueSet = !string.IsNullOrEmpty(item);

            setValueAtIndex(ref list, item, index);
        }

        /// <summary>
        /// Grows the list with default(T) padding until index exists: writing index 3 into a
        /// one-item list appends three defaults, giving Count 4, then sets slot 3. Negative indexes
        /// are ignored, and a null list is created first.
        /// </summary>
        public static void setValueAtIndex<T>(ref List<T> list, T item, int index)
        {
            if (index < 0) return;

            if (list == null) list = new List<T>();

            while (index > list.Count - 1) list.Add(default(T));

            list[index] = item;
        }

        public static List<T> getNewList<T>(List<T> list)
        {
            if (list == null) return null;

            // Shallow copy: a new list holding the same item references.
            return new List<T>(list);
        }

        public static void Clear<T>(List<T> list)
        {
            if (!NotNullOrEmpty(list)) return;

            list.Clear();
        }

        public static bool ArrayNotNullOrEmpty<T>(T[] arr)
        {
            if (arr == null) return false;
            if (arr.Length < 1) return false;
            return true;
        }

        /// <summary>
        /// An empty array gives null, not an empty list; otherwise the items are copied into a new
        /// list.
        /// </summary>
        public static List<T> ConvertArrayToList<T>(T[] array)
        {
            if (!ArrayNotNullOrEmpty(array)) return null;

            return new List<T>(array);
        }

        /// <summary>
        /// These comparer overloads all funnel into the four-argument version below, with reverse
        /// false and no wrapper unless given.
        /// </summary>
        public static void Sort<T>(ref List<T> list, IComparer<T> comparer)
        {
            Sort(ref list, comparer, false);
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
        /// Sorts in place with List.Sort, which is not stable. reverse flips the whole list
        /// afterwards, so it also flips the relative order of equal items. A null list or comparer,
        /// or fewer than two items, leaves the list untouched.
        /// </summary>
        public static void Sort<T>(ref List<T> list, IComparer<T> comparer, bool reverse, ThreadWrapper bwWrap)
        {
            if (list == null || comparer == null) return;
            if (list.Count < 2) return;

            list.Sort(comparer); // No need for custom sort -- just switch comparer.
            if (reverse) list.Reverse();
        }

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
        /// Default-comparer variant: List.Sort uses the IComparable implementation of T and throws
        /// InvalidOperationException when T has none.
        /// </summary>
        public static void Sort<T>(ref List<T> list, bool reverse, ThreadWrapper bwWrap)
        {
            if (list == null) return;
            if (list.Count < 2) return;

            list.Sort();
            if (reverse) list.Reverse();
        }

        /// <summary>
        /// Removes the first item equal under the default equality of T. A null or empty list, or a
        /// null item, returns false.
        /// </summary>
        public static bool Remove<T>(List<T> list, T item)
        {
            if (!NotNullOrEmpty(list) || item == null) return false;

            return list.Remove(item);
        }

        /// <summary>
        /// Nullable-index wrapper: a null or negative index is ignored, and the bool result of the
        /// int overload is dropped.
        /// </summary>
        public static void RemoveAt<T>(List<T> list, int? index)
        {
            if (!NotNullOrEmpty(list) || index == null || index < 0) return;

            RemoveAt(list, (int)index);
        }

        public static bool RemoveAt<T>(List<T> list, int index)
        {
            var removedItem = default(T);
            return RemoveAt<T>(list, index, out removedItem);
        }

        /// <summary>
        /// removedItem is default(T) on every failure path. Returns true when the count dropped,
        /// which after a successful RemoveAt it always does.
        /// </summary>
        public static bool RemoveAt<T>(List<T> list, int index, out T removedItem)
        {
            removedItem = default(T);

            if (!NotNullOrEmpty(list) || index < 0) return false;
            if (index > list.Count - 1) return false;

            var countBefore = list.Count;

            removedItem = getValueAtIndex(list, index);
            list.RemoveAt(index);

            return !(countBefore == list.Count);
        }

        /// <summary>
        /// Copies a range, clamping the count to what is left: with Count 5, startIndex 3 and count
        /// 10, it copies 2 items. A start outside the list, a count below 1, or a null or empty
        /// list give null.
        /// </summary>
        public static List<T> GetRange<T>(List<T> list, int startIndex, int? count = null)
        {
            if (!NotNullOrEmpty(list) || ((startIndex < 0) || (startIndex >= list.Count)) ||
                (count != null && count < 1)) return null;

            var countRemaining = list.Count - startIndex;
            if (count != null && count < countRemaining) countRemaining = (int)count;

            return list.GetRange(startIndex, countRemaining);
        }

        /// <summary>
        /// Removes everything from startIndex to the end through the clamping overload below.
        /// </summary>
        public static void RemoveRange<T>(List<T> list, int startIndex)
        {
            if ((!NotNullOrEmpty(list) || (startIndex < 0)) || (startIndex >= list.Count)) return;

            var countRemaining = list.Count - startIndex;
            RemoveRange(list, startIndex, countRemaining);
        }

        /// <summary>
        /// Does nothing for a bad start, a count below 1, or a null or empty list. A count running
        /// past the end is trimmed: with Count 5, startIndex 3 and count 10, it removes 2 items.
        /// </summary>
        public static void RemoveRange<T>(List<T> list, int startIndex, int count)
        {
            if ((!NotNullOrEmpty(list) || (startIndex < 0 || count < 1)) || (startIndex >= list.Count)) return;

            // Remove from iStart till end, if iEnd > list.Count.
            if (startIndex + count - 1 >= list.Count)
                count = list.Count - startIndex;

            list.RemoveRange(startIndex, count);
        }

        #region RemoveReference

        /// <summary>
        /// For each target item, removes one entry holding that reference from list. A reference
        /// listed twice in targetList removes two entries.
        /// </summary>
        public static void RemoveReferences<T>(List<T> list, List<T> targetList)
        {
            if (!NotNullOrEmpty(list) || !NotNullOrEmpty(targetList)) return;

            foreach (var item in targetList)
                RemoveReference(list, item);
        }

        /// <summary>
        /// Scans from the end and removes only the last position holding this exact reference, then
        /// stops. Any exception inside is reported as false.
        /// </summary>
        public static bool RemoveReference<T>(List<T> list, T item)
        {
            try
            {
                if (!NotNullOrEmpty(list) || item == null) return false;

                for (var i = list.Count - 1; i >= 0; i--)
                {
                    if ((object)list[i] == (object)item) // Reference comparison.
                    {
                        list.RemoveAt(i);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion RemoveReference

        #region Adding To List with Null Check 

        /// <summary>
        /// Without a comparer, an out-of-range index simply appends the item.
        /// </summary>
        public static bool Insert<T>(ref List<T> destList, T item, int? index = null)
        {
            return Insert(ref destList, item, index, null);
        }

        /// <summary>
        /// Null items are refused, and a null list is created. An index is used only when the list
        /// already has items. A negative index is complemented, so a raw BinarySearch result such
        /// as -3 becomes 2. If Insert throws, for example for an index past Count, the item is
        /// appended and, when a comparer is given, the whole list is re-sorted.
        /// </summary>
        public static bool Insert<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer)
        {
            if (item == null) return false;

            if (destList == null) destList = new List<T>();

            if (destList.Count > 0 && index != null)
            {
                // List.Insert() does not allow for negative indexes.
                if (index < 0) index = ~index;
                try { destList.Insert((int)index, item); }
                catch (Exception)
                {
                    // ArgumentOutOfRangeException
                    // Do a best-effort and simply add to the end. 
                    destList.Add(item);
                    if (comparer != null) Sort(ref destList, comparer);
                }
            }
            else
            {
                destList.Add(item);
            }

            return true;
        }

        /// <summary>
        /// Accepts an index only in 0..Count-1, or 0 when destList is null or empty, so an index
        /// equal to Count is refused. With an empty destination the items go through AddRange,
        /// which also creates a null destList.
        /// </summary>
        public static void InsertRange<T>(ref List<T> destList, List<T> list, int index)
        {
            if (!NotNullOrEmpty(list) || index < 0 || index > ((getCount(destList) == 0) ? 0 : getCount(destList) - 1)) return;

            if (!NotNullOrEmpty(destList))
                AddRange(ref destList, list);
            else
                destList.InsertRange(index, list);
        }

        // True: Inserted.
        // False: Not inserted (because already there or bad parameters).
        // This is the simplified version: It strictly enforces sorted order and/or no matching entries in the list.
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer)
        {
            return InsertIntoSortedList(ref destList, item, comparer, false);
        }
        /// <summary>
        /// The InsertIntoSortedList overloads differ only in which of index, insertMatching,
        /// emptyValue and the wrapper they pass, and each one ends in the seven-argument version.
        /// </summary>
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer, ThreadWrapper bwWrap)
        {
            return InsertIntoSortedList(ref destList, item, null, comparer, false, default(T), bwWrap);
        }
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer, T emptyValue)
        {
            return InsertIntoSortedList(ref destList, item, null, comparer, false, emptyValue, null);
        }
        // If using the simplified version but want to be permissive about matching entries, we can do that by insertIntomatching = true.
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer, bool insertMatching)
        {
            return InsertIntoSortedList(ref destList, item, null, comparer, insertMatching);
        }
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer, bool insertMatching, ThreadWrapper bwWrap)
        {
            return InsertIntoSortedList(ref destList, item, null, comparer, insertMatching, default(T), bwWrap);
        }
        // The standard version: We can set the index (used if greater than New index) and permit matches.
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer)
        {
            return InsertIntoSortedList(ref destList, item, index, comparer, false);
        }
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer, bool insertMatching)
        {
            return InsertIntoSortedList(ref destList, item, index, comparer, insertMatching, default(T), null);
        }
        /// <summary>
        /// Inserts item at its ordered position. The position comes from
        /// SearchList_GetFirstMatching, which overwrites index with the match or insertion
        /// position. A caller's index survives only when insertMatching is true, because only then
        /// is the search skipped. An existing equal item under comparer makes it return false
        /// unless insertMatching is set. A null or empty list simply receives the item.
        /// </summary>
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer, bool insertMatching, T emptyValue, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap) || item == null) return false;

            if (destList == null) destList = new List<T>();

            if (destList.Count > 0)
            {
                if (index == null || !insertMatching)
                {
                    var matchingItem = SearchList_GetFirstMatching(item, destList, comparer, false, out index, emptyValue, bwWrap);
                    // emptyValue is the sentinel the search returns on a miss. With a null
                    // sentinel, as with the default for reference types, any non-null result
                    // counts as an existing match. Otherwise the result is compared with the
                    // sentinel by Equals, for example -1 in an int list where -1 never occurs.
                    if (emptyValue == null)
                    {
                        if (!insertMatching && matchingItem != null) return false;
                    }
                    else
                    {
                        if (!insertMatching && !matchingItem.Equals(emptyValue)) return false;
                    }
                }

                // The search leaves index null only on its early exit, such as a null comparer or
                // a cancelled wrapper, so nothing is inserted then.
                if (index == null) return false;

                // List.Insert() does not allow for negative indexes.
                if (index < 0) index = ~index;

                // An index past Count throws here; the item is then appended and the list
                // re-sorted with comparer.
                try { destList.Insert((int)index, item); }
                catch (Exception)
                {
                    // ArgumentOutOfRangeException
                    // Do a best-effort and simply add to the end. 
                    destList.Add(item);
                    Sort(ref destList, comparer);
                }
            }
            else
            {
                destList.Add(item);
            }

            return true;
        }

        // Insert a List<type>
        public static bool InsertListIntoSortedList<T>(ref List<T> destList, List<T> sourceList,
            IComparer<T> comparer, bool insertMatching = false)
        {
            return InsertListIntoSortedList(ref destList, sourceList, comparer, insertMatching, null);
        }
        /// <summary>
        /// Inserts each source item independently, each with its own binary search. The result is
        /// true when at least one item was inserted, not only when every item was.
        /// </summary>
        public static bool InsertListIntoSortedList<T>(ref List<T> destList, List<T> sourceList, 
            IComparer<T> comparer, bool insertMatching, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap) || !NotNullOrEmpty(sourceList)) return false;

            bool bAllInserted = false;

            foreach (var item in sourceList)
            {
                if(InsertIntoSortedList(ref destList, item, null, comparer, insertMatching, default(T), bwWrap))
                    bAllInserted = true;
            }

            return bAllInserted;
        }

        /// <summary>
        /// Applies the single-item ReplaceMatching to each source item and returns true once the
        /// arguments pass the check, whatever the per-item results.
        /// </summary>
        public static bool ReplaceMatching<T>(ref List<T> destList, List<T> sourceList, IComparer<T> comparer)
        {
            if (!NotNullOrEmpty(sourceList) || comparer == null) return false;

            // Search both lists, comparing for matching.
            foreach (var item in sourceList)
            {
                ReplaceMatching(ref destList, item, comparer);
            }

            return true;
        }

        /// <summary>
        /// Updates or inserts in a sorted destList. The search gives either the position of a
        /// match, which Replace overwrites, or the insertion position, which Insert uses. With a
        /// null destList the search exits without an index, so Insert creates the list and appends.
        /// </summary>
        public static bool ReplaceMatching<T>(ref List<T> destList, T item, IComparer<T> comparer)
        {
            if (item == null || comparer == null) return false;

            int? currentIndex = null;

            var firstMatching = SearchList_GetFirstMatching<T>(item, destList, comparer, false, out currentIndex);
            // If we didn't find a matching item, place it in the correct place.
            if (firstMatching == null) ValneVo.Insert(ref destList, item, currentIndex, comparer); // Inserts to maintain order (assuming comparer was proper order).
            // Else found a matching item: replace it.
            else ValneVo.Replace(ref destList, item, currentIndex);

            return true;
        }

        /// <summary>
        /// Writes over an existing slot only. A complemented negative index is accepted, but
        /// anything past the last item returns false instead of growing the list.
        /// </summary>
        public static bool Replace<T>(ref List<T> destList, T item, int? index)
        {
            if (!NotNullOrEmpty(destList) || (item == null) || index == null) return false;

            // List.Insert() does not allow for negative indexes.
            if (index < 0) index = ~index;
            if (index > destList.Count - 1) return false;

            destList[(int)index] = item;
            return true;
        }

        // Add an item.
        public static bool Add<T>(ref List<T> destList, T item)
        {
            if (item == null) return false;

            if (destList == null)
                destList = new List<T>();

            destList.Add(item);
            return true;
        }

        // Get sublist of object items that are of class T.
        public static List<T> GetListOfType<T>(List<object> objList)
        {
            List<T> list = new List<T>();

            foreach (var item in objList)
            {
                if (item is T)
                    list.Add((T)item);
            }

            if (NotNullOrEmpty(list))
                return list;
            else
                return null;
        }

        /// <summary>
        /// Union under default equality: each non-null source item is added unless destList already
        /// contains it, which also collapses duplicates inside sourceList. An empty destList is
        /// replaced by a new list rather than reused.
        /// </summary>
        public static void AddValuesFromOther<T>(ref List<T> destList, List<T> sourceList)
        {
            if (!NotNullOrEmpty(sourceList)) return;

            if (!NotNullOrEmpty(destList))
                destList = new List<T>();

            foreach (var item in sourceList)
            {
                if (item == null) continue;
                if (!destList.Contains(item))
                    destList.Add(item);
            }
        }

        /// <summary>
        /// Creates destList even when sourceList is null or empty, and returns false in that case.
        /// </summary>
        public static bool AddRange<T>(ref List<T> destList, List<T> sourceList)
        {
            if (destList == null)
                destList = new List<T>();

            if (!NotNullOrEmpty(sourceList)) return false;

            destList.AddRange(sourceList);
            return true;
        }

        /// <summary>
        /// Array variant: returns before touching destList when the array is null or empty, so a
        /// null destList stays null then.
        /// </summary>
        public static void AddRange<T>(ref List<T> destList, T[] sourceArr)
        {
            if (!ArrayNotNullOrEmpty(sourceArr)) return;

            if (destList == null)
                destList = new List<T>();

            destList.AddRange(sourceArr);
        }

        public static string print<T>(List<T> list)
        {
            return print(list, ", ");
        }

        /// <summary>
        /// Joins item text, skipping null items and items whose ToString is null or empty. The
        /// separator goes only between printed items, so [a, null, "", b] prints "a, b" with the
        /// default separator.
        /// </summary>
        public static string print<T>(List<T> list, string separator)
        {
            if (!NotNullOrEmpty(list)) return string.Empty;

            var strBuilder = new StringBuilder();
            var separatorPrintable = false;

            foreach (var item in list)
            {
                if (item == null) continue;
                if (string.IsNullOrEmpty(item.ToString())) continue;

                if (separatorPrintable)
                    strBuilder.Append(separator);

                strBuilder.Append(item.ToString());
                separatorPrintable = true;
            }

            return strBuilder.ToString();
        }

        #endregion Adding To List with Null Check 

        #region AddValue

        public static bool AddValue<T>(ref List<T> list, T value)
        {
            var existingValue = default(T);
            return AddValue(ref list, value, false, out existingValue);
        }

        public static bool AddValue<T>(ref List<T> list, T value, bool replace)
        {
            var existingValue = default(T);
            return AddValue(ref list, value, replace, false, out existingValue);
        }

        public static bool AddValue<T>(ref List<T> list, T value, bool getMatching, out T matchingValue)
        {
            return AddValue(ref list, value, false, getMatching, out matchingValue);
        }

        /// <summary>
        /// Adds value and returns true when the list lacks it under default equality; otherwise
        /// returns false. In that case replace overwrites the first equal entry, and getMatching
        /// hands back the entry stored there before any replacement. An empty list is replaced by a
        /// new one.
        /// </summary>
        public static bool AddValue<T>(ref List<T> list, T value, bool replace, bool getMatching, out T matchingValue)
        {
            matchingValue = default(T);
            if (value == null) return false;

            if (!NotNullOrEmpty(list))
                list = new List<T>();

            if (!list.Contains(value))
            {
                // Add it.
                list.Add(value);
                return true;
            }
            else
            {
                // If we already have the value, we may still want to replace it.
                if (replace | getMatching)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        T itemCurrent = list[i];
                        if (value.Equals(itemCurrent))
                        {
                            // Setting the value at the index rather than iterating itemCurrent.
                            if (replace) list[i] = value;
                            if (getMatching) matchingValue = itemCurrent;
                            break;
                        }
                    }
                }
                return false;
            }
        }

        #endregion AddValue

        #region Comparison/Checking Methods

        /// <summary>
        /// Set-style comparison: null and empty count as equal, counts must match, and each item
        /// must be found in the other list. How often an item occurs is not compared, so [a, a, b]
        /// and [a, b, b] are equal.
        /// </summary>
        public static bool ListEquals<T>(List<T> list1, List<T> list2)
        {
            if ((list1 == null || list1.Count == 0) &&
                (list2 == null || list2.Count == 0))
                return true;

            if (!getCount(list1).Equals(getCount(list2)))
                return false;

            if (NotNullOrEmpty(list1) && NotNullOrEmpty(list2))
            {
                foreach (var item1 in list1)
                    if (!list2.Contains(item1)) return false;

                foreach (var item2 in list2)
                    if (!list1.Contains(item2)) return false;
            }

            return true;
        }

        /// <summary>
        /// True when otherList has at least one item missing from mainList. With a null or empty
        /// mainList, any non-empty otherList qualifies.
        /// </summary>
        public static bool OtherListContainsItemMainListNotContains<T>(List<T> mainList, List<T> otherList)
        {
            if (!NotNullOrEmpty(otherList)) return false;
            if (!NotNullOrEmpty(mainList)) return true;

            foreach (var item in otherList)
            {
                if (!Contains(mainList, item)) return true;
            }

            return false;
        }

        /// <summary>
        /// Non-generic form for any IList, such as arrays; List&lt;T&gt; arguments bind to the
        /// generic overload below.
        /// </summary>
        public static bool NotNullOrEmpty(System.Collections.IList list)
        {
            if (list == null) return false;
            if (list.Count < 1) return false;
            return true;
        }

        public static bool NotNullOrEmpty<T>(List<T> list)
        {
            if (list == null || list.Count < 1) return false;
            return true;
        }

        public static T[] ToArray<T>(List<T> list)
        {
            if (!NotNullOrEmpty(list)) return null;
            return list.ToArray();
        }

        /// <summary>
        /// Copies into an array rented from arrayPool. Rent may return a longer array, so slots
        /// past list.Count hold whatever the pool had. The caller has to track the real length and
        /// return the array to the pool.
        /// </summary>
        public static T[] ToArray<T>(List<T> list, ArrayPool<T> arrayPool)
        {
            if (!NotNullOrEmpty(list) || arrayPool == null) return null;

            T[] retArray = arrayPool.Rent(list.Count);
            for (int i = 0; i < list.Count; i++)
                retArray[i] = list[i];

            return retArray;
        }

        public static bool Contains<T>(List<T> list, T value)
        {
            var matchingValue = default(T);
            return Contains(list, value, false, out matchingValue);
        }

        /// <summary>
        /// Uses default equality. With getMatching it also returns the stored entry equal to value,
        /// which can be a different instance from value.
        /// </summary>
        public static bool Contains<T>(List<T> list, T value, bool getMatching, out T matchingValue)
        {
            matchingValue = default(T);

            if (!NotNullOrEmpty(list)) 
                return false;

            var returnValue = list.Contains(value);

            if (returnValue && getMatching)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    T itemCurrent = list[i];
                    if (value.Equals(itemCurrent))
                    {
                        matchingValue = itemCurrent;
                        break;
                    }
                }
            }

            return returnValue;
        }
        #endregion Comparison/Checking Methods

        #region AddReference

        /// <summary>
        /// Adds each source item unless the same reference is already in destList. Each add is
        /// checked against the growing destList, so repeated references in sourceList are added
        /// once.
        /// </summary>
        public static void AddReferences<T>(ref List<T> destList, List<T> sourceList)
        {
            if (!NotNullOrEmpty(sourceList)) return;

            foreach (var item in sourceList)
                AddReference(ref destList, item);
        }

        /// <summary>
        /// A null item leaves destList unchanged: ContainsReference reports false for it, and Add
        /// then refuses it.
        /// </summary>
        public static void AddReference<T>(ref List<T> destList, T item)
        {
            if (ContainsReference(destList, item)) return;
            Add(ref destList, item);
        }

        public static bool ContainsReference<T>(List<T> list, T item)
        {
            int? index = null;
            return ContainsReference(list, item, out index);
        }

        /// <summary>
        /// Identity search through object casts. index receives the first matching position, or
        /// stays null.
        /// </summary>
        public static bool ContainsReference<T>(List<T> list, T item, out int? index)
        {
            index = null;
            if (!NotNullOrEmpty(list) || item == null) return false;

            for (int i = 0; i < list.Count; i++)
            {
                T itemC = list[i];

                if ((object)itemC == (object)item) // Reference comparison.
                {
                    index = i;
                    return true;
                }
            }

            return false;
        }

        #endregion AddReference

        /// <summary>
        /// Null-tolerant count: a null list gives 0.
        /// </summary>
        public static int getCount<T>(List<T> list)
        {
            if (!NotNullOrEmpty(list)) return 0;
            return list.Count;
        }

        /// <summary>
        /// Linear scan, so it works on unsorted lists. Returns every item that compares equal to
        /// criteriaItem, or null when none matches or any argument is null.
        /// </summary>
        public static List<T> findAllMatchingLinear<T>(T criteriaItem, List<T> list, IComparer<T> comparer)
        {
            List<T> list2 = null;

            if (criteriaItem != null && list != null && comparer != null)
            {
                foreach (var item in list)
                    if (comparer.Compare(criteriaItem, item) == 0) Add(ref list2, item);
            }

            return list2;
        }

        #region SortedList, Searching Sorted List
    
        /// <summary>
        /// These overloads default sort to false, emptyValue to default(T) and the wrapper to null
        /// unless given.
        /// </summary>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer)
        {
            int? index;
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, false, out index);
        }
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, ThreadWrapper bwWrap)
        {
            int? index;
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, false, out index, default(T), bwWrap);
        }
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, T emptyValue)
        {
            int? index;
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, false, out index, emptyValue, null);
        }

        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, bool sort)
        {
            int? index;
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, sort, out index);
        }

        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, bool sort, out int? index)
        {
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, sort, out index, default(T), (ThreadWrapper)null);
        }

        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, T emptyValue, ThreadWrapper bwWrap)
        {
            int? index;
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, false, out index, emptyValue, bwWrap);
        }

        /// <summary>
        /// Binary search in list, which must already be ordered by comparer unless sort is true;
        /// sort reorders the caller's list in place. On a miss or an early exit the result is
        /// emptyValue when it is non-null, else default(T). index gets the found position or the
        /// insertion point: searching 25 in [10, 20, 30] gives -3, stored as 2. An early exit
        /// leaves index null. With duplicates, BinarySearch may land on any of the equal items.
        /// </summary>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, bool sort, out int? index, T emptyValue, ThreadWrapper bwWrap = null)
        {
            index = null;

            if (ThreadWrapper.cancelled(bwWrap) || searchCriteria == null || !NotNullOrEmpty(list) || comparer == null)
            {
                if(emptyValue != null)
                    return emptyValue;
                else
                    return default(T);
            }

            var firstMatch = default(T);
            if(emptyValue != null) firstMatch = emptyValue;

            if (sort)
                Sort(ref list, comparer, bwWrap);

            var iIndex = list.BinarySearch(searchCriteria, comparer);

            // If we have a match.
            if (iIndex > -1) firstMatch = list[iIndex];
            
            // Setting even if not found. Can be negated, in which case the index is where it would go.
            index = iIndex;
            if (index < 0) index = ~(int)index; // List.Insert() does not allow for negative indexes.

            return firstMatch;
        }

        /// <summary>
        /// Finds the run of items equal to searchCriteria in a list sorted by comparer: lower and
        /// upper are the first and last index of the run. False, with both -1, when none matches.
        /// </summary>
        public static bool search<T>(List<T> list, T searchCriteria, IComparer<T> comparer, out int lower, out int upper)
        {
            lower = upper = -1;
            if (list == null || list.Count == 0) return false;
            int index = list.BinarySearch(searchCriteria, comparer);
            if (index < 0) return false;
            // Starts from whichever equal item BinarySearch hit and walks outward one step at a
            // time, so a long run costs linear time. In [1, 2, 2, 2, 3], searching 2 gives lower 1
            // and upper 3.
            lower = upper = index;
            while (lower > 0 && comparer.Compare(list[lower - 1], searchCriteria) == 0) lower--;
            while (upper < list.Count - 1 && comparer.Compare(list[upper + 1], searchCriteria) == 0) upper++;
            return true;
        }

        /// <summary>
        /// Because sorted starts as true, these overloads never sort and rely on list already being
        /// ordered by comparer.
        /// </summary>
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer)
        {
            bool sorted = true; // Defaulting to true because this is the more common case.
            return SearchList_GetAllMatching(searchCriteria, list, comparer, ref sorted, null);
        }
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, ThreadWrapper bwWrap)
        {
            bool sorted = true; // Defaulting to true because this is the more common case.
            return SearchList_GetAllMatching(searchCriteria, list, comparer, ref sorted, bwWrap);
        }
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, ref bool sorted)
        {
            return SearchList_GetAllMatching(searchCriteria, list, comparer, ref sorted, null);
        }

        /// <summary>
        /// Returns a new list of every item comparing equal to searchCriteria, found by one binary
        /// search and a walk in both directions. When sorted is false the caller's list is sorted
        /// in place and the flag is set to true, so the caller can skip the sort next time.
        /// Example: [1, 3, 3, 3, 5] with 3 returns [3, 3, 3].
        /// </summary>
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, ref bool sorted, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap) || searchCriteria == null || !NotNullOrEmpty(list) || comparer == null)
                return null;

            // Sort the list if we haven't done so already.
            if (!sorted)
            {
                Sort(ref list, comparer, bwWrap);
                sorted = true;
            }

            // Find the first match. (Returns a negative index if it doesn't exist.)
            int matchingIndex = list.BinarySearch(searchCriteria, comparer);
            if (matchingIndex < 0)
                return null;

            // Now, we want to find all matches, rather than only one.
            int firstIndex = matchingIndex;
            if ((matchingIndex - 1) >= 0)
                for (int i = matchingIndex - 1; i >= 0; i--)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return null;

                    if (comparer.Compare(searchCriteria, list[i]) != 0)
                        break;

                    firstIndex = i;
                }

            int lastIndex = matchingIndex;
            if ((matchingIndex + 1) < list.Count)
                for (int i = matchingIndex + 1; i < list.Count; i++)
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return null;

                    if (comparer.Compare(searchCriteria, list[i]) != 0)
                        break;

                    lastIndex = i;
                }

            if (ThreadWrapper.cancelled(bwWrap)) return null;

            // Return the list with the match(es).
            return list.GetRange(firstIndex, (lastIndex - firstIndex) + 1);
        }

        /// <summary>
        /// For each source item, removes every equal item from the sorted targetList, and stops
        /// once targetList is empty.
        /// </summary>
        public static void RemoveAllMatching<T>(List<T> sourceList, List<T> targetList, IComparer<T> comparer)
        {
            if (!NotNullOrEmpty(sourceList) || !NotNullOrEmpty(targetList) || comparer == null)
                return;

            // Search both lists, comparing for matching.
            foreach (var sourceItem in sourceList)
            {
                if (!NotNullOrEmpty(targetList)) return;
                RemoveAllMatching(sourceItem, targetList, comparer);
            }
        }

        public static void RemoveAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer)
        {
            int removedCount = 0;
            RemoveAllMatching(searchCriteria, list, comparer, out removedCount);
        }

        public static void RemoveAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, out int removedCount)
        {
            bool sorted = true; // Defaulting to true because this is the more common case.
            List<T> removedList = null;
            RemoveAllMatching(searchCriteria, list, comparer, ref sorted, out removedCount, out removedList);
        }

        public static void RemoveAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, out List<T> removedList)
        {
            bool sorted = true; // Defaulting to true because this is the more common case.
            int removedCount = 0;
            ValneVo.RemoveAllMatching(searchCriteria, list, comparer, ref sorted, out removedCount, out removedList);
        }

        /// <summary>
        /// Each round binary-searches, removes one hit and searches again until BinarySearch goes
        /// negative, so k matches cost k + 1 searches. Removing from a sorted list keeps it sorted.
        /// Removed items are appended to removedList through Add, and removedList stays null when
        /// nothing matched.
        /// </summary>
        public static void RemoveAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, ref bool sorted,
                                                out int removedCount, out List<T> removedList)
        {
            removedCount = 0;
            removedList = null;

            if (searchCriteria == null || !NotNullOrEmpty(list) || comparer == null)
                return;

            // Sort the list if we haven't done so already.
            if (!sorted)
            {
                list.Sort(comparer);
                sorted = true;
            }

            // Find the first match. (Returns a negative index if it doesn't exist.)
            int matchingIndex = 0;
            while (matchingIndex > -1)
            {
                // Find a match. If it's a match, remove the match.
                matchingIndex = list.BinarySearch(searchCriteria, comparer);
                // If we have a match, remove and retry. Otherwise we're done.
                if (matchingIndex > -1)
                {
                    ValneVo.Add(ref removedList, ValneVo.getValueAtIndex(list, matchingIndex));
                    ValneVo.RemoveAt(list, matchingIndex);
                    removedCount++;
                }
            }

            return;
        }

        public static bool AnyMatch<T>(List<T> listA, List<T> listB, IComparer<T> comparer)
        {
            return AnyMatch(listA, listB, comparer, default(T));
        }

        /// <summary>
        /// True as soon as any item of listA is found in listB by binary search, so listB must be
        /// sorted by comparer. emptyValue is the miss sentinel. For value types it has to be a
        /// value that never occurs: with the default 0 for ints, a genuine match of 0 equals the
        /// sentinel and is not counted.
        /// </summary>
        public static bool AnyMatch<T>(List<T> listA, List<T> listB, IComparer<T> comparer, T emptyValue)
        {
            if (!NotNullOrEmpty(listA) || !NotNullOrEmpty(listB) ||
                comparer == null) return false;

            foreach (var item in listA)
            {
                var matchingItem = SearchList_GetFirstMatching(item, listB, comparer, emptyValue);

                // This is primarily for value types.
                if (emptyValue != null && !Object.Equals(matchingItem, emptyValue)) return true;
                // This is used for objects.
                if (emptyValue == null && matchingItem != null) return true;
            }

            return false;
        }

        #endregion SortedList, Searching Sorted List

        /// <summary>
        /// Builds one column per public property of T, named after the property and typed with the
        /// underlying type for nullables, so an int? property gives an int column. Each item
        /// becomes a row, and null property values are stored as DBNull.Value.
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable();

            Type listType = typeof(T);
            PropertyInfo[] listProperties = listType.GetProperties();

            foreach (var listProperty in listProperties)
            {
                DataColumn col = new DataColumn(listProperty.Name, Nullable.GetUnderlyingType(listProperty.PropertyType) ?? listProperty.PropertyType);
                dataTable.Columns.Add(col);
            }

            foreach (var item in items)
            {
                DataRow row = dataTable.NewRow();
                foreach (var listProperty in listProperties)
                {
                    row[listProperty.Name] = listProperty.GetValue(item, null) ?? DBNull.Value;
                }
                dataTable.Rows.Add(row);
            }

            return dataTable;
        }

        public static List<T> getListWithNull<T>(int size)
        {
            return fillListWithNull<T>(null, size);
        }

        /// <summary>
        /// Appends size default(T) values to objList, creating it when null; a size of 0 or less
        /// adds nothing.
        /// </summary>
        public static List<T> fillListWithNull<T>(List<T> objList, int size)
        {
            if (objList == null) objList = new List<T>();

            for (int i = 0; i < size; i++) objList.Add(default(T));

            return objList;
        }

        /// <summary>
        /// Overwrites the inclusive range startIndex..endIndex, clipped at the end of the list: on
        /// a list of 5, the range 2..10 sets slots 2 to 4.
        /// </summary>
        public static void fillListWithObj<T>(List<T> objList, T obj, int startIndex, int endIndex)
        {
            for (int i = startIndex; i < objList.Count; i++)
            {
                if (i > endIndex) break;
                objList[i] = obj;
            }
        }

        /// <summary>
        /// Writes obj at each listed index, skipping any index outside 0..Count-1.
        /// </summary>
        public static void fillListWithObj<T>(List<T> objList, T obj, int[] indexes)
        {
            foreach (int index in indexes)
            {
                if (index < 0 || index >= objList.Count) continue;
                objList[index] = obj;
            }
        }

        /// <summary>
        /// Convert a List from a derived class to its base type.
        /// This complements to the built-in List<T>.Cast<T> method, which is used to convert from base to derived.
        /// </summary>
        /// <typeparam name="TDerived">Must be derived from TBase.</typeparam>
        /// <typeparam name="TBase"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static List<TBase> CastListToBase<TDerived, TBase>(IEnumerable<TDerived> source)
            where TDerived : TBase
        {
            // Upcast copy: the base-typed list holds the same references.
            if (source == null) return null;

            IEnumerable<TBase> target = CastListToBaseIEnum<TDerived, TBase>(source);

            List<TBase> list = new List<TBase>(target);

            return list;
        }

        /// <summary>
        /// Lazy iterator: items are upcast one by one as the sequence is enumerated.
        /// </summary>
        public static IEnumerable<TBase> CastListToBaseIEnum<TDerived, TBase>(IEnumerable<TDerived> source)
            where TDerived : TBase
        {
            if (source != null)
            {
                foreach (TDerived item in source)
                    yield return item;
            }
        }

        /// <summary>
        /// Convert a List from a base to a derived type. 
        /// This complements to the built-in List<TBase>.Cast<TDerived> method, which is used to convert from derived to base.
        /// </summary>
        /// <typeparam name="TBase"></typeparam>
        /// <typeparam name="TDerived"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static List<TDerived> CastListToDerived<TBase, TDerived>(IEnumerable<TBase> source)
            where TDerived : TBase
        {
            // Builds the list eagerly, so a cast failure surfaces here rather than later.
            if (source == null) return null;

            IEnumerable<TDerived> list = CastListToDerivedIEnum<TBase, TDerived>(source);

            return new List<TDerived>(list);
        }

        /// <summary>
        /// Each item is cast explicitly, which throws InvalidCastException for an item that is not
        /// a TDerived. Because this is an iterator, the throw happens during enumeration, not at
        /// the call.
        /// </summary>
        public static IEnumerable<TDerived> CastListToDerivedIEnum<TBase, TDerived>(IEnumerable<TBase> source)
            where TDerived : TBase
        {
            if (source != null)
            {
                foreach (TBase item in source)
                    yield return (TDerived)item;
            }
        }

        /// <summary>
        /// Returns the first element whose runtime type is T, or default(T) when none is.
        /// </summary>
        public static T getFirstObjectOfType<T, U>(List<U> list) where T : U
        {
            if (!NotNullOrEmpty(list)) return default(T);

            foreach (var objItem in list)
                if (objItem is T) return (T)objItem;

            return default(T);
        }

        /// <summary>
        /// Enumerable.Cast throws InvalidCastException when enumeration meets an item that cannot
        /// be cast to U. A null or empty list returns null.
        /// </summary>
        public static List<U> CastToType<T, U>(List<T> list)
        {
            if (!NotNullOrEmpty(list)) return null;
            IEnumerable<U> objList = list.Cast<U>();
            if (objList != null && objList.Count() > 0)
                return objList.ToList();
            return null;
        }
    }
}
