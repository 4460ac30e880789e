/*
 * Connects a desktop client to a shared MySQL server for patient records, alerts, machine
 * requests, shared company files and software updates, each scoped to the client's gartelixid.
 * Every public method builds SQL text, passes it to runQuery (which returns a reader) or runUpdate
 * (which returns the affected-row count), and turns the rows into arrays or status values. All
 * instances share one static MySqlConnection, which getConnection reopens or replaces before each
 * statement. The constructor must run first: it sets gartelixid from the local DataBean and
 * registers or refreshes the company row through loginGarteLix, and the other queries filter on
 * that id.
 */
using System;
using System.Text;
using System.Collections;

using MySql.Data.MySqlClient;
using MySql.Data.Types;

using System.IO;

using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace normeto.libs {
  /// <summary>
  /// Wraps all remote database traffic; a failed query gives null or an empty array, and a failed
  /// update gives 0 rather than an exception.
  /// </summary>
  public class CrystalBean {
    /// <summary>
    /// Static, so every instance and the finalizer act on the same connection object; each new
    /// instance replaces it.
    /// </summary>
    private static MySqlConnection cons;

    
    /// <summary>
    /// Per-instance string; getConnection may append ";Pooling=false" to it after a failed open.
    /// </summary>
    public string connectionString =
        "Data Source=dbserver.example;" +
        "Database=easyopti;User ID=dbuser;Password=";

    /// <summary>
    /// Company key on the server; 0 means the company has not been registered, and loginGarteLix
    /// then creates the row and stores the new id.
    /// </summary>
    public int gartelixid;

    /// <summary>
    /// Local data store, used to read the company, write back a new gartelixid and apply update
    /// files and local commands.
    /// </summary>
    public DataBean data;

    public CrystalBean(DataBean _data,string version) {
        data = _data;
        System.Windows.Forms.MessageBox.Show("removed passwords");
      // Replaces the shared static connection for all instances before any query runs.
      cons = new MySqlConnection(connectionString);
      // With no DataBean, gartelixid stays 0 and no login or registration happens.
      if(data!=null) {
        gartelixid = data.getCPMU().gartelixid;
        this.loginGarteLix(data.getComp(),version);
      }
    }
  
    /// <summary>
    /// Marks a patient row as imported by setting dateimported, which drops it from the
    /// checkForNewPatients and checkForPatients results.
    /// </summary>
    public virtual bool changePatientStatus(WebPat wp,bool remove) {
      if(!remove) {
        //update timestamp when imported
        this.runUpdate("update pat_data set dateimported=now() " + 
			"where gartelixid=" + gartelixid + " and " +
                       "id=" + wp.id);
      }
      this.runUpdate("update pat_data set dateimported=now(), " +
                     "notes='Removed' " +
                     "where gartelixid=" + gartelixid + " and id=" + wp.id);
      // A patient with more than 1000 days is posted again as a new row: setting id to 0 makes
      // updateWebPatient insert rather than update.
      if(wp.days>1000) {
        wp.id=0;
        return this.updateWebPatient(wp);
      } else {
        return true;
      }
    }
  
    /// <summary>
    /// Collects every alert not yet in status 2, then sets status 1 rows to 2; alerts in any other
    /// status are returned again on the next call.
    /// </summary>
    public virtual string[] checkForAlerts() {
      string query = "select info from alerts where gartelixid =" + 
                     this.gartelixid + " and status!=2";
      MySqlDataReader dr = runQuery(query);
      ArrayList al = new ArrayList();
      // A null reader means the query failed, giving an empty array.
      if(dr!=null && dr.Read()) {
        do {
          string info = dr.GetString(0);
          al.Add(info);
        } while(dr.Read());
        
      }
      this.close(dr);
      runUpdate("update alerts set status=2 where gartelixid=" + 
                this.gartelixid + " and status=1");
      return (string[]) al.ToArray(typeof(string));
    }
    
    /// <summary>
    /// Returns the status text for the given code, or "No Updates Found" when there is no row or
    /// the query failed.
    /// </summary>
    public virtual string checkForFrameUpdates(int code) {
      string query = "select status from updatestatus where code=" + code;
      MySqlDataReader dr = runQuery(query);
      if(dr!=null && dr.Read()) {
        string ret = dr.GetString(0);
        dr.Close();
        return ret;
      }
      close(dr);
      return "No Updates Found";
    }
  
    /// <summary>
    /// Patients whose form has been filled (datefilled set) but not yet imported.
    /// </summary>
    public virtual WebPat[] checkForNewPatients() {
      string query = "select id,pageid,passcode,xml,dateadd,datestop," +
                     "datefilled,dateimported,notes,acctid " + 
                     "from pat_data where gartelixid=" + gartelixid + 
                     " and !(datefilled is null) and dateimported is null";
      return getWebPats(query);
    }
    
    /// <summary>
    /// All patients not yet imported, filled or not.
    /// </summary>
    public virtual WebPat[] checkForPatients() {
      string query = "select id,pageid,passcode,xml,dateadd,datestop," +
                     "datefilled,dateimported,notes,acctid " + 
                     "from pat_data where gartelixid=" + gartelixid + 
                     " and dateimported is null";
      return getWebPats(query);
    }
  
    /// <summary>
    /// Writes a log row with status 1, then reads this company's nversion; with not_duplicate set,
    /// a row is found only when nversion differs from cversion.
    /// </summary>
    public virtual string checkForUpdates(bool not_duplicate) {
	    runUpdate("insert into log (logid, gartelixid, day,status) " + 
                "values(0," + 
                this.gartelixid + ",now(),1)");
	    string query = 
  		"select nversion from companies" +
  		" where gartelixid=" + this.gartelixid;
	    if(not_duplicate) {
		    query = query + " and nversion!=cversion";
	    }
      MySqlDataReader dr = this.runQuery(query);
      if(dr!=null && dr.Read()) {
        string vers = dr.GetString(0);
        dr.Close();
        // Only versions beginning "2." count: "2.4" is returned, "3.0" gives null, as does a
        // missing row.
        if(!vers.StartsWith("2.")) {
          return null;
        }
        return vers;
      }
      this.close(dr);
      return null;
    }
  
    /// <summary>
    /// Same pattern as checkForUpdates, but logs status 100 and returns wl_version with no version
    /// filter.
    /// </summary>
    public virtual string checkForUpdatesWL() {
	    runUpdate("insert into log (logid, gartelixid, day,status) " + 
                "values(0," + 
                this.gartelixid + ",now(),100)");
	    string query = 
  		"select wl_version from companies" +
  		" where gartelixid=" + this.gartelixid;
      MySqlDataReader dr = runQuery(query);
      if(dr!=null && dr.Read()) {
        string vers = dr.GetString(0);
        dr.Close();
        return vers;
      }
      this.close(dr);
      return null;
    }
  
    /// <summary>
    /// Looks at unimported rows matching the passcode or the account id; returns -2 if the query
    /// failed, 0 if nothing matched, -1 if any match belongs to another account, otherwise the id
    /// of the last row read.
    /// </summary>
    public virtual int checkPasscodeExists(string passcode, int acctid) {
      string query = 
        "select id,acctid from pat_data where gartelixid=" + 
        gartelixid + " and dateimported is null " +
	"and (passcode=" +DataBean.validateStr(passcode) +
	" or acctid = " +acctid +")";
      MySqlDataReader dr = this.runQuery(query);
      if(dr==null) {
        this.close(dr);
        return -2;
      }
      if(!dr.Read()) {
        this.close(dr);
        return 0;
      }
       int num = 0;
      do {
        int pid = dr.GetInt32(0);
	int aId = dr.GetInt32(1);
	// Example: acctid 7 with rows (12,7),(15,9) returns -1 when the second row is read; rows
	// (12,7),(15,7) return 15.
	if(aId != acctid){
	  this.close(dr);
	  return -1;
	}
	num = pid;
      } while(dr.Read());
      this.close(dr);
      return num;
    }
  
    /// <summary>
    /// Tolerates a null reader and ignores close errors; closing a reader also closes its
    /// connection through CommandBehavior.CloseConnection.
    /// </summary>
    private void close(MySqlDataReader dr) {
        try {
          if(dr!=null) {
            dr.Close();
          }
        }catch(Exception e){}
    }

    /// <summary>
    /// reqid is inserted as 0; success means exactly one row was inserted.
    /// </summary>
    public virtual bool createMachReq(MachReq mreq) {
      string query = "insert into mach_req " + 
                     "(gartelixid,reqid,man,name,version,status,notes) " +
                     "values (" + this.gartelixid + ",0," + 
                     DataBean.validateStr(mreq.man) + "," +
                     DataBean.validateStr(mreq.name) + "," +
                     DataBean.validateStr(mreq.version) + "," + 
                     DataBean.validateStr(mreq.status) + "," + 
                     DataBean.validateStr(mreq.notes) + ")";
      int changed = this.runUpdate(query);
      return changed == 1;
    }
 
    /// <summary>
    /// True only when exactly one request row was deleted.
    /// </summary>
    public virtual bool deleteReq(int reqid) {
      string query = "delete from mach_req where " + 
                     "gartelixid=" + this.gartelixid  + 
                     " and reqid=" + reqid;
      int changed = this.runUpdate(query);
      return changed == 1;
    }
    
    /// <summary>
    /// Closes the static connection shared by all instances, ignoring any error.
    /// </summary>
    ~CrystalBean() {
      try {
        if(cons!=null) {
        cons.Close();
        }
      }catch(Exception e){}
    }
  
    /// <summary>
    /// Reads the full machine catalogue, not filtered by gartelixid, sorted by manufacturer and
    /// name.
    /// </summary>
    public virtual Machine[] getAllMachines() {
        string query = "select macid,man,name,version,status,notes,type,xml,helpfile,data from machines order by man,name";
        MySqlDataReader dr = this.runQuery(query);
        if(dr==null || !dr.Read()) {
          this.close(dr);
	  return new Machine[0];
        }
        ArrayList machs = new ArrayList();
        do {
          // Column 9 goes through getBlob, so a text or binary column both come back as bytes, or
          // null on failure.
          byte[] data = this.getBlob(dr,9);
          Machine mach = new Machine(dr.GetInt32(0),dr.GetString(1),dr.GetString(2),dr.GetString(3),dr.GetString(4),
              dr.GetString(5),dr.GetInt32(6),dr.GetString(7),dr.GetString(8),data);
          machs.Add(mach);
        } while(dr.Read());
  
        dr.Close();
        // The array element type is looked up by its full type name.
        return (Machine[]) machs.ToArray(Type.GetType("normeto.libs.Machine"));
    }
  
    /// <summary>
    /// Only this company's machine requests, sorted by manufacturer and name.
    /// </summary>
    public virtual MachReq[] getAllMachReq() {
      string query = "select gartelixid,reqid,man,name,version,status,notes "+
                     "from mach_req where gartelixid=" + this.gartelixid + 
                     " order by man,name";
      MySqlDataReader dr = this.runQuery(query);
      if(dr==null || !dr.Read()) {
        this.close(dr);
        return new MachReq[0];
      }
      ArrayList machReqs = new ArrayList();
      do {
        MachReq machReq = new MachReq(dr.GetInt32(0),dr.GetInt32(1),
                                      dr.GetString(2),dr.GetString(3),
                                      dr.GetString(4),dr.GetString(5),
                                      dr.GetString(6));
        machReqs.Add(machReq);
      } while(dr.Read());
        
      dr.Close();
      return (MachReq[]) machReqs.ToArray(typeof(MachReq));
    }
  
    /// <summary>
    /// Turns a column into bytes: a "text" column is encoded with code page 1252, any other is cast
    /// to byte[]; any exception, such as a value that is not a byte array, gives null.
    /// </summary>
    public virtual byte[] getBlob(MySqlDataReader dr,int colnum) {
      try {
        if(dr.GetDataTypeName(colnum).Equals("text")) {
          string str = dr.GetString(colnum);
          return Encoding.GetEncoding(1252).GetBytes(str);
        } else {
          return (byte[]) dr.GetValue(colnum);
        }
      } catch(Exception e) {
        return null;
      }
    }
  
    /// <summary>
    /// Reads the server clock so callers use server time rather than the local clock;
    /// DateTime.MinValue signals a failed query.
    /// </summary>
    public virtual DateTime getCentralTime() {
      string query = "select now()";
      MySqlDataReader dr = this.runQuery(query);
      if(dr!=null && dr.Read()) {
        MySqlDateTime mysqldt = dr.GetMySqlDateTime(0);
        dr.Close();
        return mysqldt.GetDateTime();
      }
      this.close(dr);
      return Convert.ToDateTime(DateTime.MinValue);
    }
  
    /// <summary>
    /// Synchronized on the instance and locked on the shared connection so two threads do not
    /// reopen it at once.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)] 
    private MySqlConnection getConnection() {
      lock(cons) {
        try {
          try {
            // A closed connection is reopened; in any other state a new connection replaces it.
            if(cons!=null && cons.State.Equals(System.Data.ConnectionState.Closed)) {
              cons.Open();
            } else {
              cons = new MySqlConnection(connectionString);
              cons.Open();
            }
          }catch(Exception ex) {     
            // After the first failure, pooling is turned off once for this instance and a fresh
            // connection is tried.
            if(connectionString.IndexOf("Pooling=false")==-1) {
              connectionString = connectionString + ";Pooling=false";
            }
            cons = new MySqlConnection(connectionString);
            cons.Open();
          }
        }catch(Exception) {
          // Two more fresh attempts follow; if all fail, the unopened connection is returned and
          // the caller's command fails in its own try block.
          try {
            cons = new MySqlConnection(connectionString);
            cons.Open();
          }catch(Exception) {
            try {
              cons = new MySqlConnection(connectionString);
              cons.Open();
            }catch(Exception) {}
          }
        }
        return cons;
      }
    }
  
    /// <summary>
    /// Builds the shared-company list in three passes, reporting progress 0, 20, 30 and 100 through
    /// the BackgroundWorker: companies that own shared files, then their notes and medical records,
    /// then their letters.
    /// </summary>
    public virtual CompShared[] getListOfSharedComps(BackgroundWorker bw) {
      bw.ReportProgress(0);
      string query = "select c.gartelixid,c.comp_name from " +
                     "companies as c,shared_files as s where " +
                     "c.gartelixid=s.gartelixid group by c.gartelixid";
      MySqlDataReader dr = this.runQuery(query);
      // A failed first query returns at once with no further progress reports.
      if(dr==null) {
        return new CompShared[0];
      }
      ArrayList comps = new ArrayList();
      while(dr.Read()) {
        comps.Add(new CompShared(dr.GetInt32(0),dr.GetString(1)));
      }
      // No company has shared files, so progress stops at 10.
      if(comps.Count == 0) {
        bw.ReportProgress(10);
        this.close(dr);
        return new CompShared[0];
      }
      this.close(dr);
      // The array element type is taken from the first element.
      CompShared[] acomps = (CompShared[]) comps.ToArray(comps[0].GetType()); 
      bw.ReportProgress(20);
      query = "select gartelixid,type,fileid,data " +
              "from shared_files " +
              "order by gartelixid,type,fileid asc";
      dr = this.runQuery(query);
      CompShared curcomp = null;
      // Rows come sorted by gartelixid, so the matching company is searched for only when the id
      // changes; rows of unknown companies are skipped.
      while(dr.Read()) {
        int cpmid = dr.GetInt32(0);
        if(curcomp==null || curcomp.gartelixid!=cpmid) {
          curcomp = null;
          for(int q=0;q<acomps.Length;q++) {
            if(acomps[q].gartelixid == cpmid) {
              curcomp = acomps[q];
              break;
            }
          }
        }
        if(curcomp!=null) {
          int type = dr.GetInt32(1);
          int fileid = dr.GetInt32(2);
          string data = dr.GetString(3);
          switch(type) {
            case 1: curcomp.notes = data; break;
            // Type 1 rows set the notes; type 2 rows fill medrecs by 1-based fileid, so fileid 3
            // goes to index 2.
            case 2: curcomp.medrecs[fileid-1] = data; break;
          }
        }
      }
      this.close(dr);
      bw.ReportProgress(30);
      query = "select gartelixid,letternum,type,data " +
              "from shared_letters " + 
              "order by gartelixid,letternum,type asc";
      dr = this.runQuery(query);
      curcomp = null;
      string[] ds = null;
      ArrayList letters = new ArrayList();
      // When the company id changes, the letters gathered so far are stored on the previous
      // company and the list is cleared.
      while(dr.Read()) {
        int cpmid = dr.GetInt32(0);
        if(curcomp==null || curcomp.gartelixid!=cpmid) {
          if(curcomp!=null) {
            curcomp.letters = (string[][]) letters.ToArray(typeof(string[]));
            letters.Clear();
          }
          curcomp = null;
          for(int q=0;q<acomps.Length;q++) {
            if(acomps[q].gartelixid == cpmid) {
              curcomp = acomps[q];
              break;
            }
          }
        }
        if(curcomp!=null) {
          // The value at column index 2 picks the slot: 1 starts a new four-string letter, and 4
          // completes it and adds it to the list.
          int letternum = dr.GetInt32(2);
          if(letternum==1) {
            ds = new string[4];
          }
          string data = dr.GetString(3);
          ds[letternum-1] = data;
          if(letternum==4) {
            letters.Add(ds);
          }
        }
      }
      this.close(dr);
      // Only the last company is settled here; with no letters it gets one empty letter array
      // instead of none.
      if(curcomp!=null) {
        if(letters.Count==0) {
          string[][] xs = new string[1][];
          xs[0] = new string[0];
          curcomp.letters = xs;
        } else {
          curcomp.letters = (string[][]) letters.ToArray(typeof(string[]));
        }
      }
      bw.ReportProgress(100);
      return acomps;
    }
  
    /// <summary>
    /// Runs any pat_data query whose columns come in the order id, pageid, passcode, xml, dateadd,
    /// datestop, datefilled, dateimported, notes, acctid.
    /// </summary>
    public virtual WebPat[] getWebPats(string query) {
      MySqlDataReader dr = this.runQuery(query);
      if(dr==null || !dr.Read()) {
        this.close(dr);
        return new WebPat[0];
      }
      ArrayList webpats = new ArrayList();
      do {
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
        // The constructor takes notes before xml, unlike the column order.
        webpats.Add(new WebPat(this.gartelixid,id,pageid,passcode,notes,
                               xml,dateadd,datestop,datefilled,
                               dateimported,acctid));
      } while(dr.Read());
      this.close(dr);
      return (WebPat[]) webpats.ToArray(typeof(WebPat));
    }
    
    /// <summary>
    /// Applies one version from updateFiles and updateCommands; always returns true, even if a
    /// query failed.
    /// </summary>
    public virtual bool installUpdate(string version) {
          string query = "select name,data,loc from updateFiles where version=" + 
  		     DataBean.validateStr(version);
          MySqlDataReader dr = runQuery(query);
          if(dr!=null && dr.Read()) {
            do {
              string flname = dr.GetString(0);
              byte[] bytes = this.getBlob(dr,1);
              // loc 0 replaces a file in the local data store, loc 1 writes it to the working
              // directory; other values are ignored.
              switch(dr.GetInt32(2)) {
                case 0:
        	  data.removeInsightFile(flname);
        	  data.uploadInsightFile(flname,bytes);
        	break;
                case 1:
                  this.saveFile(flname,bytes);
                break;
              }
            } while(dr.Read());
          }
  	this.close(dr);
          query = "select commands,args,loc from updateCommands where version=" + 
  		     DataBean.validateStr(version);
          dr = runQuery(query);
          if(dr!=null && dr.Read()) {
            do {
              string comm = dr.GetString(0);
              string args = dr.GetString(1);
              // loc 0 runs the command against the local database through DataBean; loc 1 starts a
              // process and waits for it to exit.
              switch(dr.GetInt32(2)) {
                case 0:
                  data.runUpdate(comm);
                break;
                case 1:
                  Process p = System.Diagnostics.Process.Start(comm,args);
                  p.WaitForExit();
                  break;
              }
            } while(dr.Read());
          }
  	this.close(dr);
          return true;
    }
  
    /// <summary>
    /// Same steps as the other overload, but it logs status 2, reads the version and
    /// version_commands tables, reports progress and records the version as cversion.
    /// </summary>
    public virtual bool installUpdate(string version, BackgroundWorker bw) {
      this.runUpdate("insert into log (logid, gartelixid, day,status) " +
                "values(0," + 
                this.gartelixid + ",now(),2)");
  
          string query = "select name,data,loc from version where versionid=" + 
  		     DataBean.validateStr(version);
          MySqlDataReader dr = runQuery(query);
          if(dr!=null && dr.Read()) {
            do {
              string flname = dr.GetString(0);
              bw.ReportProgress(20,"Downloading...  " + flname);
              byte[] bytes = this.getBlob(dr,1);
              switch(dr.GetInt32(2)) {
                case 0:
        	  data.removeInsightFile(flname);
        	  data.uploadInsightFile(flname,bytes);
        	break;
                case 1:
                  this.saveFile(flname,bytes);
                break;
              }
            } while(dr.Read());
          }
  	this.close(dr);
          query = "select command, args, loc from version_commands where versionid=" + 
  		     DataBean.validateStr(version);
          dr = runQuery(query);
          if(dr!=null && dr.Read()) {
            do {
              string comm = dr.GetString(0);
              bw.ReportProgress(20,"Running Commands...  " + comm);
              string args = dr.GetString(1);
              switch(dr.GetInt32(2)) {
                case 0:
                  data.runUpdate(comm);
                break;
                case 1:
                  // The process is started without waiting, so later steps may run while it is
                  // still active.
                  System.Diagnostics.Process.Start(comm,args);
                  break;
              }
            } while(dr.Read());
          }
  	this.close(dr);
  
          // Recording cversion lets checkForUpdates(true) stop offering this version.
          this.runUpdate(
             "update companies set " +
             "cversion=" + DataBean.validateStr(version) +
             " where gartelixid=" + this.gartelixid);
  
      bw.ReportProgress(20,"Update Complete!  Please Restart to finish installation.");
  
        return true;
    }
  
  
    ////////////////////////////////////////////////////////////////////////
    //private methods//////////////////////////////////////////////////////
    ////////////////////////////////////////////////////////////////////////
    private void loginGarteLix(Company comp,string version) {
        // With gartelixid 0, inserts a company row tagged with user() as ip, then reads the
        // largest gartelixid with that ip as the new id and stores it locally; an insert that
        // changes no rows leaves gartelixid at 0. Otherwise the existing row is refreshed with the
        // current company details and version.
        if(this.gartelixid==0) { //gartelixid isn't being set
          if(this.runUpdate(
      		"insert into companies (" +
      		"gartelixid,"+
      		"comp_name,address,phone,password,logo,taxid," +
      		"medgroup,mpassword,over_disc,stax,regemp,limemp," +
      		"mastemp,log,security,createdt," +
      		"cversion,nversion,ip"+ //ver and ip is not really null
      		") " +
      		"values (" +
      		"0," +
      		DataBean.validateStr(comp.name) + "," +
      		DataBean.validateStr(comp.address) + "," +
      		DataBean.validateStr(comp.phone) + "," +
      		DataBean.validateStr(comp.password) + "," +
      		"null" + "," +
      		DataBean.validateStr(comp.taxid) + "," +
      		DataBean.validateStr(comp.medgroup) + "," +
      		DataBean.validateStr(comp.mpassword) + "," +
      		comp.over_disc + "," +
      		comp.stax + ","+
      		DataBean.validateStr(comp.regEmp) + "," +
      		DataBean.validateStr(comp.limitedEmp) + "," +
      		DataBean.validateStr(comp.mastEmp) + "," +
      		comp.user_logging + "," +
      		comp.security_access + "," +
      		"now()," +
      		DataBean.validateStr(version) + "," +
      		DataBean.validateStr(version) + "," +
      		"user()" + 
      		")"
          )!=0) {
            //get gartelixid
            string query = "select max(gartelixid) from " +
                           "companies where ip=user()";
            MySqlDataReader dr = runQuery(query);
            if(dr.Read()) {
              this.gartelixid = dr.GetInt32(0);
              dr.Close();
            }
            this.close(dr);
            //set gartelixid in local database
            data.updateCPMID(this.gartelixid);
          }
        } else {
          //gartelixid exists update information
          this.runUpdate(
            "update companies set " +
            "comp_name=" + DataBean.validateStr(comp.name) + "," +
      	    "address=" + DataBean.validateStr(comp.address) + "," +
            "phone=" + DataBean.validateStr(comp.phone) + "," +
            "password=" + DataBean.validateStr(comp.password) + "," +
            "taxid=" + DataBean.validateStr(comp.taxid) + "," +
            "medgroup=" + DataBean.validateStr(comp.medgroup) + "," +
            "mpassword=" + DataBean.validateStr(comp.mpassword) + "," +
      	    "over_disc=" + comp.over_disc + "," +
      	    "stax=" + comp.stax + "," +
            "regemp=" + DataBean.validateStr(comp.regEmp) + "," +
            "limemp=" + DataBean.validateStr(comp.limitedEmp) + "," +
            "mastemp=" + DataBean.validateStr(comp.mastEmp) + "," +
      	    "log=" + comp.user_logging + "," +
            "security=" + comp.security_access + "," +
      	    "cversion=" + DataBean.validateStr(version) + "," +
  	    "ip=user()" +
            " where gartelixid=" + this.gartelixid);
        }
    }
  
    /// <summary>
    /// True only when exactly one of this company's patient rows was deleted.
    /// </summary>
    public virtual bool removePatient(int id) {
      string query = "delete from pat_data where gartelixid=" + 
                     this.gartelixid + " and id=" + id;
      int changed = this.runUpdate(query);
      return changed == 1;
    }
    
    /// <summary>
    /// The reader owns the connection through CommandBehavior.CloseConnection, so callers must
    /// close it; on failure the connection is closed and null returned.
    /// </summary>
    public virtual MySqlDataReader runQuery(string query) {
      MySqlConnection conn = this.getConnection();
      try {
        MySqlCommand cmd = new MySqlCommand(query,conn);
        return cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
      }catch(Exception ex) {
        conn.Close();
        return null;
      }
    }
  
    /// <summary>
    /// Runs a statement with one blob parameter bound to data; returns the affected-row count, 0 on
    /// any error.
    /// </summary>
    public virtual int runSaveFile(string update, byte[] data) {
      MySqlConnection conn = this.getConnection();
      try {
        MySqlCommand cmd = new MySqlCommand(update,conn);
        // The statement text must use "?" as its parameter marker.
        cmd.Parameters.Add("?",MySqlDbType.Blob);
        cmd.Parameters[0].Value = data;
        return cmd.ExecuteNonQuery();
      }catch(Exception ex) {
        return 0;
      }finally {
        conn.Close();
      } 
    }
  
    /// <summary>
    /// Returns the affected-row count, 0 on any error, and always closes the connection; the next
    /// call reopens it through getConnection.
    /// </summary>
    public virtual int runUpdate(string update) {
      MySqlConnection conn = this.getConnection();
      try {
        MySqlCommand cmd = new MySqlCommand(update,conn);
        return cmd.ExecuteNonQuery();
      }catch(Exception ex) {
        return 0;
      }finally {
        conn.Close();
      } 
    }
    
    /// <summary>
    /// Writes bytes to a file in the current working directory; every error is ignored.
    /// </summary>
    private void saveFile(string filename,byte[] bytes) {
      try {
        string dir = System.IO.Directory.GetCurrentDirectory();
        
        try {
            // The old file is deleted first because OpenWrite does not truncate, so a shorter new
            // file would keep the old trailing bytes.
            if(System.IO.File.Exists(dir + "\\" + filename)) {
              System.IO.File.Delete(dir + "\\" + filename);
            }
         }catch(Exception e){}
        FileStream fstr = System.IO.File.OpenWrite(dir + "\\" + filename);
        fstr.Write(bytes,0,bytes.Length);
        fstr.Close();
      }catch (Exception e){}
    }
  
    /// <summary>
    /// Tries an update first and inserts a new page row only when the update did not change exactly
    /// one row.
    /// </summary>
    public virtual bool updateWebPage(string text,int page) {
      string cmd = "update webpages set data=" +
                   DataBean.validateStr(text) + ", " + 
		   "changedt=now() where " +
                   "gartelixid=" + this.gartelixid + " and " +
                   "pageid=" + page;
  
      if(runUpdate(cmd) == 1) {
        return true; //update was a success
      } else {
        cmd = "insert into webpages " +
              "(gartelixid, pageid, data, createdt, changedt) " +
              "values " +
              "(" + gartelixid + "," + page + "," + 
                     DataBean.validateStr(text) + "," +
                  "now(),now())"; 
        return runUpdate(cmd) == 1; //success
      }
    }
  
    /// <summary>
    /// Inserts a new patient row when id is 0, otherwise updates the existing one.
    /// </summary>
    public virtual bool updateWebPatient(WebPat wp) {
      //check and make sure we have appropriate dateadd statement
      string dateaddstatement = "null";
      // datestop wins over hours, which wins over days; with none set, the value is null. Example:
      // hours 0 and days 30 give "adddate(now(),interval 30 day)".
      if(wp.datestop!=null) { //this trumps all others if we need it
        dateaddstatement = DataBean.validateStr(wp.datestop);
      } else if(wp.hours != 0) {
        dateaddstatement = "adddate(now(),interval " + wp.hours + " hour)";
      } else if(wp.days != 0) {
        dateaddstatement = "adddate(now(),interval " + wp.days + " day)";
      }
      if(wp.id==0) {
        string cmd = "insert into pat_data " +
                     "(gartelixid,id, pageid, passcode, xml, dateadd, " + 
                     "datestop, datefilled, dateimported,acctid) " +
                     "values " +
                     "(" + this.gartelixid + ",0," + wp.pageid + "," + 
                     DataBean.validateStr(wp.passcode) + "," + 
                     DataBean.validateStr(wp.xml) + "," + "now()" + "," + 
                     dateaddstatement + "," + "null" + "," + 
                     "null" + "," + wp.acctid + ")";
        return runUpdate(cmd)==1; //success
      } else {
        // Clearing dateimported makes the patient appear again in checkForPatients, and in
        // checkForNewPatients when datefilled is set.
        string cmd = "update pat_data set " +
                     "passcode=" + DataBean.validateStr(wp.passcode) + ", " +
                     "xml=" + DataBean.validateStr(wp.xml) + ", " +
                     "datefilled=" + DataBean.validateStr(wp.datefilled) + ", " +
                     //can update doctors notes
                     "notes=" + DataBean.validateStr(wp.notes) + ", " +
                     "dateimported=null, " +
                     "datestop=" + dateaddstatement + " where " +
                     "gartelixid=" + gartelixid + " and " +
                     "id=" + wp.id;
        return runUpdate(cmd) == 1; //success
      }
    }
  }
}
