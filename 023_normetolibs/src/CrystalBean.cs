using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using normeto.opti.utilities;
using static normeto.libs.NORMETO_SSH_DB;
using MySql.Data.MySqlClient;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using System.Data;
using normeto.libs.MU;
using normeto.libs.Update;

namespace normeto.libs
{
    public class CrystalBean
    {
        /// <summary>
        /// Target database for most queries. The parameterless constructor switches it to
        /// LocalPortal when the SYE_Local ini setting is true. Some methods name
        /// ExternalDB.PatientPortal directly and ignore this field, for example
        /// update3rdPartyIntegration, the registration insert in updateWebCompany and the
        /// updateWebCompany_* setters.
        /// </summary>
        public ExternalDB pp = ExternalDB.PatientPortal;

        /// <summary>
        /// Backing value for gartelixid. A value of 0 means the office id is not known yet, and the
        /// gartelixid getter uses that to trigger updateWebCompany.
        /// </summary>
        int _gartelixid = 0;
        /// <summary>
        /// Set only by the three-argument constructor; the parameterless constructor leaves it
        /// null. It is used for the ini write, Insight file upload and removal, storing a newly
        /// assigned id, and reading employees and locations.
        /// </summary>
        public DataBean data;

        /// <summary>
        /// Once-per-instance guard for updateWebCompany. It is set to true before any work happens,
        /// so a failed registration or update is not attempted again by the same instance.
        /// </summary>
        bool updatedcompany = false;

        /// <summary>
        /// Cached company setting that decides whether SSNs are stripped before a web patient is
        /// uploaded. null means updateWebPatient has not read it yet; after the first read it keeps
        /// that value for the rest of the instance's life.
        /// </summary>
        bool? chkuploadSSN;

        /// <summary>
        /// Base constructor that every other constructor chains to through this(), so pp and the
        /// debug flag are set before any id lookup or company update runs.
        /// </summary>
        public CrystalBean()
        {
            Output("Starting construction of the CrystalBean");
            // debuggerOn is static, so every construction rewrites it and the value read most
            // recently applies to Output calls from all instances.
            debuggerOn = IniSettings.GetIniValue<bool>(IniSettings.Settings.Debug_C);
            if (IniSettings.GetIniValue<bool>(IniSettings.Settings.SYE_Local)) pp = ExternalDB.LocalPortal;
        }

        public bool update3rdPartyIntegration()
        {
            // Gathers every partyintegrate row from PatientPortal, encrypts each as a small XML
            // string, and stores the serialized array through data.updateINIFile. Returns false
            // without touching the ini when the query fails or returns no rows; otherwise returns
            // updateINIFile's result. Needs data to be non-null.
            string q="select name,passcode,mysqluser,mysqlpass from partyintegrate";
            List<string> ret=new List<string>();
            DatabaseReader dr=runQuery(q,ExternalDB.PatientPortal);
            if(dr==null || !dr.Read())return false;
            do
            {
                string text="";
                // Wraps the four columns in tags named by the letters 'a' to 'd': (char)(97+i)
                // gives 'a' for i=0 and 'd' for i=3. Row values "x","y","z","w" become the
                // concatenation of makexml("x","a") through makexml("w","d").
                for(int i=0;i<4;i++)text+=CNIcomponent.makexml(dr.getString(i),((Char)(97+i))+"");
                ret.Add(NORMETOAdmin.encrypt(text));
            }while(dr.Read());
            dr.Close();
            return data.updateINIFile(123,0,NORMETOAdmin.XmlSerializeToString(ret.ToArray()));
        }
        /// <summary>
        /// Filter mode for checkForPatients. New keeps rows that are filled and not yet imported;
        /// All adds no filter.
        /// </summary>
        enum PatCheckType {
            New,
            All
        }

        ~CrystalBean() { }

        static bool debuggerOn;
        public static bool debug;
        
        /// <summary>
        /// Lazily resolves the office id. While it is 0, each read calls updateWebCompany with the
        /// admin company and version and ignores any exception. The value can still be 0
        /// afterwards: the application type check may have returned early, updatedcompany may
        /// already be set, or registration may have failed. In that case the queries below run with
        /// gartelixid=0.
        /// </summary>
        public int gartelixid
        {
            get
            {
                if (_gartelixid == 0)
                {
                    try
                    {
                        updateWebCompany(NORMETOAdmin.Admin.getComp(), NORMETOAdmin.version);
                    }catch(Exception){}
                }
                return _gartelixid;
            }
        }
        /// <summary>
        /// Constructor for the CrystalBean object.
        /// </summary>
        public CrystalBean(DataBean _data, string version, bool should_updateWebCompany)
            : this()
        {
            // With a null data the id lookup and company update are skipped, so _gartelixid stays
            // 0 until the gartelixid getter first tries updateWebCompany.
            this.data = _data;
            if (data != null)
            {
                try
                {
                    // Seeds the id from cached application data. When that returns 0, the
                    // updateWebCompany call on the next line takes its registration branch and
                    // inserts a new companies row.
                    _gartelixid = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false).gartelixid;
                    // Any exception from the lookup or the update is only logged. The object is
                    // still constructed, possibly with _gartelixid left at 0.
                    if (should_updateWebCompany) updateWebCompany(data.getComp(), version);
                }
                catch (Exception e) { Output("Error encountered in the constructor.\n" + e.ToString()); }
            }
        }

        //Web Login
        public virtual bool changePatientStatus(WebPat wp, bool remove){
            // getName hands back an audit wrapper through its out parameter, and convertAndAdd2
            // then records a Copy action with it before the web row is changed.
            AuditLog_RecordAction.AddWrapper addWrapper = null;
            Output("Entered changePatientStatus(" + wp.getName(out addWrapper) + ", " + remove +")");
            AuditLog_RecordAction.convertAndAdd2(addWrapper, NORMETOAdmin.DataActionType.Copy, "Copying", "to log file");
            if (!remove)
            { 
                runUpdate("update pat_data set dateimported=now() where gartelixid=" + gartelixid + " and id=" + wp.id, pp);
            }
            //Update Web Patient
            runUpdate("update pat_data set dateimported=now(), notes='Removed' where gartelixid=" + gartelixid + " and id=" + wp.id, pp);
            //Update Web Patient
            if (wp.days > 1000)
            {
                wp.id=0;
                return updateWebPatient(wp);
            }
            return true;
        }

        public virtual string[] checkForAlerts()
        {
            Output("Entered checkForAlerts()");
            // Reads every alert for this office whose status is not 2, in the order the server
            // returns them.
            string q = "select info from alerts where gartelixid ="+gartelixid+" and status!=2";
            DatabaseReader dr = runQuery(q, pp);
            List<string> ret = new List<string>();
            if(dr!=null && dr.Read())
                do
                {
                    string gs = dr.GetString(0);
                    Output("Adding " + gs);
                    ret.Add(gs);
                } while (dr.Read());
            DatabaseReader.close(dr);
            Output("Finished Adding, now turing off alert");
            // Flips only status 1 rows to 2, and only when at least one alert was read. Alerts
            // with any status other than 1 or 2 are returned on every call and never change,
            // because the select excludes only status 2 and the update touches only status 1.
            if(ret.Count>0)runUpdate("update alerts set status=2 where gartelixid=" + gartelixid + " and status=1", pp);
            return ret.ToArray();
        }

        public virtual WebPat[] getAllWebPatients()
        {
            Output("Entered checkForNewPatients()");
            // Asks for every pat_data row of this office, with no filled or imported filter, no
            // ordering and no limit, through getWebPats.
            return checkForPatients(PatCheckType.All);
        }

        /// <summary>
        /// Builds the pat_data select for getWebPats. PatCheckType.New narrows it to filled,
        /// unimported rows, newest datefilled first. A nonzero numlast adds a LIMIT; with All that
        /// limit is applied without any ordering.
        /// </summary>
        private WebPat[] checkForPatients(PatCheckType pct = PatCheckType.New, int numlast = 0)//Default will only return new patients
        {
            Output("Entered checkForNewPatients()");
            //Select all the files from the database.
            StringBuilder query = new StringBuilder("select id,pageid,passcode,xml,dateadd,datestop,datefilled,dateimported,notes,acctid,now() from pat_data where gartelixid=" + gartelixid);
            if (pct==PatCheckType.New)
                query.Append(" and !(datefilled is null) and dateimported is null order by datefilled desc");
            if (numlast != 0) query.Append(" LIMIT ").Append(numlast).ToString();
            if(debuggerOn)Output(" Starting the search for new patients.");
            return getWebPats(query.ToString());
        }

        public virtual WebPat[] checkForNewPatients(int numlast)
        {
            Output("Entered checkForNewPatients()");
            //Select all the files from the database.
            String query = null;

            // numlast 0 returns every filled, unimported row in no set order. Any other value
            // returns the last numlast filled rows by dateimported, newest first, whether already
            // imported or not. For example, 5 gives the five most recently imported or filled
            // rows.
            if (numlast == 0)
            {
                query = "select id,pageid,passcode,xml,dateadd,datestop,datefilled,dateimported,notes,acctid,now() from pat_data where gartelixid=" + gartelixid + " and !(datefilled is null) and dateimported is null";
            }
            else
            {
                query = "select id,pageid,passcode,xml,dateadd,datestop,datefilled,dateimported,notes,acctid,now() from pat_data where gartelixid=" + gartelixid + " and !(datefilled is null) order by dateimported desc limit " + numlast;
            }
            if (debuggerOn) Output(" Starting the search for new patients.");
            return getWebPats(query);
        }
        
        //Check for Updates
        public virtual string checkForUpdates(bool not_duplicate)
        {
            Output("Entered checkForUpdates("+not_duplicate+")");
            // Registers or refreshes the company row first. After the first call on this instance
            // it is a no-op because of updatedcompany.
            updateWebCompany(NORMETOAdmin.Admin.getComp(),NORMETOAdmin.version);

            DatabaseConnection con = null;

            //Append log
            runUpdateMulti("insert into log (logid, gartelixid, day,status) values(0," + gartelixid + ",now(),1)",pp,ref con);
            
            //Get the result against version availability 
            string query = "select nversion,active,beta from companies where gartelixid=" + gartelixid;
            // With not_duplicate set, a company already on its newest version yields no row, so
            // the method returns null exactly as it does when there is no update.
            if (not_duplicate)
            {
                query += " and nversion!=cversion";
            }
            DatabaseReader dr = runQueryMulti(query, pp, ref con);

            //If data reader is not null and reads the query
            if (dr != null && dr.Read())
            {
                string ret = dr.GetString(0);
                int a = dr.GetInt32(1);
                int beta = dr.getInt32(2);
                Output("Query returned: " + ret);
                Output("Active=" + a);
                dr.Close();
                //If account is deactivated
                if (a != 1)
                {
                    runUpdateFinish("insert into log (logid, gartelixid, day,status,notes) values(0," + gartelixid + ",now(),3,'Inactive')", pp, ref con);
                    if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                        CustomMessageBox.ShowBox("This account is no longer active", "This account is no longer active.  Please call GarteLix tech support if you believe this is in error.");
                    return null;
                }
                //Check if user is eligible to get beta updates
                else if(beta == 3 && RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))// AOA (3) (Requesting Beta Updates checkbox)
                {
                    runUpdateFinish("insert into log (logid, gartelixid, day,status,notes) values(0," + gartelixid + ",now(),4,'Set Auto')", pp, ref con);
                    StringBuilder sb=new StringBuilder("You are on the automatic update beta, which means you will be automatically updated when necessary.").Append(Environment.NewLine);
                    sb.Append("This is because you're either participating in the AOA MORE or KHIE integration.");
                    CustomMessageBox.ShowBox("Automatic Update Beta (AOA MORE, KHIE)", sb.ToString());
                    return null;
                }//Return the result
                else
                {
                    // Logs status 5 with the offered version, quoted by validateStr, as the notes,
                    // and returns that nversion string to the caller.
                    runUpdateFinish("insert into log (logid, gartelixid, day,status,notes) values(0," + gartelixid + ",now(),5,"+DataBean.validateStr(ret)+")", pp, ref con);
                    return ret;
                }
            }
            //Existing Connection has nothing
            //Closing all the connections
            else
            {
                DatabaseReader.close(dr);
                Output("Query didn't return anything");
                return null;
            }
        }

        public virtual string checkForUpdatesWL()
        {
            Output("Entered checkForUpdatesWL()");
            DatabaseConnection con = null;

            //Append log
            runUpdateMulti("insert into log (logid, gartelixid, day,status) values(0," + gartelixid + ",now(),100)", pp, ref con);

            //Get the result against version availability 
            string query = "select wl_version from companies where gartelixid=" + gartelixid;

            DatabaseReader dr = runQueryFinish(query, pp, ref con);

            //If data reader is not null and reads the query
            if (dr != null && dr.Read())
            {
                string ret = dr.GetString(0);
                Output("Query returned: " + ret);
                
                dr.Close();

                // Returns wl_version of the first matching row. null means either that no row was
                // found or that the query failed.
                return ret;
            }
            //Closing all the connections
            else
            {
                DatabaseReader.close(dr);
                Output("Query didn't return anything");
                return null;
            }
        }

        public virtual int checkPasscodeExists(string passcode, int acctid)
        {
            Output("Entered checkPasscodeExists( passcode, "+acctid+")");
            // Matches unexpired rows (datestop not earlier than now) of this office whose passcode
            // equals the given one or whose acctid equals the given account. One query therefore
            // catches both reuse of the passcode and an account's existing forms.
            string query = "select id,acctid from pat_data where gartelixid="+gartelixid+" and datestop>=now() and (passcode=" + DataBean.validateStr(passcode)+" or acctid = "+acctid+")";
            DatabaseReader dr = runQuery(query, pp);
            //If cant connect
            if (dr == null)
            {
                Output("DataReader is null, Returning -2");
                return -2;
            }
            //Closes and returns 0
            if (!dr.Read())
            {
                DatabaseReader.close(dr);
                Output("DataReader has nothing to read, Returning 0.");
                return 0;
            }
            //Password exsits
            else
            {
                int ret = 0;
                do{
                    int id = dr.GetInt32(0);
                    Output("DataReader found ("+id+")");

                    //Checks if data reader's account id matches patient's account id
                    if (dr.GetInt32(1) != acctid)
                    {
                        DatabaseReader.close(dr);
                        Output("... but ("+id+") doesn't match acctid "+acctid);
                        return -1;
                    }//Otherwise set return to patient id
                    ret = id;
                }while(dr.Read());
                DatabaseReader.close(dr);
                Output("checkPasscodeExists returning "+ret);
                return ret;
            }
        }
       
        /// <summary>
        /// Closes a raw MySqlDataReader, ignoring null and swallowing any error from Close, after
        /// writing a debug line. closeDr below does the same statically without logging.
        /// </summary>
        private void close(MySqlDataReader dr)
        {
            Output("Entering close(dr)");
            try{
                if (dr != null)
                {
                    dr.Close();
                }
            }
            catch (Exception) { };
        }

        public static void closeDr(MySqlDataReader dr)
        {
            try
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
            catch (Exception) { };
        }

        //MachReq 
        public virtual bool createMachReq(MachReq mreq)
        {
            Output("Entering createMachReq(" + string.Join("|", mreq.man, mreq.name, mreq.version, mreq.status) + ")");
            // Inserts one machine request for this office with reqid 0; the server assigns the
            // stored reqid. Text fields go through validateStr. The result is true only when
            // exactly one row was affected.
            string query = "insert into mach_req (gartelixid,reqid,man,name,version,status,notes) values (" + gartelixid + ",0," + DataBean.validateStr(mreq.man) + "," + DataBean.validateStr(mreq.name) + "," + DataBean.validateStr(mreq.version) + "," + DataBean.validateStr(mreq.status) + "," + DataBean.validateStr(mreq.notes) + ")";
            return runUpdate(query, pp) == 1;
        }

        public virtual bool deleteReq(int reqid)
        {
            Output("Entering deleteReq(" + reqid + ")");
            // Deletes the request only if it belongs to this office. The result is false when the
            // reqid is unknown or the delete failed.
            string query = "delete from mach_req where gartelixid=" + gartelixid + " and reqid=" + reqid;
            return runUpdate(query, pp) == 1;
        }

        //Machine Combatibility
        public virtual Machine[] getAllMachines()
        {
            Output("Entering getAllMachines()");
            // Machine list not filtered by office, ordered by manufacturer then name. An empty
            // array stands for both a failed query and an empty table.
            string query = "select macid,man,name,version,status,notes,type,xml,helpfile,data from machines order by man,name";
            DatabaseReader dr = runQuery(query, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new Machine[0];
            }
            List<Machine> ret = new List<Machine>();
            do
            {
                // The data column is read as a blob through getBlob2 and passed to the Machine
                // constructor with the other nine columns in query order.
                byte[] data = dr.getBlob2(9);
                Machine pat = new Machine(dr.GetInt32(0), dr.GetString(1), dr.GetString(2), dr.GetString(3), dr.GetString(4), dr.GetString(5), dr.GetInt32(6), dr.GetString(7), dr.GetString(8), data);
                ret.Add(pat);
            }
            while (dr.Read());
            dr.Close();
            return ret.ToArray();
        }

        public virtual MachReq[] getAllMachReq()
        {
            Output("Entering getAllMachReq()");
            // Returns this office's machine requests ordered by man then name. Like
            // getAllMachines, it gives an empty array on failure or when there are no rows.
            string query = "select gartelixid,reqid,man,name,version,status,notes from mach_req where gartelixid="+gartelixid+" order by man,name";
            DatabaseReader dr = runQuery(query, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new MachReq[0];
            }
            List<MachReq> ret = new List<MachReq>();
            do
            {
                MachReq pat = new MachReq(dr.GetInt32(0), dr.GetInt32(1), dr.GetString(2), dr.GetString(3), dr.GetString(4), dr.GetString(5), dr.GetString(6));
                ret.Add(pat);
            }
            while (dr.Read());
            dr.Close();
            return ret.ToArray();
        }

        public virtual byte[] getBlob(MySqlDataReader dr, int colnum)
        {
            Output("Entering getBlob(dr, "+colnum+")");
            try
            {
                // Columns typed "text" come back as strings and are turned into bytes with Windows
                // code page 1252, one byte per character. Other column types are cast straight to
                // byte[].
                if (dr.GetDataTypeName(colnum).Equals("text"))
                {
                    string str = dr.GetString(colnum);
                    byte[] data = System.Text.Encoding.GetEncoding(1252).GetBytes(str);
                    return data;
                }
                else
                {
                    return (byte[])dr.GetValue(colnum);
                }
            }
            catch (Exception)
            {
            }
            // Reached after any exception, such as a failed cast of a DBNull or non-binary value,
            // so null means the column could not be read as bytes.
            return null;
        }

        public virtual DateTime getCentralTime()
        {
            Output("Entering getCentralTime()");
            string q = "select now()";
            DatabaseConnection con=null;
            // Uses the private overload with promptSqlErrors false, so a failure is only logged
            // and no message box is shown before the MinValue fallback.
            DatabaseReader dr = runQuery(q, pp,ref con,false,false);
            if (dr != null && dr.Read())
            {
                DateTime ret = dr.GetDateTime(0);
                dr.Close();
                return ret;
            }
            DatabaseReader.close(dr);
            // DateTime.MinValue signals that the server time could not be read. uploadRegistration
            // bases its install and expiry dates on this value without checking it.
            return DateTime.MinValue;
        }
       
        public CompShared getCompSharedInfo(CompShared c)
        {
            // Fills c in three passes over one shared connection: shared_files, shared_letters,
            // then shared_rbp, with the last pass ending the connection. c must be non-null,
            // because c.gartelixid is read while building this first query.
            string q = "select gartelixid,type,fileid,data from shared_files where gartelixid=" + c.gartelixid + " order by gartelixid,type,fileid asc";
            Output("Query: "+q);
            DatabaseConnection con=null;
            DatabaseReader dr = runQueryMulti(q, pp,ref con);
            while (dr.Read())
            {
                int t = dr.GetInt32(1);
                int id = dr.GetInt32(2);
                string txt = dr.GetString(3);
                // shared_files type 1 holds the company notes and type 2 holds medical record text
                // whose 1-based fileid picks the slot: fileid 1 lands in medrecs[0]. Other types
                // are ignored.
                switch (t)
                {
                    case 1:
                        c.notes = txt;
                        break;
                    case 2:
                        c.medrecs[id - 1] = txt;
                        break;
                }
            }
            DatabaseReader.close(dr);

            q = "select gartelixid,letternum,type,data from shared_letters where gartelixid=" + c.gartelixid + " order by gartelixid,letternum,type asc";
            Output("Query: " + q);
            dr = runQueryMulti(q, pp, ref con);

            string[] letter = null;
            List<string[]> lets = new List<string[]>();
            while (dr.Read())
            {
                int t = dr.GetInt32(2);
                // Rows arrive ordered by letternum then type, so a type 1 row starts a new
                // four-slot letter, types 2 and 3 fill their slots, and type 4 completes it and
                // adds it to the list. For example, types 1,2,3,4 for letter 3 yield one
                // string[4]. A letter with no type 4 row is never added.
                if (t == 1) letter = new string[4];
                string txt = dr.GetString(3);
                letter[t - 1] = txt;
                if (t == 4) lets.Add(letter);
            }
            DatabaseReader.close(dr);
            if (c != null)c.letters = lets.ToArray();


            //Recorded Rates
            q = "select gartelixid,id,name,billc,diagc,xml from shared_rbp where gartelixid=" + c.gartelixid + " order by gartelixid,id asc";
            Output("Query: " + q);
            dr = runQueryFinish(q, pp, ref con);
            List<RecForProc> lr = new List<RecForProc>();
            while (dr.Read())
            {
                int id = dr.GetInt32(0);
                int ser = dr.GetInt32(1);
                string name = dr.GetString(2);
                string billc = dr.GetString(3);
                string diagc = dr.GetString(4);
                string xml = dr.GetString(5);
                // The rate id column (index 1) becomes the RecForProc's first argument. rfps is
                // rebuilt from the growing list on every row, so after the loop it holds all rows.
                // If there are no rows, any previous rfps is left as it was.
                lr.Add(new RecForProc(ser, name, billc, diagc, xml));
                c.rfps = lr.ToArray();
            }
            DatabaseReader.close(dr);
            Output("FINISHED");
            return c;
        }

        /// <summary>
        /// Closes a shared connection on early exits from a Multi sequence that will not reach its
        /// Finish call. null is ignored and Close errors are swallowed.
        /// </summary>
        void closeCon(DatabaseConnection con)
        {
            if (con != null)
            {
                try
                {
                    con.Close();
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Name plus id and location holder with a lazily created comparer that orders instances by
        /// name through NORMETOString.CompareNormal.
        /// </summary>
        private class DownloadHelp
        {
            public int id;
            public string name;
            public int locid;
            public DownloadHelp(string name)
            {
                this.name = name;
            }
            public DownloadHelp(int _id,string _name,int _locid)
            {
                this.id = _id;
                this.name = _name;
                this.locid = _locid;
            }

            [NonSerialized]
            private static IComparer<DownloadHelp> NameComparer;
            public static IComparer<DownloadHelp> CompareName()
            {
                // The comparer is created on first request and then reused through the static
                // field.
                if (NameComparer == null) NameComparer = new ComparerClasses.CompareName();
                return NameComparer;
            }
            public class ComparerClasses
            {
                public class CompareName : IComparer<DownloadHelp>
                {
                    public int Compare(DownloadHelp a, DownloadHelp b)
                    {
                        return CompareStatic(a, b);
                    }

                    public static int CompareStatic(DownloadHelp a, DownloadHelp b)
                    {
                        return NORMETOString.CompareNormal().Compare(a.name, b.name);
                    }
                }
            }
        }

        //Based on number of companies already logged in
        public virtual CompShared[] getListOfSharedComps(BackgroundWorker bw, bool nameOnly)
        {
            // Lists every company that has shared_files rows. When nameOnly is false it also loads
            // notes, medical records, letters and rate records for all of them with three
            // whole-table queries instead of one query per company. bw must be non-null because
            // progress is reported unconditionally: 0, 20, 30, 60 and 100, or 10 when there are no
            // companies.
            Output("Entering getListOfSharedComps()");
            bw.ReportProgress(0);
            // Grouping by gartelixid gives one row per company that has at least one shared file,
            // whatever the number of files.
            string q = "select c.gartelixid,c.comp_name from companies as c,shared_files as s where c.gartelixid=s.gartelixid group by c.gartelixid";
            Output("Query: " + q);
            DatabaseConnection con=null;
            DatabaseReader dr = runQueryMulti(q, pp, ref con);
            // A null reader means the first query failed. The connection may already be open, so
            // it is closed here before returning an empty array.
            if (dr == null)
            {
                Output("DataReader is null");
                if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                    MessageBox.Show("Unable to connect to website, please check internet connection");
                closeCon(con);
                return new CompShared[0];
            }
            List<CompShared> comps = new List<CompShared>();
            while (dr.Read())
            {
                comps.Add(new CompShared(dr.GetInt32(0), dr.GetString(1)));
            }
            if (comps.Count == 0)
            {
                bw.ReportProgress(10);
                DatabaseReader.close(dr);
                closeCon(con);
                return new CompShared[0];
            }
            else 
            {
                DatabaseReader.close(dr);
                CompShared[] cs = comps.ToArray();
                // nameOnly callers get id and name only and skip the three detail queries.
                if (nameOnly)
                {
                    closeCon(con);
                    return cs;
                }
                bw.ReportProgress(20);
                q = "select gartelixid,type,fileid,data from shared_files order by gartelixid,type,fileid asc";
                Output("Query: " + q);
                dr = runQueryMulti(q, pp,ref con);
                CompShared c = null;
                while (dr.Read())
                {
                    int cr = dr.GetInt32(0);
                    // Rows come ordered by gartelixid, so the matching company is looked up in cs
                    // only when the id changes and is reused for the following rows. For example,
                    // ids 5,5,8 trigger lookups at the first 5 and at 8. Rows whose company is not
                    // in cs leave c null and are skipped.
                    if (c == null || c.gartelixid != cr)
                    {
                        c = null;
                        for (int i = 0; i < cs.Length; i++)
                        {
                            if (cs[i].gartelixid == cr)
                            {
                                c = cs[i];
                                break;
                            }
                        }
                    }
                    if (c != null)
                    {
                        int t = dr.GetInt32(1);
                        int id = dr.GetInt32(2);
                        string txt = dr.GetString(3);
                        switch (t)
                        {
                            case 1:
                                c.notes = txt;
                                break;
                            case 2:
                                c.medrecs[id - 1] = txt;
                                break;
                        }
                    }
                }
                DatabaseReader.close(dr);
                bw.ReportProgress(30);
               
                q = "select gartelixid,letternum,type,data from shared_letters order by gartelixid,letternum,type asc";
                Output("Query: " + q);
                dr = runQueryMulti(q, pp,ref con);


                c = null;
                string[] letter = null;
                List<string[]> lets = new List<string[]>();
                while (dr.Read())
                {
                    int cr = dr.GetInt32(0);
                    // On a company change, the letters gathered so far are assigned to the
                    // previous company and the list is cleared, so each company receives only its
                    // own letters. The last company is flushed after the loop, at the assignment
                    // after the reader is closed.
                    if (c == null || c.gartelixid != cr)
                    {
                        if (c != null)
                        {
                            c.letters = lets.ToArray();
                            lets.Clear();
                        }
                        c = null;
                        for (int i = 0; i < cs.Length; i++)
                        {
                            if (cs[i].gartelixid == cr)
                            {
                                c = cs[i];
                                break;
                            }
                        }
                    }
                    if (c != null)
                    {
                        int t = dr.GetInt32(2);
                        // Same four-slot letter assembly as in getCompSharedInfo: type 1 opens a
                        // new array and type 4 adds the finished letter.
                        if (t == 1) letter = new string[4];
                        string txt = dr.GetString(3);
                        letter[t - 1] = txt;
                        if (t == 4) lets.Add(letter);
                    }
                }
                DatabaseReader.close(dr);
                if (c!=null)c.letters = lets.ToArray();

                //Recorded Rates
                bw.ReportProgress(60);
                q = "select gartelixid,id,name,billc,diagc,xml from shared_rbp order by gartelixid,id asc";
                Output("Query: " + q);
                // The rate query is the Finish step that closes the connection opened by the first
                // query of this method.
                dr = runQueryFinish(q, pp,ref con);
                c = null;
                List<RecForProc> lr = new List<RecForProc>();
                while (dr.Read())
                {
                    int cr = dr.GetInt32(0);
                    // Same flush-on-change pattern for rate records: the previous company's rfps
                    // is built from lr before lr is cleared, and the last company is set after the
                    // loop.
                    if (c == null || c.gartelixid != cr)
                    {
                        if (c != null)
                        {
                            c.rfps = lr.ToArray();
                            lr.Clear();
                        }
                        c = null;
                        for (int i = 0; i < cs.Length; i++)
                        {
                            if (cs[i].gartelixid == cr)
                            {
                                c = cs[i];
                                break;
                            }
                        }
                    }
                    if (c != null)
                    {
                        int id = dr.GetInt32(1);
                        string name = dr.GetString(2);
                        string billc = dr.GetString(3);
                        string diagc = dr.GetString(4);
                        string xml = dr.GetString(5);
                        lr.Add(new RecForProc(id, name, billc, diagc, xml));
                    }
                }
                DatabaseReader.close(dr);
                if (c != null) c.rfps = lr.ToArray();
                bw.ReportProgress(100);
                Output("FINISHED");
                return cs;
            }
        }

        private WebPat[] getWebPats(string query)
        {
            Output("Entering getWebPats(query)");
            // Runs a pat_data select that must return the eleven columns in the order read below,
            // ending with the server's now(), as checkForPatients and checkForNewPatients build
            // it. An empty array covers both failure and no rows.
            DatabaseReader dr = runQuery(query,pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                Output("getWebPats(query) is creating a new WebPat");
                return new WebPat[0];
            }
            DateTime? centTime=null;
            List<WebPat> ret = new List<WebPat>();
            do
            {
                int id = dr.GetInt32(0);
                int pageid = dr.GetInt32(1);
                string passcode = dr.GetString(2);
                string xml = dr.GetString(3);
                string dateadd = dr.GetString(4);
                string datestop = dr.GetString(5);
                string datefilled = dr.GetString(6);
                string dateimported = dr.GetString(7);
                string notes = dr.GetString(8);
                int acctid = dr.GetInt32(9);

                // The server clock is captured from the first row that yields a value and then
                // reused for every later row.
                if (centTime == null) centTime = DataBean.getDateTime(dr, 10);
                if (centTime != null && dateadd != null)
                {
                    DateTime res = DateTime.Now;
                    // Shifts datefilled from server time to the local clock by adding the
                    // local-minus-server difference. For example, with server now 10:00 and local
                    // 12:00, a datefilled of 09:30 becomes 11:30. A datefilled that does not parse
                    // is passed on unchanged.
                    if (DateTime.TryParse(datefilled, out res))
                    {
                        DateTime correctTime = DateTime.Now;
                        correctTime=res.Add(correctTime.Subtract(centTime.Value));
                        datefilled = correctTime.ToString();
                    }
                }

                ret.Add(new WebPat(this.gartelixid,id, pageid, passcode, notes, xml, dateadd, datestop, datefilled, dateimported,acctid));
            } while (dr.Read());
            DatabaseReader.close(dr);
            Output("getWebPats(query) found " + ret.Count + " WebPats");
            return ret.ToArray();
        }

        public virtual string getNotes(string version)
        {
            // Looks up release notes by version id. An empty result, a missing row and a failed
            // query all yield the fixed fallback text.
            string sqlQuery="select notes from version_notes where versionid="+DataBean.validateStr(version);
            string ret = this.runQueryString(sqlQuery);
            if (string.IsNullOrEmpty(ret)) return "No Notes Available";
            return ret;
        }

        public string runQueryString(string query)
        {
            // Returns the first column of the first row, or "" when the query fails or returns
            // nothing. So an empty value and a missing row look the same to callers.
            DatabaseReader dr = runQuery(query, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return "";
            }
            string tmp = dr.GetString(0);
            dr.Close();
            return tmp;
        }

        /// <summary>
        /// Does not recompile nor restart library
        /// </summary>
        /// <param name="version"></param>
        public virtual bool installUpdate(string version)
        {
            // Applies a version in two stages. First, updateFiles rows: location 0 is replaced in
            // Insight file storage through data (remove, then upload), and location 1 is written
            // to the current directory by saveFile. Second, updateCommands rows: location 0 runs
            // as SQL on the main database, and location 1 starts a process. Other location values
            // are ignored. The result is always true.
            Output("Entering installUpdate("+version+")");
            //Get version Files
            string query = new StringBuilder().Append("select name,data,loc from updateFiles where version=" + DataBean.validateStr(version)).ToString();
            
            DatabaseConnection con=null;
            // The file query keeps the connection open; the command query below is the Finish step
            // that closes it.
            DatabaseReader dr = runQueryMulti(query, pp,ref con);
            if (dr != null && dr.Read())
            {
                do
                {
                    string name = dr.GetString(0);
                    byte[] data = dr.getBlob2(1);
                    switch (dr.GetInt32(2))//LOCATION
                    {
                        case 0:
                            Output("Removing (" + name + ")");
                            this.data.removeInsightFile(name);
                            Output("Uploading (" + name + ")");
                            this.data.uploadInsightFile(name, data);
                            break; ;
                        case 1:
                            Output("Saving (" + name + ")");
                            saveFile(name, data);
                            break;
                    }
                } while (dr.Read());
            }
            DatabaseReader.close(dr);

            //Get Version Commands
            query = new StringBuilder().Append("select commands,args,loc from updateCommands where version=" + DataBean.validateStr(version)).ToString();
            Output("Query: (" + query + ")");
            dr = runQueryFinish(query,pp,ref con);
            if (dr != null && dr.Read())
            {
                do
                {
                    string command = dr.GetString(0);
                    string args = dr.GetString(1);
                    switch (dr.GetInt32(2))//LOCATION
                    {
                        case 0://GarteLix (data base on mysql)
                            Output("Query: (" + command + ")");
                            SqlHandler.MainDatabaseHandler().runUpdate(command, false);
                            break;
                        case 1://Insight
                            Output("System.Diagnostics.Process.Start: (" + command + ")");
                            // Each started process is waited on, so the next command row is not
                            // handled until the previous program exits.
                            System.Diagnostics.Process.Start(command, args).WaitForExit();
                            break;
                    }
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
            Output("installUpdate() finished.");
            return true;
        }

        /// <summary>
        /// Most updates are based off a Version ID.  It gets an array of bytes and file information from the patient portal
        /// along with a list of SQL commands that need to be ran.  First sends the SQL commands along with the 
        /// files to the insightpm database.  Then the SQL commands need to be ran.
        /// </summary>
        /// <param name="version"></param>
        public virtual bool installUpdate(string version,BackgroundWorker bw, bool dbonly, bool compareFileMd5=true)
        {
            // Records a status 2 log row for the version, refreshes files unless dbonly is set,
            // then collects and runs version_commands. The UpdateLog row records libFileSuccess
            // and dbSuccess. Except when dbonly is set, the current version is saved both locally
            // and on the companies row. The result is always true.
            bool libFileSuccess = false;
            bool dbSuccess = false;
            Output("Entering installUpdate(" + version + ", bw)");
            DatabaseConnection con=null;
            runUpdateMulti("insert into log (logid, gartelixid, day,status,notes) values(0," + gartelixid + ",now(),2," + DataBean.validateStr(version) + ")",pp,ref con);
            
            //only files from website
            if (!dbonly)// Dont get files if only want database update
            {
                StringBuilder query = new StringBuilder("select fileid,name,loc");
                // MD5(data) is computed by MySQL, so local checksums can be compared without
                // downloading any file body in this listing query.
                if (compareFileMd5)
                    query.Append(",MD5(data)");
                query.Append(" from version where versionid=")
                    .Append(DataBean.validateStr(version))
                    .Append(" order by fileid");
                Output("Query: (" + query.ToString() + ")");

                //Get local insight files, website files list must match
                List<InsightFile> initalInsightFileList = new List<InsightFile>();// Files On Local PC
                // Builds the website's file list sorted by name. The blobs themselves are fetched
                // one by one later, by fileid.
                using (DatabaseReader initDr = runQueryMulti(query.ToString(), pp, ref con))
                {
                    if (initDr != null && initDr.Read())
                    {
                        do
                        {
                            string name = initDr.GetString(1);
                            if (bw != null)
                                bw.ReportProgress(20, new StringBuilder("File...  ").Append(name).ToString());

                            int fileid = initDr.GetInt32(0);
                            int loc = initDr.GetInt32(2);
                            // Local location
                            // 0 uploads to website
                            // 1 saves locally
                            string wc_Md5 = null;
                            if (compareFileMd5)
                                wc_Md5 = initDr.getString(3);
                            InsightFile inf = new InsightFile(name, null, wc_Md5, fileid, loc);
                            ValneVo.InsertIntoSortedList(ref initalInsightFileList, inf, InsightFile.CompareFileName());
                        } while (initDr.Read());
                    }
                }
                // Attempt to update insight files
                // Once for name match, if fails do a second check for MD5 Diff
                for (int attempt = 0; attempt < 2; attempt++)
                {
                    if (attempt == 1)
                        compareFileMd5 = true;

                    List<InsightFile> localInsightFileList = NORMETOAdmin.Admin.getInsightFileList(compareFileMd5);// Files On Local PC
                    if (compareFileMd5)// Get iftem needs updating w/ no MD5 match
                        initalInsightFileList = InsightFile.getListWithNoMatchOrDiffMd5Checksum(localInsightFileList, initalInsightFileList);

                    List<InsightFile> localGarteLixIntFileList = null;// Local file list for internal GarteLix

                    // Collects the local internal update piece files: names that start with
                    // UpdateSync.defaultGarteLixInternalUpdateFileName and end with the piece
                    // extension. These are the candidates for cleanup after the download.
                    if (ValneVo.NotNullOrEmpty(localInsightFileList))
                    {
                        foreach (InsightFile ifi in localInsightFileList)
                        {
                            if (ifi.fileName != null && ifi.fileName.StartsWith(UpdateSync.defaultGarteLixInternalUpdateFileName) &&
                                ifi.fileName.EndsWith(UpdateSync.defaultUpdateFilePieceFileExtension))
                                ValneVo.InsertIntoSortedList(ref localGarteLixIntFileList, ifi, InsightFile.CompareFileName());
                        }
                    }

                    List<InsightFile> newGarteLixIntFileList = null;

                    if (ValneVo.NotNullOrEmpty(initalInsightFileList))
                    {
                        for (int j = 0; j < initalInsightFileList.Count; j++)
                        {
                            InsightFile line = initalInsightFileList[j];
                            if (bw != null)
                                bw.ReportProgress(20, new StringBuilder()
                                    .Append(j * 100 / initalInsightFileList.Count)
                                    .Append("% ")
                                    .Append("Downloading...  ")
                                    .Append(line.fileName)
                                    .ToString());
                            // Each file body is fetched with its own query on the shared
                            // connection instead of being included in the listing query.
                            string blobQuery = new StringBuilder("select data from version where versionid=")
                                .Append(DataBean.validateStr(version))
                                .Append(" and fileid=").Append(line.fileid).ToString();
                            Output("Query: (" + blobQuery + ")");
                            using (DatabaseReader blobDr = runQueryMulti(blobQuery, pp, ref con))
                            {
                                if (blobDr != null && blobDr.Read())
                                {
                                    byte[] data = blobDr.getBlob2(0);
                                    Output("Data Size (" + data.Length + ")");
                                    switch (line.loc)
                                    {
                                        case 0:
                                            Output("Removing (" + line.fileName + ")");
                                            this.data.removeInsightFile(line.fileName);
                                            Output("Uploading (" + line.fileName + ")");
                                            this.data.uploadInsightFile(line.fileName, data);
                                            // Only files uploaded to location 0 are recorded as
                                            // newly installed pieces. Files saved locally
                                            // (location 1) take no part in the cleanup comparison.
                                            ValneVo.InsertIntoSortedList(ref newGarteLixIntFileList, line, InsightFile.CompareFileName());
                                            break;
                                        case 1:
                                            Output("Saving (" + line.fileName + ")");
                                            saveFile(line.fileName, data);
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    //Clean Up GarteLix Libs (Remove Outdated Piece Files)
                    //  Files from the system first, that can also be found in the GarteLix main installation folder,
                    //  and also get which are already updated,
                    //  The difference between the two sets of files is the set that needs to be removed from the system.
                    List<InsightFile> cleanUpList = null;
                    if (ValneVo.NotNullOrEmpty(localGarteLixIntFileList) && ValneVo.NotNullOrEmpty(newGarteLixIntFileList))
                    {
                        List<InsightFile> newSysGarteLixIntFileList = null;
                        foreach (InsightFile line in newGarteLixIntFileList)
                        {
                            if (line.fileName != null && line.fileName.StartsWith(UpdateSync.defaultGarteLixInternalUpdateFileName) &&
                                line.fileName.EndsWith(UpdateSync.defaultUpdateFilePieceFileExtension))
                                ValneVo.InsertIntoSortedList(ref newSysGarteLixIntFileList, line, InsightFile.CompareFileName());
                        }
                        if (ValneVo.NotNullOrEmpty(newSysGarteLixIntFileList))
                        {
                            // A local piece file is queued for removal when no newly uploaded
                            // piece has the same name. For example, local piece1 and piece2 with
                            // new piece1 and piece3 queue only piece2. A name-only InsightFile is
                            // enough as the search key because the comparer looks only at file
                            // names.
                            foreach (InsightFile ifile in localGarteLixIntFileList)
                            {
                                if (ValneVo.SearchList_GetFirstMatching(new InsightFile(ifile.fileName, null, null, 0, 0), newSysGarteLixIntFileList, InsightFile.CompareFileName()) !=
                                    null)
                                    continue;
                                ValneVo.InsertIntoSortedList(ref cleanUpList, ifile, InsightFile.CompareFileName());
                            }
                        }
                    }

                    // Finish Cleaning Up, Remove all files in the removal list
                    if (ValneVo.NotNullOrEmpty(cleanUpList))
                    {
                        foreach (InsightFile ifi in cleanUpList)
                            NORMETOAdmin.Admin.removeInsightFile(ifi.fileName);
                    }
                }

                //Update the version and action the update was downloaded
                NORMETOAdmin.Admin.updateInsightVersion();

                libFileSuccess = true; //At this point, files/libs are complete so we should check database
            }
            //End of updating files

            
            int i=1;
            string commandQuery="select command, args, loc from version_commands where versionid="+DataBean.validateStr(version);
            Output("Query: ("+commandQuery+")");
            List<string> updateCatlist = new List<string>();
            // The command query is the Finish step of the shared connection that began with the
            // status 2 log insert.
            using (DatabaseReader dr = runQueryFinish(commandQuery, pp, ref con))
            {
               
                try
                {
                    if (dr != null && dr.Read())
                    {
                        do
                        {
                            try
                            {
                                Output(i+": Started");
                                string command = dr.GetString(0);
                                Output(i + ": size = " + command.Length);
                                string args = dr.GetString(1);
                                switch (dr.GetInt32(2))//LOCATION
                                {
                                    case 0://GarteLix
                                        Output(i + ": Update: (" + command + ")");
                                        //Don't Update catalog in batch script, bec it interrupts the 
                                        // execution of that batch script.  Hybrid solution, send catalog update scripts
                                        // later on.
                                        updateCatlist.Add(command);
                                        break;
                                    case 1://Insight
                                        Output(i + ": System.Diagnostics.Process.Start: (" + command + ")");
                                        // Unlike the single-argument installUpdate, location 1
                                        // processes started here are not waited on, so they run
                                        // while the remaining rows are read.
                                        System.Diagnostics.Process.Start(command, args);
                                        break;
                                }
                                Output(i + ": Completed");
                                i++;
                            }
                            catch (Exception e1)
                            {
                                Output("Error: "+e1);
                            }
                        } while (dr.Read());
                    }
                }
                catch (Exception e)
                {
                    if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                        CustomMessageBox.ShowBox("Error during update", "Error: "+e);
                }
            }

            //Sending separate catalog update files.
            for (int c=0;c<updateCatlist.Count;c++)
            {
                try
                {
                    string command=updateCatlist[c];
                    if (string.IsNullOrEmpty(command))
                        continue;
                    string com = command.ToLower();
                    // Skips commands that look like a version update on insightpm. Lowercased,
                    // "UPDATE insightpm SET version='x'" contains "update ", " insightpm ", " set
                    // ", " version" and "=", so it is skipped. A statement missing any one of
                    // those pieces is run.
                    if (com.Contains("update ") && com.Contains(" insightpm ") && com.Contains(" set ") &&
                        com.Contains(" version") && com.Contains("="))
                        continue;
                    //This is a script that should never ever be called when
                    // running a catalog update.  

                    if (bw != null)
                        bw.ReportProgress(20, new StringBuilder()
                            .Append("Running Commands...  ")
                            .Append((command!=null&&command.Length>=100)?command.Substring(0,100):command)
                            .ToString());

                    SqlHandler.MainDatabaseHandler().runUpdate(command, false);
                }
                catch (Exception){ }
            }

            
            if (bw != null) bw.ReportProgress(20, "Update Complete!  Please Restart to finish installation.");
            // Set once the command stage has finished, whether or not individual commands threw,
            // since those exceptions were swallowed above.
            dbSuccess = true;
            UpdateLog ul = new UpdateLog(version, libFileSuccess, dbSuccess);
            ul.sqlInsert<UpdateLog>();
            if (!dbonly)
            {
                // The local record drops a leading "2.", so "2.7.3" is stored as "7.3". The
                // companies row then receives the full version string through validateStr.
                NORMETOAdmin.Admin.updateRALNEDORUpdates_cversion(version.StartsWith("2.") ? version.Substring(2) : version);
                runUpdate("update companies set cversion=" + DataBean.validateStr(version) + " where gartelixid=" + gartelixid, pp);
            }
            Output("Update Complete!  Please Restart to finish installation");
            return true;
        }

        private void updateWebCompany(Company comp, string version)
        {
            // Runs only when the application's ApplicationProp is Application.GarteLix, and only
            // once per instance because of the flag on the next line. Callers such as
            // checkForUpdates can therefore call it freely.
            if(!RensaFen.getAppInfo().ApplicationProp.Equals(RensaFen.Application.GarteLix))return;
            if (updatedcompany) return; else updatedcompany = true;
            Output("Entering loginGarteLix(comp, "+version+")");
            RALNEDORUpdates updates = NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(false, false);
            // With no known id, a new companies row is inserted with gartelixid 0, so the server
            // assigns it. It starts with cversion and nversion both set to the running version and
            // active=0.
            if (_gartelixid == 0)
            {
                Output("New Office? Welcome!");
                if (runUpdate("insert into companies (gartelixid,comp_name,address,phone,password,logo,taxid,medgroup,mpassword,over_disc,stax,regemp,limemp,mastemp,log,security,createdt,cversion,nversion,ip,requestbeta,sendemail,email,active) values (0," + DataBean.validateStr(comp.name) + "," + DataBean.validateStr(comp.address) + "," + DataBean.validateStr(comp.phone) + "," + DataBean.validateStr(comp.password) + ",null," + DataBean.validateStr(comp.getTaxID(1)) + "," + DataBean.validateStr(comp.medgroup) + "," + DataBean.validateStr(comp.mpassword) + "," + comp.over_disc + "," + 0 + "," + DataBean.validateStr(comp.regEmp) + "," + DataBean.validateStr(comp.limitedEmp) + "," + DataBean.validateStr(comp.mastEmp) + "," + comp.user_logging + "," + comp.security_access + ",now()," + DataBean.validateStr(version) + "," + DataBean.validateStr(version) + ",user()," + DataBean.getBool(updates.requestBeta) + ',' + DataBean.getBool(updates.sendEmail) + ',' + DataBean.validateStr(updates.email) + ',' + 0 + ')', ExternalDB.PatientPortal) != 0)
                {
                    // Reads the new id back as the highest gartelixid with this company name. If
                    // two offices share a name, with rows 12 and 40, this picks 40.
                    string q = "select max(gartelixid) from companies where comp_name=" + DataBean.validateStr(comp.name);
                    DatabaseReader dr = this.runQuery(q, ExternalDB.PatientPortal);
                    if (dr.Read())
                    {
                        _gartelixid = dr.GetInt32(0);
                        dr.Close();
                    }
                    DatabaseReader.close(dr);
                    Output("You now have a unique ID on the server: " + gartelixid);
                    // Stores the new id locally through data and then reloads the cached
                    // application data with getRALNEDORUpdates(true, false), so later lookups see
                    // the new id.
                    data.updateCPMID(gartelixid);
                    //Re-call the Updates
                    NORMETOAdmin.Admin.AppDataCont.getRALNEDORUpdates(true, false);
                }
            }
            //If Insight, dont update name or address
            else if (CrystalGUI.currentVersion != CrystalGUI.Version.Insight)
            {
                Output("Updating " + comp.name);
                runUpdate("update companies set comp_name="+ DataBean.validateStr(comp.name) + ",address="+ DataBean.validateStr(comp.address) + ",phone="+ DataBean.validateStr(comp.phone) + ",password="+ DataBean.validateStr(comp.password) + ",taxid="+ DataBean.validateStr(comp.getTaxID(1)) + ",medgroup="+ DataBean.validateStr(comp.medgroup) + ",mpassword="+ DataBean.validateStr(comp.mpassword) + ",over_disc="+ comp.over_disc +",stax=" + 0 + ",regemp="+ DataBean.validateStr(comp.regEmp) + ",limemp="+ DataBean.validateStr(comp.limitedEmp) + ",mastemp="+ DataBean.validateStr(comp.mastEmp) + ",log="+ comp.user_logging + ",security="+ comp.security_access + ",cversion=" + DataBean.validateStr(version) + ",ip=user(),requestbeta=" + DataBean.getBool(updates.requestBeta) + ",sendemail=" + DataBean.getBool(updates.sendEmail) + ",email=" + DataBean.validateStr(updates.email) + ",multi=" + DataBean.getBool(comp.multiLocation) + ",last_updated=now()" + " where gartelixid=" + gartelixid, pp);
            }
        }

        public bool updateWebCompany_cversion(int gartelixId, string cversion)
        {
            // Rejects ids below 1 and an empty version without querying. Any exception later also
            // gives false.
            if (gartelixId < 1 || string.IsNullOrEmpty(cversion)) return false;
            try
            {
                // Strips a leading "2." the same way installUpdate does for its local copy. For
                // example, "2.5.1" is stored as "5.1".
                if (cversion.StartsWith("2.")) cversion = cversion.Remove(0, 2);
                StringBuilder queryStr = new StringBuilder("update companies set cversion=").Append(DataBean.validateStr(cversion));
              queryStr.Append(" where gartelixid=").Append(gartelixId);
              int result=  runUpdate(queryStr.ToString(), ExternalDB.PatientPortal);
              // true only when exactly one companies row was changed.
              return result == 1;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Update the new version number for the minor version comparision
        /// </summary>
        /// <param name="gartelixId"></param>
        /// <param name="nversion"></param>
        /// <returns></returns>
        public bool updateWebCompany_nversion(int gartelixId, string nversion)
        {
            // Sets the newest available version for one company. Ids below 1 are rejected; the
            // version string is not checked for emptiness here.
            if (gartelixId < 1) return false;
            try
            {
                StringBuilder queryStr = new StringBuilder("update companies set nversion=").Append(DataBean.validateStr(nversion));
                queryStr.Append(" where gartelixid=").Append(gartelixId);
                int result = runUpdate(queryStr.ToString(), ExternalDB.PatientPortal);
                return result == 1;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Gets all the user offices that are associated with the set version number.
        /// </summary>
        /// <param name="versionid"></param>
        /// <returns></returns>
        public int? versionUserCount(string versionid)
        {
            // Counts companies whose nversion equals the given id. null covers an empty argument,
            // a failed query and an exception, so 0 always means a real count of zero.
            if (string.IsNullOrEmpty(versionid)) return null;
            try
            {
                StringBuilder queryStr = new StringBuilder("select count(*) from companies where nversion=").Append(DataBean.validateStr(versionid));
                DatabaseReader queryData = runQuery(queryStr.ToString(), ExternalDB.PatientPortal);
                if (queryData == null || !queryData.Read())
                {
                    DatabaseReader.close(queryData);
                    return null;
                }
                int result = queryData.getInt32(0);
                DatabaseReader.close(queryData);
                return result;
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Gets all the files that are associated with the set version number.
        /// </summary>
        /// <param name="versionid"></param>
        /// <returns></returns>
        public int? versionFileCount(string versionid)
        {
            // Counts file rows of the version table for the given version id, with the same null
            // rules as versionUserCount.
            if (string.IsNullOrEmpty(versionid)) return null;
            try
            {
                StringBuilder queryStr = new StringBuilder("select count(*) from version where versionid=").Append(DataBean.validateStr(versionid));
                DatabaseReader queryData = runQuery(queryStr.ToString(), ExternalDB.PatientPortal);
                if (queryData == null || !queryData.Read())
                {
                    DatabaseReader.close(queryData);
                    return null;
                }
                int result = queryData.getInt32(0);
                DatabaseReader.close(queryData);
                return result;
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Gets all the Database Commands that are associated with the set version number.
        /// </summary>
        /// <param name="versionid"></param>
        /// <returns></returns>
        public int? versionDbCommandCount(string versionid)
        {
            // Counts the rows in version_commands for the given version id, with the same null
            // rules as versionUserCount.
            if (string.IsNullOrEmpty(versionid)) return null;
            try
            {
                StringBuilder queryStr = new StringBuilder("select count(*) from version_commands where versionid=").Append(DataBean.validateStr(versionid));
                DatabaseReader queryData = runQuery(queryStr.ToString(), ExternalDB.PatientPortal);
                if (queryData == null || !queryData.Read())
                {
                    DatabaseReader.close(queryData);
                    return null;
                }
                int result = queryData.getInt32(0);
                DatabaseReader.close(queryData);
                return result;
            }
            catch (Exception) { }
            return null;
        }

        public bool updateWebCompany_tsys(int gartelixId, int tsys)
        {
            if (gartelixId < 1) return false;
            try
            {
                // Writes the numeric tsys column for the given company. The result is true only
                // when exactly one row changed; ids below 1 and exceptions give false.
                StringBuilder queryStr = new StringBuilder("update companies set tsys=").Append(tsys);
                queryStr.Append(" where gartelixid=").Append(gartelixId);
                int result = runUpdate(queryStr.ToString(), ExternalDB.PatientPortal);
                return result == 1;
            }
            catch (Exception) { return false; }
        }

        public bool updateWebCompany_sye(int gartelixId, int sye)
        {
            if (gartelixId < 1) return false;
            try
            {
                // Writes the numeric sye column for the given company, with the same rules as
                // updateWebCompany_tsys.
                StringBuilder queryStr = new StringBuilder("update companies set sye=").Append(sye);
                queryStr.Append(" where gartelixid=").Append(gartelixId);
                int result = runUpdate(queryStr.ToString(), ExternalDB.PatientPortal);
                return result == 1;
            }
            catch (Exception) { return false; }
        }

        public bool updateVSPFrame(int runMethod)
        {
            // runMethod 3 sets vsp_enabled to 1, and any other value above 2 sets it to 0, so 4
            // disables it.
            if (runMethod > 2) return runUpdate("update companies set vsp_enabled=" + (runMethod == 3 ? "1" : "0") + " where gartelixid=" + gartelixid, pp) == 1;
            // For runMethod 2 or less, 1 sets vsp_billing to 1, and any other value (0, 2 or a
            // negative number) sets vsp_defaults to 1. Neither flag is ever set back to 0 by this
            // branch.
            return runUpdate("update companies set " + (runMethod == 1 ? "vsp_billing=" : "vsp_defaults=") + "1 where gartelixid=" + gartelixid, pp) == 1;
        }

        //Remove Webpatient
        public virtual bool removePatient(int id)
        {
            Output("Entering removePatient("+id+")");
            // Deletes one web form row of this office. The result is true only when exactly one
            // row was removed.
            string query="delete from pat_data where gartelixid="+gartelixid+" and id="+id;
            return runUpdate(query, pp)==1;
        }

        public virtual bool removePatient(int[] ids)
        {
            Output("Entering removePatient(" + ids + ")");
            StringBuilder sb = new StringBuilder();
            foreach (int id in ids)
            {
                // Joins the ids into a comma-separated list for the IN clause. For example, {3,4}
                // becomes "3,4".
                if (sb.Length > 0) sb.Append(',');
                sb.Append(id);
            }
            string query = new StringBuilder("delete from pat_data where gartelixid=").Append(gartelixid).Append(" and id in (").Append(sb.ToString()).Append(')').ToString();
            // The result is true only when exactly one row was deleted, so removing ids 3 and 4
            // that both exist returns false even though both rows are gone.
            return runUpdate(query, pp) == 1;
        }

        public virtual bool removeWebFilePatient(int acctid)
        {
            Output("Entering remove WebFilePatient(" + acctid + ")");
            string query = "delete from file_users where gartelixid=" + gartelixid + " and acctid=" + acctid;
            bool ret = runUpdate(query, pp) == 1;
            // The local credential record is deleted and a removal history entry is written only
            // after exactly one remote login row has been deleted. A failed remote delete leaves
            // the local copy untouched.
            if (ret)
            {
                FileUsers_Local.ObjSqlHandler handler = new FileUsers_Local.ObjSqlHandler();//So we don't need to update the local because its going to be deleted anyways
                handler.delete(acctid, FileUsers_Local.UserType.Patient, null);// Delete local record after successfully deleting remote record
                // Record History
                PatientPortal_CredentialHistory_Log newCollechist = new PatientPortal_CredentialHistory_Log(acctid,
                    PatientPortal_CredentialHistory_Log.UserType.Patient,
                    0, false, NORMETOClock.getNow());
                newCollechist.sqlInsert<PatientPortal_CredentialHistory_Log>(true);
            }
            return ret;
        }

        public AuthorizedUser getWebInfo(int acctid)
        {
            Output("Get WebInfo (" + acctid + ")");
            // The literal '' column stands in for the password, so the returned user's second
            // string is always empty. The reference id passed to AuthorizedUser is 0 because
            // file_users has no refid.
            string query = "select username,'',acctid,createdate,notes,maxtries from file_users where gartelixid=" + gartelixid + " and acctid=" + acctid;
            DatabaseReader dr = runQuery(query, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }
            // Columns are passed out of query order: the create date (index 3) comes first,
            // followed by username, the blank password, acctid, the 0 refid, notes and maxtries.
            AuthorizedUser ret = new AuthorizedUser(DataBean.getDate(dr, 3), dr.GetString(0), dr.GetString(1), dr.GetInt32(2),0,dr.GetString(4),dr.GetInt32(5));
            DatabaseReader.close(dr);
            return ret;
        }

        public AuthorizedUser[] getAuthorizedUsers(int acctid)
        {
            Output("Get Authorized Users(" + acctid + ")");
            // Authorized users come from file_users2, which has its own refid per user. The
            // password is again replaced by a blank literal column.
            string query = "select username,'',acctid,refid,createdate,notes,maxtries from file_users2 where gartelixid=" + gartelixid + " and acctid=" + acctid;
            DatabaseReader dr = runQuery(query, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new AuthorizedUser[0];
            }
            List<AuthorizedUser> auths=new List<AuthorizedUser>();
            do
            {
                auths.Add(new AuthorizedUser(DataBean.getDate(dr, 4), dr.GetString(0), dr.GetString(1), dr.GetInt32(2), dr.GetInt32(3),dr.GetString(5),dr.GetInt32(6)));
            } while (dr.Read());
            dr.Close();
            return auths.ToArray();
        }

        public virtual DatabaseReader runQuery(string query, ExternalDB externalDb)
        {
            DatabaseConnection con = null;
            // Single-shot query: starts with no connection, shows errors to the user and passes
            // leaveActive false, so no connection is kept for a later call.
            return runQuery(query, externalDb, ref con, true, false);
        }

        public virtual DataTable runQuery_GetDataTable(string query, ExternalDB externalDb)
        {
            // Single-shot DataTable query that shows errors to the user; null means it failed.
            return runQuery_GetDataTable(query, externalDb, true);
        }

        public virtual DatabaseDataAdapter runQuery_DataAdapter(string query, ExternalDB externalDb)
        {
            DatabaseConnection con = null;
            return runQuery_DataAdapter(query, externalDb, ref con, true, false);
        }

        public virtual DatabaseReader runQueryMulti(string query, ExternalDB externalDb, ref DatabaseConnection con)
        {
            // Keeps the connection active and hands it back through con for the next Multi or
            // Finish call. A sequence must end with a Finish call or closeCon.
            return runQuery(query, externalDb, ref con,true,true);
        }

        public virtual DatabaseReader runQueryFinish(string query, ExternalDB externalDb, ref DatabaseConnection con)
        {
            // Passes leaveActive false on the caller's shared connection, ending a Multi sequence.
            return runQuery(query, externalDb, ref con, true, false);
        }

        private DatabaseReader runQuery(string query, ExternalDB externalDb, ref DatabaseConnection con, bool promptSqlErrors, bool leaveActive)
        {
            try
            {
                // The handler is chosen per database, so pp and PatientPortal can map to different
                // servers.
                return SqlHandler.getWebDatabaseHandler_MySql(externalDb).runQuery(query, externalDb, ref con, leaveActive);
            }
            catch (ApplicationException e)//SQL Error
            {
                if(promptSqlErrors)Logger.MessageBoxShow(e.Message, e.InnerException);
                else Logger.WriteError(e);
            }
            catch (Exception e)
            {
                if (promptSqlErrors) Logger.MessageBoxShow(e);
                else Logger.WriteError(e);
            }
            return null;
        }

        private DataTable runQuery_GetDataTable(string query, ExternalDB externalDb, bool promptSqlErrors)
        {
            try
            {
                // No connection parameter here; the handler runs the whole query and returns a
                // filled DataTable, or this wrapper returns null on error.
                return SqlHandler.getWebDatabaseHandler_MySql(externalDb).runQuery_GetDataTable(query, externalDb);
            }
            catch (ApplicationException e)//SQL Error
            {
                if (promptSqlErrors) Logger.MessageBoxShow(e);
                else Logger.WriteError(e);
            }
            catch (Exception e)
            {
                if (promptSqlErrors) Logger.MessageBoxShow(e);
                else Logger.WriteError(e);
            }
            return null;
        }

        private DatabaseDataAdapter runQuery_DataAdapter(string query, ExternalDB externalDb, ref DatabaseConnection con, bool promptSqlErrors, bool leaveActive)
        {
            try
            {
                return SqlHandler.getWebDatabaseHandler_MySql(externalDb).runQuery_DataAdapter(query, externalDb, ref con, leaveActive);
            }
            catch (ApplicationException e)//SQL Error
            {
                // Unlike the reader and update wrappers, this one shows only the message text of
                // an SQL error.
                if (promptSqlErrors)Logger.MessageBoxShow(e.Message);
                else Logger.WriteError(e);
            }
            catch (Exception e)
            {
                if (promptSqlErrors)Logger.MessageBoxShow(e);
                else Logger.WriteError(e);
            }
            return null;
        }
       
        public virtual int runSaveFile(string update, byte[] data)
        {
            DatabaseConnection con = null;
            // Runs a statement with a binary parameter against pp. Callers put a ? where the bytes
            // belong, as in updateWebPage and uploadWebFiles, and test for an affected count of 1.
            return SqlHandler.getWebDatabaseHandler_MySql(pp).runSaveFile(update, data, pp, ref con, false);
        }

        public virtual int runSaveFileMulti(string update,byte[] data, ref DatabaseConnection con)
        {
            // Shared-connection variant that keeps the connection active. uploadWebFiles uses it
            // for the blob insert between its other statements.
            return SqlHandler.getWebDatabaseHandler_MySql(pp).runSaveFile(update, data, pp, ref con,true);
        }
        public virtual int runSaveFileFinish(string update,byte[] data, ref DatabaseConnection con)
        {
            return SqlHandler.getWebDatabaseHandler_MySql(pp).runSaveFile(update, data, pp, ref con,false);
        }

        public virtual int runUpdate(string update, ExternalDB externalDb)
        {
            // Returns the affected-row count reported by the handler. 0 is also returned after an
            // exception, so callers cannot tell a failure from a statement that matched nothing.
            return runUpdate(update, null, externalDb);
        }

        public virtual int runUpdate(string update, SqlQueryConditionCollection valueSetColl, ExternalDB externalDb)
        {
            DatabaseConnection con = null;
            return runUpdate(update, valueSetColl, externalDb, ref con, true, false);
        }

        public virtual int runUpdateMulti(string update, ExternalDB externalDb, ref DatabaseConnection con)
        {
            // Shared-connection update that keeps the connection active for further statements.
            return runUpdate(update, null, externalDb, ref con, true, true);
        }

        public virtual int runUpdateFinish(string update, ExternalDB externalDb, ref DatabaseConnection con)
        {
            // Shared-connection update that passes leaveActive false, ending the sequence.
            return runUpdate(update, null, externalDb, ref con, true, false);
        }

        private int runUpdate(string update, SqlQueryConditionCollection valueSetColl, ExternalDB externalDb, ref DatabaseConnection con, bool promptSqlErrors, bool leaveActive)
        {
            DatabaseException errorInfo = null;
            try
            {
                // The handler also reports error details through errorInfo; this wrapper relies on
                // exceptions and the returned count.
                return SqlHandler.getWebDatabaseHandler_MySql(externalDb).runUpdate(update, valueSetColl, externalDb, ref con, leaveActive, out errorInfo);
            }
            catch (ApplicationException e)//SQL Error
            {
                NORMETOLog.printToLog("CrystalBean.runUpdate: ApplicationException caught");
                if (promptSqlErrors) Logger.MessageBoxShow(e);
                else Logger.WriteError(e);
            }
            catch (Exception e)
            {
                NORMETOLog.printToLog("CrystalBean.runUpdate: Exception caught");
                if (promptSqlErrors) Logger.MessageBoxShow(e);
                else Logger.WriteError(e);
            }
            return 0;
        }

        private void saveFile(string filename, byte[] bytes)
        {
            Output("Entering saveFile(" + filename + ", bytes)");
            try
            {
                // Files go into the process's current directory. importSQLFiles changes that
                // directory to NORMETOAdmin.rootDir, so the target depends on which calls came
                // before.
                string dir = System.IO.Directory.GetCurrentDirectory();
                try
                {
                    // The existing file is deleted first because File.OpenWrite does not truncate,
                    // and a shorter new file would otherwise keep the old trailing bytes. A failed
                    // delete is only logged, and writing is still attempted.
                    if (System.IO.File.Exists(dir + "\\" + filename))
                    {
                        System.IO.File.Delete(dir + "\\" + filename);
                    }
                }
                catch (Exception ex)
                {
                    Output("Can't save (" + filename + ")", ex);
                }
                FileStream fs = System.IO.File.OpenWrite(dir + "\\" + filename);
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
            }
            catch (Exception e)
            {
                Output("Couldn't do it... couldn't save (" + filename + ")", e);
                // Any write failure is logged, and a message box is shown only for the
                // ApplicationSourceType.GarteLix source type; the caller gets no result.
                if(RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                    MessageBox.Show("Unable to Save File " + filename);
            }
        }

        public virtual bool updateWebPage(string text, int page)
        {
            Output("Entering updateWebPage(" + text + ", " + page + ")");
            // Tries to replace this office's page first; the ? is bound to the UTF-8 bytes of the
            // text.
            StringBuilder query = new StringBuilder("update webpages set data=?, changedt=now() where ").Append("gartelixid=").Append(gartelixid).Append(" and pageid=").Append(page);
            if (runSaveFile(query.ToString(), Encoding.UTF8.GetBytes(text)) == 1)
            {
                return true;
            }
            else
            {
                // When the update did not report exactly one row, the page is inserted with both
                // timestamps set to now.
                query = new StringBuilder("insert into webpages (gartelixid, pageid, data, createdt, changedt) values (").Append(gartelixid).Append(",").Append(page).Append(",?,now(),now())");
                return runSaveFile(query.ToString(), Encoding.UTF8.GetBytes(text)) == 1;
            }
        }


        //Web Patient

        public virtual bool updateWebPatient(WebPat wp)
        {
            Output("Entering updateWebPatient(" + wp.acctid + ")");
            // The expiry is chosen in order: datestop first, otherwise hours, otherwise days.
            // hours=48 gives adddate(now(),interval 48 hour), and days=30 gives
            // adddate(now(),interval 30 day).
            string timequery = null;
            if (wp.datestop != null)
            {
                // Quotes datestop in place, so the caller's WebPat object is changed by this call.
                wp.datestop = "'" + wp.datestop + "'";
            }
            else if (wp.hours != 0)
            {
                timequery = "adddate(now(),interval " + wp.hours + " hour)";
            }
            else if (wp.days != 0)
            {
                timequery = "adddate(now(),interval " + wp.days + " day)";
            }

            // Reads the company's SSN setting once per instance. When it is true, removeSSN is
            // applied to the WebPat before its XML is sent.
            if (!chkuploadSSN.HasValue)
                chkuploadSSN = NORMETOAdmin.Admin.getComp().sSNonOnlinePatForm;
            if (chkuploadSSN.Value)
                WebPat.removeSSN(wp);

            string query;
            // id 0 inserts a new form with a server-assigned id and empty datefilled and
            // dateimported. The result is true only when exactly one row was affected.
            if (wp.id == 0)
            {
                query=
                    "insert into pat_data (gartelixid,id, pageid, passcode, xml, dateadd, datestop, datefilled, dateimported,acctid) values ("
                    + gartelixid + ",0,"
                    + wp.pageid + ","
                    + DataBean.validateStr(wp.passcode) + ","
                    + DataBean.validateStr(wp.xml) + ",now(),"
                    + timequery + ",null,null,"+wp.acctid+")";
                return runUpdate(query, pp) == 1;
            }
            else
            {
                // Updating an existing form clears dateimported. If datefilled has a value, the
                // row again matches "filled and not imported", so checkForNewPatients(0) returns
                // it.
                query =
                    "update pat_data set passcode="
                    + DataBean.validateStr(wp.passcode) + ", xml="
                    + DataBean.validateStr(wp.xml) + ", datefilled="
                    + DataBean.validateStr(wp.datefilled) + ", notes="
                    + DataBean.validateStr(wp.notes) + ", dateimported=null, datestop="
                    + timequery +" where "
                    + "gartelixid=" + gartelixid + " and id=" + wp.id;
                return runUpdate(query, pp) == 1;
            }
        }

        //Used for login
        public bool checkPatWebsiteFilledNotImported(int acctid, out DateTime? date)
        {
            // Finds an unimported filled form for one account. On success date holds the first
            // such row's datefilled; otherwise date is null and the result is false.
            string q = "select datefilled from pat_data where gartelixid="+gartelixid+" and acctid="+acctid+" and !(datefilled is null) and dateimported is null";
            DatabaseReader dr = runQuery(q, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                date = null;
                return false;
            }
            date = DataBean.getDate(dr, 0);
            dr.Close();
            return true;
        }

        //Ecom
        public void recordTransactionDownloaded(int cpmid, int acctid, int invoiceid)
        {
            CrystalBean.Output("Entering recordTransactionDownloaded(int cpmid, int acctid, int invoiceid)");
            StringBuilder queryStr = new StringBuilder();
            // Marks one payment as downloaded, which stops getWebTransactions from returning it
            // again. The cpmid column is compared with the given id, and getWebTransactions fills
            // that column with gartelixid.
            queryStr.Append("UPDATE pat_inv_trans set downloaded=1 where ");
            queryStr.Append("cpmid=").Append(cpmid);
            queryStr.Append(" and acctid=").Append(acctid);
            queryStr.Append(" and invoiceid=").Append(invoiceid).Append(";");
            this.runUpdate(queryStr.ToString(), pp);
        }

        //Perform Ecom Transaction - getWebTransactions
        public List<TransP> getWebTransactions()
        {
            CrystalBean.Output("Entering getWebTransactions()");
            List<TransP> transPs = new List<TransP>();
            // Reads this office's payments that are not yet downloaded. Nothing is marked here, so
            // each row keeps coming back until recordTransactionDownloaded is called for it.
            string query = "select id,invoiceid,acctid,token,amt,cardtype,paytime,xml from pat_inv_trans where cpmid=" + this.gartelixid + " and downloaded=0";
            DatabaseConnection con=null;
            DatabaseReader dr = runQueryFinish(query,pp,ref con);
            if (dr != null && dr.Read())
            {
                do
                {
                    int invoice = dr.GetInt32(1);
                    int acctid = dr.GetInt32(2);
                    int amt = dr.GetInt32(4);
                    string cardtype = dr.GetString(5);
                    DateTime? paytime = DataBean.getDate(dr, 6);
                    string xml = dr.GetString(7);
                    
                    string pay_type = string.Empty;
                    // Maps the one-letter card code to a label. Any code other than V, M, X or D,
                    // including null, becomes "Other".
                    switch (cardtype)
                    {
                        case "V":
                            pay_type = "VISA";
                            break;
                        case "M":
                            pay_type = "Mastercard";
                            break;
                        case "X":
                            pay_type = "American Express";
                            break;
                        case "D":
                            pay_type = "Discover";
                            break;
                        default:
                            pay_type = "Other";
                            break;
                    }

                    // The stored amount is negated for the transaction. For example, 2500 becomes
                    // -2500. The card label and the raw payment XML are wrapped into the
                    // transaction text, and the admin's current location is used.
                    TransP tp = new TransP(0, paytime, invoice, -amt, 0, 0, 1,
                    "<a>Patient Internet Payment</a><0>" + pay_type + "</0><onlinepayment>" + xml + "</onlinepayment>", NORMETOAdmin.Admin.locid, 0);
                    tp.acctid = acctid;
                    tp.empid = -6;//the online payment employee id
                    transPs.Add(tp);
                   
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
            return transPs;
        }


        //InvoiceWeb
        public virtual bool removeWebInvoices(int acctid)
        {
            CrystalBean.Output("Entering remove removeWebInvoices(" + acctid + ")");
            // Removes every web invoice of the account. The result is true only when exactly one
            // row was deleted.
            string query = new StringBuilder("delete from pat_inv where gartelixid=").Append(gartelixid).Append(" and acctid=").Append(acctid).ToString();
            return runUpdate(query, pp) == 1;
        }

        public virtual bool removeWebInvoices(int acctid,int invoiceid)
        {
            CrystalBean.Output("Entering remove removeWebInvoices(" + acctid + ","+invoiceid+")");
            // Removes a single invoice of the account, matched by both acctid and invoiceid.
            string query = new StringBuilder("delete from pat_inv where gartelixid=").Append(gartelixid).Append(" and acctid=").Append(acctid).Append(" and invoiceid=").Append(invoiceid).ToString();
            return runUpdate(query, pp) == 1;
        }


        public int updateWebInvoices(int acctid, Invoice[] invoices)
        {
            // A null array returns 0 without removing anything. Otherwise all of the account's web
            // invoices are deleted first, so the upload replaces the full set instead of merging
            // with it.
            int state = 0;
            if (invoices != null)
            {
                try
                {
                    //remove all Web Invoices
                    this.removeWebInvoices(acctid);
                    List<Invoice> invs = new List<Invoice>(invoices);
                    foreach (Invoice inv in invs)
                    {
                        StringBuilder query = new StringBuilder();
                        query.Append("REPLACE INTO pat_inv (gartelixid,acctid,invoiceid,invdate,ins_bal,pat_bal,uploaddate) Values ");
                        query.Append("(" + this.gartelixid);
                        query.Append("," + acctid);
                        query.Append("," + inv.invoice);
                        query.Append("," + DataBean.validateDate(inv.date));
                        query.Append("," + inv.ins_balance);
                        query.Append("," + inv.pat_balance);
                        query.Append(",now());");

                        // Adds each statement's affected count. For example, three invoices that
                        // each insert one row return 3. Any exception stops the loop and returns
                        // -1, even if some invoices were already written.
                        state += this.runUpdate(query.ToString(),pp);
                    }
                    
                }
                catch (Exception)
                {
                    return -1;
                }
            }
            return state;
        }

        public void setMerchantInfo(string merchantid, string domainkey, string hostid, string hostpass, string deviceid)
        {
            try
            {
                StringBuilder query = new StringBuilder();
                // REPLACE writes the merchant row for this office whether or not one exists.
                // Failures are swallowed, and the caller gets no result.
                query.Append("REPLACE INTO pat_inv_merch (gartelixid,merchantid,hostid,hostpwd,domainkey, deviceid) Values ");
                query.Append("(" + this.gartelixid);
                query.Append("," + DataBean.validateStr(merchantid));
                query.Append("," + DataBean.validateStr(hostid));
                query.Append("," + DataBean.validateStr(hostpass));
                query.Append("," + DataBean.validateStr(domainkey));
                query.Append("," + DataBean.validateStr(deviceid));
                query.Append(");");

                this.runUpdate(query.ToString(), pp);
            }
            catch (Exception)
            {
            }

        }

        public void setMerchantsKey(string domainkey)
        {
            try
            {
                StringBuilder query = new StringBuilder();
                // The statement has no WHERE clause, so the domain key is written to every
                // pat_inv_merch row of every office.
                query.Append("UPDATE pat_inv_merch SET domainkey");
                query.Append("=" + DataBean.validateStr(domainkey));

                this.runUpdate(query.ToString(), pp);
            }
            catch (Exception)
            {
            }

        }

        public void setMerchantKey(string cpmid, string domainkey)
        {
            try
            {
                StringBuilder query = new StringBuilder();
                query.Append("UPDATE pat_inv_merch SET domainkey");
                query.Append("=" + DataBean.validateStr(domainkey));
                // The id is passed through validateStr, so it is compared as quoted text against
                // gartelixid. Errors are swallowed.
                query.Append(" WHERE gartelixid=").Append(DataBean.validateStr(cpmid));

                this.runUpdate(query.ToString(), pp);
            }
            catch (Exception)
            {
            }

        }

        public Dictionary<string,string> getMerhantInfo(int cpmid, string merchantid)
        {
            Output("Entering getMerhantInfo(" + cpmid+ "," + merchantid + ")");
            
            Dictionary<string, string> info = new Dictionary<string, string>();
            // An empty merchant id returns an empty dictionary without querying.
            if (string.IsNullOrEmpty(merchantid)) return info;

            // Filters by this instance's gartelixid; the cpmid argument is used only in the log
            // line. The first matching merchant is returned, or the empty dictionary when none
            // matches.
            string query = "select gartelixid, merchantid,hostid,hostpwd,domainkey,deviceid "+
                "from pat_inv_merch m " +
            "where m.gartelixid=" + gartelixid + " and m.merchantid=" + DataBean.validateStr(merchantid) + ";";

            DatabaseReader dr = runQuery(query, pp);
            List<Dictionary<string, string>> merchants = getMerchants(dr);
            if (merchants.Count > 0) return merchants[0];
            return info;
        }
        public List<Dictionary<string, string>> getMerhantsInfo(string domainkey)
        {
            Output("Entering getMerhantInfo(" + domainkey + ")");
            
            List<Dictionary<string, string>> info = new List<Dictionary<string, string>>();
            if (string.IsNullOrEmpty(domainkey)) return info;
            
            // Returns every merchant row sharing the domain key, across all offices. An empty key
            // returns an empty list without querying.
            string query = "select gartelixid, merchantid,hostid,hostpwd,domainkey,deviceid " +
                "from pat_inv_merch m " +
            "where m.domainkey=" + DataBean.validateStr(domainkey) + ";";

            DatabaseReader dr = runQuery(query, pp);
            return getMerchants(dr);
        }

        /// <summary>
        /// Turns each row into a dictionary with the fixed keys "cpmid", "merchantid", "hostid",
        /// "hostpass", "key" and "deviceid". The reader is closed here, so callers pass it in and
        /// do not close it themselves.
        /// </summary>
        private List<Dictionary<string, string>> getMerchants(DatabaseReader dr)
        {
            List<Dictionary<string, string>> info = new List<Dictionary<string, string>>();
            if (dr != null && dr.Read())
            {
                do
                {
                    Dictionary<string, string> res = new Dictionary<string, string>();

                    int cpmid = dr.getInt32(0);
                    res.Add("cpmid", cpmid.ToString());
                    string merchantid = dr.GetString(1);
                    res.Add("merchantid", merchantid);
                    string hostid = dr.GetString(2);
                    res.Add("hostid", hostid);
                    string hostpass = dr.GetString(3);
                    res.Add("hostpass", hostpass);
                    string key = dr.GetString(4);
                    res.Add("key", key);
                    string deviceid = dr.GetString(5);
                    res.Add("deviceid", deviceid);

                    info.Add(res);
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
            return info;
        }

        public List<List<string>> getMerhantsInfo()
        {
            Output("Entering getMerhantsInfo()");
            // One [domainkey, count] pair per distinct key. The count column is read as a string.
            string query = "select domainkey,count(*) as count from pat_inv_merch group by domainkey;";
            List<List<string>> info = new List<List<string>>();
            DatabaseReader dr = runQuery(query, pp);
            if (dr != null && dr.Read())
            {
                do
                {
                    List<string> chk = new List<string>();
                    string sum = dr.GetString(1);
                    string key = dr.GetString(0);
                    chk.Add(key);
                    chk.Add(sum);
                    info.Add(chk);
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
            return info;
        }

        /// <summary>
        /// Deletes a web file from gartelix's webserver based upon the fileid (NOT LOCALLY)
        /// </summary>
        /// <param name="fileid"></param>
        /// <returns></returns>
        public bool deleteWebFile(int fileid)
        {
            Output("Entering deleteWebFile(" + fileid + ")");
            // tabl tells which file_data table holds the file body. 0 means the base file_data
            // table, and any other value N means file_dataN.
            string query = "select tabl from file_data_info where gartelixid=" + gartelixid + " and fileid=" + fileid;
            DatabaseConnection con = null;
            DatabaseReader dr = runQueryMulti(query, pp, ref con);
            string q = "";
            if (dr != null && dr.Read())
            {
                int tabl = dr.GetInt32(0);
                dr.Close();
                string table = "";
                if (tabl != 0) table += tabl;
                q = "delete from file_data" + table + " where gartelixid=" + gartelixid + " and fileid=" + fileid;
                int res = runUpdateMulti(q, pp, ref con);
                // The file's deletion date is recorded in the Meaningful Use records only when
                // exactly one body row was removed.
                if (res == 1) //If deleted
                {
                    //Record Deleted Date
                    MeaningfulUse_Record_File.ObjectSqlHandler muHandler = new MeaningfulUse_Record_File.ObjectSqlHandler();
                    muHandler.update_fileDeletedDate_matchFileId(MeaningfulUse_Record_File.DestFileTableType.FileDataInfo_PatientPortal, fileid, 0);
                }
            }
            // Share links and the info row are deleted even when the info lookup found nothing.
            // The result reflects only the info row delete, the Finish step that closes the
            // connection.
            DatabaseReader.close(dr);
            q = "delete from file_share where gartelixid=" + gartelixid + " and fileid=" + fileid;
            runUpdateMulti(q, pp, ref con);
            q = "delete from file_data_info where gartelixid=" + gartelixid + " and fileid=" + fileid;
            return runUpdateFinish(q, pp, ref con) > 0;
        }

        public byte[] getWebFileData(int fileid)
        {
            Output("Entering getWebFileData(" + fileid + ")");
            string query = "select tabl from file_data_info where gartelixid=" + gartelixid + " and fileid=" + fileid;
            DatabaseConnection con=null;
            DatabaseReader dr = runQueryMulti(query, pp,ref con);

            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                closeCon(con);
                return new byte[0];
            }
            int tabl = dr.GetInt32(0);
            dr.Close();
            string table = "";
            // Example: tabl 300 reads from file_data300, and tabl 0 reads from file_data.
            if (tabl != 0) table += tabl;
            query = "select data from file_data" + table + " where gartelixid=" + gartelixid + " and fileid=" + fileid;
            dr = runQueryFinish(query, pp,ref con);
            // A missing info row or missing body returns an empty array, closing the still-open
            // shared connection first.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                closeCon(con);
                return new byte[0];
            }
            byte[] data = DataBean.getBlob(dr, 0);
            dr.Close();
            return data;
        }

        public WebFile[] getWebFiles(int acctid)
        {
            Output("Entering getWebFiles(" + acctid + ")");
            // Joins the share table to the file info, so only files shared with the account are
            // listed. The date column must be non-null, because dt.Value is read for every row.
            string query = "select fi.fileid, fi.filename, fi.descr,fi.acctid,fi.tabl,fi.date from file_share as fs, file_data_info as fi where fi.gartelixid=" + gartelixid + " and fs.gartelixid=" + gartelixid + " and fs.fileid=fi.fileid and fs.acctid=" + acctid;
            DatabaseReader dr = runQuery(query, pp);
            List<WebFile> wfs = new List<WebFile>();
            if (dr != null && dr.Read())
            {
                do
                {
                    int fileid = dr.GetInt32(0);
                    string filename = dr.GetString(1);
                    string description = dr.GetString(2);
                    int acct = dr.GetInt32(3);
                    int tabl = dr.GetInt32(4);
                    DateTime? dt = DataBean.getDate(dr, 5);
                    wfs.Add(new WebFile(fileid, filename, description, dt.Value, acct, tabl));
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
            return wfs.ToArray();
        }

        public WebFile[] getWebFiles(DateTime? start, DateTime? end)
        {
            Output("Entering getWebFiles(" + start + " " + end + ")");
            // Both bounds are inclusive and the account is not filtered. The join yields one row
            // per share, so a file shared with two accounts appears twice.
            string query = "select fi.fileid, fi.filename, fi.descr,fi.acctid,fi.tabl,fi.date from file_share as fs, file_data_info as fi where fi.gartelixid=" + gartelixid + " and fs.gartelixid=" + gartelixid + " and fs.fileid=fi.fileid and fi.date>=" + DataBean.validateDate(start) + " and fi.date<=" + DataBean.validateDate(end);
            DatabaseReader dr = runQuery(query, pp);
            List<WebFile> wfs = new List<WebFile>();
            if (dr != null && dr.Read())
            {
                do
                {
                    int fileid = dr.GetInt32(0);
                    string filename = dr.GetString(1);
                    string description = dr.GetString(2);
                    int acctid = dr.GetInt32(3);
                    int tabl = dr.GetInt32(4);
                    DateTime? dt = DataBean.getDate(dr, 5);
                    wfs.Add(new WebFile(fileid, filename, description, dt.Value, acctid, tabl));
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
            return wfs.ToArray();
        }

        /// <summary>
        /// Obtains an available table id, increments the tables, and determines available space.
        /// Inserts a web file into the file_data_info 
        /// </summary>
        /// <param name="acctid"></param>
        /// <param name="filename"></param>
        /// <param name="desc"></param>
        /// <param name="date"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public int uploadWebFiles(BackgroundWorker bw, int acctid, string filename, string desc, DateTime date, byte[] data, int empid, int locid)
        {
            //Allow UI to get info
            if (bw != null && bw.WorkerReportsProgress) bw.ReportProgress(0, "Connecting to website");
            // Upload order on one shared connection: getMaxTable picks or creates the body table,
            // the info row is inserted, its server-assigned fileid is read back, the body goes
            // into that table with the same fileid, and the share link is added. The result is the
            // fileid, or -1 if any step before the share fails. A failed share insert still
            // returns the fileid.
            Output("Entering uploadWebFiles(" + acctid + " ...)");
            //Start connection with online server
            DatabaseConnection con = null;
            //Returns a table id for where to place data
            int table = getMaxTable(data.Length, true, ref con);
            Output("max table =" + table);
            if (bw != null && bw.WorkerReportsProgress) bw.ReportProgress(0, "Found Table " + table);
            //No Table Found
            if (table < 0)
            {
                Output("Table invalid error code (" + table + ")");
                if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                    MessageBox.Show("Unable to Save File...  Table invalid error code (" + table + ")");
                closeCon(con);
                return -1;
            }
            else
            {
                //Table pointer was found
                if (bw != null && bw.WorkerReportsProgress) bw.ReportProgress(0, "Uploading " + filename);
                DateTime upDate = DateTime.Now;
                // fileid is inserted as 0, so the new row is found again by this office, account,
                // a createdt with fractional seconds and a 32-character hyphen-free GUID.
                string guid = Guid.NewGuid().ToString();
                guid = guid.Replace("-", string.Empty);

                Output("uploading =insert into file_data_info (gartelixid,fileid,filename,descr,createdt,acctid,tabl,date,guid,empid,locid) values (" + gartelixid + ",0," + DataBean.validateStr(filename) + "," + DataBean.validateStr(desc) + ", '" + upDate.ToString("yyyy-MM-dd HH:mm:ss.fffff") + "', " + acctid + "," + table + "," + DataBean.validateDate(date) + "," + DataBean.validateStr(guid) + "," + empid + "," + locid + ")");
                string query = "insert into file_data_info (gartelixid,fileid,filename,descr,createdt,acctid,tabl,date,guid,empid,locid) values (" + gartelixid + ",0," + DataBean.validateStr(filename) + "," + DataBean.validateStr(desc) + ", '" + upDate.ToString("yyyy-MM-dd HH:mm:ss.fffff") + "', " + acctid + "," + table + "," + DataBean.validateDate(date) + "," + DataBean.validateStr(guid) + "," + empid + "," + locid + ")";
                runUpdateMulti(query, pp, ref con);
                Output("getting last inserted");
                if (bw != null && bw.WorkerReportsProgress) bw.ReportProgress(0, "Retrieving Uploaded File ID");
                //Get last inserted row
                string q1 = "select fileid from file_data_info where gartelixid = " + gartelixid + " and acctid = " + acctid + " and createdt = '" + upDate.ToString("yyyy-MM-dd HH:mm:ss.fffff") + "' and guid = " + DataBean.validateStr(guid) + ";";
                DatabaseReader dr = runQueryMulti(q1, pp, ref con);
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    Output("DataReader is empty.");
                    closeCon(con);
                    return -1;
                }
                int fileid = dr.GetInt32(0);
                dr.Close();
                Output("getting last inserted " + fileid);
                if (bw != null && bw.WorkerReportsProgress) bw.ReportProgress(0, "Assigning File ID to Patient Account");
                //attach data from the last inserted ID
                string tabl = "";
                // Table 0 uses the base name file_data, and table N uses file_dataN, the same
                // mapping deleteWebFile and getWebFileData use.
                if (table > 0) tabl += table;
                query = "insert into file_data" + tabl + " (gartelixid,fileid,data) values (" + gartelixid + "," + fileid + ",?)";
                //Executing and inserting the Bytes Message to store
                if (runSaveFileMulti(query, data, ref con) != 1)
                {
                    closeCon(con);
                    return -1;
                }
                Output("saving data complete");
                query = "insert into file_share (gartelixid,fileid,acctid,dateassigned) values (" + gartelixid + "," + fileid + "," + acctid + ",now())";

                //Completing Query Insert and Finish
                bool worked = runUpdateFinish(query, pp, ref con) == 1;
                if (worked) Output("setting share successful");
                Output("setting share complete");
                if (bw != null && bw.WorkerReportsProgress) bw.ReportProgress(0, "Upload Complete");
                return fileid;
            }
        }

        public static void Output(string text)
        {
            // Debug lines are written only while debuggerOn is set. The overload below always
            // writes at Error level with the exception text.
            if(debuggerOn)Logger.Write(LoggingLevel.Debug, "CrystalBean: "+text);
        }
        public static void Output(string text, Exception e)
        {
            Logger.Write(LoggingLevel.Error, "CrystalBean: "+text+"\n"+  Logger.ExceptionString(e));
        }

        public bool setWebFileLink(int acctid, int fileid)
        {
            Output("Entering setWebFileLink(" + acctid + ", " + fileid + ")");
            // Shares an existing file with another account. The result is true only when exactly
            // one link row is inserted.
            string query = "insert into file_share (gartelixid,fileid,acctid,dateassigned) values (" + gartelixid + "," + fileid + "," + acctid + ",now())";
            return runUpdate(query, pp) == 1;
        }

        public bool deleteWebFileLink(int acctid, int fileid)
        {
            Output("Entering deleteWebFileLink(" + acctid + ", " + fileid + ")");
            // Removes a single account's link to a file and leaves the file itself in place.
            string query = "delete from file_share where gartelixid="+gartelixid+" and fileid=" + fileid + " and acctid=" + acctid;
            return runUpdate(query, pp) == 1;
        }

        public bool checkWebFilePatientExists(int acctid, string onlineUserName, bool allowOverWrite)
        {
            Output("Checking if username exists " + acctid + ", " + onlineUserName);
            // Checks both login tables, file_users first and then authorized users in file_users2.
            // false means the username is free in both tables.
            string query = "select acctid from file_users where username=" + DataBean.validateStr(onlineUserName) + " and gartelixid=" + gartelixid;
            DatabaseReader dr = runQuery(query, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                Output("Username Available.");
                string query2 = "select acctid from file_users2 where username=" + DataBean.validateStr(onlineUserName) + " and gartelixid=" + gartelixid;
                DatabaseReader dr2 = runQuery(query2, pp);
                if (dr2 == null || !dr2.Read())
                {
                    DatabaseReader.close(dr2);
                    return false;
                }
                int res2 = dr2.GetInt32(0);
                dr2.Close();
                // With allowOverWrite set, a username already held by the same account counts as
                // available. For example, a name owned by account 5 checked for account 5 returns
                // false, while the same check for account 6 returns true.
                if (allowOverWrite) return res2 != acctid;
                return true;
            }
            int res = dr.GetInt32(0);
            dr.Close();
            if (allowOverWrite) return res != acctid;
            return true;
        }

        public int getPatientAcctidFromCredentials(string onlineUserName,string onlinePassword)
        {
            Output("Checking Credentials " + onlineUserName);
            // Looks up the account matching both username and password, first among patients and
            // then among authorized users. 0 means no match or a failed query.
            string query = "select acctid from file_users where username=" + DataBean.validateStr(onlineUserName) + " and gartelixid=" + gartelixid + " and password="+DataBean.validateStr(onlinePassword);
            DatabaseReader dr = runQuery(query, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                Output("Checking Authorized Users");
                string query2 = "select acctid from file_users2 where username=" + DataBean.validateStr(onlineUserName) + " and gartelixid=" + gartelixid + " and password=" + DataBean.validateStr(onlinePassword);
                DatabaseReader dr2 = runQuery(query2, pp);
                if (dr2 == null || !dr2.Read())
                {
                    DatabaseReader.close(dr2);
                    return 0;
                }
                int res2 = dr2.GetInt32(0);
                dr2.Close();
                return res2;
            }
            int res = dr.GetInt32(0);
            dr.Close();
            return res;
        }

        public bool updateOnlinePatientInfo(Patient pat)
        {
            Output("Entering updateWebPatientInfo(" + pat.acctid + ")");
            // Besides the profile fields, maxtries is reset to 0, which the unlock method below
            // also does for authorized users.
            string query = "update file_users set first=" + DataBean.validateStr(pat.patient_first_name) + ", last=" + DataBean.validateStr(pat.patient_last_name) + ", dob=" + DataBean.validateDate(pat.birthday) + ", email=" + DataBean.validateStr(pat.getEmailAddress()) + ",maxtries=0 where gartelixid = " + gartelixid + " and acctid=" + pat.acctid;
            return runUpdate(query, pp) == 1;
        }
        
        public bool unlockAuthUser(int acctid, string username)
        {
            Output("Entering upunlock Auth User("+acctid+")");
            // Resets the failed-login counter of one authorized user, matched by office, account
            // and username.
            string query="update file_users2 set maxtries=0 where gartelixid = " + gartelixid + " and acctid="+acctid+" and username="+DataBean.validateStr(username);
            return runUpdate(query, pp) == 1;
        }

        public bool updateOnlinePatientUserPass(Patient pat, string onlineUserName, string onlinePassword, NORMETOErrorTracker errorTracker)
        {
            DateTime createdDate = NORMETOClock.getNow();

            Output("Entering updateWebFilePatient(" + pat.acctid + ", " + onlineUserName + ")");
            // A null password leaves the stored one unchanged. The update also sets the username,
            // so it can rename an existing login.
            string query = "update file_users set first=" + DataBean.validateStr(pat.patient_first_name) + ", last=" + DataBean.validateStr(pat.patient_last_name) + ", dob=" + DataBean.validateDate(pat.birthday) + ",username=" + DataBean.validateStr(onlineUserName) + ((onlinePassword == null) ? "" : ", password=" + DataBean.validateStr(onlinePassword)) + ", email=" + DataBean.validateStr(pat.getEmailAddress()) + " where gartelixid = " + gartelixid + " and acctid=" + pat.acctid;
            int res = runUpdate(query, pp);
            // When no login row was updated, a new one is inserted, but only if a password was
            // given. A null password with no existing row returns false. A successful insert also
            // writes a credential creation history entry.
            if (res < 1)
            {
                if (onlinePassword == null) return false;
                query = "insert into file_users (gartelixid,username,password,acctid,createdate,notes,first,last,dob,email) values (" + gartelixid + "," + DataBean.validateStr(onlineUserName) + "," + DataBean.validateStr(onlinePassword) + "," + pat.acctid + "," + DataBean.validateDateTime(createdDate) + ",''," + DataBean.validateStr(pat.patient_first_name) + "," + DataBean.validateStr(pat.patient_last_name) + "," + DataBean.validateDate(pat.birthday) + "," + DataBean.validateStr(pat.getEmailAddress()) + ")";
                res = runUpdate(query, pp);
                if (res == 1)
                {
                    // Record History
                    PatientPortal_CredentialHistory_Log newCollechist = new PatientPortal_CredentialHistory_Log(pat.acctid, PatientPortal_CredentialHistory_Log.UserType.Patient, 0, true, createdDate);
                    newCollechist.sqlInsert<PatientPortal_CredentialHistory_Log>(true);
                }
            }
            if (res == 1)
            {
                // Mirrors the login into the local FileUsers_Local table: the username is set on
                // the row matching this acctid with user type Patient, or a row is inserted. The
                // local copy stores an empty password.
                int tmpId = pat.acctid;
                SqlColumn tmpSqlColumn = null;
                FileUsers_Local newLocal = new FileUsers_Local(tmpId, FileUsers_Local.UserType.Patient, 0, onlineUserName, string.Empty,
                    pat.getEmailAddress(), null, createdDate);

                SqlQueryConditionCollection valSetColl = new SqlQueryConditionCollection();
                valSetColl.disableAutoColumn = true;
                tmpSqlColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("username"), FileUsers_Local.SqlColumnListStatic, SqlColumn.CompareName());
                valSetColl.setColumn(new SqlQueryCondition(new SqlColumnValue(tmpSqlColumn, onlineUserName)));

                SqlQueryConditionCollection conditions = new SqlQueryConditionCollection();
                conditions.disableAutoColumn = true;
                tmpSqlColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), FileUsers_Local.SqlColumnListStatic, SqlColumn.CompareName());
                conditions.setColumn(new SqlQueryCondition(new SqlColumnValue(tmpSqlColumn, tmpId)));

                tmpSqlColumn = ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("user_type"), FileUsers_Local.SqlColumnListStatic, SqlColumn.CompareName());
                conditions.setColumn(new SqlQueryCondition(new SqlColumnValue(tmpSqlColumn, (int)(FileUsers_Local.UserType.Patient))));

                newLocal.sqlUpdateInsert<FileUsers_Local>(valSetColl, conditions, false);

                // If active tell the web server;
                if (normeto.libs.FHIR_Server.FhirServer_DataHandler.MainDataHandler.IntegrationEnabled(false, false, false))
                {
                    normeto.libs.FHIR_Server.FhirServer_Task newTask = new normeto.libs.FHIR_Server.FhirServer_Task();
                    normeto.libs.FHIR_Server.FhirServer_Task.TaskData newData = new normeto.libs.FHIR_Server.FhirServer_Task.TaskData(
                    normeto.libs.FHIR_Server.FhirServer_Task.checkPatient, normeto.libs.FHIR_Server.FhirServer_Task.TaskType.CheckPatient, false, errorTracker);
                    newData.acctid = pat.acctid;
                    newData.organizationId = normeto.libs.FHIR_Server.FhirServer_DataHandler.MainDataHandler.IntegrationSettingsRemote(false, false, false).organizationId.Value;
                    newData.updatePassword = true;
                    newData.password = onlinePassword;
                    newTask.runTask(newData);
                }

                return true;
            }
            return res == 1;
        }

        /// <summary>
        /// ALGORITHM: select table status like 'file_data%', iterate through 10 columns (table name), pull last table, substring,
        /// match id to see if it is the max number,  (max_data_length-data_length - 500,000,000)>desired space
        /// create new table if necessary
        /// </summary>
        /// <param name="size"></param>
        /// <returns>id of file_data table to insert into</returns>
        private int getMaxTable(int size,bool start, ref DatabaseConnection con)
        {
            // Picks the file_data table to write into, creating the next numbered one when the
            // current highest is too full. start selects the shared connection used by
            // uploadWebFiles instead of a standalone query.
            Output("Entering getMaxTable(" + size + ")");
            try
            {
                string query = "show table status like 'file_data%'";
                DatabaseReader dr;
                //Connection could be closed here due to 'start'
                if (start)
                    dr = runQueryMulti(query, pp, ref con);
                else
                    dr = runQuery(query, pp);
                //We closed no table found
                if (dr == null || !dr.Read())
                {
                    Output("MAX TABLE Returned NO info");
                    DatabaseReader.close(dr);
                    Output("No table found.");
                    return -1;
                }
                Output("MAX TABLE Returned info");
                //table name incremented
                int maxid = 287;
                Int64 data_length = 0;
                Int64 max_data_length = 0;
                do
                {
                    //Table name is Data2... file_data2... etc
                    string name = dr.GetString(0);
                    // A name shorter than nine characters is skipped; continue in a do-while jumps
                    // to the dr.Read() test, so reading goes on.
                    if(name.Length<9)continue;
                    int id = 0;
                    // The number after the nine-character prefix "file_data" is parsed. For
                    // example, "file_data312" gives 312, and the bare "file_data" leaves id at 0.
                    int.TryParse(name.Substring(9), out id);
                    //Finds max id amoung file_dataXXX 
                    if (id > maxid)
                    {
                        maxid = id;
                        data_length = (Int64)dr["Data_length"];
                        max_data_length = (Int64)dr["Max_data_length"];
                    }
                } while (dr.Read());
                dr.Close();
                //Error
                if (maxid < 70)
                {
                    Output("Error: Should be larger than 70");
                    return -1;
                }
                //Data lenght cant be 0 or no space??
                if (max_data_length == 0)
                {
                    Output("MAX_DATA_LENGTH is 0.");
                    if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                        MessageBox.Show("Unable to determine DataBase Size.  Please Call GarteLix Support");
                    return 0;
                }
                //If there is not enough space left, create a new table
                if (max_data_length - data_length - 500000000 <= size)
                {
                    Output("Creating new table.");
                    maxid++;//Maxid incremented
                    string q = new StringBuilder("CREATE TABLE file_data").Append(maxid).
                        Append(" (" +
                        "  gartelixid int(10) unsigned NOT NULL default '0'," +
                        "   fileid int(10) unsigned NOT NULL auto_increment," +
                        "   data longblob NOT NULL," +
                        "   PRIMARY KEY  (gartelixid,fileid)" +
                        " ) TYPE=MyISAM;").ToString();
                    if (start)
                        runUpdateMulti(q, pp, ref con);
                    else
                        runUpdate(q, pp);
                }
                return maxid;
            }
            catch (Exception ex)
            {
                Output("Could not find space in a database table.", ex);
                if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                    MessageBox.Show("Error finding DataBase Size.  Please Call GarteLix Support."+ex);
            }
            return 0;
        }

        //Check Catalog
        public virtual string checkForCatUpdate(CLProduct.ProductType type, int catalog)
        {
            CrystalBean.Output("Entering checkForUpdate() " + type);
            // The column is "version" for catalog 0 and "versionN" for catalog N, read from a
            // table named after the lowercased product type. For example, catalog 2 selects
            // version2. null means no row or a failed query.
            string q = "SELECT version" + (catalog == 0 ? "" : catalog + "") + " FROM " + type.ToString().ToLower() + "_catalog_live_version";
            string vers = null;
            DatabaseReader dr = runQuery(q,pp);
            if (dr != null && dr.Read()){
                vers = dr.GetString(0);
            }
            DatabaseReader.close(dr);
            return vers;
        }

        //Used for end update in catalog
        public virtual bool updateCLCatalog(string cversion, string nversion, string table, BackgroundWorker bw){
            CrystalBean.Output("Entering updateCLCatalog(" + cversion + ", " + nversion+", "+table+", bw)");
            bw.ReportProgress(0, "Connecting to Server...  Downloading Update.  [May Take Several Minutes].");
            // Versions are inserted into the SQL unquoted, so they must be numeric text. The range
            // excludes cversion and includes nversion: 10 to 12 fetches versions 11 and 12, in
            // version then fid order.
            string q = "select data,filename from " + table + " where versionid>" + cversion + " and versionid<=" + nversion + " order by versionid,fid asc";
            return importSQLFiles(q, bw);
        }

        /// <summary>
        /// Updates catalog db
        /// </summary>
        /// <param name="query"></param>
        /// <param name="bw"></param>
        /// <returns></returns>
        public bool importSQLFiles(string query, BackgroundWorker bw, List<string> returnList=null)
        {
            // Saves each downloaded blob to rootDir\temp under its stored name. Only .zip files
            // are then extracted, and the .sql files inside are run statement by statement on the
            // main database. bw must be non-null. The result is always true; errors are logged and
            // shown for the ApplicationSourceType.GarteLix source type.
            bw.ReportProgress(2, "Gathering Data");
            DatabaseReader dr = runQuery(query,pp);
            int num = 0;
            List<string> filenames = new List<string>();
            while (dr != null && dr.Read())
            {
                bw.ReportProgress(2, "Reading Query");
                byte[] data = DataBean.getBlob(dr, 0);
                string filename = dr.GetString(1);
                CrystalBean.Output("Reading " + filename + " from database");
                bw.ReportProgress(3, "Writing File");
                string file = NORMETOAdmin.rootDir + @"\temp\" + filename;
                CrystalBean.Output("Writing " + filename + " to " + file);
                File.saveFile(file, data);
                filenames.Add(file);
            }
            DatabaseReader.close(dr);
            for (int i = 0; i < filenames.Count; i++)
            {
                string zipFilename = filenames[i];
                if (zipFilename.EndsWith(".zip"))
                {
                    try
                    {
                        bw.ReportProgress(3, "Extracting Files");
                        CrystalBean.Output("Extracting zipped contents of " + zipFilename + " to " + NORMETOAdmin.rootDir);
                        // Changes the process's current directory, which also changes where
                        // saveFile writes later.
                        Directory.SetCurrentDirectory(NORMETOAdmin.rootDir);
                        // Extracts into the folder that holds the zip, then processes only the
                        // extracted names ending in .sql.
                        string[] fileNames = NORMETOAdmin.unZipFiles(zipFilename, Directory.GetParent(zipFilename).FullName, null, true, true, bw).ToArray();
                        bw.ReportProgress(3, "Updating Libraries");
                        CrystalBean.Output("Searching through extracted files");
                        for (int a = 0; a < fileNames.Length; a++)
                        {
                            try
                            {
                                if (fileNames[a].EndsWith(".sql"))
                                {
                                    CrystalBean.Output("*.sql file found, processing file...");
                                    StreamReader reader = null;
                                    try
                                    {
                                        string line;
                                        reader = new StreamReader(fileNames[a]);
                                        StringBuilder sb = null;
                                        while ((line = reader.ReadLine()) != null)
                                        {
                                            //regular query
                                            if (sb!=null)//set or single query
                                            {
                                                sb.AppendLine(line);
                                                if (line.IndexOf(';') != -1)
                                                {
                                                    SqlHandler.MainDatabaseHandler().runUpdate(sb.ToString(), false);
                                                    num++;
                                                    sb = null;
                                                }
                                            }
                                            else if(line.IndexOf(';') != -1)
                                            {
                                                SqlHandler.MainDatabaseHandler().runUpdate(line, false);
                                                num++;
                                            }
                                            else//Search Set Query
                                            {
                                                sb=new StringBuilder();
                                                sb.Append(line);
                                            }
                                            // Every line read is handed back through returnList
                                            // when the caller supplied one, whether it was run
                                            // alone or buffered.
                                            if (returnList != null) returnList.Add(line);
                                            bw.ReportProgress(0, num + "");
                                        }
                                    }
                                    finally
                                    {
                                        CrystalBean.Output("... done processing file.");
                                        if (reader != null) reader.Close();
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                CrystalBean.Output("Error encountered processing catalog file.", e);
                                if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                                    MessageBox.Show("Catalog Error:" + e);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        CrystalBean.Output("Error encountered updating catalog.", e);
                        if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                            MessageBox.Show("Catalog Error:" + e);
                    }
                }
            }
            CrystalBean.Output("Finished updating catalog.");
            bw.ReportProgress(4, "Update Complete..  " + num);
            return true;
        }

        //Used for checking expiration
        public DateTime? getExpireDateOnline()
        {
            Output("Entering getExpireDateOnline()");
            // Returns the company's expiry date, or null when there is no row or the query failed.
            string q = "select expire_date from companies where gartelixid=" + gartelixid;
            DatabaseReader dr = runQuery(q, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                Output("getExpireDateOnline() didn't return a date.");
                return null;
            }
            DateTime? ret = DataBean.getDate(dr, 0);
            dr.Close();
            return ret;
        }

        public DateTime uploadRegistration(string name, string email, string phone, string companyName, string address, string address2, string version, string notes)
        {
            Output("Entering uploadRegistration(" + name + ", " + email + ", " + phone + ", " + companyName + ", " + address + "," + address2 + ")");
            // The install date comes from the server clock. If that read fails, it is
            // DateTime.MinValue and the expiry is three months after it. AddMonths keeps the day
            // of month unless the target month is shorter, in which case it uses that month's last
            // day.
            DateTime installDate = getCentralTime();
            DateTime expireDate = installDate.AddMonths(3);
            string query = "insert into demo_register (installDate,expireDate,name,email,phone,company,address,address2,version,notes) values ( '" + installDate.ToString("yyyy-MM-dd HH:mm:ss") + "','" + expireDate.ToString("yyyy-MM-dd HH:mm:ss") + "'," + DataBean.validateStr(name) + "," + DataBean.validateStr(email) + "," + DataBean.validateStr(phone) + "," + DataBean.validateStr(companyName) + "," + DataBean.validateStr(address) + "," + DataBean.validateStr(address2) + "," + DataBean.validateStr(version) + "," + DataBean.validateStr(notes) + ")";
            // Returns the stored expiry date only when exactly one registration row was inserted;
            // otherwise DateTime.MinValue.
            if (runUpdate(query, pp) == 1) return expireDate;
            return DateTime.MinValue;
        }

        public NORMETOWebResponse createAuthorizedUser(BackgroundWorker bw, int acctid, string username, string password, string notes, string email)
        {
            if (bw != null) bw.ReportProgress(0, "Checking Username");
            // With allowOverWrite false, any existing use of the username in either login table,
            // even by this account, rejects the request.
            bool exists = checkWebFilePatientExists(acctid, username, false);
            if (exists) return new NORMETOWebResponse(false, "Username already in use");
            if (bw != null) bw.ReportProgress(0, "Creating User");
            DateTime createdDate = NORMETOClock.getNow();
            string query = "insert into file_users2 (gartelixid,username,password,acctid,refid,createdate,notes,email) values (" + gartelixid + "," + DataBean.validateStr(username) + "," + DataBean.validateStr(password) + "," + acctid + ",0," + DataBean.validateDateTime(createdDate) + "," + DataBean.validateStr(notes) + "," + DataBean.validateStr(email) + ")";
            if (runUpdate(query, pp) == 1)
            {
                StringBuilder refQuery = new StringBuilder();
                // The new refid is assigned by the server, so it is read back by office, username,
                // password and account.
                refQuery.Append("select refid from file_users2 where gartelixid=").Append(gartelixid).Append(" and username=").Append(DataBean.validateStr(username)).Append(" and password=").Append(DataBean.validateStr(password)).Append(" and acctid=").Append(acctid);
                DatabaseReader dr = runQuery(refQuery.ToString(), pp);
                int refid = 0;
                if (dr != null && dr.Read()) refid = dr.getInt32(0);
                DatabaseReader.close(dr);
                // The local copy and the history entry are written only when a refid was found.
                // The success response is returned either way once the insert affected one row.
                if (refid > 0)
                {
                    FileUsers_Local newLocal = new FileUsers_Local(acctid, FileUsers_Local.UserType.AuthUser, refid, username, password, email, notes, createdDate);
                    newLocal.sqlUpdateInsert<FileUsers_Local>(null, null, false);
                    // Record History
                    PatientPortal_CredentialHistory_Log newCollechist = new PatientPortal_CredentialHistory_Log(acctid, PatientPortal_CredentialHistory_Log.UserType.AuthUser, refid, true, createdDate);
                    newCollechist.sqlInsert<PatientPortal_CredentialHistory_Log>(true);
                }
                return new NORMETOWebResponse(true, null);
            }
            return new NORMETOWebResponse(false, "Unknown database failure");
        }

        public NORMETOWebResponse deleteAuthUser(int acctid, int refid)
        {
            // The local authorized-user record and a deletion history entry are handled only when
            // exactly one remote row was deleted.
            string query = "delete from file_users2 where gartelixid=" + gartelixid + " and acctid=" + acctid + " and refid=" + refid;
            if (runUpdate(query, pp) == 1)
            {
                DateTime deletedDate = NORMETOClock.getNow();
                FileUsers_Local.ObjSqlHandler handler = new FileUsers_Local.ObjSqlHandler();
                handler.delete(acctid, FileUsers_Local.UserType.AuthUser, refid);
                // Record History
                PatientPortal_CredentialHistory_Log newCollechist = new PatientPortal_CredentialHistory_Log(acctid, PatientPortal_CredentialHistory_Log.UserType.AuthUser, refid, false, deletedDate);
                newCollechist.sqlInsert<PatientPortal_CredentialHistory_Log>(true);
                return new NORMETOWebResponse(true, null);
            }
            return new NORMETOWebResponse(false, "Unknown error.");
        }

        public NORMETOMessage[] getWebMessages(int acctid, bool unviewedOnly, bool fromPatOnly)
        {
            string query = "select id, acctid, messagexml, frompat, reqresp, createdt, dateviewed, dateresponded, notes, empid, locid from message where gartelixid=" + gartelixid;
            // An acctid of 0 or less lists messages for every account of the office. The two flags
            // add unviewed-only and from-patient-only filters.
            if (acctid > 0) query = query + " and acctid=" + acctid;
            if (unviewedOnly) query += " and dateviewed is null ";
            if (fromPatOnly) query += " and frompat=1";
            DatabaseReader dr = runQuery(query, pp);
            List<NORMETOMessage> messages = new List<NORMETOMessage>();
            while (dr != null && dr.Read())
            {
                // The flag columns are read as 16-bit integers, and only the value 1 counts as
                // true.
                NORMETOMessage mess = new NORMETOMessage(dr.GetInt32(0), dr.GetInt32(1), dr.GetString(2), dr.GetInt16(3) == 1, dr.GetInt16(4) == 1, DataBean.getDate(dr, 5), DataBean.getDate(dr, 6), DataBean.getDate(dr, 7), dr.GetString(8), dr.getInt32(9), dr.getInt32(10));
                messages.Add(mess);
            }
            DatabaseReader.close(dr);
            return messages.ToArray();
        }

        public NORMETOWebResponse viewedMessage(NORMETOMessage mess)
        {
            // Stamps the view time on one message, matched by office, id and account.
            string query = "update message set dateviewed=now() where gartelixid=" + gartelixid + " and id=" + mess.id + " and acctid=" + mess.acctid;
            if (runUpdate(query, pp) == 1) return new NORMETOWebResponse(true, null);
            return new NORMETOWebResponse(false, "Unknown database failure");
        }

        public NORMETOWebResponse respondedMessage(NORMETOMessage mess)
        {
            // Stamps the response time the same way as viewedMessage.
            string query = "update message set dateresponded=now() where gartelixid=" + gartelixid + " and id=" + mess.id + " and acctid=" + mess.acctid;
            if (runUpdate(query, pp) == 1) return new NORMETOWebResponse(true, null);
            return new NORMETOWebResponse(false, "Unknown database failure");
        }

        public NORMETOWebResponse createMessage(NORMETOMessage mess)
        {
            // Messages created here have frompat=0 and reqresp=0, so the fromPatOnly filter of
            // getWebMessages excludes them.
            string query = "insert into message (gartelixid,id,acctid,messagexml,frompat,reqresp,createdt,dateviewed,dateresponded,notes) values (" + gartelixid + ",0," + mess.acctid + "," + DataBean.validateStr(mess.messagexml) + ",0,0,now(),null,null," + DataBean.validateStr(mess.notes) + ")";
            if (runUpdate(query, pp) == 1) return new NORMETOWebResponse(true, null);
            return new NORMETOWebResponse(false, "Unknown database failure");
        }

        public NORMETOWebResponse deleteMessage(NORMETOMessage mess)
        {
            // Deletes by office and message id only; the account is not checked.
            string query = "delete from message where gartelixid=" + gartelixid + " and id=" + mess.id;
            if (runUpdate(query, pp) == 1) return new NORMETOWebResponse(true, null);
            return new NORMETOWebResponse(false, "Unknown database failure");
        }

        public PatientLog[] getPatientLog(int acctid, DateTime? startDate, DateTime? endDate)
        {
            StringBuilder query = new StringBuilder("select gartelixid, id, acctid, logdt, username, action, notes from patient_log where gartelixid = " + gartelixid + " and acctid = " + acctid);
            if (startDate.HasValue) query.Append(" and logdt >= " + DataBean.validateDate(startDate));
            // The end bound is moved one day later, so entries up to that next day's value pass
            // the filter. For example, an end on a Friday compares logdt against Saturday's value.
            if (endDate.HasValue) query.Append(" and logdt <= " + DataBean.validateDate(endDate.Value.AddDays(1)));
            DatabaseReader dr = runQuery(query.ToString(), pp);
            List<PatientLog> logs = new List<PatientLog>();
            while (dr != null && dr.Read())
            {
                PatientLog log = new PatientLog(dr.GetInt32(0), dr.GetInt32(1), dr.GetInt32(2), DataBean.getDate(dr, 3), dr.GetString(4), dr.GetInt32(5), dr.GetString(6));
                logs.Add(log);
            }
            DatabaseReader.close(dr);
            return logs.ToArray();
        }

        public List<int> getPatientIdsFromLog(DateTime? startDate, DateTime? endDate)
        {
            // Returns each account once, from log entries whose action value is above 1, within
            // the same optional date bounds as getPatientLog.
            StringBuilder query = new StringBuilder("select distinct acctid from patient_log where gartelixid = " + gartelixid + " and action > 1");
            if (startDate.HasValue) query.Append(" and logdt >= " + DataBean.validateDate(startDate));
            if (endDate.HasValue) query.Append(" and logdt <= " + DataBean.validateDate(endDate.Value.AddDays(1)));
            DatabaseReader dr = runQuery(query.ToString(), pp);
            List<int> ids = new List<int>();
            while (dr != null && dr.Read())
            {
                ids.Add(dr.GetInt32(0));
            }
            DatabaseReader.close(dr);
            return ids;
        }

        public List<int> getPatientIdsFromMessages(DateTime? startDate, DateTime? endDate)
        {
            // Returns each account with at least one message in the range once. The end bound is
            // extended by a day as in getPatientLog.
            StringBuilder query = new StringBuilder("select distinct acctid from message where gartelixid = " + gartelixid);
            if (startDate.HasValue) query.Append(" and createdt >= " + DataBean.validateDate(startDate));
            if (endDate.HasValue) query.Append(" and createdt <= " + DataBean.validateDate(endDate.Value.AddDays(1)));
            DatabaseReader dr = runQuery(query.ToString(), pp);
            List<int> ids = new List<int>();
            while (dr != null && dr.Read())
            {
                ids.Add(dr.GetInt32(0));
            }
            DatabaseReader.close(dr);
            return ids;
        }

        public Email[] getDirectSettingsFromWeb()
        {
            string query = "select directxml from companies where gartelixid=" + gartelixid;
            DatabaseReader dr = runQuery(query, pp);
            string xml = "";
            if (dr != null && dr.Read())
            {
                xml = dr.GetString(0);
            }
            DatabaseReader.close(dr);
            Email[] emails = new Email[2];
            // The first Email is read from XML tags a through g, and the second from tags h
            // through n.
            emails[0] = new Email(CNIcomponent.getStrFromXML(xml, "a"), CNIcomponent.getBoolFromXML(xml, "b"), CNIcomponent.getStrFromXML(xml, "c"), CNIcomponent.getStrFromXML(xml, "d"), CNIcomponent.getStrFromXML(xml, "e"), CNIcomponent.getStrFromXML(xml, "f"), CNIcomponent.getIntFromXML(xml, "g"));
            emails[1] = new Email(CNIcomponent.getStrFromXML(xml, "h"), CNIcomponent.getBoolFromXML(xml, "i"), CNIcomponent.getStrFromXML(xml, "j"), CNIcomponent.getStrFromXML(xml, "k"), CNIcomponent.getStrFromXML(xml, "l"), CNIcomponent.getStrFromXML(xml, "m"), CNIcomponent.getIntFromXML(xml, "n"));
            return emails;
        }

        public string getICD10Info(NORMETOAdmin.icd10runType type)
        {
            Output("Entering getICD10Info");
            // Type 0 reads icd10_version, and any other type reads icd10m_version. The result is
            // "datet [version1]", or just datet when the version is empty, and null when there is
            // no row.
            string q = "SELECT datet,version1 FROM icd10" + (type == 0 ? "" : "m") + "_version";
            string ret = null;
            DatabaseReader dr = runQuery(q, pp);
            if (dr != null && dr.Read())
            {
                ret = dr.GetString(0);
                string vers = dr.GetString(1);
                if (!string.IsNullOrEmpty(vers)) ret = ret + " [" + vers + "]";
            }
            DatabaseReader.close(dr);
            return ret;
        }

        public virtual bool updateICD10(BackgroundWorker bw, NORMETOAdmin.icd10runType type, List<string> returnList = null)
        {
            Output("Entering updateICD10( bw)");
            bw.ReportProgress(0, "Connecting to Server...  Downloading Update.  [May Take Several Minutes].");
            // Imports every file of the ICD-10 table chosen by type, in version then fid order,
            // through importSQLFiles.
            return importSQLFiles("select data,filename from icd10" + (type == 0 ? "" : "m") + " order by versionid,fid asc", bw, returnList);
        }

        internal int[] checkForWebFile(int acctid, string filename)
        {
            // Matches filenames with LIKE, after validateStr prepares the pattern, and returns
            // every matching fileid for the account.
            StringBuilder query = new StringBuilder("select fileid from file_data_info where gartelixid=").Append(gartelixid).Append(" and acctid=").Append(acctid).Append(" and filename like ").Append(DataBean.validateStr(filename, true, false, true));
            DatabaseReader dr = runQuery(query.ToString(), pp);
            List<int> ids = new List<int>();
            while (dr != null && dr.Read())
            {
                ids.Add(dr.GetInt32(0));
            }
            DatabaseReader.close(dr);
            return ids.ToArray();
        }

        public bool createWebPage(string name)
        {
            // Copies the pages of the office referenced by row id 1 of the comp_ table named after
            // name into this office, with fresh timestamps. The result is true when at least one
            // page was copied.
            return runUpdate("insert into webpages (gartelixid,pageid,data,createdt,changedt) select " + gartelixid + ",w.pageid,w.data,now(),now() from webpages as w, comp_" + name + " as c where c.id=1 and c.gartelixid=w.gartelixid", pp) > 0;
        }

        internal NORMETOWebResponse supportRequest(string text, string version)
        {
            // The request is stored under a fixed gartelixid rather than this office's, with this
            // office's id and version written into the message text. It is flagged frompat=1 and
            // reqresp=1.
            string query = "insert into message (gartelixid,id,acctid,messagexml,frompat,reqresp,createdt,dateviewed,dateresponded,notes) values (4,0,0," + DataBean.validateStr(CNIcomponent.makexml("gartelixid: " + gartelixid + " [" + version + "] " + text, "a")) + ",1,1,now(),null,null,'')";
            if (runUpdate(query, pp) == 1) return new NORMETOWebResponse(true, null);
            return new NORMETOWebResponse(false, "Failure sending support request.  Call GarteLix Tech Support.");
        }

        internal string getActiveSupportMessage()
        {
            string query = "select message from alertmessage where active=1";
            // Returns the text of the first active alert message, or "" when there is none.
            return runQueryString(query);
        }

        public SupportMessage[] getSupportMessages()
        {
            // Lists all alert messages oldest first, with active meaning the stored value is 1.
            string query = "select message, mod_date, notes,active from alertmessage order by mod_date";
            DatabaseReader dr = runQuery(query, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new SupportMessage[0];
            }
            List<SupportMessage> messages = new List<SupportMessage>();
            do
            {
                messages.Add(new SupportMessage(DataBean.getDate(dr, 1), dr.GetString(0), dr.GetString(2), dr.GetInt32(3) == 1));
            } while (dr.Read());
            dr.Close();
            return messages.ToArray();
        }

        public string[][] runQueryWithHeaders(string query)
        {
            DatabaseReader dr = runQuery(query, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                // A failed or empty query returns two one-element rows holding hint text instead
                // of headers.
                return new string[][] { new string[] { "Returns nothing" }, new string[] { "Check Syntax" } };
            }
            List<string[]> rows = new List<string[]>();
            // The first row holds the column names and each later row holds one record as strings.
            // For example, two records of three columns give three arrays of three.
            string[] headers = new string[dr.FieldCount];
            for (int i = 0; i < headers.Length; i++)
            {
                headers[i] = dr.GetName(i);
            }
            rows.Add(headers);
            do
            {
                string[] row = new string[headers.Length];
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = DataBean.getString(dr, i);
                }
                rows.Add(row);
            } while (dr.Read());
            dr.Close();
            return rows.ToArray();
        }

        public bool geActiveGarteLixID()
        {
            string q = "select active from companies where gartelixid=" + gartelixid;
            DatabaseReader dr = runQuery(q, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return false;
            }
            // true only when the companies row exists and active is exactly 1.
            bool ret = (dr.GetInt32(0) == 1);
            dr.Close();
            return ret;
        }

        public CrystalGUI.Version getCompanyBusinessType()
        {
            CrystalGUI.Version retValue = CrystalGUI.Version.NA;
            string q = "select business_sector from companies where gartelixid=" + gartelixid;
            DatabaseReader dr = runQuery(q, ExternalDB.PatientPortal);
            if (dr == null || !dr.Read()) return retValue;
            // The last row read wins, and its smallint is cast straight to CrystalGUI.Version.
            // With no row the result is Version.NA.
            do
            {
                retValue = (CrystalGUI.Version)dr.GetInt16(0);
            } while (dr.Read());
            dr.Close();
            return retValue;
        }

        public bool updateCompanyBusinessType()
        {
            // Saves the running version's enum number as the company's business sector, the value
            // getCompanyBusinessType casts back.
            string q = "update companies set business_sector=" + ((int)CrystalGUI.currentVersion) + " where gartelixid=" + gartelixid;
            return runUpdate(q, ExternalDB.PatientPortal) == 1;
        }

        public Company_Web selectCompany(int ralnedorId)
        {
            // Ids below 1 return null without querying. Otherwise beta, cversion and nversion come
            // from the matching companies row, with null for a missing row.
            if (ralnedorId < 1) return null;
            StringBuilder query = new StringBuilder("select beta,cversion,nversion from companies where gartelixid=").Append(ralnedorId);
            DatabaseReader queryData = runQuery(query.ToString(), ExternalDB.PatientPortal);
            if (queryData == null || !queryData.Read())
            {
                DatabaseReader.close(queryData);
                return null;
            }
            Company_Web queryComp = new Company_Web(ralnedorId, null,
                queryData.getInt32(0), queryData.getString(1), queryData.getString(2));
            DatabaseReader.close(queryData);
            return queryComp;
        }

        public bool updateCompany(Company_Web compWeb)
        {
            // Validate
            if (compWeb == null || compWeb.gartelixId < 1 || string.IsNullOrEmpty(compWeb.cversion) ||
                string.IsNullOrEmpty(compWeb.nversion) || (compWeb.beta != null && compWeb.beta < 0)) return false;

            StringBuilder query = new StringBuilder("update companies set");
            query.Append(" cversion=").Append(DataBean.validateStr(compWeb.cversion)).Append(",");
            query.Append(" nversion=").Append(DataBean.validateStr(compWeb.nversion)).Append(",");
            query.Append(" beta=").Append(compWeb.beta);
            query.Append(" where gartelixid=").Append(compWeb.gartelixId);
            int attempt = runUpdate(query.ToString(), pp);
            return attempt == 1;
        }

        

        public int getOnlineFrameBillCatVersion()
        {
            //Check Version
            string comm = "select version from frame_bill_version";
            // Returns the online frame billing catalog version, or 0 when there is no row or the
            // query failed.
            DatabaseReader dr = runQuery(comm, pp);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return 0;
            }
            int ret = dr.GetInt32(0);
            dr.Close();
            return ret;
        }

        public bool updateAMA(AMA ama)
        {
            string query=null;
            // id 0 inserts a new row with day and start set to now(); any other id updates those
            // columns from the object's own dates.
            if (ama.id == 0) query = "insert into ama_info (id,gartelixid,num,day,employee,start,paid,staff,notes,last_modified,invoiceid) values (0," + gartelixid + "," + ama.physicians + ",now()," + DataBean.validateStr(ama.employee) + ",now()," + DataBean.validateDate(ama.paid) + "," + DataBean.validateStr(ama.staff) + "," + DataBean.validateStr(ama.notes) + ",now()," + DataBean.validateStr(ama.invoiceid) + ")";
            else query = "update ama_info set num=" + ama.physicians + ",day=" + DataBean.validateDate(ama.date) + ",employee=" + DataBean.validateStr(ama.employee) + ",start=" + DataBean.validateDate(ama.start_date) + ",paid=" + DataBean.validateDate(ama.paid) + ",staff=" + DataBean.validateStr(ama.staff) + ",notes=" + DataBean.validateStr(ama.notes) + ",last_modified=now(),invoiceid=" + DataBean.validateStr(ama.invoiceid) + " where gartelixid=" + gartelixid + " and id=" + ama.id;
            return runUpdate(query, ExternalDB.PatientPortal) == 1;
        }

        public AMA[] getAMAs()
        {
            // Returns this office's rows ordered by day, oldest first.
            string query = "select id,num,day,employee,start,paid,staff,notes,invoiceid from ama_info where gartelixid=" + gartelixid+" order by day asc";
            List<AMA> amas = new List<AMA>();
            DatabaseReader dr = runQuery(query, pp);
            while (dr != null && dr.Read())
            {
                AMA ama=new AMA();
                ama.id=dr.getInt32(0);
                ama.physicians=dr.getInt32(1);
                ama.date=DataBean.getDateTime(dr, 2);
                ama.employee=dr.getString(3);
                ama.start_date=DataBean.getDateTime(dr, 4);
                ama.paid=DataBean.getDateTime(dr, 5);
                ama.staff=dr.getString(6);
                ama.notes=dr.getString(7);
                ama.invoiceid=dr.getString(8);
                amas.Add(ama);
            }
            DatabaseReader.close(dr);
            return amas.ToArray();
        }
        
        public string[] downloadFrameBillCat(int cversion,int nversion, BackgroundWorker bw)
        {
            CrystalBean.Output("Entering downloadFrameBillCat(" + nversion + " " + cversion + ", bw)");
            if(bw!=null)bw.ReportProgress(0, "Connecting to Server...  Downloading Update.  [May Take Several Minutes].");
            // Fetches catalog files with versionid above cversion up to and including nversion.
            // They are only written to rootDir\temp, and the returned paths are left for the
            // caller to process.
            string query="select filename,data from frame_billcat where versionid>" + cversion + " and versionid<=" + nversion + " order by versionid,fid asc";
            List<string> files = new List<string>();
            DatabaseReader dr=runQuery(query,pp);
            if (dr != null && dr.Read())
            {
                do
                {
                    string filename = dr.GetString(0);
                    byte[] fileData = dr.getBlob2(1);
                    string file = NORMETOAdmin.rootDir + @"\temp\" + filename;
                    if(bw!=null)bw.ReportProgress(0, "Writing " + filename);
                    CrystalBean.Output("Writing " + filename + " to " + file);
                    File.saveFile(file, fileData);
                    files.Add(file);
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
            return files.ToArray();
        }

        public bool uploadSettings()
        {
            StringBuilder q = new StringBuilder();
            // Replaces this office's employee and location lists with one batch of statements:
            // both deletes first, then one insert per entry.
            q.AppendLine("delete from employees where gartelixid=" + gartelixid + ";");
            q.AppendLine("delete from locations where gartelixid=" + gartelixid + ";");
            Employee[] emps = data.getAllEmps(true);
            foreach(Employee emp in emps)q.AppendLine("insert into employees (gartelixid, empid, name) values (" +gartelixid+ ","+emp.empid+","+DataBean.validateStr(emp.ToString(true, true, true)) + ");");
            NORMETOLocation[] locs = data.getLocs(false);
            // With no local locations, a single location 1 named "Primary Location" is uploaded
            // instead.
            if(locs==null || locs.Length==0)locs=new NORMETOLocation[]{new NORMETOLocation(1,"Primary Location")};
            foreach (NORMETOLocation loc in locs)
            {
                q.AppendLine("insert into locations (gartelixid, locid,name) values (" +gartelixid+ ","+loc.locid+","+DataBean.validateStr(loc.name)+");");
            }
            return runUpdate(q.ToString(), pp) > 0;
        }
        /// <summary>
        /// Plain holder for one alert message row returned by getSupportMessages.
        /// </summary>
        public class SupportMessage
        {
            public string text;
            public DateTime? date;
            public string details;
            public bool active;
            public SupportMessage(DateTime? _date, string _text, string _details, bool _active)
            {
                this.date = _date;
                this.text = _text;
                this.details = _details;
                this.active = _active;
            }
        }
        public List<string> getDistinctVersionNumberSortedList()
        {
            try
            {
                CrystalBean.Output("Entering getDistinctVersion()");
                string q = "select distinct(versionid) from version";
                DatabaseReader dr = this.runQuery(q, pp);
                List<string> retV = null;
                while (dr != null && dr.Read())
                {
                    // Versions are kept sorted with CompareVersionStr as they are inserted. The
                    // list stays null when there are no rows, and null is also returned on any
                    // exception.
                    ValneVo.InsertIntoSortedList(ref retV, DataBean.getString(dr, 0), VelteRix.BasicUtilities.CompareVersionStr());
                }
                DatabaseReader.close(dr);
                return retV;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public string getAdminKey()
        {
            string query = "select masterkey from masterkey";
            DatabaseReader dr = runQuery(query, pp);
            if (dr != null && dr.Read())
            {
                // Returns the first masterkey row, or null when there is no row or the query
                // failed.
                string key = dr.GetString(0);
                DatabaseReader.close(dr);
                return key;
            }
            DatabaseReader.close(dr);
            return null;
        }
    }
}
