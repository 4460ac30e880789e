/*
 * Holds records keyed by table number, id, account, employee, location and start time. It also
 * supplies comparers and two date searches over a list already sorted by startDateTime. Each
 * nested comparer compares one key or chains several: a chained comparer returns the first
 * non-zero key result and moves to the next key only on a tie. Static factory methods create each
 * comparer on first call and keep it in a static field for reuse. Both getListInDateRange and
 * getStartingNearestToDate find a starting index with ValneVo.SearchList_GetFirstMatching and the
 * startDateTime comparer, then scan outward from that index.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using IxraRio;
using normeto.libs;
using normeto.opti.utilities;


namespace ZendeNo
{
    /// <summary>
    /// The generic search methods require T to derive from this class and to have a parameterless
    /// constructor. That lets them build a probe instance that carries only a startDateTime to
    /// search with.
    /// </summary>
    public class DataWrapper
    {
        // fields

        public long tableNumber;
        /// <summary>
        /// Used as the last tie-breaker in every ...AndId comparer, so two records compare equal
        /// under those comparers only when id also matches.
        /// </summary>
        public long id;
        /// <summary>
        /// Compared with int.CompareTo in ascending order, directly rather than through NORMETOInt.
        /// </summary>
        public int acctid;
        public int empid;
        /// <summary>
        /// CompareEmpidAndLocid compares this key before empid, so under that comparer records
        /// group by location first.
        /// </summary>
        public int locid;
        /// <summary>
        /// Sort key for both date searches. The lists passed to getListInDateRange and
        /// getStartingNearestToDate are expected in ascending order of this value, because both
        /// methods scan the neighbours of a searched index and stop at the first entry that fails.
        /// </summary>
        public DateTime startDateTime;
        public DateTime createdDateTime;


        // methods
        public DataWrapper()
        {
        }


        /// <summary>
        /// Cached comparer instances, one per factory method below. Each starts null and is filled
        /// on the first call of its factory. The attributes keep them out of binary and XML
        /// serialization.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> TableNumberComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> IdComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> TableNumberAndIdComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> AcctidComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> EmpidComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> LocidComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> EmpidAndLocidComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> StartDateTimeComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> StartDateTimeAndIdComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> AcctidAndStartDateTimeComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> EmpidAndStartDateTimeComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> EmpidAndStartDateTimeAndIdComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> LocidAndStartDateTimeComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> LocidAndStartDateTimeAndIdComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> EmpidAndLocidAndStartDateTimeComparer = null;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        static IComparer<DataWrapper> EmpidAndLocidAndStartDateTimeAndIdComparer = null;


        /// <summary>
        /// In every comparer class, Compare forwards to a static CompareStatic. Chained comparers
        /// can then call the single-key logic directly, without creating or fetching an instance.
        /// No comparer checks its arguments, so a null a or b throws NullReferenceException when a
        /// field is read.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareTableNumber : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    // Delegates the long comparison to NORMETOLong.CompareNormal(), which is
                    // fetched again on every call.
                    return NORMETOLong.CompareNormal().Compare(a.tableNumber, b.tableNumber);
                }

            } /* end class CompareTableNumber */


            public class CompareId : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    return NORMETOLong.CompareNormal().Compare(a.id, b.id);
                }

            } /* end class CompareId */


            public class CompareTableNumberAndId : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    // tableNumber decides first, and id is consulted only on a tie. For example,
                    // (5, 9) against (5, 3) gives a positive result from id, while (4, 9) against
                    // (5, 3) is negative from tableNumber alone.
                    int result = DataWrapper.ComparerClasses.CompareTableNumber.CompareStatic(a, b);
                    if (result != 0) return result;

                    return DataWrapper.ComparerClasses.CompareId.CompareStatic(a, b);
                }

            } /* end class CompareTableNumberAndId */


            public class CompareAcctid : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    return a.acctid.CompareTo(b.acctid);
                }

            } /* end class CompareAcctid */


            public class CompareEmpid : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    return a.empid.CompareTo(b.empid);
                }

            } /* end class CompareEmpid */


            public class CompareLocid : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    return a.locid.CompareTo(b.locid);
                }

            } /* end class CompareLocid */


            public class CompareEmpidAndLocid : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    // Despite the class name, locid is compared first and empid only breaks ties.
                    // Records therefore order by location, then by employee.
                    int result = DataWrapper.ComparerClasses.CompareLocid.CompareStatic(a, b);
                    if (result != 0) return result;

                    return DataWrapper.ComparerClasses.CompareEmpid.CompareStatic(a, b);
                }

            } /* end class CompareEmpidAndLocid */


            public class CompareStartDateTime : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    // DateTime.CompareTo compares ticks only. Two values with equal ticks but a
                    // different DateTimeKind therefore compare as equal.
                    return a.startDateTime.CompareTo(b.startDateTime);
                }

            } /* end class CompareStartDateTime */


            public class CompareStartDateTimeAndId : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    // Compares startDateTime inline instead of calling
                    // CompareStartDateTime.CompareStatic; the result is the same.
                    int result = a.startDateTime.CompareTo(b.startDateTime);
                    if (result != 0) return result;

                    return DataWrapper.ComparerClasses.CompareId.CompareStatic(a, b);
                }

            } /* end class CompareStartDateTimeAndId */


            public class CompareAcctidAndStartDateTime : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    int result = DataWrapper.ComparerClasses.CompareAcctid.CompareStatic(a, b);
                    if (result != 0) return result;

                    return DataWrapper.ComparerClasses.CompareStartDateTime.CompareStatic(a, b);
                }

            } /* end class CompareAcctidAndStartDateTime */


            public class CompareEmpidAndStartDateTime : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    int result = DataWrapper.ComparerClasses.CompareEmpid.CompareStatic(a, b);
                    if (result != 0) return result;

                    return DataWrapper.ComparerClasses.CompareStartDateTime.CompareStatic(a, b);
                }

            } /* end class CompareEmpidAndStartDateTime */


            public class CompareEmpidAndStartDateTimeAndId : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    // Three-level chain: empid, then startDateTime, then id. Each key is checked
                    // only when all the earlier keys tie.
                    int result = DataWrapper.ComparerClasses.CompareEmpid.CompareStatic(a, b);
                    if (result != 0) return result;

                    result = DataWrapper.ComparerClasses.CompareStartDateTime.CompareStatic(a, b);
                    if (result != 0) return result;

                    return DataWrapper.ComparerClasses.CompareId.CompareStatic(a, b);
                }

            } /* end class CompareEmpidAndStartDateTimeAndId */


            public class CompareLocidAndStartDateTime : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    int result = DataWrapper.ComparerClasses.CompareLocid.CompareStatic(a, b);
                    if (result != 0) return result;

                    return DataWrapper.ComparerClasses.CompareStartDateTime.CompareStatic(a, b);
                }

            } /* end class CompareLocidAndStartDateTime */


            public class CompareLocidAndStartDateTimeAndId : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    int result = DataWrapper.ComparerClasses.CompareLocid.CompareStatic(a, b);
                    if (result != 0) return result;

                    result = DataWrapper.ComparerClasses.CompareStartDateTime.CompareStatic(a, b);
                    if (result != 0) return result;

                    return DataWrapper.ComparerClasses.CompareId.CompareStatic(a, b);
                }

            } /* end class CompareLocidAndStartDateTimeAndId */


            public class CompareEmpidAndLocidAndStartDateTime : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    // Orders by empid, then locid, then startDateTime. Records equal on all three
                    // keys return 0; the AndId variant below separates them by id.
                    int result = DataWrapper.ComparerClasses.CompareEmpid.CompareStatic(a, b);
                    if (result != 0) return result;

                    result = DataWrapper.ComparerClasses.CompareLocid.CompareStatic(a, b);
                    if (result != 0) return result;

                    return DataWrapper.ComparerClasses.CompareStartDateTime.CompareStatic(a, b);
                }

            } /* end class CompareEmpidAndLocidAndStartDateTime */


            public class CompareEmpidAndLocidAndStartDateTimeAndId : IComparer<DataWrapper>
            {
                // IComparer.Compare
                public int Compare(DataWrapper a, DataWrapper b)
                {
                    return CompareStatic(a, b);
                }
                // method Compare
                public static int CompareStatic(DataWrapper a, DataWrapper b)
                {
                    int result = DataWrapper.ComparerClasses.CompareEmpid.CompareStatic(a, b);
                    if (result != 0) return result;

                    result = DataWrapper.ComparerClasses.CompareLocid.CompareStatic(a, b);
                    if (result != 0) return result;

                    result = DataWrapper.ComparerClasses.CompareStartDateTime.CompareStatic(a, b);
                    if (result != 0) return result;

                    return DataWrapper.ComparerClasses.CompareId.CompareStatic(a, b);
                }

            } /* end class CompareEmpidAndLocidAndStartDateTimeAndId */


        } /* end of Comparer Classes */

        //static method CompareTableNumber
        public static IComparer<DataWrapper> CompareTableNumber()
        {
            // Lazy creation: the first call builds the comparer, and later calls return the same
            // instance. The factories that follow work the same way.
            if (TableNumberComparer == null)
            {
                TableNumberComparer = new ComparerClasses.CompareTableNumber();
            }

            return TableNumberComparer;
        }

        //static method CompareId
        public static IComparer<DataWrapper> CompareId()
        {
            if (IdComparer == null)
            {
                IdComparer = new ComparerClasses.CompareId();
            }

            return IdComparer;
        }

        //static method CompareTableNumberAndId
        public static IComparer<DataWrapper> CompareTableNumberAndId()
        {
            if (TableNumberAndIdComparer == null)
            {
                TableNumberAndIdComparer = new ComparerClasses.CompareTableNumberAndId();
            }

            return TableNumberAndIdComparer;
        }

        //static method CompareAcctid
        public static IComparer<DataWrapper> CompareAcctid()
        {
            if (AcctidComparer == null)
            {
                AcctidComparer = new ComparerClasses.CompareAcctid();
            }

            return AcctidComparer;
        }

        //static method CompareEmpid
        public static IComparer<DataWrapper> CompareEmpid()
        {
            if (EmpidComparer == null)
            {
                EmpidComparer = new ComparerClasses.CompareEmpid();
            }

            return EmpidComparer;
        }

        //static method CompareLocid
        public static IComparer<DataWrapper> CompareLocid()
        {
            if (LocidComparer == null)
            {
                LocidComparer = new ComparerClasses.CompareLocid();
            }

            return LocidComparer;
        }

        //static method CompareEmpidAndLocid
        public static IComparer<DataWrapper> CompareEmpidAndLocid()
        {
            if (EmpidAndLocidComparer == null)
            {
                EmpidAndLocidComparer = new ComparerClasses.CompareEmpidAndLocid();
            }

            return EmpidAndLocidComparer;
        }

        //static method CompareStartDateTime
        public static IComparer<DataWrapper> CompareStartDateTime()
        {
            // This cached instance is the one both date searches pass to
            // ValneVo.SearchList_GetFirstMatching, so the probe and list entries are matched on
            // startDateTime alone.
            if (StartDateTimeComparer == null)
            {
                StartDateTimeComparer = new ComparerClasses.CompareStartDateTime();
            }

            return StartDateTimeComparer;
        }

        //static method CompareStartDateTimeAndId
        public static IComparer<DataWrapper> CompareStartDateTimeAndId()
        {
            if (StartDateTimeAndIdComparer == null)
            {
                StartDateTimeAndIdComparer = new ComparerClasses.CompareStartDateTimeAndId();
            }

            return StartDateTimeAndIdComparer;
        }

        //static method CompareAcctidAndStartDateTime
        public static IComparer<DataWrapper> CompareAcctidAndStartDateTime()
        {
            if (AcctidAndStartDateTimeComparer == null)
            {
                AcctidAndStartDateTimeComparer = new ComparerClasses.CompareAcctidAndStartDateTime();
            }

            return AcctidAndStartDateTimeComparer;
        }

        //static method CompareEmpidAndStartDateTime
        public static IComparer<DataWrapper> CompareEmpidAndStartDateTime()
        {
            if (EmpidAndStartDateTimeComparer == null)
            {
                EmpidAndStartDateTimeComparer = new ComparerClasses.CompareEmpidAndStartDateTime();
            }

            return EmpidAndStartDateTimeComparer;
        }

        //static method CompareEmpidAndStartDateTimeAndId
        public static IComparer<DataWrapper> CompareEmpidAndStartDateTimeAndId()
        {
            if (EmpidAndStartDateTimeAndIdComparer == null)
            {
                EmpidAndStartDateTimeAndIdComparer = new ComparerClasses.CompareEmpidAndStartDateTimeAndId();
            }

            return EmpidAndStartDateTimeAndIdComparer;
        }

        //static method CompareLocidAndStartDateTime
        public static IComparer<DataWrapper> CompareLocidAndStartDateTime()
        {
            if (LocidAndStartDateTimeComparer == null)
            {
                LocidAndStartDateTimeComparer = new ComparerClasses.CompareLocidAndStartDateTime();
            }

            return LocidAndStartDateTimeComparer;
        }

        //static method CompareLocidAndStartDateTimeAndId
        public static IComparer<DataWrapper> CompareLocidAndStartDateTimeAndId()
        {
            if (LocidAndStartDateTimeAndIdComparer == null)
            {
                LocidAndStartDateTimeAndIdComparer = new ComparerClasses.CompareLocidAndStartDateTimeAndId();
            }

            return LocidAndStartDateTimeAndIdComparer;
        }

        //static method CompareEmpidAndLocidAndStartDateTime
        public static IComparer<DataWrapper> CompareEmpidAndLocidAndStartDateTime()
        {
            if (EmpidAndLocidAndStartDateTimeComparer == null)
            {
                EmpidAndLocidAndStartDateTimeComparer = new ComparerClasses.CompareEmpidAndLocidAndStartDateTime();
            }

            return EmpidAndLocidAndStartDateTimeComparer;
        }

        //static method CompareEmpidAndLocidAndStartDateTimeAndId
        public static IComparer<DataWrapper> CompareEmpidAndLocidAndStartDateTimeAndId()
        {
            if (EmpidAndLocidAndStartDateTimeAndIdComparer == null)
            {
                EmpidAndLocidAndStartDateTimeAndIdComparer = new ComparerClasses.CompareEmpidAndLocidAndStartDateTimeAndId();
            }

            return EmpidAndLocidAndStartDateTimeAndIdComparer;
        }

        //static method getListInDateRange
        public static List<T> getListInDateRange<T>(
            ThreadWrapper threadWrap,
            DateRangeDefinition dateRangeDef,
            List<T> dataWrap_startDateTimeSorted_list)
            where T : DataWrapper, new()
        {
            // A null or empty list returns null rather than an empty list. Null is also returned
            // when the search fails or nothing falls in the range, so callers must check for null.
            if (ValneVo.NotNullOrEmpty(dataWrap_startDateTimeSorted_list) == false)
            {
                return null;
            }

            int result;
            int firstIndexInRange;
            int lastIndexInRange;

            // Probe of type T whose only set field is startDateTime, so the start-time comparer
            // can match it against list entries.
            T searchByMe = new T();
            // startTime and endTime are read with .Value. A range with a null start or end
            // therefore throws InvalidOperationException here or in the scans below.
            searchByMe.startDateTime = dateRangeDef.dateTimeStartEnd.startTime.Value;
            int? index;
            // Looks up the range start in the sorted list. The meaning of the false argument and
            // which index is chosen are decided by ValneVo; a null index is treated as not found.
            ValneVo.SearchList_GetFirstMatching<T>(
                searchByMe,
                dataWrap_startDateTimeSorted_list,
                DataWrapper.CompareStartDateTime(), false, out index);
            result = index ?? -1;

            if (result == -1)
            {
                return null;
            }

            // Clamps an index at or past the end to the last element, so the scans below never
            // read outside the list.
            if (result >= dataWrap_startDateTimeSorted_list.Count)
            {
                result = dataWrap_startDateTimeSorted_list.Count - 1;
            }


            firstIndexInRange = -1;

            lastIndexInRange = -1;

            // Walks backward from the found index while entries lie inside [start, end], both ends
            // inclusive, leaving firstIndexInRange at the lowest such index. Example: with start
            // times 08:00, 09:00, 09:30, 10:00, 11:00, a range of 09:00-10:00 and result 1, index
            // 1 qualifies and index 0 (08:00) is before the start, so firstIndexInRange is 1.
            for (int i = result; i >= 0; i--)
            {
                // i is the candidate for inclusion in the range
                DataWrapper currBp = dataWrap_startDateTimeSorted_list[i];

                if (currBp.startDateTime < dateRangeDef.dateTimeStartEnd.startTime.Value ||
                    currBp.startDateTime > dateRangeDef.dateTimeStartEnd.endTime.Value)
                {
                    break;
                }

                firstIndexInRange = i;
            }

            // Walks forward from the same index with the same inclusive test. In the example,
            // indexes 1 to 3 qualify and the 11:00 entry stops the scan, so lastIndexInRange is 3.
            for (int i = result; i < dataWrap_startDateTimeSorted_list.Count; i++)
            {
                // i is the candidate for inclusion in the range
                DataWrapper currBp = dataWrap_startDateTimeSorted_list[i];

                if (currBp.startDateTime < dateRangeDef.dateTimeStartEnd.startTime.Value ||
                    currBp.startDateTime > dateRangeDef.dateTimeStartEnd.endTime.Value)
                {
                    break;
                }

                lastIndexInRange = i;
            }

            // Both values still -1 means the entry at the starting index itself lies outside the
            // range.
            if (firstIndexInRange == -1 && lastIndexInRange == -1)
            {
                return null;
            }

            if (firstIndexInRange == -1)
            {
                firstIndexInRange = lastIndexInRange;
            }

            if (lastIndexInRange == -1)
            {
                lastIndexInRange = firstIndexInRange;
            }

            // The count includes both ends: in the example, 3 - 1 + 1 = 3 entries (09:00, 09:30,
            // 10:00) are returned through ValneVo.GetRange.
            return ValneVo.GetRange<T>(
                dataWrap_startDateTimeSorted_list,
                firstIndexInRange,
                lastIndexInRange - firstIndexInRange + 1);
        } /* end static getListInDateRange */


        //static method GetStartingNearestToDate
        public static T getStartingNearestToDate<T>(
            ThreadWrapper threadWrap,
            DateTime dateTime,
            List<T> dataWrap_startDateTimeSorted_list,
            List<int> empidList = null)
            where T : DataWrapper, new()
        {
            // Same empty-input rule as getListInDateRange. Null is also returned when the search
            // fails or no entry passes the empid filter.
            if (ValneVo.NotNullOrEmpty(dataWrap_startDateTimeSorted_list) == false)
            {
                return null;
            }

            int result;
            int nearestGreater;

            // Probe carrying only the target time, matched against entries by the cached
            // start-time comparer.
            T searchByMe = new T();
            searchByMe.startDateTime = dateTime;
            int? index;
            ValneVo.SearchList_GetFirstMatching<T>(
                searchByMe,
                dataWrap_startDateTimeSorted_list,
                DataWrapper.CompareStartDateTime(), false, out index);
            result = index ?? -1;

            if (result == -1)
            {
                return null;
            }

            // Clamps an index at or past the end to the last element, so both scans start inside
            // the list.
            if (result >= dataWrap_startDateTimeSorted_list.Count)
            {
                result = dataWrap_startDateTimeSorted_list.Count - 1;
            }


            nearestGreater = -1;

            // Holds the absolute distance of the backward pick, so the forward scan can replace
            // that pick only with an entry that is strictly closer.
            TimeSpan? currDiff = null;
            // Backward scan from the found index downward. It takes the first entry whose empid
            // passes the filter and stops there, so at most one candidate comes from this side.
            for (int i = result; i >= 0; i--)
            {
                // i is the candidate for nearest
                DataWrapper currBp = dataWrap_startDateTimeSorted_list[i];

                // When empidList has entries, an entry is skipped unless
                // ValneVo.SearchList_GetFirstMatching with NORMETOInt.CompareNormal() finds its
                // empid in empidList, since -1 means not found. A null or empty empidList turns
                // the filter off.
                if (ValneVo.NotNullOrEmpty(empidList))
                {
                    if (ValneVo.SearchList_GetFirstMatching<int>(currBp.empid, empidList, NORMETOInt.CompareNormal()) == -1)
                    {
                        continue;
                    }
                }

                TimeSpan posDiff;
                // Absolute distance between the entry and dateTime: the earlier time is subtracted
                // from the later one, so the TimeSpan is never negative.
                if (currBp.startDateTime >= dateTime)
                {
                    posDiff = currBp.startDateTime - dateTime;
                }
                else
                {
                    posDiff = dateTime - currBp.startDateTime;
                }

                if (currDiff != null)
                {
                    if (posDiff >= currDiff) continue;
                }

                nearestGreater = i;
                currDiff = posDiff;
                break; // we only want the nearest on one side
            }

            // The forward scan starts one past the found index, because the backward scan already
            // examined that index.
            for (int i = result +1; i < dataWrap_startDateTimeSorted_list.Count; i++)
            {
                // i is the candidate for nearest
                DataWrapper currBp = dataWrap_startDateTimeSorted_list[i];

                if (ValneVo.NotNullOrEmpty(empidList))
                {
                    if (ValneVo.SearchList_GetFirstMatching<int>(currBp.empid, empidList, NORMETOInt.CompareNormal()) == -1)
                    {
                        continue;
                    }
                }

                TimeSpan posDiff;
                if (currBp.startDateTime >= dateTime)
                {
                    posDiff = currBp.startDateTime - dateTime;
                }
                else
                {
                    posDiff = dateTime - currBp.startDateTime;
                }

                // The forward candidate replaces the backward pick only when strictly closer, and
                // a tie keeps the backward entry. Example: for a dateTime of 10:00 with a backward
                // pick at 09:50 (10 minutes), a forward entry at 10:05 (5 minutes) wins, while one
                // at 10:10 ties and is skipped. After a skip the scan goes on to the next entry
                // rather than stopping.
                if (currDiff != null)
                {
                    if (posDiff >= currDiff) continue;
                }

                // currDiff is not updated here because the loop ends immediately after taking this
                // entry.
                nearestGreater = i;
                break; // we only want the nearest on one side
            }

            // nearestGreater holds the index from whichever scan won, or -1 when no entry passed
            // the empid filter.
            if (nearestGreater != -1)
            {
                return dataWrap_startDateTimeSorted_list[nearestGreater];
            }

            return null;
        } /* end static GetStartingNearestToDate */
        
    }
}
