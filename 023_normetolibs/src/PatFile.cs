/*
 * Represents one row of the pat_file table as a NORMETOObject. Public fields hold the row's
 * columns, and the static, sorted column list tells the base class which columns exist.
 * setMemberFromSqlValue routes each column value read into a field and passes unknown ones to the
 * base. The fid property is the row key over the inherited id; primaryKeyIsSet and the fid
 * comparer read it, while the identifier list uses the raw id. Equality and Copy cover every field
 * declared here and then defer to the base, and three cached comparers order collections by key,
 * by misc, or by account, misc and date.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace normeto.libs
{
    [Serializable]
    public class PatFile : NORMETOObject
    { public int? fileType = null;
      public string description;
      public int misc;
      public string filename;
      /// <summary>
      /// Filled from the tbl column, and null when that column is null.
      /// </summary>
      public int? table; // tbl
      public string type;
      /// <summary>
      /// Loaded from the storelocation column, which setMemberFromSqlValue unboxes straight to int.
      /// </summary>
      public int storeLocationOnly;
      /// <summary>
      /// Loaded from the location column rather than a column named after the path.
      /// </summary>
      public string filePath;

      public bool identifiedAsPatientSpecificEducationResource;
      public DateTime? identifiedAsPatientSpecificEducationResourceDate;
      public bool uploadedForPatient;
      public DateTime? uploadedForPatientDate;

      /// <summary>
      /// Built once by SqlColumnListStatic and shared by all instances; it is excluded from binary
      /// and XML serialization.
      /// </summary>
      [NonSerialized, XmlIgnore] static List<SqlColumn> sqlColumnList;

      /// <summary>
      /// Maps any null, zero or negative id to 0, so callers test one value. For example, the
      /// shorter constructor stores id -1, fid then reads 0, and primaryKeyIsSet treats the record
      /// as unsaved. The setter writes the inherited id directly.
      /// </summary>
      public int fid { get => (id.HasValue && id >= 1) ? (int)id.Value : 0; set => id = value; }
      /// <summary>
      /// Hides the inherited date member with a pass-through, so reads and writes go straight to
      /// base.date.
      /// </summary>
      public new DateTime? date { get => base.date; set => base.date = value; }

      
        /// <summary>
        /// Every other constructor chains here, so each instance starts with the Local database
        /// location and a null second base argument.
        /// </summary>
        public PatFile() : base(RensaFen.DatabaseLocation.Local, null) { }
      /// <summary>
      /// Passes -1 as fid, marking the record as not yet saved.
      /// </summary>
      public PatFile(int table, int acctid, int _misc, string filename, string description, DateTime? date, string type, int storeLocationOnly, string filePath) : this(-1, table, acctid, _misc, filename, description, date, type, storeLocationOnly, filePath) { }
      /// <summary>
      /// Assigns fid through its setter, so a non-positive value lands in id unchanged while fid
      /// reads back 0. fileType and the education and upload fields keep their defaults.
      /// </summary>
      public PatFile(int fid, int table, int acctid, int _misc, string filename, string description, DateTime? date, string type, int storeLocationOnly, string filePath) : this()
      { this.fid = fid;
        this.table = table;
        this.acctid = acctid;
        this.filename = filename;
        this.description = description;
        this.date = date;
        this.type = type;
        this.storeLocationOnly = storeLocationOnly;
        this.filePath = filePath;
        this.misc = _misc;
      }

      #region Common Overrides and Interface Implementations

      /// <summary>
      /// Uses the raw id, not fid, so an unsaved record contributes its stored value, such as -1,
      /// rather than 0.
      /// </summary>
      public override List<NORMETOObjectIdentifier> IdListDerived => new List<NORMETOObjectIdentifier>()
      { new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.id)
      };

      public override int GetHashCode() => BaseGetHashCode();
      /// <summary>
      /// Rejects null and non-PatFile objects before delegating to the typed comparison.
      /// </summary>
      public override bool Equals(object obj)
      { if (obj == null) return false;
        if (!(obj is PatFile)) return false;
        return Equals((PatFile)obj);
      }
      /// <summary>
      /// Resolves to the static two-argument overload below, not object.Equals.
      /// </summary>
      public bool Equals(PatFile other) => other == null ? false : Equals(this, other);
      /// <summary>
      /// Checks the xml text first, then each field declared here in turn, and stops at the first
      /// difference. Members not declared here, such as id, acctid and date, are left to
      /// NORMETOObject.Equals at the end.
      /// </summary>
      public static bool Equals(PatFile a, PatFile b)
      { // if they're both null, return true
        if (a == null && b == null) return true;
        // if a OR b is null and not both, return false
        if (a == null || b == null) return false;

        if ( !string.Equals(a.xml, b.xml) ) return false;
        if (!object.Equals(a.fileType, b.fileType)) return false;
        if (!string.Equals(a.description, b.description)) return false;
        if (!a.misc.Equals(b.misc)) return false;
        if (!string.Equals(a.filename, b.filename)) return false;
        if (!object.Equals(a.table, b.table)) return false;
        if (!string.Equals(a.type, b.type)) return false;
        if (!a.storeLocationOnly.Equals(b.storeLocationOnly)) return false;
        if (!string.Equals(a.filePath, b.filePath)) return false;
        if (!a.identifiedAsPatientSpecificEducationResource.Equals(b.identifiedAsPatientSpecificEducationResource)) return false;
        if (!object.Equals(a.identifiedAsPatientSpecificEducationResourceDate, b.identifiedAsPatientSpecificEducationResourceDate)) return false;
        if (!a.uploadedForPatient.Equals(b.uploadedForPatient)) return false;
        if (!object.Equals(a.uploadedForPatientDate, b.uploadedForPatientDate)) return false;

        return NORMETOObject.Equals(a, b);
      }
      #endregion Common Overrides and Interface Implementations

      #region clone interface
      /// <summary>
      /// A source that is not a PatFile is ignored without error. This overload copies the id and
      /// requests a full clone.
      /// </summary>
      public override void Copy(NORMETOObject source) { if (source != null && source is PatFile) Copy((PatFile)source, true, false); }
      public override void Copy(NORMETOObject source, bool copyId, bool partialClone) { if (source != null && source is PatFile) Copy((PatFile)source, copyId, partialClone); }
      /// <summary>
      /// Copies the fields declared here, then BaseCopy handles the rest; whether id is copied
      /// depends on the copyId passed through.
      /// </summary>
      public virtual void Copy(PatFile source, bool copyId, bool partialClone)
      { if (source == null) return;
        fileType = source.fileType;
        description = source.description;
        misc = source.misc;
        filename = source.filename;
        table = source.table;
        type = source.type;
        storeLocationOnly = source.storeLocationOnly;
        filePath = source.filePath;
        identifiedAsPatientSpecificEducationResource = source.identifiedAsPatientSpecificEducationResource;
        identifiedAsPatientSpecificEducationResourceDate = source.identifiedAsPatientSpecificEducationResourceDate;
        uploadedForPatient = source.uploadedForPatient;
        uploadedForPatientDate = source.uploadedForPatientDate;

        BaseCopy(source, copyId, partialClone);
      }
      #endregion clone interface

      /// <summary>
      /// Name of the database table whose columns SqlColumnListStatic lists.
      /// </summary>
      public override string TableName => "pat_file";

      /// <summary>
      /// Flag and lock object that guard the one-time build of the column list.
      /// </summary>
      [NonSerialized, XmlIgnore] static bool sqlColumnList_isInit = false;
      [NonSerialized, XmlIgnore] static readonly object sqlColumnList_lockObj = new object();
      /// <summary>
      /// The outer test skips locking once the list is built. The inner test stops two threads that
      /// both saw false from building it twice. Columns locid, empid, acctid and date have no case
      /// in setMemberFromSqlValue and go to the base handler.
      /// </summary>
      [XmlIgnore] public static List<SqlColumn> SqlColumnListStatic
      { get
        { if (!sqlColumnList_isInit)
          { lock (sqlColumnList_lockObj)
            { if (!sqlColumnList_isInit)
              { sqlColumnList = new List<SqlColumn>
                { new SqlColumn("fid",                                      SqlColumn.DataType.Int32)
                , new SqlColumn("locid",                                    SqlColumn.DataType.Int32)
                , new SqlColumn("empid",                                    SqlColumn.DataType.Int32)
                , new SqlColumn("acctid",                                   SqlColumn.DataType.Int32)
                , new SqlColumn("date",                                     SqlColumn.DataType.DateTime)
                , new SqlColumn("tbl",                                      SqlColumn.DataType.Int32)
                , new SqlColumn("file_type",                                SqlColumn.DataType.Int32)
                , new SqlColumn("storelocation",                            SqlColumn.DataType.Int32)
                , new SqlColumn("misc",                                     SqlColumn.DataType.Int32)
                , new SqlColumn("filename",                                 SqlColumn.DataType.String)
                , new SqlColumn("description",                              SqlColumn.DataType.String)
                , new SqlColumn("location",                                 SqlColumn.DataType.String)
                , new SqlColumn("ident_pat_edu_rsrc",                       SqlColumn.DataType.Bool)
                , new SqlColumn("ident_pat_edu_rsrc_datetime",              SqlColumn.DataType.DateTime)
                , new SqlColumn("uploaded_pat",                             SqlColumn.DataType.Bool)
                , new SqlColumn("uploaded_pat_datetime",                    SqlColumn.DataType.DateTime)
                };
                // Orders the list by SqlColumn.CompareName rather than as declared above.
                normeto.opti.utilities.ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                // Set only after the list is filled and sorted.
                sqlColumnList_isInit = true;
      } } }
          return sqlColumnList;
        }
      }
      /// <summary>
      /// Gives instance access to the same shared static list.
      /// </summary>
      [XmlIgnore] public override List<SqlColumn> SqlColumnList => SqlColumnListStatic;

      /// <summary>
      /// Dispatches on the column name; fid arrives as an int and is widened for id. Nullable
      /// targets accept null, but storelocation, misc and the two flag columns are unboxed to
      /// non-nullable types, so a null value in them throws. Names not listed fall through to the
      /// base handler.
      /// </summary>
      public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
      { switch (col.name)
        { case "fid":                         id                   = (long)(int)colVal.value; break;
          case "tbl":                         table                = (int?)colVal.value; break;
          case "file_type":                   fileType             = (int?)colVal.value; break;
          case "storelocation":               storeLocationOnly    = (int)colVal.value; break;
          case "misc":                        misc                 = (int)colVal.value; break;
          case "filename":                    filename             = (string)colVal.value; break;
          case "description":                 description          = (string)colVal.value; break;
          case "location":                    filePath             = (string)colVal.value; break;
          case "ident_pat_edu_rsrc":          identifiedAsPatientSpecificEducationResource        = (bool)colVal.value; break;
          case "ident_pat_edu_rsrc_datetime": identifiedAsPatientSpecificEducationResourceDate        = (DateTime?)colVal.value; break;
          case "uploaded_pat":                uploadedForPatient = (bool)colVal.value; break;
          case "uploaded_pat_datetime":       uploadedForPatientDate = (DateTime?)colVal.value; break;
          default: setBaseMemberFromSqlValue(col, colVal); break;
        }
      }

      /// <summary>
      /// Treats 0 and negative keys, including the -1 set by the shorter constructor, as not yet
      /// stored.
      /// </summary>
      protected override bool primaryKeyIsSet() => fid > 0;
      protected override void deserialize<T>(string xml) { }

      #region Comparers

      /// <summary>
      /// Each comparer is created on first request and reused afterward.
      /// </summary>
      [NonSerialized, XmlIgnore] static IComparer<PatFile> FidComparer = null;
      public static IComparer<PatFile> CompareFid()
      { if (FidComparer == null) FidComparer = new ComparerClasses.CompareFid();
        return FidComparer;
      }

      [NonSerialized, XmlIgnore] static IComparer<PatFile> MiscComparer = null;
      public static IComparer<PatFile> CompareMisc()
      { if (MiscComparer == null) MiscComparer = new ComparerClasses.CompareMisc();
        return MiscComparer;
      }

      [NonSerialized, XmlIgnore] static IComparer<PatFile> AcctidAndMiscAndDateComparer = null;
      public static IComparer<PatFile> CompareAcctidAndMiscAndDate()
      { if (AcctidAndMiscAndDateComparer == null) AcctidAndMiscAndDateComparer = new ComparerClasses.CompareAcctidAndMiscAndDate();
        return AcctidAndMiscAndDateComparer;
      }

      /// <summary>
      /// Comparer implementations returned by the factory methods above. Under CompareFid, every
      /// unsaved record reads fid 0, so such records compare equal to each other.
      /// </summary>
      public class ComparerClasses
      { public class CompareFid : IComparer<PatFile>
        { public int Compare(PatFile a, PatFile b)
          { return NORMETOInt.CompareNormal().Compare(a.fid, b.fid);
        } }
        public class CompareMisc : IComparer<PatFile>
        { public int Compare(PatFile a, PatFile b)
          { return NORMETOInt.CompareNormal().Compare(a.misc, b.misc);
        } }
        /// <summary>
        /// Orders by account, then misc, then date. Two files with the same acctid and misc values
        /// of 2 and 5 sort by misc alone; date is consulted only when both earlier keys tie.
        /// </summary>
        public class CompareAcctidAndMiscAndDate : IComparer<PatFile>
        { public int Compare(PatFile a, PatFile b)
          { int c = NORMETOObject.CompareAcctid().Compare(a, b);
            if (c != 0) return c;

            c = PatFile.CompareMisc().Compare(a, b);
            if (c != 0) return c;

            return NORMETOObject.CompareDate().Compare(a, b);
      } } }
      #endregion Comparers
    }
}
