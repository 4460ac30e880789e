/*
 * Reminder is a record kept in the "reminders" table, and it stores its id and day in the base
 * object's id and date. soempid does two jobs: the codes in ReminderType mark the kind of
 * reminder, and any other value is read as the employee who signed it off. owner_empid, urgent and
 * owner_group are not columns; they travel inside one XML string under the keys "a", "b" and "c",
 * built by writeXML and parsed by the full constructor. The getLVI overloads turn a reminder, a
 * frame order or a contact order into one list-view row, with optional columns and colors chosen
 * from type, due date and urgency.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using normeto.opti.utilities;
using NHapi.Base.Model;
using NHapi.Base.Util;
using ElteVel;

namespace normeto.libs
{
    [Serializable]
    public class Reminder : NORMETOObject
    {
        /// <summary>
        /// Exposes base.id as an int. An unset id reads as 0, and the long is narrowed by the cast.
        /// </summary>
        new public int remid
        {
            get
            {
                return !base.id.HasValue ? 0 : (int)base.id;
            }
            set
            {
                base.id = (long)value;
            }
        }

        /// <summary>
        /// Returns null when base.date is unset, otherwise a fresh nullable holding the same value.
        /// </summary>
        new public DateTime? day
        {
            get
            {
                DateTime? d;
                if (!base.date.HasValue)
                {
                    d = null;
                    return d;
                }
                else
                {
                    d = base.date;
                    return new DateTime?(d.Value);
                }
            }
            set
            {
                base.date = value;
            }
        }

        public int recid;
        public DateTime? signoff;
        /// <summary>
        /// Values that match a ReminderType code (0 or the listed negatives) give the reminder's
        /// kind. getColor and getLVI treat every other value as the id of the employee who signed
        /// the reminder off.
        /// </summary>
        public int soempid;
        public string text;
        /// <summary>
        /// owner_empid, owner_group and urgent have no column of their own. They are filled only
        /// from the XML string in the full constructor and written back only through writeXML.
        /// </summary>
        public int owner_empid;
        public string owner_group;
        public bool urgent;
        public DateTime? duedate;
        public DateTime? msgDateTime;

        // Should be Static because these cannot be seralized and in turn will not stored in this class in the Sqlite cache
        [NonSerialized]
        [XmlIgnore]
        private static List<SqlColumn> sqlColumnList;
        [NonSerialized]
        [XmlIgnore]
        private static bool sqlColumnList_isInit = false;
        /// <summary>
        /// Guards the one-time build of the shared column list, which all Reminder instances share.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private static readonly object sqlColumnList_lockObj = new object();

        public override string TableName
        {
            get
            {
                return "reminders";
            }
        }

        /// <summary>
        /// Builds the column list once, using a check, then the lock, then a second check. The
        /// second check stops a thread that waited on the lock from building the list again. The
        /// flag is set only after the list is filled and sorted. Every caller gets the same list
        /// object, so changing it affects every Reminder.
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                if (!Reminder.sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        if (!Reminder.sqlColumnList_isInit)
                        {
                            Reminder.sqlColumnList = new List<SqlColumn>();
                            Reminder.sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                    new SqlColumn("remid", SqlColumn.DataType.Int32),
                                    new SqlColumn("locid", SqlColumn.DataType.Int32),
                                    new SqlColumn("empid", SqlColumn.DataType.Int32),
                                    new SqlColumn("soempid", SqlColumn.DataType.Int32),
                                    new SqlColumn("acctid", SqlColumn.DataType.Int32),
                                    new SqlColumn("day", SqlColumn.DataType.Date),
                                    new SqlColumn("text", SqlColumn.DataType.String),
                                    new SqlColumn("signoff", SqlColumn.DataType.Time),
                                    new SqlColumn("recid", SqlColumn.DataType.Int32),
                                    new SqlColumn("rem_xml", SqlColumn.DataType.String),
                                    new SqlColumn("createdt", SqlColumn.DataType.DateTime),
                                    new SqlColumn("last_modified", SqlColumn.DataType.DateTime),
                                    new SqlColumn("reminders_due_date", SqlColumn.DataType.DateTime),
                                    new SqlColumn("msg_datetime", SqlColumn.DataType.DateTime)
                                }));
                            // The fourteen columns are kept sorted by name with
                            // SqlColumn.CompareName, not in the order written above.
                            normeto.opti.utilities.ValneVo.Sort(ref Reminder.sqlColumnList, SqlColumn.CompareName());

                            Reminder.sqlColumnList_isInit = true;
                        }
                    }

                }

                return Reminder.sqlColumnList;
            }
        }

        // Only so that it can be used with NORMETOObject variables.
        // Use SqlColumnListStatic to get the Sql Columns no need for an instance
        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                return SqlColumnListStatic;
            }
        }

        /// <summary>
        /// Maps a loaded column value onto a member by column name. Names not handled here, such as
        /// locid, empid and acctid, go to setBaseMemberFromSqlValue. "remid" must hold a boxed int,
        /// which then widens into the long id. "day" is cast to a non-nullable DateTime, so it
        /// needs a value, while the other date columns accept null.
        /// </summary>
        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            switch (col.name)
            {
                case "remid":
                    base.id = (int)colVal.value;
                    break;

                case "day":
                    base.date = (DateTime)colVal.value;
                    break;

                case "text":
                    this.text = (string)colVal.value;
                    break;

                case "signoff":
                    this.signoff = (DateTime?)colVal.value;
                    break;

                case "soempid":
                    this.soempid = (int)colVal.value;
                    break;

                case "recid":
                    this.recid = (int)colVal.value;
                    break;

                case "rem_xml":
                    // This stores only the raw string. owner_empid, urgent and owner_group are not
                    // parsed from it here.
                    this.xml = (string)colVal.value;
                    break;

                case "createdt":
                    this.createdDateTime = (DateTime?)colVal.value;
                    break;

                case "last_modified":
                    this.lastModifiedDateTime = (DateTime?)colVal.value;
                    break;

                case "reminders_due_date":
                    this.duedate = (DateTime?)colVal.value;
                    break;

                case "msg_datetime":
                    this.msgDateTime = (DateTime?)colVal.value;
                    break;

                default:
                    base.setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        /// <summary>
        /// Only a positive remid counts as set, so an unset id (read as 0) and any negative id
        /// report false.
        /// </summary>
        protected override bool primaryKeyIsSet()
        {
            return this.remid > 0;
        }

        protected override void deserialize<T>(string xml)
        {
        }

        public static string multiemp = "Multiple Employees";
        public static string anyemp = "Any Employee";
        public static int empIDForGroup = -413;
        //reminder types
        public enum ReminderType : int {
            Announcement = -1,
            Important = -2,
            SignOff = 0,
            KeepActive = -3,
            WebMessage = -4,
            WebMessageRequireResponse = -5
        };
        //logging types
        public enum LogType : int { Created=1, TextChanged=2, SignedOff=3, UnsignedOff=4, SignOffEmpChange=5, OwnerChange=6, PatientChange=7, Deleted=8,
        RecIdChanged=9, ReSignedOff=10, OwnerGroupChange=11 };

        /// <summary>
        /// getColor reads these shared fields each time it is called, so assigning one changes the
        /// color for every reminder shown afterward.
        /// </summary>
        public static Color SignOffColor = Color.Red;
        public static Color KeepActiveColor = Color.Blue;
        public static Color WebMessageColor = Color.Orange;
        public static Color WebMessageRequiresRespColor = Color.Purple;
        public static Color CompletedColor = Color.Green;
        public static Color DueColor = Color.DarkOrange;
        public static Color DuePastColor = Color.DarkGoldenrod;

        /// <summary>
        /// Hides a base member of the same name and forwards to createdDateTime, so code using the
        /// column-style name reaches the base storage.
        /// </summary>
        public new DateTime? createdt
        {
            get
            {
                return this.createdDateTime;
            }
            set
            {
                this.createdDateTime = value;
            }
        }

        public new DateTime? last_modified
        {
            get
            {
                return this.lastModifiedDateTime;
            }
            set
            {
                this.lastModifiedDateTime = value;
            }
        }

        public Reminder()
        {
        }

        /// <summary>
        /// Owner fields come from the xml argument using keys "a", "b" and "c", the same keys
        /// writeXML produces. This lets Clone round-trip them.
        /// </summary>
        public Reminder(int _remid, DateTime? _day, string _text, DateTime? _signoff, int _soempid, DateTime? _duedate,
            int _recid, int _acctid, int _locid, int empid, string xml, DateTime? _createdt, DateTime? _last_modified, DateTime? msgDateTime)
            : this()
        {
            this.remid = _remid;
            this.day = _day;
            this.text = _text;
            this.signoff = _signoff;
            this.duedate = _duedate;
            this.soempid = _soempid;
            this.recid = _recid;
            this.acctid = _acctid;
            this.locid = _locid;
            this.empid = empid;
            this.owner_empid = CNIcomponent.getIntFromXML(xml, "a");
            this.urgent = CNIcomponent.getBoolFromXML(xml, "b");
            this.owner_group = CNIcomponent.getStrFromXML(xml, "c");

            this.createdt = _createdt;
            this.last_modified = _last_modified;
            this.msgDateTime = msgDateTime;
        }

        /// <summary>
        /// A reminder is identified by its single id value.
        /// </summary>
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                var IdList = new List<NORMETOObjectIdentifier>();
                IdList.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.id));
                return IdList;
            }
        }

        public override int GetHashCode()
        {
            return this.BaseGetHashCode();
        }

        /// <summary>
        /// Null and non-Reminder arguments are unequal. A Reminder is compared through a
        /// NORMETOObject-typed call; the static Equals(Reminder, Reminder) below is a separate
        /// entry point.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (!(obj is Reminder))
            {
                return false;
            }
            else
            {
                return this.Equals((NORMETOObject)(Reminder)obj);
            }
        }

        /// <summary>
        /// Compares the reminder's own fields in order, then hands over to NORMETOObject.Equals for
        /// the base fields. Two nulls are equal, and one null against one non-null is unequal. The
        /// nullable dates use object.Equals, so two null dates match.
        /// </summary>
        public static bool Equals(Reminder a, Reminder b)
        {
            // Handles the case where values might be null
            if (a == null && b == null)
            {
                return true;
            }
            else if (a == null && b != null || a != null && b == null)
            {
                return false;
            }
            else if (!a.recid.Equals(b.recid))
            {
                return false;
            }
            else if (!object.Equals(a.signoff, b.signoff))
            {
                return false;
            }
            else if (!a.soempid.Equals(b.soempid))
            {
                return false;
            }
            else if (!string.Equals(a.text, b.text))
            {
                return false;
            }
            else if (!a.owner_empid.Equals(b.owner_empid))
            {
                return false;
            }
            else if (!a.owner_group.Equals(b.owner_group))
            {
                return false;
            }
            else if (!a.urgent.Equals(b.urgent))
            {
                return false;
            }
            else if (!object.Equals(a.duedate, b.duedate))
            {
                return false;
            }
            else if (!object.Equals(a.msgDateTime, b.msgDateTime))
            {
                return false;
            }
            else
            {
                return NORMETOObject.Equals(a, b);
            }
        }

        /// <summary>
        /// A null or non-Reminder source is ignored without error. Otherwise the id is copied and
        /// partialClone is false.
        /// </summary>
        public override void Copy(NORMETOObject source)
        {
            if (source == null || !(source is Reminder))
            {
                return;
            }

            Copy((Reminder)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Reminder))
            {
                return;
            }

            Copy((Reminder)source, copyId, partialClone);
        }

        /// <summary>
        /// Copies the reminder's own fields directly. copyId and partialClone only affect what
        /// BaseCopy does with the base fields.
        /// </summary>
        public virtual void Copy(Reminder source, bool copyId, bool partialClone)
        {
            if (source == null)
            {
                return;
            }

            this.recid = source.recid;
            this.signoff = source.signoff;
            this.soempid = source.soempid;
            this.text = source.text;
            this.owner_empid = source.owner_empid;
            this.owner_group = source.owner_group;
            this.urgent = source.urgent;
            this.duedate = source.duedate;
            this.msgDateTime = source.msgDateTime;

            base.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// Picks the row color from soempid. Announcement and Important use the system WindowText
        /// color. Any value not in ReminderType, such as an employee id of 57, gives
        /// CompletedColor.
        /// </summary>
        public Color getColor()
        {
            if (soempid == (int)ReminderType.SignOff) return Reminder.SignOffColor; //need sign off
            else if (soempid == (int)ReminderType.KeepActive) return Reminder.KeepActiveColor; //need to be sticky
            else if ((soempid == (int)ReminderType.Announcement) || (soempid == (int)ReminderType.Important))//an announcement
                return System.Drawing.SystemColors.WindowText;
            else if (soempid == (int)ReminderType.WebMessage) return Reminder.WebMessageColor; //web required signoff
            else if (soempid == (int)ReminderType.WebMessageRequireResponse) return Reminder.WebMessageRequiresRespColor;

            else return Reminder.CompletedColor; // already signed off
        }

        public string writeXML()
        {
            // The three fragments are simply concatenated. The constructor reads them back by key,
            // so their order does not matter there.
            return CNIcomponent.makexml(owner_empid, "a") + CNIcomponent.makexml(urgent, "b") + CNIcomponent.makexml(owner_group, "c");
        }

        public Reminder Clone()
        {
            // Rebuilds the owner fields through writeXML and the constructor instead of copying
            // them field by field.
            return new Reminder(remid, day, text, signoff, soempid, duedate, recid, acctid, locid, empid, writeXML(), createdt, last_modified, msgDateTime);
        }

        public string get_Text()
        {
            string tmp = "";
            // When day does not display the same as today, the text gets a "M/dd " prefix. A day
            // of March 5 gives "3/05 " before the text.
            if (!NORMETOAdmin.displayDate(day).Equals(NORMETOAdmin.displayDate(DateTime.Today)))
            {
                tmp = (day == null ? "" : day.Value.ToString("M/dd "));
            }
            return tmp + text;
        }

        /// <summary>
        /// With useIndex, nine slots are pre-allocated at fixed positions: text, owner, signer,
        /// due, created, modified, account, assigner, index. Without it, values are appended in
        /// that order, and optional columns are left out, so later columns shift left. A leading
        /// date column is added in that mode only when displayDate is null.
        /// </summary>
        public static System.Windows.Forms.ListViewItem getLVI(Reminder rem, string patname, int index, Employee[] emps, 
            DateTime? displayDate, bool dispCreate, bool dispLM, bool dispAcctid, string assignEmp, bool useIndex)
        {
            System.Windows.Forms.ListViewItem retval;
            List<string> s = new List<string>();
            if (useIndex)
                s.AddRange(new string[9]);
            if (displayDate == null)
            {
                if (!useIndex)
                    s.Add(normeto.libs.NORMETOAdmin.displayDate(rem.day));
                else
                    s[0] = normeto.libs.NORMETOAdmin.displayDate(rem.day);
            }

            System.Text.StringBuilder listViewItem1_Text = new System.Text.StringBuilder();
            System.Drawing.Font fontStyle;
            System.Drawing.Color backColor = rem.getColor();
            System.Drawing.Color foreColor = System.Drawing.SystemColors.Window;

            if (patname != null && !patname.Equals(""))
                listViewItem1_Text.Append(patname + ": ");

            listViewItem1_Text.Append(rem.text);
            // Line breaks become spaces so the text fits on one row.
            listViewItem1_Text.Replace('\r', ' ');
            listViewItem1_Text.Replace('\n', ' ');

            if (useIndex)
                s[0] = listViewItem1_Text.ToString();
            else
                s.Add(listViewItem1_Text.ToString());

            // The owner column prefers the group name, then the employee for owner_empid, and is
            // otherwise empty.
            if (!string.IsNullOrWhiteSpace(rem.owner_group))
            {
                if (useIndex)
                    s[1] = rem.owner_group;
                else
                    s.Add(rem.owner_group);
            }
            else if (rem.owner_empid != 0)
            {
                if (useIndex)
                    s[1] = Employee.getEmpString(emps, rem.owner_empid);
                else
                    s.Add(Employee.getEmpString(emps, rem.owner_empid));
            }
            else
            {
                if (useIndex)
                    s[1] = "";
                else
                    s.Add("");
            }

            // Each known kind leaves the signer column empty and sets the font. Regular is used
            // only for Announcement; the other known kinds are bold.
            if (rem.soempid == (int)ReminderType.Announcement)   //an announcement
            {
                if (useIndex)
                    s[2] = "";
                else
                    s.Add("");
                fontStyle = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
            else if (rem.soempid == (int)ReminderType.Important)
            {
                if (useIndex)
                    s[2] = "";
                else
                    s.Add("");
                fontStyle = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
            else if (rem.soempid == (int)ReminderType.KeepActive)
            {
                // This runs only when displayDate has a value. That means the appended list has no
                // leading date column, so s[0] is the text that gets the day prefix.
                if (displayDate.HasValue && !normeto.libs.NORMETOAdmin.displayDate(rem.day).Equals(normeto.libs.NORMETOAdmin.displayDate(displayDate)))
                {
                    s[0] = (rem.day.HasValue ? rem.day.Value.ToString("M/dd") + ": " : "") + s[0];
                }

                if (useIndex)
                    s[2] = "";
                else
                    s.Add("");
                fontStyle = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
            else if (rem.soempid == (int)ReminderType.WebMessage) // web reminder display
            {
                s[0] = "WEB:" + s[0];

                if (useIndex)
                    s[2] = "";
                else
                    s.Add("");
                fontStyle = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
            else if (rem.soempid == (int)ReminderType.WebMessageRequireResponse) // web-message (with sign-off)
            {
                s[0] = "WEB Sign Off:" + s[0];
                if (displayDate.HasValue && !normeto.libs.NORMETOAdmin.displayDate(rem.day).Equals(normeto.libs.NORMETOAdmin.displayDate(displayDate)))
                {
                    s[0] = rem.day.Value.ToString("M/dd") + ": " + s[0];
                }
                if (useIndex)
                    s[2] = "";
                else
                    s.Add("");
                fontStyle = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
            else if (rem.soempid == (int)ReminderType.SignOff)
            {
                if (useIndex)
                    s[2] = "";
                else
                    s.Add("");
                fontStyle = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            }
            else
            {
                if (useIndex)
                    s[2] = Employee.getEmpString(emps, rem.soempid);
                else
                    s.Add(Employee.getEmpString(emps, rem.soempid));
                fontStyle = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Strikeout,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                backColor = System.Drawing.Color.Green;
            }

            // Only the calendar dates are compared. Due today gives DueColor, due earlier gives
            // DuePastColor, and a later due date keeps the color chosen above. For example, a
            // reminder due yesterday gets DarkGoldenrod.
            if (rem.duedate != null)
            {
                DateTime NORMETOSoftDt = new DateTime(rem.duedate.Value.Year, rem.duedate.Value.Month, rem.duedate.Value.Day);
                DateTime NORMETOTodayDt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                if (NORMETOSoftDt == NORMETOTodayDt) backColor = Reminder.DueColor;
                else if (NORMETOSoftDt < NORMETOTodayDt) backColor = Reminder.DuePastColor;

                if (useIndex)
                    s[3] = rem.duedate.Value.ToString("MM/dd/yyyy");
                else
                    s.Add(rem.duedate.Value.ToString("MM/dd/yyyy"));
            }
            else
            {
                if (useIndex)
                    s[3] = string.Empty;
                else
                    s.Add(string.Empty);
            }

            // Runs after the due-date check, so urgency wins and sets the color pair to White and
            // Red.
            if (rem.urgent)
            {
                backColor = Color.White;
                foreColor = Color.Red;
            }

            if (dispCreate)
            {
                string createDate = "";
                if (rem.createdt != null)
                {
                    // displayDate must have a value whenever createdt is set. Creation on the
                    // shown day prints only the time; any other day prints "MM/dd h:mm tt".
                    if (((DateTime)displayDate).Date.Equals(((DateTime)rem.createdt).Date))
                        createDate = normeto.libs.NORMETOAdmin.displayTime(rem.createdt);
                    else
                        createDate = ((DateTime)rem.createdt).ToString("MM/dd h:mm tt");
                }

                if (useIndex)
                    s[4] = createDate;
                else
                    s.Add(createDate);
            }

            if (dispLM)
            {
                string lastmod = "";
                if (rem.last_modified != null)
                {
                    // Compared against the reminder's own day, which must be set whenever
                    // last_modified is set.
                    if (((DateTime)rem.day).Date == ((DateTime)rem.last_modified).Date)
                        lastmod = normeto.libs.NORMETOAdmin.displayTime(rem.last_modified);
                    else
                        lastmod = ((DateTime)rem.last_modified).ToString("MM/dd h:mm tt");
                }

                if (useIndex)
                    s[5] = lastmod;
                else
                    s.Add(lastmod);

            }

            if (dispAcctid)
            {
                string acct = "";
                // An account id of zero or less shows as an empty cell.
                if (rem.acctid > 0)
                    acct = rem.acctid.ToString();

                if (useIndex)
                    s[6] = acct;
                else
                    s.Add(acct);
            }

            if (!useIndex)
            {
                s.Add(assignEmp);
                s.Add(index.ToString());
            }
            else
            {
                s[7] = assignEmp;
                s[8] = index.ToString();
            }

            retval = new System.Windows.Forms.ListViewItem(s.ToArray(), -1, backColor, foreColor, fontStyle);
            // Tag carries the reminder itself, so a selected row leads back to its object.
            retval.Tag = rem;
            return retval;
        }

        /// <summary>
        /// Builds a fixed-style row for a frame order, with columns in the same order as the
        /// appended mode of the reminder overload. The owner, signer, due and modified cells stay
        /// empty. The created cell shows fpd.day.
        /// </summary>
        public static System.Windows.Forms.ListViewItem getLVI(FramePageData fpd, string patname, int index, Employee[] emps, DateTime? displayDate, bool dispCreate, bool dispLM, bool dispAcctid, bool dispAssignBy)
        {
            System.Windows.Forms.ListViewItem retval;
            System.Drawing.Color backColor = Color.Tomato;
            System.Drawing.Color foreColor = Color.White;
            List<string> s = new List<string>();

            if (displayDate == null)
                s.Add(normeto.libs.NORMETOAdmin.displayDate(fpd.day));

            System.Text.StringBuilder listViewItem1_Text = new System.Text.StringBuilder();

            if (patname != null && !patname.Equals(""))
                listViewItem1_Text.Append(patname + ": ");

            listViewItem1_Text.Append("Frame Order ready for notification. [status:" + fpd.status + "]");

            s.Add(listViewItem1_Text.ToString());
            s.Add("");
            System.Drawing.Font fontStyle = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            s.Add("");
            s.Add(string.Empty);
            if (dispCreate) s.Add(normeto.libs.NORMETOAdmin.displayDate(fpd.day));
            if (dispLM) s.Add("");
            if (dispAcctid)
            {
                s.Add(fpd.acctid.ToString());
            }

            if (dispAssignBy)
            {
                string assgnBy = "";
                AuditLog_RecordAction.AddWrapper wrapper = null;
                Frame_Log[] logs = NORMETOAdmin.Admin.getFrameLog(fpd.fpid, fpd.acctid, out wrapper);
                // Walks the log from the end of the array backwards and takes the employee of the
                // first Created, OwnerChange or OwnerGroupChange entry. If none matches, the cell
                // stays empty.
                for (int i = logs.Length - 1; i > -1; i--)
                {
                    Reminder.LogType tp = ((LogType)logs[i].type);
                    if (tp.Equals(Reminder.LogType.Created) || tp.Equals(Reminder.LogType.OwnerChange) || tp.Equals(Reminder.LogType.OwnerGroupChange))
                    {
                        assgnBy = Employee.getEmpString(emps, logs[i].empid);
                        break;

                    }
                }
                s.Add(assgnBy);
            }

            s.Add(index.ToString());
            retval = new System.Windows.Forms.ListViewItem(s.ToArray(), -1, backColor, foreColor, fontStyle);
            retval.Tag = fpd;
            return retval;
        }

        /// <summary>
        /// Same row layout as the frame-order overload, filled from a contact order. The created
        /// cell uses createDT, and the assigner comes from the contact log.
        /// </summary>
        public static System.Windows.Forms.ListViewItem getLVI(ContactOrder co, string patname, int index, Employee[] emps, DateTime? displayDate, bool dispCreate, bool dispLM, bool dispAcctid, bool dispAssignBy)
        {
            System.Windows.Forms.ListViewItem retval;
            System.Drawing.Color backColor = Color.Tomato;
            System.Drawing.Color foreColor = Color.White;
            List<string> s = new List<string>();

            if (displayDate == null)
                s.Add(normeto.libs.NORMETOAdmin.displayDate(co.orderDt));

            System.Text.StringBuilder listViewItem1_Text = new System.Text.StringBuilder();

            if (patname != null && !patname.Equals(""))
                listViewItem1_Text.Append(patname + ": ");
            listViewItem1_Text.Append("Contact Order ready for notification. [status:" + co.status + "]");

            s.Add(listViewItem1_Text.ToString());
            s.Add("");
            System.Drawing.Font fontStyle = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Bold,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            s.Add("");
            s.Add("");
            if (dispCreate) s.Add(normeto.libs.NORMETOAdmin.displayDate(co.createDT));
            if (dispLM) s.Add("");
            if (dispAcctid)
            {
                s.Add(co.acctid.ToString());
            }

            if (dispAssignBy)
            {
                string assgnBy = "";
                AuditLog_RecordAction.AddWrapper wrapper = null;
                Frame_Log[] logs = NORMETOAdmin.Admin.getContactLog(co.fpid, co.acctid, out wrapper);
                // Scans backwards through the log as the frame overload does, so the last matching
                // entry in array order names the assigner.
                for (int i = logs.Length - 1; i > -1; i--)
                {
                    Reminder.LogType tp = ((LogType)logs[i].type);
                    if (tp.Equals(Reminder.LogType.Created) || tp.Equals(Reminder.LogType.OwnerChange) || tp.Equals(Reminder.LogType.OwnerGroupChange))
                    {
                        assgnBy = Employee.getEmpString(emps, logs[i].empid);
                        break;

                    }
                }
                s.Add(assgnBy);
            }

            s.Add(index.ToString());
            retval = new System.Windows.Forms.ListViewItem(s.ToArray(), -1, backColor, foreColor, fontStyle);
            retval.Tag = co;
            return retval;
        }

        /// <summary>
        /// A non-empty val is returned unchanged. An empty val gives the LogType name, so (3, "")
        /// returns "SignedOff", and a number with no name, such as 42, returns "42".
        /// </summary>
        public static string getLogHelp(int num, string val)
        {
            Reminder.LogType t = (Reminder.LogType)num;

            if (val.Equals(""))
                return t.ToString();
            else
                return val;
        }
    }
}
