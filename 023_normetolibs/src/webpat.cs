/*
 * Stores one web form record for an account and translates between Patient/MedComp objects and a
 * flat string of tagged elements kept in xml. A static table pairs each Patient field pattern with
 * a web field name whose prefix selects the formatting: '*' for on/off checkboxes, '^' for dates
 * and '!' for one-character values. getWebXML and setWebVal walk this table to write the string,
 * while getPatient and getWebVal walk it to read values back. Medical history travels under tags
 * prefixed "mc_" and is rebuilt by getMedHis. The runtime runs the static constructor before any
 * of these helpers use the table.
 */
using System;
using System.Collections.Generic;
using normeto.libs; 
namespace normeto.libs 
{
    public class WebPat
    {
        /// <summary>
        /// Pairs a Patient pattern string with its web field name, prefix character included.
        /// </summary>
        private class webHelpPat
        {
            public string xmlpattern;
            public string webpattern;
            public webHelpPat(string _xmlpattern, string _webpattern)
            {
                this.xmlpattern = _xmlpattern;
                this.webpattern = _webpattern;
            }
        }
        public int acctid;
        public int gartelixid;
        public string dateadd;
        public string datefilled;
        public string dateimported;
        public string datestop;
        public int days;
        public int hours;
        public int id;
        public string notes;
        public int pageid;
        public string passcode;
        /// <summary>
        /// Filled once by the static constructor. Its order sets the order in which elements are
        /// written by getWebXML and read back by getPatient.
        /// </summary>
        private static WebPat.webHelpPat[] patternList;
        /// <summary>
        /// Holds the concatenated field elements; every instance reader (getDate, getMedHis,
        /// getName, getPatient) takes its values from here.
        /// </summary>
        public string xml;
        /// <summary>
        /// Adds 44 fixed patient entries, then 18 insurance entries for each of 12 slots (216
        /// more), for 260 entries in all.
        /// </summary>
        static WebPat()
        {
            List<WebPat.webHelpPat> needs_review = new List<WebPat.webHelpPat>();
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.patient_other_phone), "Other"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.cellPhone), "Cell"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.pref_contact), "PrefContact"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.marital_status), "MStatus"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.Employer), "eSchool"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.occupation), "Occupation"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.Email_Address), "Email"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.patient_referal_last_name), "patReferral"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.source), "Referral"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.Professional_Referral), "proReferral"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.primaryCareDoc), "prim_care"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.empid), "doctor"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.sendStatements), "sendStat"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.news_letter), "newsLetter"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.courtesy_disc), "courtDisc"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.alert_comments), "Alerts"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.sig_on_file), "sigOnFile"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.ins_notes), "insNotes"));
            // For '*' entries, writing turns a value of "1" into "on" and anything else into
            // "off", under the name without the '*'; reading gives true only for "on".
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.chkEmployed), "*employed"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.chkFulltime), "*fulltime"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.chkParttime), "*parttime"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.parents_misc), "misc"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.misc2), "misc2"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.dl), "dl"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.HIPPA_SIG), "^hippa"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.Photo_Card_type), "cardshape"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.addressSame), "*billDiff"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_title), "bTitle"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_last_name), "bLast"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_first_name), "bFirst"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_middle_initial), "bMiddle"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_suffix), "bSuffix"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_address1), "bAddress1"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_address2), "bAddress2"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_city), "bCity"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_state), "bState"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_zipcode), "bZipCode"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_homeph), "bHome"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_workph), "bWork"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_sex), "bSex"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_birthday), "bBirthday"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.billing_ssn), "bSSN"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.ins_notes), "ins_notes"));
            needs_review.Add(new WebPat.webHelpPat(Patient.getPattern(Patient.pfields.pronoun), "Pronoun"));
            // The slot index i is zero-based for getInsPattern but numbered from 1 in web names,
            // so i = 0 gives "ins1_name", "ins1_id" and "ins_plan1_name".
            for (int i = 0; i < 12; i++)
            {
                int j = i + 1;
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.insid, i), "ins" + j + "_name"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.patient_id, i), "ins" + j + "_id"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.policy_group, i), "ins" + j + "_pg"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.copay, i), "ins" + j + "_copay"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_primary_on_account, i), "ins" + j + "_not_primary"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_name, i), "ins" + j + "_p_name"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_address, i), "ins" + j + "_p_addr"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_city, i), "ins" + j + "_p_city"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_state, i), "ins" + j + "_p_state"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_zip, i), "ins" + j + "_p_zip"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_ph, i), "ins" + j + "_p_ph"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_bd, i), "^ins" + j + "_p_bday"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_sex, i), "!ins" + j + "_p_sex"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_employer, i), "ins" + j + "_p_emp"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_InsRelation, i), "ins" + j + "_p_rel"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_sig, i), "ins" + j + "_p_sig"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.p_ssn, i), "ins" + j + "_p_ssn"));
                needs_review.Add(new WebPat.webHelpPat(Patient.getInsPattern(Patient.ifields.insplanid, i), "ins_plan" + j + "_name"));
            }

            patternList = needs_review.ToArray();
        }
        /// <summary>
        /// Builds xml from the patient's fields followed by the medical-history elements. A null mc
        /// adds nothing, but p must not be null because its fields and account id are read. The
        /// date fields stay null here.
        /// </summary>
        public WebPat(int _gartelixid, int _id, int _pageid, string _passcode, string _notes, Patient p, MedComp mc, int _hours, int _days)
        {
            this.gartelixid = _gartelixid;
            this.id = _id;
            this.pageid = _pageid;
            this.passcode = _passcode;
            this.notes = _notes;
            // Patient elements come first, but getMedHis finds medical-history elements by their
            // "mc_" prefix, not by position.
            this.xml = new System.Text.StringBuilder().Append(getWebXML(p)).Append(getWebXML(mc)).ToString();
            // The account id comes from the patient, so getPatient later rebuilds a Patient for
            // that same account.
            this.acctid = p.getAcctid();
            this.hours = _hours;
            this.days = _days;
        }
        /// <summary>
        /// Wraps a record that was already stored. xml is kept exactly as given, and hours and days
        /// stay 0.
        /// </summary>
        public WebPat(int _gartelixid, int _id, int _pageid, string _passcode, string _notes, string _xml, string _dateadd, string _datestop, string _datefilled, string _dateimported, int _acctid)
        {
            this.gartelixid = _gartelixid;
            this.id = _id;
            this.pageid = _pageid;
            this.passcode = _passcode;
            this.notes = _notes;
            this.xml = _xml;
            this.dateadd = _dateadd;
            this.datestop = _datestop;
            this.datefilled = _datefilled;
            this.dateimported = _dateimported;
            this.acctid = _acctid;
        }
        /// <summary>
        /// Reformats a date string to month-day-year with dashes. Null or anything under 10
        /// characters gives null. A string containing '-' is treated as year-first, so "YYYY-MM-DD"
        /// becomes "MM-DD-YYYY". Any other string goes through DateTime.TryParse, and if that fails
        /// the result is an empty string.
        /// </summary>
        private static string convertDate(string val)
        {
            if (val == null || val.Length < 10){
                return null;
            }
            if (val.Contains("-"))
                return val.Substring(5, 2) + "-" + val.Substring(8, 2) + "-" + val.Substring(0, 4);

            DateTime temp = DateTime.MinValue;
            if (DateTime.TryParse(val.ToString(), out temp))
                return temp.ToString("MM-dd-yyyy"); 
            return "";
        }
        /// <summary>
        /// Reads a date from this record's xml through the static overload.
        /// </summary>
        private DateTime? getDate(string pattern)
        {
            return WebPat.getDate(pattern, this.xml);
        }
        /// <summary>
        /// Returns null for a missing value, a value shorter than 6 characters, an unrecognised
        /// shape, or any exception during parsing.
        /// </summary>
        private static DateTime? getDate(string pattern, string xml)
        {
            DateTime? result;
            try
            {
                string val = WebPat.getVal(pattern, xml);
                if (val != null && !val.Equals("") && val.Length >= 6)
                {
                    if (val.IndexOf('-') != -1)
                    {
                        // The year-first form "YYYY-MM-DD" goes straight to CDate.valueOf.
                        if (val.Length == 10 && val[4] == '-' && val[7] == '-')
                        {
                            result = new DateTime?(CDate.valueOf(val));
                            return result;
                        }
                        // The month-first form "MM-DD-YYYY" is rearranged to "YYYY-MM-DD" first.
                        // Any other dashed shape gives null.
                        if (val.Length == 10 && val[2] == '-' && val[5] == '-')
                        {
                            result = new DateTime?(CDate.valueOf(new System.Text.StringBuilder().Append(val.Substring(6)).Append('-').Append(val.Substring(0, 2)).Append('-').Append(val.Substring(3, 2)).ToString()));
                            return result;
                        }
                        result = null;
                        return result;
                    }
                    else if (val.IndexOf('/') != -1)
                    {
                        // Slash dates are read as month/day/year and must split into exactly three
                        // parts.
                        string[] array = val.Split(new char[]
                        {
                            '/'
                        });
                        if (array.Length != 3)
                        {
                            result = null;
                            return result;
                        }
                        // A one- or two-digit year below the current year's last two digits is put
                        // in the 2000s, otherwise in the 1900s. If those digits are 50, "5"
                        // becomes "2005", "60" becomes "1960" and "50" becomes "1950".
                        if (array[2].Length == 1)
                        {
                            if (int.Parse(array[2]) < DateTime.Now.Year % 100)
                            {
                                array[2] = new System.Text.StringBuilder().Append("200").Append(array[2]).ToString();
                            }
                            else
                            {
                                array[2] = new System.Text.StringBuilder().Append("190").Append(array[2]).ToString();
                            }
                        }
                        else if (array[2].Length == 2)
                        {
                            if (int.Parse(array[2]) < DateTime.Now.Year % 100)
                            {
                                array[2] = new System.Text.StringBuilder().Append("20").Append(array[2]).ToString();
                            }
                            else
                            {
                                array[2] = new System.Text.StringBuilder().Append("19").Append(array[2]).ToString();
                            }
                        }
                        // A single-digit month or day gets a leading zero, so parts "3" and "7"
                        // end up as "YYYY-03-07".
                        if (array[1].Length == 1)
                        {
                            array[1] = new System.Text.StringBuilder().Append('0').Append(array[1]).ToString();
                        }
                        if (array[0].Length == 1)
                        {
                            array[0] = new System.Text.StringBuilder().Append('0').Append(array[0]).ToString();
                        }
                        result = new DateTime?(CDate.valueOf(new System.Text.StringBuilder().Append(array[2]).Append('-').Append(array[0]).Append('-').Append(array[1]).ToString()));
                        return result;
                    }
                    else
                    {
                        // Any other text goes to DateTime.Parse, which throws on unparseable
                        // input; the catch below turns that into null. A MinValue result also
                        // gives null.
                        DateTime dateTime = DateTime.Parse(val.ToString());
                        if (dateTime.Equals(DateTime.MinValue))
                        {
                            result = null;
                            return result;
                        }
                        result = NORMETOAdmin.convertDTtoSQL(dateTime);
                        return result;
                    }
                }
                result = null;
                return result;
            }
            catch (Exception)
            {
            }
            // Exceptions raised during parsing above, including int.Parse on a non-numeric year,
            // end here as null.
            result = null;
            return result;
        }
        public virtual MedComp getMedHis()
        {
            return WebPat.getMedHis(this.xml);
        }
        /// <summary>
        /// Collects each name from MedComp.getStrsFromXML that starts with "mc_" and re-tags its
        /// value without the prefix, so "mc_12" becomes tag "12". Returns null for null xml or when
        /// no such element exists.
        /// </summary>
        public static MedComp getMedHis(string xml)
        {
            if (xml == null)
            {
                return null;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            string[] strsFromXML = MedComp.getStrsFromXML(xml);
            string text;
            for (int i = 0; i < strsFromXML.Length; i++)
            {
                text = strsFromXML[i];
                if (text.StartsWith("mc_"))
                {
                    stringBuilder.Append(CNIcomponent.makexml(CNIcomponent.getStrFromXML(xml, text), text.Substring(3)));
                }
            }
            // Without any "mc_" elements there is nothing to rebuild, so medication tables on
            // their own never produce a MedComp.
            if (stringBuilder.Length == 0)
            {
                return null;
            }
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            string strFromXML = CNIcomponent.getStrFromXML(xml, "med_tab");
            if (strFromXML != null && !strFromXML.Equals(""))
            {
                arrayList.Add(strFromXML);
            }
            // After the unnumbered "med_tab", reads numbered tables 0 through 9, skipping empty
            // ones, and hands them all to MedComp.generateSTS.
            for (int i = 0; i < 10; i++)
            {
                string text2 = CNIcomponent.getStrFromXML(xml, "med_tab" + i);
                if (text2 != null && !text2.Equals(""))
                {
                    arrayList.Add(text2);
                }
            }
          
            stringBuilder.Append(MedComp.generateSTS((string[])arrayList.ToArray(typeof(string))));
            return new MedComp(0, null, 0, stringBuilder.ToString(), null);
        }
        /// <summary>
        /// Passes this record's account id and the name parts stored in xml to Patient.getName,
        /// which also returns an audit wrapper through alAddWrap.
        /// </summary>
        public virtual string getName(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Patient.getName(this.acctid, CNIcomponent.getStrFromXML(this.xml, "Last"), CNIcomponent.getStrFromXML(this.xml, "First"), CNIcomponent.getStrFromXML(this.xml, "Middle"), CNIcomponent.getStrFromXML(this.xml, "Suffix"), CNIcomponent.getStrFromXML(this.xml, "Nickname"), out alAddWrap);
        }
        public virtual Patient getPatient()
        {
            return WebPat.getPatient(this.acctid, this.xml);
        }
        /// <summary>
        /// Sex is the first character of the "sex" value, or a space when it is empty. Name,
        /// address, phones, SSN and birthday come from the fixed tags written by
        /// getWebXML(Patient). Every table entry is read back through getWebVal, and the results
        /// are joined in table order as the Patient's field string.
        /// </summary>
        public static Patient getPatient(int acctid, string xml)
        {
            char c = ' ';
            string val = WebPat.getVal("sex", xml);
            if (val.Length > 0)
            {
                c = val[0];
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < WebPat.patternList.Length; i++)
            {
                stringBuilder.Append(WebPat.getWebVal(WebPat.patternList[i].xmlpattern, WebPat.patternList[i].webpattern, xml));
            }
            return new Patient(acctid, 0, WebPat.getVal("Last", xml), WebPat.getVal("First", xml), WebPat.getVal("Middle", xml), WebPat.getVal("Address1", xml), WebPat.getVal("Address2", xml), WebPat.getVal("City", xml), WebPat.getVal("State", xml), WebPat.getVal("ZipCode", xml), c, WebPat.getVal("Suffix", xml), WebPat.getVal("Title", xml), WebPat.getVal("Home", xml), WebPat.getVal("Work", xml), WebPat.getVal("NickName", xml), WebPat.getVal("SSN", xml), WebPat.getDate("Bday", xml), stringBuilder.ToString(), 0, 0, 0, 0, null, null, 0, '\0', null, 'L', string.Empty);
        }
        /// <summary>
        /// Returns "" instead of null for a missing tag, so callers can check Length or index the
        /// value without a null test.
        /// </summary>
        private static string getVal(string pattern, string xml)
        {
            string strFromXML = CNIcomponent.getStrFromXML(xml, pattern);
            if (strFromXML == null)
            {
                return "";
            }
            return strFromXML;
        }
        
        /// <summary>
        /// Reads one table entry back and tags the result with the Patient pattern. A '*' name
        /// gives a boolean that is true only for exactly "on". A '^' name parses a date and gives
        /// "" when there is none. A '!' name keeps only the first character, or gives "" when the
        /// value is empty. A plain name copies the value.
        /// </summary>
        public static string getWebVal(string pattern, string webVal, string xml)
        {
            if (webVal.StartsWith("*"))
            {
                return CNIcomponent.makexml(String.Equals(WebPat.getVal(webVal.Substring(1), xml), "on"), pattern);
            }
            if (webVal.StartsWith("^"))
            {
                DateTime? date = WebPat.getDate(webVal.Substring(1), xml);
                if (date != null)
                {
                    return CNIcomponent.makexml(date.ToString(), pattern);
                }
                return "";
            }
            else
            {
                if (webVal.StartsWith("!"))
                {
                    string val = WebPat.getVal(webVal.Substring(1), xml);
                    if (val.Length == 0)
                    {
                        return "";
                    }
                    return CNIcomponent.makexml(val.Substring(0, 1), pattern);
                }
                else
                {
                    return CNIcomponent.makexml(WebPat.getVal(webVal, xml), pattern);
                }
            }
        }
        /// <summary>
        /// Writes each numbered value of mc under "mc_" plus its number, so number 12 becomes
        /// element "mc_12". A null mc, or one with no numbers, gives "". getMedHis strips the
        /// prefix again.
        /// </summary>
        public static string getWebXML(MedComp mc)
        {
            if (mc == null)
            {
                return "";
            }
            int[] intsFromXML = MedComp.getIntsFromXML(mc.xml);
            if (intsFromXML == null || intsFromXML.Length == 0)
            {
                return "";
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < intsFromXML.Length; i++)
            {
                stringBuilder.Append(CNIcomponent.makexml(mc.getValue(intsFromXML[i]), new System.Text.StringBuilder().Append("mc_").Append(intsFromXML[i]).ToString()));
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Writes the fixed patient tags first, adding the birthday only when it has a value
        /// (formatted by NORMETOAdmin.displayDate), then writes one element per table entry through
        /// setWebVal. p must not be null.
        /// </summary>
        public static string getWebXML(Patient p)
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append(CNIcomponent.makexml(p.patient_last_name, "Last"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_first_name, "First"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_middle_name, "Middle"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_address1, "Address1"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_address2, "Address2"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_city, "City"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_state, "State"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_zip, "ZipCode"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_sex, "sex"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_suffix, "Suffix"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_title, "Title"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_home_phone, "Home"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_work_phone, "Work"));
            stringBuilder.Append(CNIcomponent.makexml(p.patient_nickname, "NickName"));
            stringBuilder.Append(CNIcomponent.makexml(p.ssn, "SSN"));
            if (p.birthday.HasValue)
            {
                stringBuilder.Append(CNIcomponent.makexml(NORMETOAdmin.displayDate(p.birthday), "Bday"));
            }
            for (int i = 0; i < WebPat.patternList.Length; i++)
            {
                // A pattern of exactly two characters, a lowercase letter followed by 'a', is
                // handled as an insurance id. Its value must parse as an integer and resolve to an
                // Insurance, or nothing is written for that entry. Which entries match depends on
                // the strings Patient.getPattern and getInsPattern return.
                if (WebPat.patternList[i].xmlpattern.Length == 2 && Char.IsLower(WebPat.patternList[i].xmlpattern[0]) && WebPat.patternList[i].xmlpattern[1] == 'a')
                {
                    string value = p.getValue(WebPat.patternList[i].xmlpattern);
                    if (!string.IsNullOrEmpty(value))
                    {
                        int insId = 0;
                        if (Int32.TryParse(value, out insId))
                        {
                            Insurance input = NORMETOAdmin.Admin.getInsurance(insId);
                            if (input != null)
                            {
                                // A top-level insurance (ParentId 0) has its own insid written
                                // under the entry's web name.
                                if (input.ParentId == 0)
                                    stringBuilder.Append(WebPat.setWebVal(WebPat.patternList[i].webpattern, input.insid.ToString()));
                                else
                                {
                                    // For an insurance that has a parent, the parent's insid goes
                                    // under the entry's web name. The insurance's own insid goes
                                    // under "ins_plan<n>_name", where n is the text between "ins"
                                    // and the first '_'; for example, "ins3_name" gives n = 3 and
                                    // "ins_plan3_name".
                                    Insurance parentInsurance = NORMETOAdmin.Admin.getInsurance(input.ParentId);
                                    if (parentInsurance != null)
                                    {
                                        stringBuilder.Append(WebPat.setWebVal(WebPat.patternList[i].webpattern, parentInsurance.insid.ToString()));
                                        string planIndex = WebPat.patternList[i].webpattern.Substring(3, WebPat.patternList[i].webpattern.IndexOf('_') - 3);
                                        insId = 0;
                                        bool planFounded = Int32.TryParse(planIndex, out insId);
                                        if (planFounded)
                                        { 
                                            string planWebPattern = "ins_plan" + insId + "_name";
                                            stringBuilder.Append(WebPat.setWebVal(planWebPattern, input.insid.ToString()));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Skips the general write below, so a matched entry is never written twice.
                    continue; 
                }
                // Non-insurance entries take p.getValue for the pattern and format it according to
                // the prefix of the web name.
                stringBuilder.Append(WebPat.setWebVal(WebPat.patternList[i].webpattern, p.getValue(WebPat.patternList[i].xmlpattern)));
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Formats one value by the prefix on pattern. A '*' name writes "on" for exactly "1" and
        /// "off" otherwise, under the name without '*'. A '^' name writes the value reformatted by
        /// convertDate, under the full name. A plain name writes the value unchanged. A '!' name
        /// returns only the first character, or a single space for an empty value.
        /// </summary>
        public static string setWebVal(string pattern, string val)
        {
            if (pattern.StartsWith("*"))
            {
                if (String.Equals(val, "1"))
                {
                    return CNIcomponent.makexml("on", pattern.Substring(1));
                }
                return CNIcomponent.makexml("off", pattern.Substring(1));
            }
            else if (pattern.StartsWith("^"))
            {
                return CNIcomponent.makexml(WebPat.convertDate(val), pattern);
            }
            else
            {
                if (pattern.StartsWith("!"))
                {
                    string text = val;
                    if (text.Length == 0)
                    {
                        return " ";
                    }
                    return text.Substring(0, 1);
                }
                else
                {
                   return CNIcomponent.makexml(val, pattern);
                }
            }
        }
        /// <summary>
        /// Changes wp in place, setting the "SSN" element and the ins1_p_ssn through ins12_p_ssn
        /// elements to empty through CNIcomponent.updateXML. This covers the same 12 slots the
        /// static table defines.
        /// </summary>
        public static void removeSSN(WebPat wp)
        {
            wp.xml = CNIcomponent.updateXML(wp.xml, "SSN", "");
            for (int i = 0; i < 12; i++)
            {
                int num = i + 1;
                wp.xml = CNIcomponent.updateXML(wp.xml, "ins" + num + "_p_ssn", "");
            }
        }
    }
}
