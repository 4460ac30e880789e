/*
 * Describes a clinical decision rule and evaluates it. The rule keeps its criteria and
 * notifications as serialized table text and turns them into Criteria and Notification objects on
 * first request, caching the arrays. Criteria.getStatus gathers the patient values named by a
 * criterion's type and tests each against its comparison. Notification.runNotification performs
 * one action: it either shows a message or passes a string to one of the event handlers the caller
 * supplies. ClinicalDecision.runNotification picks which notifications run at a given moment, and
 * isUserAllowed decides from the rule's user group whether an employee may use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class ClinicalDecision
    {
        public int id;
        public bool active;
        public string name;
        /// <summary>
        /// criteria and notification hold the serialized table text that getCriteria and
        /// getNotifications parse on first use.
        /// </summary>
        public string criteria;
        public string source;
        /// <summary>
        /// Access code read by isUserAllowed: 0 disabled, 1 doctors, 2 opticians, 3 either, 4
        /// everyone.
        /// </summary>
        public int usergroup;
        public string notification;

        public string citation;
        public string fund;
        public string rev;

        public object obj;

        /// <summary>
        /// Filled on the first call to getCriteria or getNotifications and never cleared, so later
        /// changes to the criteria or notification strings are not seen.
        /// </summary>
        private Criteria[] _criteria;
        private Notification[] _notifications;

        public ClinicalDecision(int _id, bool _active, string _name, string _criteria, string _source, int _usergroup, string _notification, string _citation, string _fund, string _rev)
        {
            id = _id;
            active = _active;
            name = _name;
            criteria = _criteria;
            source = _source;
            usergroup = _usergroup;
            notification = _notification;
            citation = _citation;
            fund = _fund;
            rev = _rev;
        }

        /// <summary>
        /// Parses the criteria text once. A schema built from Criteria.cols (Type, Field, Comp,
        /// Val) is used to read the text into a DataTable, and each row becomes one Criteria, in
        /// row order.
        /// </summary>
        public Criteria[] getCriteria()
        {
            if (_criteria == null)
            {
                string schema = Utilities.getDataTableSchema(Criteria.cols);
                DataTable critD = Utilities.getDataTableFromSchema(schema, criteria);

                List<Criteria> criteres = new List<Criteria>();
                for (int i = 0; i < critD.Rows.Count; i++)
                {
                    criteres.Add(new Criteria(critD.Rows[i]));
                }
                _criteria = criteres.ToArray();
            }
            return _criteria;
        }
        /// <summary>
        /// Runs each notification for this ClinicalDecision
        /// </summary>
        /// <param name="type">if the notification should be run when opening the window, after it has been opened, or after it has been closed</param>
        /// <param name="addBillCode">EventHandler to use when adding a bill code</param>
        /// <param name="infoButton">EventHandler to use when running an infobutton</param>
        /// <param name="printPostLetter">EventHandler to use when using the print post letter</param>
        /// <param name="setMedRecField">EventHandler to use when setting a medical record field</param>
        /// <param name="sendEmail">EventHandler to use when sending an email</param>
        /// <param name="removeDiag">EventHandler to use when removing a diagnosis</param>
        /// <param name="promptDiagList">EventHandler to use when prompting the user about a diagnosis list</param>
        /// <param name="appendMedRec">EventHandler to use when appending a medical record field</param>
        /// <param name="openWord">EventHandler to use when opening Microsoft word</param>
        /// <param name="runButtonCommand">EventHandler to use when running a medSet button</param>
        /// <param name="removeBillCode">EventHandler to use when removing a bill code</param>
        public void runNotification(Notification.whenNot type, EventHandler addBillCode, EventHandler addDiagCode,
            EventHandler infoButton, EventHandler printPostLetter, EventHandler setMedRecField,
            EventHandler sendEmail, EventHandler removeDiag, EventHandler promptDiagList, EventHandler appendMedRec,
            EventHandler openWord, EventHandler runButtonCommand, EventHandler removeBillCode,
            EventHandler setMedRecFieldsF9s)
        {
            // Each notification has its own init, now, close and ccd flags and runs only when the
            // flag matching type is set, so a notification with several flags runs at each of
            // those moments.
            Notification[] notes = getNotifications();
            for (int i = 0; i < notes.Length; i++)
            {
                if (type == Notification.whenNot.init && !notes[i].init)
                {
                    continue;
                }
                if (type == Notification.whenNot.now && !notes[i].now)
                {
                    continue;
                }
                if (type == Notification.whenNot.close && !notes[i].close)
                {
                    continue;
                }
                if (type == Notification.whenNot.ccd && !notes[i].ccd)
                {
                    continue;
                }
                // The rule's name becomes the title of any prompt, and citation, funding and
                // revision are added to its text; every handler is passed along, but only the one
                // matching the notification's type is invoked.
                notes[i].runNotification(name, citation, fund, rev, addBillCode, addDiagCode, infoButton,
                    printPostLetter, setMedRecField, sendEmail, removeDiag, promptDiagList, appendMedRec,
                    openWord, runButtonCommand, removeBillCode, setMedRecFieldsF9s);
            }
        }

        /// <summary>
        /// Same one-time parse as getCriteria, using Notification.cols; text that yields no rows
        /// gives an empty array, which is cached like any other.
        /// </summary>
        public Notification[] getNotifications()
        {
            if (_notifications == null)
            {
                string schema = Utilities.getDataTableSchema(Notification.cols);
                DataTable notD = Utilities.getDataTableFromSchema(schema, notification);

                List<Notification> notes = new List<Notification>();
                for (int i = 0; i < notD.Rows.Count; i++)
                {
                    notes.Add(new Notification(notD.Rows[i]));
                }
                _notifications = notes.ToArray();
            }
            return _notifications;
        }

        /// <summary>
        /// Checks run in order, so a disabled rule (usergroup 0) is refused even with no employee
        /// logged in, while any other group allows a null employee or one with a negative empid.
        /// Example: usergroup 2 with an employee who is a doctor but not an optician gives false,
        /// and an unknown group such as 5 gives false for any logged-in employee.
        /// </summary>
        public bool isUserAllowed(Employee emp)
        {
            if (usergroup == 0) return false;   //disabled
            if (usergroup == 4) return true;   //public
            if (emp == null || emp.empid < 0) return true;  //no user logged in	
            if (usergroup == 1 && emp.doctor) return true;
            if (usergroup == 2 && emp.optician) return true;
            if (usergroup == 3 && (emp.optician || emp.doctor)) return true;

            return false;
        }

        /// <summary>
        /// Returns true at the first criterion of type ac in any rule, parsing, and so caching,
        /// each rule's criteria along the way; an empty list returns false.
        /// </summary>
        public static bool containsCriteriaType(List<ClinicalDecision> _cds, Criteria.alertCriteria ac)
        {
            foreach (ClinicalDecision cd in _cds)
            {
                Criteria[] crits = cd.getCriteria();
                foreach (Criteria crit in crits)
                {
                    if (crit.type == ac) return true;
                }
            }
            return false;
        }
    }
    public class Notification
    {
        /// <summary>
        /// Column names in the order the DataRow constructor reads them by index: 0 to 3 are the
        /// four timing flags, 4 the action type, 5 list and 6 text.
        /// </summary>
        public static string[] cols = { "Init", "Now", "Close", "CCD", "Type", "List", "Text" };

        /// <summary>
        /// Action a notification performs; the Type column is parsed into it case-insensitively,
        /// and the Description attributes carry readable labels.
        /// </summary>
        public enum typeNot
        {
            [Description("Prompt User")]
            Prompt_User,
            [Description("Add Diagnosis Code")]
            Add_Diagnosis_Code,
            [Description("Add Billing Code")]
            Add_Bill_Code,
            [Description("Print Medical Record Letter")]
            Print_Post_Letter,
            [Description("Start Email")]
            Start_Email,
            [Description("Run InfoButton")]
            InfoButton,
            [Description("Set Medical Record Field")]
            Set_Med_Rec_Field,
            [Description("Remove Billing Code")]
            Remove_Bill_Code,
            [Description("Remove Diagnosis Code")]
            Remove_Diagnosis_Code,
            [Description("Prompt Diagnosis List")]
            Prompt_Diagnosis_List,
            [Description("Append Medical Record Field")]
            Append_Med_Rec_Field,
            [Description("Open MS Word")]
            Open_MS_WORD,
            [Description("Run Med Rec Button")]
            RunButtonCommand,
            [Description("Set Medical Record Field F9s")]
            Set_Med_Rec_Field_F9s
        }

        /// <summary>
        /// Moments for which ClinicalDecision.runNotification can be asked to run notifications;
        /// each matches the bool field of the same name.
        /// </summary>
        public enum whenNot
        {
            init,
            now,
            close,
            ccd
        }

        /// <summary>
        /// Timing flags checked against whenNot; a notification with all four false never runs.
        /// </summary>
        public bool init;
        public bool now;
        public bool close;
        public bool ccd;
        public typeNot type;
        /// <summary>
        /// list and text are the data handed to handlers, combined in a way that depends on type.
        /// </summary>
        public string list;
        public string text;

        public Notification()
        {
        }

        /// <summary>
        /// Run this notification
        /// </summary>
        /// <param name="title">title of the clinical decision</param>
        /// <param name="citation">citation</param>
        /// <param name="fund">fund</param>
        /// <param name="rev">revision</param>
        /// <param name="addBillCode">EventHandler to use when adding a bill code</param>
        /// <param name="infoButton">EventHandler to use when running an infobutton</param>
        /// <param name="printPostLetter">EventHandler to use when using the print post letter</param>
        /// <param name="setMedRecField">EventHandler to use when setting a medical record field</param>
        /// <param name="sendEmail">EventHandler to use when sending an email</param>
        /// <param name="removeDiagCode">EventHandler to use when removing a diagnosis</param>
        /// <param name="promptDiagList">EventHandler to use when prompting the user about a diagnosis list</param>
        /// <param name="appendMedRecField">EventHandler to use when appending a medical record field</param>
        /// <param name="openWord">EventHandler to use when opening Microsoft word</param>
        /// <param name="runButtonCommand">EventHandler to use when running a medSet button</param>
        /// <param name="removeBillCode">EventHandler to use when removing a bill code</param>
        /// <param name="setMedRecFieldF9s">EventHandler to use when setting a medical record field, checks each individual F9 field</param>
        /// <returns>true</returns>
        public bool runNotification(string title, string citation, string fund, string rev,
            EventHandler addBillCode, EventHandler addDiagCode, EventHandler infoButton,
            EventHandler printPostLetter, EventHandler setMedRecField, EventHandler sendEmail,
            EventHandler removeDiagCode, EventHandler promptDiagList, EventHandler appendMedRecField,
            EventHandler openWord, EventHandler runButtonCommand, EventHandler removeBillCode,
            EventHandler setMedRecFieldF9s)
        {
            // The message is text, then citation, funding source and revision, each after a blank
            // line and each only when non-empty; e.g. citation C and revision 2 with no fund give
            // text, two CRLFs, Citation:C, two CRLFs, Revision:2.
            if (type == typeNot.Prompt_User)
            {
                string extra = "";
                if (!String.IsNullOrEmpty(citation))
                    extra = "\r\n\r\nCitation:" + citation;
                if (!String.IsNullOrEmpty(fund))
                    extra += "\r\n\r\nFunding Source:" + fund;
                if (!String.IsNullOrEmpty(rev))
                    extra += "\r\n\r\nRevision:" + rev;
                // With a citation the box also offers "Website"; a result of 2 passes the citation
                // to NORMETOAdmin.runThread.
                if (!String.IsNullOrEmpty(citation))
                {
                    int result = CustomMessageBox.ShowBox(title, text + extra, new string[] { "OK", "Website" }, 1);
                    if (result == 2) NORMETOAdmin.runThread(citation, null);
                }
                else
                    CustomMessageBox.ShowBox(title, text + extra);
            }
            else if (type == typeNot.Add_Bill_Code)
            {
                // Each handler receives its data as the sender argument, with null event args.
                addBillCode(list, null);
            }
            else if (type == typeNot.Add_Diagnosis_Code)
            {
                // With text set the handler gets list~text, e.g. list A and text B give A~B;
                // without text it gets list alone.
                if (String.IsNullOrEmpty(text)) addDiagCode(list, null);
                else addDiagCode(list + "~" + text, null);
            }
            else if (type == typeNot.Remove_Bill_Code)
            {
                removeBillCode(list, null);
            }
            else if (type == typeNot.Remove_Diagnosis_Code)
            {
                removeDiagCode(list, null);
            }
            else if (type == typeNot.InfoButton)
            {
                infoButton(text, null);
            }
            else if (type == typeNot.Print_Post_Letter)
            {
                printPostLetter(list, null);
            }
            else if (type == typeNot.Set_Med_Rec_Field)
            {
                // The set, append and set-F9s handlers get list:text, e.g. list 12 and text yes
                // give 12:yes; a null text leaves 12 followed by a bare colon.
                setMedRecField(list + ":" + text, null);
            }
            else if (type == typeNot.Start_Email)
            {
                // The email and Word handlers receive no data at all.
                sendEmail(null, null);
            }
            else if (type == typeNot.Prompt_Diagnosis_List)
            {
                promptDiagList(text, null);
            }
            else if (type == typeNot.Append_Med_Rec_Field)
            {
                appendMedRecField(list + ":" + text, null);
            }
            else if (type == typeNot.Open_MS_WORD)
            {
                openWord(null, null);
            }
            else if (type == typeNot.RunButtonCommand)
            {
                runButtonCommand(list, null);
            }
            else if (type == typeNot.Set_Med_Rec_Field_F9s)
            {
                setMedRecFieldF9s(list + ":" + text, null);
            }
            // Always true, whether or not type matched any branch.
            return true;
        }
        /// <summary>
        /// Each timing flag is true only when its cell holds exactly TRUE or True; lowercase true,
        /// DBNull or any other value gives false.
        /// </summary>
        public Notification(DataRow dr)
        {
            init = Object.Equals(dr[cols[0]], "TRUE") || Object.Equals(dr[cols[0]], "True");
            now = Object.Equals(dr[cols[1]], "TRUE") || Object.Equals(dr[cols[1]], "True");
            close = Object.Equals(dr[cols[2]], "TRUE") || Object.Equals(dr[cols[2]], "True");
            ccd = Object.Equals(dr[cols[3]], "TRUE") || Object.Equals(dr[cols[3]], "True");
            // Type names match case-insensitively, e.g. add_bill_code gives Add_Bill_Code. An
            // unparseable string leaves type at Prompt_User, because TryParse writes the default
            // on failure, and a non-string cell also leaves the default.
            if (dr[cols[4]] is string)
                Enum.TryParse<typeNot>((string)dr[cols[4]], true, out type);
            // Non-string cells such as DBNull leave list and text null.
            if (dr[cols[5]] is string)
                list = (string)dr[cols[5]];
            if (dr[cols[6]] is string)
                text = (string)dr[cols[6]];
        }
    }
    public class Criteria
    {
        /// <summary>
        /// Comparison labels, matched in getStatus by exact text and by position: 0 greater, 1
        /// less, 2 between, 3 equals, 4 contains, 5 empty, 6 has value, 7 not equal, 8 not
        /// contains. Editing or reordering an entry changes which comparison strings match.
        /// </summary>
        public static string[] comparisonvals = new string[]{"greater than #.#", "less than [#.#]", 
			"inbetween [#.#, #.#]", "equals [aaaaaaa]", "contains [aaaaaaa]", "is empty []", 
			"has a value []", "doesn't equals [#.#]", "doesn't contain [aaaaaaa]"};
        /// <summary>
        /// Column names read by index in the DataRow constructor: type, field, comparison, value.
        /// </summary>
        public static string[] cols = { "Type", "Field", "Comp", "Val" };

        /// <summary>
        /// Which patient data a criterion inspects; getStatus has a branch for each of the ten
        /// members.
        /// </summary>
        public enum alertCriteria
        {
            Allergy,
            [Description("Billing Code")]
            Billing_Code,
            Demographic,
            Diagnosis,
            LabResults,
            Medication,
            MedRecField,
            Problems,
            [Description("RX Contact")]
            RX_CL,
            [Description("RX Spectacle")]
            RX_Spec
        }
        public alertCriteria type;
        public string field;
        public string comparison;
        public string val;

        public Criteria(alertCriteria _type, string _field, string _comparison, string _val)
        {
            type = _type;
            field = _field;
            comparison = _comparison;
            val = _val;
        }
        /// <summary>
        /// A missing or unparseable Type leaves type as Allergy, the enum's default. comparison and
        /// val become empty for DBNull, but any other non-string cell throws on the cast.
        /// </summary>
        public Criteria(DataRow dr)
        {
            if (dr[cols[0]] is string)
                Enum.TryParse<alertCriteria>((string)dr[cols[0]], true, out type);
            if (dr[cols[1]] is string)
                field = (string)dr[cols[1]];
            comparison = DBNull.Value.Equals(dr[cols[2]]) ? "" : (string)dr[cols[2]];
            val = DBNull.Value.Equals(dr[cols[3]]) ? "" : (string)dr[cols[3]];
        }
        public override string ToString()
        {
            return type.ToString() + " " + field + " " + comparison + " " + val;
        }

        /// <summary>
        /// Parses the text after the first space of the trimmed field, or the whole trimmed field
        /// when it has no space; e.g. Field 12 gives 12, 12 gives 12, and A 1 2 gives 0 because 1 2
        /// does not parse. A null or unparseable field gives 0.
        /// </summary>
        public int getFieldNumeric()
        {
            if (field == null) return 0;

            string val = field.Trim();
            int index = val.IndexOf(' ');
            if (index != -1)
                val = val.Substring(index + 1);

            int number;
            int.TryParse(val, out number);
            return number;
        }

        /// <summary>
        /// Gets this criteria is true
        /// </summary>
        /// <returns>true if the criteria is met, false otherwise</returns>
        public bool getStatus(MedComp mc, MedComp mcrx, Patient p, string[] diagcodes,
            string[] allergies, string[] meds, LOINC_Code_Val[] labs, string[] probs,
            NORMETOAdmin admin, string[] billcodes)
        {
            try
            {
                // All values are collected first and then each is tested. The criterion holds if
                // any single value passes, so an empty collection yields false, even for is empty.
                List<string> values = new List<string>();

                if (type == alertCriteria.MedRecField)
                {
                    // MedRecField, RX_Spec and Demographic use the number from getFieldNumeric,
                    // while RX_CL passes the raw field text.
                    int field = getFieldNumeric();
                    values.Add(mc.getValue(field));
                }
                else if (type == alertCriteria.RX_Spec)
                {
                    values.Add(mcrx.getSPVal(0, getFieldNumeric()));
                }
                else if (type == alertCriteria.RX_CL)
                {
                    values.Add(mcrx.getCLVal(0, field));
                }
                else if (type == alertCriteria.Demographic)
                {
                    List<AuditLog_RecordAction.AddWrapper> wrap = null;
                    // The field number is wrapped as a <n> token, e.g. field Age 5 becomes <5>,
                    // and resolved against the patient through LinkedFields.getCustomPatString.
                    values.Add(LinkedFields.getCustomPatString(p, "<" + getFieldNumeric() + ">", admin, false, null, out wrap));
                }
                else if (type == alertCriteria.LabResults)
                {
                    // Only labs whose code's Code equals field exactly contribute, and each
                    // matching result is tested separately; labs with no code are skipped.
                    for (int j = 0; j < labs.Length; j++)
                    {
                        if (labs[j].code != null && String.Equals(labs[j].code.Code, field))
                            values.Add(labs[j].value);
                    }
                }
                else if (type == alertCriteria.Diagnosis)
                {
                    // List types add every entry; a null array throws here, and the catch turns
                    // that into false.
                    values.AddRange(diagcodes);
                }
                else if (type == alertCriteria.Allergy)
                {
                    values.AddRange(allergies);
                }
                else if (type == alertCriteria.Medication)
                {
                    values.AddRange(meds);
                }
                else if (type == alertCriteria.Problems)
                {
                    values.AddRange(probs);
                }
                else if (type == alertCriteria.Billing_Code)
                {
                    values.AddRange(billcodes);
                }

                foreach (string val in values)
                {
                    bool valid = false;
                    // Greater and less compare the value with val as decimals, and text that does
                    // not parse counts as 0, so abc greater than -1 is true.
                    if (String.Equals(comparison, comparisonvals[0]) || String.Equals(comparison, comparisonvals[1]) || String.Equals(comparison, comparisonvals[2]))
                    {
                        decimal p1 = getDecimal(val);
                        if (String.Equals(comparison, comparisonvals[0]) || String.Equals(comparison, comparisonvals[1]))
                        {
                            decimal p2 = getDecimal(this.val);
                            if (String.Equals(comparison, comparisonvals[0]))
                                valid = p1 > p2;
                            else valid = p1 < p2;
                        }
                        else
                        {
                            // Between needs val as two comma-separated numbers and includes both
                            // ends: val 1,10 accepts 1, 5.5 and 10. Any other number of parts
                            // skips this value.
                            string[] nums = this.val.Split(',');
                            if (nums.Length != 2) continue;
                            decimal p2 = getDecimal(nums[0]);
                            decimal p3 = getDecimal(nums[1]);
                            bool val2 = p1 >= p2;
                            bool val3 = p1 <= p3;
                            valid = val2 && val3;
                        }
                    }
                    else if (String.Equals(comparison, comparisonvals[3]) || String.Equals(comparison, comparisonvals[7]))
                    {
                        // Numeric values compare as decimals, so 5.0 equals 5. Other text compares
                        // case-insensitively, with empty, 0 and 0.00 all equal to each other, and
                        // not equals inverts whichever result comes out.
                        if (Utilities.isDouble(val, false))
                        {
                            decimal p1 = getDecimal(val);
                            decimal p2 = getDecimal(this.val);
                            valid = p1 == p2;
                        }
                        else
                        {
                            string checker = val;
                            if (val == null) checker = "";
                            // A null val is set to empty on the instance itself, so it stays empty
                            // for later calls.
                            if (this.val == null) this.val = "";
                            valid = String.Equals(this.val.ToLower(), checker.ToLower());
                            valid = valid || (String.IsNullOrEmpty(this.val) || this.val.Equals("0") || this.val.Equals("0.00"))
                                && (String.IsNullOrEmpty(checker) || checker.Equals("0") || checker.Equals("0.00"));
                        }
                        if (String.Equals(comparison, comparisonvals[7]))
                            valid = !valid;
                    }
                    else if (String.Equals(comparison, comparisonvals[4]))
                    {
                        // Contains and doesn't contain ignore case and give false for a null
                        // value.
                        valid = val != null && val.ToLower().Contains(this.val.ToLower());
                    }
                    else if (String.Equals(comparison, comparisonvals[5]))
                        valid = String.IsNullOrEmpty(val);
                    else if (String.Equals(comparison, comparisonvals[6]))
                        valid = !String.IsNullOrEmpty(val);
                    else if (String.Equals(comparison, comparisonvals[8]))
                        valid = val != null && !val.ToLower().Contains(this.val.ToLower());
                    if (valid)
                        return true;
                }
            }
            catch (Exception) { }
            // Reached when no value passed, when comparison matched none of the labels, or after
            // the catch above swallowed an exception.
            return false;
        }
        private bool checkString(string[] code, string val)
        {
            if (code == null || code.Length == 0) return false;
            for (int i = 0; i < code.Length; i++)
            {
                if (String.Equals(code[i], val)) return true;
            }
            return false;
        }
        /// <summary>
        /// Parses with the current culture; null, empty or unparseable text gives 0, which the
        /// numeric comparisons then use as a real value.
        /// </summary>
        private decimal getDecimal(string val)
        {
            decimal result;
            if (decimal.TryParse(val, out result)) return result;
            return 0;
        }

    }
}
