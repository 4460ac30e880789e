/*
 * Holds one appointment record: the key columns arrive as constructor arguments, and most other
 * attributes live in a packed tag string. The row constructor reads that string with CNIcomponent
 * getters keyed by short tags, and writeXML packs the same attributes back under the same tags.
 * compare relies on writeXML to check all those packed attributes in one string comparison. Static
 * helpers read the billing codes stored in the type field, turn log codes into messages and
 * classify an appointment's status. ScheduleApptType parses a numbered list of appointment type
 * definitions, and its toXML writes the tags that getScheduleApptTypes reads back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MySql.Data.MySqlClient;

namespace normeto.libs
{
    /// <summary>
    /// Schedule Object.
    /// </summary>
    public class Schedule : CNIcomponent
    {
        public int acctid, duration, empid, eppointid, locid, reschedid, schedid;
        public String notes, alerts, type, initals, status_xml;
        public bool confirmed, showed, signedin, leftMessage, signedout, deleted, cancelled, yearOut, flag;
        public bool updated = false;
        /// <summary>
        /// signedinTime is the older sign-in time read from tag j; getSignedInTime uses it only
        /// when status_xml is empty.
        /// </summary>
        public DateTime? date, signedinTime = null, time;
        /// <summary>
        /// Minutes value read from and written to tag k.
        /// </summary>
        public int signedoutMin = 0;
        public int typec;

        public Schedule(){
        }

        /// <summary>
        /// Builds a schedule from a row's columns plus the packed xml string, which supplies
        /// duration, notes, confirmed, type, alerts, sign-in time, signed-out minutes, cancelled,
        /// yearOut, typec, initials, flag and status_xml under tags f through q and a1.
        /// </summary>
        public Schedule(int schedid, int acctid, DateTime? date, DateTime? time, int empid, bool showed, bool signedin, String xml, int reschedid, bool signedout, bool _leftMessage, bool _deleted, int _eppointid, int _locid)
        {
            this.schedid = schedid;
            this.acctid = acctid;
            this.date = date;
            this.time = time;
            this.empid = empid;
            this.duration = CNIcomponent.getIntFromXML(xml, "f");
            this.notes = CNIcomponent.getStrFromXML(xml, "g");
            this.confirmed = CNIcomponent.getBoolFromXML(xml, "h");

            this.type = CNIcomponent.getStrFromXML(xml, "i");
            this.alerts = CNIcomponent.getStrFromXML(xml, "a1");

            this.signedinTime = CNIcomponent.getTimeFromXML(xml, "j");
            this.signedoutMin = CNIcomponent.getIntFromXML(xml, "k");
            this.cancelled = getBoolFromXML(xml, "l");

            this.yearOut = getBoolFromXML(xml, "m");

            this.typec = getIntFromXML(xml, "n");

            this.initals = CNIcomponent.getStrFromXML(xml, "o");
            this.flag = CNIcomponent.getBoolFromXML(xml, "p");
            // status_xml is itself a packed string; getSignedInTime and getSignedOutTime read tags
            // si and so from it.
            status_xml = CNIcomponent.getStrFromXML(xml, "q");
            this.showed = showed;
            this.signedin = signedin;
            this.reschedid = reschedid;
            this.signedout = signedout;
            this.leftMessage = _leftMessage;
            this.eppointid = _eppointid;
            this.deleted = _deleted;
            this.locid = _locid;
        }

        /// <summary>
        /// Takes every value directly instead of parsing xml; Clone uses this overload to copy the
        /// instance.
        /// </summary>
        public Schedule(int schedid, int acctid, DateTime? date, DateTime? time, int duration, int empid, String notes, bool confirmed, String type, bool showed, bool signedin, String alerts, int reschedid, bool signedout, bool leftMessage, bool cancelled, bool yearOut, int typec, bool deleted, int eppointid, bool flag, String _status_xml)
        {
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
            this.typec = typec;
            this.deleted = deleted;
            this.eppointid = eppointid;
            this.flag = flag;
            this.status_xml = _status_xml;
        }

        public virtual Schedule Clone()
        {
            return new Schedule(schedid, acctid, date, time, duration, empid, notes, confirmed, type, showed, signedin, alerts, reschedid, signedout, leftMessage, cancelled, yearOut, typec, deleted, eppointid, flag, status_xml);
        }

        /// <summary>
        /// Returns true only if every checked value matches; the packed attributes are compared
        /// together through their writeXML strings. deleted, eppointid and locid are not among the
        /// checked values, so schedules that differ only there still compare equal.
        /// </summary>
        public virtual bool compare(Schedule s)
        {
            if (this.schedid != s.schedid)
                return false;

            if (this.acctid != s.acctid)
                return false;

            if (!this.date.Equals(s.date))
                return false;

            if (!this.time.Equals(s.time))
                return false;

            if (this.empid != s.empid)
                return false;

            if (this.showed != s.showed)
                return false;

            if (this.signedin != s.signedin)
                return false;

            if (!this.writeXML().Equals(s.writeXML()))
                return false;

            if (this.reschedid != s.reschedid)
                return false;

            if (this.signedout != s.signedout)
                return false;

            if (this.leftMessage != s.leftMessage)
                return false;

            if (this.flag != s.flag)
                return false;

            return true;
        }

        /// <summary>
        /// The type field holds billing codes as elements tagged 0, 1, 2 and so on, each with an
        /// inner tag a holding the code. The scan stops at the first index whose opening tag is
        /// absent: with elements 0, 1 and 3, only the codes from 0 and 1 are returned. A null type
        /// yields an empty array.
        /// </summary>
        public static String[] getBillingCodes(Schedule s)
        {
            if (s.type == null)
                return new String[0];
            ArrayList a = new ArrayList();

            int num = 0;
            int ind = s.type.IndexOf("<" + num + ">");
            while(ind != -1)
            {
                String t = getStrFromXML(s.type, "" + num);
                a.Add(getStrFromXML(t, "a"));
                num++;
                ind = s.type.IndexOf("<" + num + ">");
            }

            if (a.Count == 0)
                return new string[0];

            return (String[])a.ToArray(typeof(String));
        }

        /// <summary>
        /// Runs the same numbered scan as getBillingCodes but joins the codes with commas. A
        /// trailing comma is added after each code and the final one is cut off: codes A and B
        /// build "A,B," and return "A,B". A null type or no elements returns an empty string.
        /// </summary>
        public static String getBillingCodesStr(Schedule s)
        {
            String retStr = "";
            if (s.type == null)
                return "";

            int num = 0;
            int ind = s.type.IndexOf("<" + num + ">");
            while(ind != -1){
                String t = getStrFromXML(s.type, "" + num);
                retStr += getStrFromXML(t, "a") + ",";
                num++;
                ind = s.type.IndexOf("<" + num + ">");
            }

            if (Libraries1.Strings.DoLength(retStr) == 0)
                return retStr;

            return Libraries1.Strings.DoSubString(retStr, 0, Libraries1.Strings.DoLength(retStr) - 1);
        }

        /// <summary>
        /// Falls back to the employee id as text when initials are null or empty, so an empty
        /// initials value with empid 42 returns "42".
        /// </summary>
        public virtual String getInitials()
        {
            if (initals != null && !String.Equals(initals, ""))
            {
                return initals;
            }
            return empid + "";
        }

        /// <summary>
        /// Maps change-log codes 1 through 22 to a message prefixed to val; any other code returns
        /// val unchanged.
        /// </summary>
        public static String getLogHelp(int num, String val)
        {
            if (num == 1)
                return "Created Appt:" + val;
            if (num == 2)
                return "Changed Patient From:" + val;
            if (num == 3)
                return "Changed DateTime to " + val;
            if (num == 4)
                return "Changed Time to " + val;
            if (num == 5)
                return "Changed Alerts to " + val;
            if (num == 6)
                return "Changed Duration to " + val;
            if (num == 7)
                return "Changed Employee to " + val;
            if (num == 8)
                return "Changed Cancelled Status to " + val;
            if (num == 9)
                return "Changed Confirmed Status to " + val;
            if (num == 10)
                return "Changed Deleted Status to " + val;
            if (num == 11)
                return "Changed Website Number to " + val;
            if (num == 12)
                return "Changed Flag Status to " + val;
            if (num == 13)
                return "Changed Billing Codes to " + val;
            if (num == 14)
                return "Changed Status to " + val;
            if (num == 15)
                return "Changed Left Message Status to " + val;
            if (num == 16)
                return "Changed Notes to " + val;
            if (num == 17)
                return "Changed Re-schedule ID to " + val;
            if (num == 18)
                return "Changed Showed Status to " + val;
            if (num == 19)
                return "Changed Signed-In Status to " + val;
            if (num == 20)
                return "Changed Signed-Out Status to " + val;
            if (num == 21)
                return "Changed Category to " + val;
            if (num == 22)
                return "Changed YearOut to " + val;


            return val;
        }

        /// <summary>
        /// The order of checks sets precedence: acctid 1 or 0 wins over any status, then signed
        /// out, signed in, showed, cancelled and unconfirmed. A confirmed appointment that is also
        /// signed in therefore returns 3, not 6. getSchedTypeStr follows the same order with text
        /// labels.
        /// </summary>
        public virtual int getSchedType()
        {

            if (acctid == 1)
                return 0;
            if (acctid == 0)
                return 1;
            if (signedout)
                return 2;
            if (signedin)
                return 3;
            if (showed)
                return 4;
            if (cancelled)
                return 7;
            if (!confirmed)
                return 5;
            return 6;
        }

        /// <summary>
        /// Treats typec as a 1-based position in vals, so typec 2 returns vals[1]; null vals, typec
        /// below 1 or past the end returns an empty string. The parameter hides the typec field.
        /// </summary>
        public virtual String getSchedType(String[] vals, int typec)
        {
            if (vals == null || typec < 1 || vals.Length < typec)
                return "";
            return vals[typec - 1];
        }

        /// <summary>
        /// Same order of checks as getSchedType(); the labels map 0 Template, 1 Non-Patient, 2
        /// Signed-Out, 3 Signed-In, 4 Missed, 7 Canceled, 5 Unconfirmed and 6 Confirmed.
        /// </summary>
        public virtual String getSchedTypeStr()
        {
            if (acctid == 1)
                return "Template";
            if (acctid == 0)
                return "Non-Patient";
            if (signedout)
                return "Signed-Out";
            if (signedin)
                return "Signed-In";
            if (showed)
                return "Missed";
            if (cancelled)
                return "Canceled";
            if (!confirmed)
                return "Unconfirmed";
            return "Confirmed";
        }

        public virtual String getSignedInTime()
        {

            // The older signedinTime field is used only when status_xml is empty; otherwise tag si
            // inside status_xml decides, and its absence returns an empty string. The format
            // string begins with a space.
            if (String.IsNullOrEmpty(status_xml) && signedinTime != null)
                return NORMETOAdmin.convertSQLtoDT(signedinTime).ToString(" h:mmtt");

            DateTime? xxx = CNIcomponent.getTimeFromXML(status_xml, "si");
            if (xxx == null)
                return string.Empty;
            return NORMETOAdmin.convertSQLtoDT(xxx).ToString(" h:mmtt");
            
        }

        public virtual String getSignedOutTime()
        {
            // Unlike sign-in, there is no fallback field: an empty status_xml or missing tag so
            // returns an empty string.
            if (String.IsNullOrEmpty(status_xml))
                return string.Empty;

            DateTime? xxx = CNIcomponent.getTimeFromXML(status_xml, "so");
            if (xxx == null)
                return string.Empty;
            return NORMETOAdmin.convertSQLtoDT(xxx).ToString("h:mmtt");
        }

        /// <summary>
        /// Packs the attributes under the same tags the row constructor reads, so that constructor
        /// can parse the output again; compare also depends on this string.
        /// </summary>
        public virtual String writeXML()
        {
            String xml = makexml(this.alerts, "a1")
                + makexml(this.duration, "f")
                + makexml(this.notes, "g")
                + makexml(this.confirmed, "h")
                + makexml(this.type, "i")
                + makexml(this.signedinTime, "j")
                + makexml(this.signedoutMin, "k")
                + makexml(this.cancelled, "l")
                + makexml(this.yearOut, "m")
                + makexml(typec, "n")
                + makexml(initals, "o")
                + makexml(flag, "p")
                + makexml(status_xml, "q");

            return xml;
        }
    }
    /// <summary>
    /// One appointment type definition; its fields map to tags in the numbered definition string.
    /// </summary>
    public class ScheduleApptType
    {
        public String text;
        public int typeid;
        public int duration;
        public String eppointid;
        public bool inactive;
        public bool defaultItem;
        public int color;

        public ScheduleApptType(String _text, int _typeid, String _eppointid, int _duration, bool _defaultItem, bool _inactive, int _color)
        {
            this.text = _text;
            this.typeid = _typeid;
            this.eppointid = _eppointid;
            this.duration = _duration;
            this.defaultItem = _defaultItem;
            this.inactive = _inactive;
            this.color = _color;
        }

        /// <summary>
        /// Reads definitions indexed 0, 1, 2 and so on until the tag for the next index is missing,
        /// so a gap ends the list. Each leading asterisk is stripped from the name and marks the
        /// type inactive: "**Exam" becomes "Exam". An empty name becomes "Appt Type N", with N
        /// one-based. The id comes from tag n, or from the index when that tag is empty. Only the
        /// first id of 0 is kept, and later zeros take their index. For example, entry 0 with no n
        /// tag gets id 0, so entry 2 with n 0 gets id 2.
        /// </summary>
        public static ScheduleApptType[] getScheduleApptTypes(String sDefs)
        {
            String val;
            List<ScheduleApptType> list = new List<ScheduleApptType>();
            int num = 0;
            bool defSet = false;
            while ((val = CNIcomponent.getStrFromXML(sDefs, "" + num)) != null)
            {
                bool defaultItem = CNIcomponent.getBoolFromXML(sDefs, num + "d");

                bool inactive = CNIcomponent.getBoolFromXML(sDefs, num + "a");

                String disp = val;
                int st = 1;
                // Each pass cuts one more character from the original val, which strips one more
                // leading asterisk.
                while (disp.StartsWith("*"))
                {
                    disp = val.Substring(st++);
                    inactive = true;
                }
                if (String.IsNullOrEmpty(disp))
                    disp = "Appt Type " + (num + 1);

                int duration = CNIcomponent.getIntFromXML(sDefs, num + "t");

                String patternStr = CNIcomponent.getStrFromXML(sDefs, num + "e");

                String xxx = CNIcomponent.getStrFromXML(sDefs, num + "n");
                int val2 = -99999;
                if (String.IsNullOrEmpty(xxx))
                    val2 = num;
                else
                    val2 = int.Parse(xxx);

                int color = CNIcomponent.getIntFromXML(sDefs, num + "c");

                if (val2 == 0)
                {
                    if (defSet)
                        val2 = num;
                    else
                        defSet = true;
                }

                ScheduleApptType stype = new ScheduleApptType(disp, val2,
                        patternStr, duration, defaultItem, inactive, color);
                list.Add(stype);
                num++;
            }
            return list.ToArray();
        }

        /// <summary>
        /// Writes the tags getScheduleApptTypes reads, all prefixed by num, so num must be the
        /// entry's position in the list for the list to read back in order.
        /// </summary>
        public String toXML(int num)
        {
            StringBuilder sb = new StringBuilder(CNIcomponent.makexml(this.text, num + "")).
                    Append(CNIcomponent.makexml(this.duration + "", num + "t")).
                    Append(CNIcomponent.makexml(eppointid, num + "e")).
                    Append(CNIcomponent.makexml(this.typeid + "", num + "n")).
                    Append(CNIcomponent.makexml(this.color + "", num + "c")).
                    Append(CNIcomponent.makexml(defaultItem, num + "d")).
                    Append(CNIcomponent.makexml(inactive, num + "a"));
            return sb.ToString();
        }

        public override String ToString()
        {
            return text;
        }

        /// <summary>
        /// Returns the 1-based position of the first type whose typeid equals typec, or 0 when none
        /// matches, so 0 can mean "not found".
        /// </summary>
        public static int getIndex(ScheduleApptType[] stypes, int typec)
        {
            for (int t = 0; t < stypes.Length; t++)
            {
                if (stypes[t].typeid == typec)
                    return t + 1;
            }
            return 0;
        }
    }
}
