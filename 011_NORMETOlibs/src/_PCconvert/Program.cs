/*
 * Exports records from the practice database into comma-separated text files, one per command-line
 * keyword: appointments, patients, recalls and notifications. Main scans the arguments once to
 * turn on debug output, checks an availability flag held in an XML setting, and then runs each
 * requested export in argument order. getDBInfo builds the NORMETOAdmin connection from encrypted
 * resource values, which a dbinfo.ini file may override, and it finds an insight.ini file that
 * supplies the data source and a debug switch. The settings XML and the full patient list are
 * cached in instance fields so later steps reuse them, and every export fills a string array per
 * row and passes it to outputResults for CSV encoding.
 */
using System.Text;
using System;
using System.IO;
using MySql.Data.MySqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using normeto.libs;
using System.Collections.Generic;
using _PCconvert.exe.Properties;
using File = System.IO.File;
using Resources = _PCconvert.exe.Properties.Resources;

namespace _PCconvert
{
    class Program
    {
       /// <summary>
       /// FindWindow returns IntPtr.Zero when no top-level window has the given title;
       /// setConsoleWindowVisibility relies on that to do nothing when the window is not found.
       /// </summary>
       [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

       [DllImport("user32.dll")]
       private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Guards getDBInfo so the decryption and ini lookups run once per Program instance, even
        /// though every export and every status getter calls it.
        /// </summary>
        bool dbinfoRun=false;
        /// <summary>
        /// Static because the static outPutFile reads it; it is set by a "Debug" argument in Main
        /// or by the ini value read in getDBInfo.
        /// </summary>
        private static bool debug=false;
        /// <summary>
        /// A relative name, so the log is appended in whatever the current working directory is.
        /// </summary>
        static string logfile = "4pc.log";
        /// <summary>
        /// Set by getDBInfo; the one-argument getIniValue reads from this path, so it is only
        /// meaningful after getDBInfo has run.
        /// </summary>
        string inifile;
        String DataSource;
        /// <summary>
        /// Stays null if getDBInfo returns early because the insight ini file or its DataSource
        /// entry is missing.
        /// </summary>
        NORMETOAdmin normeto;
        /// <summary>
        /// Cached settings XML, where null means not read yet; checkForAvail, getFrameStatus and
        /// getContStatus share it, so the database is read at most once for it.
        /// </summary>
        string xml4pc=null;
        /// <summary>
        /// Full patient list, loaded by whichever of getPatient, runPatients or runRecalls runs
        /// first and reused by the others in the same run.
        /// </summary>
        Patient[] ps;
        /// <summary>
        /// Receives the out parameter of each NORMETOAdmin call and is overwritten by every such
        /// call.
        /// </summary>
        AuditLog_RecordAction.AddWrapper aw;

        
        /// <summary>
        /// Does nothing unless debug is on; when it is on, each message is shown in a modal message
        /// box that waits to be dismissed, echoed to the console and appended to the log file, and
        /// a failure while writing the log is swallowed after the writer is closed.
        /// </summary>
        private static void outPutFile(string data)
        {
            if (!debug)
                return;
            MessageBox.Show(data);
            System.Console.WriteLine(data);
            StreamWriter sw = null;
            try
            {
                sw = File.AppendText(logfile);
                sw.WriteLine(data);
                sw.Flush();
                sw.Close();
            }
            catch (Exception e) {
                if (sw != null)
                {
                    sw.Flush();
                    sw.Close();
                }
            }
        }

        
        /// <summary>
        /// Assuming that the console window is empty, get the window's handle and
        /// hide the window.  Then, call this or some other method to display the window.
        /// </summary>
        /// <param name="visible">False to hide the window, true for otherwise</param>
        /// <param name="title">Caption or title of the window (the string that appears in console window's title bar)</param>
        public static void setConsoleWindowVisibility(bool visible, string title)
        {
            // The lookup matches the exact window title, so a console whose title differs is left
            // unchanged.
            IntPtr hWnd = FindWindow(null, title);
            if (hWnd != IntPtr.Zero)
            {
                // The native show command is 0 to hide and 1 to show normally.
                if (!visible)
                    //Hide the window
                    ShowWindow(hWnd, 0); // 0 = SW_HIDE
                else
                    //Show window again
                    ShowWindow(hWnd, 1); //1 = SW_SHOWNORMA
            }
        }
        /// <summary>
        /// Windows Forms calls such as MessageBox expect the main thread to be in a single-threaded
        /// apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            outPutFile("Version 1.9");
            // With no arguments there is nothing to export, so the program ends before any
            // database access.
            if (args == null || args.Length == 0)
                return;
            // This first pass only looks for "Debug", so debug output is on before any database
            // work no matter where the keyword appears.
            for (int i = 0; i < args.Length; i++)
                if (args[i].Equals("Debug"))
                    debug = true;
            Program p = new Program();
            // checkForAvail triggers getDBInfo and the settings read, so the connection is set up
            // here before any export runs.
            if (!p.checkForAvail())
            {
                outPutFile("This System Does Not Allow 4 Patient Care Integration.  To change go to Admin -> Integrations");
                Console.WriteLine("This System Does Not Allow 4 Patient Care Integration.  To change go to Admin -> Integrations");
                MessageBox.Show("This System Does Not Allow 4 Patient Care Integration.  To change go to Admin -> Integrations");
                return;
            }
            // Exports run in argument order, and a repeated keyword runs that export again; for
            // example "Patients Debug Appointments" turns debug on, runs runPatients, which fills
            // the patient cache, then runAppts, which reuses it. Unknown words are ignored.
            for (int i = 0; i < args.Length; i++)
                if (args[i].Equals("Appointments"))
                    p.runAppts();
                else if (args[i].Equals("Patients"))
                {
                    p.runPatients();
                }
                else if (args[i].Equals("Recalls"))
                    p.runRecalls();
                else if (args[i].Equals("Notifications"))
                    p.runNotifications();
            outPutFile("done");

        }

        
        /// <summary>
        /// Builds a new RijndaelEnhanced from the pass phrase and init vector resources for each
        /// value, and getDBInfo decrypts each connection field with it.
        /// </summary>
        private String decrypt(String val)
        {
            RijndaelEnhanced rijndaelEnhanced = new RijndaelEnhanced(Resources.PassPhrase, Resources.InitVector);
            String data = rijndaelEnhanced.Decrypt(val);
            return data;
        }

        /// <summary>
        /// Resolves connection and ini settings in a fixed order: resource defaults, then
        /// dbinfo.ini overrides, then the insight ini location, then its DataSource and debug
        /// values, and only then builds normeto.
        /// </summary>
        private void getDBInfo()
        {
            if (dbinfoRun)
                return;
            dbinfoRun = true;
            string database = decrypt(Resources.DataBase);
            if (debug)
                outPutFile("Current Dir = " + System.IO.Directory.GetCurrentDirectory());
            string userid = decrypt(Resources.UserID);
            string password = decrypt(Resources.Password);
            String dbfile = null;
            // The current directory is checked first, and the fixed install folder only when no
            // dbinfo.ini exists there.
            if (File.Exists(System.IO.Directory.GetCurrentDirectory() + @"\dbinfo.ini"))
                dbfile = System.IO.Directory.GetCurrentDirectory() + @"\dbinfo.ini";
            else if (File.Exists(@"C:\Program Files\GarteLix\dbinfo.ini"))
                dbfile = @"C:\Program Files\GarteLix\dbinfo.ini";
            if (dbfile != null)
            {
                //overwrite with ini file
                String val = getIniValue("User", dbfile);
                // A missing or empty key keeps the decrypted resource value, so the ini file can
                // replace single fields without listing all three.
                if (val != null && !val.Equals(""))
                    userid = val;
                val = getIniValue("Password", dbfile);
                if (val != null && !val.Equals(""))
                    password = val;
                val = getIniValue("DataBase", dbfile);
                if (val != null && !val.Equals(""))
                    database = val;
            }
            String systemDir = Environment.SystemDirectory;
            if (debug)
                outPutFile("System Dir = " + systemDir);
            // The system directory is the fallback; it is replaced by the current directory, then
            // the first install folder, then the second, each checked only when the ones before it
            // have no file.
            inifile = systemDir + @"\insight.ini";
            if (File.Exists(System.IO.Directory.GetCurrentDirectory() + @"\insight.ini"))
                inifile = System.IO.Directory.GetCurrentDirectory() + @"\insight.ini";
            else if (File.Exists(@"C:\Program Files\GarteLix\insight.ini"))
                inifile = @"C:\Program Files\GarteLix\insight.ini"; //new file location
            else if (File.Exists(@"C:\Program Files (x86)\GarteLix\insight.ini"))
                inifile = @"C:\Program Files (x86)\GarteLix\insight.ini"; //old file loc
            // Returning here leaves normeto null, and checkForAvail calls read4PatientCare on it
            // straight after getDBInfo.
            if (!File.Exists(inifile))
            {
                outPutFile("Unable to find ini file " + inifile);
                return;

            }

            DataSource = getIniValue("DataSource");
            // The ini switch can turn debug on but never off once a "Debug" argument set it, and
            // only the exact text "1" counts.
            if (!debug)
                debug = "1".Equals(getIniValue("debug"));
            if (debug)
                outPutFile("Using ini file located at " + inifile);
            // DataSource is only tested for presence here; the NORMETOAdmin connection is built
            // from the database, user and password values alone.
            if (DataSource == null)
            {
                outPutFile("Missing DataSource");
                return;
            }
            normeto = new NORMETOAdmin(database, userid, password);
        }

        /// <summary>
        /// Reads the settings XML once and answers from key "a" in it; Main stops all exports when
        /// this returns false.
        /// </summary>
        private bool checkForAvail()
        {
            if (xml4pc == null)
            {
                getDBInfo();
                xml4pc = normeto.read4PatientCare();
            }
            return CNIcomponent.getBoolFromXML(xml4pc, "a");
        }

        /// <summary>
        /// Shares the cached XML with checkForAvail and returns the key "b" value, or an empty
        /// string when it is absent, for use as the frame status filter.
        /// </summary>
        private String getFrameStatus()
        {
            if (xml4pc == null)
            {
                getDBInfo();
                xml4pc = normeto.read4PatientCare();
            }
            String val = CNIcomponent.getStrFromXML(xml4pc, "b");
            if (val == null)
                return "";
            else
                return val;
        }
        /// <summary>
        /// Same cache as getFrameStatus, reading key "c" as the contact-order status filter.
        /// </summary>
        private String getContStatus()
        {
                    if (xml4pc == null)
        {
            getDBInfo();
            xml4pc = normeto.read4PatientCare();
        }
            String val = CNIcomponent.getStrFromXML(xml4pc, "c");
            if (val == null)
                return "";
            else
                return val;
        }



        /// <summary>
        /// A schedule matches the type whose typeid equals Typec minus one, so Typec 3 picks typeid
        /// 2; with no match the reason column is empty.
        /// </summary>
        public static String getSchedType(Schedule s, String sDefs)
        {
            ScheduleApptType[] types = ScheduleApptType.getScheduleApptTypes(sDefs);
            for (int i = 0; i < types.Length; i++)
                if (types[i].typeid == s.Typec-1)
                    return types[i].text;
            return "";
        }

        /// <summary>
        /// Loads every patient on the first call and then scans the cached list linearly; null
        /// means no patient with that account, which callers handle.
        /// </summary>
        Patient getPatient(int acctid)
        {
            if (ps == null)
                ps = normeto.getPats(null, null, out aw);            
            for (int i = 0; i < ps.Length; i++)
                if (ps[i].acctid == acctid)
                    return ps[i];
            return null;
        }


        /// <summary>
        /// Covers the window from 30 days before today to four months after, writes day-off rows
        /// before appointment rows, and overwrites PCAppointments.txt in the current directory in
        /// one write at the end.
        /// </summary>
        void runAppts()
        {
            string mfile = "PCAppointments.txt";
            getDBInfo();
            outPutFile("Running Appts");
            StringBuilder sb = new StringBuilder();
            // The header names 36 columns, matching the 36-element value arrays built for both
            // kinds of row below.
            sb.Append("Date,Time,ApptID,LocationID,PatientID,Last,First,Length,Provider,Reason,Home,Work,Cell,Other,Email,Preferred Contact Method,SSN,DOB,Gender,Address1,Address2,City,State,Zip,Insurance ID,Insurance Carrier,Insurance Type,Last Visit,Appointment Status,Recall Date, Recall Reason,Visit ID,Showed Up,Pre-Appointment,Confirmed,Left Message");
            sb.Append("\r\n");
            Schedule[] scheds = normeto.getAllScheds(System.DateTime.Today.AddDays(-30), System.DateTime.Today.AddMonths(4), null, null, null, out aw);
            Employee[] edre = normeto.getAllEmps();
            Insurance[] ins = normeto.getInsurances();
            RecallType[] rtype = normeto.getRecallTypes();
            String defs=normeto.readSchedPageDefs();
            EmpSchedDay[] offDays=normeto.getEmpSchedDaysOffs(System.DateTime.Today.AddDays(-30), System.DateTime.Today.AddMonths(4));
            // Each employee day off becomes a synthetic appointment row so the day appears as
            // booked.
            for (int i = 0; i < offDays.Length; ++i)
            {
                string []vals=new string[36];
                vals[0]=NORMETOAdmin.displayDate(offDays[i].day);
                vals[1]="12:01 AM";
                // The ID is "S", the employee ID and the day as eight MMddyyyy digits; employee 12
                // gives "S12" followed by those digits.
                vals[2]="S"+offDays[i].empid+offDays[i].day.Value.ToString("MMddyyyy");
                vals[3]=""+offDays[i].locid;
                // Patient ID 0, the fixed names, length and "OFF" reason mark the row as a removed
                // day rather than a patient visit.
                vals[4]="0";
                vals[5]="Day Removed From Schedule";
                vals[6]="Day Removed From Schedule";
                vals[7]="1400";
                vals[8]=getEmpName(edre,offDays[i].empid);
                vals[9]="OFF";
                vals[10]="";
                vals[11]="";
                vals[12]="";
                vals[13]="";
                vals[14]="";
                vals[15]="";
                vals[16]="";
                vals[17]="";
                vals[18]="";
                vals[19]="";
                vals[20]="";
                vals[21]="";
                vals[22]="";
                vals[23]="";
                vals[24]="";
                vals[25]="";
                vals[26]="";
                vals[27]="";
                vals[28]="";
                vals[29]="";
                vals[30]="";
                vals[31]="";
                vals[32]="";
                vals[33]="";
                vals[34]="";
                vals[35]="";
                sb.Append(outputResults(vals));
            }
                for (int i = 0; i < scheds.Length; i++)
                {
                // Account 1 and deleted or cancelled appointments produce no row.
                if (scheds[i].acctid == 1)
                    continue;
                    if (scheds[i].deleted || scheds[i].cancelled)
                        continue;
                    Patient p = getPatient(scheds[i].acctid);
                    // When no patient matches, a placeholder named "Blocked Out" is used; its
                    // other fields are unset, and null values become empty CSV fields in
                    // outputResults.
                    if (p == null)
                    {
                        p = new Patient();
                        p.patient_first_name = "Blocked Out";
                    }
                    string[] vals = new string[36];
                    vals[0] = NORMETOAdmin.displayDate(scheds[i].date);
                    vals[1] = NORMETOAdmin.displayTime(scheds[i].time);
                    vals[2] = "" + scheds[i].schedid;
                    vals[3] = "" + scheds[i].locid;
                    vals[4] = "" + scheds[i].acctid;
                    vals[5] = p.patient_last_name;
                    vals[6] = p.patient_first_name;
                    vals[7] = ""+scheds[i].duration;
                    vals[8] = getEmpName(edre,scheds[i].empid);
                    vals[9] = getSchedType(scheds[i], defs);
                    vals[10] = p.patient_home_phone;
                    vals[11] = p.patient_work_phone;
                    vals[12] = p.getCellPhone();
                    vals[13] = p.getOtherPhone();
                    vals[14] = p.getEmailAddress();
                    vals[15] = p.getPrefType();
                    vals[16] = p.ssn;
                    vals[17] = NORMETOAdmin.displayDate(p.birthday);
                    vals[18] = "" + p.patient_sex;
                    vals[19] = p.patient_address1;
                    vals[20] = p.patient_address2;
                    vals[21] = p.patient_city;
                    vals[22] = p.patient_state;
                    vals[23] = p.patient_zip;
                    // The insurance ID is the patient's "aa" value; getInsurance turns 0 into an
                    // empty column.
                    int insid = p.getIntValue("aa");
                    vals[24] = p.getInsID(insid);
                    vals[25] = getInsurance(ins, insid);
                    vals[26] = "";
                    vals[27] = NORMETOAdmin.displayDate(p.last_exam);
                    vals[28] = Schedule.statusString(scheds[i].getSchedStatus());
                    PatRecall[] recalls = null;
                    // Recalls are fetched per appointment and only for accounts above 1; only the
                    // first returned recall fills the two recall columns.
                    if (p.acctid > 1)
                        recalls = normeto.getRecalls(p.acctid, out aw);
                    if (recalls != null && recalls.Length > 0)
                    {
                        vals[29] = NORMETOAdmin.displayDate(recalls[0].date);
                        vals[30] = getRecallReason(rtype, recalls[0].rtid);
                    }
                    else
                    {
                        vals[29] = "";
                        vals[30] = "";
                    }
                    vals[31] = ""+scheds[i].schedid;
                    // Deleted and cancelled rows were skipped above, so this column is "1" exactly
                    // when showed is false.
                    vals[32] = getBool(!(scheds[i].showed||scheds[i].cancelled||scheds[i].deleted));
                    vals[33] = getBool(scheds[i].yearOut);
                    vals[34] = getBool(scheds[i].confirmed);
                    vals[35] = getBool(scheds[i].leftMessage);
                    sb.Append(outputResults(vals));
                }
                    // The whole text is built in memory and written only after every row is done,
                    // so an exception earlier leaves no new file.
                    saveFile(mfile, sb.ToString());


        }
        /// <summary>
        /// Booleans are written as "1" and "0" in every export.
        /// </summary>
        private String getBool(bool val)
        {
            if (val)
                return "1";
            else
                return "0";
        }
        /// <summary>
        /// File.WriteAllText replaces any existing file at that path, relative to the current
        /// directory.
        /// </summary>
        private void saveFile(String filename,String data)
        {
            File.WriteAllText(filename, data);
        }

        /// <summary>
        /// Returns "Unknown" both when the type list is null and when no type has the given rtid.
        /// </summary>
        private String getRecallReason(RecallType[] rtypes, int rtid)
        {
            if (rtypes == null)
                return "Unknown";
            for (int i = 0; i < rtypes.Length; i++)
                if (rtypes[i].rtid == rtid)
                    return rtypes[i].name;
            return "Unknown";
        }

        /// <summary>
        /// An ID of 0 gives an empty column; a null list or no match gives the number itself, so
        /// insid 7 with no entry gives "7".
        /// </summary>
        String getInsurance(Insurance[]ins,int insid)
        {
            if (insid == 0)
                return "";
            if (ins == null)
                return insid + "";
            for (int i = 0; i < ins.Length; i++)
                if (ins[i].insid == insid)
                    return ins[i].ToString();
            return insid.ToString() + "";
        }

        /// <summary>
        /// Returns an empty string for a null list or an unmatched ID, so an unknown provider
        /// leaves the column blank.
        /// </summary>
        String getEmpName(Employee[] emps, int empid)
        {
            if (emps == null)
                return "";
            for (int i = 0; i < emps.Length; i++)
                if (emps[i].empid == empid)
                    return emps[i].ToString();
            return "";
        }


        /// <summary>
        /// Joins values with commas and ends the row with CRLF; null becomes an empty field, and a
        /// value holding a comma, CR or LF is wrapped in double quotes. For example {"A", null,
        /// "x,y"} gives A,,"x,y".
        /// </summary>
        String outputResults(String []vals)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < vals.Length; i++)
                if (vals[i] == null)
                    sb.Append(",");
                else if (vals[i].IndexOf(",") == -1 && vals[i].IndexOf("\r") == -1 && vals[i].IndexOf("\n") == -1)
                    sb.Append(vals[i] + ",");
                else
                    sb.Append("\"" + (vals[i]) + "\",");
            // Every value appended a trailing comma, so the last character is dropped before the
            // line break.
            return sb.ToString(0, sb.Length - 1) + "\r\n";
        }

        /// <summary>
        /// Streams one 25-column row per active patient to PCPatients.txt; any exception is logged,
        /// and the finally block closes the file, keeping the rows already written.
        /// </summary>
        private void runPatients()
        {
            outPutFile("Running Patients");
            string mfile = "PCPatients.txt";
            getDBInfo();
            StreamWriter sw = null;
  
            try
            {

                sw = File.CreateText(mfile);
                sw.WriteLine("PatientID,Last,First,Primary Provider,Home,Work,Cell,Other,Email,Preferred Contact Method,SSN,DOB,Gender,Address1,Address2,City,State,Zip,Insurance ID,Insurance Carrier,Insurance Type,Last Visit,Recall Date, Recall Reason, Last Modified");
                    Employee[] edre = normeto.getAllEmps();
                    Patient[] pats=null;
                    if (ps == null)
                        ps = normeto.getPats(null, null, out aw);
                    pats = ps;
                    Insurance[] ins = normeto.getInsurances();
                    RecallType[] rtype = normeto.getRecallTypes();
                    // All recalls are loaded once and searched per patient instead of querying per
                    // patient as runAppts does.
                    PatRecall[] recalls = normeto.getRecalls();
                    
                    outPutFile("Patients Found:" + pats.Length);
                    for (int i = 0; i < pats.Length; i++)
                    {
                        Patient p = pats[i];
                        // Null and inactive patients are left out.
                        if (p == null||!p.active)
                            continue;
                        string[] vals = new string[25];
                        vals[0] = "" + p.acctid;
                        vals[1] = p.patient_last_name;
                        vals[2] = p.patient_first_name;
                        // The primary provider comes from the patient's "u" value, looked up in
                        // the employee list.
                        vals[3] = getEmpName(edre, p.getIntValue("u"));
                        vals[4] = p.patient_home_phone;
                        vals[5] = p.patient_work_phone;
                        vals[6] = p.getCellPhone();
                        vals[7] = p.getOtherPhone();
                        vals[8] = p.getEmailAddress();
                        vals[9] = p.getPrefType();
                        vals[10] = p.ssn;
                        vals[11] = NORMETOAdmin.displayDate(p.birthday);
                        vals[12] = "" + p.patient_sex;
                        vals[13] = p.patient_address1;
                        vals[14] = p.patient_address2;
                        vals[15] = p.patient_city;
                        vals[16] = p.patient_state;
                        vals[17] = p.patient_zip;
                        int insid = p.getIntValue ("aa");
                        vals[18] = p.getInsID(insid);
                        vals[19] = getInsurance(ins, insid);
                        vals[20] = "";
                        vals[21] = NORMETOAdmin.displayDate(p.last_exam);
                        vals[22] = "";
                        vals[23] ="";
                        // Only the first recall in list order for the account fills the recall
                        // columns; with none they stay empty.
                        for (int j = 0; j < recalls.Length; j++)
                            if (recalls[j].acctid == p.acctid)
                            {
                                vals[22] = NORMETOAdmin.displayDate(recalls[j].date);
                                vals[23] = getRecallReason(rtype, recalls[j].rtid);
                                break;
                            }
                        // ToString uses the current culture's date and time format.
                        vals[24] = p.lastModifiedDateTime.ToString();
                        sw.Write(outputResults(vals));
                        // Flushing after each row puts rows written before an exception on disk.
                        sw.Flush();
                    }

            }
            catch (Exception e)
            {
                outPutFile("Error:" + e);
            }
            finally {
                if (sw != null)
                {
                    sw.Flush();
                    sw.Close();
                }
            }


        }
        /// <summary>
        /// Returns the account's recalls in the order of the full list, or an empty array when
        /// there are none.
        /// </summary>
        private PatRecall[] getRecalls(int acctid, PatRecall[] all)
        {
            List<PatRecall> list = new List<PatRecall>();
            for (int i = 0; i < all.Length; i++)
                if (all[i].acctid == acctid)
                    list.Add(all[i]);
            return list.ToArray();
        }

        /// <summary>
        /// Writes one row per recall per active patient to PCRecalls.txt, with the same error and
        /// close handling as runPatients.
        /// </summary>
        void runRecalls()
        {
            outPutFile("Running Recalls");
            string mfile = "PCRecalls.txt";
            getDBInfo();
             StringBuilder sb = new StringBuilder();
             StreamWriter sw = null;
            try
            {
                sw = File.CreateText(mfile);
                sw.WriteLine("PatientID,LocationID,Last,First,Primary Provider,Home,Work,Cell,Other,Email,Preferred Contact Method,SSN,DOB,Gender,Address1,Address2,City,State,Zip,Insurance ID,Insurance Carrier,Insurance Type,Last Visit,Recall Date, Recall Reason");
                    Employee[] edre = normeto.getAllEmps();
                    Patient[] pats=null;
                    if (ps == null)
                        ps = normeto.getPats(null, null, out aw);
                    pats = ps;

                    PatRecall[] recalls = normeto.getRecalls();
                    Insurance[] ins = normeto.getInsurances();
                    RecallType[] rtype = normeto.getRecallTypes();
                    outPutFile("Patients Found:" + pats.Length);
                    for (int i = 0; i < pats.Length; i++)
                    {
                        Patient p = pats[i];
                        if (p == null || !p.active)
                            continue;
                        String lastVisit=NORMETOAdmin.displayDate(p.last_exam);
                        PatRecall[] prs=getRecalls(p.acctid,recalls);
                        // A patient with no last visit date and no recalls gets no row at all.
                        if (lastVisit.Equals("")&&prs.Length==0)
                            continue;//not a patient so skip
                        // A patient with a last visit but no recall still gets one row; this
                        // placeholder carries rtid -1, which the check below turns into empty
                        // recall columns.
                        if (prs.Length==0)
                            prs = new PatRecall[]{new PatRecall (p.acctid ,0,null,-1) };
                        for (int j = 0; j < prs.Length; j++)
                        {
                            string[] vals = new string[25];
                            vals[0] = "" + p.acctid;
                            // The location column is always "1" in this export.
                            vals[1] = "1";
                            vals[2] = p.patient_last_name;
                            vals[3] = p.patient_first_name;
                            vals[4] = getEmpName(edre, p.getIntValue("u"));
                            vals[5] = p.patient_home_phone;
                            vals[6] = p.patient_work_phone;
                            vals[7] = p.getCellPhone();
                            vals[8] = p.getOtherPhone();
                            vals[9] = p.getEmailAddress();
                            vals[10] = p.getPrefType();
                            vals[11] = p.ssn;
                            vals[12] = NORMETOAdmin.displayDate(p.birthday);
                            vals[13] = "" + p.patient_sex;
                            vals[14] = p.patient_address1;
                            vals[15] = p.patient_address2;
                            vals[16] = p.patient_city;
                            vals[17] = p.patient_state;
                            vals[18] = p.patient_zip;
                            int insid = p.getIntValue("aa");
                            vals[19] = p.getInsID(insid);
                            vals[20] = getInsurance(ins, insid);
                            vals[21] = "";
                            vals[22] = lastVisit;                    
                            if (prs[j].rtid == -1)
                            {
                                vals[23] = "";
                                vals[24] = "";
                            }
                            else
                            {
                                vals[23] = NORMETOAdmin.displayDate(prs[j].date);
                                vals[24] = getRecallReason(rtype, prs[j].rtid);
                            }
                            sw.Write(outputResults(vals));
                       }
                    }

            }
            catch (Exception e)
            {
                outPutFile("Error:" + e);
            }
            finally
            {
                if (sw != null)
                {
                    sw.Flush();
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Collects frame records, then contact orders, into PCNotifications.txt, writing it once
        /// at the end; both row kinds use the same 22-column layout, and the header names
        /// LocationID twice.
        /// </summary>
        void runNotifications()
        {
            string mfile = "PCNotifications.txt";
            getDBInfo();
            outPutFile("Running Notifications");
            StringBuilder sb = new StringBuilder();
            sb.Append("PatientFirstName, PatientLastName, PatientID, HomePhone, NotificationID, LocationID, DateItemReceived, ProductType, SSN, DOB, WorkPhone, CellPhone, OtherPhone, Gender, Email, Address1, Address2, City, State, Zip, PreferredContactMethod1, LocationID");
            sb.Append("\r\n");

            //get the frames
            String status = getFrameStatus();
            // Frames are fetched using the status text from key "b" of the settings XML.
            FramePageData[] fpds = normeto.getFramePageData(status, out aw);
            for (int i = 0; i < fpds.Length; i++)
            {
                // Records with an account below 1, and those whose patient is missing or inactive,
                // are skipped.
                if (fpds[i].acctid < 1 )
                    continue;
                Patient p = getPatient(fpds[i].acctid);
                if (p == null||!p.active)
                    continue;
                string[] vals = new string[22];
                vals[0] = p.patient_first_name;
                vals[1] = p.patient_last_name;
                vals[2] = "" + p.acctid;
                vals[3] = p.patient_home_phone;
                // The ID is account times 10000 plus fpid, so account 42 with fpid 3 gives 420003;
                // contact orders add 5000, giving 425003, which keeps the two kinds apart while
                // fpid stays below 5000.
                vals[4] = ""+(fpds[i].acctid * 10000 + fpds[i].fpid);
                vals[5] = "1";
                // One database call per row fetches when the status changed, with a fallback
                // described in getFrameStatusChange.
                vals[6] = getFrameStatusChange(fpds[i],status);
                vals[7] = "1"; // frame
                vals[8] = p.ssn;
                vals[9] = NORMETOAdmin.displayDate(p.birthday);
                vals[10] = p.patient_work_phone;
                vals[11] = p.getCellPhone();
                vals[12] = p.getOtherPhone();
                vals[13] = ""+p.patient_sex;
                vals[14] = p.getEmailAddress();
                vals[15] = p.patient_address1;
                vals[16] = p.patient_address2;
                vals[17] = p.patient_city;
                vals[18] = p.patient_state;
                vals[19] = p.patient_zip;
                vals[20] = p.getPrefType();
                vals[21] = "" + fpds[i].locid;
                sb.Append(outputResults(vals));
            }
            // Contact orders use the status text from key "c".
            String cstatus = getContStatus();
            ContactOrder[] cons = normeto.getContOrders(cstatus, out aw);
            for (int i = 0; i < cons.Length; i++)
            {
                if (cons[i].acctid < 1 )
                    continue;
                Patient p = getPatient(cons[i].acctid);
                if (p == null||!p.active)
                    continue;
                string[] vals = new string[22];
                vals[0] = p.patient_first_name;
                vals[1] = p.patient_last_name;
                vals[2] = "" + p.acctid;
                vals[3] = p.patient_home_phone;
                vals[4] = "" + (cons[i].acctid * 10000+5000 + cons[i].fpid);
                vals[5] = "1";
                vals[6] = getContStatusChange(cons[i], cstatus);
                vals[7] = "2"; //CL
                vals[8] = p.ssn;
                vals[9] = NORMETOAdmin.displayDate(p.birthday);
                vals[10] = p.patient_work_phone;
                vals[11] = p.getCellPhone();
                vals[12] = p.getOtherPhone();
                vals[13] = ""+p.patient_sex;
                vals[14] = p.getEmailAddress();
                vals[15] = p.patient_address1;
                vals[16] = p.patient_address2;
                vals[17] = p.patient_city;
                vals[18] = p.patient_state;
                vals[19] = p.patient_zip;
                vals[20] = p.getPrefType();
                vals[21] = "" + cons[i].locid;
                sb.Append(outputResults(vals));
            }
            saveFile(mfile, sb.ToString());
        }

        /// <summary>
        /// Reads from the insight ini file found by getDBInfo, so it must not be called before
        /// getDBInfo.
        /// </summary>
        public String getIniValue(String value)
        {
            return getIniValue(value, inifile);
        }
        /// <summary>
        /// Returns the text after "key=" on the first line that starts with it, case-sensitive and
        /// untrimmed, so "debug=1" gives "1"; a missing key, missing file or read error all give
        /// null.
        /// </summary>
        public String getIniValue(String value, String fileloc)
        {
            try
            {
                StreamReader reader = new StreamReader(fileloc); // Opening of File
                try
                {

                    String strFP;

                    int line = 0;

                    while ((strFP = reader.ReadLine()) != null) // Read till end of line
                    {

                        if (strFP.StartsWith(value + "="))
                        {
                            strFP = strFP.Substring(value.Length + 1);
                            return strFP;// Return data                     
                        }
                        line++;
                    }
                }
                finally
                {
                    reader.Close(); // Close Resource
                }

            }
            catch (Exception e3) // Catch Exception if any
            {
            }


            return null;

        }

        /// <summary>
        /// When no status-change time is found, the frame's own day is used with a fixed " 12:00"
        /// time.
        /// </summary>
        public String getFrameStatusChange(FramePageData fpd, String status)
        {
            String ret = normeto.getFrameStatusChange(fpd.acctid, fpd.fpid, status, out aw);
            if (ret == null)
                return NORMETOAdmin.displayDate(fpd.day) + " 12:00";
            else
                return ret;
        }

        /// <summary>
        /// Same fallback as getFrameStatusChange, using the order date of the contact order.
        /// </summary>
        public String getContStatusChange(ContactOrder fpd, String status)
        {   //called for each CL
            String ret = normeto.getContStatusChange(fpd.acctid, fpd.fpid, status, out aw);
            if (ret == null)
                return NORMETOAdmin.displayDate(fpd.orderDt) + " 12:00";
            else
                return ret;
        }
    }
}
