/*
 * Describes one diagnosis as a NORMETOObject: an optional mcId, a MedRecProblem, its drug orders
 * and a drug summary text. Equality compares each of these and then defers to the base comparison.
 * Copy moves them onto an existing instance before BaseCopy handles the base part. Nested
 * comparers order instances by mcId and then by the base id; the static accessors create each
 * comparer on first request and reuse it after that.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using static normeto.libs.NORMETO_SSH_DB;

namespace normeto.libs
{
    public class DiagInfo : NORMETOObject
    {
        public long? mcId;
        public MedRecProblem diag;
        public List<BasicOrder> drugs;
        public string drugSummary;

        #region Constructors
        public DiagInfo()
        { }
        public DiagInfo(MedRecProblem _diag, DateTime? _date, List<BasicOrder> _drugs, String _drugSummary)
        {
            diag = _diag;
            date = _date;
            drugs = _drugs;
            drugSummary = _drugSummary;
        }
        #endregion

        #region NORMETOObject Virtual and Overrides
        /// <summary>
        /// Exposes exactly one identifier, of type Id, built from the base id.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get 
            {
                List<NORMETOObjectIdentifier> outlist = new List<NORMETOObjectIdentifier>();
                outlist.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, id));
                return outlist; 
            }
        }
        #endregion

        #region Overriden Functions and CLONE
        public override int GetHashCode()
        {
            return BaseGetHashCode();
        }

        public override bool Equals(Object obj)
        {
            if (obj == null || !(obj is DiagInfo))
                return false;
            return this.Equals((DiagInfo)obj);
        }

        public bool Equals(DiagInfo other)
        {
            if (other == null)
                return false;

            // Binds to the static Equals(DiagInfo, DiagInfo) overload, which is more specific than
            // object.Equals(object, object).
            return Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal and a single null is not; otherwise mcId, diag, drugs (through
        /// ValneVo.ListEquals), drugSummary and the base fields must all match, checked in that
        /// order, returning false at the first difference.
        /// </summary>
        public static bool Equals(DiagInfo a, DiagInfo b)
        {
            if (a == null && b == null) return true;
            else if (a == null && b != null || a != null && b == null) return false;

            if (!Object.Equals(a.mcId, b.mcId)) return false;
            if (!Object.Equals(a.diag, b.diag)) return false;
            if (!normeto.opti.utilities.ValneVo.ListEquals(a.drugs, b.drugs)) return false;
            if (!String.Equals(a.drugSummary, b.drugSummary)) return false;

            return NORMETOObject.Equals(a, b);
        }
        /// <summary>
        /// Defaults to copying the id and sharing the drug list; a source that is null or not a
        /// DiagInfo leaves this instance unchanged.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is DiagInfo))
                return;
            Copy((DiagInfo)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is DiagInfo))
                return;
            Copy((DiagInfo)source, copyId, partialClone);
        }
        /// <summary>
        /// mcId, diag and drugSummary are assigned directly, so diag is the same object as the
        /// source's.
        /// </summary>
        public virtual void Copy(DiagInfo source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            this.mcId = source.mcId;
            this.diag = source.diag;
            this.drugSummary = source.drugSummary;

            // With partialClone the drug list comes from ValneVo.getNewList; otherwise both
            // instances hold the same list object, and a change through one shows in the other.
            if (partialClone)
            {
                this.drugs = normeto.opti.utilities.ValneVo.getNewList(source.drugs);
            }
            else
            {
                this.drugs = source.drugs;
            }

            // Runs last so the base part is copied with the same copyId and partialClone choices.
            BaseCopy(source, copyId, partialClone);
        }
        #endregion


        #region Comparer Classes

        public class ListContainer : NORMETOObjectListContainer<DiagInfo>
        {
            public ListContainer()
                : base(0, null, null)
            { }
            /// <summary>
            /// Chains to the parameterless constructor first, so both constructors pass the same
            /// base arguments.
            /// </summary>
            public ListContainer(bool ignoreAuditLog)
                : this()
            {
                this.ignoreAuditLog = ignoreAuditLog;
            }
        }

        public class ComparerClasses
        {
            public class CompareMcId : IComparer<DiagInfo>
            {
                public int Compare(DiagInfo a, DiagInfo b)
                {
                    // Instances without an mcId sort before any that have one, and two without one
                    // compare equal; real values go to NORMETOLong.CompareNormal.
                    if (!a.mcId.HasValue)
                    {
                        if (!b.mcId.HasValue)
                            return 0;
                        else
                            return -1;
                    }

                    if (!b.mcId.HasValue)
                        return 1;

                    return normeto.opti.utilities.NORMETOLong.CompareNormal().Compare(a.mcId.Value, b.mcId.Value);
                }
            }
            public class CompareCustom1 : IComparer<DiagInfo>
            {
                /// <summary>
                /// Ties on mcId fall back to CompareId, so two instances without an mcId are
                /// ordered by id.
                /// </summary>
                public int Compare(DiagInfo a, DiagInfo b)
                {
                    int ret = CompareMcId().Compare(a, b);
                    if (ret != 0)
                        return ret;
                    return CompareId().Compare(a, b);
                }
            }
        }
        #endregion
        #region STATIC ARCHITECTURE
        [NonSerialized, XmlIgnore]
        private static IComparer<DiagInfo> McIdComparer;
        [NonSerialized, XmlIgnore]
        private static IComparer<DiagInfo> Custom1Comparer;
        #endregion
        #region STATIC PROPERTIES
        /// <summary>
        /// Built on the first call and reused after that; the backing field is skipped by both
        /// binary and XML serialization.
        /// </summary>
        public static IComparer<DiagInfo> CompareMcId()
        {
            if (McIdComparer == null)
                McIdComparer = new ComparerClasses.CompareMcId();
            return McIdComparer;
        }
        public static IComparer<DiagInfo> CompareCustom1()
        {
            if (Custom1Comparer == null)
                Custom1Comparer = new ComparerClasses.CompareCustom1();
            return Custom1Comparer;
        }
        #endregion
    }
}
