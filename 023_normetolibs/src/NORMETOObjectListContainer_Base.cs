using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// Generic sorted container around a public List&lt;T&gt;. The comparer is marked NonSerialized
    /// and XmlIgnore, so after serialization only list and sorted survive. The comparer comes back
    /// null until one is set, and sort() with no comparer then clears sorted.
    /// </summary>
    [Serializable]
    /// <summary>
    /// base class encapsulating a NORMETOObject list
    /// </summary>
    /// <typeparam name="T">a NORMETOObject or its subclass</typeparam>
    public class NORMETOObjectListContainer_Base<T> where T : NORMETOObject, new()
    {
        /// <summary>
        /// flag controlling the sort status of the list
        /// </summary>
        public bool sorted;
        /// <summary>
        /// list of NORMETOObject of type T in the container
        /// </summary>
        public List<T> list;
        /// <summary>
        /// comparer used for list sorting
        /// </summary>
        [NonSerialized()]
        [XmlIgnore()]
        protected System.Collections.Generic.IComparer<T> comparer;
        /// <summary>
        /// property getting and setting comparer
        /// </summary>
        public System.Collections.Generic.IComparer<T> Comparer
        {
            get { return this.comparer; }
            // Assigning here neither sorts the list nor changes sorted. Use sort(comparer) when
            // the list must be reordered by a new comparer.
            set { this.comparer = value; }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public NORMETOObjectListContainer_Base()
        {
            // Every constructor chains here, so a container always starts with an empty, non-null
            // list.
            this.list = new List<T>();
        }


        /// <summary>
        /// constructor that takes a comparer
        /// </summary>
        /// <param name="comparer">comparer for sorting</param>
        public NORMETOObjectListContainer_Base
            (
                System.Collections.Generic.IComparer<T> comparer
            )
            : this()
        {
            // Stored without sorting; the list is still empty at this point.
            this.comparer = comparer;
        }


        /// <summary>
        /// constructor that takes a NORMETOObject comparer
        /// </summary>
        /// <param name="comparer">comparer for sorting</param>
        public NORMETOObjectListContainer_Base
            (
                System.Collections.Generic.IComparer<NORMETOObject> comparer
            )
            : this()
        {
            // Comparers written for NORMETOObject are stored through ComparerConverter, so the
            // field always holds an IComparer<T>.
            this.comparer = new NORMETOComparer.ComparerConverter<NORMETOObject, T>(comparer).Comparer;
        }


        #region NORMETOObjectListContainer_Base<T> List generic

        #region List get or set

        /// <summary>
        /// gets the list from the container
        /// </summary>
        /// <param name="container">container with the list</param>
        /// <returns>a List of type T</returns>
        public static List<T> getList(NORMETOObjectListContainer_Base<T> container)
        {
            // A null container yields null rather than an empty list, so callers must null-check
            // the result.
            if (container == null) return null;
            return container.list;
        }


        /// <summary>
        /// checks to see if container has a list that's not null and has a count greater than 0
        /// </summary>
        /// <param name="container">container with the list</param>
        /// <returns>true if container has a list that's not null and has a count greater than 0</returns>
        public static bool NotNullOrEmpty(NORMETOObjectListContainer_Base<T> container)
        {
            if (container == null) return false;
            return ValneVo.NotNullOrEmpty<T>(container.list);
        }


        /// <summary>
        /// gets count of list in container
        /// </summary>
        /// <param name="container">container with the list</param>
        /// <returns>count of the list in container</returns>
        public static int getCount(NORMETOObjectListContainer_Base<T> container)
        {
            // Returns 0 both for a null container and for a null or empty list.
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(container)) return 0;
            return container.list.Count;
        }


        /// <summary>
        /// instance forms of getList, NotNullOrEmpty, getCount and getItemAtIndex for this container
        /// </summary>
        public List<T> getList() { return NORMETOObjectListContainer_Base<T>.getList(this); }
        public bool NotNullOrEmpty() { return NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(this); }
        public int getCount() { return NORMETOObjectListContainer_Base<T>.getCount(this); }
        public T getItemAtIndex(int index) { return NORMETOObjectListContainer_Base<T>.getItemAtIndex(this, index); }


        /// <summary>
        /// gets count of list in this ListContainer
        /// </summary>
        /// <returns>count of the list in this container</returns>
        public int Count
        {
            get { return ValneVo.getCount<T>(list); }
        }


        /// <summary>
        /// sets this ListContainer's list from a given list
        /// </summary>
        /// <param name="sourceList">given list of T</param>
        public virtual void set
            (
                List<T> sourceList
            )
        {
            // A null or empty source is ignored and raises no notification. Items are added to the
            // current list through a by-ref call, and the current contents are not cleared first.
            if (!ValneVo.NotNullOrEmpty<T>(sourceList)) return;
            ValneVo.AddRange<T>(ref this.list, sourceList);
            listItemAddedRemoved();
        }


        /// <summary>
        /// get list of T in given container as a new list (in case list needs to be modified outside the container)
        /// </summary>
        /// <param name="container">container containing list of T</param>
        /// <returns>new list of T</returns>
        public static List<T> getNewList
            (
                NORMETOObjectListContainer_Base<T> container
            )
        {
            // Returns null, not an empty list, when the container is null or empty.
            if(!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(container)) return null;
            return container.getNewList();
        }



        /// <summary>
        /// get list of T in this ListContainer as a new list (in case list needs to be modified outside the container)
        /// </summary>
        /// <returns>new list of T</returns>
        public List<T> getNewList()
        {
            return ValneVo.getNewList<T>(this.list);
        }


        #endregion







        /// <summary>
        /// clears the list in container
        /// </summary>
        /// <param name="container">container containing the list to clear</param>
        public static void clear
            (
                NORMETOObjectListContainer_Base<T> container
            )
        {
            if (container == null) return;
            container.clear();
        }


        /// <summary>
        /// clears the list in this container
        /// </summary>
        public virtual void clear()
        {
            // A null list stays null and raises no notification. An already empty list is cleared
            // again and still notifies.
            if (this.list == null) return;
            this.list.Clear();
            listItemAddedRemoved();
        }


        /// <summary>
        /// gets element at index in list of given container
        /// </summary>
        /// <param name="container">container with the list</param>
        /// <param name="index">index of element</param>
        /// <returns>element at index</returns>
        public static T getItemAtIndex
        (
            NORMETOObjectListContainer_Base<T> container,
            int index
        )
        {
            // Null for a null or empty container; range handling of index is left to
            // getValueAtIndex.
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(container)) return null;
            return ValneVo.getValueAtIndex<T>(container.list, index);
        }


        /// <summary>
        /// sorts the ListContainer
        /// </summary>
        /// <param name="force">if true container is sorted regardless of sort status, otherwise only if unsorted</param>
        public void sort
            (
                bool force = false
            )
        {
            // Without a comparer the list cannot be ordered, so sorted is cleared. A later
            // sort(comparer) then never takes its early return.
            if (this.Comparer == null)
            {
                this.sorted = false;
                return;
            }

            // A null or empty list counts as sorted, so later calls skip work until items arrive.
            if (!ValneVo.NotNullOrEmpty<T>(this.list))
            {
                this.sorted = true;
                return;
            }

            // Skips the sort when already flagged sorted. Pass force after the public list has
            // been changed directly.
            if (this.sorted && !force) return;

            ValneVo.Sort<T>(ref this.list, this.Comparer);
            this.sorted = true;
        }


        /// <summary>
        /// sorts the ListContainer of the given container, using given comparer
        /// </summary>
        /// <param name="listCont">ListContainer to sort</param>
        /// <param name="comparer">comparer to use</param>
        public static void sort
            (
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<T> comparer
            )
        {
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont)) return;
            // Uses the non-forced overload, so a list already sorted by a matching comparer is
            // left as it is.
            listCont.sort(comparer);
        }

        /// <summary>
        /// sorts the ListContainer, using given comparer
        /// </summary>
        /// <param name="comparer">comparer to use</param>
        /// <param name="force">if true container is sorted regardless of sort status, otherwise only if unsorted</param>
        public void sort
            (
                System.Collections.Generic.IComparer<T> comparer,
                bool force = false
            )
        {
            // A null comparer leaves the comparer, the order and the sorted flag as they were.
            if (comparer == null) return;
            // A comparer that also implements IComparer<NORMETOObject> is wrapped, so
            // matchingComparer and setComparer compare it in wrapped form.
            if (comparer is System.Collections.Generic.IComparer<NORMETOObject>) comparer = new NORMETOComparer.ComparerConverter<NORMETOObject, T>((System.Collections.Generic.IComparer<NORMETOObject>)comparer).Comparer;

            // Returns early only when all three hold: the list is flagged sorted, the comparer
            // matches, and force is not set.
            if (this.sorted && matchingComparer(comparer) && !force) return;

            // With force the comparer is reinstalled even when it matches the current one.
            setComparer(comparer, force);

            // An empty list counts as sorted under the new comparer.
            if (!ValneVo.NotNullOrEmpty<T>(this.list))
            {
                this.sorted = true;
                return;
            }

            // setComparer's own sort() returns early while sorted is still true. This call is what
            // reorders an already-sorted list by the new comparer.
            ValneVo.Sort<T>(ref this.list, this.comparer);
            this.sorted = true;
        }


        /// <summary>
        /// reverses the ListContainer of the given container
        /// </summary>
        /// <param name="container">ListContainer to reverse</param>
        public static void reverse
            (
                NORMETOObjectListContainer_Base<T> container
            )
        {
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(container)) return;
            container.reverse();
        }


        /// <summary>
        /// reverses the ListContainer
        /// </summary>
        public void reverse()
        {
            // Reversing runs against the comparer's order, so sorted is cleared and the next
            // sort() reorders the list.
            this.sorted = false;
            this.list.Reverse();
        }


        #region "Search_getFirstMatching"

        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// also sorts the sorted list with given comparer
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <returns>first element matching</returns>
        public static T search_getFirstMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<NORMETOObject> comparer
            )
        {
            // Overloads without setComparer pass true. The container adopts the search comparer
            // and is re-sorted when that comparer differs, because a binary search is only valid
            // on a list ordered by the same comparer.
            return NORMETOObjectListContainer_Base<T>.search_getFirstMatching(criteria, listCont, comparer, true);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// also sorts the containers list with given comparer
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <returns>first element matching</returns>
        public static T search_getFirstMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<T> comparer
            )
        {
            return NORMETOObjectListContainer_Base<T>.search_getFirstMatching(criteria, listCont, comparer, true);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <returns>first element matching</returns>
        public static T search_getFirstMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<NORMETOObject> comparer,
                bool setComparer
            )
        {
            // The found index is discarded; use an overload with an out index to get it.
            int? i = null;
            return NORMETOObjectListContainer_Base<T>.search_getFirstMatching(criteria, listCont, comparer, setComparer, out i);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <returns>first element matching</returns>
        public static T search_getFirstMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<T> comparer,
                bool setComparer
            )
        {
            int? i = null;
            return NORMETOObjectListContainer_Base<T>.search_getFirstMatching(criteria, listCont, comparer, setComparer, out i);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// also sorts the sorted list with given comparer
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="index">index of item in list</param>
        /// <returns>first element matching</returns>
        public static T search_getFirstMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<NORMETOObject> comparer,
                out int? index
            )
        {
            return NORMETOObjectListContainer_Base<T>.search_getFirstMatching(criteria, listCont, comparer, true, out index);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// also sorts the sorted list with given comparer
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="index">index of item in list</param>
        /// <returns>first element matching</returns>
        public static T search_getFirstMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<T> comparer,
                out int? index
            )
        {
            return NORMETOObjectListContainer_Base<T>.search_getFirstMatching(criteria, listCont, comparer, true, out index);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <param name="index">index of item in list</param>
        /// <returns>first element matching</returns>
        public static T search_getFirstMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<NORMETOObject> comparer,
                bool setComparer,
                out int? index
            )
        {
            // index is assigned before any early return, as out parameters must be set on every
            // path. It stays null when the container is empty or nothing matches.
            index = null;
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont)) return null;
            return listCont.search_getFirstMatching(criteria, comparer, setComparer, out index);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <param name="index">index of item in list</param>
        /// <returns>first element matching</returns>
        public static T search_getFirstMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<T> comparer,
                bool setComparer,
                out int? index
            )
        {
            index = null;
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont)) return null;
            return listCont.search_getFirstMatching(criteria, comparer, setComparer, out index);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// also sorts the sorted list with given comparer
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <returns>first element matching</returns>
        public T search_getFirstMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<NORMETOObject> comparer
            )
        {
            return this.search_getFirstMatching(criteria, comparer, true);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// also sorts the sorted list with given comparer
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <returns>first element matching</returns>
        public T search_getFirstMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<T> comparer
            )
        {
            return this.search_getFirstMatching(criteria, comparer, true);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <returns>first element matching</returns>
        public T search_getFirstMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<NORMETOObject> comparer,
                bool setComparer
            )
        {
            int? i = null;
            return this.search_getFirstMatching(criteria, comparer, setComparer, out i);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <returns>first element matching</returns>
        public T search_getFirstMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<T> comparer,
                bool setComparer
            )
        {
            int? i = null;
            return this.search_getFirstMatching(criteria, comparer, setComparer, out i);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// also sorts the sorted list with given comparer
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="index">index of item in list</param>
        /// <returns>first element matching</returns>
        public T search_getFirstMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<NORMETOObject> comparer,
                out int? index
            )
        {
            return this.search_getFirstMatching(criteria, comparer, true, out index);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// also sorts the sorted list with given comparer
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="index">index of item in list</param>
        /// <returns>first element matching</returns>
        public T search_getFirstMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<T> comparer,
                out int? index
            )
        {
            return this.search_getFirstMatching(criteria, comparer, true, out index);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <param name="index">index of item in list</param>
        /// <returns>first element matching</returns>
        public T search_getFirstMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<NORMETOObject> comparer,
                bool setComparer,
                out int? index
            )
        {
            index = null;
            // A null criteria or comparer returns null with index null, and the comparer is not
            // installed.
            if (criteria == null || comparer == null) return null;

            // With setComparer false the caller must guarantee the list is already ordered by this
            // comparer. Otherwise the binary search can miss items that are present.
            if (setComparer) this.setComparer(comparer);

            // IComparer<in T> is contravariant and T derives from NORMETOObject, so this cast
            // succeeds for any IComparer<NORMETOObject> without the converter.
            return ValneVo.SearchList_GetFirstMatching<T>(criteria, this.list, (System.Collections.Generic.IComparer<T>)comparer, false, out index);
        }


        /// <summary>
        /// binary searches the sorted list for a match in MetaContainer T's list
        /// </summary>
        /// <param name="criteria">criteria to match</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <param name="index">index of item in list</param>
        /// <returns>first element matching</returns>
        public T search_getFirstMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<T> comparer,
                bool setComparer,
                out int? index
            )
        {
            index = null;
            if (criteria == null || comparer == null) return null;

            // Installing first keeps the list ordered by the same comparer the binary search uses.
            if (setComparer) this.setComparer(comparer);

            return ValneVo.SearchList_GetFirstMatching<T>(criteria, this.list, comparer, false, out index);
        }

        #endregion


        #region "Search_getAllMatching"

        /// <summary>
        /// gets a list of all items in the list that match exactly with criteria
        /// also sorts the sorted list with given comparer
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <returns>list of items in container that match exactly with criteria</returns>
        public static List<T> search_getAllMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<NORMETOObject> comparer
            )
        {
            return NORMETOObjectListContainer_Base<T>.search_getAllMatching(criteria, listCont, comparer, true);
        }


        /// <summary>
        /// gets a list of all items in the list that match exactly with criteria
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <returns>list of items in container that match exactly with criteria</returns>
        public static List<T> search_getAllMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<NORMETOObject> comparer,
                bool setComparer
            )
        {
            // Null, not an empty list, for a null or empty container.
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont)) return null;
            return listCont.search_getAllMatching(criteria, comparer, setComparer);
        }


        /// <summary>
        /// gets a list of all items in the list that match exactly with criteria
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <returns>list of items in container that match exactly with criteria</returns>
        public static List<T> search_getAllMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<T> comparer
            )
        {
            return NORMETOObjectListContainer_Base<T>.search_getAllMatching(criteria, listCont, comparer, true);
        }


        /// <summary>
        /// gets a list of all items in the list that match exactly with criteria
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <param name="listCont">ListContainer to search</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <returns>list of items in container that match exactly with criteria</returns>
        public static List<T> search_getAllMatching
            (
                T criteria,
                NORMETOObjectListContainer_Base<T> listCont,
                System.Collections.Generic.IComparer<T> comparer,
                bool setComparer
            )
        {
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont)) return null;
            return listCont.search_getAllMatching(criteria, comparer, setComparer);
        }


        /// <summary>
        /// gets a list of all items in the list that match exactly with criteria
        /// also sorts the sorted list with given comparer
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <returns>list of items in container that match exactly with criteria</returns>
        public List<T> search_getAllMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<NORMETOObject> comparer
            )
        {
            return this.search_getAllMatching(criteria, comparer, true);
        }


        /// <summary>
        /// gets a list of all items in the list that match exactly with criteria
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <returns>list of items in container that match exactly with criteria</returns>
        public List<T> search_getAllMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<NORMETOObject> comparer,
                bool setComparer
            )
        {
            // Nothing is searched or installed when criteria or comparer is null.
            if (criteria == null || comparer == null) return null;

            // Installing the comparer first keeps the list ordered by the key used to collect
            // matches.
            if (setComparer) this.setComparer(comparer);

            return ValneVo.SearchList_GetAllMatching<T>(criteria, this.list, (System.Collections.Generic.IComparer<T>)comparer);
        }


        /// <summary>
        /// gets a list of all items in the list that match exactly with criteria
        /// also sorts the sorted list with given comparer
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <returns>list of items in container that match exactly with criteria</returns>
        public List<T> search_getAllMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<T> comparer
            )
        {
            return this.search_getAllMatching(criteria, comparer, true);
        }


        /// <summary>
        /// gets a list of all items in the list that match exactly with criteria
        /// </summary>
        /// <param name="criteria">the criteria</param>
        /// <param name="comparer">comparer to use for searching</param>
        /// <param name="setComparer">if true, also resets this container's comparer</param>
        /// <returns>list of items in container that match exactly with criteria</returns>
        public List<T> search_getAllMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<T> comparer,
                bool setComparer
            )
        {
            if (criteria == null || comparer == null) return null;

            if (setComparer) this.setComparer(comparer);

            return ValneVo.SearchList_GetAllMatching<T>(criteria, this.list, comparer);
        }
        #endregion


        #region "Insert"
        /// <summary>
        /// inserts item into list
        /// </summary>
        /// <param name="item">item to add</param>
        /// <param name="index">index to insert into, optional</param>
        /// <param name="comparer">comparer to use</param>
        /// <param name="insertMatching">if false and matching item already exists, item won't be inserted</param>
        /// <returns>true if item ultimately ends up in list</returns>
        public virtual bool InsertSorted
            (
                T item,
                int? index,
                System.Collections.Generic.IComparer<NORMETOObject> comparer,
                bool insertMatching
            )
        {
            // A null item or comparer returns false with no notification and leaves the current
            // comparer in place.
            if (item == null || comparer == null) return false;
            // The list is brought into this comparer's order before the insert position is
            // computed. Inserting into a list ordered by another comparer would place the item out
            // of order.
            setComparer(comparer);
            // The overloads without an index pass null here. With insertMatching false, an
            // existing match keeps the item out.
            bool r = ValneVo.InsertIntoSortedList<T>(ref this.list, item, index, this.Comparer, insertMatching);
            // The notification fires only when the item ends up in the list, so rejected
            // duplicates do not trigger it.
            if (r) listItemAddedRemoved();
            return r;
        }


        /// <summary>
        /// inserts item into list
        /// </summary>
        /// <param name="item">item to add</param>
        /// <param name="index">index to insert into, optional</param>
        /// <param name="comparer">comparer to use</param>
        /// <param name="insertMatching">if false and matching item already exists, item won't be inserted</param>
        /// <returns>true if item ultimately ends up in list</returns>
        public virtual bool InsertSorted
            (
                T item,
                int? index,
                System.Collections.Generic.IComparer<T> comparer,
                bool insertMatching
            )
        {
            if (item == null || comparer == null) return false;
            setComparer(comparer);
            bool r = ValneVo.InsertIntoSortedList<T>(ref this.list, item, index, this.Comparer, insertMatching);
            if (r) listItemAddedRemoved();
            return r;
        }


        /// <summary>
        /// inserts item into list
        /// </summary>
        /// <param name="item">item to add</param>
        /// <param name="comparer">comparer to use</param>
        /// <param name="insertMatching">if false and matching item already exists, item won't be inserted</param>
        /// <returns>true if item ultimately ends up in list</returns>
        public virtual bool InsertSorted
            (
                T item,
                System.Collections.Generic.IComparer<NORMETOObject> comparer,
                bool insertMatching
            )
        {
            if (item == null || comparer == null) return false;
            setComparer(comparer);
            bool r = ValneVo.InsertIntoSortedList<T>(ref this.list, item, null, this.Comparer, insertMatching);
            if (r) listItemAddedRemoved();
            return r;
        }


        /// <summary>
        /// inserts item into list
        /// </summary>
        /// <param name="item">item to add</param>
        /// <param name="comparer">comparer to use</param>
        /// <param name="insertMatching">if false and matching item already exists, item won't be inserted</param>
        /// <returns>true if item ultimately ends up in list</returns>
        public virtual bool InsertSorted
            (
                T item,
                System.Collections.Generic.IComparer<T> comparer,
                bool insertMatching
            )
        {
            if (item == null || comparer == null) return false;
            setComparer(comparer);
            bool r = ValneVo.InsertIntoSortedList<T>(ref this.list, item, null, comparer, insertMatching);
            if (r) listItemAddedRemoved();
            return r;
        }


        /// <summary>
        /// inserts given list into this list, uses given comparer
        /// </summary>
        /// <param name="sourceList">list to insert</param>
        /// <param name="comparer">comparer to use</param>
        /// <param name="insertMatching">if false and any matching item already exists, don't insert</param>
        /// <returns>true if an item was inserted</returns>
        public virtual bool InsertSorted
            (
                List<T> sourceList,
                System.Collections.Generic.IComparer<NORMETOObject> comparer,
                bool insertMatching
            )
        {
            // A null or empty source or a null comparer returns false before the comparer is
            // installed.
            if (!ValneVo.NotNullOrEmpty<T>(sourceList) || comparer == null) return false;
            setComparer(comparer);
            bool r = ValneVo.InsertListIntoSortedList<T>(ref this.list, sourceList, (System.Collections.Generic.IComparer<T>)comparer, insertMatching);
            // Notifies once for the whole source list, and only if something was inserted.
            if (r) listItemAddedRemoved();
            return r;
        }


        /// <summary>
        /// inserts given list into this list, uses given comparer
        /// </summary>
        /// <param name="sourceList">list to insert</param>
        /// <param name="comparer">comparer to use</param>
        /// <param name="insertMatching">if false and any matching item already exists, don't insert</param>
        /// <returns>true if an item was inserted</returns>
        public virtual bool InsertSorted
            (
                List<T> sourceList,
                System.Collections.Generic.IComparer<T> comparer,
                bool insertMatching
            )
        {
            if (!ValneVo.NotNullOrEmpty<T>(sourceList) || comparer == null) return false;
            setComparer(comparer);
            bool r = ValneVo.InsertListIntoSortedList<T>(ref this.list, sourceList, comparer, insertMatching);
            if (r) listItemAddedRemoved();
            return r;
        }
        #endregion


        #region "Remove"
        /// <summary>
        /// removes item from list
        /// </summary>
        /// <param name="item">item to remove</param>
        /// <returns>true if item removed successfully</returns>
        public virtual bool RemoveItem
            (
                T item
            )
        {
            // A null or empty list, or a null item, returns false with no notification.
            if (this.list == null || this.list.Count < 1 || item == null) return false;
            bool r = ValneVo.Remove<T>(this.list, item);
            if (r) listItemAddedRemoved();
            return r;
        }


        /// <summary>
        /// removes item at index from list
        /// </summary>
        /// <param name="index">index of item to remove</param>
        /// <returns>true if item removed successfully</returns>
        public virtual bool RemoveItemAt
            (
                int index
            )
        {
            // Only the lower bound is checked here; an index past the end is left to RemoveAt.
            if (this.list == null || this.list.Count < 1 || index < 0) return false;
            bool r = ValneVo.RemoveAt<T>(this.list, index);
            if (r) listItemAddedRemoved();
            return r;
        }


        /// <summary>
        /// removes all items that match criteria
        /// </summary>
        /// <param name="listCont">ContainerList with the list</param>
        /// <param name="criteria">criteria to use</param>
        /// <param name="comparer">comparer to use</param>
        public static void RemoveAllMatching
            (
                NORMETOObjectListContainer_Base<T> listCont,
                T criteria,
                System.Collections.Generic.IComparer<NORMETOObject> comparer
            )
        {
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont)) return;
            listCont.RemoveAllMatching(criteria, comparer);
        }


        /// <summary>
        /// removes all items that match criteria
        /// </summary>
        /// <param name="listCont">ContainerList with the list</param>
        /// <param name="criteria">criteria to use</param>
        /// <param name="comparer">comparer to use</param>
        public static void RemoveAllMatching
            (
                NORMETOObjectListContainer_Base<T> listCont,
                T criteria,
                System.Collections.Generic.IComparer<T> comparer
            )
        {
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont)) return;
            listCont.RemoveAllMatching(criteria, comparer);
        }


        /// <summary>
        /// removes all items that match criteria
        /// </summary>
        /// <param name="criteria">criteria to use</param>
        /// <param name="comparer">comparer to use</param>
        public virtual void RemoveAllMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<NORMETOObject> comparer
            )
        {
            // An empty container returns before criteria or comparer are looked at.
            if (!ValneVo.NotNullOrEmpty<T>(this.list)) return;
            int removedCount = 0;
            // Unlike insert and replace, the comparer is not installed here, so the container's
            // comparer and order are left unchanged.
            ValneVo.RemoveAllMatching<T>(criteria, this.list, (System.Collections.Generic.IComparer<T>)comparer, out removedCount);
            // The notification fires only when at least one item was removed.
            if (removedCount > 0) listItemAddedRemoved();
        }


        /// <summary>
        /// removes all items that match criteria
        /// </summary>
        /// <param name="criteria">criteria to use</param>
        /// <param name="comparer">comparer to use</param>
        public virtual void RemoveAllMatching
            (
                T criteria,
                System.Collections.Generic.IComparer<T> comparer
            )
        {
            if (!ValneVo.NotNullOrEmpty<T>(this.list)) return;
            int removedCount = 0;
            ValneVo.RemoveAllMatching<T>(criteria, this.list, comparer, out removedCount);
            if (removedCount > 0) listItemAddedRemoved();
        }
        #endregion


        #region "Replace"
        /// <summary>
        /// replaces all matching items in list with corresponding items in given list
        /// </summary>
        /// <param name="listCont">ListContainer containing the list</param>
        /// <param name="itemList">source list to replace with</param>
        /// <param name="comparer">comparer to use</param>
        /// <returns>true if replacement was made</returns>
        public static bool ReplaceMatching
            (
                NORMETOObjectListContainer_Base<T> listCont,
                List<T> itemList,
                System.Collections.Generic.IComparer<NORMETOObject> comparer
            )
        {
            // Only a null container is rejected here; an empty container still reaches the
            // instance method.
            if (listCont == null) return false;
            return listCont.ReplaceMatching(itemList, comparer);
        }


        /// <summary>
        /// replaces all matching items in list with corresponding items in given list
        /// </summary>
        /// <param name="listCont">ListContainer containing the list</param>
        /// <param name="itemList">source list to replace with</param>
        /// <param name="comparer">comparer to use</param>
        /// <returns>true if replacement was made</returns>
        public static bool ReplaceMatching
            (
                NORMETOObjectListContainer_Base<T> listCont,
                List<T> itemList,
                System.Collections.Generic.IComparer<T> comparer
            )
        {
            if (listCont == null) return false;
            return listCont.ReplaceMatching(itemList, comparer);
        }


        /// <summary>
        /// replaces all matching items in list with corresponding items in given list
        /// </summary>
        /// <param name="itemList">source list to replace with</param>
        /// <param name="comparer">comparer to use</param>
        /// <returns>true if replacement was made</returns>
        public virtual bool ReplaceMatching
            (
                List<T> itemList,
                System.Collections.Generic.IComparer<NORMETOObject> comparer
            )
        {
            if (!ValneVo.NotNullOrEmpty<T>(itemList) || comparer == null) return false;
            // Installs the comparer and sorts by it before matching, as the insert methods do.
            setComparer(comparer);
            bool r = ValneVo.ReplaceMatching<T>(ref this.list, itemList, (System.Collections.Generic.IComparer<T>)comparer);
            // The notification fires only when a replacement was made.
            if (r) listItemAddedRemoved();
            return r;
        }


        /// <summary>
        /// replaces all matching items in list with corresponding items in given list
        /// </summary>
        /// <param name="itemList">source list to replace with</param>
        /// <param name="comparer">comparer to use</param>
        /// <returns>true if replacement was made</returns>
        public virtual bool ReplaceMatching
            (
                List<T> itemList,
                System.Collections.Generic.IComparer<T> comparer
            )
        {
            if (!ValneVo.NotNullOrEmpty<T>(itemList) || comparer == null) return false;
            setComparer(comparer);
            bool r = ValneVo.ReplaceMatching<T>(ref this.list, itemList, comparer);
            if (r) listItemAddedRemoved();
            return r;
        }


        /// <summary>
        /// replaces matching item in list with given item
        /// </summary>
        /// <param name="listCont">ListContainer with the list</param>
        /// <param name="item">item to replace with</param>
        /// <param name="comparer">comparer to use</param>
        /// <returns>true if replacement was made</returns>
        public static bool ReplaceMatching
            (
                NORMETOObjectListContainer_Base<T> listCont,
                T item,
                System.Collections.Generic.IComparer<NORMETOObject> comparer
            )
        {
            if (listCont == null) return false;
            return listCont.ReplaceMatching(item, comparer);
        }


        /// <summary>
        /// replaces matching item in list with given item
        /// </summary>
        /// <param name="listCont">ListContainer with the list</param>
        /// <param name="item">item to replace with</param>
        /// <param name="comparer">comparer to use</param>
        /// <returns>true if replacement was made</returns>
        public static bool ReplaceMatching
            (
                NORMETOObjectListContainer_Base<T> listCont,
                T item,
                System.Collections.Generic.IComparer<T> comparer
            )
        {
            if (listCont == null) return false;
            return listCont.ReplaceMatching(item, comparer);
        }


        /// <summary>
        /// replaces matching item in list with given item
        /// </summary>
        /// <param name="item">item to replace with</param>
        /// <param name="comparer">comparer to use</param>
        /// <returns>true if replacement was made</returns>
        public virtual bool ReplaceMatching
            (
                T item,
                System.Collections.Generic.IComparer<NORMETOObject> comparer
            )
        {
            if (item == null || comparer == null) return false;
            setComparer(comparer);
            bool r = ValneVo.ReplaceMatching<T>(ref this.list, item, (System.Collections.Generic.IComparer<T>)comparer);
            if (r) listItemAddedRemoved();
            return r;
        }


        /// <summary>
        /// replaces matching item in list with given item
        /// </summary>
        /// <param name="item">item to replace with</param>
        /// <param name="comparer">comparer to use</param>
        /// <returns>true if replacement was made</returns>
        public virtual bool ReplaceMatching
            (
                T item,
                System.Collections.Generic.IComparer<T> comparer
            )
        {
            if (item == null || comparer == null) return false;
            setComparer(comparer);
            bool r = ValneVo.ReplaceMatching<T>(ref this.list, item, comparer);
            if (r) listItemAddedRemoved();
            return r;
        }
        #endregion
        #endregion


        #region Other Static Methods

        /// <summary>
        /// gets a list of all acctids in list without dupes
        /// </summary>
        /// <param name="listCont">ListContainer containing the list</param>
        /// <returns>list of all acctids in list without dupes</returns>
        public static List<int> getUniqueAcctids
            (
                NORMETOObjectListContainer_Base<T> listCont
            )
        {
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont)) return null;
            // If every acctid is below 1, AddValue is never called and the result is null rather
            // than an empty list.
            List<int> acctidList = null;

            foreach (NORMETOObject s in listCont.list)
            {
                // acctid values below 1 are skipped, so zero and negative ids never appear in the
                // result.
                if (s.acctid < 1) continue;
                ValneVo.AddValue<int>(ref acctidList, s.acctid);
            }
            return acctidList;
        }


        /// <summary>
        /// gets a list of all empids in list without dupes
        /// </summary>
        /// <param name="listCont">ListContainer containing the list</param>
        /// <returns>list of all empids in list without dupes</returns>
        public static List<int> getUniqueEmpids
            (
                NORMETOObjectListContainer_Base<T> listCont
            )
        {
            if (!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(listCont)) return null;
            // If every empid is below 1, the result stays null rather than becoming an empty list.
            List<int> empidList = null;

            foreach (NORMETOObject s in listCont.list)
            {
                // empid values below 1 are skipped.
                if (s.empid < 1) continue;
                ValneVo.AddValue<int>(ref empidList, s.empid);
            }
            return empidList;
        }

        /// <summary>
        /// checks this list container's comparer against the given comparer
        /// if the given comparer is of type IComparer<NORMETOObject>, conversion is done
        /// </summary>
        /// <param name="comparer">comparer to check against</param>
        /// <returns>true if list container and given comparer match</returns>
        public bool matchingComparer(System.Collections.Generic.IComparer<T> comparer)
        {
            // A null on either side counts as no match, so setComparer always installs a comparer
            // when none is set yet.
            if (this.Comparer == null || comparer == null) return false;

            // Reference equality is checked first, then Equals, so comparers that override Equals
            // can match distinct instances.
            if (this.Comparer == comparer || this.Comparer.Equals(comparer)) return true;

            // given comparer is IComparer<NORMETOObject>, match with converter
            if (comparer is System.Collections.Generic.IComparer<NORMETOObject>)
            {
                // The wrapper is a new object on each call, so this branch can only match through
                // Equals, never by reference.
                System.Collections.Generic.IComparer<T> c = new NORMETOComparer.ComparerConverter<NORMETOObject, T>((System.Collections.Generic.IComparer<NORMETOObject>)comparer).Comparer;
                if (this.Comparer.Equals(c)) return true;
            }

            return false;
        }

        #endregion


        #region List sorting methods
        /// <summary>
        /// sets the comparer to given comparer and sorts the list
        /// </summary>
        /// <param name="comparer">comparer to set</param>
        protected void setComparer(System.Collections.Generic.IComparer<NORMETOObject> comparer)
        {
            // NORMETOObject comparers are wrapped and never forced.
            setComparer(new NORMETOComparer.ComparerConverter<NORMETOObject, T>(comparer).Comparer, false);
        }


        /// <summary>
        /// sets the comparer to given comparer and sorts the list if not already sorted with the given comparer
        /// </summary>
        /// <param name="comparer">comparer to set</param>
        /// <param name="force">if true, the comparer is set even if it matches the current one</param>
        protected void setComparer(System.Collections.Generic.IComparer<T> comparer, bool force = false)
        {
            // The non-short-circuit | evaluates both operands. matchingComparer has no side
            // effects, so this behaves like ||.
            if (!(this.matchingComparer(comparer)) | force)
            {
                this.Comparer = comparer;
                // Not forced: sort() returns early while sorted is true, which is why
                // sort(comparer) follows setComparer with its own sort.
                this.sort();
            }
        }
        #endregion


        /// <summary>
        /// Hook called after set, after clear, and after successful insert, remove and replace
        /// calls of this class. The base does nothing. The Sub view's own insert, remove and
        /// reposition never call it.
        /// </summary>
        public virtual void listItemAddedRemoved()
        {
            return;
        }


        /// <summary>
        /// Unlike getUniqueAcctids, acctid values below 1 are kept here. Ids are gathered by sorted
        /// insertion with NORMETOInt.CompareNormal instead of AddValue.
        /// </summary>
        public List<int> getUniqueAcctidList()
        {
            // Null for an empty container.
            if(!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(this)) return null;
            List<int> uniqueList = null;
            foreach(T ciob in this.list)
            {
                NORMETOObject ciob2 = (NORMETOObject)ciob;
                ValneVo.InsertIntoSortedList<int>(ref uniqueList, ciob2.acctid, NORMETOInt.CompareNormal());
            }
            return uniqueList;
        }
    }


    /// <summary>
    /// A separately ordered view over a parent container's items, with its own list and comparer.
    /// The optional idComparer decides whether an item found by its sort key is the same record.
    /// </summary>
    [Serializable]
    public class NORMETOObjectListContainer_Sub<T> : NORMETOObjectListContainer_Base<T> where T : NORMETOObject, new()
    {
        /// <summary>
        /// Read only in init. Later changes to the parent reach this view only through insert,
        /// remove or reposition.
        /// </summary>
        NORMETOObjectListContainer<T> parentListCont;
        /// <summary>
        /// When null, any item that matches on the sort comparer counts as the same record.
        /// </summary>
        IComparer<T> idComparer;

        /// <summary>
        /// The base constructor runs implicitly first and creates an empty list, so a null or empty
        /// parent leaves the view empty rather than null.
        /// </summary>
        public NORMETOObjectListContainer_Sub(NORMETOObjectListContainer<T> parentListCont, IComparer<T> comparer, IComparer<T> idComparer)
        {
            this.parentListCont = parentListCont;
            // Assigned directly rather than through setComparer, so no sort happens until init.
            this.comparer = comparer;
            this.idComparer = idComparer;
            this.init();
        }

        public NORMETOObjectListContainer_Sub(NORMETOObjectListContainer<T> parentListCont, IComparer<NORMETOObject> comparer, IComparer<T> idComparer)
        {
            this.parentListCont = parentListCont;
            this.comparer = new NORMETOComparer.ComparerConverter<NORMETOObject, T>(comparer).Comparer;
            this.idComparer = idComparer;
            this.init();
        }

        private void init()
        {
            if(!NORMETOObjectListContainer_Base<T>.NotNullOrEmpty(parentListCont)) return;
            // The view works on its own list, so ordering it by this comparer leaves the parent's
            // list order untouched.
            this.list = ValneVo.getNewList<T>(parentListCont.list);
            ValneVo.Sort<T>(ref this.list, this.Comparer);    
        }


        /// <summary>
        /// deletes and reinserts item
        /// </summary>
        /// <param name="item">item to reposition</param>
        public bool reposition(T item)
        {
            if(item == null) return false;
            // Removing and then reinserting moves an item whose key fields changed to its new
            // position. The remove result is ignored, so an item absent from the view is simply
            // inserted.
            remove(item);
            // Only the insert result is returned.
            return insert(item);
        }


        /// <summary>
        /// deletes and reinserts items in list
        /// </summary>
        /// <param name="itemList">list of items to reposition</param>
        public bool reposition(List<T> itemList)
        {
            if(!ValneVo.NotNullOrEmpty<T>(itemList)) return false;
            bool itemModified = false;
            foreach(T item in itemList)
            {
                remove(item);
                // True if any item was inserted; a failed removal does not affect the result.
                if(insert(item)) itemModified = true;
            }
            return itemModified;
        }


        /// <summary>
        /// inserts item into list
        /// </summary>
        /// <param name="item">item to add</param>
        public bool insert(T item)
        {
            if(item == null) return false;
            // Uses the overload without insertMatching, so duplicate handling follows that
            // overload's default.
            return ValneVo.InsertIntoSortedList<T>(ref this.list, item, this.Comparer);
        }


        /// <summary>
        /// inserts items into list
        /// </summary>
        /// <param name="itemList">items to add</param>
        public bool insert(List<T> itemList)
        {
            if(!ValneVo.NotNullOrEmpty<T>(itemList)) return false;
            // With insertMatching false, items that match an existing entry are not added.
            return ValneVo.InsertListIntoSortedList<T>(ref this.list, itemList, this.Comparer, false);
        }


        /// <summary>
        /// removes item from list
        /// </summary>
        /// <param name="item">item to remove</param>
        public bool remove(T item)
        {
            if(item == null) return false;
            // An empty view reports success because there is nothing left to remove.
            if(!ValneVo.NotNullOrEmpty<T>(this.list)) return true;

            int? index = null;
            // get first matching
            T mItem = ValneVo.SearchList_GetFirstMatching<T>(item, this.list, this.Comparer, false, out index);
            // No key match usually means the item's sort fields changed after insertion, so its
            // stored position no longer fits its current values.
            if(mItem == null)
            {
                // no matching. try revision field. it's been added or removed from another list for consistency checking
                if(ValneVo.NotNullOrEmpty<NORMETOObject>(item.revisionList))
                {
                    // revisionList entries are tried from the last back to the first. The first
                    // entry that matches and passes the identity check is removed.
                    for(int x = ValneVo.getCount<NORMETOObject>(item.revisionList) - 1; x >= 0; x--)
                    {
                        // Each entry must be a T; any other NORMETOObject type makes this cast
                        // throw InvalidCastException.
                        T revItem = (T)item.revisionList[x];
                        mItem = ValneVo.SearchList_GetFirstMatching<T>(revItem, this.list, this.Comparer, false, out index);
                        // Same identity rule as the direct-match branch: accepted when there is no
                        // idComparer, the same reference, or idComparer equality.
                        if(mItem != null && (idComparer == null || item == this.list[index.Value] || idComparer.Compare(item, this.list[index.Value]) == 0))
                        {
                            // match and maybe id check match
                            ValneVo.RemoveAt<T>(this.list, index.Value);
                            return true;
                        }
                    }
                }

                // no matching, revision or directly. try full scan w/ id comparer, assumming identical if matching continguity and id comparer
                if(idComparer != null)
                {
                    // Linear scan, O(n) per call. It is the fallback when neither the current key
                    // nor any revision key locates the item.
                    for(int x = 0; x < this.list.Count; x++)
                    {
                        T t = this.list[x];
                        if(idComparer.Compare(item, t) == 0)
                        {
                            ValneVo.RemoveAt<T>(this.list, x);
                            return true;
                        }
                    }
                }
            }
            else
            {
                // got a match, see if it's id status
                if(idComparer == null || item == this.list[index.Value] || idComparer.Compare(item, this.list[index.Value]) == 0)
                {
                    // match and maybe id check match
                    ValneVo.RemoveAt<T>(this.list, index.Value);
                    return true;
                }

                // The key hit was a different record with the same key. Neighbours sharing that
                // key are not checked, so the whole list is scanned by id.
                if(idComparer != null)
                {
                    for(int x = 0; x < this.list.Count; x++)
                    {
                        T t = this.list[x];
                        // Reference equality is tested before idComparer.
                        if(item == t || idComparer.Compare(item, t) == 0)
                        {
                            ValneVo.RemoveAt<T>(this.list, x);
                            return true;
                        }
                    }
                }
            }
            // Reached when nothing was removed. This always happens when idComparer is null and
            // neither the key nor any revision entry matched.
            return false;
        }


        /// <summary>
        /// removes items in given list
        /// </summary>
        /// <param name="itemList">items to remove</param>
        public bool remove(List<T> itemList)
        {
            // Null or empty input returns false.
            if(!ValneVo.NotNullOrEmpty<T>(itemList)) return false;
            bool itemRemoved = false;
            // True if any item was removed. Since remove returns true on an empty view, an empty
            // view yields true here.
            foreach(T item in itemList)
                if(remove(item)) itemRemoved = true;
            return itemRemoved;
        }
    }
}
