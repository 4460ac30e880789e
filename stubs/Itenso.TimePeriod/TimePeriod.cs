// Stand-in for Itenso.TimePeriod: time ranges, collections of them, and merging/subtracting them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Itenso.TimePeriod
{
    /// <summary>
    /// This interface keeps only a few members of the Itenso ITimePeriod interface, which also
    /// declares others such as IsMoment and GetRelation.
    /// </summary>
    public interface ITimePeriod
    {
        DateTime Start { get; }
        DateTime End { get; }
        TimeSpan Duration { get; }
        bool HasStart { get; }
        bool HasEnd { get; }
        bool IsReadOnly { get; }
        bool IntersectsWith(ITimePeriod test);
        bool OverlapsWith(ITimePeriod test);
        bool HasInside(DateTime test);
    }

    /// <summary>
    /// The Itenso ITimeRange interface also declares methods that move, expand or shrink the range,
    /// such as Move and ExpandTo; this stub declares only the settable Start and End.
    /// </summary>
    public interface ITimeRange : ITimePeriod
    {
        new DateTime Start { get; set; }
        new DateTime End { get; set; }
    }

    public interface ITimePeriodContainer : IList<ITimePeriod>
    {
        DateTime Start { get; }
        DateTime End { get; }
        TimeSpan Duration { get; }
        TimeSpan TotalDuration { get; }
    }

    public interface ITimePeriodCollection : ITimePeriodContainer
    {
    }

    public class TimeRange : ITimeRange
    {
        private DateTime start;
        private DateTime end;
        private readonly bool isReadOnly;

        public TimeRange() : this(DateTime.MinValue, DateTime.MaxValue, false) { }
        public TimeRange(DateTime start, DateTime end) : this(start, end, false) { }
        public TimeRange(DateTime start, DateTime end, bool isReadOnly)
        {
            // the earlier moment always becomes the start
            if (start <= end) { this.start = start; this.end = end; }
            else { this.start = end; this.end = start; }
            this.isReadOnly = isReadOnly;
        }
        public TimeRange(DateTime start, TimeSpan duration) : this(start, start.Add(duration), false) { }
        public TimeRange(ITimePeriod copy) : this(copy.Start, copy.End, copy.IsReadOnly) { }

        public bool IsReadOnly { get { return isReadOnly; } }
        public bool HasStart { get { return start != DateTime.MinValue; } }
        public bool HasEnd { get { return end != DateTime.MaxValue; } }

        public DateTime Start
        {
            get { return start; }
            set
            {
                CheckModify();
                if (value > end) throw new ArgumentOutOfRangeException("value");
                start = value;
            }
        }

        public DateTime End
        {
            get { return end; }
            set
            {
                CheckModify();
                if (value < start) throw new ArgumentOutOfRangeException("value");
                end = value;
            }
        }

        public TimeSpan Duration { get { return end - start; } }

        private void CheckModify()
        {
            if (isReadOnly) throw new NotSupportedException("TimeRange is read-only");
        }

        /// <summary>True when the two periods share time or touch at an edge.</summary>
        public bool IntersectsWith(ITimePeriod test)
        {
            if (test == null) throw new ArgumentNullException("test");
            return test.Start <= end && test.End >= start;
        }

        /// <summary>True when the two periods share time; touching at an edge does not count.</summary>
        public bool OverlapsWith(ITimePeriod test)
        {
            if (test == null) throw new ArgumentNullException("test");
            if (test.Start == test.End)
                return test.Start > start && test.Start < end;
            if (start == end)
                return start > test.Start && start < test.End;
            return test.Start < end && test.End > start;
        }

        public bool HasInside(DateTime test)
        {
            return test >= start && test <= end;
        }

        public bool HasInside(ITimePeriod test)
        {
            return HasInside(test.Start) && HasInside(test.End);
        }

        public TimeRange GetIntersection(ITimePeriod period)
        {
            if (!IntersectsWith(period)) return null;
            DateTime s = period.Start > start ? period.Start : start;
            DateTime e = period.End < end ? period.End : end;
            return new TimeRange(s, e, isReadOnly);
        }

        public override string ToString()
        {
            return start + " - " + end + " | " + Duration;
        }

        public override bool Equals(object obj)
        {
            ITimePeriod other = obj as ITimePeriod;
            return other != null && other.Start == start && other.End == end;
        }

        public override int GetHashCode()
        {
            return start.GetHashCode() ^ end.GetHashCode();
        }
    }

    public class TimePeriodCollection : List<ITimePeriod>, ITimePeriodCollection
    {
        public TimePeriodCollection() { }
        public TimePeriodCollection(IEnumerable<ITimePeriod> timePeriods) : base(timePeriods) { }

        public DateTime Start
        {
            get { return Count == 0 ? DateTime.MinValue : this.Min(p => p.Start); }
        }

        public DateTime End
        {
            get { return Count == 0 ? DateTime.MaxValue : this.Max(p => p.End); }
        }

        /// <summary>From the earliest start to the latest end.</summary>
        public TimeSpan Duration { get { return Count == 0 ? TimeSpan.Zero : End - Start; } }

        /// <summary>The sum of the durations of the periods (overlaps count more than once).</summary>
        public TimeSpan TotalDuration
        {
            get
            {
                TimeSpan total = TimeSpan.Zero;
                foreach (ITimePeriod p in this) total = total.Add(p.Duration);
                return total;
            }
        }
    }

    internal static class PeriodMath
    {
        /// <summary>Merges periods that overlap or touch; the result is sorted by start.</summary>
        internal static List<KeyValuePair<DateTime, DateTime>> Combine(IEnumerable<ITimePeriod> periods)
        {
            var result = new List<KeyValuePair<DateTime, DateTime>>();
            foreach (ITimePeriod p in periods.OrderBy(x => x.Start).ThenBy(x => x.End))
            {
                if (result.Count > 0 && p.Start <= result[result.Count - 1].Value)
                {
                    var last = result[result.Count - 1];
                    if (p.End > last.Value) result[result.Count - 1] = new KeyValuePair<DateTime, DateTime>(last.Key, p.End);
                }
                else
                    result.Add(new KeyValuePair<DateTime, DateTime>(p.Start, p.End));
            }
            return result;
        }
    }

    public class TimePeriodCombiner<T> where T : ITimePeriod, new()
    {
        public virtual ITimePeriodCollection CombinePeriods(ITimePeriodContainer periods)
        {
            if (periods == null) throw new ArgumentNullException("periods");
            TimePeriodCollection result = new TimePeriodCollection();
            foreach (var range in PeriodMath.Combine(periods))
                result.Add(new TimeRange(range.Key, range.Value));
            return result;
        }
    }

    public class TimePeriodSubtractor<T> where T : ITimePeriod, new()
    {
        /// <summary>The parts of sourcePeriods that none of subtractingPeriods covers.</summary>
        public virtual ITimePeriodCollection SubtractPeriods(ITimePeriodContainer sourcePeriods, ITimePeriodCollection subtractingPeriods, bool combinePeriods = true)
        {
            if (sourcePeriods == null) throw new ArgumentNullException("sourcePeriods");
            if (subtractingPeriods == null) throw new ArgumentNullException("subtractingPeriods");
            var sources = combinePeriods
                ? PeriodMath.Combine(sourcePeriods)
                : sourcePeriods.Select(p => new KeyValuePair<DateTime, DateTime>(p.Start, p.End)).ToList();
            var cuts = PeriodMath.Combine(subtractingPeriods);
            TimePeriodCollection result = new TimePeriodCollection();
            foreach (var source in sources)
            {
                DateTime cursor = source.Key;
                foreach (var cut in cuts)
                {
                    if (cut.Value <= cursor) continue;
                    if (cut.Key >= source.Value) break;
                    if (cut.Key > cursor) result.Add(new TimeRange(cursor, cut.Key));
                    if (cut.Value > cursor) cursor = cut.Value;
                    if (cursor >= source.Value) break;
                }
                if (cursor < source.Value) result.Add(new TimeRange(cursor, source.Value));
            }
            return result;
        }
    }
}
