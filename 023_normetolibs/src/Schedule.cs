/*
 * Models a single appointment or schedule block and moves it between object form, a packed XML
 * column, SQL rows and iCalendar text. Most appointment detail travels inside one XML string:
 * writeXML packs it under short tags, and the XML constructor or setMembersFromXml unpacks the
 * same tags. Row loading is two-phase: setMemberFromSqlValue copies each column, then
 * getFromRowValPost expands the XML once the whole row is in. Writing goes through
 * getBaseSqlValues and then getDerivedSqlValues, which stamps lastModifiedDate before packing the
 * XML. The static helpers parse billing-code XML held in type, rewrite phone lines in the notes,
 * and map type codes and marketing JSON to display text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

using normeto.opti.allscript;

using normeto.opti.utilities;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;

namespace normeto.libs
{
    /// <summary>
    /// A serializable appointment record. Fields marked XmlIgnore are filled only from their own
    /// SQL columns by setMemberFromSqlValue, and guiEquals, Equals and Copy each work on a
    /// different subset of the members.
    /// </summary>
    [Serializable]
    public class Schedule : NORMETOObject
    {
        public string alerts;
        public bool cancelled;
        public bool deleted;
        /// <summary>
        /// Length of the appointment in minutes; getEndTime, getEndDateTime and getTime add it with
        /// AddMinutes to the start.
        /// </summary>
        public int duration;
        /// <summary>
        /// Filled from the eppointid column, from the _eppointid constructor argument, or from the
        /// eppointid argument of the full constructor. getLogHelp's ExternalID entry reports
        /// changes to it.
        /// </summary>
        public int externalid;
        /// <summary>
        /// Packed under XML tag "x" and compared by guiEquals like the other flags.
        /// </summary>
        public bool eppointpre;
        public bool flag;
        public bool flag2;
        public string initals;
        /// <summary>
        /// Written to and read from the reschedid column. getLogHelp reports changes to it under
        /// the Recurring kind.
        /// </summary>
        public int reschedid;
        public bool showed;
        public bool signedout;
        /// <summary>
        /// Accumulated minutes between sign-in and sign-out. SignOut adds to it and never resets
        /// it, so repeated sign-outs sum up.
        /// </summary>
        public int signedoutMin;
        /// <summary>
        /// Small XML blob that holds the sign-in time under "si" and the sign-out time under "so".
        /// SignIn and SignOut update it, and the getSigned*DateTime methods read it.
        /// </summary>
        public string status_xml;
        /// <summary>
        /// XML that writeXML packs under tag "y". isOnlineAppt reads its "ea1" flag.
        /// </summary>
        public string easyappt_xml;
        /// <summary>
        /// Holds billing-code XML whose entries sit under numbered tags 0, 1, 2 and so on, each
        /// with child "a" for the code and "b" for the description. Rslip and the getBilling*
        /// helpers parse it.
        /// </summary>
        public string type;
        /// <summary>
        /// Raw appointment-type code. Read it through Typec, which clamps negative values to zero.
        /// </summary>
        private int typec;
        public bool updated;
        /// <summary>
        /// JSON object text keyed by SchedMarketing id. getSchedMarketing turns it into display
        /// text.
        /// </summary>
        public string marketing;
        /// <summary>
        /// Marks a record as already persisted. XML parsing can only raise it to true, and
        /// setAsExisting forces it on.
        /// </summary>
        public bool saved;
        public DateTime? currentRoomTime;

        //SYE hashed_appt_db_key;
        private string SYEhashcode;

        // ecl_imw fields
        [XmlIgnore]
        public string eclImwVisitId = null;
        /// <summary>
        /// The ListContainer select overloads for these fields fetch only rows where this is false.
        /// </summary>
        [XmlIgnore]
        public bool eclImwSubmitted = false;
        [XmlIgnore]
        public EyecareLeadersSystem.AppointmentAction eclImwApptAction;
        /// <summary>
        /// Stored in its column as gzip-compressed binary-serialized text; setMemberFromSqlValue
        /// unzips and deserializes it.
        /// </summary>
        [XmlIgnore]
        public EyecareLeadersSystem.AppointmentData eclImwApptData = null;

        // mi7_hl7
        [XmlIgnore]
        public string mi7Hl7ApptId = null;
        /// <summary>
        /// The mi7 fields are kept out of XML serialization and come only from their own columns
        /// through setMemberFromSqlValue.
        /// </summary>
        [XmlIgnore]
        public string mi7ApptTypeDescription = null;
        [XmlIgnore]
        public string mi7ApptTypeCode = null;

        /// <summary>
        /// Facade over the base id. A missing id, or any id below 1, reads as 0, so callers test
        /// schedid &gt; 0 to tell a stored row from a new one.
        /// </summary>
        public int schedid
        {
            get
            {
                if (!id.HasValue || id.Value < 1)
                    return 0;
                return (int)id.Value;
            }

            set
            {
                // Writes straight through to id, so assigning 0 or a negative value stores that
                // value even though the getter will report 0.
                id = value;
            }
        }

        public bool confirmed
        {
            get;
            set;
        }

        public bool leftMessage
        {
            get;
            set;
        }

        public string notes
        {
            get;
            set;
        }

        public bool signedin
        {
            get;
            set;
        }

        public DateTime? signedinTime
        {
            get;
            set;
        }

        /// <summary>
        /// Public view of typec that never returns a negative value.
        /// </summary>
        public int Typec
        {
            get
            {
                // A negative stored code is rewritten to 0 in place, so a single read also repairs
                // the field.
                if (typec < 0) typec = 0;
                return typec;
            }
            set
            {
                typec = value;
            }
        }

        public bool yearOut
        {
            get;
            set;
        }

        public string dischargeDisposition
        {
            get;
            set;
        }

        public Code admitReasonCode
        {
            get;
            set;
        }

        public string referral
        {
            get;
            set;
        }

        /// <summary>
        /// Alias for the base createdDateTime. SYEhash depends on it, and setAsExisting back-fills
        /// it from date.
        /// </summary>
        public DateTime? createdDate
        {
            get
            {
                return createdDateTime;
            }

            set
            {
                createdDateTime = value;
            }
        }

        public DateTime? lastModifiedDate
        {
            get
            {
                return lastModifiedDateTime;
            }

            set
            {
                lastModifiedDateTime = value;
            }
        }

        public string currentRoom
        {
            get;
            set;
        }

        /// <summary>
        /// Lazily derived, cached appointment key. It is an MD5 of acctid followed by the UTC
        /// created time, as lowercase hex with a leading 'C', so 33 characters in all.
        /// </summary>
        public string SYEhash
        {
            get
            {
                // Any non-empty value, whether computed earlier or assigned through the setter or
                // Copy, is returned as is and never recomputed.
                if (!String.IsNullOrEmpty(SYEhashcode))
                    return SYEhashcode;
                else
                {
                    // Without a real account or a creation time no key is produced. The empty
                    // result is not cached, so a later read computes it once these are set.
                    if (this.acctid < 1 || !this.createdDate.HasValue)
                        return string.Empty;

                    System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();

                    // dateFormat with every 'z' removed, which drops the offset part and leaves a
                    // trailing space. Changing the static dateFormat changes every hash computed
                    // afterwards.
                    string temp_createdDate = createdDate.Value.ToUniversalTime().ToString(dateFormat.Replace("z",string.Empty));
                    // acctid is concatenated directly before the date text with no separator. For
                    // acctid 42, the hashed string starts with "42" followed by the year digits.
                    byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(this.acctid + temp_createdDate));
                    StringBuilder sBuilder = new StringBuilder();
                    for (int i = 0; i < hash.Length; i++)
                    {
                        sBuilder.Append(hash[i].ToString("x2"));
                    }

                    // Prefixes 'C' to the 32 hex digits and stores the result in the cache before
                    // returning it.
                    this.SYEhashcode = sBuilder.Insert(0, 'C').ToString();

                    return this.SYEhashcode;
                }
            }
            set
            {
                SYEhashcode = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default. Callers fill it in, or the SQL loader does through
        /// setMemberFromSqlValue.
        /// </summary>
        public Schedule()
            : base()
        {
        }

        /// <summary>
        /// A block of time for an employee, as the schedule block builders make it.
        /// </summary>
        public Schedule(int schedid, int acctid, DateTime? date, DateTime? time, int duration, int empid)
            : this()
        {
            // Goes through the schedid property, so the value lands in the base id.
            this.schedid = schedid;
            this.acctid = acctid;
            this.date = date;
            this.time = time;
            this.duration = duration;
            this.empid = empid;
        }

        /// <summary>
        /// This one is for decoding a schedule XML structure.
        /// </summary>
        /// <param name="schedid"></param>
        /// <param name="acctid"></param>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <param name="empid"></param>
        /// <param name="showed"></param>
        /// <param name="signedin"></param>
        /// <param name="xml"></param>
        /// <param name="reschedid"></param>
        /// <param name="signedout"></param>
        /// <param name="_leftMessage"></param>
        /// <param name="_deleted"></param>
        /// <param name="_eppointid"></param>
        /// <param name="_locid"></param>
        /// <param name="_dischargeDisposition"></param>
        /// <param name="_currentRoom"></param>
        /// <param name="_currentRoomTime"></param>
        public Schedule(int schedid, int acctid, DateTime? date, DateTime? time, int empid, bool showed, bool signedin,
            string xml, int reschedid, bool signedout, bool _leftMessage, bool _deleted, int _eppointid, int _locid, string _dischargeDisposition, string _currentRoom, DateTime? _currentRoomTime)
            : this()
        {
            this.schedid = schedid;
            this.acctid = acctid;
            this.date = date;
            this.time = time;
            this.empid = empid;
            // Each XML tag maps to one member in the same way as setMembersFromXml. The tag names
            // must stay in step with writeXML, or a round trip loses data.
            this.duration = CNIcomponent.getIntFromXML(xml, "f");
            this.notes = CNIcomponent.getStrFromXML(xml, "g");
            this.confirmed = CNIcomponent.getBoolFromXML(xml, "h");
            this.type = CNIcomponent.getStrFromXML(xml, "i");
            this.alerts = CNIcomponent.getStrFromXML(xml, "a1");
            // Several layouts are accepted so that stored values with or without fractional
            // seconds or an offset still parse. dateFormat is listed first, so it wins whenever
            // the text fits it.
            this.signedinTime = CNIcomponent.getTimeFromXML(xml, "j", new string[] { dateFormat, "yyyy-MM-dd HH:mm:ss.ffff zzzz", "yyyy-MM-dd HH:mm:ss zzzz", "yyyy-MM-dd HH:mm:ss" });
            this.signedoutMin = CNIcomponent.getIntFromXML(xml, "k");
            this.cancelled = CNIcomponent.getBoolFromXML(xml, "l");
            this.yearOut = CNIcomponent.getBoolFromXML(xml, "m");
            this.Typec = CNIcomponent.getIntFromXML(xml, "n");
            this.initals = CNIcomponent.getStrFromXML(xml, "o");
            this.flag = CNIcomponent.getBoolFromXML(xml, "p");
            this.status_xml = CNIcomponent.getStrFromXML(xml, "q");
            this.flag2 = CNIcomponent.getBoolFromXML(xml, "r");
            this.createdDate = CNIcomponent.getTimeFromXML(xml, "u", new string[] { dateFormat, "yyyy-MM-dd HH:mm:ss.ffff zzzz", "yyyy-MM-dd HH:mm:ss zzzz", "yyyy-MM-dd HH:mm:ss" });
            this.lastModifiedDate = CNIcomponent.getTimeFromXML(xml, "v", new string[] { dateFormat, "yyyy-MM-dd HH:mm:ss.ffff zzzz", "yyyy-MM-dd HH:mm:ss zzzz", "yyyy-MM-dd HH:mm:ss" });

            // XML can only turn saved on. A record already marked saved stays saved even if the
            // XML says false.
            if (!this.saved)
                this.saved = CNIcomponent.getBoolFromXML(xml, "w");

            // A new Code is built from tags t1 to t4. writeXML does not emit those tags, so this
            // only reads values written elsewhere.
            this.admitReasonCode = new Code();
            this.admitReasonCode.CodeStr = CNIcomponent.getStrFromXML(xml, "t1");
            this.admitReasonCode.Description = CNIcomponent.getStrFromXML(xml, "t2");
            this.admitReasonCode.codeClass = CNIcomponent.getStrFromXML(xml, "t3");
            this.admitReasonCode.CodeSystem = CNIcomponent.getStrFromXML(xml, "t4");

            // The status flags and ids come from separate row columns passed in as arguments, not
            // from the XML.
            this.showed = showed;
            this.signedin = signedin;
            this.reschedid = reschedid;
            this.signedout = signedout;
            this.leftMessage = _leftMessage;
            this.externalid = _eppointid;
            this.eppointpre = CNIcomponent.getBoolFromXML(xml, "x");
            this.easyappt_xml = CNIcomponent.getStrFromXML(xml, "y");
            this.referral = CNIcomponent.getStrFromXML(xml, "ref");
            this.deleted = _deleted;
            this.locid = _locid;
            this.dischargeDisposition = _dischargeDisposition;
            this.currentRoom = _currentRoom;
            this.currentRoomTime = _currentRoomTime;
            this.marketing = CNIcomponent.getStrFromXML(xml, "z");
        }

        /// <summary>
        /// This is the full explicit constructor for a Schedule instance with all parameters specified.
        /// </summary>
        /// <param name="schedid"></param>
        /// <param name="acctid"></param>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <param name="duration"></param>
        /// <param name="empid"></param>
        /// <param name="notes"></param>
        /// <param name="confirmed"></param>
        /// <param name="type"></param>
        /// <param name="showed"></param>
        /// <param name="signedin"></param>
        /// <param name="alerts"></param>
        /// <param name="reschedid"></param>
        /// <param name="signedout"></param>
        /// <param name="leftMessage"></param>
        /// <param name="cancelled"></param>
        /// <param name="yearOut"></param>
        /// <param name="typec"></param>
        /// <param name="deleted"></param>
        /// <param name="eppointid"></param>
        /// <param name="flag"></param>
        /// <param name="_status_xml"></param>
        /// <param name="flag2"></param>
        /// <param name="_locid"></param>
        /// <param name="_dischargeDisposition"></param>
        /// <param name="_signinTime"></param>
        /// <param name="_admitReasonCode"></param>
        /// <param name="_room"></param>
        /// <param name="_roomTime"></param>
        /// <param name="_initials"></param>
        /// <param name="_signedoutmin"></param>
        /// <param name="_referral"></param>
        public Schedule(int schedid, int acctid, DateTime? date, DateTime? time, int duration, int empid, String notes, bool confirmed, String type, bool showed, bool signedin, String alerts, int reschedid, bool signedout, bool leftMessage, bool cancelled, bool yearOut, int typec, bool deleted, int eppointid, bool flag, string _status_xml, bool flag2, int _locid, string _dischargeDisposition, DateTime? _signinTime, Code _admitReasonCode, string _room, DateTime? _roomTime, string _initials, int _signedoutmin, string _easyappt_xml, string _referral, string _marketing)
            : this()
        {
            // Plain member-by-member assignment. It is Clone's only path, so any new field added
            // here must also be added to Clone's argument list.
            this.schedid = schedid;
            this.acctid = acctid;
            this.date = date;
            this.time = time;
            this.duration = duration;
            this.empid = empid;
            this.notes = notes;
            this.confirmed = confirmed;
            this.type = type;
            this.showed = showed;
            this.signedin = signedin;
            this.alerts = alerts;
            this.reschedid = reschedid;
            this.signedout = signedout;
            this.leftMessage = leftMessage;
            this.cancelled = cancelled;
            this.yearOut = yearOut;
            // Goes through Typec, so a negative argument is stored as 0.
            this.Typec = typec;
            this.deleted = deleted;
            this.externalid = eppointid;
            this.flag = flag;
            this.status_xml = _status_xml;
            this.easyappt_xml = _easyappt_xml;
            this.flag2 = flag2;
            this.locid = _locid;
            this.dischargeDisposition = _dischargeDisposition;
            this.signedinTime = _signinTime;
            // Keeps the caller's Code instance, so the new object and the caller share it.
            this.admitReasonCode = _admitReasonCode;
            this.currentRoom = _room;
            this.currentRoomTime = _roomTime;
            this.signedoutMin = _signedoutmin;
            this.initals = _initials;
            this.referral = _referral;
            this.marketing = _marketing;
        }

        /// <summary>
        /// Clones a Schedule.
        /// </summary>
        /// <returns></returns>
        public virtual Schedule Clone()
        {
            // Builds the copy through the full constructor, so it shares admitReasonCode by
            // reference. Members that constructor does not take are left at their defaults, among
            // them createdDate, saved, updated, eppointpre and the ecl_imw and mi7 fields.
            Schedule s = new Schedule(this.schedid, this.acctid, this.date, this.time, this.duration, this.empid, this.notes, this.confirmed, this.type, this.showed, this.signedin, this.alerts, this.reschedid, this.signedout, this.leftMessage, this.cancelled, this.yearOut, this.Typec, this.deleted, this.externalid, this.flag, this.status_xml, this.flag2, this.locid, this.dischargeDisposition, this.signedinTime, this.admitReasonCode, this.currentRoom, currentRoomTime, this.initals, signedoutMin, this.easyappt_xml, this.referral, this.marketing);
            // Reading SYEhash on the source computes and caches the hash if needed. The clone then
            // keeps the source's key even though its own createdDate is left unset.
            s.SYEhash = this.SYEhash;
            s.lastModifiedDate = this.lastModifiedDate;
            return s;
        }

        public override void Copy(NORMETOObject source)
        {
            // A null source, or one of another type, is ignored silently. Otherwise the copy
            // defaults to copyId true and partialClone false.
            if (source == null || !(source is Schedule))
                return;

            // The cast selects the Schedule overload instead of recursing back into this override.
            this.Copy((Schedule)source, true, false);
        }

        public override void Copy(NORMETOObject source, bool copyId, bool partialClone)
        {
            if (source == null || !(source is Schedule))
                return;

            this.Copy((Schedule)source, copyId, partialClone);
        }

        public virtual void Copy(Schedule source, bool copyId, bool partialClone)
        {
            if (source == null)
                return;

            // schedid is assigned from the source here whatever copyId says, before BaseCopy runs.
            this.schedid = source.schedid;
            this.acctid = source.acctid;
            this.empid = source.empid;
            this.locid = source.locid;
            this.date = source.date;
            this.time = source.time;
            this.createdDate = source.createdDate;
            this.lastModifiedDate = source.lastModifiedDate;

            this.alerts = source.alerts;
            this.cancelled = source.cancelled;
            this.confirmed = source.confirmed;
            this.deleted = source.deleted;
            this.duration = source.duration;
            this.externalid = source.externalid;
            this.eppointpre = source.eppointpre;
            this.flag = source.flag;
            this.flag2 = source.flag2;
            this.initals = source.initals;
            this.leftMessage = source.leftMessage;
            this.notes = source.notes;
            this.reschedid = source.reschedid;
            this.showed = source.showed;
            this.signedin = source.signedin;
            this.signedinTime = source.signedinTime;
            this.signedout = source.signedout;
            this.signedoutMin = source.signedoutMin;
            this.status_xml = source.status_xml;
            this.easyappt_xml = source.easyappt_xml;
            this.type = source.type;
            this.Typec = source.Typec;
            this.updated = source.updated;
            this.yearOut = source.yearOut;

            this.dischargeDisposition = source.dischargeDisposition;
            // Reference members such as admitReasonCode and eclImwApptData are shared with the
            // source, not duplicated.
            this.admitReasonCode = source.admitReasonCode;
            this.referral = source.referral;
            this.saved = source.saved;
            this.currentRoom = source.currentRoom;
            this.currentRoomTime = source.currentRoomTime;

            // Reading the source's SYEhash may compute and cache it on the source as a side effect
            // of the copy.
            this.SYEhash = source.SYEhash;

            // ecl_imw fields
            this.eclImwVisitId = source.eclImwVisitId;
            this.eclImwSubmitted = source.eclImwSubmitted;
            this.eclImwApptAction = source.eclImwApptAction;
            this.eclImwApptData = source.eclImwApptData;

            this.marketing = source.marketing;

            this.mi7Hl7ApptId = source.mi7Hl7ApptId;
            this.mi7ApptTypeDescription = source.mi7ApptTypeDescription;
            this.mi7ApptTypeCode = source.mi7ApptTypeCode;

            // Base members are copied last, after every Schedule-level member is in place.
            this.BaseCopy(source, copyId, partialClone);
        }

        /// <summary>
        /// Gets the (intended) hash code for an instance of this class.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Delegates to the base hash even though Equals compares many more members, so equal
            // objects still share a hash as long as the base hash uses members that Equals also
            // compares.
            return this.BaseGetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Null and non-Schedule arguments are unequal. Otherwise the typed overload runs the
            // full comparison.
            if (obj == null) return false;
            if (!(obj is Schedule)) return false;
            return this.Equals((Schedule)obj);
        }

        public bool Equals(Schedule other)
        {
            if (other == null) return false;

            // Overload resolution picks the static Equals(Schedule, Schedule) here, not
            // object.Equals, so this runs the full field-by-field check.
            return Equals(this, other);
        }

        public static bool guiEquals(Schedule a, Schedule b)
        {
            // Two nulls count as equal and exactly one null as unequal, so the member reads below
            // never see null.
            if (a == null && b == null) return true;
            if ((a == null && b != null) || (a != null && b == null)) return false;

            // Checks run in three short-circuiting groups, and the first mismatch returns false.
            // Some strings go through NORMETOAdmin.areEqual and others through string.Equals.
            bool first = object.Equals(a.acctid, b.acctid) &&
                         NORMETOAdmin.areEqual(a.alerts, b.alerts) &&
                         object.Equals(a.cancelled, b.cancelled) &&
                         object.Equals(a.confirmed, b.confirmed);
            if (!first)
                return false;

            // only the date portion is compared
            if (a.date.HasValue != b.date.HasValue)
                return false;
            // Only the calendar day is compared here. Two values on the same day with different
            // clock parts match.
            if (a.date.HasValue && !DateTime.Equals(a.date.Value.Date, b.date.Value.Date))
                return false;

            // Status flags, ids and packed XML strings are compared exactly. This includes
            // signedinTime down to the tick, unlike date and time.
            bool second = object.Equals(a.deleted, b.deleted) &&
                          object.Equals(a.duration, b.duration) &&
                          object.Equals(a.empid, b.empid) &&
                          object.Equals(a.externalid, b.externalid) &&
                          object.Equals(a.eppointpre, b.eppointpre) &&
                          object.Equals(a.flag, b.flag) &&
                          object.Equals(a.flag2, b.flag2) &&
                          NORMETOAdmin.areEqual(a.initals, b.initals) &&
                          object.Equals(a.leftMessage, b.leftMessage) &&
                          NORMETOAdmin.areEqual(a.notes, b.notes) &&
                          object.Equals(a.reschedid, b.reschedid) &&
                          object.Equals(a.schedid, b.schedid) &&
                          object.Equals(a.showed, b.showed) &&
                          object.Equals(a.signedin, b.signedin) &&
                          object.Equals(a.signedinTime, b.signedinTime) &&
                          object.Equals(a.signedout, b.signedout) &&
                          object.Equals(a.signedoutMin, b.signedoutMin) &&
                          string.Equals(a.status_xml, b.status_xml) &&
                          string.Equals(a.easyappt_xml, b.easyappt_xml) &&
                          string.Equals(a.marketing, b.marketing);
            if (!second)
                return false;

            // only hours, minutes and seconds of the time are compared
            if (a.time.HasValue != b.time.HasValue)
                return false;
            // Milliseconds are ignored. For example, 10:15:30.200 and 10:15:30.900 are treated as
            // the same time.
            if (a.time.HasValue &&
                (a.time.Value.Hour != b.time.Value.Hour ||
                 a.time.Value.Minute != b.time.Value.Minute ||
                 a.time.Value.Second != b.time.Value.Second))
                return false;

            // Equal on all three groups means the two records look the same on screen, even if
            // persistence or integration fields differ.
            bool third = NORMETOAdmin.areEqual(a.type, b.type) &&
                         object.Equals(a.Typec, b.Typec) &&
                         object.Equals(a.updated, b.updated) &&
                         object.Equals(a.yearOut, b.yearOut) &&
                         object.Equals(a.locid, b.locid) &&
                         string.Equals(a.referral, b.referral);
            return third;
        }

        public static bool Equals(Schedule a, Schedule b)
        {
            // Full equality is guiEquals plus the persistence, room, hash and integration members
            // compared below.
            if (!guiEquals(a, b))
                return false;

            // Reading SYEhash on either side may compute and cache it during the comparison.
            bool first = string.Equals(a.dischargeDisposition, b.dischargeDisposition) &&
                         Code.Equals(a.admitReasonCode, b.admitReasonCode) &&
                         object.Equals(a.createdDate, b.createdDate) &&
                         string.Equals(a.SYEhash, b.SYEhash) &&
                         object.Equals(a.lastModifiedDate, b.lastModifiedDate) &&
                         object.Equals(a.saved, b.saved) &&
                         string.Equals(a.currentRoom, b.currentRoom) &&
                         object.Equals(a.currentRoomTime, b.currentRoomTime) &&
                         object.Equals(a.eclImwSubmitted, b.eclImwSubmitted) &&
                         object.Equals(a.eclImwVisitId, b.eclImwVisitId) && 
                         object.Equals(a.eclImwApptAction, b.eclImwApptAction) && 
                         object.Equals(a.eclImwApptData, b.eclImwApptData) &&
                         object.Equals(a.mi7Hl7ApptId, b.mi7Hl7ApptId) &&
                         object.Equals(a.mi7ApptTypeDescription, b.mi7ApptTypeDescription) &&
                         object.Equals(a.mi7ApptTypeCode, b.mi7ApptTypeCode);
            return first;
        }

        /// <summary>
        /// Checks if this instance of a schedule refers to the same appointment as the one passed in as a parameter.
        /// </summary>
        /// <param name="Schedule s"></param>
        /// <returns></returns>
        public virtual bool refersToSameAppointmentAs(Schedule s)
        {
            // Identity is account, employee, date and start time. Duration, status and ids are
            // ignored.
            if (this.acctid != s.acctid)
                return false;

            if (this.empid != s.empid)
                return false;

            // The whole date value is compared, including any clock part it carries.
            if (!this.date.Equals(s.date))
                return false;

            // A missing time is treated as midnight, and the times are compared as short-time
            // strings in the current culture. With the usual hour-and-minute pattern, 09:30:10 and
            // 09:30:50 match.
            if (!this.time.GetValueOrDefault().ToShortTimeString().Equals(s.time.GetValueOrDefault().ToShortTimeString()))
                return false;

            return true;
        }

        /// <summary>
        /// Returns the billing codes listed in the Schedule's type.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string[] getBillingCodes(Schedule s)
        {
            // Returns an empty array when there is no type XML. Otherwise it collects the "a"
            // value of each numbered entry.
            if (s.type == null)
            {
                return new string[] { };
            }

            List<String> l = new List<String>();
            int i = 0;

            // The scan stops at the first missing index. If entries 0 and 2 exist but 1 does not,
            // only entry 0 is returned.
            while (s.type.IndexOf("<" + i + ">") != -1)
            {
                String temp = CNIcomponent.getStrFromXML(s.type, i.ToString());

                l.Add(CNIcomponent.getStrFromXML(temp, "a"));

                i++;
            }

            // Returns a new empty array when nothing matched, the same result ToArray would give.
            if (l.Count == 0) return new string[0];

            return l.ToArray();
        }

        /// <summary>
        /// Returns string of billing code descriptions
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string getBillingDescStr(Schedule s)
        {
            // Joins each entry's "b" value with commas.
            return getBillingCodesDescStr(s, "b");
        }

        /// <summary>
        /// Returns path-dependent string of billing codes for given Schedule.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static String getBillingCodesStr(Schedule s)
        {
            return getBillingCodesDescStr(s, "a");
        }

        /// <summary>
        /// Gets the acct or schedule's flag text, if flags are set to true, otherwise defaults to "FLAG" or "FLAG2".
        /// </summary>
        /// <returns></returns>
        public String getFlagStr(string flagtext1, string flagtext2)
        {
            // flag takes precedence over flag2. A null label falls back to the fixed text, but an
            // empty label is returned as it is.
            if (this.flag)
            {
                if (flagtext1 != null)
                    return flagtext1;
                else
                    return "FLAG";
            }
            else if (this.flag2)
            {
                if (flagtext2 != null)
                    return flagtext2;
                else
                    return "FLAG2";
            }

            // Neither flag is set, so the result is an empty string, never null.
            return "";
        }

        /// <summary>
        /// Returns a comma-separated list of the given element of each billing code entry in the Schedule's type.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="letter"></param>
        /// <returns></returns>
        private static string getBillingCodesDescStr(Schedule s, string letter)
        {
            // Builds "v0,v1,...,". The final trim then removes the trailing comma.
            string result = "";

            if (s.type == null)
                return "";

            int i = 0;
            // The same index scan as getBillingCodes, so it stops at the first gap in the
            // numbering.
            while (s.type.IndexOf("<" + i + ">") != -1)
            {
                String temp = CNIcomponent.getStrFromXML(s.type, i.ToString());

                // An entry without the requested child still adds an empty slot, as in "X,,Y".
                result = result + CNIcomponent.getStrFromXML(temp, letter) + ",";

                i++;
            }

            if (result.Length == 0)
                return result;

            // Trims the trailing comma, so two entries give "X,Y" and no entries give "".
            return result.Substring(0, result.Length - 1);
        }

        /// <summary>
        /// Returns a comma-separated list of "code:description" entries for the Schedule's billing codes,
        /// using the procedure code and description of the matching Billing where one is found.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="bills"></param>
        /// <returns></returns>
        public static string getCPTCodesStr(Schedule s, Billing[] bills)
        {
            // Each element is a pair of code and description, taken from the "a" and "b" children
            // of the type XML.
            string[][] codes = getBillingCodesAndDesc(s);
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < codes.Length; i++)
            {
                bool found = false;
                for (int j = 0; j < bills.Length; j++)
                {
                    // The first Billing whose billid Equals the code text wins and supplies its
                    // procid and description.
                    if (codes[i][0].Equals(bills[j].billid))
                    {
                        sb.Append(bills[j].procid + ":" + bills[j].description + ",");
                        found = true;
                        break;
                    }
                }

                // Without a match, the schedule's own code and description are written instead.
                if (!found)
                    sb.Append(codes[i][0] + ":" + codes[i][1] + ",");
            }

            // Drops the trailing comma by shortening the builder, leaving "" when there are no
            // codes.
            if (sb.Length > 0)
                sb.Length = sb.Length - 1;

            return sb.ToString();
        }

        /// <summary>
        /// Returns the billing codes of the Schedule's type, each with its description.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string[][] getBillingCodesAndDesc(Schedule s)
        {
            // Same numbered-entry scan as getBillingCodes, but each element holds both the "a" and
            // "b" values.
            if (s.type == null)
                return new string[0][];

            List<string[]> l = new List<string[]>();
            int i = 0;

            while (s.type.IndexOf("<" + i + ">") != -1)
            {
                String temp = CNIcomponent.getStrFromXML(s.type, i.ToString());

                l.Add(new string[] { CNIcomponent.getStrFromXML(temp, "a"), CNIcomponent.getStrFromXML(temp, "b") });

                i++;
            }

            if (l.Count == 0) return new string[0][];

            return l.ToArray();
        }

        /// <summary>
        /// Checks whether the specified boolean setting is enabled in the given schedule definitions.
        /// </summary>
        /// <param name="sDefs"></param>
        /// <param name="setting"></param>
        /// <returns></returns>
        public static bool getBoolSetting(string sDefs, ScheduleSetting setting)
        {
            // The enum value indexes this array, so AllowReferral reads "allowRef" and
            // DoNotResched reads "doNotResched". A new ScheduleSetting member needs a matching
            // entry here or the lookup throws.
            String[] attrs = { "allowRef", "doNotResched" };
            return CNIcomponent.getBoolFromXML(sDefs, attrs[(int)setting]);
        }

        public static string getLogHelp(int num, string val)
        {
            // Turns a log change kind and its value into readable text. Kinds 8, 9, 21 and 22 have
            // no ApptLogChange member and are matched as bare numbers. An unknown kind returns val
            // unchanged.
            if (num == (int)ApptLogChange.New)
                return "Created Appt:" + val;
            else if (num == (int)ApptLogChange.Patient)
                return "Changed Patient From:" + val;
            else if (num == (int)ApptLogChange.Date)
                return "Changed DateTime to " + val;
            else if (num == (int)ApptLogChange.Time)
                return "Changed Time to " + val;
            else if (num == (int)ApptLogChange.Alerts)
                return "Changed Alerts to " + val;
            else if (num == (int)ApptLogChange.Duration)
                return "Changed Duration to " + val;
            else if (num == (int)ApptLogChange.Employee)
                return "Changed Employee to " + val;
            else if (num == 8)
                return "Changed Cancelled Status to " + val;
            else if (num == 9)
                return "Changed Confirmed Status to " + val;
            else if (num == (int)ApptLogChange.Deleted)
                return "Changed Deleted Status to " + val;
            else if (num == (int)ApptLogChange.ExternalID)
                return "Changed Website Number to " + val;
            else if (num == (int)ApptLogChange.Flag)
                return "Changed Flag Status to " + val;
            else if (num == (int)ApptLogChange.BillCodes)
                return "Changed Billing Codes to " + val;
            else if (num == (int)ApptLogChange.Status)
                return "Changed Status to " + val;
            else if (num == (int)ApptLogChange.LeftMessage)
                return "Changed Left Message Status to " + val;
            else if (num == (int)ApptLogChange.Notes)
                return "Changed Notes to " + val;
            else if (num == (int)ApptLogChange.Recurring)
                return "Changed Re-schedule ID to " + val;
            else if (num == (int)ApptLogChange.Missed)
                return "Changed Showed Status to " + val;
            else if (num == (int)ApptLogChange.Type)
                return "Changed Type to " + val;
            else if (num == (int)ApptLogChange.YearOut)
                return "Changed Signed-Out Status to " + val;
            else if (num == 21)
                return "Changed Category to " + val;
            else if (num == 22)
                return "Changed YearOut to " + val;
            else if (num == (int)ApptLogChange.Flag2)
                return "Changed Flag2 Status to " + val;
            else if (num == (int)ApptLogChange.Room)
                return "Room Change :" + val;
            else if (num == (int)ApptLogChange.Referral)
            {
                // For a referral, the first character encodes the source and is replaced by a
                // word.
                if (!string.IsNullOrEmpty(val) && val.Length > 0)
                {
                    // A leading digit of 1, 2 or 3 becomes Patient, Professional or Other. Any
                    // other first character stays as it is.
                    string point = val.Substring(0, 1);
                    if (point == "1")
                        point = "Patient";
                    if (point == "2")
                        point = "Professional";
                    if (point == "3")
                        point = "Other";
                    // For example, "2abc" becomes "Professionalabc", with no separator added.
                    val = val.Remove(0, 1).Insert(0, point);
                }
                return "Changed Referral to " + val;
            }

            // Kinds with no text of their own, such as Marketing or NONE, return the raw value.
            return val;
        }

        /// <summary>
        /// Returns the Schedule's status, as a String.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string statusString(SchedStatus status)
        {
            // Maps a status to display text. deleted and InRoom fall through to the empty string.
            switch (status)
            {
                case SchedStatus.blockout: return "Non-Patient";
                case SchedStatus.canceled: return "Cancelled";
                case SchedStatus.confirmed: return "Confirmed";
                case SchedStatus.leftmessage: return "Left Message";
                case SchedStatus.missed: return "Missed";
                case SchedStatus.signedin: return "Signed-In";
                case SchedStatus.signedout: return "Signed-Out";
                case SchedStatus.template: return "Template";
                case SchedStatus.unconfirmed: return "Unconfirmed";
                default: return string.Empty;
            }
        }

        public virtual SchedStatus getSchedStatus()
        {
            // Precedence order: deleted first, then the special accounts, then the flags in a
            // fixed order. The first condition that holds decides the result.
            if (this.deleted)
                return SchedStatus.deleted;

            // acctid 1 marks a template slot and acctid 0 a block with no patient; both are
            // decided before any flag is checked.
            if (this.acctid == 1)
                return SchedStatus.template;
            else if (this.acctid == 0)
                return SchedStatus.blockout;

            // Flags are tested in the order showed, cancelled, signedout, signedin, leftMessage.
            // So a record that is both cancelled and signed in reports canceled.
            if (this.showed)
                return SchedStatus.missed;
            else if (this.cancelled)
                return SchedStatus.canceled;
            else if (this.signedout)
                return SchedStatus.signedout;
            else if (this.signedin)
                return SchedStatus.signedin;
            else if (this.leftMessage)
                return SchedStatus.leftmessage;
            else if (!this.confirmed)
                return SchedStatus.unconfirmed;
            else
                return SchedStatus.confirmed;
        }

        public static string getSchedType(ScheduleApptType[] types, int typec)
        {
            // Returns an empty string when no type matches, so callers always get text back.
            ScheduleApptType apptType = getSchedApptType(types, typec);
            if (apptType == null)
                return String.Empty;
            else
                return apptType.text;
        }

        /// <summary>
        /// Returns the appointment type whose type id matches the given type code.
        /// </summary>
        /// <param name="types"></param>
        /// <param name="typec"></param>
        /// <returns></returns>
        public static ScheduleApptType getSchedApptType(ScheduleApptType[] types, int typec)
        {
            // Type codes are offset by one from typeid. Typec 3 finds typeid 2, and Typec 0 finds
            // nothing unless some typeid is -1. The first match wins.
            for (int i = 0; i < types.Length; i++)
                if (types[i].typeid == (typec - 1)) return types[i];

            return null;
        }

        /// <summary>
        /// Returns an String representation of the Schedule's status
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public virtual string getSchedStatusStr()
        {
            // Combines getSchedStatus with statusString, so deleted or InRoom records give an
            // empty string.
            string s1 = statusString(getSchedStatus());

            return s1;
        }

        /// <summary>
        /// Returns signed-in time, if this schedule is actually signed-in, or an empty string.
        /// </summary>
        /// <returns></returns>
        public virtual String getSignedInTime()
        {
            // Shows a time only while signedin is set, even if sign-in data exists in status_xml.
            if (!this.signedin)
                return String.Empty;

            DateTime? dt = this.getSignedInDateTime();

            if (!dt.HasValue)
                return string.Empty;

            // 12-hour format with no space, for example "9:05AM".
            return dt.Value.ToString("h:mmtt");
        }

        /// <summary>
        /// Gets the signed-in time as a date-time;
        /// </summary>
        /// <returns></returns>
        public virtual DateTime? getSignedInDateTime()
        {
            // The "si" entry in status_xml, written by SignIn, takes precedence over the
            // signedinTime field.
            if (!String.IsNullOrEmpty(this.status_xml))
            {
                DateTime? txTime = CNIcomponent.getTimeFromXML(this.status_xml, "si");
                if (txTime.HasValue)
                    return txTime.Value;
            }

            // Falls back to the field when status_xml is empty or holds no parsable "si".
            return signedinTime;
        }

        /// <summary>
        /// Returns the signed-out time, as a time String.
        /// </summary>
        /// <returns></returns>
        public virtual String getSignedOutTime()
        {
            DateTime? dt = this.getSignedOutDateTime();

            if (!dt.HasValue)
                return String.Empty;

            return dt.Value.ToString("h:mmtt");
        }

        /// <summary>
        /// Returns the signed-out time as a date-time;
        /// </summary>
        /// <returns></returns>
        public virtual DateTime? getSignedOutDateTime()
        {
            // Sign-out time exists only inside status_xml, so an empty blob means none.
            if (String.IsNullOrEmpty(this.status_xml))
                return null;

            return CNIcomponent.getTimeFromXML(this.status_xml, "so");
        }

        /// <summary>
        /// Signs an appointment in, at the current time. Requires the appointment be for today's date.
        /// </summary>
        public void SignIn()
        {
            // Sign-in happens only on the appointment's own day. On any other day the call does
            // nothing.
            if (!DateTime.Today.Date.Equals(this.date.Value.Date))
                return;

            // Clears signedout so the status precedence in getSchedStatus reports signed-in again.
            this.signedout = false;
            this.signedin = true;

            DateTime currentTime = DateTime.Now;
            // The "si" entry is overwritten on every sign-in and stores only the clock time.
            this.status_xml = CNIcomponent.updateXML(this.status_xml, "si", currentTime.ToString("HH:mm:ss"));
            // signedinTime keeps the first sign-in moment. A repeat sign-in updates "si" but not
            // this field.
            if (!this.signedinTime.HasValue)
                this.signedinTime = currentTime;

            //persist the signedIn time as the curent room time
            this.currentRoomTime = this.signedinTime;
        }

        /// <summary>
        /// Signs an appointment out, at the current time.
        /// </summary>
        public void SignOut()
        {
            // No date check here, unlike SignIn.
            this.signedin = false;
            this.signedout = true;

            DateTime currentTime = DateTime.Now;

            // Reads the clock-only "si" value written by SignIn. Without it, no minutes are added.
            DateTime? txTime = CNIcomponent.getTimeFromXML(status_xml, "si");

            // Whole-minute difference plus one. Signed in at 09:10 and out at 09:40 adds 30 + 1 =
            // 31, and seconds are ignored.
            if (txTime.HasValue)        // Find minutes used
                this.signedoutMin += (currentTime.Hour - txTime.Value.Hour) * 60 + currentTime.Minute - txTime.Value.Minute + 1;

            // Records the sign-out clock time under "so", overwriting any earlier one.
            this.status_xml = CNIcomponent.updateXML(this.status_xml, "so", currentTime.ToString("HH:mm:ss"));
        }

        /// <summary>
        /// Writes the Schedule's properties as XML.
        /// </summary>
        /// <returns></returns>
        public virtual string writeXML()
        {
            // Emits the tags that the XML constructor and setMembersFromXml read back. The created
            // and modified dates are written only when set.
            StringBuilder temp = new StringBuilder(CNIcomponent.makexml(alerts, "a1"))
                .Append(CNIcomponent.makexml(duration, "f"))
                .Append(CNIcomponent.makexml(notes, "g"))
                .Append(CNIcomponent.makexml(confirmed, "h"))
                .Append(CNIcomponent.makexml(type, "i"));

            // Both stamps use dateFormat, the first layout the readers try.
            if (createdDate.HasValue) temp.Append(CNIcomponent.makexml(createdDate.Value.ToString(dateFormat), "u"));
            if (lastModifiedDate.HasValue) temp.Append(CNIcomponent.makexml(lastModifiedDate.Value.ToString(dateFormat), "v"));

            // saved is always written, so a reload of this XML restores the flag.
            temp.Append(CNIcomponent.makexml(saved, "w"));

            if (signedinTime.HasValue)
            {
                // The full date-time is tried first. If formatting fails, only the clock time is
                // written, and if that fails too the "j" tag is left out.
                try
                {
                    temp.Append(CNIcomponent.makexml(signedinTime.Value.ToString(dateFormat), "j"));
                }
                catch (Exception) // MS SQL has null-date issue
                {
                    // write only the time here for the other type of screens
                    try
                    {
                        temp.Append(CNIcomponent.makexml(signedinTime.Value.ToString("HH:mm:ss"), "j"));
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The remaining tags are appended unconditionally. Their order does not matter to the
            // tag-based readers.
            temp.Append(CNIcomponent.makexml(signedoutMin, "k"))
                .Append(CNIcomponent.makexml(cancelled, "l"))
                .Append(CNIcomponent.makexml(yearOut, "m"))
                .Append(CNIcomponent.makexml(Typec, "n"))
                .Append(CNIcomponent.makexml(initals, "o"))
                .Append(CNIcomponent.makexml(flag, "p"))
                .Append(CNIcomponent.makexml(status_xml, "q"))
                .Append(CNIcomponent.makexml(easyappt_xml, "y"))
                .Append(CNIcomponent.makexml(flag2, "r"))
                .Append(CNIcomponent.makexml(eppointpre, "x"))
                .Append(CNIcomponent.makexml(referral, "ref"))
                .Append(CNIcomponent.makexml(marketing, "z"));

            return temp.ToString();
        }

        /// <summary>
        /// Returns the start time, as a Timestamp.
        /// </summary>
        /// <returns></returns>
        public DateTime? getStartTime()
        {
            // Needs both parts. The day comes from date and the clock time from time, down to
            // seconds.
            if (!this.date.HasValue || !this.time.HasValue)
                return null;

            // Any clock part of date and any day part of time are discarded, along with
            // milliseconds.
            return new DateTime(this.date.Value.Year, this.date.Value.Month, this.date.Value.Day, this.time.Value.Hour, this.time.Value.Minute, this.time.Value.Second);
        }

        /// <summary>
        /// Gets the end time, as a Timestamp.
        /// </summary>
        /// <returns></returns>
        public DateTime? getEndTime()
        {
            if (!this.date.HasValue || !this.time.HasValue)
                return null;

            DateTime temp = new DateTime(this.date.Value.Year, this.date.Value.Month, this.date.Value.Day, this.time.Value.Hour, this.time.Value.Minute, this.time.Value.Second);
            // For example, a 14:30:00 start with a 45-minute duration ends at 15:15:00.
            return temp.AddMinutes(this.duration);
        }

        /// <summary>
        /// Extracts Date portion from the Date and Time values
        /// </summary>
        /// <returns></returns>
        public DateTime? ToDate()
        {
            // Returns date as stored, including any clock part, not truncated to midnight.
            return this.date;
        }

        /// <summary>
        /// Given a list of schedules, extracts the date portion from all the scheduled entries in the given list
        /// Used by the calculated field selection in batchSelect
        /// </summary>
        /// <param name="scheduleList"></param>
        /// <returns></returns>
        public static List<DateTime?> ToDateList(List<Schedule> scheduleList)
        {
            // Keeps one entry per schedule in list order, nulls included, so indexes line up with
            // the input.
            List<DateTime?> dateList = new List<DateTime?>();
            foreach (Schedule s in scheduleList)
            {
                dateList.Add(s.ToDate());
            }

            return dateList;
        }

        public static void setAllAsExisting(List<Schedule> schedList)
        {
            // Null or empty input is a no-op. Otherwise each element is handled by setAsExisting.
            if (schedList == null)
                return;

            if (schedList.Count < 1)
                return;

            Schedule.setAllAsExisting(schedList.ToArray());
        }

        public static void setAllAsExisting(Schedule[] schedArr)
        {
            if (schedArr == null)
                return;

            if (schedArr.Length < 1)
                return;

            foreach (Schedule sched in schedArr)
                Schedule.setAsExisting(sched);
        }

        public static void setAsExisting(Schedule sched)
        {
            if (sched == null)
                return;

            // Marks the record persisted. Null elements are skipped by the null check above.
            sched.saved = true;

            // When no creation time is known, the appointment date stands in, which lets SYEhash
            // be computed for old records.
            if (!sched.createdDate.HasValue && sched.date.HasValue)
                sched.createdDate = sched.date;
        }

        public static List<Record> ToRecords(Schedule[] schedArr)
        {
            List<Record> recordList = new List<Record>();

            if (NORMETOArray.NotNullOrEmpty<Schedule>(schedArr))
            {
                foreach (Schedule sched in schedArr)
                {
                    // A locid of 0 or below is passed as no location at all.
                    int? locid = null;
                    if (sched.locid > 0)
                        locid = sched.locid;

                    // Each record is keyed by the appointment date and account and carries the
                    // schedule itself.
                    recordList.Add(new Record(sched.date, sched, sched.acctid, null, locid));
                }
            }

            return recordList;
        }

        public bool hasBillCodes()
        {
            // Tests the full packed XML rather than type alone, so whatever Rslip.getVals finds
            // anywhere in it counts.
            String xml = this.writeXML();
            String[][] codes = Rslip.getVals(xml);

            if (codes != null && codes.Length > 0)
                return true;

            return false;
        }

        public List<Code> getValidBillCodeList(List<Billing> billIdSortedList, List<Billing> billProcidSortedList)
        {
            // Delegates to Rslip with the type XML. Going by their parameter names, the two lists
            // are expected in billid and procid order.
            return Rslip.getValidBillCodeList(this.type, billIdSortedList, billProcidSortedList);
        }

        public string[][] getBillCodes()
        {
            // Parses only the type XML, unlike hasBillCodes, which parses the whole packed XML.
            return Rslip.getVals(this.type);
        }

        public DateTime? getDateTime()
        {
            // Unlike getStartTime, this keeps the hour and minute but drops seconds.
            if (!this.date.HasValue || !this.time.HasValue)
                return null;

            // Starts from midnight of date, so any clock part stored in date is ignored.
            return this.date.Value.Date.AddHours(this.time.Value.Hour).AddMinutes(this.time.Value.Minute);
        }

        // returns the end of the Appt window
        public DateTime getEndDateTime()
        {
            // With a missing date or time this yields DateTime.MinValue plus the duration, never
            // null.
            return getDateTime().GetValueOrDefault().AddMinutes(this.duration);
        }

        public static DateTimeStartEnd getTime(Schedule sched)
        {
            if (sched == null)
                return null;
            else
                return sched.getTime();
        }

        public DateTimeStartEnd getTime()
        {
            // Only a missing time returns null. A missing date falls back to DateTime.MinValue as
            // the day.
            if (!this.time.HasValue)
                return null;

            // getDateTime gives the day but drops seconds, so seconds are taken again from time on
            // the next line.
            DateTime apptStartDate = getDateTime().GetValueOrDefault();
            // Rebuilt with seconds, so getTime agrees with getStartTime rather than with
            // getDateTime.
            DateTime apptStart = new DateTime(apptStartDate.Year, apptStartDate.Month, apptStartDate.Day, time.Value.Hour, time.Value.Minute, time.Value.Second);
            DateTime apptEnd = apptStart.AddMinutes(duration);

            return new DateTimeStartEnd(apptStart, apptEnd);
        }

        public bool updateCommunicationNotes(Patient pat)
        {
            // Rewrites notes in place and reports whether the text changed, which tells the caller
            // if a save is needed.
            string original_notes = notes;
            notes = getScheduleNotesForPatient(notes, pat);
            // An unchanged value still counts as changed if blank lines were dropped or a trailing
            // CRLF was added by the rewrite.
            return !string.Equals(notes, original_notes);
        }

        public static string getScheduleNotesForPatient(string old_notes, Patient pat)
        {
            // Keeps one "Prefix:value" line per contact kind in fixed order: Cell, Hm, Wk, Other,
            // Prefer. It replaces lines already present, inserts missing ones in order, and drops
            // blank lines.
            string pref_contact = "";
            String temp_pref_contact = pat.getValue(Patient.pfields.pref_contact);
            if (!String.IsNullOrEmpty(temp_pref_contact))
                pref_contact = temp_pref_contact;

            // A null note is treated as empty, so the result then holds only the contact lines.
            if ( old_notes == null )
                old_notes = "";

            // Splitting on CR and LF with empty entries removed turns both CRLF and LF endings
            // into clean lines.
            string[] oldNotesLineArr = old_notes.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            // Each entry is: {phoneNumberPrefix, phoneNumberContents, phoneType (for pref_contact)}

            string[][] commNotes = new string[][]{
                new string[] {"Cell", NORMETOAdmin.displayPh(pat.getValue(Patient.pfields.cellPhone), true), "Cell Phone"},
                new string[] {"Hm", NORMETOAdmin.displayPh(pat.patient_home_phone, true), "Home Phone"},
                new string[] {"Wk", NORMETOAdmin.displayPh(pat.patient_work_phone, true), "Work Phone"},
                new string[] {"Other", NORMETOAdmin.displayPh(pat.getValue(Patient.pfields.patient_other_phone), true), "Other Phone"},
                new string[] {"Prefer", pref_contact, "Ignore"}
            };

            // The table order is significant: the position in it decides where a missing line is
            // inserted.
            for (int i = 0; i < commNotes.Length; i++)
            {
                string commNoteLine = "";

                // A blank number leaves the line empty, which later removes any old line for that
                // kind. A "*" is added when the kind's label equals the patient's preferred
                // contact.
                if (!Patient.phoneIsBlank(commNotes[i][1]))
                    commNoteLine = (commNotes[i][2] == pref_contact ? "*" : "") + commNotes[i][0] + ":" + commNotes[i][1];

                // Only the first old line beginning "Prefix:" or "*Prefix:" is replaced. A
                // free-text line that happens to start that way is taken as the managed line.
                bool done = false;
                for (int j = 0; !done && j < oldNotesLineArr.Length; j++)
                {
                    if (oldNotesLineArr[j].StartsWith(commNotes[i][0] + ":") ||
                        oldNotesLineArr[j].StartsWith("*" + commNotes[i][0] + ":"))
                    {
                        oldNotesLineArr[j] = commNoteLine;
                        done = true;
                    }
                }

                // Searches for the first existing line that belongs to a later kind and inserts
                // before it.
                if (!done) // Phone number not present in Notes 
                {
                    List<string> tempList = new List<string>();
                    tempList.AddRange(oldNotesLineArr);

                    bool inserted = false;
                    for (int k = 0; !inserted && k < tempList.Count; k++)
                    {
                        // matchOrder is the table position of the existing line's kind, or -1 for
                        // free text, which never triggers an insert.
                        int matchOrder = -1;

                        // Figure out which connection we're currently dealing with in the temporary list...
                        for (int m = 0; m < commNotes.Length; m++)
                        {
                            if (tempList[k].StartsWith(commNotes[m][0] + ":") ||
                                tempList[k].StartsWith("*" + commNotes[m][0] + ":"))
                            {
                                matchOrder = m;
                                break;
                            }
                        }

                        // If our internal index i is less than the index indicated by our match, we need to insert the new line we're processing here...
                        // Ex// if we have a Home phone number to be added, and we come across a Cell number in our tempList, we need to insert it before
                        if (matchOrder != -1 && i < matchOrder)
                        {
                            tempList.Insert(k, commNoteLine);
                            inserted = true;
                        }
                    }

                    if (!inserted)  // No phone numbers exist or are less than the one we're trying to insert, so, just add it to the end
                    {
                        tempList.Add(commNoteLine);
                    }

                    oldNotesLineArr = tempList.ToArray();
                }
            }

            StringBuilder sb = new StringBuilder();
            // Empty slots left by blank numbers are dropped here, and each kept line ends with
            // CRLF. With notes "Call first" and "Wk:X" and only a cell number C, the result is
            // "Call first", "Cell:C", "Wk:X".
            for (int i = 0; i < oldNotesLineArr.Length; i++)
                if (!String.IsNullOrEmpty(oldNotesLineArr[i].Trim()))
                    sb.Append(oldNotesLineArr[i]).Append("\r\n");

            return sb.ToString();
        }

        public bool isOnlineAppt()
        {
            // With no online-appointment XML the answer is false without parsing. Otherwise the
            // "ea1" flag decides.
            if (String.IsNullOrEmpty(this.easyappt_xml))
                return false;
            return CNIcomponent.getBoolFromXML(this.easyappt_xml, "ea1");
        }

        // Returns empty string (NOT NULL) if the date passed in is null
        private static string getUT(DateTime? dt)
        {
            // A null date gives "", so the CREATED or LAST-MODIFIED line is written with an empty
            // value.
            if (!dt.HasValue)
                return "";

            // Converts to UTC and uses the iCalendar basic UTC form, such as 20XX0101T143000Z.
            return dt.Value.ToUniversalTime().ToString("yyyyMMddTHHmmssZ");
        }

        /// <summary>
        /// Return a version of the ICS (iCalendar) Start and End strings used for exporting schedule data
        /// </summary>
        /// <param name="startOrFalseForEnd"></param>
        /// <returns></returns>
        public static string getICSwrap(bool startOrFalseForEnd)
        {
            // Callers place getICS events between getICSwrap(true) and getICSwrap(false).
            if (startOrFalseForEnd)
            {
                StringBuilder sb = new StringBuilder();
                // AppendLine uses Environment.NewLine, while the closing text hard-codes CRLF.
                sb.Append("BEGIN:VCALENDAR").AppendLine();
                sb.Append("VERSION:2.0").AppendLine();
                sb.Append("PRODID:-//Solvator Solutions, Inc//NONSGML GarteLix//EN").AppendLine();
                sb.Append("CALSCALE:GREGORIAN").AppendLine();
                sb.Append("METHOD:PUBLISH").AppendLine();
                return sb.ToString();
            }
            else
                return "END:VCALENDAR\r\n"; // not much to do for an ending
        }

        /// <summary>
        /// Return a portion of the ICS string used for exporting scheduler data.
        /// Used by calendar programs such as GoogleCalendar, iCal, Outlook etc.
        /// </summary>
        /// <returns></returns>
        public string getICS()
        {
            // One VEVENT per appointment. Start and end come from date, time and duration, and the
            // times are converted to UTC by getUT.
            StringBuilder sb = new StringBuilder("BEGIN:VEVENT").AppendLine();
            // Adds hour and minute to date as stored, so a clock part already in date shifts the
            // start. Seconds are dropped.
            DateTime startTime = (this.date.Value.AddHours(this.time.Value.Hour)).AddMinutes(this.time.Value.Minute);

            sb.Append("DTSTART:" + getUT(startTime)).AppendLine();
            sb.Append("DTEND:" + getUT(startTime.AddMinutes(this.duration))).AppendLine();
            sb.Append("DTSTAMP:" + getUT(DateTime.Now)).AppendLine();
            // The UID combines an installation value from the application data with schedid, so
            // the same appointment keeps its UID across exports.
            sb.Append("UID:ralnedor" + NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid + "_" + schedid).AppendLine();
            // DTSTAMP reflects the export moment, while CREATED and LAST-MODIFIED come from the
            // record.
            sb.Append("CREATED:" + getUT(createdDate)).AppendLine();

            // The notes are used for both the description and the summary of the event
            sb.Append("DESCRIPTION:" + this.notes).AppendLine();

            sb.Append("LAST-MODIFIED:" + getUT(lastModifiedDate)).AppendLine();
            sb.Append("SEQUENCE:0").AppendLine();
            // Uses the same display text as the rest of the UI, for example "Signed-In".
            sb.Append("STATUS:" + this.getSchedStatusStr()).AppendLine();
            sb.Append("SUMMARY:" + this.notes).AppendLine();
            sb.Append("END:VEVENT").AppendLine();

            return sb.ToString();
        }

        public override string TableName
        {
            get
            {
                // Table that the SQL helpers use for this type.
                return "appts";
            }
        }

        // static elements

        public static string dateFormat = "yyyy-MM-dd HH:mm:ss.ffff zzzz";

        /// <summary>
        /// Guards one-time building of the shared column list. The flag is checked outside and
        /// inside the lock.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        static bool sqlColumnList_isInit = false;

        [NonSerialized]
        [XmlIgnore]
        readonly static object sqlColumnList_lockObj = new object();

        /// <summary>
        /// Shared by every instance through SqlColumnList. The ecl_imw and mi7 columns are not in
        /// it; the select overloads add them where needed.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        static List<SqlColumn> sqlColumnList;

        /// <summary>show; schedid
        /// SqlColumnList
        ///     unique identifier
        ///         string("schedid")
        ///     values
        ///         string("acctid")
        ///         string("empid")
        ///         string("mdate")
        ///         string("mtime")
        ///         string("xml")
        ///         string("showed")
        ///         string("si")
        ///         string("reschedid")
        ///         string("signedout")
        ///         string("yearout")
        ///         string("last_updated")
        ///         string("deleted")
        ///         string("eppointid")
        ///         string("ws_updated")
        ///         string("locid")
        ///         string("discharge_disp")
        ///         string("room")
        ///         string("roomtime")
        /// </summary>
        [XmlIgnore]
        public static List<SqlColumn> SqlColumnListStatic
        {
            get
            {
                // Double-checked lazy build, so concurrent first callers create the list only
                // once.
                if (!Schedule.sqlColumnList_isInit)
                {
                    lock (sqlColumnList_lockObj)
                    {
                        // Re-checked under the lock because another thread may have built the list
                        // while this one waited.
                        if (!Schedule.sqlColumnList_isInit)
                        {
                            sqlColumnList = new List<SqlColumn>();

                            // identifier
                            sqlColumnList.AddRange(new List<SqlColumn>(new SqlColumn[] {
                                new SqlColumn( "schedid",                   SqlColumn.DataType.Int32 ),

                                new SqlColumn( "acctid",                    SqlColumn.DataType.Int32 ),
                                new SqlColumn( "empid",                     SqlColumn.DataType.Int32 ),
                                new SqlColumn( "mdate",                     SqlColumn.DataType.Date ),
                                new SqlColumn( "mtime",                     SqlColumn.DataType.Time ),
                                new SqlColumn( "xml",                       SqlColumn.DataType.String ),
                                new SqlColumn( "showed",                    SqlColumn.DataType.Bool ),
                                new SqlColumn( "si",                        SqlColumn.DataType.Bool ),
                                new SqlColumn( "reschedid",                 SqlColumn.DataType.Int32 ),
                                new SqlColumn( "signedout",                 SqlColumn.DataType.Bool ),
                                new SqlColumn( "yearout",                   SqlColumn.DataType.Bool ),
                                new SqlColumn( "last_updated",              SqlColumn.DataType.DateTime ),
                                new SqlColumn( "deleted",                   SqlColumn.DataType.Bool ),
                                new SqlColumn( "eppointid",                 SqlColumn.DataType.Int32 ),
                                new SqlColumn( "ws_updated",                SqlColumn.DataType.DateTime ),
                                new SqlColumn( "locid",                     SqlColumn.DataType.Int32 ),
                                new SqlColumn( "discharge_disp",            SqlColumn.DataType.String ),
                                new SqlColumn( "room",                      SqlColumn.DataType.String ),
                                new SqlColumn( "roomtime",                  SqlColumn.DataType.DateTime ),
                                new SqlColumn( "created_date",              SqlColumn.DataType.DateTime ) // existing calendar value 'created_date'
                            }));

                            // Sorted by name with the same CompareName comparer that every
                            // SearchList_GetFirstMatching lookup passes.
                            ValneVo.Sort(ref sqlColumnList, SqlColumn.CompareName());

                            // The flag is set only after the list is fully built and sorted.
                            Schedule.sqlColumnList_isInit = true;
                        }
                    }
                }
                return sqlColumnList;
            }
        }

        [XmlIgnore]
        public override List<SqlColumn> SqlColumnList
        {
            get
            {
                // Every instance returns the same shared list, so it must not be modified by
                // callers.
                return Schedule.SqlColumnListStatic;
            }
        }

        [XmlIgnore]
        public override List<NORMETOObjectIdentifier> IdListDerived
        {
            get
            {
                // The single identifier is schedid, which is 0 for records not yet stored.
                List<NORMETOObjectIdentifier> idListDerived = new List<NORMETOObjectIdentifier>();
                idListDerived.Add(new NORMETOObjectIdentifier(NORMETOObjectIdentifier.Type.Id, this.schedid));

                return idListDerived;
            }
        }

        public override void setMemberFromSqlValue(SqlColumn col, SqlColumnValue colVal)
        {
            // Called once per column of a row. The "xml" column is only stored here and is
            // expanded later in getFromRowValPost.
            switch (col.name)
            {
                // unique Identifier(s)
                case "schedid":
                    this.schedid = (int)colVal.value;
                    break;

                // values
                case "acctid":
                    this.acctid = (int)colVal.value;
                    break;
                case "empid":
                    this.empid = (int)colVal.value;
                    break;
                case "mdate":
                    this.date = (DateTime?)colVal.value;
                    break;
                case "mtime":
                    this.time = (DateTime?)colVal.value;
                    break;
                case "xml":
                    // Only the raw text is kept here, because the members inside it are set after
                    // the whole row is read.
                    this.xml = (string)colVal.value;
                    break;
                case "showed":
                    this.showed = (bool)colVal.value;
                    break;
                case "si":
                    this.signedin = (bool)colVal.value;
                    break;
                case "reschedid":
                    this.reschedid = (int)colVal.value;
                    break;
                case "signedout":
                    this.signedin = (bool)colVal.value;
                    break;
                case "yearout":
                    this.yearOut = (bool)colVal.value;
                    break;
                case "last_updated":
                    this.lastModifiedDate = (DateTime?)colVal.value;
                    break;
                case "deleted":
                    this.deleted = (bool)colVal.value;
                    break;
                case "eppointid":
                    this.externalid = (int)colVal.value;
                    break;
                // ws_updated is read as part of the column list but not kept in any member.
                case "ws_updated":
                    break;
                case "locid":
                    this.locid = (int)colVal.value;
                    break;
                case "discharge_disp":
                    this.dischargeDisposition = (string)colVal.value;
                    break;
                case "room":
                    this.currentRoom = (string)colVal.value;
                    break;
                case "roomtime":
                    this.currentRoomTime = (DateTime?)colVal.value;
                    break;
                case "ecl_imw_visit_id":
                    this.eclImwVisitId = (string)colVal.value;
                    break;
                case "ecl_imw_submitted":
                    this.eclImwSubmitted = (bool)colVal.value;
                    break;
                case "ecl_imw_appt_action":
                    this.eclImwApptAction = (EyecareLeadersSystem.AppointmentAction)((int)colVal.value);
                    break;
                case "ecl_imw_appt_data":
                    // The blob is gzip-compressed binary-serialized data; UnZip restores the text
                    // and BinaryDeserializeFromString rebuilds the object.
                    this.eclImwApptData = NORMETOAdmin.BinaryDeserializeFromString<EyecareLeadersSystem.AppointmentData>(CNIGZip.UnZip((byte[])colVal.value));
                    break;
                case "mi7_hl7_appt_id":
                    this.mi7Hl7ApptId = (string)colVal.value;
                    break;
                case "mi7_appt_type_desc":
                    this.mi7ApptTypeDescription = (string)colVal.value;
                    break;
                case "mi7_appt_type_code":
                    this.mi7ApptTypeCode = (string)colVal.value;
                    break;
                default:
                    // Columns not named here, such as created_date, go to the base handler.
                    this.setBaseMemberFromSqlValue(col, colVal);
                    break;
            }
        }

        public override void getFromRowValPost(List<SqlColumnValue> colValNameSortedList)
        {
            // Runs after every column has been set. An empty row changes nothing.
            if (!ValneVo.NotNullOrEmpty<SqlColumnValue>(colValNameSortedList))
                return;

            // The lookup relies on the list being sorted by name with the same comparer.
            SqlColumnValue xmlCV = ValneVo.SearchList_GetFirstMatching<SqlColumnValue>(new SqlColumnValue("xml"), colValNameSortedList, SqlColumn.CompareName());

            if (xmlCV != null)
                this.setMembersFromXml();
        }

        public void setMembersFromXml()
        {
            // Reads the same tags as the XML constructor from the raw xml already stored on the
            // object.
            this.duration = CNIcomponent.getIntFromXML(xml, "f");
            this.notes = CNIcomponent.getStrFromXML(xml, "g");
            this.confirmed = CNIcomponent.getBoolFromXML(xml, "h");
            this.type = CNIcomponent.getStrFromXML(xml, "i");
            this.alerts = CNIcomponent.getStrFromXML(xml, "a1");
            this.signedinTime = CNIcomponent.getTimeFromXML(xml, "j", new string[] { dateFormat, "yyyy-MM-dd HH:mm:ss.ffff zzzz", "yyyy-MM-dd HH:mm:ss zzzz", "yyyy-MM-dd HH:mm:ss" });
            this.signedoutMin = CNIcomponent.getIntFromXML(xml, "k");
            this.cancelled = CNIcomponent.getBoolFromXML(xml, "l");
            this.yearOut = CNIcomponent.getBoolFromXML(xml, "m");
            this.Typec = CNIcomponent.getIntFromXML(xml, "n");
            this.initals = CNIcomponent.getStrFromXML(xml, "o");
            this.flag = CNIcomponent.getBoolFromXML(xml, "p");
            this.status_xml = CNIcomponent.getStrFromXML(xml, "q");
            this.flag2 = CNIcomponent.getBoolFromXML(xml, "r");
            this.createdDate = CNIcomponent.getTimeFromXML(xml, "u", new string[] { dateFormat, "yyyy-MM-dd HH:mm:ss.ffff zzzz", "yyyy-MM-dd HH:mm:ss zzzz", "yyyy-MM-dd HH:mm:ss" });
            this.lastModifiedDate = CNIcomponent.getTimeFromXML(xml, "v", new string[] { dateFormat, "yyyy-MM-dd HH:mm:ss.ffff zzzz", "yyyy-MM-dd HH:mm:ss zzzz", "yyyy-MM-dd HH:mm:ss" });
            // Can only raise saved, so a flag set earlier by setAsExisting or by a column
            // survives.
            if (!this.saved)
                this.saved = CNIcomponent.getBoolFromXML(xml, "w");

            this.admitReasonCode = new Code();
            this.admitReasonCode.CodeStr = CNIcomponent.getStrFromXML(xml, "t1");
            this.admitReasonCode.Description = CNIcomponent.getStrFromXML(xml, "t2");
            this.admitReasonCode.codeClass = CNIcomponent.getStrFromXML(xml, "t3");
            this.admitReasonCode.CodeSystem = CNIcomponent.getStrFromXML(xml, "t4");

            this.eppointpre = CNIcomponent.getBoolFromXML(xml, "x");
            this.easyappt_xml = CNIcomponent.getStrFromXML(xml, "y");
            this.referral = CNIcomponent.getStrFromXML(xml, "ref");
            this.marketing = CNIcomponent.getStrFromXML(xml, "z");
        }

        protected override void deserialize<T>(string xml)
        {
        }

        public override void getBaseSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, out bool idNotIncluded)
        {
            // Defaults to true, so the derived step adds the natural key as select conditions
            // unless an id condition is added below.
            idNotIncluded = true;

            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            // identifiers
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) ||
                 sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                 sqlActionType.Equals(SqlHandler.SqlActionType.Delete)) &&
                this.schedid > 0)
            {
                // The Id matches our RecordId table - therefore, omit it for the values list
                SqlColumn col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("schedid"), this.SqlColumnList, SqlColumn.CompareName());
                // When a positive schedid exists for select, insert or delete, the row is
                // addressed by schedid alone.
                if (col != null)
                {
                    queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.schedid)));

                    // Signals getDerivedSqlValues to skip the natural-key conditions on a select.
                    idNotIncluded = false;
                }
            }
        }

        public override void getDerivedSqlValues(SqlHandler.SqlActionType sqlActionType, ref SqlQueryConditionCollection queryCondColl, bool forceAll, bool idNotIncluded)
        {
            if (queryCondColl == null)
                queryCondColl = new SqlQueryConditionCollection();

            // acctid, empid, date, time and locid go in on insert and update, and on a select that
            // has no schedid.
            if ((sqlActionType.Equals(SqlHandler.SqlActionType.Select) && idNotIncluded) ||
                 sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                 sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col = null;

                // Non-Null values
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("acctid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.acctid)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("empid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.empid)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("mdate"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.date)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("mtime"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.time)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("locid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.locid)));
            }

            // The remaining columns are written only on insert and update, never used as select
            // filters.
            if (sqlActionType.Equals(SqlHandler.SqlActionType.Insert) ||
                 sqlActionType.Equals(SqlHandler.SqlActionType.Update))
            {
                SqlColumn col = null;

                // Nullable values
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("showed"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.showed)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("si"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.signedin)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("reschedid"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.reschedid)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("signedout"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.signedin)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("yearout"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.yearOut)));

                // The modified stamp is set on the object before writeXML runs below, so the "v"
                // tag and the last_updated column carry the same time.
                this.lastModifiedDate = NORMETOAdmin.Admin.getCurrentTime();
                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("last_updated"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.lastModifiedDate)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("deleted"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.deleted)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("discharge_disp"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition( new SqlColumnValue( col, this.dischargeDisposition ) ) );

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("room"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.currentRoom)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("roomtime"), this.SqlColumnList, SqlColumn.CompareName());
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.currentRoomTime)));

                col = ValneVo.SearchList_GetFirstMatching(new SqlColumn("xml"), this.SqlColumnList, SqlColumn.CompareName());
                // Packed last so the XML includes the freshly stamped lastModifiedDate.
                queryCondColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, this.writeXML())));
            }
        }

        /// <summary>
        /// acctid, locid, empid, mdate, mtime
        /// </summary>
        /// <param name="colColl"></param>
        /// <param name="condColl"></param>
        public override void getSqlSelectIdColumnInfo(ref SqlColumnCollection colColl, ref SqlQueryConditionCollection condColl)
        {
            // Selects only schedid, filtered by account, location, employee, date and time, to
            // find the id of the row matching this appointment's natural key.
            colColl = new SqlColumnCollection();
            SqlColumn col_schedid = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("schedid"), this.SqlColumnList, SqlColumn.CompareName());
            colColl.setColumn(col_schedid);

            // Non-Null values
            SqlColumn col_acctid = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), this.SqlColumnList, SqlColumn.CompareName());
            SqlColumn col_locid  = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), this.SqlColumnList, SqlColumn.CompareName());
            SqlColumn col_empid  = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), this.SqlColumnList, SqlColumn.CompareName());
            SqlColumn col_mdate  = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("mdate"), this.SqlColumnList, SqlColumn.CompareName());
            SqlColumn col_mtime  = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("mtime"), this.SqlColumnList, SqlColumn.CompareName());

            // Location is part of the key here, so the same slot at another location counts as a
            // different row.
            condColl = new SqlQueryConditionCollection();
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col_acctid, this.acctid)));
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col_locid, this.locid)));
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col_empid, this.empid)));
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col_mdate, this.date)));
            condColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col_mtime, this.time)));
        }

        // Custom Comparers
        private static IComparer<Schedule> EmpidComparer = null;
        /// <summary>
        /// Each comparer is created on first request and then reused. The comparers hold no state,
        /// so a duplicate made by a concurrent first call does no harm.
        /// </summary>
        private static IComparer<Schedule> SchedidComparer = null;
        private static IComparer<Schedule> SignInTimeComparer = null;
        private static IComparer<Schedule> DateTimeDurationComparer = null;
        private static IComparer<Schedule> DateTimeComparer = null;
        private static IComparer<Schedule> AcctidAndDateTimeComparer = null;
        private static IComparer<Schedule> DurationComparer = null;
        private static IComparer<Schedule> DateTimeInRangeComparer = null;
        private static IComparer<Schedule> EmpidAndDateTimeComparer = null;
        private static IComparer<Schedule> Mi7Hl7ApptIdComparer = null;

        [NonSerialized]
        [XmlIgnore]
        private static IComparer<Schedule> Custom1Comparer = null;

        public static IComparer<Schedule> CompareEmpid()
        {
            // Lazy creation. The other Compare* accessors below follow the same pattern.
            if (Schedule.EmpidComparer == null)
                Schedule.EmpidComparer = new ComparerClasses.CompareEmpid();

            return Schedule.EmpidComparer;
        }

        public static IComparer<Schedule> CompareSchedid()
        {
            if (Schedule.SchedidComparer == null)
                Schedule.SchedidComparer = new ComparerClasses.CompareSchedid();

            return Schedule.SchedidComparer;
        }

        public static IComparer<Schedule> Compare_SignInTime()
        {
            if (Schedule.SignInTimeComparer == null)
                Schedule.SignInTimeComparer = new ComparerClasses.CompareSignInTime();

            return Schedule.SignInTimeComparer;
        }

        public static IComparer<Schedule> CompareDateTimeDuration()
        {
            if (Schedule.DateTimeDurationComparer == null)
                Schedule.DateTimeDurationComparer = new ComparerClasses.CompareDateTimeDuration();

            return Schedule.DateTimeDurationComparer;
        }

        public static IComparer<Schedule> CompareDateTime()
        {
            if (Schedule.DateTimeComparer == null)
                Schedule.DateTimeComparer = new ComparerClasses.CompareDateTime();

            return Schedule.DateTimeComparer;
        }

        public static IComparer<Schedule> CompareAcctidAndDateTime()
        {
            if (Schedule.AcctidAndDateTimeComparer == null)
                Schedule.AcctidAndDateTimeComparer = new ComparerClasses.CompareAcctidAndDateTime();

            return Schedule.AcctidAndDateTimeComparer;
        }

        public static IComparer<Schedule> CompareDuration()
        {
            if (Schedule.DurationComparer == null)
                Schedule.DurationComparer = new ComparerClasses.CompareDuration();

            return Schedule.DurationComparer;
        }

        public static IComparer<Schedule> CompareDateTimeInRange()
        {
            if (Schedule.DateTimeInRangeComparer == null)
                Schedule.DateTimeInRangeComparer = new ComparerClasses.CompareDateTimeInRange();

            return Schedule.DateTimeInRangeComparer;
        }

        public static IComparer<Schedule> CompareEmpidAndDateTime()
        {
            if (Schedule.EmpidAndDateTimeComparer == null)
                Schedule.EmpidAndDateTimeComparer = new ComparerClasses.CompareEmpidAndDateTime();

            return Schedule.EmpidAndDateTimeComparer;
        }

        public static IComparer<Schedule> CompareMi7Hl7ApptId()
        {
            if (Schedule.Mi7Hl7ApptIdComparer == null)
                Schedule.Mi7Hl7ApptIdComparer = new ComparerClasses.CompareMi7Hl7ApptId();

            return Schedule.Mi7Hl7ApptIdComparer;
        }

        public static IComparer<Schedule> CompareCustom1()
        {
            if (Schedule.Custom1Comparer == null)
                Schedule.Custom1Comparer = new ComparerClasses.CompareCustom1();

            return Schedule.Custom1Comparer;
        }

        // Special Comparer classes
        public class ComparerClasses
        {
            /// <summary>
            /// Each nested comparer exposes a static CompareStatic so the comparers can be chained
            /// without creating instances.
            /// </summary>
            public class CompareEmpid : IComparer<Schedule>
            {
                public int Compare(Schedule schedA, Schedule schedB)
                {
                    return ComparerClasses.CompareEmpid.CompareStatic(schedA, schedB);
                }

                public static int CompareStatic(Schedule schedA, Schedule schedB)
                {
                    return schedA.empid.CompareTo(schedB.empid);
                }
            }

            public class CompareSchedid : IComparer<Schedule>
            {
                public int Compare(Schedule schedA, Schedule schedB)
                {
                    return ComparerClasses.CompareSchedid.CompareStatic(schedA, schedB);
                }

                public static int CompareStatic(Schedule schedA, Schedule schedB)
                {
                    return schedA.schedid.CompareTo(schedB.schedid);
                }
            }

            public class CompareSignInTime : IComparer<Schedule>
            {
                public int Compare(Schedule schedA, Schedule schedB)
                {
                    return ComparerClasses.CompareSignInTime.CompareStatic(schedA, schedB);
                }

                public static int CompareStatic(Schedule schedA, Schedule schedB)
                {
                    // Sign-in times are used only when both records have one.
                    if (schedA.signedinTime.HasValue && schedB.signedinTime.HasValue)
                        return schedA.signedinTime.Value.Ticks.CompareTo(schedB.signedinTime.Value.Ticks);

                    // Otherwise both fall back to the appointment date, even if one of them has a
                    // sign-in time.
                    return schedA.date.Value.Ticks.CompareTo(schedB.date.Value.Ticks);
                }
            }

            public class CompareDateTimeDuration : IComparer<Schedule>
            {
                public int Compare(Schedule schedA, Schedule schedB)
                {
                    return ComparerClasses.CompareDateTimeDuration.CompareStatic(schedA, schedB);
                }

                public static int CompareStatic(Schedule schedA, Schedule schedB)
                {
                    int compNum = ComparerClasses.CompareDateTime.CompareStatic(schedA, schedB);
                    if (compNum != 0)
                        return compNum;

                    return ComparerClasses.CompareDuration.CompareStatic(schedA, schedB);
                }
            }

            public class CompareDateTime : IComparer<Schedule>
            {
                public int Compare(Schedule schedA, Schedule schedB)
                {
                    return ComparerClasses.CompareDateTime.CompareStatic(schedA, schedB);
                }

                public static int CompareStatic(Schedule schedA, Schedule schedB)
                {
                    // Records missing a date or time sort before complete ones, and two incomplete
                    // records compare equal.
                    if (!schedA.date.HasValue || !schedA.time.HasValue)
                    {
                        if (!schedB.date.HasValue || !schedB.time.HasValue)
                            return 0;
                        else
                            return -1; // null date/time is less than non-null
                    }
                    else
                    {
                        if (!schedB.date.HasValue || !schedB.time.HasValue)
                            return 1; // non-null date/time is greater than null
                        else
                        {
                            // getTime combines date and time with seconds, so the start moments
                            // are compared exactly.
                            DateTimeStartEnd schedA_startEnd = schedA.getTime();
                            DateTimeStartEnd schedB_startEnd = schedB.getTime();

                            return DateTime.Compare(schedA_startEnd.startTime.Value, schedB_startEnd.startTime.Value);
                        }
                    }
                }
            }

            public class CompareAcctidAndDateTime : IComparer<Schedule>
            {
                public int Compare(Schedule schedA, Schedule schedB)
                {
                    return ComparerClasses.CompareAcctidAndDateTime.CompareStatic(schedA, schedB);
                }

                public static int CompareStatic(Schedule schedA, Schedule schedB)
                {
                    // Orders by account first through the base comparer, then by start time within
                    // an account.
                    int compNum = NORMETOObject.CompareAcctid().Compare(schedA, schedB);
                    if (compNum != 0)
                        return compNum;

                    return Schedule.CompareDateTime().Compare(schedA, schedB);
                }
            }

            public class CompareDuration : IComparer<Schedule>
            {
                public int Compare(Schedule schedA, Schedule schedB)
                {
                    return ComparerClasses.CompareDuration.CompareStatic(schedA, schedB);
                }

                public static int CompareStatic(Schedule schedA, Schedule schedB)
                {
                    return schedA.duration.CompareTo(schedB.duration);
                }
            }

            public class CompareDateTimeInRange : IComparer<Schedule>
            {
                public int Compare(Schedule schedA, Schedule schedB)
                {
                    return ComparerClasses.CompareDateTimeInRange.CompareStatic(schedA, schedB);
                }

                public static int CompareStatic(Schedule schedA, Schedule schedB)
                {
                    // Missing date or time is handled as in CompareDateTime.
                    if (!schedA.date.HasValue || !schedA.time.HasValue)
                    {
                        if (!schedB.date.HasValue || !schedB.time.HasValue)
                            return 0;
                        else
                            return -1; // null date/time is less than non-null
                    }
                    else
                    {
                        if (!schedB.date.HasValue || !schedB.time.HasValue)
                            return 1; // non-null date/time is greater than null (and is not in the range of a null date/time)
                        else
                        {
                            DateTimeStartEnd schedA_startEnd = schedA.getTime();
                            DateTimeStartEnd schedB_startEnd = schedB.getTime();

                            // Overlapping ranges compare as 0, so this suits searching for the
                            // appointment that covers a slot. Overlap is not transitive, though: A
                            // overlapping B and B overlapping C does not make A equal C.
                            if (DateTimeHelpers.TimeInRange(schedA_startEnd, schedB_startEnd, false))
                                return 0; // either one is in range of the other, therefore return '0'
                            else if (schedA_startEnd.startTime.Value < schedB_startEnd.startTime.Value)
                                return -1; // schedA is less than the range of schedB
                            else
                                return 1; // schedA is greater than the range of schedB
                        }
                    }
                }
            }
            
            public class CompareMi7Hl7ApptId : IComparer<Schedule>
            {
                public int Compare(Schedule schedA, Schedule schedB)
                {
                    return ComparerClasses.CompareMi7Hl7ApptId.CompareStatic(schedA, schedB);
                }

                public static int CompareStatic(Schedule schedA, Schedule schedB)
                {
                    // Compares the mi7 appointment id strings with the library's standard string
                    // comparer.
                    return NORMETOString.CompareNormal().Compare(schedA.mi7Hl7ApptId, schedB.mi7Hl7ApptId);
                }
            }

            public class CompareCustom1 : IComparer<Schedule>
            {
                public int Compare(Schedule a, Schedule b)
                {
                    return ComparerClasses.CompareCustom1.CompareStatic(a, b);
                }

                public static int CompareStatic(Schedule a, Schedule b)
                {
                    // Start time first, then schedid, so records at the same moment still get a
                    // stable order.
                    int compInt = Schedule.CompareDateTime().Compare(a, b);
                    if (compInt != 0)
                        return compInt;

                    return Schedule.CompareSchedid().Compare(a, b);
                }
            }

            public class CompareEmpidAndDateTime : IComparer<Schedule>
            {
                public int Compare(Schedule schedA, Schedule schedB)
                {
                    return ComparerClasses.CompareEmpidAndDateTime.CompareStatic(schedA, schedB);
                }

                public static int CompareStatic(Schedule schedA, Schedule schedB)
                {
                    // Groups by employee, then orders each employee's appointments by start time.
                    int compNum = Schedule.CompareEmpid().Compare(schedA, schedB);
                    if (compNum != 0)
                        return compNum;

                    return Schedule.CompareDateTime().Compare(schedA, schedB);
                }
            }
        }

        /// <summary>
        /// Loads lists of Schedule rows through the shared SQL helpers. Each select overload builds
        /// column and condition collections and hands them to sqlSelect.
        /// </summary>
        public class ListContainer : NORMETOObjectListContainer<Schedule>
        {
            public ListContainer()
                : base()
            {
            }

            public ListContainer( bool ignoreAuditLog )
                : this()
            {
                // Stores the flag on the base container, which decides whether audit logging
                // applies.
                this.ignoreAuditLog = ignoreAuditLog;
            }

            public bool select(int? acctid, DateTime? startDT, DateTime? endDT, DateTime? lastModifiedDT, bool forRefresh, ThreadWrapper bwWrap)
            {
                // Starts from a copy of the shared column list, so adding columns never alters the
                // static one.
                List<SqlColumn> colList = ValneVo.getNewList<SqlColumn>(Schedule.SqlColumnListStatic);
                SqlColumnCollection colColl = new SqlColumnCollection(colList);

                // order by last_updated desc
                SqlQueryConditionCollection whereColl = new SqlQueryConditionCollection();
                SqlColumn col = null;

                // Each filter is optional and applied only when given. The date bounds are
                // inclusive.
                if (acctid.HasValue)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), Schedule.SqlColumnListStatic, SqlColumn.CompareName());
                    whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid.Value)));
                }

                if (startDT.HasValue)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("mdate"), Schedule.SqlColumnListStatic, SqlColumn.CompareName());
                    // Filters are joined with And, so an account plus a date range returns that
                    // account's rows between the two dates.
                    whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, startDT.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And, 0), SqlQueryCondition.ConjunctionOperator.And);
                }

                if (endDT.HasValue)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("mdate"), Schedule.SqlColumnListStatic, SqlColumn.CompareName());
                    whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, endDT.Value), SqlQueryCondition.Operator.LessThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And, 0), SqlQueryCondition.ConjunctionOperator.And);
                }

                if (lastModifiedDT.HasValue)
                {
                    col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_updated"), Schedule.SqlColumnListStatic, SqlColumn.CompareName());
                    whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, lastModifiedDT.Value), SqlQueryCondition.Operator.GreaterThanOrEqualTo, SqlQueryCondition.ConjunctionOperator.And, 0), SqlQueryCondition.ConjunctionOperator.And);
                }

                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_updated"), Schedule.SqlColumnListStatic, SqlColumn.CompareName());
                // Results come back newest-modified first.
                whereColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>(new SqlColumn[] { col }), "desc", 0));

                // forRefresh and the thread wrapper are passed through unchanged to the base
                // select.
                return this.sqlSelect(null, colColl, whereColl, forRefresh, bwWrap);
            }

            public bool select(int acctid, string eclImwVisitId, ThreadWrapper bwWrap)
            {
                // An empty visit id returns false without running any query.
                if (String.IsNullOrEmpty(eclImwVisitId))
                    return false;

                List<SqlColumn> colList = ValneVo.getNewList<SqlColumn>(Schedule.SqlColumnListStatic);
                SqlColumnCollection colColl = new SqlColumnCollection(colList);

                // Defining the where clause for getting the last schedule, 
                // of a specific patient, by using the appointment visit ID.
                SqlQueryConditionCollection whereColl = new SqlQueryConditionCollection();
                SqlColumn col = null;
                
                // These filter columns are built locally rather than looked up, because the
                // ecl_imw columns are not in the shared list.
                col = new SqlColumn("acctid", SqlColumn.DataType.Int32);
                whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));
                
                col = new SqlColumn("ecl_imw_visit_id", SqlColumn.DataType.String);
                whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, eclImwVisitId)));
                
                // Orders by insid descending and limits to one row, so only the latest matching
                // record is loaded.
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("insid"), Schedule.SqlColumnListStatic, SqlColumn.CompareName());
                whereColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.OrderBy, new List<SqlColumn>(new SqlColumn[] { col }), "desc", 0));
                // The limit of 1 is passed as an object value.
                whereColl.setColumn(new SqlQueryCondition(SqlQueryCondition.ParameterType.Limit, null, 1 as object, 1));

                return this.sqlSelect(null, colColl, whereColl, false, bwWrap);
            }

            public bool select(int acctid, DateTime mDate_start, List<EyecareLeadersSystem.AppointmentAction> eclImwApptActionList, ThreadWrapper bwWrap)
            {
                // Loads rows for one account and day that have a visit id but have not yet been
                // submitted.
                List<SqlColumn> colList = ValneVo.getNewList<SqlColumn>(Schedule.SqlColumnListStatic);
                SqlColumnCollection colColl = new SqlColumnCollection(colList);

                // The ecl_imw columns are added to the selected set so that setMemberFromSqlValue
                // receives them.
                colColl.setColumn(new SqlColumn("ecl_imw_visit_id", SqlColumn.DataType.String));
                colColl.setColumn(new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool));
                colColl.setColumn(new SqlColumn("ecl_imw_appt_action", SqlColumn.DataType.Int32));
                colColl.setColumn(new SqlColumn("ecl_imw_appt_data", SqlColumn.DataType.LongBlob));

                SqlQueryConditionCollection whereColl = new SqlQueryConditionCollection();
                SqlColumn col = null;

                col = new SqlColumn("acctid", SqlColumn.DataType.Int32);
                whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));

                col = new SqlColumn("mdate", SqlColumn.DataType.Date);
                // Exact match on the single day passed in.
                whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, mDate_start)));

                col = new SqlColumn("ecl_imw_visit_id", SqlColumn.DataType.String);
                // A condition with value null and operator IsNot requires a visit id to be
                // present.
                whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null), SqlQueryCondition.Operator.IsNot));
                
                col = new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool);
                // Only rows not yet submitted are returned.
                whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false)));

                if (ValneVo.NotNullOrEmpty<EyecareLeadersSystem.AppointmentAction>(eclImwApptActionList))
                {
                    col = new SqlColumn("ecl_imw_appt_action", SqlColumn.DataType.Int32);
                    for (int i = 0; i < eclImwApptActionList.Count; i++)
                    {
                        EyecareLeadersSystem.AppointmentAction action = eclImwApptActionList[i];
                        // Each requested action adds an EqualTo condition joined by Or and tagged
                        // with the pair {0, i}. A null or empty list puts no limit on the action.
                        whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)action), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or,null), new List<int?>(new int?[] { 0, i }));
                    }
                }

                return this.sqlSelect(null, colColl, whereColl, false, bwWrap);
            }

            /// <summary>
            /// Same as the single-day overload, except the date filter becomes an optional
            /// inclusive range.
            /// </summary>
            public bool select(int acctid, DateTime? mDate_start, DateTime? mDate_end, List<EyecareLeadersSystem.AppointmentAction> eclImwApptActionList, ThreadWrapper bwWrap)
            {
                List<SqlColumn> colList = ValneVo.getNewList<SqlColumn>(Schedule.SqlColumnListStatic);
                SqlColumnCollection colColl = new SqlColumnCollection(colList);

                colColl.setColumn(new SqlColumn("ecl_imw_visit_id", SqlColumn.DataType.String));
                colColl.setColumn(new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool));
                colColl.setColumn(new SqlColumn("ecl_imw_appt_action", SqlColumn.DataType.Int32));
                colColl.setColumn(new SqlColumn("ecl_imw_appt_data", SqlColumn.DataType.LongBlob));

                SqlQueryConditionCollection whereColl = new SqlQueryConditionCollection();
                SqlColumn col = null;

                col = new SqlColumn("acctid", SqlColumn.DataType.Int32);
                whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, acctid)));

                col = new SqlColumn("mdate", SqlColumn.DataType.Date);
                // Either bound may be missing. With neither, every date for the account qualifies.
                if (mDate_start.HasValue)
                    whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, mDate_start), SqlQueryCondition.Operator.GreaterThanOrEqualTo));
                if (mDate_end.HasValue)
                    whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, mDate_end), SqlQueryCondition.Operator.LessThanOrEqualTo));

                col = new SqlColumn("ecl_imw_visit_id", SqlColumn.DataType.String);
                whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, null), SqlQueryCondition.Operator.IsNot));

                col = new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool);
                whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, false)));

                if (ValneVo.NotNullOrEmpty<EyecareLeadersSystem.AppointmentAction>(eclImwApptActionList))
                {
                    col = new SqlColumn("ecl_imw_appt_action", SqlColumn.DataType.Int32);
                    for (int i = 0; i < eclImwApptActionList.Count; i++)
                    {
                        EyecareLeadersSystem.AppointmentAction action = eclImwApptActionList[i];
                        whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, (int)action), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or, null), new List<int?>(new int?[] { 0, i }));
                    }
                }

                return this.sqlSelect(null, colColl, whereColl, false, bwWrap);
            }
    
            public bool select_mi7(SqlColumnCollection colColl, List<string> mi7Hl7ApptIdList, ThreadWrapper bwWrap)
            {
                // An empty or null id list returns false without running a query.
                if (!ValneVo.NotNullOrEmpty( mi7Hl7ApptIdList))
                    return false;

                if (colColl == null)
                    colColl = new SqlColumnCollection(ValneVo.getNewList( Schedule.SqlColumnListStatic ));

                SqlQueryConditionCollection whereColl = new SqlQueryConditionCollection();

                SqlColumn col = null;
                col = new SqlColumn("mi7_hl7_appt_id", SqlColumn.DataType.String);
                List<object> mi7Hl7ApptIdObjList = ListUtil.convertListToListOfObject<object>(mi7Hl7ApptIdList);
                // All ids go into a single In condition, so one query loads them all.
                whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, mi7Hl7ApptIdObjList), SqlQueryCondition.Operator.In));

                return this.sqlSelect(null, colColl, whereColl, false, bwWrap);
            }

            public bool select(SqlColumnCollection colColl, List<int> schedIdList, ThreadWrapper bwWrap)
            {
                // Same pattern as select_mi7, keyed on schedid.
                if (!ValneVo.NotNullOrEmpty(schedIdList))
                    return false;

                if (colColl == null)
                    colColl = new SqlColumnCollection(ValneVo.getNewList(Schedule.SqlColumnListStatic));

                SqlQueryConditionCollection whereColl = new SqlQueryConditionCollection();

                SqlColumn col = null;
                col = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("schedid"), Schedule.SqlColumnListStatic, SqlColumn.CompareName());
                List<object> schedIdObjList = ListUtil.convertListToListOfObject<object>(schedIdList);
                // The ints are boxed into objects so they fit the In condition's value list.
                whereColl.setColumn(new SqlQueryCondition(new SqlColumnValue(col, schedIdObjList), SqlQueryCondition.Operator.In));

                return this.sqlSelect(null, colColl, whereColl, false, bwWrap);
            }
        }

        /// <summary>
        /// Status values produced by getSchedStatus and turned into text by statusString.
        /// </summary>
        public enum SchedStatus
        {
            template,
            blockout,
            signedout,
            signedin,
            missed,
            confirmed,
            unconfirmed,
            canceled,
            leftmessage,
            deleted,
            /// <summary>
            /// Neither getSchedStatus nor statusString produces InRoom; statusString maps it to an
            /// empty string.
            /// </summary>
            InRoom
        }

        /// <summary>
        /// Kinds of appointment change passed to getLogHelp. Values 8, 9, 21 and 22 have no member
        /// and are matched there as bare numbers.
        /// </summary>
        public enum ApptLogChange
        {
            NONE = 0,
            New = 1,
            Patient = 2,
            Date = 3,
            Time = 4,
            Alerts = 5,
            Duration = 6,
            Employee = 7,
            /// <summary>
            /// The numbering skips 8 and 9, so the explicit values must stay as they are for stored
            /// log rows to keep their meaning.
            /// </summary>
            Deleted = 10,
            ExternalID = 11,
            Flag = 12,
            BillCodes = 13,
            Status = 14,
            LeftMessage = 15,
            Notes = 16,
            Recurring = 17,
            Missed = 18,
            Type = 19,
            YearOut = 20,
            Flag2 = 23,
            Room = 24,
            Referral = 25,
            Marketing = 26,
            // Kinds the online-scheduling sync (036 EasyApptManager) is handed; no stored log row uses them.
            Change = 27,
            cancel = 28,
            clear = 29,
            update_priority = 30,
            complete_change = 31
        }

        /// <summary>
        /// The ordinal indexes the attribute array in getBoolSetting, so the member order must
        /// match that array.
        /// </summary>
        public enum ScheduleSetting
        {
            AllowReferral,
            DoNotResched
        }

        /// <summary>
        /// Uses the same typec - 1 match as getSchedApptType but returns the type's fee text, or ""
        /// when none matches.
        /// </summary>
        internal static string getSchedTypeGFEFee(ScheduleApptType[] types, int typec)
        {
            // The first matching type wins.
            for (int i = 0; i < types.Length; ++i)
                if (types[i].typeid == typec - 1) return types[i].gfe_fee;

            return string.Empty;
        }

        internal static string getSchedTypeGFEDesc(ScheduleApptType[] types, int typec)
        {
            for (int i = 0; i < types.Length; ++i)
                if (types[i].typeid == typec - 1) return types[i].gfe_desc;

            return string.Empty;
        }

        /// <summary>
        /// Turns the marketing JSON into a comma-separated list of the selected answers, in the
        /// order of the definitions array.
        /// </summary>
        public static String getSchedMarketing(SchedMarketing[] sms, Schedule s)
        {
            // A missing definitions array or empty marketing text gives "" without parsing.
            if (sms == null)
            {
                return "";
            }
            else if (String.IsNullOrEmpty(s.marketing))
            {
                return "";
            }
            else
            {
                SchedMarketing sm;
                // The text must be a JSON object. JObject.Parse throws on anything else.
                JObject o = JObject.Parse(s.marketing);
                List<string> choices = new List<string>();
                for(int i=0;i<sms.Length;i++)
                {
                    sm = sms[i];
                    // Keys are the definition ids as strings, and keys with no matching definition
                    // are ignored.
                    if (o.ContainsKey(sm.id.ToString()))
                    {
                        string value = o.Value<string>(sm.id.ToString());
                        if (!string.IsNullOrEmpty(value))
                        {
                            // A type 0 answer of "1" is shown as the definition's name. Any other
                            // non-empty value is shown as written.
                            if (sm.type == 0 && value.Equals("1"))
                            {
                                choices.Add(sm.name);
                            }
                            else
                            {
                                choices.Add(value);
                            }
                        }
                    }
                }
                // For example, {"3":"1","5":"Radio"} with id 3 of type 0 named "Mailer" and id 5
                // of another type gives "Mailer, Radio".
                return string.Join(", ", choices.ToArray().Select(i => i.ToString()));
            }
        }
    }
}
