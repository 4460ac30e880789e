/*
 * Holds one EHR-file record on top of NORMETOObject: an optional source type, an optional mcId, a
 * file number and a provider. Static helpers map file numbers to DataType and SubDataType values.
 * addToDatabase encodes XML as UTF-8 and saves it through Admin as either an admin file or an
 * account's EHR file, and retrieveFromDatabase reads those files back and deserializes each one.
 * Equality and Copy cover the four extra fields and then defer to the base-class versions. Cached
 * comparers sort wrappers by single fields or by the chained Custom1 and Custom2 keys.
 */
#region USING DIRECTIVES
using System;
using System.Collections;
using System.Collections.Generic;

using NORMETO;
using static normeto.libs.NORMETOAdmin;
using normeto.opti.utilities;
#endregion

namespace normeto.libs {
  /// <summary>
  /// Serializable, but every comparer cache below is marked NonSerialized and rebuilt on demand.
  /// Equality and hashing are overridden further down so that they stay consistent with the base
  /// object.
  /// </summary>
  [Serializable()]
  public class Wrapper : NORMETOObject {
    #region ENUMERATORS
    /// <summary>
    /// What type of data is this object.
    /// </summary>
    public enum RalnedorSourceType { MedComp = 1, EhrFile = 2 }
    #endregion

    #region DATA FIELDS
    #region comparer classes
    #region class CompareRalnedorSourceType
    /// <summary>
    /// Holds the IComparer implementations. Callers should get them through the cached static
    /// factories near the end of the class rather than constructing new ones.
    /// </summary>
    public class ComparerClasses {
      public class CompareRalnedorSourceType : IComparer<Wrapper> {
        public int Compare(Wrapper a, Wrapper b) {
          // Wrappers with no source type sort first. Two missing values compare equal, so null vs
          // EhrFile gives -1, EhrFile vs null gives 1, and MedComp(1) vs EhrFile(2) compares their
          // enum integers.
          if (!a.ralnedorSourceType.HasValue) {
            if (!b.ralnedorSourceType.HasValue)  return 0;
            else                            return -1;
          }
          else {
            if (!b.ralnedorSourceType.HasValue)  return 1;
            else                            return NORMETOInt.CompareNormal().Compare((int) a.ralnedorSourceType.Value, (int) b.ralnedorSourceType.Value);
          }
        }
      }
      #endregion

      #region class CompareMcId
      public class CompareMcId : IComparer<Wrapper> {
        public int Compare(Wrapper a, Wrapper b) {
          // Uses the same null-first rule as the source-type comparer. An unset mcId sorts before
          // any value, including negative ones.
          if (!a.mcId.HasValue) {
            if (!b.mcId.HasValue)  return 0;
            else                   return -1;
          }
          else {
            if (!b.mcId.HasValue)  return 1;
            else                   return NORMETOLong.CompareNormal().Compare(a.mcId.Value, b.mcId.Value);
          }
        }
      }
      #endregion

      #region class CompareEhrFileType
      public class CompareEhrFileType : IComparer<Wrapper> {
        public int Compare(Wrapper a, Wrapper b) {
          // Compares the raw file numbers through the ehrFileType alias. Order follows the
          // numbers, not the order in which the constants are declared, so LabResult(1) sorts
          // before Order(3).
          return NORMETOInt.CompareNormal().Compare(a.ehrFileType, b.ehrFileType);
        }
      }
      #endregion

      #region class CompareFid
      public class CompareFid : IComparer<Wrapper> {
        public int Compare(Wrapper a, Wrapper b) {
          // Goes through fid, which reads an unset id as 0. A wrapper without an id therefore ties
          // with one whose id is 0.
          return NORMETOInt.CompareNormal().Compare(a.fid, b.fid);
        }
      }
      #endregion

      #region class CompareCustom1
      public class CompareCustom1 : IComparer<Wrapper> {
        public int Compare(Wrapper a, Wrapper b) {
          // Chained key: source type, then mcId, then file type, each returning on the first
          // difference. For example, two EhrFile wrappers with mcId 5 and file types 4 and 7 order
          // by 4 < 7 before the id is ever looked at.
          int result = Wrapper.CompareRalnedorSourceType().Compare(a, b);
          if (result != 0) return result;

          result = Wrapper.CompareMcId().Compare(a, b);
          if (result != 0) return result;

          result = Wrapper.CompareEhrFileType().Compare(a, b);
          if (result != 0) return result;

          // Base id comparison is the last tiebreak, so only wrappers with the same id compare 0.
          return NORMETOObject.CompareId().Compare(a, b);
        }
      }
      #endregion

      #region class CompareCustom2
      public class CompareCustom2 : IComparer<Wrapper> {
        public int Compare(Wrapper a, Wrapper b) {
          // Same chain as Custom1 without the id step. Two wrappers that differ only by id compare
          // 0 here.
          int result = Wrapper.CompareRalnedorSourceType().Compare(a, b);
          if (result != 0) return result;

          result = Wrapper.CompareMcId().Compare(a, b);
          if (result != 0) return result;

          return Wrapper.CompareEhrFileType().Compare(a, b);
        }
      }
      #endregion
    }
    #endregion

    /// <summary>
    /// Lazy state for getEhrFileDataTypeList. The lock object guards the one-time build, and isInit
    /// is set only after both lists are assigned.
    /// </summary>
    private static bool ehrFileDataTypeList_isInit = false;
    private static readonly object ehrFileDataTypeList_lockObj = new object();
    private static List<DataType> ehrFileDataTypeList = null;
    /// <summary>
    /// Shared by every caller. getEhrFileDataTypeList hands out these exact list instances, so a
    /// caller that changes one changes it for everyone.
    /// </summary>
    private static List<SubDataType> ehrFileSubDataTypeList = null;

    /// <summary>
    /// Comparer caches are filled on first request by the factory methods. There is no lock, so two
    /// threads may each create an instance, but the comparer classes hold no fields, so either
    /// instance works.
    /// </summary>
    [NonSerialized, System.Xml.Serialization.XmlIgnore]
    private static IComparer<Wrapper> RalnedorSourceTypeComparer = null;
    [NonSerialized, System.Xml.Serialization.XmlIgnore]
    private static IComparer<Wrapper> McIdComparer = null;
    [NonSerialized, System.Xml.Serialization.XmlIgnore]
    private static IComparer<Wrapper> EhrFileTypeComparer = null;
    [NonSerialized, System.Xml.Serialization.XmlIgnore]
    private static IComparer<Wrapper> FidComparer = null;
    [NonSerialized, System.Xml.Serialization.XmlIgnore]
    private static IComparer<Wrapper> Custom1Comparer = null;
    [NonSerialized, System.Xml.Serialization.XmlIgnore]
    private static IComparer<Wrapper> Custom2Comparer = null;

    /// <summary>
    /// Null means no source type. Comparers sort null first, and Equals treats two nulls as equal.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public RalnedorSourceType? ralnedorSourceType;
    [System.Xml.Serialization.XmlIgnore]
    public long? mcId;
    /// <summary>
    /// File number, also exposed as ehrFileType. It holds one of the constants below, and any other
    /// value maps to DataType.None.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public int filenumber;
    #region file number constants
    /// <summary>
    /// Constant values do not follow their declaration order: 19 sits between 15 and 16, and 18 has
    /// no constant here. The switches in this class match on the values, so renumbering one changes
    /// which type a stored file maps to.
    /// </summary>
    public const int filenumberOrder = 3;
    public const int filenumberLabResult = 1;
    public const int filenumberImmunization = 2;
    public const int filenumberMedOrder = 4;
    public const int filenumberLabResultsCCR = 5;
    public const int filenumberFormulary = 6;
    public const int filenumberMedicationHistory = 7;
    public const int filenumberDrugAllergy = 8;
    public const int filenumberDrugAllergyHistory = 9;
    public const int filenumberDrugInteraction = 10;
    public const int filenumberDrugF9List = 11;
    public const int filenumberDrugSigList = 12;
    public const int filenumberProblemExternal = 13;
    public const int filenumberMedicationExternal = 14;
    public const int filenumberDrugAllergyExternal = 15;
    public const int filenumberLabResultFile = 19;
    public const int filenumberObservation = 16;
    public const int filenumberProblem = 17;
    public const int filenumberProcedure = 20;
    public const int filenumberSmokingStatus = 21;
    public const int filenumberImplantableDevice = 22;
    public const int filenumberIntervention = 23;
    public const int filenumberDiagnosticStudy = 24;
    public const int filenumberDevice = 25;
    #endregion file number constants
    /// <summary>
    /// Compared by NORMETOObject.Equals in Equals and passed through clone in Copy.
    /// </summary>
    protected Employee provider; 
    #endregion

    #region SCALAR VARIABLES
    /// <summary>
    /// Alias for filenumber. Reads and writes go to the same field.
    /// </summary>
    public int ehrFileType {
      get { return filenumber; }
      set { filenumber = value; }
    }
    /// <summary>
    /// Int view of the base id. An unset id reads as 0, and setting fid writes id.
    /// </summary>
    public int fid {
      get { if (id.HasValue) return (int) id.Value;
            else             return 0; }
      set { id = value; }
    }
    #endregion SCALAR VARIABLES

    #region INSTANTIATION
    public Wrapper() : base() { }
    /// <summary>
    /// Chains to the full constructor with a null provider and, through the next overload, a null
    /// date.
    /// </summary>
    public Wrapper(int acctid) : this(acctid, (Employee) null) { }
    public Wrapper(int acctid, Employee provider) : this(acctid, provider, null) { }
    /// <summary>
    /// Sets inherited acctid and date plus provider. Other fields keep their defaults, so
    /// ralnedorSourceType and mcId are null and filenumber is 0.
    /// </summary>
    public Wrapper(int acctid, Employee provider, DateTime? date) {
      this.acctid   = acctid;
      this.provider = provider;
      this.date     = date;
    }
    #endregion INSTANTIATION

    #region CLONING
    public override int GetHashCode() {
      // Uses only the base hash. This is consistent because Equals below also requires base
      // equality, so equal wrappers always hash alike.
      return this.BaseGetHashCode();
    }

    public override bool Equals(object obj) {
      // Null and non-Wrapper objects are never equal. Anything else goes through the typed
      // overload.
      if (obj == null || !(obj is Wrapper)) return false;

      return Equals((Wrapper)obj);
    }

    public bool Equals(Wrapper other) {
      if (other == null) return false;

      return Wrapper.Equals(this, other);
    }

    /// <summary>
    /// Both null is true and exactly one null is false. The field checks then run in order and stop
    /// at the first mismatch.
    /// </summary>
    public static bool Equals(Wrapper a, Wrapper b) {
      if (a == null && b == null) return true;
      if (a == null && b != null || a != null && b == null) return false;

      // Resolves to object.Equals on the boxed nullables, so two missing source types count as
      // equal.
      if (!Equals(a.ralnedorSourceType, b.ralnedorSourceType)) return false;

      if (!Equals(a.mcId, b.mcId)) return false;

      if (!a.filenumber.Equals(b.filenumber)) return false;

      if (!NORMETOObject.Equals(a.provider, b.provider)) return false;

      // Reached only when all four extra fields match. The inherited fields decide the result from
      // here.
      return NORMETOObject.Equals(a, b);
    }

    public override void Copy(NORMETOObject source) {
      // Non-Wrapper sources are ignored without error. Wrapper sources are copied with their id
      // and without partial cloning.
      if (source == null || !(source is Wrapper)) return;
      this.Copy((Wrapper) source, true, false);
    }

    public override void Copy(NORMETOObject source, bool copyId, bool partialClone) {
      if (source == null || !(source is Wrapper)) return;
      // Forwards both flags unchanged to the typed overload.
      this.Copy((Wrapper) source, copyId, partialClone);
    }

    /// <summary>
    /// Copies the values of the given wrapper into this one.
    /// </summary>
    /// <param name="source">The object to use as the source of the copy.</param>
    public virtual void Copy(Wrapper source, bool copyId, bool partialClone) {
      // A null source leaves this object unchanged.
      if (source == null) return;

      // The value fields are assigned directly.
      this.ralnedorSourceType  =                            source.ralnedorSourceType;
      this.mcId           =                            source.mcId;
      this.filenumber  =                            source.filenumber;
      // The provider goes through clone, with partialClone passed for both flag arguments.
      this.provider       = VelteRix.BasicUtilities.clone<Employee>(source.provider, partialClone, partialClone);

      // Inherited fields come last. copyId decides whether the source id overwrites this one.
      this.BaseCopy(source, copyId, partialClone);
    }
    #endregion CLONING

    #region DATABASE INTERFACING
    /// <summary>
    /// Gets the data types and sub data types used by EHR files.
    /// </summary>
    public static void getEhrFileDataTypeList(out List<DataType> dataTypeList, out List<SubDataType> subDataTypeList) {
      // Both outputs are reset first and then always overwritten at the end with the shared lists.
      dataTypeList    = null;
      subDataTypeList = null;

      // Double-checked locking: the outer test skips the lock once the lists are built, and the
      // inner test stops a second thread from rebuilding them after waiting on the lock.
      if (!ehrFileDataTypeList_isInit) {
        //initialize the global data types for Wrapper.
        //note everything is initialized as there's no way to know what will be used
        lock (ehrFileDataTypeList_lockObj) {
          if (!ehrFileDataTypeList_isInit) {
            // Lists all 24 data types, one for each case in getDataTypeForFileNumber, because the
            // caller cannot know which ones will be needed.
            ehrFileDataTypeList = new List<DataType>(new DataType[] { DataType.LabOrder, DataType.LabResult, DataType.Immunization, DataType.MedicationOrder, DataType.LabResultCcr,
                                                                        DataType.Formulary, DataType.MedicationHistory, DataType.DrugAllergy, DataType.DrugAllergyHistory, DataType.DrugInteraction,
                                                                        DataType.DrugF9, DataType.DrugSig, DataType.ProblemExternal, DataType.MedicationExternal, DataType.DrugAllergyExternal,
                                                                        DataType.LabResultFile, DataType.Observation,
                                                                        DataType.Problem, DataType.Procedure, DataType.SmokingStatus, DataType.ImplantableDevice, DataType.Intervention, DataType.DiagnosticStudy, DataType.Device });
            ehrFileSubDataTypeList = new List<SubDataType>(new SubDataType[] { SubDataType.Medications, SubDataType.Allergies, SubDataType.ProblemList, SubDataType.SmokingStatus });

            ehrFileDataTypeList_isInit = true;
          }
        }
      }

      // Returns the shared static instances, not copies.
      dataTypeList    = ehrFileDataTypeList;
      subDataTypeList = ehrFileSubDataTypeList;
    }

    /// <summary>
    /// Gets the data types and sub data types for a list of file numbers.
    /// </summary>
    public static void getDataTypeForFileNumbers(List<int> fileNumberList, out List<DataType> dataTypeList, out List<SubDataType> subDataTypeList) {
      dataTypeList    = null;
      subDataTypeList = null;
      
      // A null or empty list returns with both outputs null.
      if (!fileNumberList.NotNullOrEmpty()) return;

      foreach (int fileNumber in fileNumberList) {
        DataType dataType = DataType.None;
        List<SubDataType> subDataTypeListForEntry = null;
        // Each number is mapped on its own. For [4, 7] the data types are MedicationOrder and
        // MedicationHistory, and each entry passes its Medications sub type on.
        getDataTypeForFileNumber(fileNumber, out dataType, out subDataTypeListForEntry);
        // Unknown numbers produce DataType.None and add no data type.
        if (!dataType.Equals(DataType.None)) ValneVo.AddValue(ref dataTypeList, dataType);
        ValneVo.AddValuesFromOther(ref subDataTypeList, subDataTypeListForEntry);
      }
    }

    /// <summary>
    /// Gets the data type and sub data types for a file number.
    /// </summary>
    public static void getDataTypeForFileNumber(int fileNumber, out DataType dataType, out List<SubDataType> subDataTypeList) {
      // An unmatched number leaves None and a null sub-type list.
      dataType        = DataType.None;
      subDataTypeList = null;

      // Each case sets exactly one data type. Only medication, allergy, problem and smoking-status
      // numbers add sub types.
      switch (fileNumber) {
        case (filenumberOrder):
          dataType = DataType.LabOrder;
          break;
        case (filenumberLabResult):
          dataType = DataType.LabResult;
          break;
        case (filenumberImmunization):
          dataType = DataType.Immunization;
          break;
        case (filenumberMedOrder):
          dataType = DataType.MedicationOrder;
          ValneVo.Add(ref subDataTypeList, SubDataType.Medications);
          break;
        case (filenumberLabResultsCCR):
          dataType = DataType.LabResultCcr;
          break;
        case (filenumberFormulary):
          dataType = DataType.Formulary;
          break;
        case (filenumberMedicationHistory):
          dataType = DataType.MedicationHistory;
          ValneVo.Add(ref subDataTypeList, SubDataType.Medications);
          break;
        case (filenumberDrugAllergy):
          dataType = DataType.DrugAllergy;
          ValneVo.Add(ref subDataTypeList, SubDataType.Allergies);
          break;
        case (filenumberDrugAllergyHistory):
          dataType = DataType.DrugAllergyHistory;
          ValneVo.Add(ref subDataTypeList, SubDataType.Allergies);
          break;
        case (filenumberDrugInteraction):
          dataType = DataType.DrugInteraction;
          break;
        case (filenumberDrugF9List):
          dataType = DataType.DrugF9;
          break;
        case (filenumberDrugSigList):
          dataType = DataType.DrugSig;
          break;
        case (filenumberProblemExternal):
          dataType = DataType.ProblemExternal;
          ValneVo.Add(ref subDataTypeList, SubDataType.ProblemList);
          break;
        case (filenumberMedicationExternal):
          dataType = DataType.MedicationExternal;
          ValneVo.Add(ref subDataTypeList, SubDataType.Medications);
          break;
        case (filenumberDrugAllergyExternal):
          dataType = DataType.DrugAllergyExternal;
          ValneVo.Add(ref subDataTypeList, SubDataType.Allergies);
          break;
        case filenumberLabResultFile:
          dataType = DataType.LabResultFile;
          break;
        case filenumberObservation:
          dataType = DataType.Observation;
          break;
        case (filenumberProblem):
          dataType = DataType.Problem;
          ValneVo.Add(ref subDataTypeList, SubDataType.ProblemList);
          break;
        case (filenumberProcedure):
          dataType = DataType.Procedure;
          break;
        case (filenumberSmokingStatus):
          // The only number that adds two sub types: Demographics and then SmokingStatus.
          dataType = DataType.SmokingStatus;
          ValneVo.Add(ref subDataTypeList, SubDataType.Demographics);
          ValneVo.Add(ref subDataTypeList, SubDataType.SmokingStatus);
          break;
        case (filenumberImplantableDevice):
          dataType = DataType.ImplantableDevice;
          break;
        case (filenumberIntervention):
          dataType = DataType.Intervention;
          break;
        case (filenumberDiagnosticStudy):
          dataType = DataType.DiagnosticStudy;
          break;
        case (filenumberDevice):
          dataType = DataType.Device;
          break;
      }
    }

    /// <summary>
    /// Saves the given xml as an admin or EHR file, depending on the file number.
    /// </summary>
    /// <param name="filenumber"></param>
    /// <param name="xml"></param>
    public void addToDatabase(int filenumber, string xml, object originalDataObj, DataViewType dataViewType) { addToDatabase(filenumber, xml, originalDataObj, dataViewType, false, 0); }
    /// <summary>
    /// The short overload above calls this one with ignoreHl7Sync false and empid 0.
    /// </summary>
    public void addToDatabase(int filenumber, string xml, object originalDataObj, DataViewType dataViewType, bool ignoreHl7Sync, int empid = 0) {
      // Stays 0 except in the branch that asks saveEhrFile for the saved file's id.
      int fileId = 0;

      switch (filenumber) {
        // Drug sig lists are not saved at all.
        case (filenumberDrugSigList):
          //no-op
          break;
        // These three are stored as admin files by file number alone, with no account.
        case (filenumberFormulary):
        case (filenumberDrugInteraction):
        case (filenumberDrugF9List):
          Admin.saveAdminFile(filenumber, StrToByteArray(xml));
          break;
        // For these numbers the new file id is read back and stored in fid, replacing this
        // wrapper's id.
        case (filenumberOrder):
        case (filenumberProblem):
        case (filenumberProcedure):
        case (filenumberSmokingStatus):
        case (filenumberIntervention):
        case (filenumberDiagnosticStudy):
        case (filenumberDevice):
          Admin.saveEhrFile(this.acctid, filenumber, StrToByteArray(xml), out fileId, dataViewType, ignoreHl7Sync, empid);
          this.fid = fileId;
          break;
        default:
          // All other numbers are saved to the account without reading back an id, so fid keeps
          // its old value.
          Admin.saveEhrFile(this.acctid, filenumber, StrToByteArray(xml), dataViewType, ignoreHl7Sync, empid);
          break;
      }
    }

    /// <summary>
    /// Reads the admin or EHR files for the file number and deserializes them.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="filenumber"></param>
    public List<T> retrieveFromDatabase<T>(int filenumber, out AuditLog_RecordAction.AddWrapper alAddWrap) {
      // Stays null for admin-file numbers. Only the EHR branch sets it.
      alAddWrap = null;
      List<T> responses = new List<T>();
      File[] searchResult;

      // Uses the same three admin-file numbers as addToDatabase, so reads and writes go to the
      // same store.
      switch (filenumber) {
        case (filenumberFormulary):
        case (filenumberDrugInteraction):
        case (filenumberDrugF9List):
          searchResult = Admin.getAdminFiles(filenumber);
          break;
        default:
          searchResult = Admin.getEHRFiles(this.acctid, filenumber, out alAddWrap);
          break;
      }

      // Each file's bytes are decoded as UTF-8 and deserialized to T, in the order Admin returned
      // them.
      for (int i = 0; i < searchResult.Length; i++) {
        responses.Add(NORMETOAdmin.Deserialize<T>(ByteArrayToStr(searchResult[i].data), true));
      }

      return responses;
    }

    /// <summary>
    /// Converts a string to its UTF-8 bytes.
    /// </summary>
    /// <param name="str"></param>
    public static byte[] StrToByteArray(string str) {
      // GetBytes writes no byte-order mark. For example, "é" becomes the two bytes C3 A9.
      System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
      return encoding.GetBytes(str);
    }

    /// <summary>
    /// Converts UTF-8 bytes to a string.
    /// </summary>
    /// <param name="dBytes"></param>
    public static string ByteArrayToStr(byte[] dBytes) {
      System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
      // A default UTF8Encoding replaces invalid byte sequences with U+FFFD instead of throwing. A
      // leading byte-order mark stays in the string as U+FEFF.
      return encoding.GetString(dBytes);
    }
    #endregion DATABASE INTERFACING

    #region COMPARERS
    public static IComparer<Wrapper> CompareRalnedorSourceType() {
      // Created on first call and then reused. The Custom comparers call these factories, so they
      // share the cached instances.
      if (RalnedorSourceTypeComparer == null)   RalnedorSourceTypeComparer = new ComparerClasses.CompareRalnedorSourceType();

      return RalnedorSourceTypeComparer;
    }

    public static IComparer<Wrapper> CompareMcId() {
      if (McIdComparer == null)   McIdComparer = new ComparerClasses.CompareMcId();

      return McIdComparer;
    }

    public static IComparer<Wrapper> CompareEhrFileType() {
      if (EhrFileTypeComparer == null)   EhrFileTypeComparer = new ComparerClasses.CompareEhrFileType();

      return EhrFileTypeComparer;
    }

    public static IComparer<Wrapper> CompareFid() {
      if (FidComparer == null)   FidComparer = new ComparerClasses.CompareFid();

      return FidComparer;
    }

    public static IComparer<Wrapper> CompareCustom1() {
      // The chained comparer uses source type, mcId, file type and then id. It depends on the
      // three single-field factories above.
      if (Custom1Comparer == null)   Custom1Comparer = new ComparerClasses.CompareCustom1();

      return Custom1Comparer;
    }

    public static IComparer<Wrapper> CompareCustom2() {
      // Like Custom1 but with no id tiebreak.
      if (Custom2Comparer == null)   Custom2Comparer = new ComparerClasses.CompareCustom2();

      return Custom2Comparer;
    }
    #endregion COMPARERS

    #region ListContainer class
    /// <summary>
    /// A list container limited to Wrapper subtypes that have a parameterless constructor.
    /// </summary>
    public class ListContainer<T> : NORMETOObjectListContainer<T> where T : Wrapper, new() {
      public ListContainer() : base() { }
    }
    #endregion CLASS ListContainer
  }
}
