/*
 * Wraps a List<T> so that the methods reading or changing it run under one lock object, and hands
 * the list work itself to ValneVo helpers. Alongside the list it keeps count_incomplete, a pending
 * counter that is separate from the list's size. A successful Add, Insert or insertSorted raises
 * that counter by one, and AddRange raises it by the other list's count. getAndRemoveFirst and
 * decrement_count_incomplete lower it, and Clear sets it to zero. Code that works on the raw List
 * directly can lock on LockObj to stay in step with these methods.
 */
using VelteRix;
using System.Collections.Generic;

namespace normeto.opti.utilities
{
    public class List_ThreadSafe<T>
    {
        private readonly object lockObj = new object();

        public object LockObj
        {
            get
            {
                return lockObj;
            }
        }

        private List<T> list;

        public List<T> List
        {
            get
            {
                return list;
            }
        }

        /// <summary>
        /// Tracks pending work, not list size: decrement_count_incomplete lowers it without
        /// removing anything, so it can differ from Count.
        /// </summary>
        private long count_incomplete = 0;

        //constructor
        public List_ThreadSafe()
        {
            list = new List<T>();
        }

        public int Count
        {
            get
            {
                lock (lockObj)
                {
                    return ValneVo.getCount(list);
                }
            }
        }

        public long Count_incomplete
        {
            get
            {
                return count_incomplete;
            }
        }

        public void decrement_count_incomplete()
        {
            lock (lockObj)
            {
                // Stops at zero, so extra calls leave the counter at 0.
                if (count_incomplete > 0)
                    count_incomplete--;
            }
        }

        public bool NotNullOrEmpty()
        {
            lock (lockObj)
            {
                return ValneVo.NotNullOrEmpty(list);
            }
        }

        public void Clear()
        {
            lock (lockObj)
            {
                list.Clear();
                count_incomplete = 0;
            }
        }

        public T getAndRemoveFirst()
        {
            lock (lockObj)
            {
                T item = ValneVo.getValueAtIndex(list, 0);
                // A null item leaves both the list and the counter unchanged; for a value-type T
                // this test is never true.
                if (item == null)
                    return item;

                ValneVo.RemoveAt(list, 0);
                // Unlike decrement_count_incomplete, this has no floor at zero, so removing after
                // a Clear can push the counter below zero.
                count_incomplete--;

                return item;
            }
        }

        //return true if able to add value
        public bool Add(T item)
        {
            lock (lockObj)
            {
                bool success = ValneVo.Add(ref list, item);
                if (success)
                    count_incomplete++;
                return success;
            }
        }

        //return true if able to add all items in other list
        public bool AddRange(List<T> otherList)
        {
            lock (lockObj)
            {
                bool success = ValneVo.AddRange(ref list, otherList);
                // Adds the full count of otherList, e.g. 3 for a three-item list, and only when
                // the helper reports success.
                if (success)
                    count_incomplete += ValneVo.getCount(otherList);

                return success;
            }
        }

        //return true if able to insert value
        public bool Insert(T item, int index)
        {
            lock (lockObj)
            {
                bool success = ValneVo.Insert(ref list, item, index);
                if (success)
                    count_incomplete++;
                return success;
            }
        }

        //return true if able to insert value through sorting
        public bool insertSorted(T item, IComparer<T> comparer)
        {
            // Uses no index hint, no matching-insert mode, default(T) as the empty value and no
            // ThreadWrapper.
            return insertSorted(item, null, comparer, false, default(T), null);
        }

        //return true if able to insert value through sorting
        public bool insertSorted(T item, int? index, IComparer<T> comparer, bool insertMatching, T emptyValue, ThreadWrapper bwWrap)
        {
            // These checks run before the lock is taken, so a cancelled request or missing
            // arguments return false without waiting on other threads.
            if (ThreadWrapper.cancelled(bwWrap) || item == null || comparer == null)
            {
                return false;
            }

            lock (lockObj)
            {
                bool success = ValneVo.InsertIntoSortedList(ref list, item, index, comparer, insertMatching, emptyValue, bwWrap);
                if (success)
                    count_incomplete++;
                return success;
            }
        }

        //return first matching item
        public T search_getFirstMatching(T searchCriteria, IComparer<T> comparer, ThreadWrapper bwWrap = null)
        {
            if(ThreadWrapper.cancelled(bwWrap) || searchCriteria == null || comparer == null)
            {
                // Gives default(T) on cancel or bad input, while search_getAllMatching returns
                // null in the same case.
                return default(T);
            }

            lock (lockObj)
            {
                return ValneVo.SearchList_GetFirstMatching<T>(searchCriteria, list, comparer, bwWrap);
            }
        }

        //Get all filled in matching values
        public List<T> search_getAllMatching(T searchCriteria, IComparer<T> comparer, ThreadWrapper bwWrap)
        {
            if (ThreadWrapper.cancelled(bwWrap) || searchCriteria == null || comparer == null)
            {
                return null;
            }

            lock (lockObj)
            {
                return ValneVo.SearchList_GetAllMatching(searchCriteria, list, comparer, bwWrap);
            }
        }
        
        //Get copy of list as normal list
        public List<T> ToList()
        {
            lock (lockObj)
            {
                return ValneVo.getNewList(list);
            }
        }
    }
}
