/*
 * Wraps a List<T> with a count of items not yet processed. Successful Add, Insert and insertSorted
 * raise that count, getAndRemoveFirst and decrement_count_incomplete lower it, and Clear zeroes
 * it. List work goes through the ValneVo helpers, which get the field by ref where they may
 * replace it, so the field holds whatever list the helper leaves.
 */
using System.Collections.Generic;

namespace normeto.opti.utilities
{
    /*
     * List with option to keep track of the count for incomplete values.
     */
    public class List_Custom<T>
    {
        private List<T> list;
        /// <summary>
        /// Changes made straight through this property bypass count_incomplete.
        /// </summary>
        public List<T> List { get { return list; } }
        // used to keep track of how many objects have not yet been completely processed
        private long count_incomplete = 0;

        
        public List_Custom()
        {
            this.list = new List<T>();
        }

        public int Count
        {
            get { return ValneVo.getCount(list); }
        }

        public long Count_incomplete
        {
            get { return count_incomplete; }
        }

        /// <summary>
        /// Stops at zero, unlike getAndRemoveFirst.
        /// </summary>
        public void decrement_count_incomplete()
        {
            if (count_incomplete > 0) count_incomplete--;
        }

        public bool NotNullOrEmpty()
        {
            return ValneVo.NotNullOrEmpty(this.list);
        }

        public void Clear()
        {
            this.list.Clear();
            this.count_incomplete = 0;
        }

        /// <summary>
        /// A null first item, as from an empty list, is returned without removal and leaves the
        /// counter alone; otherwise the counter drops with no floor at zero.
        /// </summary>
        public T getAndRemoveFirst()
        {
            T item = ValneVo.getValueAtIndex(this.list, 0);
            if (item == null)
                return item;

            ValneVo.RemoveAt(this.list, 0);
            this.count_incomplete--;
            return item;
        }

        /// <summary>
        /// The counter rises only when the helper reports the item was added.
        /// </summary>
        public bool Add(T item)
        {
            bool value = ValneVo.Add(ref this.list, item);
            if (value)
                this.count_incomplete++;
            return value;
        }

        public bool Insert(T item, int index)
        {
            bool value = ValneVo.Insert<T>(ref list, item, index);
            if (value)
                this.count_incomplete++;
            return value;
        }

        public bool insertSorted(T item, IComparer<T> comparer)
        {
            return insertSorted(item, null, comparer, false, default (T), null);
        }

        /// <summary>
        /// The comparer is checked here, so nothing is inserted or counted without one; the counter
        /// rises only on a true result.
        /// </summary>
        public bool insertSorted(T item, int? index, IComparer<T> comparer, bool insertMatching, T emptyValue, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap) || item == null || comparer == null)
                return false;

            bool value = ValneVo.InsertIntoSortedList(ref list, item, index, comparer, insertMatching, emptyValue, bwWrap);
            if (value)
                this.count_incomplete++;
            return value;
        }

        // Searches the List using comparer. Unsorted lists could result in erroneous results
        public T search_getFirstMatching(T searchCriteria, IComparer<T> comparer, ThreadWrapper bwWrap)
        {
            // Cancellation, a null criterion or a null comparer returns default(T) without
            // searching.
            if (ThreadWrapper.cancelled(bwWrap) || searchCriteria == null || comparer == null)
                return default(T);

            return ValneVo.SearchList_GetFirstMatching(searchCriteria, this.list, comparer, bwWrap);
        }

        // Returns List matching search criteria
        // Returns null if nothing exists
        public List<T> search_getAllMatching(T searchCriteria, IComparer<T> comparer, ThreadWrapper bwWrap)
        {
            // Returns null for the same early cases, matching the helper's null for no match.
            if (ThreadWrapper.cancelled(bwWrap) || searchCriteria == null || comparer == null)
                return null;

            return ValneVo.SearchList_GetAllMatching(searchCriteria, this.list, comparer, bwWrap);
        }

        public List<T> ToList()
        {
            return ValneVo.getNewList(this.list);
        }
    }
}
