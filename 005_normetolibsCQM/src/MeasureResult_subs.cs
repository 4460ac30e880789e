/*
 * Groups statistics entries under an optional split index, together with a population count and a
 * list of account ids, and offers a reduced form that keeps only the index and the count. Both
 * classes sort by split index through one shared comparer each, which puts a missing index before
 * any present one. StatsCollection adds entries one at a time: it skips any entry that already
 * matches under the full comparer and stores a templateClone of a new one in sorted position. Its
 * Clone methods copy the scalar fields and copy both lists through a helper whose flags depend on
 * whether a partial clone was asked for.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs.CQM
{
    [Serializable]
    public class StatsCollection : VelteRix.ICloneable_Custom
    {
        public Int32? splitIndex;            //81
        public List<Stats> list;
        public Int32 populationCount;
        public List<Int32> acctidList;           //include in xml

        //////Comparers//////////////////
        [NonSerialized, XmlIgnore]
        private static IComparer<StatsCollection> SplitIndexComparer;        //CompareSplitIndex

        public class ComparerClasses
        {
            public class CompareSplitIndex : IComparer<StatsCollection>
            {
                public int Compare(StatsCollection a, StatsCollection b) { return CompareStatic(a, b); }

                public static int CompareStatic(StatsCollection a, StatsCollection b)
                {
                    // Null split indexes sort first. For a = null and b = 81 the result is -1, and
                    // two nulls compare equal. When both are present, plain integer order decides.
                    if (a.splitIndex == null)
                    {
                        if (b.splitIndex == null) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.splitIndex == null) return 1;
                        else return NORMETOInt.CompareNormal().Compare(a.splitIndex.Value, b.splitIndex.Value);
                    }
                }
            }
        }



        public StatsCollection()
        {

        }



        public object Clone()
        {
            StatsCollection clone = new StatsCollection();
            this.Clone(clone, false);
            return clone;
        }

        public object Clone(bool partial)
        {
            StatsCollection clone = new StatsCollection();
            this.Clone(clone, partial);
            return clone;
        }

        public void Clone(object clone, Boolean partial)
        {
            // If the target is null or not a StatsCollection, the method returns without doing
            // anything, so the caller's object is left untouched.
            if (clone == null || !(clone is StatsCollection)) return;

            StatsCollection clone1 = (StatsCollection)clone;
            clone1.splitIndex = this.splitIndex;
            // Both lists get the same flags. With partial true the helper receives (true, false,
            // true); with partial false it receives (false, true, false).
            clone1.list = VelteRix.BasicUtilities.cloneList<Stats>(this.list, partial, !partial, partial);
            clone1.populationCount = this.populationCount;
            clone1.acctidList = VelteRix.BasicUtilities.cloneList<Int32>(this.acctidList, partial, !partial, partial);
        }

        /// <summary>
        /// Neither the stats list nor the account ids carry over; the small form holds only the
        /// split index and the population count.
        /// </summary>
        public StatsCollection_Small convertToSmall()
        {
            StatsCollection_Small clone = new StatsCollection_Small();
            clone.set(splitIndex, populationCount);
            return clone;
        }

        public void add(List<Stats> statsList)
        {
            if (!ValneVo.NotNullOrEmpty(statsList)) return;

            foreach (Stats stats in statsList) this.add(stats);
        }

        public void add(Stats stats)
        {
            if (stats == null) return;

            // An entry that already matches under CompareAll is dropped before insertion, so
            // adding equal stats twice leaves a single entry.
            Stats stats1 = ValneVo.SearchList_GetFirstMatching(stats, list, Stats.CompareAll());
            if (stats1 != null) return;

            // What gets stored is the result of templateClone on the argument, and the list stays
            // ordered by the same CompareAll used in the duplicate check.
            ValneVo.InsertIntoSortedList<Stats>(ref list, stats.templateClone(), Stats.CompareAll());
        }

        //////Comparer Startup//////////////

        public static IComparer<StatsCollection> CompareSplitIndex()
        {
            if (SplitIndexComparer == null) SplitIndexComparer = new ComparerClasses.CompareSplitIndex();
            return SplitIndexComparer;
        }
    }



    public class StatsCollection_Small
    {
        public Int32? splitIndex;            //81
        public Int32 populationCount;

        //////Comparers//////////////////
        [NonSerialized, XmlIgnore]
        private static IComparer<StatsCollection_Small> SplitIndexComparer;        //CompareSplitIndex

        public class ComparerClasses
        {
            public class CompareSplitIndex : IComparer<StatsCollection_Small>
            {
                public int Compare(StatsCollection_Small a, StatsCollection_Small b) { return CompareStatic(a, b); }

                public static int CompareStatic(StatsCollection_Small a, StatsCollection_Small b)
                {
                    if (a.splitIndex == null)
                    {
                        if (b.splitIndex == null) return 0;
                        else return -1;
                    }
                    else
                    {
                        if (b.splitIndex == null) return 1;
                        else return NORMETOInt.CompareNormal().Compare(a.splitIndex.Value, b.splitIndex.Value);
                    }
                }
            }
        }



        public StatsCollection_Small()
        {

        }



        public void set(Int32? splitIndex, Int32 populationCount)
        {
            this.splitIndex = splitIndex;
            this.populationCount = populationCount;
        }


        //////Comparer Startup//////////////

        public static IComparer<StatsCollection_Small> CompareSplitIndex()
        {
            if (SplitIndexComparer == null) SplitIndexComparer = new ComparerClasses.CompareSplitIndex();
            return SplitIndexComparer;
        }
    }
}
