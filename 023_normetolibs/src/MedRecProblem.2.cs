using System;
using System.Collections.Generic;//to enable access to the List collection
using System.Linq;//to enable Linq queries

using System.Xml.Serialization;

using VelteRix;
using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// Problem medrec
    /// </summary>
    [Serializable()]
    public class MedRecProblem : IEquatable<MedRecProblem>, ICloneable_Custom, ICloneable
    {
        /// <summary>
        /// Copied by Clone, but no equality check compares it.
        /// </summary>
        public DateTime? lastModifiedDate;

        /// <summary>
        /// Code is a selectable item with a string code value that represents the selected problem.
        /// </summary>
        public SelectableItem code;

        /// <summary>
        /// The field stays out of XML, so the list is written once, through the property below as
        /// transCodeL/code.
        /// </summary>
        [XmlIgnore]
        public List<Code> translationCodeList;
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
        /// Status will almost always be "Active" or "Chronic".
        /// </summary>
        public SelectableItem status;

        /// <summary>
        /// Type is stored in the same field in the database as the importType, but UI wants to show both types, so store separately. 
        /// </summary>
        public SelectableItem type;

        /// <summary>
        /// True if primary diagnosis.
        /// </summary>
        public bool? primaryDiagnosis;

        /// <summary>
        /// Not needed.  Storing same value in recordNumber.
        /// </summary>
        public int fid;

        /// <summary>
        /// Table column: recordNumber.  Row number from Snapshot table, FID.
        /// Not serialized.
        /// </summary>
        [XmlIgnore]
        public int filenumber;

        /// <summary>
        /// Table column: updatedBy.  Values are assigned by Allscript based on type of entry.
        /// Not serialized.
        /// </summary>
        [XmlIgnore]
        public string source;

        /// <summary>
        /// Not serialized.
        /// </summary>
        [XmlIgnore]
        public string indexString;

        /// <summary>
        /// Table column: resolveDate.  Date time of the entry.
        /// </summary>
        public DateTime startDate;

        /// <summary>
        /// Date time entry ended.  If not ended, Nullable.
        /// </summary>
        public DateTime? endDate;

        /// <summary>
        /// Add the source of diagnosis in orders as RALNEDOR, RALNEDOR-MedComp or Imported
        /// </summary>
        public importDiagType importType;
        /// <summary>
        /// O/P/A
        /// </summary>
        public char diagnosisType;

        /// <summary>
        /// Added to keep track of creation date of the RALNEDOR diagnosis
        /// </summary>
        public DateTime? medRecDate;

        /// <summary>
        /// Only Equals compares this; Equals2 and Equals3 do not.
        /// </summary>
        public string notes;

        /// <summary>
        /// Clone makes a deep copy, but no equality check compares it. See snomedCodeSet.
        /// </summary>
        public Code snomedCode;

        public bool ignoreSnomedCode;

        /// <summary>
        /// XmlSerializer writes enum members by name, so renaming one changes the output and breaks
        /// reading XML written before the rename.
        /// </summary>
        public enum importDiagType
        {
            RALNEDOR,
            RALNEDORMedComp,
            Imported
        }

        /// <summary>
        /// Note: All parameters for (de)serializing must be public. Default constructor must be public.
        /// </summary>
        public MedRecProblem()
        {

        }

        /// <summary>
        /// Used by the filter: 
        /// -MedicalRecordDetailSnapshotFilter GetProblemsFromDataTable(DataTable data, string startdate)
        /// </summary>
        /// <param name="start">start (aka effectiveTime in service code or resolveDate in the database)</param>
        public MedRecProblem(DateTime start, int fid, SelectableItem code, SelectableItem status, importDiagType itype)
            : this(fid, code, status)
        {
            // The chained constructor has already set fid, code, the status default and source.
            // These lines add the rest.
            this.startDate = start;
            this.importType = itype;
        }

        /// <summary>
        /// Used by the filter: MedicalRecordDetailSnapshotFilter
        /// -GetProblemsFromDataTable(DataTable data, string startdate)
        /// </summary>
        public MedRecProblem(DateTime start, int fid, SelectableItem code, SelectableItem status, importDiagType itype, char _diagnosisType)
            : this(fid, code, status)
        {
            this.startDate = start;
            this.importType = itype;
            this.diagnosisType = _diagnosisType;
        }

        public MedRecProblem(int fid, SelectableItem code, List<Code> translationCodeList, SelectableItem type, SelectableItem status, importDiagType itype, char _diagnosisType, DateTime startDate, DateTime? endDate)
            : this(fid, code, status)
        {
            this.translationCodeList = translationCodeList;
            this.type = type;
            this.importType = itype;
            this.diagnosisType = _diagnosisType;
            this.startDate = startDate;
            this.endDate = endDate;
        }

        /// <summary>
        /// Used by the filter: DiagnosisMedicalCodeImportFilter.
        /// This is where the problem record is created with the 1500 form.
        /// </summary>
        /// <param name="status">Defaults to "Active"</param>
        public MedRecProblem(int fid, SelectableItem code, SelectableItem status)
        {
            this.fid = fid;
            this.code = code;
            this.status = status;

            // A null status becomes the Active entry of problemStatus, and source is always set to
            // RALNEDOR.
            if (this.status == null) { this.status = SelectableItem.problemStatus[SelectableObject.getIndexFromData(SelectableItem.problemStatus, "Active")]; }

            source = "RALNEDOR";
        }

        /// <summary>
        /// This does not chain to the constructor above, so its status default and source must be
        /// kept in step by hand.
        /// </summary>
        public MedRecProblem(int fid, SelectableItem code, SelectableItem status, DateTime _startDate)
        {
            this.fid = fid;
            this.code = code;
            this.status = status;
            this.startDate = _startDate;

            if (this.status == null) { this.status = SelectableItem.problemStatus[SelectableObject.getIndexFromData(SelectableItem.problemStatus, "Active")]; }
            source = "RALNEDOR";
        }

        public Object Clone()
        {
            MedRecProblem clone = new MedRecProblem();
            Clone(clone, false);
            return clone;
        }

        public Object Clone(Boolean partial)
        {
            MedRecProblem clone = new MedRecProblem();
            Clone(clone, partial);
            return clone;
        }

        /// <summary>
        /// A null or non-MedRecProblem target is left untouched with no error. Partial is passed
        /// through to every nested copy.
        /// </summary>
        public void Clone(Object clone, Boolean partial)
        {
            if (clone == null || !(clone is MedRecProblem))
                return;

            MedRecProblem c = (MedRecProblem)clone;

            // Plain fields and nullables are copied by value. Strings are shared as immutable
            // references.
            c.lastModifiedDate = lastModifiedDate;
            c.code = (SelectableItem)BasicUtilities.clone(code, partial, partial, null);
            // The list copy gets !partial as its third argument, unlike the item copies. Keep that
            // pairing when editing.
            c.translationCodeList = BasicUtilities.cloneList(translationCodeList, partial, !partial, partial, null);
            c.status = (SelectableItem)BasicUtilities.clone(status, partial, partial, null);
            c.type = (SelectableItem)BasicUtilities.clone(type, partial, partial, null);
            c.primaryDiagnosis = primaryDiagnosis;
            c.fid = fid;
            c.filenumber = filenumber;
            c.source = source;
            c.indexString = indexString;
            c.startDate = startDate;
            c.endDate = endDate;
            c.importType = importType;
            c.diagnosisType = diagnosisType;
            c.medRecDate = medRecDate;
            c.notes = notes;
            c.snomedCode = (Code)BasicUtilities.clone(snomedCode, partial, partial, null);
            c.ignoreSnomedCode = ignoreSnomedCode;
        }

        /// <summary>
        /// Status must not be null. The parameterless constructor leaves it null, and this line
        /// then throws. The result is true only for the Active or Chronic entry of problemStatus.
        /// </summary>
        public bool isOnGoing()
        {
            if ((status.Equals(SelectableItem.problemStatus[SelectableObject.getIndexFromData(SelectableItem.problemStatus, "Active")])) || (status.Equals(SelectableItem.problemStatus[SelectableObject.getIndexFromData(SelectableItem.problemStatus, "Chronic")])))
                return true;

            return false;
        }

        ///<summary>
        ///Compares two problems to determine whether they are the same
        ///problem entry. 
        ///</summary>
        ///<remarks>
        ///This uses the logic similar to Equals2, but used for comparison with problem medrec detail
        ///values stored in session.
        ///
        ///Note this is not the most ideal smart way of comparing problems.
        ///Ideally code should be compared against the code value and the type and comparison
        ///should be against type and the corresponding translated codes.
        ///
        ///Comparisons are made based on orders, but problem entries are a set of assigned keywords,
        ///thus impacting the comparison. 
        ///</remarks>
        public bool Equals(MedRecProblem other)
        {
            // Other must not be null. This compares code values, status, both dates, source, notes
            // and type. It does not compare translation codes, fid, import type or diagnosis type.
            if (!checkEqual(code, other.code)) return false;
            if (!checkEqual(status, other.status)) return false;
            if (!checkEqual(startDate, other.startDate)) return false;
            if (!checkEqual(endDate, other.endDate)) return false;
            if (!checkEqual(source, other.source)) return false;
            if (!checkEqual(notes, other.notes)) return false;
            if (!checkEqual(type, other.type)) return false;
            return true;
        }

        ///<summary>
        ///Overload method for comparing 2 problems using code with translation code list. 
        ///</summary>
        public bool Equals2(MedRecProblem other)
        {
            return Equals2(other, false, false);
        }

        /// <summary>
        /// Compare if values are the same (selectable item values, importtypes, start and end dates excluding filenumber).
        /// Check the code with codeWithTranslation flag (selecteditem code + translated code list for problem)
        /// </summary>
        /// <param name="codeWithTranslation">True if codes need to be compared with the translated code list,
        /// else just compare selected item codes.</param>
        public bool Equals2(MedRecProblem other, bool codeWithTranslation, bool ignoreTranslationCodeList)
        {
            if (other == null) return false;
            if ((code == null && other.code != null) || (code != null && other.code == null)) return false;
            if (codeWithTranslation)
            {
                // Translation matching runs only when both primary codes are non-empty, they
                // differ, and at least one side has translation codes. Otherwise the plain Code
                // comparison below decides.
                if (code != null && !string.IsNullOrEmpty(code.Code) && other.code != null && !string.IsNullOrEmpty(other.code.Code) && code.Code != other.code.Code && (ValneVo.NotNullOrEmpty(this.translationCodeList) || ValneVo.NotNullOrEmpty(other.translationCodeList)))
                {
                    // Each side becomes its primary code plus its translations. The entries match
                    // if either primary code is found in the other side's list. Example: this has
                    // A with translations [B], other has B with none; B is found in this list, so
                    // the codes pass.
                    Code tempCode = SelectableItem.getFromSelectableItem(code);
                    List<Code> myCodes = null;
                    ValneVo.Add(ref myCodes, tempCode);
                    ValneVo.AddRange(ref myCodes, translationCodeList);
                    List<Code> myCodes1 = ValneVo.getNewList(myCodes);

                    // The list is sorted with the same comparer the search below uses. Keep the
                    // two in step.
                    ValneVo.Sort(ref myCodes1, Code.CompareCode());

                    Code otherCode = SelectableItem.getFromSelectableItem(other.code);
                    List<Code> otherCodes = null;
                    ValneVo.Add(ref otherCodes, otherCode);
                    ValneVo.AddRange(ref otherCodes, other.translationCodeList);
                    List<Code> otherCodes1 = ValneVo.getNewList(otherCodes);

                    ValneVo.Sort(ref otherCodes1, Code.CompareCode());
                    if (ValneVo.SearchList_GetFirstMatching(tempCode, otherCodes1, Code.CompareCode()) == null
                        && ValneVo.SearchList_GetFirstMatching(otherCode, myCodes1, Code.CompareCode()) == null
                        ) return false;
                }
                else
                {
                    if (this.code != null && other.code != null && this.code.Code != other.code.Code) return false;
                }
            }
            else
            {
                if (this.code != null && other.code != null && this.code.Code != other.code.Code) return false;
            }


            // Even when translation matching passes, the translation lists themselves must match
            // unless ignoreTranslationCodeList is set. So Equals2(other) also requires equal
            // lists.
            if (!ignoreTranslationCodeList)
            {
                if (!ValneVo.ListEquals(translationCodeList, other.translationCodeList)) return false;
            }

            if ((status == null && other.status != null) || (status != null && other.status == null)) return false;
            if (status != null && other.status != null && status.Code != other.status.Code) return false; //improves problem details code comparison


            if ((type == null && other.type != null) || (type != null && other.type == null)) return false;
            if (type != null && other.type != null && type.Code != other.type.Code) return false;

            SelectableObject.Equals(null, null);

            // The comparison is exact to the tick, so a difference in time of day makes the
            // entries unequal.
            if (!DateTime.Equals(startDate, other.startDate)) return false;
            if (!Object.Equals(endDate, other.endDate)) return false; //while modifying start date end date turns out to be diff unexpectedly. The clone method used while creating temp problems needs revising.

            return true;
        }

        /// <summary>
        /// Both arguments must be non-null. This is looser than Equals: status, end date and notes
        /// are ignored.
        /// </summary>
        public static bool Equals3(MedRecProblem a, MedRecProblem b)
        {
            if (!checkEqual(a.code, b.code)) return false;
            if (!checkEqual(a.startDate, b.startDate)) return false;

            if (!checkEqual(a.source, b.source)) return false;
            if (!checkEqual(a.type, b.type)) return false;
            return true;
        }

        /// <summary>
        /// Two nulls are equal, and one null is not. Code values are compared with Equals, so a
        /// non-null item with a null Code throws.
        /// </summary>
        private static bool checkEqual(SelectableItem t1, SelectableItem t2)
        {
            if (t1 == null) return t2 == null;
            if (t2 == null) return t1 == null;
            return t1.Code.Equals(t2.Code);
        }

        private static bool checkEqual(string t1, string t2)
        {
            if (t1 == null) return t2 == null;
            if (t2 == null) return t1 == null;
            return t1.Equals(t2);
        }

        /// <summary>
        /// startDate also comes through here, via the implicit DateTime to DateTime? conversion.
        /// </summary>
        private static bool checkEqual(DateTime? t1, DateTime? t2)
        {
            if (!t1.HasValue) return !t2.HasValue;
            if (!t2.HasValue) return !t1.HasValue;
            return t1.Value.Equals(t2.Value);

        }

        /// <summary>
        /// Check if two med rec problems are the same, except for the values you change when modifying (effective start time, effective end time, primary diag, notes)
        /// </summary>
        public bool RefersToSameAs(MedRecProblem other)
        {
            // This returns false whenever other.code is null, even if this.code is null too, so
            // two codeless problems never refer to the same entry. Only the code value and
            // diagnosisType count.
            if (other.code != null)
            {
                if (code == null) return false;
                if (!other.code.Code.Equals(this.code.Code)) return false;
            }
            else
            {
                return false;
            }

            if (!other.diagnosisType.Equals(this.diagnosisType)) return false;

            return true;
        }

        /// <summary>
        /// A null or another type gives false. Otherwise this is the same seven-field comparison as
        /// Equals(MedRecProblem).
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (!(obj is MedRecProblem)) return false;
            return Equals((MedRecProblem)obj);
        }

        /// <summary>
        /// The hash is per instance, so hash-based collections keep value-equal problems apart.
        /// Only Equals-based lookups such as List.Contains treat them as the same.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns true if snomedCode is initialized and has a valid code representation
        /// </summary>
        public bool snomedCodeSet()
        {
            return snomedCode != null && !String.IsNullOrEmpty(snomedCode.CodeStr);
        }

        #region Compare same class -----------------------------------------------------------------------------------------------
        //Singletons

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedRecProblem> CodeComparer;
        /// <summary>
        /// Comparers are created lazily with no locking. A race only builds an extra instance,
        /// since the comparer classes hold no state.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedRecProblem> EffectiveStartDateComparer;
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<MedRecProblem> EffectiveStartDateAndCodeComparer;

        public static IComparer<MedRecProblem> CompareCode()
        {
            if (CodeComparer == null) CodeComparer = new ComparerClasses.CompareCode();
            return CodeComparer;
        }

        public static IComparer<MedRecProblem> CompareEffectiveStartDate()
        {
            if (EffectiveStartDateComparer == null) EffectiveStartDateComparer = new ComparerClasses.CompareEffectiveStartDate();
            return EffectiveStartDateComparer;
        }

        public static IComparer<MedRecProblem> CompareEffectiveStartDateAndCode()
        {
            if (EffectiveStartDateAndCodeComparer == null) EffectiveStartDateAndCodeComparer = new ComparerClasses.CompareEffectiveStartDateAndCode();
            return EffectiveStartDateAndCodeComparer;
        }

        public class ComparerClasses
        {
            public class CompareCode : IComparer<MedRecProblem>
            {
                public int Compare(MedRecProblem a, MedRecProblem b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(MedRecProblem a, MedRecProblem b)
                {
                    return SelectableItem.CompareCode().Compare(a.code, b.code);
                }
            }

            public class CompareEffectiveStartDate : IComparer<MedRecProblem>
            {
                public int Compare(MedRecProblem a, MedRecProblem b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(MedRecProblem a, MedRecProblem b)
                {
                    // startDate is never null here. It is widened to DateTime? so the nullable
                    // comparer can be reused.
                    return DateTimeHelpers.CompareDateTimeNullable().Compare(a.startDate, b.startDate);
                }
            }

            public class CompareEffectiveStartDateAndCode : IComparer<MedRecProblem>
            {
                public int Compare(MedRecProblem a, MedRecProblem b)
                {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(MedRecProblem a, MedRecProblem b)
                {
                    // Sorts by start date first and breaks ties by code. Example: two problems
                    // starting at the same time sort by code; problems with different start times
                    // ignore code.
                    int ret = CompareEffectiveStartDate.CompareStatic(a, b);
                    if (ret != 0) return ret;
                    return CompareCode.CompareStatic(a, b);
                }
            }



        }
        #endregion
    }
}
