/*
 * Keeps overrides keyed by CQM standard in two sorted lists, one ordered by standard and one by
 * precedence. add stamps each override with a rising precedence number before inserting it into
 * both lists, so the precedence order follows the order of adds. Lookups find the override for one
 * standard, or pick the one that comes first by precedence among several standards.
 * StandardOverride supplies the standard and precedence fields plus cached comparers on each, and
 * StandardOverrideValueSet is a concrete override carrying a value set and duplicate-removal
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using normeto.opti.utilities;
using normeto.libs.CQM;
using PrineVex;

namespace normeto.libs.CQM
{
    [System.Serializable]
    public class StandardOverrideCollection<T> where T : StandardOverride<T>, new()
    {
        public List<T> listStandardSorted;
        public List<T> listPrecedenceSorted;
        /// <summary>
        /// Precedence counter that starts at 0, so three adds stamp precedences 1, 2 and 3.
        /// </summary>
        private int lastPrecedence;
        public StandardOverrideCollection() { }

        public void add(T standardOverride)
        {
            // A null override is ignored and does not use up a precedence number.
            if (standardOverride == null) return;
            lastPrecedence++;
            standardOverride.precedence = lastPrecedence;
            // Both lists start out null in a new collection and are passed by ref to the insert
            // helper.
            ValneVo.InsertIntoSortedList(ref listStandardSorted, standardOverride, StandardOverride<T>.CompareStandard());
            ValneVo.InsertIntoSortedList(ref listPrecedenceSorted, standardOverride, StandardOverride<T>.ComparePrecedence());
        }
        public static T getOverrideForStandards(StandardOverrideCollection<T> coll, EnumTypes_CQM.CqmStandard stand)
        {
            // Static wrapper that returns default for a null collection instead of dereferencing
            // it.
            if (coll == null) return default(T);
            return coll.getOverrideForStandards(stand);
        }
        public T getOverrideForStandards(EnumTypes_CQM.CqmStandard? stand)
        {
            // Returns default, which is null since T is a class, when no standard is given or
            // either list is null or empty. Otherwise a key carrying only the standard is built
            // and used to search the standard-sorted list.
            if (!stand.HasValue || !ValneVo.NotNullOrEmpty(listStandardSorted) || !ValneVo.NotNullOrEmpty(listPrecedenceSorted)) return default(T);
            T key = new T();
            key.standard = stand.Value;

            return ValneVo.SearchList_GetFirstMatching(key, listStandardSorted, StandardOverride<T>.CompareStandard());
        }

        /// <summary>
        /// Static wrapper that returns default for a null collection.
        /// </summary>
        public static T getOverrideForStandards(StandardOverrideCollection<T> coll, EnumTypes_CQM.CqmStandard stand, List<EnumTypes_CQM.CqmStandard> standardList)
        {
            if (coll == null) return default(T);
            return coll.getOverrideForStandards(stand, standardList);
        }
        public T getOverrideForStandards(EnumTypes_CQM.CqmStandard? stand, List<EnumTypes_CQM.CqmStandard> standardList)
        {
            // Also returns default when standardList is null or empty.
            if (!stand.HasValue || !ValneVo.NotNullOrEmpty(standardList) || !ValneVo.NotNullOrEmpty(listStandardSorted) || !ValneVo.NotNullOrEmpty(listPrecedenceSorted)) return default(T);

            List<T> sortedMatchList = null;
            // Looks up the matching override for each listed standard and gathers the results into
            // one list sorted by precedence, so that the entry ComparePrecedence places first is
            // returned.
            foreach (EnumTypes_CQM.CqmStandard std in standardList)
            {
                T key = new T();
                key.standard = std;
                T matchedStand = ValneVo.SearchList_GetFirstMatching(key, listStandardSorted, StandardOverride<T>.CompareStandard());
                ValneVo.InsertIntoSortedList(ref sortedMatchList, matchedStand, StandardOverride<T>.ComparePrecedence());
            }
            if(!ValneVo.NotNullOrEmpty(sortedMatchList)) return default(T);
            return sortedMatchList[0];
        }
    }
    [System.Serializable]
    public abstract class StandardOverride<T> where T : StandardOverride<T>, new()
    {
        public EnumTypes_CQM.CqmStandard standard;
        /// <summary>
        /// Overwritten by StandardOverrideCollection.add, so any value set before adding is
        /// replaced.
        /// </summary>
        public int precedence;

        public StandardOverride() { }
        public StandardOverride(EnumTypes_CQM.CqmStandard standard) : this()
        {
            this.standard = standard;
        }

        #region - - - - - - Compare Static - - - - - -
        [System.NonSerialized]
        private static System.Collections.Generic.IComparer<StandardOverride<T>> StandardComparer;
        [System.NonSerialized]
        private static System.Collections.Generic.IComparer<StandardOverride<T>> PrecedenceComparer;
        public static System.Collections.Generic.IComparer<StandardOverride<T>> CompareStandard()
        {
            if (StandardComparer == null)
                StandardComparer = new ComparerClasses.CompareStandard();
            return StandardComparer;
        }
        public static System.Collections.Generic.IComparer<StandardOverride<T>> ComparePrecedence()
        {
            if (PrecedenceComparer == null)
                PrecedenceComparer = new ComparerClasses.ComparePrecedence();
            return PrecedenceComparer;
        }
        public class ComparerClasses
        {
            public class CompareStandard : System.Collections.Generic.IComparer<StandardOverride<T>>
            {
                public int Compare(StandardOverride<T> a, StandardOverride<T> b) { return CompareStandard.CompareStatic(a, b); }
                public static int CompareStatic(StandardOverride<T> a, StandardOverride<T> b)
                {
                    // The enum is cast to int, so ordering follows the enum's numeric values
                    // rather than its names.
                    return NORMETOInt.CompareNormal().Compare((int)a.standard, (int)b.standard);
                }
            }
            public class ComparePrecedence : System.Collections.Generic.IComparer<StandardOverride<T>>
            {
                public int Compare(StandardOverride<T> a, StandardOverride<T> b) { return ComparePrecedence.CompareStatic(a, b); }
                public static int CompareStatic(StandardOverride<T> a, StandardOverride<T> b)
                {
                    // Precedence values come from the add counter, so this ordering follows the
                    // order in which overrides were added.
                    return NORMETOInt.CompareNormal().Compare(a.precedence, b.precedence);
                }
            }
        }
        #endregion
    }
    [System.Serializable]
    public class StandardOverrideValueSet : StandardOverride<StandardOverrideValueSet>
    {
        public string valueSet;
        
        /// <summary>
        /// The standard-taking constructor turns this on with a single affected version. The
        /// parameterless constructor leaves it false and the version array null.
        /// </summary>
        public bool removeDuplicatesWithoutOverride;
        public EnumTypes_CQM.CqmVersion[] removeDuplicatesWithoutOverride_affectedVersionArr;

        public StandardOverrideValueSet() { }
        public StandardOverrideValueSet(EnumTypes_CQM.CqmStandard standard, string valueSet) : base(standard)    
        {
            this.valueSet = valueSet;
            // ... 2019 ...
            removeDuplicatesWithoutOverride = true;
            removeDuplicatesWithoutOverride_affectedVersionArr = new EnumTypes_CQM.CqmVersion[] { EnumTypes_CQM.CqmVersion.v2019 };
        }
    }
}
