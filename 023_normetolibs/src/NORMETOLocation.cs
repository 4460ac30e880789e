/*
 * Models a location record (locid, name, contact fields, color settings and an HL7 location id)
 * stored in the "locations" table. Equality and the Copy overloads follow the NORMETOObject
 * pattern: local fields first, then the base. getDT turns a list into a DataTable keyed by locid,
 * optionally with a leading "None" row. getListFromRowValColl builds objects from raw row values
 * by matching each column's enumInt to SqlTableFields, and ListContainer.select loads locations
 * whose ids are in a given list using an SQL IN condition. Location_Settings holds the display
 * Color and is stored as JSON in the settings column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using normeto.opti.utilities;
using System.Drawing;  //for Color
using System.ComponentModel;// for Description attribute
using Newtonsoft.Json;

namespace normeto.libs
{
    public class NORMETOLocation : NORMETOObject
    {
        private string companyName;
        private string phoneNumber;
        private string address;
        private string email;
        /// <summary>
        /// May be null internally; the Settings getter creates it on demand.
        /// </summary>
        private Location_Settings settings;
        public string mi7Hl7LocationId;
        /// <summary>
        /// getListFromRowValColl casts each column's enumInt to this enum, so incoming values must
        /// be 0, 1 or 2 to match. The Description text is the column name.
        /// </summary>
        public enum SqlTableFields { [Description("locid")] Locid = 0, [Description("name")] Name = 1, [Description("mi7_hl7_location_id")] Mi7Hl7LocationId = 2}
 
        /// <summary>
        /// Hides the base member, but both accessors pass through to base.locid, so there is a
        /// single storage location.
        /// </summary>
        new public int locid
        {
            get { return base.locid; }
            set { base.locid = value; }
        }
        public string name { get; set; }
        public string CompanyName
        {
            get { return this.companyName; }
            set { this.companyName = value; }
        }
        public string PhoneNumber
        {
            get { return this.phoneNumber; }
            set { this.phoneNumber = value; }
        }
        public string Address
        {
            get { return this.address; }
            set { this.address = value; }
        }
        public string Email {
            get { return this.email; }
            set { this.email = value; }
        }
        /// <summary>
        /// Never returns null: the first read after construction or after a null assignment creates
        /// a default Location_Settings.
        /// </summary>
        public Location_Settings Settings {
            get { 
                if(settings == null) this.settings = new Location_Settings();
                return this.settings; 
            }
            set { this.settings = value; }
        }
       
        public NORMETOLocation() { }
        public NORMETOLocation(int locid) :this(locid, null) { }
        /// <summary>
        /// The single-argument constructor chains here with a null name.
        /// </summary>
        public NORMETOLocation(int _locid, string _name) : this() {
            locid = _locid;
            name = _name;
        }

        public override int GetHashCode() { return BaseGetHashCode(); }
        public override Boolean Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is NORMETOLocation)) return false;
            return this.Equals((NORMETOLocation)obj);
        }
        public bool Equals(NORMETOLocation other)
        {
            if (other == null) return false;
            return Equals(this, other);
        }
        /// <summary>
        /// Reads Settings through the getter, which forces creation on both sides. So a location
        /// with null settings equals one whose settings hold a default Color.
        /// </summary>
        public static bool Equals(NORMETOLocation a, NORMETOLocation b) {
            if (a == null && b == null) return true;
            else if (a == null && b != null) return false;
            else if (a != null && b == null) return false;

            if (!object.Equals(a.name, b.name)) return false;
            if (!object.Equals(a.CompanyName, b.CompanyName)) return false;
            if (!object.Equals(a.PhoneNumber, b.PhoneNumber)) return false;
            if (!object.Equals(a.Address, b.Address)) return false;
            if (!object.Equals(a.Email, b.Email)) return false;
            if (!object.Equals(a.Settings, b.Settings)) return false;
            if (!object.Equals(a.mi7Hl7LocationId, b.mi7Hl7LocationId)) return false;
            return NORMETOObject.Equals(a, b);
        }
        
        public override void Copy(NORMETOObject source) {
            if (source == null) return;
            if (!(source is NORMETOLocation)) return;
            this.Copy((NORMETOLocation)source, true, false);
        }
        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null) return;
            if (!(source is NORMETOLocation)) return;
            this.Copy((NORMETOLocation)source, copyId, partialClone);
        }
        /// <summary>
        /// Settings is copied by reference, so after the copy both locations share, and can change,
        /// the same Location_Settings object.
        /// </summary>
        public virtual void Copy(NORMETOLocation source, bool copyId, bool partialClone) {
            if (source == null) return;
            this.name = source.name;
            this.CompanyName = source.CompanyName;
            this.PhoneNumber = source.PhoneNumber;
            this.Address = source.Address;
            this.Email = source.Email;
            this.Settings = source.Settings;
            this.mi7Hl7LocationId = source.mi7Hl7LocationId;
            this.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// Shallow copy, so the clone also shares the settings object.
        /// </summary>
        public object Clone() { return this.MemberwiseClone(); }
        /// <summary>
        /// For example, locid 5 with name "Main" gives "5: Main".
        /// </summary>
        public override string ToString() { return this.locid.ToString() + ": " + this.name; }   
     
        public static DataTable getDT(List<NORMETOLocation> locList) { return NORMETOLocation.getDT(locList, false); }
        public static DataTable getDT(List<NORMETOLocation> locList, bool addNone) { return NORMETOLocation.getDT(locList, addNone, "None"); }
        /// <summary>
        /// Builds a table with Locid (the primary key), LocObj (the object itself) and LocName. A
        /// null or empty list yields an empty table, plus the None row when requested.
        /// </summary>
        public static DataTable getDT(List<NORMETOLocation> locList, bool addNone, string noneName)        
        {
            DataTable dtbl = new DataTable("LocationTable");
            DataColumn locidDataCol = new DataColumn("Locid", typeof(int));
            DataColumn locObjDataCol = new DataColumn("LocObj", typeof(NORMETOLocation));
            DataColumn locNameDataCol = new DataColumn("LocName", typeof(string));

            dtbl.Columns.Add(locidDataCol);
            dtbl.Columns.Add(locObjDataCol);
            dtbl.Columns.Add(locNameDataCol);

            // With locid as primary key, two list entries with the same locid make Rows.Add throw
            // a ConstraintException.
            dtbl.PrimaryKey = new DataColumn[] { locidDataCol };

            if (ValneVo.NotNullOrEmpty<NORMETOLocation>(locList))
            {
                foreach (NORMETOLocation loc in locList)
                {
                    // Ids of 0 or below are skipped. This also keeps key 0 free for the None row,
                    // so adding it cannot collide.
                    if (loc.locid < 1) continue;
                    DataRow row = dtbl.NewRow();
                    row["Locid"] = loc.locid;
                    row["LocObj"] = loc;

                    var name = loc.name;
                    // An unnamed location with locid 7 is shown as "Location #7".
                    if (String.IsNullOrEmpty(name)) name = "Location #" + loc.locid;

                    row["LocName"] = name; 
                    dtbl.Rows.Add(row);
                }
            }
            if (addNone) {
                DataRow row = dtbl.NewRow();
                row["Locid"] = 0;
                row["LocObj"] = null;
                row["LocName"] = noneName;
                // InsertAt 0 puts the None row first instead of after the locations.
                dtbl.Rows.InsertAt(row, 0);
            }
            return dtbl;
        }

        #region SqlColumnList stuff
        public override string TableName { get { return tableName; } }
        /// <summary>
        /// A public mutable static, and TableName returns its current value for every instance.
        /// </summary>
        public static string tableName = "locations";
        [NonSerialized]
        [XmlIgnore]
        private static Boolean sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Same double-checked, lock-guarded one-time build as the other column lists. The
                // list is sorted by name before the flag is set.
                if (!sqlColumnList_isInit)             {
                    lock (sqlColumnList_lockObj) {
                        if (!sqlColumnList_isInit) {
                            sqlColumnList = new List<SqlColumn>();
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                    new SqlColumn("locid", SqlColumn.DataType.Int32),
                                    new SqlColumn("name", SqlColumn.DataType.String),

                                    new SqlColumn("company_name", SqlColumn.DataType.String),
                                    new SqlColumn("phone_number", SqlColumn.DataType.String),
                                    new SqlColumn("address", SqlColumn.DataType.String),
                                    new SqlColumn("email", SqlColumn.DataType.String),
                                    new SqlColumn("settings", SqlColumn.DataType.String)// save as json
                            }));
                            ValneVo.Sort<SqlColumn>(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
           
        }
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList { get { return NORMETOLocation.SqlColumnListStatic; } }
        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            // Builds a new single-entry list holding locid as an Id identifier.
            get { 
                List<NORMETOObjectIdentifier> idList = new List<NORMETOObjectIdentifier>();
                idList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.locid));
                return idList;
            }
        }
        #endregion
        /// <summary>
        /// String columns are cast directly: a null value gives null, and a value of another type
        /// throws InvalidCastException.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal){
            switch (col.name) {
                case "name":
                    this.name = (string)colVal.value;
                    break;
                case "company_name":
                    this.CompanyName = (string)colVal.value;
                    break;
                case "phone_number":
                    this.PhoneNumber = (string)colVal.value;
                    break;
                case "address":
                    this.Address = (string)colVal.value;
                    break;
                case "email":
                    this.Email = (string)colVal.value; 
                   break;
                case "settings":
                    // Settings is reset first, so a null or non-string value leaves the field
                    // null. The getter will then return a fresh default on the next read.
                    this.Settings = null;
                    if (colVal.value != null && colVal.value is string) this.Settings = Utilities.json2obj<Location_Settings>((string)colVal.value);
                    break;
                case "mi7_hl7_location_id":
                    this.mi7Hl7LocationId = (string)colVal.value;
                    break;
                default:
                    this.setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }
        /// <summary>
        /// Matches the getDT rule that ids below 1 are not real rows.
        /// </summary>
        protected override bool primaryKeyIsSet() { return this.locid > 0; }
        protected override void deserialize<T>(string xml) { }
        /// <summary>
        /// Returns false with a null list when the collection is null or not ready. It throws
        /// ApplicationException for any row that is not ready, or any column missing a dataType,
        /// enumInt or name. It returns true only when at least one row produced a location.
        /// </summary>
        public static bool getListFromRowValColl( RowValueCollection rowValColl,  out List<NORMETOLocation> locList){
            locList = null;
            if (rowValColl == null || !rowValColl.ready()) return false;

            locList = new List<NORMETOLocation>();
            foreach (RowValue rowVal in rowValColl.rowValueList)
            {
                if (!rowVal.ready()) throw new ApplicationException();
                NORMETOLocation loc = new NORMETOLocation();
                for (int i = 0; i < rowVal.colValueList.Count; i++)
                {
                    SqlColumnValue colVal = rowVal.colValueList[i];
                    if (!colVal.dataType.HasValue || !colVal.enumInt.HasValue || String.IsNullOrEmpty(colVal.name)) throw new ApplicationException();
                    // An enumInt outside the enum, or Mi7Hl7LocationId, matches no case here and
                    // is ignored. Locid is unboxed as int, so any other boxed type throws.
                    NORMETOLocation.SqlTableFields test = (NORMETOLocation.SqlTableFields)colVal.enumInt;
                    switch (test)
                    { // convert from sql types to code types
                        case NORMETOLocation.SqlTableFields.Locid:
                            loc.locid = (int)colVal.value;
                            break;
                        case NORMETOLocation.SqlTableFields.Name:
                            loc.name = (string)colVal.value;
                            break;
                    }
                }
                    // Each ready row adds a location, even if none of its columns matched a case.
                    locList.Add(loc);
            }
            return (locList.Count > 0);
        }
        #region Comparer
        private class ComparerClasses
        {
            public class CompareLocid : IComparer<NORMETOLocation>
            {
                public int Compare(NORMETOLocation locA, NORMETOLocation locB) { return CompareStatic(locA, locB); }
                /// <summary>
                /// Orders by locid; a null argument throws.
                /// </summary>
                public static int CompareStatic(NORMETOLocation locA, NORMETOLocation locB) { return locA.locid.CompareTo(locB.locid); }
            }
            public class CompareMi7Hl7LocationId : IComparer<NORMETOLocation>
            {
                public int Compare(NORMETOLocation a, NORMETOLocation b) { return CompareStatic(a, b); }
                /// <summary>
                /// Compares the HL7 ids with NORMETOString.CompareNormal.
                /// </summary>
                public static int CompareStatic(NORMETOLocation a, NORMETOLocation b) { return NORMETOString.CompareNormal().Compare(a.mi7Hl7LocationId, b.mi7Hl7LocationId); }
            }
        }
        [NonSerialized]
        private static IComparer<NORMETOLocation> LocidComparer = null;
        /// <summary>
        /// Created on the first call and reused afterwards.
        /// </summary>
        public static IComparer<NORMETOLocation> CompareLocid()
        {
            if (LocidComparer == null) LocidComparer = new ComparerClasses.CompareLocid();
            return LocidComparer;
        }
        [NonSerialized]
        private static IComparer<NORMETOLocation> Mi7Hl7LocationIdComparer = null;
        public static IComparer<NORMETOLocation> CompareMi7Hl7LocationId() {
            if (Mi7Hl7LocationIdComparer == null) Mi7Hl7LocationIdComparer = new ComparerClasses.CompareMi7Hl7LocationId();
            return Mi7Hl7LocationIdComparer;
        }
        #endregion

        public class ListContainer : NORMETOObjectListContainer<NORMETOLocation> {
            /// <summary>
            /// The base container is created with the default DatabaseLocation value and two nulls.
            /// </summary>
            public ListContainer(): base(default(RensaFen.DatabaseLocation), null, null) { }

            /// <summary>
            /// Returns false without querying when the id list is null or empty. A null column
            /// collection means all columns from SqlColumnListStatic. All ids go into one IN
            /// condition on locid, and the result is whatever sqlSelect reports.
            /// </summary>
            public bool select(SqlColumnCollection colColl, List<int> insidList, ThreadWrapper bwWrap) {
                if (!ValneVo.NotNullOrEmpty<int>(insidList)) return false;
                if (colColl == null) colColl = new SqlColumnCollection(ValneVo.getNewList<SqlColumn>(SqlColumnListStatic));
                SqlQueryConditionCollection queryCondColl = new SqlQueryConditionCollection();
                SqlColumn column = null;
                // Finds the locid column by name using the same CompareName comparer the list was
                // sorted with.
                column = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), NORMETOLocation.SqlColumnListStatic, SqlColumn.CompareName());
                // The ints are converted to a list of objects because SqlColumnValue takes object
                // values.
                List<object> objValues = ListUtil.convertListToListOfObject<object>(insidList);
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(column, objValues), SqlQueryCondition.Operator.In));
                return this.sqlSelect(null, colColl, queryCondColl, false, bwWrap);
            }
        }
    }//end NORMETOLocation : NORMETOObject class
   
    public class Location_Settings { 
        [XmlAttribute("Color")]
        private Color color;
        public Color Color
        {
            get { return this.color; }
            set { this.color = value;}
        }

        public Location_Settings () {
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override Boolean Equals(object obj)
        {
            if (obj == null || !(obj is Location_Settings)) return false;
            return Equals(this, (Location_Settings)obj);
        }
        /// <summary>
        /// Only color is compared. System.Drawing.Color equality also checks how the color was
        /// made, so Color.Red and Color.FromArgb(255, 0, 0) compare unequal even though their ARGB
        /// values match.
        /// </summary>
        public static bool Equals(Location_Settings a, Location_Settings b) {
            if (a == null && b == null) return true;
            else if (a == null && b != null) return false;
            else if (a != null && b == null) return false;

            if (!object.Equals(a.color, b.color)) return false;

            return true;
        }
    }//end Location_Settings class
}
