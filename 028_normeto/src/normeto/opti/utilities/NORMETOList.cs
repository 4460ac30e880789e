using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace normeto.opti.utilities
{
    /// <summary>
    /// Static list helpers that treat null and empty lists alike. Methods that build a result
    /// mostly return null rather than an empty list when nothing results, and ref parameters let a
    /// method create the list when the caller passed null.
    /// </summary>
    public class NORMETOList
    {

        #region FUNCTIONS THAT USE SYSTEM METHODS OR JUST SHORT HANDS

        /// <summary>
        /// Reverses the order of elements in the list. Used for sorting purposes.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        public static void reverse<T>(List<T> list)
        {
            if (!NotNullOrEmpty(list))
                return;

            list.Reverse();
            return;
        }

        public static List<T> getCommonList<T>(List<T> listA, List<T> listB, IComparer<T> comparer) 
        {
            if (!NotNullOrEmpty(listA) || !NotNullOrEmpty(listB) || comparer == null)
                return null;
            List<T> list = null;
            foreach (T item in listA) 
            {
                // listB must be sorted by the comparer for this binary search. A miss returns
                // default(T), which Add skips when it is null, so only matches are collected, in
                // listA order. A repeated item in listA adds its match again, and the result is
                // null rather than empty when nothing matches.
                T searchItem = NORMETOList.SearchList_GetFirstMatching(item, listB, comparer);
                NORMETOList.Add(ref list, searchItem);
            }
            return list;
        }

        public static List<object> convertListToListOfObject<T>(List<T> list)
        {
            if (!NotNullOrEmpty(list))
                return null;

            List<object> listOfObject = null;
            foreach (T item in list) 
            {
                // Null items are dropped because Add skips them; value types are boxed. Null or
                // empty input gives null.
                NORMETOList.Add(ref listOfObject, item);
            }
            return listOfObject;
        }

        /// <summary>
        /// gets the value from the list at the specified index.
        /// If the string value is null, depending on the allowNull
        /// the function is gonna return a string.empty, or null
        /// </summary>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <param name="allowNull"></param>
        /// <returns></returns>
        public static string getStrValueAtIndex(List<string> list, int index, bool allowNull)
        {
            string tmp = NORMETOList.getValueAtIndex(list, index);
            // tmp is null both for a missing index and for a stored null; with allowNull false
            // both become string.Empty.
            if (tmp == null && allowNull == false)
                return string.Empty;
            return tmp;
        }

        /// <summary>
        /// gets the given value at the specified index of the list, with the condition that if 
        /// the specified index is bigger than the size of the list or lower than 0, it returns the
        /// default value of the list element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static T getValueAtIndex<T>(List<T> list, int index)
        {
            if (!NORMETOList.NotNullOrEmpty(list))
                return default(T);

            // default(T) comes back both for an out-of-range index and for a stored default, and
            // callers cannot tell which.
            if (index > (list.Count - 1) || index < 0)
                return default(T);

            return list[index];
        }

        /// <summary>
        /// Setting the value of a string in a list. If using this function with a null string, it gets
        /// set to a string.Empty value.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="item">if the string is null, here will be assigned a string.Empty</param>
        /// <param name="index">the specified index where the value swill be set. 
        /// If the specified index is smaller than 0, the function will return back. </param>
        public static void setStrValueAtIndex(ref List<string> list, string item, int index)
        {
            bool valueSet = false;
            NORMETOList.setStrValueAtIndex(ref list, item, index, ref valueSet);
        }

        /// <summary>
        /// Setting the value of a string in a list. If using this function with a null string, it gets
        /// set to a string.Empty value.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="item">if the string is null, here will be assigned a string.Empty</param>
        /// <param name="index">The specified index where the value swill be set. 
        /// If the specified index is smaller than 0, the function will return back. </param>
        /// <param name="valueSet"></param>
        public static void setStrValueAtIndex(ref List<string> list, string item, int index, ref bool valueSet)
        {
            if (item == null)
                item = string.Empty;

            // valueSet only ever moves from false to true, so across several calls it reports
            // whether any non-empty string was written. A null, stored as string.Empty, does not
            // set it.
            if (!valueSet && !string.IsNullOrEmpty(item))
                valueSet = true;

            NORMETOList.setValueAtIndex(ref list, item, index);
        }

        /// <summary>
        /// Setting the value at the specified index with the value of the item. This automatically provides
        /// extension of the list if the index is bigger than the number of the elements contained in the list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="item"></param>
        /// <param name="index">the specified index where the value will be set. 
        ///  If the specified index is smaller than 0, the function will return back</param>
        public static void setValueAtIndex<T>(ref List<T> list, T item, int index)
        {
            // A negative index returns before a null list would be created, so the caller's
            // reference stays null.
            if (index < 0)
                return;

            if (list == null)
                list = new List<T>();

            //fill up the list with default values untill the index becomes valid. Usefull when using lists to reference
            // cells from a given table (datagridview for instance)
            while (index > (list.Count - 1))
            {
                list.Add(default(T));
            }

            // With Count 2 and index 4, three defaults are appended at positions 2, 3 and 4 before
            // position 4 takes the item.
            list[index] = item;
        }

        /// <summary>
        /// the copy function for the list class
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list">the list to be copied</param>
        /// <returns>returns a copy of the given list or null</returns>
        public static List<T> getNewList<T>(List<T> list)
        {
            if (list == null)
                return null;
            // Shallow copy. An empty list yields an empty copy, whereas ToArray and
            // ConvertArrayToList return null for empty input.
            return new List<T>(list);
        }

        /// <summary>
        /// Clears the list of elements
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        public static void Clear<T>(List<T> list)
        {
            if (!NotNullOrEmpty(list))
                return;

            list.Clear();
            return;
        }

        #endregion


        #region CONVERSION FUNCTIONS

        public static bool ArrayNotNullOrEmpty<T>(T[] arr) 
        {
            if (arr == null)
                return false;

            if (arr.Length < 1)
                return false;

            return true;
        }
        
        /// <summary>
        /// Converts from array to a list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array"></param>
        /// <returns></returns>
        public static List<T> ConvertArrayToList<T>(T[] array)
        {
            if (!NORMETOList.ArrayNotNullOrEmpty(array))
                return null;

            return new List<T>(array);
        }


        #endregion


        #region SORTING FUNCTIONS

        /// <summary>
        /// Sorts the elements of the list. Does not make the sorted list exactly the same as the original list.
        /// Change of reference. If the list is not null, and has at least 2 elements, sorting will be done
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        public static void Sort<T>(ref List<T> list, IComparer<T> comparer)
        {
            Sort(ref list, comparer, false);
        }

        /// <summary>
        /// Sorts the elements of the list. Does not make the sorted list exactly the same as the original list.
        /// Change of reference. If the list is not null, and has at least 2 elements, sorting will be done
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <param name="reverse"></param>
        public static void Sort<T>(ref List<T> list, IComparer<T> comparer, bool reverse)
        {
            if (list == null || comparer == null)
                return;

            if (list.Count < 2)
                return;

            // List.Sort is unstable, so equal elements may change order, and reversing the
            // ascending result gives descending order. The list object is sorted in place and the
            // caller's reference is unchanged.
            list.Sort(comparer);

            if (reverse)
                list.Reverse();

            return;
        }

        /// <summary>
        /// Sorts the elements of the list. Does not make the sorted list exactly the same as the original list.
        /// Change of reference. If the list is not null, and has at least 2 elements, sorting will be done
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        public static void Sort<T>(ref List<T> list)
        {
            Sort<T>(ref list, false);
        }

        /// <summary>
        /// Sorts the elements of the list. Does not make the sorted list exactly the same as the original list.
        /// Change of reference. If the list is not null, and has at least 2 elements, sorting will be done
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        public static void Sort<T>(ref List<T> list, bool reverse)
        {
            if (list == null)
                return;

            if (list.Count < 2)
                return;

            // Uses Comparer<T>.Default, which throws InvalidOperationException when T does not
            // implement IComparable.
            list.Sort();

            if (reverse)
                list.Reverse();

            return;
        }

        #endregion


        #region REMOVAL METHODS

        /// <summary>
        /// Finds and removes a given object from the list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool Remove<T>(List<T> list, T item)
        {
            if (!NotNullOrEmpty(list) || item == null)
                return false;

            // List.Remove drops only the first element equal by Equals.
            return list.Remove(item);
        }

        /// <summary>
        /// Remove the object at the given index
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="index"></param>
        public static void RemoveAt<T>(List<T> list, int? index)
        {
            if (!NotNullOrEmpty(list) || (index == null || index.Value < 0))
                return;

            RemoveAt<T>(list, index.Value);
        }

        /// <summary>
        /// Removes the object at the specified index.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="index"></param>
        public static void RemoveAt<T>(List<T> list, int index)
        {
            if (!NotNullOrEmpty(list) || index < 0)
                return;

            if (index > list.Count - 1)
                return;

            list.RemoveAt(index);
            return;
        }

        /// <summary>
        /// removes the target list from the list. In case of reference signature matching 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="targetList"></param>
        public static void RemoveReferences<T>(List<T> list, List<T> targetList) 
        {
            if (!NotNullOrEmpty(list) || !NotNullOrEmpty(targetList))
                return;

            foreach (T item in targetList)
                RemoveReference<T>(list, item);

            return;        
        }

        /// <summary>
        /// removes the item from the list. In case of reference signature matching
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool RemoveReference<T>(List<T> list, T item)
        {

            try
            {
                if (!NotNullOrEmpty(list) || item == null)
                    return false;

                for (int i = list.Count - 1; i >= 0; i--)
                {
                    // The object casts make == compare identity, so only that very instance is
                    // removed, not an equal copy. Scanning from the end removes the last
                    // occurrence, and only one.
                    if ((object)list[i] == (object)item)
                    {
                        list.RemoveAt(i);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception exc)
            {
                return false;
            }
        }


        #endregion


        #region INSERTION

        ///  <summary>
        /// If the list was to be sorted, IComparer parameter required.
        /// Inserts the element at the specified index. If there are less
        /// elments contained in the list than the index, the element is just added.
        /// Sorting is negligible, excluded. Stupid Insert purpose only.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="index">Optional. Null value, or out of list bounds index just appends the element</param>
        public static void Insert<T>(ref List<T> destList, T item, int? index)
        {
            Insert(ref destList, item, index, null);
        }

        /// <summary>
        /// If the list was to be sorted, IComparer parameter required.
        /// Inserts the element at the specified index. If there are less
        /// elments contained in the list than the index, the element is just added.
        /// Sorting is negligible, excluded. Stupid Insert purpose only.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="index">Optional. Null value, or out of list bounds index just appends the element</param>
        /// <param name="comparer"></param>
        public static void Insert<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer) 
        {
            if (item == null)
                return;

            if (destList == null)
                destList = new List<T>();

            // With an empty list the index is ignored and the item appended.
            if (destList.Count > 0)
            {
                // adudsting the input value
                if (index != null && index.Value < 0)
                    index = ~index.Value;

                // A negative index has been turned into its BinarySearch complement, so -3 becomes
                // 2. An index past Count makes Insert throw; the item is then appended and, when a
                // comparer is given, the whole list re-sorted. A null index appends.
                if(index != null)
                 try
                 {
                    destList.Insert(index.Value, item);
                 }
                 catch (Exception exc)
                 {
                    destList.Add(item);
                    if(comparer != null)
                        NORMETOList.Sort(ref destList, comparer);
                 }
                else
                    destList.Add(item);
            }
            else
               destList.Add(item);
        }

        /// <summary>
        /// Inserts a range of elements into the destinated list, starting at the specified index.
        /// if the destination list is empty or null, elements are just appended. Takes no count of lists sorting.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="list"></param>
        /// <param name="index"></param>
        public static void InsertRange<T>(ref List<T> destList, List<T> list, int index)
        {
            // The accepted index range is 0 to Count - 1 of destList, or only 0 when destList is
            // null or empty, so an index equal to Count returns without change. A null or empty
            // destList takes the items through AddRange, which also creates the list.
            if (!NotNullOrEmpty(list) || (index < 0 || index > ((NORMETOList.getCount(destList) == 0) ? 0 : NORMETOList.getCount(destList) - 1)))
                return;

            if(!NotNullOrEmpty(destList))
                AddRange(ref destList, list);
            else
               destList.InsertRange(index, list);
        }
 
        /// <summary>
        /// Inserting an elements IN an already sorted list by using given comparer. If the destination list
        /// and index are given, does not do a search of it's own, and inserts the element accordingly to given
        /// parameters. Gets false only in case of destination list being null, or element being null. If these
        /// two conditions are ok, just inserting the element and gets true instead.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer)
        {
            return InsertIntoSortedList<T>(ref destList, item, comparer, false);
        }

        /// <summary>
        /// Inserting an elements IN an already sorted list by using given comparer. If the destination list
        /// and index are given, does not do a search of it's own, and inserts the element accordingly to given
        /// parameters. Gets false only in case of destination list being null, or element being null. If these
        /// two conditions are ok, just inserting the element and gets true instead. If the comparer's result
        /// is giving the empty value back, regardles of theinsertMatching state, it wont be allowed to overwrite
        ///  or insert the element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer, T emptyValue)
        {
            return NORMETOList.InsertIntoSortedList(ref destList, item, null, comparer, false, emptyValue);
        }

        /// <summary>
        /// Inserting an elements IN an already sorted list by using given comparer. If the destination list
        /// and index are given, does not do a search of it's own, and inserts the element accordingly to given
        /// parameters. Gets false only in case of destination list being null, or element being null. If these
        /// two conditions are ok, just inserting the element and gets true instead.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, IComparer<T> comparer, bool insertMatching)
        {
            return InsertIntoSortedList<T>(ref destList, item, null, comparer, insertMatching);
        }

        /// <summary>
        /// Inserting an elements IN an already sorted list by using given comparer. If the destination list
        /// and index are given, does not do a search of it's own, and inserts the element accordingly to given
        /// parameters. Gets false only in case of destination list being null, or element being null. If these
        /// two conditions are ok, just inserting the element and gets true instead.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer)
        {
            return InsertIntoSortedList<T>(ref destList, item, index, comparer, false);
        }

        /// <summary>
        /// Inserting an elements IN an already sorted list by using given comparer. If the destination list
        /// and index are given, does not do a search of it's own, and inserts the element accordingly to given
        /// parameters. Gets false only in case of destination list being null, or element being null. If these
        /// two conditions are ok, just inserting the element and gets true instead. The insert value is inserted
        /// only in case the searched insert place returns the emtpy valeu as the first matching element. The empty value
        /// is only optional, therefore it doesnt need to be set if the comparer cannot return the comparer value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer, bool insertMatching)
        {
            return InsertIntoSortedList(ref destList, item, index, comparer, insertMatching, default(T));
        }

        /// <summary>
        /// Inserting an elements IN an already sorted list by using given comparer. If the destination list
        /// and index are given, does not do a search of it's own, and inserts the element accordingly to given
        /// parameters. Gets false only in case of destination list being null, or element being null. If these
        /// two conditions are ok, just inserting the element and gets true instead. The insert value is inserted
        /// only in case the searched insert place returns the emtpy valeu as the first matching element. The empty value
        /// is only optional, therefore it doesnt need to be set if the comparer cannot return the comparer value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool InsertIntoSortedList<T>(ref List<T> destList, T item, int? index, IComparer<T> comparer, bool insertMatching, T emptyValue)
        {
            // Returns true whenever the item was placed, including as a duplicate next to an equal
            // element when insertMatching allows it. Returns false for a null item, a rejected
            // duplicate or a search that gave no index. A null list is created, and an empty list
            // just gets the item appended.
            if (item == null)
                return false;

            if (destList == null)
                destList = new List<T>();

            if (destList.Count > 0)
            {
                if (index == null || !insertMatching)
                {
                    // When the search runs it overwrites any caller-supplied index with a
                    // non-negative position. That position is the slot of an equal element if one
                    // exists, otherwise the insertion point, so with insertMatching false a given
                    // index is never used.
                    T searchValue = NORMETOList.SearchList_GetFirstMatching<T>(item, destList, comparer, false, out index, emptyValue);
                    // A search result equal to emptyValue counts as "no equal element". With
                    // insertMatching false the item is rejected when anything else came back, so a
                    // stored element that equals emptyValue does not block insertion.
                    if (emptyValue == null)
                    {
                        if(!insertMatching && (searchValue != null))
                            return false;
                    }
                    else
                    {
                        if(!insertMatching && !searchValue.Equals(emptyValue))
                            return false;
                    }
                }

                /*
				 
				 since the insert process is calculating the index with the binary search, the found result
				 is NOT EXACT. With that said, the found index is just given in comparison with the matching item
				 regardless of whether the item is the first match in the list. It just sais that there's match somewhere on the list,
				 so we don't spam-insert the list with the elements that are already in the list.
				 
				 */

                if (index == null)
                    return false;

                // Only a caller-supplied index can still be negative here. It is read as a
                // BinarySearch complement, so -3 becomes insertion point 2. A null index, which
                // the search leaves when the comparer is null, has already made the method return
                // false.
                if(index.Value < 0)
                    index = ~index.Value;

                // An index past Count makes Insert throw; the item is then appended and the whole
                // list re-sorted with the comparer. With a null comparer the sort does nothing and
                // the item stays last.
                try
                {
                    destList.Insert(index.Value, item);
                }
                catch(Exception exc)
                {
                    destList.Add(item);
                    NORMETOList.Sort(ref destList, comparer);
                }
            }
            else
                destList.Add(item);
            return true;
        }

        /// <summary>
        /// inserts each item of the source list into the already sorted list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="sourceList"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static bool InsertListIntoSortedList<T>(ref List<T> destList, List<T> sourceList, IComparer<T> comparer, bool insertMatching)
        {
            if (!NotNullOrEmpty(sourceList))
                return false;

            // Each item runs its own binary search against the growing list. True comes back even
            // if every item was rejected, and a null destList is created.
            foreach (T item in sourceList)
                NORMETOList.InsertIntoSortedList<T>(ref destList, item, null, comparer, insertMatching);

            return true;
        }

        /// <summary>
        /// Finds the matching element and replaces it with the new item. Can be used as an insert method, because, the ~index == (-index - 1)
        /// </summary>
        /// <param name="destList">The destination list</param>
        /// <param name="item">The item to be inserted</param>
        /// <param name="comparer">The comparer used to find the matching item</param>
        /// <returns>true if the comparer and the item are not null</returns>
        public static bool ReplaceMatching<T>(ref List<T> destList, T item, IComparer<T> comparer)
        {
            if (item == null || comparer == null)
                return false;

            int? index = null;

            // The returned index is never negative: the position of an equal element, or the
            // insertion point when none exists, so one index serves both branches. With a null or
            // empty destList it stays null, and Insert creates the list or appends.
            T matching = NORMETOList.SearchList_GetFirstMatching<T>(item, destList, comparer, false, out index);

            if (matching == null)
                Insert<T>(ref destList, item, index, comparer);
            else
                Replace<T>(ref destList, item, index);

            return true;
        }

        /// <summary>
        /// Replaces the value in the destination list if it's not null, the given index is bigger than 0 and smaller than the destination list's count
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool Replace<T>(ref List<T> destList, T item, int? index)
        {
            if (!NotNullOrEmpty(destList) || item == null || index == null)
                return false;

            // A negative index is read as a complement, so -3 replaces position 2.
            if (index < 0)
                index = ~index;

            if (index > destList.Count - 1)
                return false;

            destList[index.Value] = item;

            return true;
        }

        #endregion


        #region ADDITION

        /// <summary>
        /// Add the given item to the destignated list. The function checks if te destination list is a null reference,
        /// and if the item is null. If both are ok, the object is being initialized and the item is added
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        public static void Add<T>(ref List<T> destList, T item)
        {
            if (item == null)
                return;

            if (destList == null)
                destList = new List<T>();

            destList.Add(item);
        }

        /// <summary>
        /// Gets the elements of the given type from a list of different objects. Returns null if there are none.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objList"></param>
        public static List<T> GetListOfType<T> (List<object> objList)
        {
            List<T> tList = new List<T>();
            // objList must not be null. Null entries fail the is test and are skipped.
            foreach (object item in objList) 
            {
                if (item is T)
                    tList.Add((T)item);
            }
            // Null rather than an empty list when nothing matches.
            if (NotNullOrEmpty(tList))
                return tList;

            return null;
        }

        /// <summary>
        /// Adds the values to the destination list. It doesn't add the list data representation to the 
        /// destination list, but instead, each value of the source list, to the destination one.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="sourceList"></param>
        public static void AddValuesFromOther<T>(ref List<T> destList, List<T> sourceList)
        {
            if (!NotNullOrEmpty(sourceList))
                return;

            // An empty but non-null destination is swapped for a new list, so other holders of the
            // old one see nothing.
            if (!NotNullOrEmpty(destList))
                destList = new List<T>();

            foreach (T item in sourceList)
            {
                if (item == null)
                    continue;

                // Contains uses Equals, so duplicates within sourceList are also added only once.
                // Each check scans destList, about n × m comparisons.
                if (!destList.Contains(item))
                    destList.Add(item);
            }
        }

        /// <summary>
        /// Adds a range of elements from a list to the destination list, with a condition that the source list
        /// is not null and does not contain 0 elements.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="sourceList"></param>
        public static void AddRange<T>(ref List<T> destList, List<T> sourceList)
        {
            if (!NotNullOrEmpty(sourceList))
                return;

            if (destList == null)
                destList = new List<T>();

            destList.AddRange(sourceList);
        }

        /// <summary>
        /// Adds a range of elements from an array to the destination list, with a condition that the source array
        /// is not null and does not contain 0 elements.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="sourceArr"></param>
        public static void AddRange<T>(ref List<T> destList, T[] sourceArr)
        {
            if (!ArrayNotNullOrEmpty(sourceArr))
                return;

            if (destList == null)
                destList = new List<T>();

            destList.AddRange(sourceArr);
        }

        #endregion


        #region APPENDIX FUNCTIONS

        /// <summary>
        /// prints the elements of the list splitted by the default separator, which is the comma
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static string print<T>(List<T> list)
        {
            return print<T>(list, ", ");
        }

        /// <summary>
        /// Prints the list elements separated by the given separator. Null or empty elements are skipped.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string print<T>(List<T> list, string separator)
        {
            if(!NotNullOrEmpty(list))
                return string.Empty;

            StringBuilder retVal = new StringBuilder();

            bool separate = false;
            foreach (T item in list)
            {
                if (item == null)
                    continue;

                // Items whose ToString is empty are skipped as well. A separator goes only between
                // printed items, never leading or trailing.
                if(string.IsNullOrEmpty(item.ToString()))
                    continue;

                if (separate)
                    retVal.Append(separator);

                retVal.Append(item.ToString());
                separate = true;
   
            }
            return retVal.ToString();
        }

        #endregion


        #region ADVANCED ADDITION FUNCTIONS

        /// <summary>
        /// Adds the value to the list. If the same value is not found in the list, a true value id going to be returned.
        /// There are three types of inserting variations. if the list is empty or the list doesnt contain the value, 
        /// it just adds it to the list and no replacement is being done. If the list contains the value, and the replace flag is set,
        /// it overwrites the value and sets it in the list. If the replace flag is not trurned on, and the criteria is met, it
        /// duscards the value and leaves the matching value in teh list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool AddValue<T>(ref List<T> list, T value)
        {
            T matchingValue = default(T);
            return AddValue(ref list, value, false, out matchingValue);
        }

        /// <summary>
        /// Adds the value to the list. If the same value is not found in the list, a true value id going to be returned.
        /// There are three types of inserting variations. if the list is empty or the list doesnt contain the value, 
        /// it just adds it to the list and no replacement is being done. If the list contains the value, and the replace flag is set,
        /// it overwrites the value and sets it in the list. If the replace flag is not trurned on, and the criteria is met, it
        /// duscards the value and leaves the matching value in teh list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool AddValue<T>(ref List<T> list, T value, bool replace)
        {
            T matchingValue = default(T);
            return AddValue(ref list, value, replace, false, out matchingValue);
        }

        /// <summary>
        /// Adds the value to the list. If the same value is not found in the list, a true value id going to be returned.
        /// There are three types of inserting variations. if the list is empty or the list doesnt contain the value, 
        /// it just adds it to the list and no replacement is being done. If the list contains the value, and the replace flag is set,
        /// it overwrites the value and sets it in the list. If the replace flag is not trurned on, and the criteria is met, it
        /// duscards the value and leaves the matching value in teh list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool AddValue<T>(ref List<T> list, T value, bool getMatching, out T matchingValue)
        {
            return AddValue(ref list, value, false, getMatching, out matchingValue);
        }

        /// <summary>
        /// Adds the value to the list. If the same value is not found in the list, a true value id going to be returned.
        /// There are three types of inserting variations. if the list is empty or the list doesnt contain the value, 
        /// it just adds it to the list and no replacement is being done. If the list contains the value, and the replace flag is set,
        /// it overwrites the value and sets it in the list. If the replace flag is not trurned on, and the criteria is met, it
        /// duscards the value and leaves the matching value in teh list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool AddValue<T>(ref List<T> list, T value, bool replace, bool getMatching, out T matchingValue)
        {
            matchingValue = default(T);

            if(value == null)
                return false;

            // An empty but non-null list is swapped for a new one, so other holders of the old
            // empty list do not see the addition.
            if(!NotNullOrEmpty(list))
                list = new List<T>();

            // Membership uses Equals through List.Contains, not a comparer or object identity.
            // True comes back only when the value was appended; a duplicate always gives false,
            // even when replace overwrote the stored element.
            if (!list.Contains(value))
            {
                list.Add(value);
                return true;
            }

            else 
            {
                if (replace || getMatching)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        // item is read before the overwrite, so matchingValue is the element that
                        // was stored, possibly a different instance from value. Only the first
                        // equal element is touched.
                        T item = list[i];
                        if (value.Equals(item))
                        {
                            if (replace)
                                list[i] = value;

                            if (getMatching)
                                matchingValue = item;

                            break;
                        }
                    }
                }
            }

            return false;
        }

        #endregion


        #region SEARCHING FUNCTIONS


        /// <summary>
        /// checks if both lists are null or empty, or if they have the same count and each item
        /// of one list is contained in the other one. If so, the function returns true.
        /// </summary>
        /// <param name="list1"></param>
        /// <param name="list2"></param>
        /// <returns></returns>
        public static bool ListEquals<T>(List<T> list1, List<T> list2)
        {
            if ((list1 == null || list1.Count == 0) &&
                (list2 == null || list2.Count == 0))
                return true;

            //list counts are not the same
            if (!NORMETOList.getCount(list1).Equals(NORMETOList.getCount(list2)))
                return false;

            // checking if each item of one list is contained in the other list,
            // if so, the lsits are equal.
            if (NotNullOrEmpty(list1) && NotNullOrEmpty(list2))
            {
                // Only membership is checked, not how often: [a, a, b] and [a, b, b] count as
                // equal. A null list and an empty one are equal too.
                foreach (T item in list1)
                    if (!list2.Contains(item))
                        return false;
                foreach (T item in list2)
                    if (!list1.Contains(item))
                        return false;
            }

            return true;
        }

        public static bool OtherListContainsItemMainListNotContains<T>(List<T> mainList, List<T> otherList)
        {
            if (!NotNullOrEmpty(otherList))
                return false;
            // An empty mainList with a non-empty otherList gives true, since nothing in otherList
            // can be contained.
            if (!NotNullOrEmpty(mainList))
                return true;

            foreach (T item in otherList)
            {
                if (!Contains(mainList,item))
                    return true;
            }

            return false;
        }

        #endregion

        #region EXTENSION ON THE EXISTING LIST FUNCTIONALITY

       #region NOT NULL OR EMPTY FUNCTIONS

        /// <summary>
        /// checks if it is not null and has at least 1 element in it, if so, the
        /// function returns true.
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool NotNullOrEmpty(System.Collections.IList list)
        {
            // Arrays and other non-generic lists bind to this overload; List<T> arguments bind to
            // the generic one.
            if (list == null)
                return false;

            if (list.Count < 1)
                return false;

            return true;
        }
        /// <summary>
        /// checks if it is not null and has at least 1 element in it, if so, the
        /// function returns true.
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool NotNullOrEmpty<T>(List<T> list)
        {
            if (list == null)
                return false;

            if (list.Count < 1)
                return false;

            return true;
        }

        #endregion

        /// <summary>
        /// Converts the object to an array of the given objects
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static T[] ToArray<T>(List<T> list)
        {
            if (!NotNullOrEmpty(list))
                return null;

            return list.ToArray();
        }

        /// <summary>
        /// checks if the referenced list contains the appropriate value.
        /// If the list is null or empty, the value returned is false.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool Contains<T>(List<T> list, T value)
        {
            T matchingValue = default(T);
            return NORMETOList.Contains<T>(list, value, false, out matchingValue);
        }

        /// <summary>
        /// checks if the referenced list contains the appropriate value.
        /// If the list is null or empty, the value returned is false.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool Contains<T>(List<T> list, T value, bool getMatching, out T matchingValue)
        {
            matchingValue = default(T);

            if (!NotNullOrEmpty(list))
                return false;

            bool retVal = list.Contains(value);
            if (retVal && getMatching)
            {
                //result is positive, meaning, lets try finding the exact same reference instance value
                for (int i = 0; i < list.Count; i++)
                {
                    T item = list[i];
                    // Returns the stored instance that Equals value, which may be a different
                    // object from the one passed in.
                    if (value.Equals(item))
                    {
                        matchingValue = item;
                        break;
                    }
                }

            }

            return retVal;
        }

        /// <summary>
        /// Only adding to the destination list, if the element
        /// being added is not already added to the destination list, based on
        /// the element's reference.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="sourceList"></param>
        public static void AddReferences<T>(ref List<T> destList, List<T> sourceList)
        {
            if (!NotNullOrEmpty(sourceList))
                return;

            foreach (T element in sourceList)
                AddReference(ref destList, element);
        }

        /// <summary>
        /// Only adding to the destination list, if the element
        /// being added is not already added to the destination list, based on
        /// the element's reference.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="destList"></param>
        /// <param name="item"></param>
        public static void AddReference<T>(ref List<T> destList, T item)
        {
            // A null item is never found here, and Add then skips it.
            if (NORMETOList.ContainsReference<T>(destList, item))
                return;

            Add<T>(ref destList, item);
        }

        /// <summary>
        /// Returns true only in case the list contains the same reference as the item reference being added.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool ContainsReference<T>(List<T> list, T item) 
        {
            int? index = null;
            return ContainsReference<T>(list, item, out index);
        }

        /// <summary>
        /// Returns true only in case the list contains the same reference as the item reference being added.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static bool ContainsReference<T>(List<T> list, T item, out int? index) 
        {
            index = null;

            if (!NotNullOrEmpty(list) || item == null)
                return false;

            for (int i = 0; i < list.Count; i++) 
            {
                T element = list[i];
                // Identity comparison through object casts; index is the first position holding
                // that instance.
                if ((object)element == (object)item) 
                {
                    index = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// returns 0 in case the list is null, or empty. in every other case
        /// returns the actual element count.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static int getCount<T>(List<T> list)
        {
            if (!NotNullOrEmpty(list))
                return 0;
            return list.Count;
        }

        /// <summary>
        /// Searches the list linearly, and returns all elements which are matching 
        /// based on the criteriaItem with the list elements. Usefull in cases of sorted list
        /// which only contains a criteria item (in this case also a filter value),
        /// used later for binary search.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="criteriaItem"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static List<T> findAllMatchingLinear<T>(T criteriaItem, List<T> list, IComparer<T> comparer)
        {
            List<T> listRetVal = null;
            if (criteriaItem != null && list != null && comparer != null)
            {
                // Linear, so the list need not be sorted. Matching null items are skipped by Add,
                // and the result is null when nothing matches.
                foreach (T item in list)
                    if (comparer.Compare(criteriaItem, item) == 0)
                        Add(ref listRetVal, item);
            }
            return listRetVal;
        }

        /// <summary>
        /// Searches the list for the provided criteria using the given comparer. Returns the empty value if not succesful
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer)
        {
            int? index = null;
            return NORMETOList.SearchList_GetFirstMatching<T>(searchCriteria, list, comparer, false, out index);
        }

        /// <summary>
        /// Searches the list for the provided criteria using the given comparer. Returns the empty value if not succesful.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, T emptyValue)
        {
            int? index = null;
            return NORMETOList.SearchList_GetFirstMatching<T>(searchCriteria, list, comparer, false, out index, emptyValue);
        }


        /// <summary>
        /// Searches the list for the provided criteria using the given comparer. Returns the empty value if not succesful
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, bool sort)
        {
            int? index = null;
            return NORMETOList.SearchList_GetFirstMatching<T>(searchCriteria, list, comparer, sort, out index);
        }

        /// <summary>
        /// Searches the list for the provided criteria using the given comparer. Returns the empty value if not succesful. The index
        /// is also being returned.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, bool sort, out int? index)
        {
            return SearchList_GetFirstMatching<T>(searchCriteria, list, comparer, sort, out index, default(T));
        }

        /// <summary>
        /// Searches the list for the provided criteria using the given comparer. Returns the empty value if not succesful. The index
        /// is also being returned.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static T SearchList_GetFirstMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, bool sort, out int? index, T emptyValue)
        {
            index = null;

            if (searchCriteria == null || !NotNullOrEmpty(list) || comparer == null)
            {
                if (emptyValue != null)
                    return emptyValue;
                else 
                    return default(T);
            }

            T retVal = default(T);

            if (emptyValue != null)
                retVal = emptyValue;

            // Sorting reorders the caller's list in place.
            if(sort)
                list.Sort(comparer);

            // BinarySearch needs the list sorted by this same comparer, otherwise the result may
            // be wrong. Among several equal elements it may land on any of them, not necessarily
            // the first.
            int localIndex = list.BinarySearch(searchCriteria, comparer);

            if (localIndex > -1)
                retVal = list[localIndex];

            // The index is always made non-negative: the element's position when found, otherwise
            // the insertion point. Searching 25 in [10, 20, 30] gives ~2 = -3, stored as 2.
            // Callers tell found from not found by the returned value, not by the index.
            index = localIndex;
            if (index.Value < 0)
                index = ~index;

            return retVal;
        }


        /// <summary>
        /// Returns all matching elements in the given list (search criteria as in most similar to)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <returns></returns>
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer)
        {
            // sorted starts true, so this overload assumes the caller's list is already sorted by
            // the comparer.
            bool sorted = true;
            return SearchList_GetAllMatching<T>(searchCriteria, list, comparer, ref sorted);
        }

        /// <summary>
        /// Returns all matching elements in the given list (search criteria as in most similar to)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <param name="sorted">Flag shouldbe set to false by default, and only
        /// used if the comparer function is called many times whith the same list and comparer. 
        /// The flag is changed to true in case the list is not sorted in the beginning of the function, so 
        /// it needs not be changed from the outside functions
        /// </param>
        /// <returns></returns>
        public static List<T> SearchList_GetAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, ref bool sorted)
        {
            if (searchCriteria == null || !NotNullOrEmpty(list) || comparer == null)
                return null;

            // With sorted false the list is sorted in place and the flag set, so later calls
            // sharing the flag skip the sort.
            if (!sorted)
            {
                Sort(ref list, comparer);
                sorted = true;
            }

            // Precondition: the list is sorted by the comparer. Equal elements then form one
            // contiguous run, which the two loops below widen from the hit. [1, 2, 2, 2, 3]
            // searched for 2 may hit index 2; the run spans 1..3 and GetRange(1, 3) is returned.
            int matchedIndex = list.BinarySearch(searchCriteria, comparer);

            if (matchedIndex < 0) //negative index, not found
                return null;

            int firstIndex = matchedIndex;

            if (matchedIndex - 1 >= 0)
            {
                for (int i = matchedIndex - 1; i >= 0; i--)
                {
                    if (comparer.Compare(searchCriteria, list[i]) == 0)
                    {
                        firstIndex = i;
                    }
                    else
                        break;
                }
            }

            int lastIndex = matchedIndex;

            if (matchedIndex + 1 < list.Count)
            {
                for (int i = matchedIndex + 1; i < list.Count; i++)
                {
                    if (comparer.Compare(searchCriteria, list[i]) == 0)
                    {
                        lastIndex = i;
                    }
                    else
                        break;
                }
            }

            // GetRange returns a new list holding the same element references.
            return list.GetRange(firstIndex, (lastIndex - firstIndex) + 1);
        }

        /// <summary>
        /// Removes all the matched elements from the given list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        public static void RemoveAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer)
        {
            int removedCount = 0;
            RemoveAllMatching<T>(searchCriteria, list, comparer, out removedCount);
        }

        /// <summary>
        /// Removes all the matched elements from the given list. Returns also the count of all removed elements
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <param name="removedCount"></param>
        public static void RemoveAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, out int removedCount)
        {
            // sorted starts true, so this overload assumes the list is already sorted by the
            // comparer.
            bool sorted = true;
            NORMETOList.RemoveAllMatching<T>(searchCriteria, list, comparer, ref sorted, out removedCount);
        }

        /// <summary>
        /// Removes all the matched elements from the given list. Returns also the count of all removed elements
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="searchCriteria"></param>
        /// <param name="list"></param>
        /// <param name="comparer"></param>
        /// <param name="sorted"> the sorted flag is false by default, and only
        /// used if the comparer function is called many times whith the same list and comparer. This avoids
        /// unnecesarry list sorting activity, which gets lesser when calling binary search many times on an already sorted list.
        /// The flag is changed to true in case the list is not sorted in the beginning of the function, 
        /// so it needs not be changed from the outside functions.
        /// </param>
        public static void RemoveAllMatching<T>(T searchCriteria, List<T> list, IComparer<T> comparer, ref bool sorted, out int removedCount)
        {
            removedCount = 0;

            if (searchCriteria == null || !NotNullOrEmpty(list) || comparer == null)
                return;

            if (!sorted)
            {
                list.Sort(comparer);
                sorted = true;
            }

            int result = 0;

            // Each pass removes one equal element. Removing from a sorted list leaves it sorted,
            // so the next BinarySearch stays valid, and the loop ends when the search returns a
            // negative complement. Each removal shifts the tail, so k matches cost about k list
            // lengths.
            while (result > -1)
            {
                result = list.BinarySearch(searchCriteria, comparer);
                if (result > -1)
                {
                    NORMETOList.RemoveAt<T>(list, result);
                    removedCount++;
                }
            }
        }

        #endregion


        #region GENERIC CONVERSION FOR LISTS


        public static DataTable ToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable();

            Type dataType = typeof(T);

            //Get all the properties
            System.Reflection.PropertyInfo[] Props = dataType.GetProperties();
            // Columns come from the public properties of the static type T, not of each item's
            // runtime type.
            foreach (System.Reflection.PropertyInfo prop in Props)
            {
                //Defining type of data column gives proper data table 
                Type columnType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                // A Nullable<X> property gets a column of type X, since DataColumn does not accept
                // Nullable types; null values are written as DBNull.Value below.
                System.Data.DataColumn dataColumn = new DataColumn(prop.Name, columnType);
                //Setting column names as Property names
                dataTable.Columns.Add(dataColumn);
            }
           
            // items must not be null, or this foreach throws.
            foreach (T item in items)
            {
                System.Data.DataRow dataRow = dataTable.NewRow();
                foreach (System.Reflection.PropertyInfo prop in Props)
                {
                    //inserting property values to datatable rows
                    dataRow[prop.Name] = prop.GetValue(item, null) ?? DBNull.Value;
                }
                //adding the row to the datatable
                dataTable.Rows.Add(dataRow);
            }
            
            return dataTable;
        }


        #endregion


        #region LIST FILL FUNCTION

        /// <summary>
        /// Gets a new list of the given size, filled with default values.
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        public static List<T> getListWithNull<T>(int size)
        {
            return fillListWithNull<T>(null,size);
        }


        /// <summary>
        /// Fills the list with null instances of an object
        /// </summary>
        /// <param name="objList"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public static List<T> fillListWithNull<T>(List<T> objList, int size) 
        {
            if (objList == null)
                objList = new List<T>();
            
            // Appends size defaults after any existing items rather than setting the length, so a
            // list of 3 with size 2 ends with 5. A size of 0 or less adds nothing.
            for (int i = 0; i < size; i++)
            {
                objList.Add(default(T));
            }
            return objList;
        }

        /// <summary>
        /// sets the given object at every position from startIndex up to endIndex
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objList"></param>
        /// <param name="obj"></param>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        public static void fillListWithObj<T>(List<T> objList, T obj, int startIndex, int endIndex)
        {

            // endIndex is inclusive and the loop stops at Count, so the list never grows. Start 2
            // and end 4 on a list of 4 sets positions 2 and 3.
            for (int i = startIndex; i < objList.Count; i++)
            {
                if (i > endIndex)
                    break;

                objList[i] = obj;
            }
        }

        /// <summary>
        /// sets the given object at the given indexes
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objList"></param>
        /// <param name="obj"></param>
        /// <param name="indexes"></param>
        public static void fillListWithObj<T>(List<T> objList, T obj, int[] indexes)
        {
            foreach (int index in indexes) 
            {
                // Out-of-range indexes are skipped silently; indexes itself must not be null.
                if (index >= 0 && index < objList.Count)
                    objList[index] = obj;
            }
        }

        #endregion




        /// <summary>
        /// Casts a source list derived from TBase class to a output list of TBase types.
        /// </summary>
        /// <typeparam name="TDerived">Te original list from which the elements are being casted from.</typeparam>
        /// <typeparam name="TBase">Te destined list to be casted to.</typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static List<TBase> CastListToBase<TDerived, TBase>(IEnumerable<TDerived> source) where TDerived : TBase
        {
            if (source == null)
                return null;

            IEnumerable<TBase> derivedItems = CastListToBaseIEnum<TDerived, TBase>(source);

            // The List constructor enumerates the source once and copies the element references.
            List<TBase> retList = new List<TBase>(derivedItems);
            
            return retList;
        }


        /// <summary>
        /// iterates and casts to base tyoe
        /// </summary>
        /// <typeparam name="TDerived"></typeparam>
        /// <typeparam name="TBase"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static IEnumerable<TBase> CastListToBaseIEnum<TDerived, TBase>(IEnumerable<TDerived> source) where TDerived : TBase
        {
            foreach (TDerived item in source)
            {
                // Implicit upcast. The iterator is lazy, so a null source throws only when
                // enumeration starts, not at the call.
                yield return item;
            }
        }

        /// <summary>
        /// Casts to the derived type
        /// </summary>
        /// <typeparam name="TBase"></typeparam>
        /// <typeparam name="TDerived"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static List<TDerived> CastListToDerived<TBase, TDerived>(IEnumerable<TBase> source) where TDerived : TBase
        {
            if (source == null)
                return null;

            IEnumerable<TDerived> derivedItems = CastListToDerivedIEnum<TBase, TDerived>(source);

            List<TDerived> retList = new List<TDerived>(derivedItems);
            return retList;
        }

        /// <summary>
        /// Iterates and casts to derived type
        /// </summary>
        /// <typeparam name="TBase"></typeparam>
        /// <typeparam name="TDerived"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static IEnumerable<TDerived> CastListToDerivedIEnum<TBase, TDerived>(IEnumerable<TBase> source) where TDerived : TBase
        {
            foreach (TBase item in source)
            {
                // The explicit cast throws InvalidCastException at the first element that is not a
                // TDerived; null references pass through.
                yield return (TDerived)item;
            }
        }


    }
}
