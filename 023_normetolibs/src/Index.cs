/*
 * Holds a record of up to five optional numbers (entityType, id and tableIndex, plus a second
 * id/table pair in otherId and otherTableIndex) and supplies equality, a readiness check and
 * comparers for sorting lists of such records. Each single-field comparer puts unset values before
 * set ones and orders set values numerically. The compound comparers chain those single-field
 * comparers, moving to the next field only on a tie. The static accessor methods create each
 * comparer on first call and return that same instance afterwards. Equality looks only at
 * entityType, id and tableIndex.
 */
namespace normeto.libs
{
    public class Index
    {
        /// <summary>
        /// All five fields are nullable; an unset field counts as missing in isReady and sorts
        /// first in every comparer below.
        /// </summary>
        public System.Nullable<int> entityType;
        public System.Nullable<long> id;
        public System.Nullable<long> tableIndex;
        /// <summary>
        /// otherId and otherTableIndex form a second id/table pair. They are read by the Other*
        /// comparers and by CompareAll, but never by Equals or isReady.
        /// </summary>
        public System.Nullable<long> otherId;
        public System.Nullable<long> otherTableIndex;

        //  sorting:

        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<Index> AllComparer;

        /// <summary>
        /// Each static comparer field stays null until its accessor below first runs, and from then
        /// on holds that single shared instance.
        /// </summary>
        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<Index> IdAndTableIndexComparer;

        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<Index> EntityTypeAndIdAndTableIndexComparer;

        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<Index> OtherIdAndTableIndexComparer;

        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<Index> EntityTypeAndOtherIdAndTableIndexComparer;

        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<Index> EntityTypeComparer;

        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<Index> IdComparer;

        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<Index> TableIndexComparer;

        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<Index> OtherIdComparer;

        [System.NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static System.Collections.Generic.IComparer<Index> OtherTableIndexComparer;

        public Index()
        {
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Rejects null and anything that is not an Index, then defers to the typed overload, so an
        /// instance of a subclass is compared on the same three fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is Index))
                return false;

            return Equals((Index)obj);
        }

        /// <summary>
        /// Compares entityType, id and tableIndex in turn and returns false at the first mismatch.
        /// A field unset on both sides counts as equal; a field set on only one side counts as
        /// unequal. Example: {entityType 2, id 10, tableIndex null} equals {2, 10, null} but not
        /// {2, 10, 0}.
        /// </summary>
        public bool Equals(Index other)
        {
            if (other == null)
                return false;

            // Unset on this side: equal only if the other side is unset too.
            if (!entityType.HasValue)
            {
                if (other.entityType.HasValue)
                    return false;
            }
            else
            {
                if (!other.entityType.HasValue)
                    return false;

                if (!entityType.Equals(other.entityType))
                    return false;
            }

            if (!id.HasValue)
            {
                if (other.id.HasValue)
                    return false;
            }
            else
            {
                if (!other.id.HasValue)
                    return false;

                if (!id.Equals(other.id))
                    return false;
            }

            if (!tableIndex.HasValue)
            {
                if (other.tableIndex.HasValue)
                    return false;
            }
            else
            {
                if (!other.tableIndex.HasValue)
                    return false;

                if (!tableIndex.Equals(other.tableIndex))
                    return false;
            }

            // Reached only when all three fields matched; otherId and otherTableIndex may still
            // differ between the two records.
            return true;
        }

        /// <summary>
        /// True when index is non-null and has both id and tableIndex set, and also entityType when
        /// requireEntityType is true. Example: {id 5, tableIndex 1} is ready with requireEntityType
        /// false but not with true; the other pair is never checked.
        /// </summary>
        public static bool isReady(Index index, bool requireEntityType)
        {
            if (index == null)
                return false;

            // entityType is only demanded when the caller asks for it, so records without a type
            // can still pass.
            if (requireEntityType && !index.entityType.HasValue)
                return false;

            if (!index.id.HasValue)
                return false;

            if (!index.tableIndex.HasValue)
                return false;

            return true;
        }

        //  sorting:

        public static System.Collections.Generic.IComparer<Index> CompareAll()
        {
            // Lazy creation: the first call builds the comparer and later calls return the cached
            // one; every accessor below follows the same pattern.
            if (AllComparer == null)
                AllComparer = new ComparerClasses.CompareAll();

            return AllComparer;
        }

        public static System.Collections.Generic.IComparer<Index> CompareIdAndTableIndex()
        {
            if (IdAndTableIndexComparer == null)
                IdAndTableIndexComparer = new ComparerClasses.CompareIdAndTableIndex();

            return IdAndTableIndexComparer;
        }

        public static System.Collections.Generic.IComparer<Index> CompareEntityTypeAndIdAndTableIndex()
        {
            if (EntityTypeAndIdAndTableIndexComparer == null)
                EntityTypeAndIdAndTableIndexComparer = new ComparerClasses.CompareEntityTypeAndIdAndTableIndex();

            return EntityTypeAndIdAndTableIndexComparer;
        }

        public static System.Collections.Generic.IComparer<Index> CompareOtherIdAndTableIndex()
        {
            if (OtherIdAndTableIndexComparer == null)
                OtherIdAndTableIndexComparer = new ComparerClasses.CompareOtherIdAndTableIndex();

            return OtherIdAndTableIndexComparer;
        }

        public static System.Collections.Generic.IComparer<Index> CompareEntityTypeAndOtherIdAndTableIndex()
        {
            if (EntityTypeAndOtherIdAndTableIndexComparer == null)
                EntityTypeAndOtherIdAndTableIndexComparer = new ComparerClasses.CompareEntityTypeAndOtherIdAndTableIndex();

            return EntityTypeAndOtherIdAndTableIndexComparer;
        }

        public static System.Collections.Generic.IComparer<Index> CompareEntityType()
        {
            if (EntityTypeComparer == null)
                EntityTypeComparer = new ComparerClasses.CompareEntityType();

            return EntityTypeComparer;
        }

        public static System.Collections.Generic.IComparer<Index> CompareId()
        {
            if (IdComparer == null)
                IdComparer = new ComparerClasses.CompareId();

            return IdComparer;
        }

        public static System.Collections.Generic.IComparer<Index> CompareTableIndex()
        {
            if (TableIndexComparer == null)
                TableIndexComparer = new ComparerClasses.CompareTableIndex();

            return TableIndexComparer;
        }

        public static System.Collections.Generic.IComparer<Index> CompareOtherId()
        {
            if (OtherIdComparer == null)
                OtherIdComparer = new ComparerClasses.CompareOtherId();

            return OtherIdComparer;
        }

        public static System.Collections.Generic.IComparer<Index> CompareOtherTableIndex()
        {
            if (OtherTableIndexComparer == null)
                OtherTableIndexComparer = new ComparerClasses.CompareOtherTableIndex();

            return OtherTableIndexComparer;
        }

        /// <summary>
        /// Each nested comparer exposes a static CompareStatic so the compound comparers can call
        /// the single-field ones directly without creating instances; the instance Compare only
        /// forwards to it.
        /// </summary>
        public class ComparerClasses
        {
            /// <summary>
            /// Lexicographic order over all five fields: entityType, then id, tableIndex, otherId
            /// and otherTableIndex.
            /// </summary>
            public class CompareAll : System.Collections.Generic.IComparer<Index>
            {
                public int Compare(Index indexA, Index indexB)
                {
                    return CompareStatic(indexA, indexB);
                }

                public static int CompareStatic(Index indexA, Index indexB)
                {
                    int comp;

                    comp = CompareEntityType.CompareStatic(indexA, indexB);

                    if (comp != 0) return comp;

                    // Example: A {entityType 1, id 7, tableIndex 2} and B {1, 7, 3} tie on
                    // entityType and on id, then tableIndex gives 2 against 3, so A sorts first
                    // and the second pair is never read.
                    comp = CompareIdAndTableIndex.CompareStatic(indexA, indexB);

                    if (comp != 0) return comp;

                    // Only reached on a full tie of entityType, id and tableIndex; the second pair
                    // then decides.
                    return CompareOtherIdAndTableIndex.CompareStatic(indexA, indexB);
                }
            }

            /// <summary>
            /// Orders by id, then by tableIndex. entityType is ignored, so records of different
            /// types interleave.
            /// </summary>
            public class CompareIdAndTableIndex : System.Collections.Generic.IComparer<Index>
            {
                public int Compare(Index indexA, Index indexB)
                {
                    return CompareStatic(indexA, indexB);
                }

                public static int CompareStatic(Index indexA, Index indexB)
                {
                    int comp;

                    comp = CompareId.CompareStatic(indexA, indexB);

                    if (comp != 0) return comp;

                    // tableIndex only breaks ties between equal (or both unset) ids.
                    return CompareTableIndex.CompareStatic(indexA, indexB);
                }
            }

            /// <summary>
            /// Same order as CompareIdAndTableIndex, but grouped first by entityType.
            /// </summary>
            public class CompareEntityTypeAndIdAndTableIndex : System.Collections.Generic.IComparer<Index>
            {
                public int Compare(Index indexA, Index indexB)
                {
                    return CompareStatic(indexA, indexB);
                }

                public static int CompareStatic(Index indexA, Index indexB)
                {
                    int comp;

                    comp = CompareEntityType.CompareStatic(indexA, indexB);

                    if (comp != 0) return comp;

                    // Reuses the id/tableIndex chain, so the tie-breaking within one entityType
                    // matches CompareIdAndTableIndex exactly.
                    return CompareIdAndTableIndex.CompareStatic(indexA, indexB);
                }
            }

            /// <summary>
            /// Orders by the second pair only: otherId, then otherTableIndex. entityType, id and
            /// tableIndex are ignored.
            /// </summary>
            public class CompareOtherIdAndTableIndex : System.Collections.Generic.IComparer<Index>
            {
                public int Compare(Index indexA, Index indexB)
                {
                    return CompareStatic(indexA, indexB);
                }

                public static int CompareStatic(Index indexA, Index indexB)
                {
                    int comp;

                    comp = CompareOtherId.CompareStatic(indexA, indexB);

                    if (comp != 0) return comp;

                    return CompareOtherTableIndex.CompareStatic(indexA, indexB);
                }
            }

            /// <summary>
            /// Groups by entityType, then orders by otherId and otherTableIndex; id and tableIndex
            /// are not consulted.
            /// </summary>
            public class CompareEntityTypeAndOtherIdAndTableIndex : System.Collections.Generic.IComparer<Index>
            {
                public int Compare(Index indexA, Index indexB)
                {
                    return CompareStatic(indexA, indexB);
                }

                public static int CompareStatic(Index indexA, Index indexB)
                {
                    int comp;

                    comp = CompareEntityType.CompareStatic(indexA, indexB);

                    if (comp != 0) return comp;

                    return CompareOtherIdAndTableIndex.CompareStatic(indexA, indexB);
                }
            }

            public class CompareEntityType : System.Collections.Generic.IComparer<Index>
            {
                public int Compare(Index indexA, Index indexB)
                {
                    return CompareStatic(indexA, indexB);
                }

                /// <summary>
                /// Both arguments must be non-null, because the field is read directly. Unset sorts
                /// before set: null against 3 gives -1, 3 against null gives 1, and two nulls give
                /// 0. Two set values use int.CompareTo, so 2 against 5 is negative. The four
                /// comparers below repeat this rule on their own long field.
                /// </summary>
                public static int CompareStatic(Index indexA, Index indexB)
                {
                    if (!indexA.entityType.HasValue)
                    {
                        if (!indexB.entityType.HasValue)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (!indexB.entityType.HasValue)
                            return 1;
                        else
                            return indexA.entityType.Value.CompareTo(indexB.entityType.Value);
                    }
                }
            }

            public class CompareId : System.Collections.Generic.IComparer<Index>
            {
                public int Compare(Index indexA, Index indexB)
                {
                    return CompareStatic(indexA, indexB);
                }

                /// <summary>
                /// Same null-first rule as CompareEntityType, applied to id with long.CompareTo.
                /// </summary>
                public static int CompareStatic(Index indexA, Index indexB)
                {
                    if (!indexA.id.HasValue)
                    {
                        if (!indexB.id.HasValue)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (!indexB.id.HasValue)
                            return 1;
                        else
                            return indexA.id.Value.CompareTo(indexB.id.Value);
                    }
                }
            }

            public class CompareTableIndex : System.Collections.Generic.IComparer<Index>
            {
                public int Compare(Index indexA, Index indexB)
                {
                    return CompareStatic(indexA, indexB);
                }

                /// <summary>
                /// Same null-first rule, applied to tableIndex.
                /// </summary>
                public static int CompareStatic(Index indexA, Index indexB)
                {
                    if (!indexA.tableIndex.HasValue)
                    {
                        if (!indexB.tableIndex.HasValue)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (!indexB.tableIndex.HasValue)
                            return 1;
                        else
                            return indexA.tableIndex.Value.CompareTo(indexB.tableIndex.Value);
                    }
                }
            }

            public class CompareOtherId : System.Collections.Generic.IComparer<Index>
            {
                public int Compare(Index indexA, Index indexB)
                {
                    return CompareStatic(indexA, indexB);
                }

                /// <summary>
                /// Same null-first rule, applied to otherId.
                /// </summary>
                public static int CompareStatic(Index indexA, Index indexB)
                {
                    if (!indexA.otherId.HasValue)
                    {
                        if (!indexB.otherId.HasValue)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (!indexB.otherId.HasValue)
                            return 1;
                        else
                            return indexA.otherId.Value.CompareTo(indexB.otherId.Value);
                    }
                }
            }

            public class CompareOtherTableIndex : System.Collections.Generic.IComparer<Index>
            {
                public int Compare(Index indexA, Index indexB)
                {
                    return CompareStatic(indexA, indexB);
                }

                /// <summary>
                /// Same null-first rule, applied to otherTableIndex.
                /// </summary>
                public static int CompareStatic(Index indexA, Index indexB)
                {
                    if (!indexA.otherTableIndex.HasValue)
                    {
                        if (!indexB.otherTableIndex.HasValue)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (!indexB.otherTableIndex.HasValue)
                            return 1;
                        else
                            return indexA.otherTableIndex.Value.CompareTo(indexB.otherTableIndex.Value);
                    }
                }
            }
        }
    }
}
