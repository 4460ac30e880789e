/*
 * Represents a contact-lens order built on FrameOrder. It holds status, reorder, deletion,
 * last-updated and dispensed values as members, and keeps per-eye quantities, product types, ship
 * location and the CL page as tags inside the xml string. Equality compares the five members added
 * here and then defers to FrameOrder.Equals, and every Copy overload funnels into the typed Copy,
 * which copies those members before the base ones. For the database it maps to the table
 * "contorders", builds its column list once under a lock, and fills its own columns in
 * setMemberFromSqlValue while passing the others to the base class.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace normeto.libs
{
    [Serializable]
    public class ContactOrder : FrameOrder, IEquatable<ContactOrder>, ICloneable
    {
        public string status;
        public DateTime? reorderDate;
        /// <summary>
        /// Loaded from the "cldeleted" column, and set to false when that value is missing or not a
        /// bool.
        /// </summary>
        public bool deleted;
        public DateTime? lastUpdatedDate;
        /// <summary>
        /// Filled from the "dispensed_date" column. getDispensedDate reads tag "n" from xml
        /// instead, so the two are separate sources.
        /// </summary>
        public DateTime? dispensedDate;


        /// <summary>
        /// getShipLocation produces these values from tag "s".
        /// </summary>
        public enum shipLocation { shipUnknown, shipOffice, shipPatient, shipBilling }

        //////////////////////////////////////////////////
        // CONSTRUCTORS
        //////////////////////////////////////////////////
        #region CONSTRUCTORS
        public ContactOrder()
        {
        }

        /// <summary>
        /// dispensedDate is not set here and stays null until it is copied or loaded from SQL.
        /// </summary>
        public ContactOrder(int acctid, int fpid, DateTime? orderDt, DateTime? dueDT, string xml, 
            DateTime? createDT, string status, int locid, DateTime? _reorderDate, bool deleted, DateTime? lastUpdatedDate)
            : base(acctid, fpid, orderDt, dueDT, xml, createDT)
        {
            this.status = status;
            this.locid = locid;
            reorderDate = _reorderDate;
            this.deleted = deleted;
            this.lastUpdatedDate = lastUpdatedDate;
        }
        #endregion CONSTRUCTORS
        //////////////////////////////////////////////////
        // CLASS METHODS
        //////////////////////////////////////////////////
        #region CLASS METHODS
        #region System.Interface Members
        public object Clone()
        {
            // Makes a shallow copy, so reference-type members refer to the same objects as the
            // original.
            return base.MemberwiseClone();
        }


        /// <summary>
        /// The five members added in this class are not part of the hash input at this level.
        /// </summary>
        public override int GetHashCode()
        {
            return base.BaseGetHashCode();
        }

        /// <summary>
        /// Returns false for null or for any object that is not a ContactOrder.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is ContactOrder))
                return false;
            return Equals((ContactOrder)obj);
        }

        public bool Equals(ContactOrder other)
        {
            if (other == null)
                return false;
            else
                return ContactOrder.Equals(this, other);
        }

        /// <summary>
        /// Two nulls compare equal and exactly one null compares unequal. Members are compared with
        /// object.Equals, so two null dates are equal, and FrameOrder.Equals decides only when
        /// status, reorderDate, deleted, lastUpdatedDate and dispensedDate all match.
        /// </summary>
        public static bool Equals(ContactOrder a, ContactOrder b)
        {
            if (a == null && b == null)
                return true;
            else if ((a != null && b == null) || (a == null && b != null))
                return false;
            else if (!object.Equals(a.status, b.status))
                return false;
            else if (!object.Equals(a.reorderDate, b.reorderDate))
                return false;
            else if (!object.Equals(a.deleted, b.deleted))
                return false;
            else if (!object.Equals(a.lastUpdatedDate, b.lastUpdatedDate))
                return false;
            else if (!object.Equals(a.dispensedDate, b.dispensedDate))
                return false;
            else
                return FrameOrder.Equals(a, b);
        }

        /// <summary>
        /// A null source or one that is not a ContactOrder is ignored silently. Otherwise this
        /// copies with copyId true and partialClone false.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !((object)source is ContactOrder))
                return;

            this.Copy((ContactOrder)(object)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !((object)source is ContactOrder))
                return;

            this.Copy((ContactOrder)(object)source, copyId, partialClone);
        }

        /// <summary>
        /// The members of this class are copied first, and then the base copy runs with the same
        /// flags.
        /// </summary>
        public virtual void Copy(ContactOrder source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;


            this.status = source.status;
            this.reorderDate = source.reorderDate;
            this.deleted = source.deleted;
            this.lastUpdatedDate = source.lastUpdatedDate;
            this.dispensedDate = source.dispensedDate;

            base.Copy((FrameOrder)source, copyId, partialClone);                       
        }
        #endregion



        /// <summary>
        /// Tag "s" values "1", "2" and "3" map to office, patient and billing, and any other value,
        /// including a missing tag, gives shipUnknown.
        /// </summary>
        public shipLocation getShipLocation()
        {
            string a = this.getValue("s");
            if ("1".Equals(a))
                return shipLocation.shipOffice;
            if ("2".Equals(a))
                return shipLocation.shipPatient;
            if ("3".Equals(a))
                return shipLocation.shipBilling;
            return shipLocation.shipUnknown;
        }

        /// <summary>
        /// When rxxml is null the order's own xml is used. Each tag in data whose lookup is not
        /// null is appended after lab with a space, and the result is trimmed. For example, lab
        /// "Lab" with data {"a","b"}, where "a" is "X" and "b" returns null, gives "Lab X".
        /// </summary>
        public virtual string addNotes(string[] data, string lab, string rxxml)
        {
            if (rxxml == null) rxxml = xml;
            StringBuilder sb = new StringBuilder();
            if (lab != null) sb.Append(lab);
            for (int i = 0; i < data.Length; i++)
            {
                string s = CNIcomponent.getStrFromXML(rxxml, data[i]);
                if (s != null) sb.Append(" " + s);
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// For the right eye it joins tags e and g, which setQuant and setProductType write for od;
        /// otherwise it joins f and h.
        /// </summary>
        public string getOrderBoxType(bool od)
        {
            if (od)
                return getValue("e") + " "+getValue("g");
            else
                return getValue("f") + " "+getValue("h");
        }




        /// <summary>
        /// Reads the value "CL", takes the element named "CL" plus the xml page number from it
        /// (page 2 gives "CL2"), and returns "&lt;a&gt; &lt;OD summary&gt; // &lt;OS summary&gt;".
        /// </summary>
        public virtual string getSummary()
        {
            string sTemp = getValue("CL");
            string clxml = CNIcomponent.getStrFromXML(sTemp, "CL" + CNIcomponent.getIntFromXML(xml, "page").ToString());
            return getValue("a") + " " + MedComp.getCLSummary(clxml, MedComp.eyeType.OD) + " // " + MedComp.getCLSummary(clxml, MedComp.eyeType.OS);
        }

        /// <summary>
        /// Only the order date is shown, formatted by NORMETOAdmin.displayDate.
        /// </summary>
        public override string ToString()
        {
            return NORMETOAdmin.displayDate(orderDt);
        }

        /// <summary>
        /// xml is replaced with the updated string: od writes tag "e", otherwise tag "f".
        /// </summary>
        public void setQuant(int quant, bool od)
        {
            if (od)
                xml = CNIcomponent.updateXML(xml, "e", quant.ToString());
            else
                xml = CNIcomponent.updateXML(xml, "f", quant.ToString());
        }

        public int getQuant(bool od)
        {
            if (od)
                return CNIcomponent.getIntFromXML(xml, "e");
            return CNIcomponent.getIntFromXML(xml, "f");
        }

        /// <summary>
        /// Unlike getSummary, this reads "CL" plus the page number straight from xml, so page 3
        /// reads "CL3".
        /// </summary>
        public string getCLXML()
        {
            int page = CNIcomponent.getIntFromXML(xml, "page");
            return CNIcomponent.getStrFromXML(xml, "CL" + page.ToString());
        }

        public void setProductType(string val, bool od)
        {
            if (od)
                xml = CNIcomponent.updateXML(xml, "g", val);
            else
                xml = CNIcomponent.updateXML(xml, "h", val);
        }

        /// <summary>
        /// The date is parsed from tag "n" using the format MM/dd/yyyy.
        /// </summary>
        public DateTime? getDispensedDate()
        {
            return CNIcomponent.getDateFromXML(xml, "n", "MM/dd/yyyy");
        }

        /// <summary>
        /// A null or empty array gives an empty list. Each order becomes a Record built from its
        /// order date, the order itself, its acctid and its locid.
        /// </summary>
        public static List<Record> ToRecords(ContactOrder[] coArr)
        {
            List<Record> records = new List<Record>();
            if (NORMETOArray.NotNullOrEmpty(coArr))
            {
                foreach (ContactOrder o in coArr)
                    records.Add(new Record(o.orderDt, o, o.acctid, null, o.locid));
            }
            return records;
        }
        #endregion CLASS METHODS

        #region NORMETO OVERRIDE METHODS
        //////////////////////////////////////////////////
        // NORMETO OVERRIDE METHODS
        //////////////////////////////////////////////////
        #region Database support methods/members
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        /// <summary>
        /// Set only after the list is fully built and sorted, so the unlocked first check never
        /// returns a partially filled list.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        public override string TableName
        {
            get
            {
                return "contorders";
            }
        }


        /// <summary>
        /// Uses double-checked locking so the list is built once. It holds the FrameOrder columns
        /// plus six of its own, sorted by name with SqlColumn.CompareName. The "locid" column has
        /// no case in setMemberFromSqlValue, so it is handled by the base class.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                if (!sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();
                            sqlColumnList.AddRange(FrameOrder.SqlColumnListStatic);
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] 
                            {
                                new SqlColumn("status", SqlColumn.DataType.String), 
                                new SqlColumn("reorderdate", SqlColumn.DataType.DateTime),
                                new SqlColumn("cldeleted", SqlColumn.DataType.Bool),
                                new SqlColumn("last_updated", SqlColumn.DataType.DateTime),
                                new SqlColumn("locid", SqlColumn.DataType.Int32),
                                new SqlColumn("dispensed_date", SqlColumn.DataType.DateTime) 
                            }));
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());
                            sqlColumnList_isInit = true;
                        }
                    }
                }
                return ContactOrder.sqlColumnList;
            }
        }

        /// <summary>
        /// Every instance gets the same shared list object, so any change to it affects all
        /// ContactOrder instances.
        /// </summary>
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                return SqlColumnListStatic;
            }
        }

        /// <summary>
        /// A new list is built on each call, holding acctid first and then fpid, both as Id
        /// identifiers.
        /// </summary>
        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                List<NORMETOObjectIdentifier> list = new List<NORMETOObjectIdentifier>();
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.acctid));
                list.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.fpid));
                return list;
            }
        }

        /// <summary>
        /// Each handled column sets its member and returns without calling the base class. A null
        /// or wrongly typed value sets the member to null, or to false for "cldeleted", and
        /// unmatched columns fall through to the base method.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "status":
                    if (colVal.value != null && colVal.value is String)
                        this.status = (String)colVal.value;
                    else
                        this.status = null;
                    return;
                case "reorderdate":
                    if (colVal.value != null && colVal.value is DateTime)
                        this.reorderDate = (DateTime)colVal.value;
                    else
                        this.reorderDate = null;
                    return;
                case "cldeleted":
                    if (colVal.value != null && colVal.value is bool)
                        this.deleted = (bool)colVal.value;
                    else
                        this.deleted = false;
                    return;
                case "last_updated":
                    if (colVal.value != null && colVal.value is DateTime)
                        this.lastUpdatedDate = (DateTime)colVal.value;
                    else
                        this.lastUpdatedDate = null;
                    return;
                case "dispensed_date":
                    if (colVal.value != null && colVal.value is DateTime)
                        this.dispensedDate = (DateTime)colVal.value;
                    else
                        this.dispensedDate = null;
                    return;
                default:
                    break;
            }
            base.setMemberFromSqlValue(col, colVal);
        }
        #endregion Database support methods/members

        protected override void deserialize<T>(string xml)
        {
        }
        #endregion NORMETO OVERRIDE METHODS
    }
}
