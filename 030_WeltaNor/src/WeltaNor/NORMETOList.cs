using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System;

namespace VelteRix {
    /// <summary>
    /// Static helpers for List&lt;T&gt;, most of which return early or return null on a null or
    /// empty list. Methods that take the list by ref may create it. The binary search helpers
    /// expect the list to be sorted by the same comparer they are given.
    /// </summary>
    public static class NORMETOList {

        /// <summary>
        /// This method reverses the order of the list passed in.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        public static void reverse<T>(List<T> list) {
            if (!NORMETOList.NotNullOrEmpty(list))
                return;
            list.Reverse();
        }

        /// <summary>
        /// This method returns a list of equal objects found in the two lists
        /// passed in that uses the IComparer<T> for its searching/matching 
        /// criteria. If there are no matches null is returned.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="listA"></param>
        /// <param name="listB"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static List<T> getCommonList<T>(List<T> listA, List<T> listB, IComparer<T> comparer) {
            if (!NORMETOList.NotNullOrEmpty(listA) || !NORMETOList.NotNullOrEmpty(listB) ||
                comparer == null)
                return null;
            // This stays null until the first match is added, so no matches gives null rather than
            // an empty list.
            List<T> commonList = null;
            foreach (T valA in listA) {
                // listB is searched with a binary search and is not sorted here, so it must
                // already be in comparer order. An unmatched value comes back as default(T), and
                // Add skips it when it is null.
                T valB = SearchList_GetFirstMatching(valA, listB, comparer);
                Add(ref commonList, valB);
            }
            return commonList;
        }

        /// <summary>
        /// This method converts the list passed in into a list of objects.
        /// If a null list is passed in null will be returned, if an empty
        /// list is passed in a empty object list will be created and returned.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<object> convertListToListOfObject<T>(List<T> list) {
            if (list == null)
                return null;
            else if (list.Count < 1)
                return new List<object>();
            // Add skips null items, so null entries are dropped and a list holding only nulls
            // yields null.
            List<object> objList = null;
            foreach (T t in list)
                Add(ref objList, (object)t);
            return objList;
        }

        /// <summary>
        /// This method returns the string value stored at the specified
        /// index from the list of strings. If the index is invalid
        /// String.Empty is returned.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string getStrValueAtIndex(List<string> list, int index,
            bool allowNull) {
            string strValue = getValueAtIndex(list, index);
            // A stored null and an out-of-range index look the same here. Both become an empty
            // string unless allowNull is set.
            if (strValue == null &&
                !allowNull)
                return string.Empty;
            return strValue;
        }

        /// <summary>
        /// This method returns the value stored at the specified
        /// index from the list passed in. If the index is invalid
        /// a null value is returned.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static T getValueAtIndex<T>(List<T> list, int index) {
            if (!NotNullOrEmpty(list))
                return default(T);
            if (index < 0 ||
                index > list.Count - 1)
                return default(T);
            return list[index];
        }

        /// <summary>
        /// Returns the first reference found that is contained in the list 
        /// passed in. If there is no reference return null, or if the list is
        /// null or empty, return null.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int? getIndexOfValue<T>(List<T> list, T value) {
            if (!NotNullOrEmpty(list))
                return null;
            for (int index = 0; index < list.Count; index++) {
                // This compares identity, not Equals, so an equal but distinct object is not
                // found.
                if (object.ReferenceEquals(list[index], value))
                    return index;
            }
            return null;
        }

        /// <summary>
        /// This method sets the string value at the specified
        /// index from the list of strings. If the index is invalid
        /// the method ignores the call.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static void setStrValueAtIndex(ref List<string> list, string item,
            int index) {
            // The flag is only needed to call the overload below, and its result is discarded.
            bool dispose = false;
            setStrValueAtIndex(ref list, item, index, ref dispose);
        }

        /// <summary>
        /// This method sets the string value at the specified
        /// index from the list of strings. If the index is invalid
        /// the method ignores the call. If the item being set is not
        /// null and the valueSet boolean passed in equals false
        /// it's value is changed to true.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static void setStrValueAtIndex(ref List<string> list, string item,
            int index, ref bool valueSet) {
            // null is stored as an empty string, so this path never puts null into the list.
            if (item == null)
                item = string.Empty;
            // valueSet only ever moves from false to true, and only when a non-empty string is
            // stored. Storing an empty string later leaves it true.
            if (!valueSet)
                valueSet = !string.IsNullOrEmpty(item);
            setValueAtIndex<string>(ref list, item, index);
        }

        /// <summary>
        /// This method sets the specified value, item, at the specified
        /// index from the list of generic type. If the index is invalid
        /// the method ignores the call.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static void setValueAtIndex<T>(ref List<T> list, T item,
            int index) {
            // A negative index returns before a null list would be created, so list stays null in
            // that case.
            if (index < 0)
                return;
            if (list == null)
                list = new List<T>();
            // This grows the list with default(T) up to index. Example: Count 2 and index 4 adds
            // three defaults, leaving Count 5 with the item at 4.
            while (index > (list.Count - 1)) {
                // item is null but I do not want to use a constraint here.
                list.Add(default(T));
            }
            list[index] = item;
        }

        /// <summary>
        /// This method returns a new instance of a list that has all
        /// of the items that are in the list passed in.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<T> getNewList<T>(List<T> list) {
            if (list == null)
                return null;
            return new List<T>(list);
        }

        /// <summary>
        /// Clears the list passed in.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        public static void Clear<T>(List<T> list) {
            if (!NotNullOrEmpty(list))
                return;
            list.Clear();
        }

        /// <summary>
        /// This method checks for a not null, not empty array
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static bool ArrayNotNullOrEmpty<T>(T[] arr) {
            if (arr == null)
                return false;
            if (arr.Length < 1)
                return false;
            return true;
        }

        /// <summary>
        /// This method converts arrays to lists
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static List<T> ConvertArrayToList<T>(T[] array) {
            // An empty array gives null, not an empty list.
            if (!ArrayNotNullOrEmpty(array))
                return null;
            return new List<T>(array);
        }

        /// <summary>
        /// Sorts the list based on the IComparer comparator passed in.
        /// All items in the list needs to implement the IComparable interface.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        public static void Sort<T>(ref List<T> list, IComparer<T> comparer) {
            Sort(ref list, comparer, false, null);
        }

        /// <summary>
        /// Sorts the list based on the IComparer comparator passed in.
        /// All items in the list needs to implement the IComparable interface.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        public static void Sort<T>(ref List<T> list, IComparer<T> comparer, ThreadWrapper bwWrap) {
            Sort(ref list, comparer, false, bwWrap);
        }

        /// <summary>
        /// Sorts the list based on the IComparer comparator passed in.
        /// All items in the list needs to implement the IComparable interface.
        /// If reverse equals true the list order will be reversed.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        public static void Sort<T>(ref List<T> list, IComparer<T> comparer, bool reverse) {
            Sort(ref list, comparer, reverse, null);
        }

        /// <summary>
        /// Sorts the list based on the IComparer comparator passed in.
        /// All items in the list needs to implement the IComparable interface.
        /// If reverse equals true the list order will be reversed.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        public static void Sort<T>(ref List<T> list, IComparer<T> comparer, bool reverse, ThreadWrapper bwWrap) {
            if (list == null ||
                comparer == null)
                return;
            // There's no need to sort less than 2 items
            if (list.Count < 2)
                return;

            // List.Sort is not stable, so items the comparer calls equal may swap places.
            // Reversing afterwards gives descending order.
            list.Sort(comparer);
            if (reverse)
                list.Reverse();
        }

        public static void Sort<T>(ref List<T> list) {
            Sort(ref list, false, null);
        }

        public static void Sort<T>(ref List<T> list, ThreadWrapper bwWrap) {
            Sort(ref list, false, bwWrap);
        }

        /// <summary>
        /// Sorts the list based on the IComparer comparator passed in.
        /// All items in the list needs to implement the IComparable interface.
        /// If reverse equals true the list order will be reversed.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        public static void Sort<T>(ref List<T> list, bool reverse) {
            Sort(ref list, reverse, null);
        }

        /// <summary>
        /// Sorts the list based on the IComparer comparator passed in.
        /// All items in the list needs to implement the IComparable interface.
        /// If reverse equals true the list order will be reversed.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        public static void Sort<T>(ref List<T> list, bool reverse, ThreadWrapper bwWrap) {
            if (list == null)
                return;
            // There's no need to sort less than 2 items
            if (list.Count < 2)
                return;

            // With no comparer, the default comparer for T is used. It throws
            // InvalidOperationException when T implements neither IComparable<T> nor IComparable.
            list.Sort();
            if (reverse)
                list.Reverse();
        }

        /// <summary>
        /// Removes the specified item from the list passed in.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="item"></param>
        public static bool Remove<T>(List<T> list, T item) {
            if (!NotNullOrEmpty(list) ||
                item == null)
                return false;
            // This matches by Equals and removes only the first equal item.
            return list.Remove(item);
        }

        /// <summary>
        /// Removes the object at the specified index from the list
        /// passed in. This method checks if the index is within
        /// the bounds of the list, if it is not it ignores the request.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="index"></param>
        public static void RemoveAt<T>(List<T> list, int? index) {
            if (!NotNullOrEmpty(list) ||
                !index.HasValue ||
                index.Value < 0)
                return;
            // index.Value is an int, so this binds to the int overload. Passing the nullable
            // itself would select this same method again and never return.
            RemoveAt(list, index.Value);
        }

        /// <summary>
        /// Removes the object at the specified index from the list
        /// passed in. This method checks if the index is within
        /// the bounds of the list, if it is not it ignores the request.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="index"></param>
        public static bool RemoveAt<T>(List<T> list, int index) {
            T removedItem;
            removedItem = default(T);
            return RemoveAt(list, index, out removedItem);
        }

        /// <summary>
        /// Removes the object at the specified index from the list
        /// passed in. This method checks if the index is within
        /// the bounds of the list, if it is not it ignores the request.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="index"></param>
        public static bool RemoveAt<T>(List<T> list, int index, out T removedItem) {
            removedItem = default(T);
            if (!NotNullOrEmpty(list) ||
                index < 0)
                return false;
            else if (index > list.Count - 1)
                return false;

            int prevListCount = list.Count;
            // The item is read before removal, since afterwards this index holds the next item.
            removedItem = getValueAtIndex(list, index);
            list.RemoveAt(index);
            return prevListCount != list.Count;
        }

        /// <summary>
        /// This method returns the range of items starting at the specified
        /// start index to the source list. The range to be returned is
        /// limited by the count passed in, if the count exceeds the end
        /// of the source list it is changed to be inclusive of the last
        /// item in the list (the count is changed to the count of items
        /// to be returned).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static List<T> GetRange<T>(List<T> list, int startIndex, int count) {
            if (!NotNullOrEmpty(list) ||
                startIndex < 0 || startIndex >= list.Count ||
                count < 1)
                return null;

            // Example: Count 10, startIndex 7, count 5 gives remainingCount 3, returning items 7
            // to 9.
            int remainingCount = list.Count - startIndex;
            if (count < remainingCount)
                remainingCount = count;

            return list.GetRange(startIndex, remainingCount);
        }

        /// <summary>
        /// Removes all of the items from the specified index to the end
        /// of the list passed in.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="startIndex"></param>
        public static void RemoveRange<T>(List<T> list, int startIndex) {
            if (!NotNullOrEmpty(list) ||
                startIndex < 0 ||
                startIndex >= list.Count)
                return;

            // Example: Count 6 and startIndex 2 removes items 2 to 5.
            int count = list.Count - startIndex;
            RemoveRange(list, startIndex, count);
        }

        /// <summary>
        /// Removes the specified number of items starting at the specified 
        /// index of the list passed in. The range to be removed is
        /// limited by the count passed in, if the count exceeds the end
        /// of the source list it is changed to be inclusive of the last
        /// item in the list (the count is changed to the count of items to
        /// removed from the startIndex to the end of the list).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="startIndex"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static void RemoveRange<T>(List<T> list, int startIndex, int count) {
            if (!NotNullOrEmpty(list) ||
                startIndex < 0 ||
                count < 1 ||
                startIndex >= list.Count)
                return;

            // This clamps count so the range ends at the last item. Example: Count 10, startIndex
            // 8, count 5: 8 + 4 = 12 is past the end, so count becomes 2.
            if (startIndex + (count - 1) >= list.Count)
                count = list.Count - startIndex;

            list.RemoveRange(startIndex, count);
        }

        /// <summary>
        /// This method removes all references that are contained in the target list
        /// from the source list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="targetList"></param>
        public static void RemoveReferences<T>(List<T> list, List<T> targetList) {
            if (!NotNullOrEmpty(list) ||
                !NotNullOrEmpty(targetList))
                return;
            // Each target item removes at most one occurrence. Example: if list holds x twice and
            // targetList holds x once, one x remains.
            foreach (T item in targetList)
                RemoveReference(list, item);
        }

        /// <summary>
        /// Removes the specified item from the list passed in.
        /// This method removes the first reference (pointer)
        /// that matches the 'item' passed in (only items
        /// with the exact same pointer are removed).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="item"></param>
        public static bool RemoveReference<T>(List<T> list, T item) {
            try {
                if (!NotNullOrEmpty(list) ||
                    item == null)
                    return false;
                // We must iterate in reverse to remove the final
                // references first. Again the user may intend to keep
                // only the item with the latest reference.
                for (int index = list.Count - 1; index >= 0; index--) {
                    if (object.ReferenceEquals(list[index], item)) {
                        list.RemoveAt(index);
                        // The method returns after one removal, so earlier occurrences of the same
                        // reference stay in the list.
                        return true;
                    }
                }
                return false;
            } catch (Exception) {
                // Any exception raised while scanning or removing is reported as not removed.
                return false;
            }
        }

        /// <summary>
        /// Inserts an object into the destination list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool Insert<T>(ref List<T> destList, T item, int? index) {
            return Insert(ref destList, item, index, null);
        }

        /// <summary>
        /// Inserts an object into the destination list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool Insert<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer) {
            // A null item is rejected before destList is created, so a null list stays null.
            if (item == null)
                return false;

            if (destList == null)
                destList = new List<T>();

            // On an empty list the index is ignored and the item becomes the only element.
            if (destList.Count > 0) {
                if (index != null) {
                    if (index < 0) {
                        /* bitwise compliment of the index.
                         * A negative value means that zero elements matched. 
                         * In this case, if we want to insert the element to 
                         * the list we need this complement to determine
                         * where to insert it. The final element of the 
                         * list (bitwise) is the largest element (ex : ~0 = -1
                         * and ~1 = -2). 
                         */
                        index = ~index.Value;
                    }

                    // Example: index 2 in a list of 3 inserts before the last item. Index 5
                    // throws, so the item is appended and, when a comparer is given, the list is
                    // re-sorted.
                    try {
                        destList.Insert((int)index, item);
                    } catch (Exception) {
                        // add to the end of the list.
                        destList.Add(item);
                        // We sort to make sure the objects are in the right order.
                        if (comparer != null)
                            Sort(ref destList, comparer);
                    }
                } else {
                    // add to the end of the list.
                    destList.Add(item);
                }
            } else {
                destList.Add(item);
            }
            return true;
        }

        /// <summary>
        /// This method inserts the entire range of items in the specified
        /// list, list, into a list starting at the specified index. 
        /// The range cannot be inserted after the last item. Doing so
        /// would equate to an Append.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="list"></param>
        /// <param name="index"></param>
        public static void InsertRange<T>(ref List<T> destList, List<T> list, int index) {
            // index must name an existing position from 0 to Count - 1, or be 0 when destList is
            // null or empty, so a range can never go after the last item. Example: Count 3 allows
            // 0, 1 or 2.
            if (!NotNullOrEmpty(list) ||
                index < 0 ||
                index > (getCount(destList) == 0 ? 0 : getCount(destList) - 1))
                return;

            // A null or empty destList gets the range appended. AddRange also creates the list
            // when it is null.
            if (!NotNullOrEmpty(destList))
                AddRange(ref destList, list);
            else
                destList.InsertRange(index, list);
        }

        /// <summary>
        /// This method inserts the specified item to a sorted list in
        /// the position that would keep it sorted. The list passed in
        /// needs to be sorted, by the comparer passed in, if not 
        /// it will be sorted. The item passed in will
        /// not be inserted into the list if the item already exists
        /// in the list.
        /// The IComparer must be able to handle comparing against
        /// an empty/uninstantiated item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList,
            T item, IComparer<T> comparer) {
            // The literal false is a bool, so this binds to the insertMatching overload, not the
            // emptyValue one, and duplicates are rejected.
            return InsertIntoSortedList(ref destList, item, comparer, false);
        }

        /// <summary>
        /// This method inserts the specified item to a sorted list in
        /// the position that would keep it sorted. The list passed in
        /// needs to be sorted, by the comparer passed in, if not 
        /// it will be sorted. The item passed in will
        /// not be inserted into the list if the item already exists
        /// in the list.
        /// The IComparer must be able to handle comparing against
        /// an empty/uninstantiated item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList,
            T item, IComparer<T> comparer, ThreadWrapper bwWrap) {
            // insertMatching is false and emptyValue is default(T), so duplicates are rejected and
            // a null search result means no match.
            return InsertIntoSortedList(ref destList, item, null, comparer, false,
                default(T), bwWrap);
        }

        /// <summary>
        /// This method inserts the specified item to a sorted list in
        /// the position that would keep it sorted. The list passed in
        /// needs to be sorted, by the comparer passed in, if not 
        /// it will be sorted. The item passed in will
        /// not be inserted into the list if the item already exists
        /// in the list.
        /// The IComparer must be able to handle comparing against
        /// an empty/uninstantiated item - emptyValue will be used
        /// to represent this state. If the item already exists in
        /// the list the item will be added anyway. The list
        /// will not be sorted.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList,
            T item, IComparer<T> comparer, T emptyValue) {
            // This overload has no cancellation.
            return InsertIntoSortedList(ref destList, item, null, comparer, false,
                emptyValue, null);
        }

        /// <summary>
        /// This method inserts the specified item to a sorted list in
        /// the position that would keep it sorted. The list passed in
        /// needs to be sorted, by the comparer passed in, if not 
        /// it will be sorted. The item passed in will
        /// not be inserted into the list if the item already exists
        /// in the list unless insertMatching equals true.
        /// The IComparer must be able to handle comparing against
        /// an empty/uninstantiated item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <param name="insertMatching"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList,
            T item, IComparer<T> comparer, bool insertMatching) {
            return InsertIntoSortedList(ref destList, item, null, comparer,
                insertMatching);
        }

        /// <summary>
        /// This method inserts the specified item to a sorted list in
        /// the position that would keep it sorted. The list passed in
        /// needs to be sorted, by the comparer passed in, if not 
        /// it will be sorted. The item passed in will
        /// not be inserted into the list if the item already exists
        /// in the list unless insertMatching equals true.
        /// The IComparer must be able to handle comparing against
        /// an empty/uninstantiated item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <param name="insertMatching"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList,
            T item, IComparer<T> comparer, bool insertMatching, ThreadWrapper bwWrap) {
            return InsertIntoSortedList(ref destList, item, null, comparer,
                insertMatching, default(T), bwWrap);
        }
        /// <summary>
        /// This method inserts the specified item to a sorted list in
        /// the position that would keep it sorted. The list passed in
        /// needs to be sorted, by the comparer passed in and the index
        /// needs to be the correct insert position of the index (a value less
        /// than 0 is assumed to mean no matching value exists at that position,
        /// just as calculated from the List::BinarySearch implementation).
        /// Any value less than 0 will be bitwise complimented to calculate the
        /// element it must be inserted in the proper order. If these conditions
        /// are not met the list will be sorted after the item is added to the list.
        /// The insertMatching boolean determines if the item should be inserted 
        /// if an element exists in the list where the Compare method of the
        /// comparer returns equal (a value of 0).
        /// The IComparer must be able to handle comparing against
        /// an empty/uninstantiated item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <param name="insertMatching"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer) {
            return InsertIntoSortedList(ref destList, item, index, comparer, false);
        }

        /// <summary>
        /// This method inserts the specified item to a sorted list in
        /// the position specified by the index (a value less
        /// than 0 is assumed to mean no matching value exists at that position,
        /// just as calculated from the List::BinarySearch implementation).
        /// Any value less than 0 will be bitwise complimented to calculate the
        /// element it must be inserted in the proper order. If these conditions
        /// are not met the list will be sorted after the item is added to the list.
        /// The insertMatching boolean determines if the item should be inserted 
        /// if an element exists in the list where the Compare method of the
        /// comparer returns equal (a value of 0).
        /// The IComparer must be able to handle comparing against
        /// an empty/uninstantiated item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <param name="comparer"></param>
        /// <param name="insertMatching"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList,
            T item, int? index, IComparer<T> comparer, bool insertMatching) {
            return InsertIntoSortedList(ref destList, item, index, comparer,
                insertMatching, default(T), null);
        }

        public static bool InsertIntoSortedList<T>(ref List<T> destList,
                                                   T item, int? index,
                                                   IComparer<T> comparer, bool insertMatching,
                                                   T emptyValue, ThreadWrapper bwWrap) {
            // Cancellation is checked first, so a cancelled call leaves destList untouched, even
            // when it is null.
            if (ThreadWrapper.cancelled(bwWrap) ||
                item == null)
                return false;

            if (destList == null)
                destList = new List<T>();

            if (destList.Count > 0) {
                // When the caller supplies an index and allows duplicates, the search is skipped
                // and that index is used as is. In every other case the search runs and overwrites
                // index with the match or insert position.
                if (index == null || !insertMatching) {
                    T valueFound = SearchList_GetFirstMatching(item, destList, comparer,
                        false, out index, emptyValue, bwWrap);
                    // With a null emptyValue, a null result means no match. Otherwise a result
                    // equal to emptyValue means no match, so a list item that Equals emptyValue is
                    // treated as absent.
                    if (emptyValue == null) {
                        if (!insertMatching && valueFound != null)
                            return false;
                    } else {
                        if (!insertMatching && !valueFound.Equals(emptyValue))
                            return false;
                    }
                }

                // index is only null here when the search returned early, for example with no
                // comparer or after cancellation, so nothing is inserted.
                if (index == null)
                    return false;

                /* bitwise compliment of the index if value is negative.
                 * A negative value means that zero elements matched. 
                 * In this case, if we want to insert the element to 
                 * the list we need this complement to determine
                 * where to insert it. The final element of the 
                 * list (bitwise) is the largest element (ex : ~0 = -1
                 * and ~1 = -2). 
                 */
                if (index < 0)
                    index = ~index.Value;
                // Insert accepts 0 through Count. A supplied index outside that range throws, and
                // the item is appended and the list re-sorted instead, so the list still ends in
                // comparer order.
                try {
                    destList.Insert(index.Value, item);
                } catch (Exception) {
                    // add to the end of the list.
                    destList.Add(item);
                    // We sort to make sure the objects are in the right order.
                    Sort(ref destList, comparer);
                }
            } else {
                // On an empty list no search is needed, and the item becomes the only element.
                destList.Add(item);
            }
            return true;
        }

        /// <summary>
        /// This method inserts all of the items in the source list into
        /// a sorted destination list in the order that would keep it sorted. 
        /// The source list does not need to be sorted.
        /// The destination list passed in needs to be sorted, by the 
        /// comparer passed in, if not it will be sorted.
        /// NOTE: Does not require the emptyValue parameter as in
        /// the case of the function InsertIntoSortedList... This is
        /// because the binary search performed by this function will
        /// always have an empty emptyValue compare. This choice was
        /// made due to performance reasons.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="sourceList"></param>
        /// <param name="comparer"></param>
        public static bool InsertListIntoSortedList<T>(ref List<T> destList,
            List<T> sourceList, IComparer<T> comparer, bool insertMatching) {
            return InsertListIntoSortedList(ref destList, sourceList, comparer,
                insertMatching, null);
        }

        /// <summary>
        /// This method inserts all of the items in the source list into
        /// a sorted destination list in the order that would keep it sorted. 
        /// The source list does not need to be sorted.
        /// The destination list passed in needs to be sorted, by the 
        /// comparer passed in, if not it will be sorted.
        /// NOTE: Does not require the emptyValue parameter as in
        /// the case of the function InsertIntoSortedList... This is
        /// because the binary search performed by this function will
        /// always have an empty emptyValue compare. This choice was
        /// made due to performance reasons.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="sourceList"></param>
        /// <param name="comparer"></param>
        public static bool InsertListIntoSortedList<T>(ref List<T> destList,
            List<T> sourceList, IComparer<T> comparer, bool insertMatching,
            ThreadWrapper bwWrap) {
            // Cancellation is also checked inside each insert, so a cancel part way through keeps
            // the items inserted so far.
            if (ThreadWrapper.cancelled(bwWrap) ||
                !NotNullOrEmpty(sourceList))
                return false;

            bool success = false;
            // Note: The items will NOT be inserted if they already match.
            foreach (T item in sourceList) {
                // destList may be null on the first pass. The first successful insert creates it,
                // and later passes see it through the ref.
                if (InsertIntoSortedList(ref destList, item, null, comparer,
                        insertMatching, default(T), bwWrap))
                    success = true;
            }
            // The result is true when at least one item was inserted. Items that already match are
            // skipped without failing the call.
            return success;
        }

        /// <summary>
        /// This method replaces all items that match an item from the source
        /// list in the destination list passed in. The list passed in
        /// needs to be sorted, by the comparer passed in, if not 
        /// it will be sorted. It will replace all matching values based
        /// on the IComparer<T> passed in. The IComparer must be able to
        /// handle comparing against an empty/uninstantiated item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool ReplaceMatching<T>(ref List<T> destList,
            List<T> sourceList, IComparer<T> comparer) {
            if (!NotNullOrEmpty(sourceList) ||
                comparer == null)
                return false;

            // Each item is matched and placed on its own, so later items see the earlier
            // replacements. The result is true whenever the arguments are usable, however many
            // items matched.
            foreach (T item in sourceList)
                ReplaceMatching(ref destList, item, comparer);
            return true;
        }

        /// <summary>
        /// This method replaces all items that match the item passed in with
        /// the item passed in in the destination list. If the item does not
        /// currently exist in the list it will be added. The list passed in
        /// needs to be sorted, by the comparer passed in, if not 
        /// it will be sorted. It will replace all matching values based
        /// on the IComparer<T> passed in. The IComparer must be able to
        /// handle comparing against an empty/uninstantiated item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool ReplaceMatching<T>(ref List<T> destList,
            T item, IComparer<T> comparer) {
            if (item == null ||
                comparer == null)
                return false;

            int? index = null;
            // There is no sort here, so destList must already be in comparer order. On a miss,
            // index holds the insert position, which Insert uses to keep that order.
            T valueFound = SearchList_GetFirstMatching(item, destList, comparer,
                false, out index);
            // A null result means no match. With a null destList, index is null as well and Insert
            // just creates the list with this item.
            if (valueFound == null)
                // if there is not match, insert the item into the sorted
                // list in the proper order.
                Insert(ref destList, item, index, comparer);
            else
                // if a matching value is found, replace it.
                Replace(ref destList, item, index);
            return true;
        }

        /// <summary>
        /// This method replaces the item in the list passed in with
        /// the item passed in at the specified index. This method
        /// will not add the item to the list if it is not found.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool Replace<T>(ref List<T> destList, T item, int? index) {
            if (!NotNullOrEmpty(destList) || item == null ||
                index == null) {
                return false;
            }

            // A complemented BinarySearch result is turned back into a position before the bounds
            // check.
            if (index < 0)
                index = ~index.Value;
            if (index > (destList.Count - 1))
                return false;

            destList[(int)index] = item;
            return true;
        }

        /// <summary>
        /// This method adds an item to the specific list. 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool Add<T>(ref List<T> destList, T item) {
            // Null items are never added. Several callers rely on this to drop unmatched or null
            // values and to leave destList null when nothing is added.
            if (item == null)
                return false;

            if (destList == null)
                destList = new List<T>();

            destList.Add(item);
            return true;
        }

        /// <summary>
        /// Elements that are null or not of type T are skipped. With no element of type T the
        /// result is null, not an empty list.
        /// </summary>
        public static List<T> GetListOfType<T>(List<object> objList) {
            List<T> t = new List<T>();
            foreach (object o in objList) {
                if (o is T)
                    t.Add((T)o);
            }
            if (NotNullOrEmpty(t))
                return t;
            return null;
        }

        /// <summary>
        /// This method adds all of the values from the specified source list 
        /// to the specified destination list. This method only adds unique items - 
        /// defined as those that the given destination list does not already
        /// contain. 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="sourceList"></param>
        public static void AddValuesFromOther<T>(ref List<T> destList, List<T> sourceList) {
            if (!NotNullOrEmpty(sourceList))
                return;

            // An empty but non-null destList is swapped for a new list, so the caller's original
            // list object is not the one filled.
            if (!NotNullOrEmpty(destList))
                destList = new List<T>();

            foreach (T item in sourceList) {
                if (item == null)
                    continue;
                // This uses Equals and checks against the growing destList, so duplicates within
                // sourceList are also added only once.
                if (!destList.Contains(item))
                    destList.Add(item);
            }
        }

        /// <summary>
        /// This method adds all items from the source list to the destination list,
        /// as long as the source list is not null and contains at
        /// least one element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="sourceList"></param>
        public static void AddRange<T>(ref List<T> destList, List<T> sourceList) {
            // Unlike the array overload below, destList is created even when sourceList is null or
            // empty.
            if (destList == null)
                destList = new List<T>();

            if (!NotNullOrEmpty(sourceList))
                return;

            destList.AddRange(sourceList);
        }

        /// <summary>
        /// This method adds all items from the source array to the destination list,
        /// as long as the source array is not null and contains at
        /// least one element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="sourceArr"></param>
        public static void AddRange<T>(ref List<T> destList, T[] sourceArr) {
            if (!ArrayNotNullOrEmpty(sourceArr))
                return;
            if (destList == null)
                destList = new List<T>();

            destList.AddRange(sourceArr);
        }

        /// <summary>
        /// This method returns a string holding the values for a string list
        /// separated by a comma and a space.
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static string print<T>(List<T> list) {
            return print(list, ", ");
        }

        /// <summary>
        /// This method returns a string holding the values for a string list
        /// separated by the separator passed in.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string print<T>(List<T> list, string separator) {
            if (!NotNullOrEmpty(list))
                return String.Empty;
            StringBuilder builder = new StringBuilder();
            bool flag = false;

            foreach (T item in list) {
                // Null items and items whose ToString is empty are skipped, and the separator only
                // goes between written items. Example: [a, null, "", b] gives "a, b".
                if (item == null)
                    continue;
                if (String.IsNullOrEmpty(item.ToString()))
                    continue;
                if (flag)
                    builder.Append(separator);
                builder.Append(item.ToString());
                flag = true;
            }
            return builder.ToString();
        }

        /// <summary>
        /// This method adds the value to the list specified
        /// if it does not already exist as a unique value
        /// in the list being added to. If the item already
        /// exists a copy is not added.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        public static bool AddValue<T>(ref List<T> list, T value) {
            T matchingValue;
            matchingValue = default(T);
            return AddValue(ref list, value, false, out matchingValue);
        }

        /// <summary>
        /// This method adds the value to the list specified
        /// if it does not already exist as a unique value
        /// in the list being added to. If the item already
        /// exists a copy is not added.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        public static bool AddValue<T>(ref List<T> list, T value, bool replace) {
            T matchingValue;
            matchingValue = default(T);
            return AddValue(ref list, value, replace, false, out matchingValue);
        }

        /// <summary>
        /// This method adds the value to the list specified
        /// if it does not already exist as a unique value
        /// in the list being added to. If the item already
        /// exists a copy is not added.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        public static bool AddValue<T>(ref List<T> list, T value, bool getMatching, out T matchingValue) {
            return AddValue(ref list, value, false, getMatching, out matchingValue);
        }

        /// <summary>
        /// This method adds the value to the list specified
        /// if it does not already exist as a unique value
        /// in the list being added to. If the item already
        /// exists a copy is not added.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        public static bool AddValue<T>(ref List<T> list, T value, bool replace, bool getMatching, out T matchingValue) {
            matchingValue = default(T);
            if (value == null)
                return false;

            // An empty but non-null list is replaced by a new one, so the caller's list object is
            // not modified.
            if (!NotNullOrEmpty(list))
                list = new List<T>();

            // The result is true only when value was added. An existing equal value gives false
            // even when it was replaced.
            if (!list.Contains(value)) {
                list.Add(value);
                return true;
            } else if (replace || getMatching) {
                for (int index = 0; index < list.Count; index++) {
                    T item = list[index];
                    // item is read before the slot is overwritten, so matchingValue is the
                    // previous element, not value.
                    if (value.Equals(item)) {
                        if (replace)
                            list[index] = value;
                        if (getMatching)
                            matchingValue = item;
                        break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// This method returns true if both of the lists contain exactly the
        /// same items.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list1"></param>
        /// <param name="list2"></param>
        /// <returns></returns>
        public static bool ListEquals<T>(List<T> list1, List<T> list2) {
            // Null and empty lists count as equal to each other.
            if ((list1 == null || list1.Count == 0) &&
                (list2 == null || list2.Count == 0))
                return true;
            if (!getCount(list1).Equals(
                    getCount(list2)))
                return false;

            // Order is ignored and repeats are not counted. Example: [a, a, b] and [a, b, b] are
            // equal because both hold 3 items and each item is found in the other.
            if (NotNullOrEmpty(list1) &&
                NotNullOrEmpty(list2)) {
                foreach (T s in list1)
                    if (!list2.Contains(s))
                        return false;

                foreach (T s in list2)
                    if (!list1.Contains(s))
                        return false;
            }
            return true;
        }

        /// <summary>
        /// This method returns true if the other list contains at least
        /// one item in the otherList that the mainList does not contain.
        /// This method will iterate through all of the items in the
        /// otherList and determine if the mainList contains each specific
        /// item in the otherList. It the mainList does not contain the 
        /// item in the otherList return true.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="mainList"></param>
        /// <param name="otherList"></param>
        public static bool OtherListContainsItemMainListNotContains<T>(List<T> mainList, List<T> otherList) {
            // An empty otherList has nothing missing from mainList, so the result is false. An
            // empty mainList lacks every item, so the result is true.
            if (!NotNullOrEmpty(otherList))
                return false;
            if (!NotNullOrEmpty(mainList))
                return true;

            foreach (T a in otherList) {
                if (!Contains(mainList, a))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This method checks for a not null, not empty list
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool NotNullOrEmpty(System.Collections.IList list) {
            if (list == null)
                return false;
            if (list.Count < 1)
                return false;
            return true;
        }

        /// <summary>
        /// This method checks for a not null, not empty list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool NotNullOrEmpty<T>(List<T> list) {
            if (list == null)
                return false;
            if (list.Count < 1)
                return false;
            return true;
        }

        /// <summary>
        /// Returns an array of items stored in the list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        public static T[] ToArray<T>(List<T> list) {
            // An empty list gives null, not an empty array.
            if (!NotNullOrEmpty(list))
                return null;
            return list.ToArray();
        }

        /// <summary>
        /// Checks if the list contains an instance of the object 
        /// passed in. Uses IEquatable<T> Equals.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool Contains<T>(List<T> list, T value) {
            T matchingValue;
            matchingValue = default(T);
            return Contains(list, value, false, out matchingValue);
        }

        /// <summary>
        /// Checks if the list contains an instance of the object 
        /// passed in. Uses IEquatable<T> Equals. Returns the
        /// value that it equals - if any.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool Contains<T>(List<T> list, T value, bool getMatching, out T matchingValue) {
            matchingValue = default(T);
            if (!NotNullOrEmpty(list))
                return false;

            bool valueExists = list.Contains(value);
            // List.Contains and the loop both use Equals. The loop only runs to hand back the
            // list's own instance, which can differ from value when Equals compares contents.
            if (valueExists && getMatching) {
                for (int index = 0; index < list.Count; index++) {
                    T item = list[index];
                    if (value.Equals(item)) {
                        matchingValue = item;
                        break;
                    }
                }
            }
            return valueExists;
        }

        /// <summary>
        /// This method adds all references in the source list to the destination
        /// list as long as the destination list doesn't already contain the reference.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="sourceList"></param>
        public static void AddReferences<T>(ref List<T> destList, List<T> sourceList) {
            if (!NotNullOrEmpty(sourceList))
                return;

            foreach (T item in sourceList)
                AddReference(ref destList, item);
        }

        /// <summary>
        /// This method attempts to add the reference, item, to the destination list.
        /// If the destination list does not already contain the reference the item
        /// will be added. If the destination list is null it will be created.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        public static void AddReference<T>(ref List<T> destList, T item) {
            // This is an identity check, so an equal but distinct object is still added. A null
            // item is never added because Add rejects it.
            if (ContainsReference(destList, item))
                return;
            Add(ref destList, item);
        }

        /// <summary>
        /// This method returns true if the list specified contains a reference
        /// to the item specified (as opposed to simply containing an object
        /// with the same values).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool ContainsReference<T>(List<T> list, T item) {
            int? index;
            index = default(int?);
            return ContainsReference(list, item, out index);
        }

        /// <summary>
        /// This method returns true if the list specified contains a reference
        /// to the item specified (as opposed to simply containing an object
        /// with the same values).
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool ContainsReference<T>(List<T> list, T item, out int? index) {
            // index stays null when nothing is found.
            index = null;
            if (!NotNullOrEmpty(list) ||
                item == null)
                return false;

            for (int i = 0; i < list.Count; i++) {
                T tmpItem = list[i];
                if (object.ReferenceEquals(tmpItem, item)) {
                    index = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// This method will return the object count for the generic type
        /// List. If the value is null or empty it returns 0.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static int getCount<T>(List<T> list) {
            if (!NotNullOrEmpty(list))
                return 0;
            return list.Count;
        }

        /// <summary>
        /// This method searches the list for a value using a linear
        /// search (O(n)). Finds all of the items contained in the 
        /// list as defined using the IComparer<T> 
        /// CompareTo implementation.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="criteriaItem"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static List<T> findAllMatchingLinear<T>(T criteriaItem,
            List<T> list, IComparer<T> comparer) {
            // This stays null when nothing matches. The list need not be sorted, since every item
            // is compared.
            List<T> matchingValues = null;

            if (criteriaItem != null && list != null && comparer != null) {
                // The criteria is always the first argument to Compare.
                foreach (T item in list)
                    if (comparer.Compare(criteriaItem, item) == 0)
                        Add(ref matchingValues, item);
            }
            return matchingValues;
        }

        /// <summary>
        /// Utilizes the binary search method from list, using the IComparer<T> 
        /// passed in for all  searching and comparing. Returns the first item
        /// matching the criteria specified. The list passed in must already
        /// be sorted (with the same comparer passed in) or this method
        /// will run as incorrect.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer) {
            int? index;
            index = default(int?);
            return SearchList_GetFirstMatching(searchCriteria, list, comparer,
                false, out index);
        }

        /// <summary>
        /// Utilizes the binary search method from list, using the IComparer<T> 
        /// passed in for all  searching and comparing. Returns the first item
        /// matching the criteria specified. The list passed in must already
        /// be sorted (with the same comparer passed in) or this method
        /// will run as incorrect.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer, ThreadWrapper bwWrap) {
            int? index;
            index = default(int?);
            return SearchList_GetFirstMatching(searchCriteria, list, comparer,
                false, out index, default(T), bwWrap);
        }

        /// <summary>
        /// Utilizes the binary search method from list, using the IComparer<T> 
        /// passed in for all searching and comparing. Returns the first item
        /// matching the criteria specified and will return the emptyValue
        /// if the value doesn't exist in the list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <param name="emptyValue"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer, T emptyValue) {
            int? index;
            index = default(int?);
            return SearchList_GetFirstMatching(searchCriteria, list, comparer,
                false, out index, emptyValue, null);
        }

        /// <summary>
        /// Utilizes the binary search method from list, using the IComparer<T> 
        /// passed in for all searching and comparing. Returns the first item
        /// matching the criteria specified. The list passed in must already
        /// be sorted (with the same comparer passed in) or this method
        /// will run as incorrect unless sort equals true.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer, bool sort) {
            int? index;
            index = default(int?);
            return SearchList_GetFirstMatching(searchCriteria, list, comparer,
                sort, out index);
        }

        /// <summary>
        /// Utilizes the binary search method from list, using the IComparer<T> 
        /// passed in for all searching and comparing. Returns the first item
        /// matching the criteria specified. The list passed in must already
        /// be sorted (with the same comparer passed in) or this method
        /// will run as incorrect unless sort equals true. The out
        /// param index will always be set. index is the index of the matching
        /// item - if not found ~index is the proper insert index.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer, bool sort, out int? index) {
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, sort,
                out index, default(T), null);
        }

        /// <summary>
        /// Utilizes the binary search method from list, using the IComparer<T> 
        /// passed in for all searching and comparing. Returns the first item
        /// matching the criteria specified. The list passed in must already
        /// be sorted (with the same comparer passed in) or this method
        /// will run as incorrect unless sort equals true. The out
        /// param index will always be set. index is the index of the matching
        /// item - if not found ~index is the proper insert index.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="emptyValue"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer, T emptyValue, ThreadWrapper bwWrap) {

            int? index;
            index = default(int?);
            return SearchList_GetFirstMatching(searchCriteria, list, comparer, false,
                out index, emptyValue, bwWrap);
        }

        /// <summary>
        /// Utilizes the binary search method from list, using the IComparer<T> 
        /// passed in for all searching and comparing. Returns the first item
        /// matching the criteria specified. The list passed in must already
        /// be sorted (with the same comparer passed in) or this method
        /// will run as incorrect unless sort equals true. The out
        /// param index will always be set. index is the index of the matching
        /// item - if not found ~index is the proper insert index. emptyValue
        /// will be returned if there are no matches and the value can be 
        /// inserted at emptyValue's index (from the return of the
        /// List<T>.BinarySearch method). 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="emptyValue"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer, bool sort, out int? index, T emptyValue, ThreadWrapper bwWrap) {
            index = default(int?);
            if (ThreadWrapper.cancelled(bwWrap) ||
                searchCriteria == null ||
                !NotNullOrEmpty(list) ||
                comparer == null) {
                // A cancelled call, a null criteria, a null or empty list, or a missing comparer
                // returns emptyValue (or default) and leaves index null.
                return (emptyValue == null ? default(T) : emptyValue);
            }

            T nextItem;
            nextItem = default(T);
            // When there is no match, emptyValue comes back. Callers that pass one must test the
            // result against emptyValue rather than null.
            if (emptyValue != null)
                nextItem = emptyValue;

            // The list is sorted in place. The caller's list is reordered too, even though only
            // the reference was passed in.
            if (sort)
                Sort(ref list, comparer, bwWrap);

            // List.BinarySearch returns the index of a matching element, or the bitwise complement
            // of the insert position when nothing matches. With duplicates it returns whichever
            // equal element it lands on, which need not be the lowest index. Example: searching 3
            // in [1, 2, 4, 5] gives -3, and ~(-3) = 2 is where 3 belongs.
            int searchPos = list.BinarySearch(searchCriteria, comparer);
            if (searchPos > -1)
                nextItem = list[searchPos];
            // Once the search has run, the out index is never negative. It holds the match
            // position when an item was found, otherwise the insert position. Only the early
            // return above leaves it null, and callers read null as having nothing to insert
            // against.
            index = searchPos;
            if (index < 0)
                index = ~index.Value;
            return nextItem;
        }

        /// <summary>
        /// Returns all of the items matching the criteria specified. The 
        /// comparer passed in must return 0 for any matching values and any
        /// other value for non-matching values.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer) {
            bool sorted = true;
            return SearchList_GetAllMatching(searchCriteria, list, comparer, ref sorted, null);
        }

        /// <summary>
        /// Returns all of the items matching the criteria specified. The 
        /// comparer passed in must return 0 for any matching values and any
        /// other value for non-matching values.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer, ThreadWrapper bwWrap) {
            bool sorted = true;
            return SearchList_GetAllMatching(searchCriteria, list, comparer, ref sorted, bwWrap);
        }

        /// <summary>
        /// Utilizes the binary search method from List(Of T), using the IComparer<T> 
        /// passed in for all comparing. Utilizes the sorted boolean
        /// to determine if the list passed in is sorted. If not sorted
        /// the list will be sorted using the comparer.
        /// Returns all of the items matching the criteria specified.
        /// NOTE : If no match is found, null is returned. Return the 
        /// sorted list close to that criteria.
        /// NOTE : The comparer passed in must return 0 for any matching values and any
        /// other value for non-matching values.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer, ref bool sorted) {
            return SearchList_GetAllMatching(searchCriteria, list, comparer, ref sorted, null);

        }

        /// <summary>
        /// Utilizes the binary search method from List(Of T), using the IComparer<T> 
        /// passed in for all comparing. Utilizes the sorted boolean
        /// to determine if the list passed in is sorted. If not sorted
        /// the list will be sorted using the comparer.
        /// Returns all of the items matching the criteria specified.
        /// NOTE : If no match is found, null is returned. Return the 
        /// sorted list close to that criteria.
        /// NOTE : The comparer passed in must return 0 for any matching values and any
        /// other value for non-matching values.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer, ref bool sorted, ThreadWrapper bwWrap) {

            if (ThreadWrapper.cancelled(bwWrap) ||
                searchCriteria == null ||
                !NotNullOrEmpty(list) ||
                comparer == null)
                return null;

            // sorted is passed by ref so the caller learns the list is now ordered and can pass
            // true next time to skip the sort.
            if (!sorted) {
                Sort(ref list, comparer, bwWrap);
                sorted = true;
            }

            // findIndex is the index of an element in the list
            int? findIndex = list.BinarySearch(searchCriteria, comparer);
            // A negative result means no element compares equal, so there is nothing to collect.
            if (findIndex < 0)
                return null;

            // finding all and placing them in the list->
            int low = (int)findIndex;
            // BinarySearch may land anywhere inside a run of equal items, so the run is widened
            // downwards and then upwards while Compare keeps returning 0. This finds every match
            // only when matches sit next to each other, which holds when the list is sorted by the
            // same comparer.
            if ((int)findIndex - 1 >= 0) { // Checking to see if we can't go lower.
                // Check all elements to the lower indexes...
                for (int index = ((int)findIndex - 1); index >= 0; index--) {
                    // A cancel during the walk discards the partial result and returns null, the
                    // same as no match.
                    if (ThreadWrapper.cancelled(bwWrap))
                        return null;
                    // we found a matching item with a lower index, 
                    // keep going...
                    if (comparer.Compare(searchCriteria, list[index]) == 0) {
                        low = index;
                        continue;
                    } else {
                        // we reached a point where the comparisons no longer define
                        // all matching items and must break.
                        break;
                    }
                }
            }

            // find the higher index
            int high = (int)findIndex;
            if ((int)findIndex + 1 < list.Count) { // Checking to see if we can't go higher
                // Check all elements to the higher indexes...
                for (int index = (int)findIndex + 1; index < list.Count; index++) {
                    if (ThreadWrapper.cancelled(bwWrap))
                        return null;
                    // we found a matching item with a larger index, 
                    // keep going...
                    if (comparer.Compare(searchCriteria, list[index]) == 0) {
                        high = index;
                        continue;
                    } else {
                        // we reached a point where the comparisons no longer define
                        // all matching items and must break.
                        break;
                    }
                }
            }
            // Example: a hit at 4 widened to low 3 and high 5 returns GetRange(3, 3). The result
            // is a new list holding those items.
            if (ThreadWrapper.cancelled(bwWrap))
                return null;
            // Count is (high + 1) - low then you subtract -> (high + 1) - low = high - low + 1
            return list.GetRange(low, (high - low + 1));
        }

        /// <summary>
        /// This method removes all items in source list from the target list
        /// based on the IComparer<T> passed in.
        /// NOTE : This method was added due to simplicity of use, however I do
        /// not recommend the use of this method. It will incur the cost of 
        /// sorting both lists and searching through the lists on every item
        /// in the source list. The entire search is O(n * m) which is 
        /// cost-prohibitive for large lists.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceList"></param>
        /// <param name="targetList"></param>
        /// <param name="comparer"></param>
        public static void RemoveAllMatching<T>(List<T> sourceList, List<T> targetList,
            IComparer<T> comparer) {
            if (!NotNullOrEmpty(sourceList) ||
                !NotNullOrEmpty(targetList) ||
                comparer == null)
                return;

            foreach (T item in sourceList) {
                // Earlier removals can empty the target, and the loop stops then rather than
                // searching an empty list.
                if (!NotNullOrEmpty(targetList))
                    return;

                RemoveAllMatching(item, targetList, comparer);
            }
        }

        /// <summary>
        /// This method removes all items in list that match the search criteria
        /// specified using the IComparer<T> passed in.
        /// NOTE : This method was added due to simplicity of use, however I do
        /// not recommend the use of this method. It will incur the cost of 
        /// sorting the target list and searching through the target list for
        /// the matching value. This is cost-prohibitive where the number of
        /// items to remove grows very large and the list is also very large.
        /// However, using this method as one out of a small list of items
        /// the cost is negligible.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="searchCriteria"></param>
        /// <param name="comparer"></param>
        public static void RemoveAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer) {
            int removedCount = 0;
            RemoveAllMatching(searchCriteria, list, comparer, out removedCount);
        }

        /// <summary>
        /// This method removes all items in list that match the search criteria
        /// specified using the IComparer<T> passed in.<br />
        /// NOTE : This method was added due to simplicity of use, however I do
        /// not recommend the use of this method. It will incur the cost of 
        /// sorting the target list and searching through the target list for
        /// the matching value. This is cost-prohibitive where the number of
        /// items to remove grows very large and the list is also very large.
        /// However, using this method as one out of a small list of items
        /// the cost is negligible.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="searchCriteria"></param>
        /// <param name="comparer"></param>
        public static void RemoveAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer,
            out int removedCount) {
            // Passing true means no sort happens. The list must already be ordered by comparer for
            // the repeated binary searches to find every match.
            bool sorted = true;
            List<T> removed = null;
            RemoveAllMatching(searchCriteria, list, comparer, ref sorted,
                out removedCount, out removed);
        }

        /// <summary>
        /// This method removes all items in list that match the search criteria
        /// specified using the IComparer<T> passed in.<br />
        /// NOTE : This method was added due to simplicity of use, however I do
        /// not recommend the use of this method. It will incur the cost of 
        /// sorting the target list and searching through the target list for
        /// the matching value. This is cost-prohibitive where the number of
        /// items to remove grows very large and the list is also very large.
        /// However, using this method as one out of a small list of items
        /// the cost is negligible.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="searchCriteria"></param>
        /// <param name="comparer"></param>
        public static void RemoveAllMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer, out List<T> removedList) {
            bool sorted = true;
            int removedCount = 0;
            RemoveAllMatching(searchCriteria, list, comparer, ref sorted,
                out removedCount, out removedList);
        }

        /// <summary>
        /// This method removes all items in list that match the search criteria
        /// specified using the IComparer<T> passed in.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="searchCriteria"></param>
        /// <param name="comparer"></param>
        public static void RemoveAllMatching<T>(T searchCriteria, List<T> list,
            IComparer<T> comparer, ref bool sorted, out int removedCount,
            out List<T> removedList) {
            removedCount = 0;
            removedList = null;
            if (searchCriteria == null ||
                !NotNullOrEmpty(list) ||
                comparer == null)
                return;
            // Ensure we do not resort an already sorted list.
            if (!sorted) {
                // The list is only sorted when the caller says it is not sorted. The overloads
                // above pass true, so they assume the list is already in comparer order.
                list.Sort(comparer);
                sorted = true;
            }
            int findIndex = 0;
            // Each pass finds one remaining match and removes it. Removal keeps the list sorted,
            // so the next BinarySearch stays valid. The loop ends once the search returns a
            // negative value, and each removed item costs one search plus one shift.
            while (findIndex > -1) {
                findIndex = list.BinarySearch(searchCriteria, comparer);
                if (findIndex > -1) {
                    // Add skips null, so a matching null item is removed and counted but not
                    // recorded in removedList.
                    Add(ref removedList,
                        getValueAtIndex(list, findIndex));
                    RemoveAt(list, findIndex);
                    removedCount++;
                }
            }
        }

        /// <summary>
        /// This method does a complete comparison of all the items in each
        /// list comparing each against the result from the search then
        /// 'sortlist for equal results.
        /// It will return true if any of the items in list A matches any of the
        /// items in list B (inverse is irrelevant!).
        /// Primarily used in correlating the sections between a grouping and
        /// a filter.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="listA"></param>
        /// <param name="listB"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool AnyMatch<T>(List<T> listA, List<T> listB,
            IComparer<T> comparer) {
            // default(T) is passed as emptyValue, so a null result signals no match.
            return AnyMatch(listA, listB, comparer, default(T));
        }

        /// <summary>
        /// NOTE : emptyValue is to denote a null on the IComparer implementation.
        /// This method does a complete comparison of all the items in each
        /// list comparing each against the result from the search then
        /// 'sortlist for equal results.
        /// It will return true if any of the items in list A matches any of the
        /// items in list B (inverse is irrelevant!).
        /// Primarily used in correlating the sections between a grouping and
        /// a filter.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="listA"></param>
        /// <param name="listB"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool AnyMatch<T>(List<T> listA, List<T> listB,
            IComparer<T> comparer, T emptyValue) {
            if (!NotNullOrEmpty(listA) ||
                !NotNullOrEmpty(listB) ||
                comparer == null)
                return false;

            foreach (T itemA in listA) {
                // listB is searched with a binary search and must already be in comparer order.
                T itemB = SearchList_GetFirstMatching(itemA, listB, comparer,
                    emptyValue);
                // A result equal to emptyValue means no match. With a null emptyValue, a null
                // result means no match.
                if (emptyValue != null &&
                    !object.Equals(itemB, emptyValue))
                    return true;
                if (emptyValue == null && itemB != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This method returns a DataTable representation for the list passed
        /// in - if the list passed in is null or empty null is returned.
        /// Reference : http://stackoverflow.com/questions/7505808/generic-list-to-datatable
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static DataTable ToDataTable<T>(List<T> items) {
            DataTable dataTable = new DataTable();

            //Get all the properties
            Type itemType = typeof(T);
            // Each public property becomes a column with the same name and type. Rows hold one
            // entry per item, in list order.
            PropertyInfo[] Props = itemType.GetProperties();
            foreach (PropertyInfo prop in Props) {
                //Setting column names as Property names
                DataColumn newCol = new DataColumn(prop.Name, prop.PropertyType);
                dataTable.Columns.Add(newCol);
            }
            // An empty list gives a table that has columns but no rows.
            foreach (T item in items) {
                DataRow newRow = dataTable.NewRow();
                foreach (PropertyInfo prop in Props) {
                    //inserting property values to datatable rows
                    newRow[prop.Name] = prop.GetValue(item, null);
                }
                dataTable.Rows.Add(newRow);
            }
            return dataTable;
        }

        public static List<T> getListWithNull<T>(int size) {
            return fillListWithNull<T>(null, size);
        }
        public static List<T> fillListWithNull<T>(List<T> objList, int size) {
            if (objList == null)
                objList = new List<T>();
            // This appends size default values, and a size of zero or less adds nothing. Example:
            // an existing list of 2 with size 3 ends with 5 items.
            for (int count = 0; count < size; count++)
                objList.Add(default(T));
            return objList;
        }

        public static void fillListWithObj<T>(List<T> objList, T obj, int startIndex, int endIndex) {
            // endIndex is inclusive and the range is clipped to the list. Example: Count 5,
            // startIndex 1, endIndex 9 sets items 1 to 4.
            for (int idx = startIndex; idx < objList.Count; idx++) {
                if (idx > endIndex)
                    break;
                objList[idx] = obj;
            }
        }
        public static void fillListWithObj<T>(List<T> objList, T obj, int[] indexes) {
            foreach (int index in indexes) {
                // Out-of-range indexes are skipped, and a repeated index is just written again.
                if (index < 0 || index >=
                             objList.Count) {
                    continue;
                }
                objList[index] = obj;
            }
        }

        /* REFERENCES: 
         * http://www.codeproject.com/Articles/37487/Tip-Cast-Generic-Lists-of-ancestors-from-Descendan
         * http://www.codeproject.com/Tips/37416/Quickly-Convert-Generic-Lists-to-Their-Ancestor-L
         */

        /// <summary>
        /// Casts a generic list of 'type' TDerived to a generic list of 'type' TBase
        /// </summary>
        /// <typeparam name="TDerived">derived class as inherited from TBase</typeparam>
        /// <typeparam name="TBase">Base class as inherited by TDerived</typeparam>
        /// <param name="source">Generic list of TDerived type</param>
        /// <returns>Generic list of TBase type</returns>
        public static List<TBase> CastListToBase<TDerived, TBase>(
            IEnumerable<TDerived> source)
            where TDerived : TBase {
            if (source == null)
                return null;

            //Implicit conversion is at work here. TDerived is inherited from TBase.
            //At compile time, we can be sure of this. 

            //It may go against the object-orientated WHY and WHEREFORE, but we're treating these objects as POD
            //WRT this function and there's little point creating extra objects.
            //We just need a new 'view' of our existing data, therefore casting is all that needs to be done.

            IEnumerable<TBase> enumerableTBase = CastListToBaseIEnum<TDerived, TBase>(source);

            // The list is filled by enumerating source once.
            List<TBase> listTBase = new List<TBase>(enumerableTBase);
            return listTBase;
        }

        /// <summary>
        /// Casts a generic list of 'type' TDerived to a generic list of 'type' TBase
        /// </summary>
        /// <typeparam name="TDerived">derived class as inherited from TBase</typeparam>
        /// <typeparam name="TBase">Base class as inherited by TDerived</typeparam>
        /// <param name="source">Generic list of TDerived type</param>
        /// <returns>Generic list of TBase type</returns>
        public static IEnumerable<TBase> CastListToBaseIEnum<TDerived, TBase>
            (IEnumerable<TDerived> source)
            where TDerived : TBase {
            // A null source yields an empty sequence here, while the list overload above returns
            // null.
            if (source != null)
                foreach (TDerived item in source)
                    yield return item; //we leverage lazy evaluation (most of what is done in LINQ) to
                //do our work here. IEterator<T> cast happens without our intervention :)
        }

        /// <summary>
        /// Casts a generic list of 'type' TBase to a generic list of 'type' TDerived
        /// (CAN BE DANGEROUS IF NOT USED WITH CARE!!)
        /// </summary>
        /// <typeparam name="TBase">Base class from which TDerived is inherited</typeparam>
        /// <typeparam name="TDerived">derived class from which TBase is a base.</typeparam>
        /// <param name="source"></param>
        /// <returns>Generic list of TDerived type</returns>
        public static List<TDerived> CastListToDerived<TBase, TDerived>(
            IEnumerable<TBase> source)
            where TDerived : TBase {
            if (source == null)
                return null;

            IEnumerable<TDerived> enumerableTDerived = CastListToDerivedIEnum
                <TBase, TDerived>(source);

            // Enumeration happens here, so a failed cast throws from this line and no list is
            // returned.
            List<TDerived> listTDerived = new List<TDerived>(enumerableTDerived);
            return listTDerived;
        }

        /// <summary>
        /// Casts a generic list of 'type' TBase to a generic list of 'type' TDerived
        /// (CAN BE DANGEROUS IF NOT USED WITH CARE!!)
        /// </summary>
        /// <typeparam name="TBase"></typeparam>
        /// <typeparam name="TDerived"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static IEnumerable<TDerived> CastListToDerivedIEnum<TBase, TDerived>(
            IEnumerable<TBase> source)
            where TDerived : TBase {
            // The cast runs per item as the sequence is enumerated. An item that is not a TDerived
            // throws InvalidCastException at that point, not when this method is called.
            if (source != null)
                foreach (TBase item in source) {
                    //We don't have to explicitly cast to TDerived because derived objects can be
                    //implicity cast to their Base class objects! (TDerived --> TBase)
                    //But we need do so to force an explicit cast to generic type parameter TDerived
                    //in DIRECTION: TBase --> TDerived. This is potentially unsafe.

                    TDerived derivedObj = (TDerived)item; //DANGEROUS!!!
                    yield return derivedObj;
                }
        }
    }
}
