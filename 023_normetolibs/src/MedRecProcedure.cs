using System;
using System.Collections.Generic;//to enable access to the List collection
using System.Linq;//to enable Linq queries

using System.Xml;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// Procedure medrec
    /// </summary>
    [Serializable()]
    public class MedRecProcedure : IEquatable<MedRecProcedure>
    {
        /// <summary>
        /// numeric primary key in the table procedure (column called PROCEDURE) i.e. an unique identifier for the procedure record 
        /// </summary>
        public int? fid;

        /// <summary>
        /// the patient's account number associated with the procedure at the time the procedure was performed 
        /// </summary>
        public string billid;

        public SelectableItem code;
        
        /// <summary>
        /// Written to XML only through the public property below, as transCodeL/code.
        /// </summary>
        private List<Code> translationCodeList;
        [XmlArray("transCodeL")]
        [XmlArrayItem("code")]
        public List<Code> TranslationCodeList
        {
            get
            {
                return this.translationCodeList;
            }
            set
            {
                this.translationCodeList = value;
            }
        }

        /// <summary>
        /// (optional)the targeted site of the procedure (body site) 
        /// Target site can only be HCPCS or CPT (not PCD). A Different set of codes (these are in the problem tables) is used in Procedure Codes..
        /// </summary>
        public Code targetSiteCode;

        /// <summary>
        /// When the procedure occurred 
        /// </summary>
        public DateTime? date;

        /// <summary>
        /// Sorting uses this field, while Equals uses date.
        /// </summary>
        public DateTime? effectiveStartDateTime;

        public DateTime? effectiveEndDateTime;
        /// <summary>
        /// Only RefersToSameAs compares this. Equals and Equals2 do not.
        /// </summary>
        public ProcedureType procType;

        /// <summary>
        /// Serialized by member name, so renaming a member changes the XML.
        /// </summary>
        public enum ProcedureType
        {
            Invoice,
            RALNEDORMedComp,
            ACTUAL_PROCEDURE
        }

        public DateTime? lastModifiedDate;

        /// <summary>
        /// Used in spell out note orders.
        /// </summary>
        public string reasonDoneCode;
        /// <summary>
        /// Used in spell out note orders.
        /// </summary>
        public string reasonNotDoneCode;

        /// <summary>
        /// OK to Send to Pecos list of codes in the table DischargeDisposition in Healthix Services Database 
        /// </summary>
        [XmlElement("ddCode")]
        public string dischargeDispositionCode;

        //used to be integer - but in IG .1 overlaps the edit checks supplied by Healthix 9/12/2017 IG Errata version
        public Nullable<long> performerCompanyId;

        public Nullable<int> implantableDeviceFid;
        public Nullable<int> deviceFid;

        /// <summary>
        /// Constructor used by the filter. This is where the procedure record is created. 
        /// </summary>
        public MedRecProcedure(int? fid, string billid, SelectableItem code, DateTime? date, ProcedureType procType)
            : this(fid, billid, code, null, date, procType, null, null, null)
        {

        }

        public MedRecProcedure()
        {

        }
        ///<summary>
        ///Constructor to initialize members. 
        ///</summary>
        public MedRecProcedure(int? fid, string billid, SelectableItem code, List<Code> translationCodeList, DateTime? date, ProcedureType procType, Code targetSiteCode, DateTime? effectiveStartDateTime, DateTime? effectiveEndDateTime)
        {
            this.fid = fid;
            this.billid = billid;
            this.code = code;
            this.translationCodeList = translationCodeList;
            this.date = date;
            this.procType = procType;
            this.targetSiteCode = targetSiteCode;
            this.effectiveStartDateTime = effectiveStartDateTime;
            this.effectiveEndDateTime = effectiveEndDateTime;
        }
        /// <summary>
        /// Other must not be null. Only the code value and date count. A null date or code on other
        /// gives false even when this has the same null, so such a procedure does not equal itself.
        /// </summary>
        public bool Equals(MedRecProcedure other)
        {
            if (other.code != null)
            {
                if (this.code == null) return false;
                if (!other.code.Code.Equals(this.code.Code)) return false;
            }
            else
            {
                return false;
            }

            if (other.date != null)
            {
                if (this.date == null) return false;
                if (!other.date.Equals(this.date)) return false;
            }
            else
            {
                return false;
            }

            return true;
        }

        public override bool Equals(Object obj)
        {
            if (!(obj is MedRecProcedure)) return false;
            return Equals((MedRecProcedure)obj);
        }

        /// <summary>
        /// By default this also requires equal translation lists.
        /// </summary>
        public bool Equals2(MedRecProcedure other)
        {
            return Equals2(other, false);
        }

        /// <summary>
        /// Compares billid, codes, target site, effective dates, and the reason and discharge
        /// codes. Date, fid, procType and the device ids are not compared.
        /// </summary>
        public bool Equals2(MedRecProcedure other, bool ignoreTranslationCodeList)
        {
            if (other == null) return false;

            if (!object.Equals(this.billid, other.billid)) return false;

            if ((this.code == null && other.code != null) || (this.code != null && other.code == null)) return false;
            // Here SelectableItem.Equals decides, not just the Code string as in MedRecProblem.
            if (this.code != null && other.code != null && !this.code.Equals(other.code)) return false;
            if (!ignoreTranslationCodeList)
            {
                if (!ValneVo.ListEquals(translationCodeList, other.translationCodeList)) return false;
            }

            if ((targetSiteCode == null && other.targetSiteCode != null) || (targetSiteCode != null && other.targetSiteCode == null)) return false;
            // Target sites match on CodeStr alone.
            if (targetSiteCode != null && other.targetSiteCode != null && !object.Equals(targetSiteCode.CodeStr, other.targetSiteCode.CodeStr)) return false;


            if (!object.Equals(effectiveStartDateTime, other.effectiveStartDateTime)) return false;
            if (!object.Equals(effectiveEndDateTime, other.effectiveEndDateTime)) return false;

            if (!object.Equals(reasonDoneCode, other.reasonDoneCode)) return false;
            if (!object.Equals(reasonNotDoneCode, other.reasonNotDoneCode)) return false;
            if (!object.Equals(dischargeDispositionCode, other.dischargeDispositionCode)) return false;

            return true;
        }

        /// <summary>
        /// The hash is per instance, so value-equal procedures stay apart in hash-based
        /// collections.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Check if two med rec procedures refer to the same procedure (same code and procedure type)
        /// </summary>
        public bool RefersToSameAs(MedRecProcedure other)
        {
            // Same rule as MedRecProblem.RefersToSameAs, but code is paired with procType. A null
            // other.code always gives false.
            if (other.code != null)
            {
                if (code == null) return false;
                if (!other.code.Code.Equals(this.code.Code)) return false;
            }
            else
            {
                return false;
            }

            if (!other.procType.Equals(this.procType)) return false;

            return true;
        }
        #region Compare same class -----------------------------------------------------------------------------------------------
        //Singletons

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedRecProcedure> CodeComparer;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedRecProcedure> EffectiveStartDateComparer;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedRecProcedure> EffectiveStartDateAndCodeComparer;

        public static IComparer<MedRecProcedure> CompareCode()
        {
            // Lazy singleton with no locking. The comparer holds no state.
            if (CodeComparer == null) CodeComparer = new ComparerClasses.CompareCode();
            return CodeComparer;
        }

        public static IComparer<MedRecProcedure> CompareEffectiveStartDate()
        {
            if (EffectiveStartDateComparer == null) EffectiveStartDateComparer = new ComparerClasses.CompareEffectiveStartDate();
            return EffectiveStartDateComparer;
        }

        public static IComparer<MedRecProcedure> CompareEffectiveStartDateAndCode()
        {
            if (EffectiveStartDateAndCodeComparer == null) EffectiveStartDateAndCodeComparer = new ComparerClasses.CompareEffectiveStartDateAndCode();
            return EffectiveStartDateAndCodeComparer;
        }

        public class ComparerClasses
        {
            public class CompareCode : IComparer<MedRecProcedure>
            {
                public int Compare(MedRecProcedure a, MedRecProcedure b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(MedRecProcedure a, MedRecProcedure b)
                {
                    return SelectableItem.CompareCode().Compare(a.code, b.code);
                }
            }

            public class CompareEffectiveStartDate : IComparer<MedRecProcedure>
            {
                public int Compare(MedRecProcedure a, MedRecProcedure b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(MedRecProcedure a, MedRecProcedure b)
                {
                    // Null start dates are ordered however DateTimeHelpers decides.
                    return DateTimeHelpers.CompareDateTimeNullable().Compare(a.effectiveStartDateTime, b.effectiveStartDateTime);
                }
            }

            public class CompareEffectiveStartDateAndCode : IComparer<MedRecProcedure>
            {
                public int Compare(MedRecProcedure a, MedRecProcedure b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(MedRecProcedure a, MedRecProcedure b)
                {
                    // Start date first, with code as the tie-break.
                    int ret = CompareEffectiveStartDate.CompareStatic(a, b);
                    if (ret != 0) return ret;
                    return CompareCode.CompareStatic(a, b);
                }
            }
        }
        #endregion
    }
}
