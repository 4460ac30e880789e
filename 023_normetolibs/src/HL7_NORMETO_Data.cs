/*
 * Holds record types for composite identifier and person fields, and for configurable market
 * settings. The composite classes derive from Record. They compare field by field through static
 * Equals helpers that treat two nulls as equal, and they check themselves in verify, which adds
 * messages through the inherited addError and reports whether the record is complete.
 * ExtendedCompositePerson nests a FamilyName and a HierarchicalDesignator, calls their verify
 * methods, and picks its rules from the Provider type of its parent record. Market and
 * MarketPreset keep one value in a bool, string or long slot; the controlType string, holding a
 * full CheckBox, TextBox or ComboBox type name, decides which slot is read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs
{
  #region ICodeType
  /// <summary>
  /// Plain holder of a code, its display name and its coding system, filled through the
  /// three-argument constructor or the properties; it adds no checks or equality of its own.
  /// </summary>
  [Serializable()]
  public class ICodeType : Record
  {
    private string codeField;
    private string nameField;
    private string codingSystemField;
    [XmlIgnore]
    public static string errorObjectName = "Code";

    public ICodeType() { }
    public ICodeType(string _codeField, string _nameField, string _codingSystemField)
    {
      codeField = _codeField;
      nameField = _nameField;
      codingSystemField = _codingSystemField;
    }

    public string Code { get { return codeField; } set { codeField = value; } }
    public string Name { get { return nameField; } set { nameField = value; } }
    public string CodingSystem { get { return codingSystemField; } set { codingSystemField = value; } }
  }
  #endregion
  #region Composites
  #region HierarchicalDesignator
  /// <summary>
  /// Three-part identifier: a namespace id on its own, or a universal id paired with its type, or
  /// all three together.
  /// </summary>
  [Serializable()]
  public class HierarchicalDesignator : Record, IEquatable<HierarchicalDesignator>
  {
    private string namespaceId;
    private string universalId;
    private string universalIdType;
    [XmlIgnore]
    public static string errorObjectName = "HierarchicalDesignator";

    public string NamespaceId { get { return namespaceId; } set { namespaceId = value; } }
    public string UniversalId { get { return universalId; } set { universalId = value; } }
    public string UniversalIdType { get { return universalIdType; } set { universalIdType = value; } }

    public HierarchicalDesignator() { }
    public HierarchicalDesignator(Record parent) : base(parent) { }
    /// <summary>
    /// Chains to the parent-only constructor so the base Record receives the parent before the
    /// three parts are stored.
    /// </summary>
    public HierarchicalDesignator(string _namespaceId, string _universalId, string _universalIdType, Record _parent) : this(_parent)
    {
      this.namespaceId = _namespaceId;
      this.universalId = _universalId;
      this.universalIdType = _universalIdType;
    }

    /// <summary>
    /// Reassigns all three parts and the parent in place, so one instance can be reused for a
    /// different owner without building a new object.
    /// </summary>
    public void set(string _namespaceId, string _universalId, string _universalIdType, Record _parent)
    {
      this.namespaceId = _namespaceId;
      this.universalId = _universalId;
      this.universalIdType = _universalIdType;
      this.parent = _parent;
    }

    public bool Equals(HierarchicalDesignator other)
    {
      if (other == null)
        return false;
      else
        return HierarchicalDesignator.Equals(this, other);
    }
    /// <summary>
    /// string.Equals here is ordinal and case-sensitive, and a null part does not equal an empty
    /// one: a designator with namespaceId null differs from one with namespaceId "".
    /// </summary>
    public static bool Equals(HierarchicalDesignator a, HierarchicalDesignator b)
    {
      if (a == null && b == null)
        return true;
      else if ((a == null && b != null) || (a != null && b == null))
        return false;
      else if (!string.Equals(a.namespaceId, b.namespaceId))
        return false;
      else if (!string.Equals(a.universalId, b.universalId))
        return false;
      else if (!string.Equals(a.universalIdType, b.universalIdType))
        return false;
      else
        return true;
    }
    /// <summary>
    /// Null and empty strings both count as unset. Example: namespace "A" alone passes; namespace
    /// "A" with universal id "B" but no type fails with the "Universal ID Type is not" message,
    /// because the namespace does not excuse an unpaired universal id. complete is set to true only
    /// in the final branch, and that flag is what gets returned.
    /// </summary>
    public override bool verify()
    {
      bool nsid = false;
      if (!string.IsNullOrEmpty(namespaceId)) nsid = true;
      bool uid = false;
      if (!string.IsNullOrEmpty(universalId)) uid = true;
      bool uidt = false;
      if (!string.IsNullOrEmpty(universalIdType)) uidt = true;
      if (!nsid && !uid && !uidt)
      {
        complete = false;
        addError("Namespace ID or Universal ID and Universal ID type are not set.");
      }
      else if (!uid && uidt)
      {
        complete = false;
        addError("Universal ID Type is set, but Universal ID is not.");
      }
      else if ((uid && !uidt))
      {
        complete = false;
        addError("Universal ID is set, but Universal ID Type is not.");
      }
      else
      {
        complete = true;
      }
      return complete;
    }
    /// <summary>
    /// The label reflects the complete flag the caller passes in; it does not run verify. Either
    /// control may be null and is then skipped. The value text passes each part with its component
    /// index 0 to 2 and joins them with "^"; a null designator shows "None".
    /// </summary>
    public static void SetStatusLabel(bool complete, HierarchicalDesignator hd, Label statusLbl, Control valueCtrl)
    {
      if (statusLbl != null)
      {
        if (complete) { statusLbl.Text = "Set"; statusLbl.ForeColor = Color.Green; }
        else { statusLbl.Text = "Not Set"; statusLbl.ForeColor = Color.Red; }
      }
      if (valueCtrl != null)
      {
        System.Text.StringBuilder hdSB = new System.Text.StringBuilder();
        if (hd != null)
        {
          List<string> hdElements = new List<string>();
          ValneVo.setStrValueAtIndex(ref hdElements, hd.NamespaceId, 0);
          ValneVo.setStrValueAtIndex(ref hdElements, hd.UniversalId, 1);
          ValneVo.setStrValueAtIndex(ref hdElements, hd.UniversalIdType, 2);
          hdSB.Append(NORMETOString.getStrFromList<string>(hdElements, "^", false, false, null));
        }
        else hdSB.Append("None");
        valueCtrl.Text = hdSB.ToString();
      }
    }
  }
  #endregion
  #region ExtendedCompositePerson
  /// <summary>
  /// Person identity with id number, id type, FamilyName, first and other given names, prefix,
  /// suffix, name type and the HierarchicalDesignator that issued the id.
  /// </summary>
  [Serializable()]
  public class ExtendedCompositePerson : Record, IEquatable<ExtendedCompositePerson>
  {
    private string idNumber;
    private string idType;
    private FamilyName lastName;
    private string firstName;
    private string givenNamesOther;
    private string prefix;
    private string suffix;
    private string nameType;
    private HierarchicalDesignator assigningAuthority;
    [XmlIgnore]
    public static string errorObjectName = "ExtendedCompositePerson";

    public string IdNumber { get { return idNumber; } set { idNumber = value; } }
    public string IdType { get { return idType; } set { idType = value; } }
    public FamilyName LastName { get { return lastName; } set { lastName = value; } }
    public string FirstName { get { return firstName; } set { firstName = value; } }
    public string GivenNamesOther { get { return givenNamesOther; } set { givenNamesOther = value; } }
    public string Prefix { get { return prefix; } set { prefix = value; } }
    public string Suffix { get { return suffix; } set { suffix = value; } }
    public string NameType { get { return nameType; } set { nameType = value; } }
    public HierarchicalDesignator AssigningAuthority { get { return assigningAuthority; } set { assigningAuthority = value; } }

    public ExtendedCompositePerson() { }
    public ExtendedCompositePerson(Record _parent) : base(_parent) { }
    /// <summary>
    /// idType, prefix and suffix are not parameters here, so they stay null unless assigned through
    /// their properties.
    /// </summary>
    public ExtendedCompositePerson(string _idNumber, string _firstName, FamilyName _lastName, string _givenNamesOther, string _nameType, HierarchicalDesignator _assigningAuthority, Record _parent) : base(_parent)
    {
      this.idNumber = _idNumber;
      this.firstName = _firstName;
      this.lastName = _lastName;
      this.givenNamesOther = _givenNamesOther;
      this.nameType = _nameType;
      this.assigningAuthority = _assigningAuthority;
    }

    /// <summary>
    /// Like the constructor, leaves idType, prefix and suffix untouched, so their earlier values
    /// survive a call to set.
    /// </summary>
    public void set(string _idNumber, string _firstName, FamilyName _lastName, string _givenNamesOther, string _nameType, HierarchicalDesignator _assigningAuthority, Record _parent)
    {
      this.idNumber = _idNumber;
      this.firstName = _firstName;
      this.lastName = _lastName;
      this.givenNamesOther = _givenNamesOther;
      this.nameType = _nameType;
      this.assigningAuthority = _assigningAuthority;
      this.parent = _parent;
    }


    public bool Equals(ExtendedCompositePerson other)
    {
      if (other == null)
        return false;
      else
        return ExtendedCompositePerson.Equals(this, other);
    }
    /// <summary>
    /// Compares all nine fields, including idType, prefix and suffix that set never writes; the
    /// nested name and authority use their own static Equals, so two null nested values count as
    /// equal.
    /// </summary>
    public static bool Equals(ExtendedCompositePerson a, ExtendedCompositePerson b)
    {
      if (a == null && b == null)
        return true;
      else if ((a == null && b != null) || (a != null && b == null))
        return false;
      else if (!string.Equals(a.idNumber, b.idNumber))
        return false;
      else if (!string.Equals(a.idType, b.idType))
        return false;
      else if (!FamilyName.Equals(a.lastName, b.lastName))
        return false;
      else if (!string.Equals(a.firstName, b.firstName))
        return false;
      else if (!string.Equals(a.givenNamesOther, b.givenNamesOther))
        return false;
      else if (!string.Equals(a.prefix, b.prefix))
        return false;
      else if (!string.Equals(a.suffix, b.suffix))
        return false;
      else if (!string.Equals(a.nameType, b.nameType))
        return false;
      else if (!HierarchicalDesignator.Equals(a.assigningAuthority, b.assigningAuthority))
        return false;
      else
        return true;
    }

    /// <summary>
    /// Which rules apply depends on the parent: if it is not a Provider, pType stays null, no rule
    /// below fires, and the result depends only on errors already recorded. Provider2 requires id
    /// type, id, first name and a valid last name. Provider requires at least one of id, first name
    /// or last name, and an assigning authority that verifies whenever an id is present.
    /// </summary>
    public override bool verify()
    {
      Provider.Type? pType = null;
      ItemizedGroup.Lab pLab = ItemizedGroup.Lab.None;
      if (this.parent != null && this.parent is Provider)
      {
        pType = ((Provider)this.parent).type;
        pLab = ((Provider)this.parent).lab;
      }

      // The id type rule is skipped for the EllkayProgenity lab or when "IdType" is in the
      // inherited ignore list.
      if (pType.HasValue && pType.Value.Equals(Provider.Type.Provider2) && !pLab.Equals(ItemizedGroup.Lab.EllkayProgenity) && string.IsNullOrEmpty(idType) && !ValneVo.Contains(ignoreVerifyFieldNameList, "IdType")) addError("ID Type must be set.");

      bool idNumberSet = false;
      // Listing "IdNumber" in the ignore list makes the id count as set even when empty. Under
      // Provider this also makes the assigning-authority rule below apply.
      if (!string.IsNullOrEmpty(idNumber) || ValneVo.Contains(ignoreVerifyFieldNameList, "IdNumber")) idNumberSet = true;
      if (pType.HasValue && pType.Value.Equals(Provider.Type.Provider2) && !idNumberSet) addError("ID must be set.");
      bool firstNameSet = false;
      if (!string.IsNullOrEmpty(firstName)) firstNameSet = true;
      if (pType.HasValue && pType.Value.Equals(Provider.Type.Provider2) && !firstNameSet) addError("First Name must be set.");
      bool lastNameSet = false;
      // A FamilyName object is not enough; its surname must be non-empty for verify to return
      // true. FamilyName.verify adds no message of its own.
      if (lastName != null) lastNameSet = lastName.verify();
      if ( pType.HasValue && pType.Value.Equals(Provider.Type.Provider2) && !lastNameSet) addError("Last Name must be set.");
      // Example: a Provider-type parent with all three fields empty gets this single combined
      // error rather than three separate ones.
      if (pType.HasValue && pType.Value.Equals(Provider.Type.Provider) && !firstNameSet && !lastNameSet && !idNumberSet) addError("ID Number or Last Name or First Name must be set.");
      bool assignAuthSet = false;
      // The designator's verify records its own messages on the designator and sets its own
      // complete flag.
      if (assigningAuthority != null) assignAuthSet = assigningAuthority.verify();
      if (pType.HasValue && pType.Value.Equals(Provider.Type.Provider) && !assignAuthSet && idNumberSet) addError("Assigning authority must be set if ID Number is set.");

      // The result comes from the inherited ContainsErrors, not from the local flags alone.
      return !ContainsErrors;
    }
  }
  #endregion
  #region FamilyName
  /// <summary>
  /// Wraps a single surname; verify returns true only for a non-null, non-empty surname and records
  /// no error text.
  /// </summary>
  [Serializable()]
  public class FamilyName : Record, IEquatable<FamilyName>
  {
    private string surname;
    [XmlIgnore]
    public static string errorObjectName = "FamilyName";

    public string Surname { get { return surname; } set { surname = value; } }

    public FamilyName() { }
    public FamilyName(string _surname, Record _parent) : base(_parent) { this.surname = _surname; }

    public bool Equals(FamilyName other)
    {
      if (other == null)
        return false;
      else
        return FamilyName.Equals(this, other);
    }
    public static bool Equals(FamilyName a, FamilyName b)
    {
      if (a == null && b == null)
        return true;
      else if ((a == null && b != null) || (a != null && b == null))
        return false;
      else if (!string.Equals(a.surname, b.surname))
        return false;
      else
        return true;
    }
    public override bool verify()
    {
      bool snSet = false;
      if (!string.IsNullOrEmpty(surname)) snSet = true;

      return snSet;
    }
  }
  #endregion
  #endregion

  #region Market
  /// <summary>
  /// One named, id-keyed setting with a list of alternative display names and a single typed value.
  /// Most members serialize under short XML element names; Id and Name use their default names.
  /// </summary>
  [XmlType("mk"), XmlRoot("mk"), Serializable()]
  public class Market
  {
    public enum Mode { Add, Edit };
    private long id;
    private string name;
    private bool dontShowName;
    private MarketName marketName;
    private List<MarketName> marketNameList;
    /// <summary>
    /// Counter that addMarketName hands out as each MarketName id. It is incremented after every
    /// add, so names added through those methods get ids 0, 1, 2 and so on within one market.
    /// </summary>
    private long nextMarketNameId;
    private string controlType;
    private bool boolValue;
    private string stringValue;
    private long longValue;
    /// <summary>
    /// Runtime-only link to the UI control for this setting; it is excluded from both binary and
    /// XML serialization.
    /// </summary>
    [NonSerialized, XmlIgnore]
    public Control tempControl;

    /// <summary>
    /// Excluded from XML only; binary serialization still includes it.
    /// </summary>
    [XmlIgnore]
    public int acctid;

    /// <summary>
    /// Shared comparer instances, created on first request by CompareId and CompareIdAndValue.
    /// </summary>
    [NonSerialized, XmlIgnore]
    private static IComparer<Market> IdComparer;
    [NonSerialized, XmlIgnore]
    private static IComparer<Market> IdAndValueComparer;
    public class ComparerClasses
    {
      public class CompareId : IComparer<Market>
      {
        /// <summary>
        /// Null markets sort before any non-null market, and two nulls compare as equal; otherwise
        /// markets are ordered by Id alone.
        /// </summary>
        public int Compare(Market marketA, Market marketB)
        {
          if (marketA == null)
          {
            if (marketB == null)
              return 0;
            else
              return -1;
          }
          else
          {
            if (marketB == null)
              return 1;
            else
            {
              return (marketA.Id.CompareTo(marketB.Id));
            }
          }
        }
      }
      public class CompareIdAndValue : IComparer<Market>
      {
        /// <summary>
        /// Same null and id ordering as CompareId. When ids tie, the values break the tie: bools
        /// order false before true and longs compare numerically. Any other pair is cast to string
        /// and compared with string.CompareTo, which is culture-sensitive.
        /// </summary>
        public int Compare(Market marketA, Market marketB)
        {
          if (marketA == null)
          {
            if (marketB == null)
              return 0;
            else
              return -1;
          }
          else
          {
            if (marketB == null)
              return 1;
            else
            {
              int idComparrison = marketA.Id.CompareTo(marketB.Id);
              if (idComparrison != 0) return idComparrison;
              else
              {
                if (marketA.getValue() is bool && marketB.getValue() is bool) return ((bool)marketA.getValue()).CompareTo((bool)marketB.getValue());
                else if (marketA.getValue() is Int64 && marketB.getValue() is Int64) return ((Int64)marketA.getValue()).CompareTo((Int64)marketB.getValue());
                else return ((string)marketA.getValue()).CompareTo((string)marketB.getValue());
              }
            }
          }
        }
      }
    }

    public long Id { get { return id; } set { id = value; } }
    public string Name { get { return name; } set { name = value; } }
    [XmlElement("dsn")]
    public bool DontShowName { get { return dontShowName; } set { dontShowName = value; } }
    [XmlElement("n")]
    public MarketName MarketName { get { return marketName; } set { marketName = value; } }
    [XmlArray("mknl"), XmlArrayItem("mkn")]
    public List<MarketName> MarketNameList { get { return marketNameList; } set { marketNameList = value; } }
    [XmlElement("nid")]
    public long NextMarketNameId { get { return nextMarketNameId; } set { nextMarketNameId = value; } }
    [XmlElement("ct")]
    public string ControlType { get { return controlType; } set { controlType = value; } }
    [XmlElement("bv")]
    public bool BoolValue { get { return boolValue; } set { boolValue = value; } }
    [XmlElement("sv")]
    public string StringValue { get { return stringValue; } set { stringValue = value; } }
    [XmlElement("lv")]
    public long LongValue { get { return longValue; } set { longValue = value; } }
    [XmlIgnore]
    public Control TempControl { get { return this.tempControl; } set { tempControl = value; } }

    /// <summary>
    /// Leaves controlType and marketNameList null; this is the form XmlSerializer uses before
    /// filling the properties.
    /// </summary>
    public Market() {
    }
    /// <summary>
    /// Does not set controlType, which must be assigned before getValue, getValueString or
    /// getControlTypeInt are called.
    /// </summary>
    public Market(long id, object value)
    {
      this.id = id;
      setValue(value);
    }
    public Market(long id, object value, string controlType)
    {
      this.id = id;
      this.controlType = controlType;
      setValue(value);
    }
    /// <summary>
    /// Only this constructor and the one that chains to it create marketNameList and reset the name
    /// counter; the others leave the list null.
    /// </summary>
    public Market(long id, string name, object value, string controlType)
    {
      this.id = id;
      this.name = name;
      setValue(value);
      this.controlType = controlType;
      this.marketNameList = new List<MarketName>();
      this.nextMarketNameId = 0;
    }
    /// <summary>
    /// Passes a null value, which setValue ignores, so all three value slots keep their defaults:
    /// false, null and 0.
    /// </summary>
    public Market(long id, string name, string controlType)
      : this(id, name, null, controlType)
    {

    }
    /// <summary>
    /// Picks the slot from the value's runtime type and never changes controlType. Values of any
    /// other type are silently ignored, including null and an int: boxed int 5 is not a long, so
    /// LongValue stays unchanged.
    /// </summary>
    public void setValue(object value)
    {
      if (value is bool)
        BoolValue = (bool)value;
      else if (value is string)
        StringValue = (string)value;
      else if (value is long)
        LongValue = (long)value;
    }
    /// <summary>
    /// Type.ToString yields the full type name, such as System.Windows.Forms.CheckBox, which is the
    /// form controlType must hold to match. An unmatched name returns null.
    /// </summary>
    public object getValue()
    {
      if (this.controlType.Equals(typeof(CheckBox).ToString()))
        return this.boolValue;
      else if (this.controlType.Equals(typeof(TextBox).ToString()))
        return this.stringValue;
      else if (this.controlType.Equals(typeof(ComboBox).ToString()))
        return this.longValue;
      else
        return null;
    }
    /// <summary>
    /// Maps 0, 1 and 2 to the checkbox, text box and combo box type names. For a checkbox, only "0"
    /// and "1" change the flag, null clears it, and any other text leaves it as it was. For a combo
    /// box, Convert.ToInt64 turns null into 0 and throws FormatException on non-numeric text. Any
    /// other number changes nothing.
    /// </summary>
    public void setControlTypeAndValue(int controlType, string value)
    {
      if (controlType == 0)
      {
        this.controlType = typeof(CheckBox).ToString();
        if (value != null)
        {
          if (value.Equals("0"))
            this.boolValue = false;
          else if (value.Equals("1"))
            this.boolValue = true;
        }
        else
          this.boolValue = false;
      }
      else if (controlType == 1)
      {
        this.controlType = typeof(TextBox).ToString();
        this.stringValue = value;
      }
      else if (controlType == 2)
      {
        this.controlType = typeof(ComboBox).ToString();
        this.longValue = Convert.ToInt64(value);
      }
    }
    public override string ToString()
    {
      return this.name;
    }
    /// <summary>
    /// Reverse of the mapping in setControlTypeAndValue, with -1 for an unmatched type name.
    /// </summary>
    public int getControlTypeInt()
    {
      if (this.controlType.Equals(typeof(CheckBox).ToString()))
        return 0;
      else if (this.controlType.Equals(typeof(TextBox).ToString()))
        return 1;
      else if (this.controlType.Equals(typeof(ComboBox).ToString()))
        return 2;
      else
        return -1;

    }
    /// <summary>
    /// Booleans go through Convert.ToInt16, so true becomes "1" and false becomes "0". That is the
    /// same text setControlTypeAndValue accepts, so the value can be written out and read back.
    /// </summary>
    public string getValueString()
    {
      if (this.controlType.Equals(typeof(CheckBox).ToString()))
        return Convert.ToInt16(this.boolValue).ToString();
      else if (this.controlType.Equals(typeof(TextBox).ToString()))
        return this.stringValue;
      else if (this.controlType.Equals(typeof(ComboBox).ToString()))
        return this.longValue.ToString();
      else
        return null;
    }
    /// <summary>
    /// Example: with nextMarketNameId at 3, the new name gets id 3 and the counter moves to 4.
    /// </summary>
    public void addMarketName(string name)
    {
      this.marketNameList.Add(new MarketName(name, this.nextMarketNameId));
      this.nextMarketNameId++;
    }
    /// <summary>
    /// Any id already on the passed MarketName is overwritten with the counter value.
    /// </summary>
    public void addMarketName(MarketName marketName)
    {
      marketName.Id = this.nextMarketNameId;
      this.marketNameList.Add(marketName);
      this.nextMarketNameId++;
    }
    /// <summary>
    /// Builds a table keyed on MarketNameID. The first row is a "None" placeholder with id -1 and
    /// no object; the counter starts at 0, so counter ids do not clash with it. A repeated id in
    /// the list would break the primary key, and Rows.Add would throw a ConstraintException.
    /// </summary>
    public System.Data.DataTable convertMarketNamesToDataTable()
    {
      System.Data.DataTable dt = new System.Data.DataTable("MarketNames");

      System.Data.DataColumn marketNameIdDC = new System.Data.DataColumn("MarketNameID", typeof(long));
      System.Data.DataColumn mkTNameObjDC = new System.Data.DataColumn("MarketNameObj", typeof(MarketName));
      System.Data.DataColumn mkTNameDC = new System.Data.DataColumn("MarketName", typeof(string));

      dt.Columns.Add(marketNameIdDC);
      dt.Columns.Add(mkTNameObjDC);
      dt.Columns.Add(mkTNameDC);

      System.Data.DataColumn[] PrimaryKeyColumns = new System.Data.DataColumn[1] { marketNameIdDC };
      dt.PrimaryKey = PrimaryKeyColumns;

      System.Data.DataRow marketnewRow = dt.NewRow();
      marketnewRow["MarketNameID"] = -1;
      marketnewRow["MarketNameObj"] = null;
      marketnewRow["MarketName"] = "None";
      dt.Rows.Add(marketnewRow);

      foreach (MarketName marketName in this.marketNameList)
      {
        System.Data.DataRow newRow = dt.NewRow();
        newRow["MarketNameID"] = marketName.Id;
        newRow["MarketNameObj"] = marketName;
        newRow["MarketName"] = marketName.Name;
        dt.Rows.Add(newRow);
      }
      return dt;
    }
    /// <summary>
    /// Creates the comparer on the first call and returns that same instance afterwards.
    /// </summary>
    public static IComparer<Market> CompareId()
    {
      if (IdComparer == null)
        IdComparer = (IComparer <Market>)new ComparerClasses.CompareId();
      return IdComparer;
    }
    public static IComparer<Market> CompareIdAndValue()
    {
      if (IdAndValueComparer == null)
        IdAndValueComparer = (IComparer<Market>)new ComparerClasses.CompareIdAndValue();
      return IdAndValueComparer;
    }
  }
  /// <summary>
  /// Saved value for one market, identified by marketId and switched on or off by enabled. It uses
  /// the same three-slot storage as Market, with public fields under short XML names.
  /// </summary>
  [XmlType("mkp"), XmlRoot("mkp"), Serializable()]
  public class MarketPreset
  {
    [XmlElement("en")]
    public bool enabled;
    [XmlElement("id")]
    public long marketId;
    [XmlElement("ct")]
    public string controlType;
    [XmlElement("bv")]
    public bool boolValue;
    [XmlElement("sv")]
    public string stringValue;
    [XmlElement("lv")]
    public long longValue;

    public MarketPreset() { }
    public MarketPreset(bool enabled, long marketId, object value, string controlType)
    {
      this.enabled = enabled;
      this.marketId = marketId;
      this.controlType = controlType;
      setValue(value);
    }
    /// <summary>
    /// Same control-type-to-slot mapping as Market.getValue, so controlType must be set before
    /// calling.
    /// </summary>
    public object getValue()
    {
      if (this.controlType.Equals(typeof(CheckBox).ToString()))
        return this.boolValue;
      else if (this.controlType.Equals(typeof(TextBox).ToString()))
        return this.stringValue;
      else if (this.controlType.Equals(typeof(ComboBox).ToString()))
        return this.longValue;
      else
        return null;
    }
    /// <summary>
    /// As in Market.setValue, only bool, string and long values are stored; anything else is
    /// ignored.
    /// </summary>
    public void setValue(object value)
    {
      if (value is bool)
        boolValue = (bool)value;
      else if (value is string)
        stringValue = (string)value;
      else if (value is long)
        longValue = (long)value;
    }
  }
  #endregion
}
