using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;
using normeto.opti.aims;
using normeto.opti.uts;

using System.Xml.Serialization;

namespace normeto.libs
{
  /// <summary>
  /// ABEO frame order data. 
  /// </summary>
  [Serializable]
  public class FramePageData
    : NORMETOObject
    , IEquatable<FramePageData>
    , ICloneable
  {
    /// <summary>
    /// Flag of whether the sorted list of SQL columns is initialized.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    private static bool sqlColumnList_isInit = false;

    /// <summary>
    /// Lock object guarding the initialization of the sorted list of SQL columns.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    private static readonly Object sqlColumnList_lockObj = new Object();

    /// <summary>
    /// Sorted list of SQL columns used for database read and update.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    private static List<SqlColumn> sqlColumnList = null;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public FramePageData()
    {
    }

    /// <summary>
    /// Alias for date attribute. (see: NORMETOObject.date)
    /// </summary>
    public DateTime? day
    {
      get { return date; }
      set { date = value; }
    }

    /// <summary>
    /// The display date reflected to GUI.
    /// </summary>
    public DateTime? dispday;

    /// <summary>
    /// The expected date of service of the frame order.
    /// </summary>
    public DateTime? expectedDate;

    /// <summary>
    /// The ID of the frame order.
    /// </summary>
    public int fpid;

    /// <summary>
    /// Status of the frame order.
    /// </summary>
    public string status;

    /// <summary>
    /// Flag of transaction usage. 
    /// </summary>
    public bool usedFlag;

    /// <summary>
    /// The VSP flag.
    /// </summary>
    public bool vspEnabled;

    /// <summary>
    /// Flag that the frame order is deleted.
    /// </summary>
    public bool deleted;

    /// <summary>
    /// Each member's number picks its XML tag through getPattern, so renumbering a member makes it
    /// read and write a different tag in every stored order. No member has 26, so the single-letter
    /// tag "A" is never produced from this enum.
    /// </summary>
    public enum fpdfields
    {
      /// <summary>
      /// The numbers line up with the fixed tags used by the properties below: orderType 0 is "a"
      /// (FrameOrder), lenstype 14 is "o" (VisionType), optiCMB 21 is "v" (Optician),
      /// visionWebStatus 32 is "G", visionWebOrderID 33 is "H" and vspChecked 36 is "K".
      /// </summary>
      orderType = 0
      , upc = 1
      , man = 2
      , collection = 3
      , name = 4
      , color = 5
      , material = 6
      , style = 7
      , eye = 8
      , dbl = 9
      , tmpls = 10
      , a = 11
      , b = 12
      , ed = 13
      , lenstype = 14
      , lensMaterial = 15
      , lensDescr = 16
      , lensTint = 17
      , lensEdge = 18
      , lensAR = 19
      , lensSCR = 20
      , optiCMB = 21
      , authorization = 22
      , lab = 23
      , labcontact = 24
      , notes = 25
      , specialOrder = 27
      , lensUV = 28
      , labOrderNum = 29
      , specRX = 30
      , lensOther = 31
      , visionWebStatus = 32
      , visionWebOrderID = 33
      , notes_internal = 34
      , orderRef = 35
      , vspChecked = 36
      , providerCMB = 37
      , FrmW = 38
      , Pantilt = 39
      , VrtxOD = 40
      , OCOD = 41
      , VrtxOS = 42
      , OCOS = 43
      , progLens = 44
      , headEyeCo = 45
      , stabCo = 46
      , headPos = 47
      , eyeRouteOS = 48
      , eyeRouteOD = 49
      , initials = 50
      , domEye = 51
      , domHand = 52
      , workingDist = 53
      , dviEdge = 54
      , dviForm = 55
      , dviStatus = 56
      , dviServ1 = 57
      , dviServ2 = 58
      , dviServ3 = 59
      , dviColor = 60
      , rfid = 61
      , MedRecDate = 62
      , TrayNum = 63
      , TotalEst = 64
      , Insurance = 65
      , InsEst = 66
      , PatEst = 67
      , FrameWholePrice = 68
      , AimsSent = 69
      , ShipPatient = 70
      , FramesPrice = 71
      , LensPrice = 72
      , Discount = 73
      , DepositA = 74
      , DepositB = 75
      , PaidwithA = 76
      , PaidwithB = 77
			, TotalDepost = 78
    }

    /// <summary>
    /// The vision type of the frame order.
    /// </summary>
    public string VisionType { get { return getValue("o"); } private set { xml = CNIcomponent.updateXML(xml, "o", value); } }

    /// <summary>
    /// A string of the order as specified in ABEO tradition.
    /// </summary>
    public string FrameOrder { get { return getValue("a"); } set { xml = CNIcomponent.updateXML(xml, "a", value); } }

    /// <summary>
    /// UPC of the frame.
    /// </summary>
    public string UPC { get { return getValue("b"); } }

    /// <summary>
    /// The frame's manufacturer.
    /// </summary>
    public string Manufacturer { get { return getValue("c"); } }

    /// <summary>
    /// The collection of the frame.
    /// </summary>
    public string Collection { get { return getValue("d"); } }

    /// <summary>
    /// Frame's name.
    /// </summary>
    public string Name { get { return getValue("e"); } }

    /// <summary>
    /// Description of frame color in text format.
    /// </summary>
    public string Color { get { return getValue("f"); } }

    /// <summary>
    /// The provider who acts as the optician of the frame order.
    /// </summary>
    public string Optician { get { return getValue("v"); } }

    /// <summary>
    /// Status of the frame order on vision web.
    /// </summary>
    public string VisionWebStatus { get { return getValue("G"); } }

    /// <summary>
    /// ID of the frame order on vision web.
    /// </summary>
    public string VisionWebOrderId { get { return getValue("H"); } }

    /// <summary>
    /// Flag of shipping the order directly to the patient.
    /// </summary>
    public bool shipPatient { get { return "1".Equals(getValue(fpdfields.ShipPatient)); } }

    /// <summary>
    /// Construct a new object with specified account ID, frame order ID, date, XML content, and device date.
    /// </summary>
    /// <param name="acctid">account ID</param>
    /// <param name="fpid">frame order ID</param>
    /// <param name="day">date</param>
    /// <param name="xml">XML content</param>
    /// <param name="dispday">device date</param>
    /// <param name="_status">status of the frame order</param>
    /// <param name="_expectedDate">expected date of service</param>
    /// <param name="locid">location ID</param>
    /// <param name="deleted">flag that the frame order is deleted</param>
    public FramePageData(int acctid, int fpid, DateTime? day, string xml, DateTime? dispday, string _status, DateTime? _expectedDate, int locid, bool deleted )
      : this()
    {
      this.acctid = acctid;
      this.fpid = fpid;
      this.day = day;
      this.xml = xml;
      this.dispday = dispday;
      this.status = _status;
      this.expectedDate = _expectedDate;
      this.locid = locid;
      // vspEnabled is read once from tag "K", the tag of fpdfields.vspChecked. The field does not
      // re-read the XML later, and setting it does not update tag "K".
      this.vspEnabled = CNIcomponent.getBoolFromXML(xml, "K");
      this.deleted = deleted;
    }

    /// <summary>
    /// Create a shallow copy of the current object.
    /// https://msdn.microsoft.com/en-us/library/system.object.memberwiseclone(v=vs.110).aspx
    /// </summary>
    /// <returns>A new object identical to the current object.</returns>
    public object Clone()
    {
      // Every field is copied, base fields included. The clone shares the xml and status strings,
      // which are immutable, and the dates are value types.
      return this.MemberwiseClone();
    }

    /// <summary>
    /// Method is overrided because Equals method is overridden.
    /// </summary>
    /// <returns>A 32-bit signed integer hash code.</returns>
    public override int GetHashCode()
    {
      // The hash comes from the base members alone. The derived fields compared in the static
      // Equals do not feed it, so equal objects still hash alike as long as the base hash uses
      // only what NORMETOObject.Equals compares.
      return this.BaseGetHashCode();
    }

    /// <summary>
    /// Determines whether the input object is equal to this object.
    /// </summary>
    /// <param name="obj">input object</param>
    /// <returns>Returns true if the input object is equal to this object. Otherwise returns false.</returns>
    public override bool Equals(object obj)
    {
      // The is test already rejects null. An instance of a subclass passes and is compared on
      // FramePageData members only.
      if (obj == null || !(obj is FramePageData))
        return false;

      return this.Equals((FramePageData)obj);
    }

    /// <summary>
    /// Determines whether the input object is equal to this object. This method calls a static version of this method.
    /// </summary>
    /// <param name="other">input object</param>
    /// <returns>Returns true if the input object is equal to this object. Otherwise returns false.</returns>
    public bool Equals(FramePageData other)
    {
      if (other == null)
        return false;
      // This binds to the static two-argument FramePageData overload, not Object.Equals(object,
      // object), because it is the more specific match.
      return FramePageData.Equals(this, other);
    }

    /// <summary>
    /// Determines whether the two input objects are equal to each other.
    /// </summary>
    /// <param name="a">the first input object</param>
    /// <param name="b">the second input object</param>
    /// <returns>Returns true if the two objects are equal. Otherwise returns false.</returns>
    public static bool Equals(FramePageData a, FramePageData b)
    {
      // These are plain reference checks, and two nulls count as equal.
      if (a == null && b == null)
        return true;

      else if (a == null && b != null || a != null && b == null)
        return false;

      // Nullable dates compare by value, and two null dates are equal. The derived fields are
      // checked first, so a mismatch returns before the base comparison runs.
      if (!Object.Equals(a.dispday, b.dispday))
        return false;

      if (!Object.Equals(a.expectedDate, b.expectedDate))
        return false;

      if (!Object.Equals(a.fpid, b.fpid))
        return false;

      if (!Object.Equals(a.status, b.status))
        return false;

      if (!Object.Equals(a.usedFlag, b.usedFlag))
        return false;

      if (!Object.Equals(a.vspEnabled, b.vspEnabled))
        return false;

      if (!Object.Equals(a.deleted, b.deleted))
        return false;

      // The base members are compared last.
      return NORMETOObject.Equals(a, b);
    }

    /// <summary>
    /// Copy all members except identifier members (i.e., member declared in the derived class's IdListDerived).
    /// </summary>
    /// <param name="source">the member's value is derived from</param>
    public override void Copy(NORMETOObject source)
    {
      // A source of any other type is ignored without error, and this object is left unchanged.
      if (source == null || !(source is FramePageData))
        return;

      Copy((FramePageData)source, true, false);
    }

    /// <summary>
    /// Copy all members.
    /// </summary>
    /// <param name="source">the member's value is derived from</param>
    /// <param name="copyId">flag of copying identifier members (i.e., member declared in the derived class's IdListDerived)</param>
    public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
    {
      if (source == null || !(source is FramePageData))
        return;

      Copy((FramePageData)source, copyId, partialClone);
    }

    /// <summary>
    /// Copy all members.
    /// </summary>
    /// <param name="source">the member's value is derived from</param>
    /// <param name="copyId">flag of copying identifier members (i.e., member declared in the derived class's IdListDerived)</param>
    public virtual void Copy(FramePageData source, bool copyId, bool partialClone)
    {
      if (source == null)
        return;

      this.dispday = source.dispday;
      this.expectedDate = source.expectedDate;
      this.fpid = source.fpid;
      this.status = source.status;
      this.usedFlag = source.usedFlag;
      this.vspEnabled = source.vspEnabled;
      this.deleted = source.deleted;
      // copyId and partialClone reach only BaseCopy. The fields above, fpid among them, are copied
      // whatever the flags say.
      BaseCopy(source, copyId, partialClone);
    }

    /// <summary>
    /// Concatenate parameter pattern values in the frame order object's XML.
    /// </summary>
    /// <param name="data">pattern array (e.g., "a", "C")</param>
    /// <returns>the concatenated pattern values in the frame order object's XML</returns>
    public virtual string addNotes(string[] data)
    {
      StringBuilder sb = new StringBuilder();

      // A null array throws here, and an empty array yields an empty string.
      for (int i = 0; i < data.Length; i++)
      {
        string s = getValue(data[i]);

        // Tags with no value are skipped. Each found value gets a leading space and Trim drops the
        // outer ones, so values "x" and "y" give "x y".
        if (s != null)
        {
          sb.Append(" " + s);
        }
      }

      return sb.ToString().Trim();
    }

    /// <summary>
    /// Get summary values in the object's XML (i.e., "I", "x", "a", "b", etc).
    /// </summary>
    /// <returns>a string of the summary values in the frame order object's XML</returns>
    public virtual string getSummary()
    {
      // By getPattern, "I" is notes_internal (34), "x" is lab (23), and "a" through "h" are
      // orderType through eye (0 to 7).
      string[] summaryInfo = { "I", "x", "a", "b", "c", "d", "e", "f", "g", "h" };

      return addNotes(summaryInfo);
    }

    /// <summary>
    /// Get xml pattern of the parameter type of fpdfields enum (e.g., "a", "b", .. "A", "B", .. "AA", "BB", etc.).
    /// </summary>
    /// <param name="type">the frame order data member</param>
    /// <returns>pattern of the parameter</returns>
    public static string getPattern(fpdfields type)
    {
      // 0 to 25 map to "a" to "z" (notes 25 gives "z"), and 26 to 51 map to "A" to "Z"
      // (specialOrder 27 gives "B", initials 50 gives "Y").
      if ((int)type < 26)
        return ((char)('a' + (int)type)).ToString();
      else if ((int)type < 52)
        return ((char)('A' + (int)type - 26)).ToString();

      // From 52 up the capital letter is doubled: domHand 52 gives "AA", dviForm 55 gives "DD" and
      // PaidwithB 77 gives "ZZ".
      char c = (char)('A' + (int)type - 52);
      return c.ToString() + c.ToString();
    }

    /// <summary>
    /// Get XML value for parameter type of fpdfields.
    /// </summary>
    /// <param name="type">requested value</param>
    /// <returns>XML value</returns>
    public virtual string getValue(fpdfields type)
    {
      return getValue(getPattern(type));
    }

    /// <summary>
    /// Set XML tag of parameter type of fpdfields with new value.
    /// </summary>
    /// <param name="type">type of request</param>
    /// <param name="value">new value for tag</param>
    public virtual void setValue(fpdfields type, string value)
    {
      // The value is written straight into xml, and the enum number decides the tag.
      xml = CNIcomponent.updateXML(xml, getPattern(type), value);
    }

    /// <summary>
    /// Get XML value by defined pattern.
    /// </summary>
    /// <param name="pattern">pattern to search</param>
    /// <returns>xml data</returns>
    public virtual string getValue(string pattern)
    {
      return CNIcomponent.getStrFromXML(xml, pattern);
    }

    /// <summary>
    /// Return date of the object.
    /// </summary>
    /// <returns>the date of the object</returns>
    public override string ToString()
    {
      // Only the order's day is shown, formatted by NORMETOAdmin.displayDate.
      return NORMETOAdmin.displayDate(day);
    }

    /// <summary>
    /// Transform an array of FramePageData objects into a list of Record objects.
    /// </summary>
    /// <param name="fpdArr">framepage data object array</param>
    /// <returns>a list of Record objects</returns>
    public static List<Record> ToRecords(FramePageData[] fpdArr)
    {
      List<Record> recordList = new List<Record>();

      // A null or empty array gives an empty list, never null.
      if (NORMETOArray.NotNullOrEmpty(fpdArr))
      {
        foreach (FramePageData fpd in fpdArr)
          recordList.Add(new Record(fpd.day, fpd, fpd.acctid, null, fpd.locid));
      }

      return recordList;
    }

    /// <summary>
    /// Override for NORMETOObject.
    /// Name of the database table.
    /// </summary>
    public override string TableName
    {
      get { return "framepage"; }
    }

    /// <summary>
    /// Sorted list of SQL columns used for database read and update.
    /// </summary>
    [XmlIgnore]
    public static List<SqlColumn> SqlColumnListStatic
    {
      get
      {
        // The unlocked test skips the lock once the list is built. The second test inside the lock
        // keeps two threads from both building it.
        if (!sqlColumnList_isInit)
        {
          lock (sqlColumnList_lockObj)
          {
            if (!sqlColumnList_isInit)
            {
              // This one list instance is shared by every FramePageData, so callers must not
              // change it.
              sqlColumnList = new List<SqlColumn>();
              sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                  new SqlColumn("acctid", SqlColumn.DataType.Int32)
                , new SqlColumn("fpid", SqlColumn.DataType.Int32)
                , new SqlColumn("day", SqlColumn.DataType.Date)
                , new SqlColumn("xml", SqlColumn.DataType.String)
                , new SqlColumn("dday", SqlColumn.DataType.Date)
                , new SqlColumn("status", SqlColumn.DataType.String)
                , new SqlColumn("expected", SqlColumn.DataType.Date)
                , new SqlColumn("locid", SqlColumn.DataType.Int32)
                , new SqlColumn("fpdeleted", SqlColumn.DataType.Bool)
              }));

              // The list is kept sorted by column name, so the declaration order above does not
              // matter.
              ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

              // The flag is set only after the list is filled and sorted.
              sqlColumnList_isInit = true;
            }
          }
        }

        return sqlColumnList;
      }
    }

    /// <summary>
    /// Override for NORMETOObject.
    /// Returns the static list of SQL columns.
    /// </summary>
    [XmlIgnore]
    public override List<SqlColumn> SqlColumnList
    {
      get { return FramePageData.SqlColumnListStatic; }
    }

    /// <summary>
    /// Return a list of NORMETOObjectIdentifier members.
    /// </summary>
    [XmlIgnore]
    public override List<NORMETOObjectIdentifier> IdListDerived
    {
      get
      {
        // A new list is built on every call, with acctid placed before fpid.
        List<NORMETOObjectIdentifier> ids = new List<NORMETOObjectIdentifier>();
        ids.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, acctid));
        ids.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, fpid));
        return ids;
      }
    }

    /// <summary>
    /// Override for NORMETOObject.
    /// Set a member from a database column value.
    /// </summary>
    /// <param name="col">database column object that contains table name, column name, column data type</param>
    /// <param name="colVal">database value object</param>
    public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
    {
      // A value of the wrong type, such as a database null, resets the member to its default
      // rather than keeping the old value.
      switch (col.name)
      {
        case "fpid": if (colVal.value is int) this.fpid = (int)colVal.value; else this.fpid = default(int); break;
        case "day": if (colVal.value is DateTime) this.day = (DateTime)colVal.value; else this.day = null; break;
        case "dday": if (colVal.value is DateTime) this.dispday = (DateTime)colVal.value; else this.dispday = null; break;
        case "status": if (colVal.value is String) this.status = (String)colVal.value; else this.status = null; break;
        case "expected": if (colVal.value is DateTime) this.expectedDate = (DateTime)colVal.value; else this.expectedDate = null; break;
        case "fpdeleted": if (colVal.value is bool) this.deleted = (bool)colVal.value; else this.deleted = false; break;

        // acctid, xml, locid and any other column fall through to the base class.
        default: setBaseMemberFromSqlValue(col, colVal); break;
      }
    }

    /// <summary>
    /// Get date comparer.
    /// </summary>
    /// <param name="asc">flag of ascending or descending</param>
    /// <returns>comparer</returns>
    public static IComparer<FramePageData> CompareDate(bool asc)
    {
      // A new comparer is made on every call, unlike the shared fpid comparers, because asc is
      // held per instance.
      ComparerClasses.CompareDay c = new ComparerClasses.CompareDay();
      c.asc = asc;
      return c;
    }

    /// <summary>
    /// Create a new instance of CompareFpid class if undefined. Return the instance.
    /// </summary>
    /// <returns>the instance of CompareFpid class</returns>
    public static IComparer<FramePageData> CompareFpid()
    {
      // The instance is created lazily without a lock. Two threads may each create one, and either
      // compares the same way since the comparer holds no state.
      if (FpidComparer == null)
        FpidComparer = new ComparerClasses.CompareFpid();
      return FpidComparer;
    }

    /// <summary>
    /// Create a new instance of CompareAcctidAndFpid class if undefined. Return the instance.
    /// </summary>
    /// <returns>the instance of CompareAcctidAndFpid class</returns>
    public static IComparer<FramePageData> CompareAcctidAndFpid()
    {
      if (AcctidAndFpidComparer == null)
        AcctidAndFpidComparer = new ComparerClasses.CompareAcctidAndFpid();
      return AcctidAndFpidComparer;
    }

    /// <summary>
    /// Shared instance of the frame order ID comparer.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<FramePageData> FpidComparer = null;

    /// <summary>
    /// Shared instance of the account ID and frame order ID comparer.
    /// </summary>
    [NonSerialized]
    [XmlIgnore]
    private static IComparer<FramePageData> AcctidAndFpidComparer = null;

    /// <summary>
    /// IComparer derived classes for NORMETOObject derived classes
    /// </summary>
    public class ComparerClasses
    {
      /// <summary>
      /// comparer that compares two day members.
      /// </summary>
      public class CompareDay : IComparer<FramePageData>
      {
        /// <summary>
        /// Boolean flag of whether or not comparison is ascending or descending
        /// </summary>
        public bool asc = false;

        /// <summary>
        /// Compare the day members of two FramePageData objects.
        /// </summary>
        /// <param name="fA">The first object.</param>
        /// <param name="fB">The second object.</param>
        /// <returns>Returns a value indicating which object is greater.</returns>
        public int Compare(FramePageData fA, FramePageData fB)
        {
          // asc true reverses the natural order, so later days come first, while false puts the
          // earliest first. A null day counts as DateTime.MinValue and sorts as the earliest date.
          // A null object throws.
          if (asc)
            return fA.day.GetValueOrDefault().CompareTo(fB.day.GetValueOrDefault()) * -1;
          else
            return fA.day.GetValueOrDefault().CompareTo(fB.day.GetValueOrDefault());
        }
      }

      /// <summary>
      /// Comparer that compares two frame order IDs.
      /// </summary>
      public class CompareFpid : IComparer<FramePageData>
      {
        /// <summary>
        /// Compare the frame order IDs of two FramePageData objects.
        /// </summary>
        public int Compare(FramePageData a, FramePageData b)
        {
          return CompareStatic(a, b);
        }

        /// <summary>
        /// Compare the frame order IDs of two FramePageData objects.
        /// </summary>
        public static int CompareStatic(FramePageData a, FramePageData b)
        {
          // A null object throws.
          return a.fpid.CompareTo(b.fpid);
        }
      }

      /// <summary>
      /// Comparer that compares account IDs, then frame order IDs.
      /// </summary>
      public class CompareAcctidAndFpid : IComparer<FramePageData>
      {
        /// <summary>
        /// Compare account IDs, then frame order IDs of two FramePageData objects.
        /// </summary>
        public int Compare(FramePageData a, FramePageData b)
        {
          return CompareStatic(a, b);
        }

        /// <summary>
        /// Compare account IDs, then frame order IDs of two FramePageData objects.
        /// </summary>
        public static int CompareStatic(FramePageData a, FramePageData b)
        {
          // Account ID is compared first, and the frame order ID only breaks ties within one
          // account.
          int cmp = NORMETOObject.CompareAcctid().Compare(a, b);
          if (cmp != 0) return cmp;

          return FramePageData.CompareFpid().Compare(a, b);
        }
      }
    }
  }
}
