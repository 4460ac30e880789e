/*
 * Provides the admin layer for a desktop client. The constructor builds a DataBean from explicit
 * database settings, and initWithDb should follow it because it reads settings through that
 * DataBean. Most public methods pass through to Data or to the object returned by getCbean. Many
 * first write an entry through addUserLog, which skips any entry whose warn level is below
 * log_level. EHR file lists for one account at a time are cached in current_EHRFiles under
 * current_EHRFiles_lockObj, and the save, update and remove paths keep that cache in step. The
 * file also holds single-slot registrations for external handlers and static helpers for clearing
 * WinForms controls and converting dates and times.
 */
using normeto.opti.allscript;
using normeto.opti.topconrdx;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using ImportZenvedexUPCCD;

namespace normeto.libs{
	public partial class NORMETOAdmin : NORMETO.VSP.Interface.IAdmin
	{
		/// <summary>
		/// Works only from the passed settings: ignoreINI must be true, and Database, UserID and
		/// Password must be non-empty, otherwise it throws before any state is set. The DataBean
		/// always uses port 3306, and its dbFlag result is not checked here.
		/// </summary>
		public NORMETOAdmin(bool ignoreINI, String Database, String UserID, String Password, String _DataSource = "127.0.0.1"){
			Admin = this;
			Logger.Write(LoggingLevel.DEBUG,"Local Only Constructor of NORMETOAdmin starting",true,false);
			if(!ignoreINI) throw new ApplicationException("ignoreINI must be true.  Use the other constructor if you want to use the ini file.");
			if(String.IsNullOrEmpty(Database)
				|| String.IsNullOrEmpty(UserID) || String.IsNullOrEmpty(Password))
				throw new ApplicationException("Database settings were not correctly passed to NORMETOAdmin.");

			// With log_level 1, addUserLog writes entries whose warn level is 1 or higher.
			log_level=1;
			dataSource=_DataSource;
			bool dbFlag=false;
			Data = new DataBean(this, dataSource, Database, UserID, Password, "3306", out dbFlag);
			started = true;
			hostname = System.Environment.MachineName;
			
			try{
				System.Diagnostics.Process[] plist = System.Diagnostics.Process.GetProcessesByName("Crystal");

				//logic for 2nd or more instance of hostname
				if (plist.Length > 1)
				{
					// Gives each extra running instance its own hostname suffix. For example, with
					// 3 matching processes and getMaxInstance returning 1, check becomes 3 and the
					// hostname becomes "<machine>-4"; if getMaxInstance returns 2, it becomes
					// "<machine>-3".
					int check = Data.getMaxInstance(hostname);
					if (check == 1)
						check = plist.Length;
					hostname = hostname + "-" + (check + 1);
				}
			} 
			catch(Exception exception){
				// If the process list can't be read, the plain machine name is kept and only a
				// message is shown.
				Logger.WriteError(exception);
				Logger.MessageBoxShow("Unable to verify system processes running.  You will be unable to run more than 1 instance of GarteLix on this computer.", "Error");
			}
			String iniPath=rootDir+@"\insight-"+WindowsIdentity.GetCurrent().Name.Split(new Char [] {'\\'}, StringSplitOptions.RemoveEmptyEntries)[1]+".ini";
			if(System.IO.File.Exists(iniPath)){
				inifile=iniPath;
			}
			Logger.CurrentLevel=LoggingLevel.EVERYTHING;
		}
		
		/// <summary>
		/// Needs Data from the constructor. It writes a warn-2 user log entry with action 0. Then
		/// it reads INI setting 110 from the database and applies it as the current version. An
		/// empty or non-numeric value leaves the version unchanged, because the parse exception is
		/// swallowed.
		/// </summary>
		public void initWithDb(){
			
			addUserLog(0,0,null,2,0);
			String crystalVersion=Data.getINIdata(110);
			if(!String.IsNullOrEmpty(crystalVersion)){
				try{
					CrystalGUI.currentVersion=(CrystalGUI.Version)Int32.Parse(crystalVersion);
				}
				catch(Exception){}
			}
		}
		
		/// <summary>
		/// Reads the ini value once, with a double-checked lock, so parallel callers load it a
		/// single time. A stored value below 1 is returned as null. For example, 0 gives null and 4
		/// gives 4.
		/// </summary>
		public int? MaxDegreeOfParallelism{
			get{
				if(!maxDegreeOfParallelism_init){
					lock(maxDegreeOfParallelism_lockObj){
						if(!maxDegreeOfParallelism_init){
							maxDegreeOfParallelism=IniSettings.GetIniValue<Int32>(IniSettings.Settings.MaxDegree_Of_Parallelism);
							maxDegreeOfParallelism_init=true;
						}
					}
				}
				if(maxDegreeOfParallelism<1){
					return null;
				}
				return maxDegreeOfParallelism;
			}
		}
		public void changeServer(String _dataSource, String passcode, String UserID, String Password){
			// A passcode that does not match returns silently, leaving the current connection in
			// place.
			if(!"CHANGE_SERVER_PASSCODE".Equals(passcode)) return ;	//put passcode in code, so a full recompile is needed if ever change
			dataSource=_dataSource;
			bool dbFlag=false;
			// Replaces Data with a new DataBean that keeps the existing Database name and port
			// 3306.
			Data = new DataBean(this, dataSource, Database, UserID, Password, "3306", out dbFlag);
		}
		
		
		public String getMySQLVersion()
		{
			return Data.getMySQLVersion();
		}
		
		/// <summary>
		/// The entry is attributed to the current employee, or to employee 0 when no one is logged
		/// in. addFrameLog and addInvLog follow the same rule.
		/// </summary>
		public bool addContactLog(int fpid, int acctid,int type, String xml)
		{
			int empid = 0;
			if (this.currentEmp != null)
			{
				empid = this.currentEmp.empid;
			}
			
			return Data.addContactLog(fpid, acctid,type, xml, empid);
		}
		
		public bool addedPatient(WebPat wp)
		{
			AuditLog_RecordAction.AddWrapper alAddWrap;
			// Logs action 50 with the patient's name before the status change. The audit wrapper
			// returned by getName is not used further here.
			this.addUserLog(50, 1, wp.getName(out alAddWrap), 1, wp.acctid);
			return getCbean(false).changePatientStatus(wp,false);
		}
		
		/// <summary>Frame and contact-order log entry types; Log (3) is a status change "old » new", as framesPage writes it.</summary>
		public enum FrameLogType { Log = 3 }

		public bool addFrameLog(int fpid, int acctid, int type, String xml)
		{
			int empid = 0;
			if (this.currentEmp != null)
			{
				empid = this.currentEmp.empid;
			}
			
			return Data.addFrameLog(fpid, acctid, type, xml, empid);
		}
		
	
		public bool addInvLog(int cniframeid, int acctid, int type, String xml)
		{
			int empid = 0;
			if (this.currentEmp != null)
			{
				empid = this.currentEmp.empid;
			}
			
			return Data.addInvLog(cniframeid, acctid, type, xml, empid);
		}
		
		/// <summary>
		/// A log_level of 0 turns logging off. Otherwise only entries with warn &gt;= log_level are
		/// stored. For example, with log_level 2, a warn-1 call writes nothing and still returns
		/// true, so callers cannot tell a skipped entry from a written one.
		/// </summary>
		public bool addUserLog(int action,int subaction, String notes, short warn,int acctid = 0){
			if (log_level !=0 && log_level <= warn){
				int empid = 0;
				if (this.currentEmp != null)
				{
					empid = this.currentEmp.empid;
				}
				
				return Data.addUserLog(action, subaction, empid, notes, hostname, acctid,warn);
			}
			else return true;
		}
		
		public bool capitalizePats(bool flag, BackgroundWorker bw)
		{
			return Data.capitalizePats(flag, bw);
		}
		
		/// <summary>
		/// True only when the server's central time is strictly earlier than d2; equal times give
		/// false.
		/// </summary>
		public bool checkCentralTime(DateTime d2){
			return DateTime.Compare(getCbean(false).getCentralTime(),d2)==-1;
		}
		
		public String[] checkForAlerts(){
			return getCbean(false).checkForAlerts();
		}
		
		public bool checkForFiles(int acctid){
			return Data.checkForFiles(acctid, File.splitTableType.patFile);
		}
		
		/// <summary>
		/// Checks the dedicated image store first, then falls back to the medImages split file
		/// table.
		/// </summary>
		public bool checkForMedRecImage(int acctid){
			if(Data.checkForMedRecImage(acctid))	return true;
			else return Data.checkForFiles(acctid, File.splitTableType.medImages);
		}
		
		public WebPat[] getAllWebPatients(){
			// Called for its effect of filling cbean. A gartelixid of 0 means the login failed,
			// and the caller then gets an empty array, not null.
			this.getCbean(false);
			if(cbean.gartelixid==0){
				Logger.MessageBoxShow("Unable to Login to GarteLix Server");
				return new WebPat[0];
			}
			else return cbean.getAllWebPatients();
		}
		
		
		/// <summary>
		/// Uses the same login check as getAllWebPatients: a gartelixid of 0 gives an empty array.
		/// </summary>
		public WebPat[] checkForNewPatients(int numlast){
			this.getCbean(false);
			if(cbean.gartelixid==0){
				Logger.MessageBoxShow("Unable to Login to GarteLix Server");
				return new WebPat[0];
			}
			else return cbean.checkForNewPatients(numlast);
		}

		
		/// <summary>
		/// Each register method replaces the single stored handler for its kind, and the matching
		/// getter returns the last one registered, or null if none was.
		/// </summary>
		public void registerExternalSearchHandler(IExternalPatientSearchHandler handler)
		{
			searchHandler = handler;
		}
		
		public IExternalPatientSearchHandler getExternalSearchHandler()
		{
			return searchHandler;
		}
		
		public void registerExternalBillingHandler(IExternalBillingHandler handler)
		{
			billingHandler = handler;
		}
		
		public IExternalBillingHandler getExternalBillingHandler()
		{
			return billingHandler;
		}
		
		public void registerExternalBulkBillingHandler(IExternalBulkBillingHandler handler)
		{
			bulkBillingHandler = handler;
		}
		
		public IExternalBulkBillingHandler getExternalBulkBillingHandler()
		{
			return bulkBillingHandler;
		}
		
		public void registerExternalEmployeeSupplier(IExternalEmployeeSupplier handler)
		{
			employeeSupplier = handler;
		}
		
		public IExternalEmployeeSupplier getExternalEmployeeSupplier()
		{
			return employeeSupplier;
		}
		
		public void registerExternalRXHandler(IExternalRXHandler handler)
		{
			rxHandler = handler;
		}
		
		public IExternalRXHandler getExternalRXHandler()
		{
			return rxHandler;
		}
		
		public void registerExternalBillingCodeSupplier(IExternalBillCodeSupplier handler)
		{
			billingCodeSupplier = handler;
		}
		
		public IExternalBillCodeSupplier getExternalBillingCodeSupplier()
		{
			return billingCodeSupplier;
		}
		
		public void registerExternalInsuranceSupplier(IExternalInsuranceSupplier handler)
		{
			insuranceSupplier = handler;
		}
		
		public IExternalInsuranceSupplier getExternalInsuranceSupplier()
		{
			return insuranceSupplier;
		}
		
		public void registerExternalContactsSupplier(IExternalContactsSupplier handler)
		{
			contactsSupplier = handler;
		}
		
		public IExternalContactsSupplier getExternalContactsSupplier()
		{
			return contactsSupplier;
		}
		
		public void registerExternalDiagnosisCodeSupplier(IExternalDiagnosisCodeSupplier handler)
		{
			diagnosisSupplier = handler;
		}
		
		public IExternalDiagnosisCodeSupplier getExternalDiagnosisCodeSupplier()
		{
			return diagnosisSupplier;
		}
		
		public void registerExternalRecordLocker(IExternalRecordLocker handler)
		{
			recordLocker = handler;
		}
		
		public IExternalRecordLocker getExternalRecordLocker()
		{
			return recordLocker;
		}
		
		public int getGarteLixID(){
			// Only a non-zero id is cached. A missing RALNEDORUpdates object returns 0 without
			// caching, so the next call tries the lookup again.
			if(hiddengartelixid==0){
				RALNEDORUpdates ralnedor=Admin.AppDataCont.getRALNEDORUpdates(false,false);
				if(ralnedor==null) return 0;
				else hiddengartelixid=ralnedor.gartelixid;
			}
			return hiddengartelixid;
		}
		
		/// <summary>
		/// Null or empty input returns an empty string. Any decryption exception is logged and also
		/// gives an empty string, so callers see failure only as "". The second key is the first
		/// key repeated twice.
		/// </summary>
		public static String IPv6String(String encrypted){
			String key, key2;
			key="127.0.0.1";
			key2=key+key;
			try{
				if(String.IsNullOrEmpty(encrypted)) return String.Empty;
				RijndaelEnhanced enhanced=new RijndaelEnhanced(key,key2);
				return enhanced.Decrypt(encrypted);
			}
			catch(Exception exception){
				Logger.WriteError(exception);
			}
			return "";
		}
		
		

		/// <summary>
		/// Looks up the stored value for hostName in dic and decrypts it through IPv6String.
		/// </summary>
		public static String getCrystalIPv6(String hostName){
			String returnstr = IPv6String(getHostName(hostName));
			return returnstr;
		}
		
		private static String getHostName(String name){
			return dic[name];
		}

		
		public String checkForUpdates(){
			
			// Passes true for not_duplicate. Both update checks use getCbean(true), while
			// checkForUpdatesWL uses getCbean(false).
			return this.checkForUpdates(true);
		}
		
		public String checkForUpdates(bool not_duplicate){
			return getCbean(true).checkForUpdates(not_duplicate);
		}
		
		public String checkForUpdatesWL(){
			return getCbean(false).checkForUpdatesWL();
		}
		

		public Patient[] checkUser(String last, String first, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			return Data.checkUser(last,first,out alAddWrap);
		}
		

		
		public static void clear(Control ctrl){
			if(ctrl == null) return;
			clear(ctrl,false);
		}
		
		/// <summary>
		/// Recurses only into controls that are neither TextBox nor ComboBox, so the children of
		/// those two are left alone. With cleartag, a container's Tag is handled after its
		/// children.
		/// </summary>
		public static void clear(Control ctrl, bool cleartag)
		{
			if(ctrl == null) return;
			if(ctrl is TextBox){
				ctrl.Text="";
			}
			else if(ctrl is ComboBox){
				((ComboBox)ctrl).SelectedIndex=-1;
				ctrl.Text="";
			}
			else{
				for(int i=0; i<ctrl.Controls.Count; i++){
					clear(ctrl.Controls[i],cleartag);
				}
			}
			if(cleartag){
				// The "F9" and "HW" exceptions can only match controls whose Text was not just
				// cleared. A TextBox or ComboBox always has empty Text here, so its Tag is always
				// removed.
				if(ctrl.Tag!=null && !ctrl.Text.Equals("F9")
				   && !ctrl.Text.Equals("HW")){
					// A Tag that is IDisposable is disposed before being dropped, so nothing else
					// may still use it.
					if(ctrl.Tag is IDisposable)	((IDisposable)ctrl.Tag).Dispose();
					ctrl.Tag=null;
				}
			}
		}
		
		
		public bool closeRslip(Rslip rs){
			this.addUserLog(26,4,null,2,rs.acctid);
			return Data.closeRslip(rs);
		}
		
		/// <summary>
		/// Orders values by their getNum number first and uses String.Compare only on ties. For
		/// example, if getNum gives 2 for "2" and 10 for "10", then "2" sorts before "10", although
		/// a plain string compare would put "10" first.
		/// </summary>
		private int compareBill(String a,String b){
			float l1=getNum(a);
			float l2=getNum(b);
			int ret=0;
			if(l1>l2){ 
					return 1;
			}
			else if(l1<l2){
				return -1;
			}
			else{
				if(l1==l2){ 
					ret=String.Compare(a,b);
				}
				return ret;
			}
		}
		
		/// <summary>
		/// DateTime.MinValue stands for "no date" and becomes null. Other values lose their time of
		/// day and are rebuilt from a year-month-day string without zero padding, so month 3 is
		/// written as "3", not "03".
		/// </summary>
		public static DateTime? convertDTtoSQL(DateTime dt){
			if(dt.Equals(DateTime.MinValue)){
				return null;
			}
			return CDate.valueOf(new StringBuilder().Append(dt.Year).Append("-")
				.Append(dt.Month).Append("-").Append(dt.Day).ToString());
		}
		
		public static DateTime? convertDTtoTSQL(DateTime? dt){
			if(dt==null || dt.Equals(DateTime.MinValue)){
				return null;
			}
			return dt;
		}
		
		/// <summary>
		/// Turns minutes since midnight into that time on today's date. For example, 615 gives 10
		/// hours and 15 minutes. Values of 1440 or more, or negative values, make the DateTime
		/// constructor throw.
		/// </summary>
		public DateTime convertNum_Time(int mins){
			int hours;
			hours=mins/60;
			mins=mins%60;
			DateTime returnString =new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day, hours,mins,0);
			return returnString;
		}
		
		/// <summary>
		/// A null time becomes TimeSpan.Zero, so it returns -1.
		/// </summary>
		public int convertTime_num(DateTime? time, int interval){
			return convertTime_num(time.GetValueOrDefault().TimeOfDay, interval);
		}
		
		/// <summary>
		/// Counts interval-sized slots and rounds any partial slot up. For example, 10:15 with
		/// interval 30 is 615/30 = 20.5, which truncates to 20 and then becomes 21 because of the
		/// remainder. Midnight (zero) returns -1 as a "no time" marker.
		/// </summary>
		public int convertTime_num(TimeSpan time, int interval){
			if(time.Equals(TimeSpan.Zero))
				return -1;
			int mins=(int)(time.TotalMinutes/interval);
			if(!(time.TotalMinutes%interval==0))
				mins++;
			return mins;
		}
		
		
		public bool createAlert(Alert alert, Alert oldAlert){
			// An alertid of 0 marks a new alert (subaction 1); any other id is an edit (subaction
			// 2).
			if(alert.alertid==0)
				addUserLog(28,1,alert.text,2,alert.acctid);
			else
				addUserLog(28,2,alert.text,2,alert.acctid);
			return Data.createAlert(alert, oldAlert);
		}
		
		public bool createCom(Comment com){
			addUserLog(7,1,null,1,com.acctid);
			return Data.createComment(com);
		}
		
		public int createContOrder(ContactOrder co){
			// The order is inserted first so its new id can go into the log notes.
			int contordid= Data.createContOrder(co);
			addUserLog(24,1,contordid.ToString(),(short)1,co.acctid);
			return contordid;
		}
		
		public bool createDiagCode(DiagCode dc){
			return createDiagCode(dc, true);
		}
		
		public bool createDiagCode(DiagCode dc, bool write2log){
			if(write2log)
				addUserLog(25,1,dc.code+" "+dc.diag,2,0);
			return Data.createDiagCode(dc);
		}
		
		public bool createEmp(Employee emp){
			return createEmp(emp,true);
		}
		
		public bool createEmp(Employee emp, bool write2log){
			if(write2log)
				addUserLog(6,1,emp.ToString(),3,0);
			return Data.createEmp(emp);
		}
		
		public int createFPD(FramePageData fpd){
			if(fpd.fpid==0)
				this.addUserLog(20,1,"Create",2,fpd.acctid);
			else
				this.addUserLog(20,2,"Update",2,fpd.acctid);
			return Data.createFPD(fpd);
		}
		
		public bool createFrame(Frame f){
			return this.createFrame(f, false);
		}
		
		public bool createFrame(Frame f, bool import){
			// The log note is built from the UPC, name and quantity, with " Mass Import" added
			// when import is true.
			StringBuilder note= new StringBuilder().Append(f.UpcNum).Append(" ").Append(f.name).Append(" ").Append(f.getQuant(1));
			
			if(import)	note.Append(" Mass Import");
			addUserLog(16,1,note.ToString(),2,0);
			return Data.createFrame(f);
		}
		
		public bool createHCFA_data(HCFA_data hcfa)
		{
			addUserLog(15,4,hcfa.invoiceid.ToString(),(short)1,0);
			return Data.createHCFA_data(hcfa);
		}
		
		public bool createHCFA_print(HCFA_print hcfap){
			// An acctid of 0 is filled in from the invoice before saving, so the print record is
			// tied to an account.
			if(hcfap.acctid==0){
				hcfap.acctid=Data.getAcctidFromInvoice(hcfap.invoiceid);
			}
			return Data.createHCFA_print(hcfap);
		}
		
		public int createIns(Insurance ins){
			addUserLog(19,1,ins.Name,(short)1,0);
			return Data.createIns(ins);
		}
		
		public int createInvs(Invoice @in){
			// updateInv with null inserts the invoice and returns its id. Each transaction is then
			// stamped with that id and a 1-based position. For example, three transactions get
			// transid 1, 2 and 3. The caller's Trans objects are changed in place.
			int invoiceid=Data.updateInv(@in, null);
			addUserLog(15,1,invoiceid.ToString(),(short)1,@in.acctid);
			for(int i=0;i<@in.trans.Count;i++){
				Trans tran=(Trans)@in.trans[i];
				tran.invoiceid=invoiceid;
				tran.transid=i+1;
				createTrans(tran);
			}
			return invoiceid;
		}
			
		
		public bool createLab(Manufacturer man){
			if(man.manid==0)
				addUserLog(23,1,man.name,2,0);
			else  addUserLog(23,2,man.name,2,0);
			// Labs, manufacturers and vendors share createManVenLab. The type set here (2 for
			// labs, 1 in createMan) and the table name pick the kind.
			man.type=2;
			return Data.createManVenLab("cnilabs", man);
		}
	
		
		
		
		
		public normeto.libs.LetterMod createLetterMod(){
			addUserLog(30,6,null,1,0);
			return Data.createLetterMod();
		}
		
		/// <summary>
		/// An acctid of 0 adds acctid2 to link 0 and returns 0. If both accounts are already
		/// linked, the two links are merged. If neither is, a new link is created. If only one is,
		/// the other account joins that account's link and its id is returned. A failed join
		/// returns 0.
		/// </summary>
		public int createLink(int acctid, int acctid2){
			if(acctid==0){
				addUserLog(4,4,null,(short)3,acctid2);
				Data.addPatToLink(acctid2,0);
				return 0;
			}
			int link=Data.findLink(acctid);
			int link2=Data.findLink(acctid2);
			if(link2!=0 && link!=0){
				addUserLog(4,5,new StringBuilder().Append(acctid).Append(" to ").Append(acctid2).ToString(),2,acctid);
				return Data.updateLink(link,link2);
			}
			else if(link==0){
				if(link2==0){
					addUserLog(4,5,new StringBuilder().Append(acctid).Append(" to ").Append(acctid2).ToString(),2,acctid);
					return Data.createLink(acctid,acctid2);
				}
				else if(Data.addPatToLink(acctid,link2)){
					addUserLog(4,5,new StringBuilder().Append(acctid).Append(" to ").Append(acctid2).ToString(),2,acctid);
					return link2;
				}
				else return 0;
			}
			else{
				if(Data.addPatToLink(acctid2,link)){
					addUserLog(4,5,new StringBuilder().Append(acctid).Append(" to ").Append(acctid2).ToString(),2,acctid);
					return link;
				}
				else return 0;
			}
			
		}
		
		public bool createMachine(Machine man){
			return Data.createMachine(man);
		}
		

		
		public bool saveAdminFile(int type, byte[] data)
		{
			return Data.saveAdminFile(type, data);
		}
		public File getAdminFile(int fid){
				return Data.getAdminFile(fid);
		}
		
		
		public File[] getAdminFiles(int type)
		{
			return Data.getAdminFiles(type, null, null);
		}
		
		
		
		public bool updateAdminFile(int fid, byte[] data)
		{
			return Data.updateAdminFile(fid, data);
		}
		
		
		public bool removeAdminFile(int fid)
		{
			return Data.removeAdminFile(fid);
		}
		
		public bool saveSIGFile(String form, byte[] data)
		{
			return Data.saveSIGFile(form, data);
		}
				
		/// <summary>
		/// Every saveEhrFile overload ends in the date-taking overload below. Missing values
		/// default to a null date, ignoreHl7Sync false and empid 0.
		/// </summary>
		public bool saveEhrFile(int acctid, int type, byte[] data,
			NORMETOAdmin.DataViewType dataViewType)
		{
			return saveEhrFile(acctid,type,data,dataViewType,false);
		}
		
		public bool saveEhrFile(int acctid, int type, DateTime? date ,byte[] data,
			NORMETOAdmin.DataViewType dataViewType)
		{
			int fid=0;
			return saveEhrFile(acctid,type,date,data,out fid,dataViewType, false);
		}
		
		
		public bool saveEhrFile(int acctid, int type,byte[] data,
			NORMETOAdmin.DataViewType dataViewType,bool ignoreHl7Sync,int empid=0)
		{
			int fid=0;
			return saveEhrFile(acctid,type,data,out fid,dataViewType, ignoreHl7Sync,empid);
		}
		
		
		public bool saveEhrFile(int acctid, int type,  byte[] data, out int fid
		                        ,NORMETOAdmin.DataViewType dataViewType,int empid=0)
		{
			return saveEhrFile( acctid,  type, data, out fid, dataViewType, false, empid);
		}
		
		public bool saveEhrFile(int acctid, int type,  byte[] data, out int fid,
			NORMETOAdmin.DataViewType dataViewType, bool ignoreHl7Sync,int empid=0)
		{
			return saveEhrFile(acctid,type,null,data,out fid,dataViewType, ignoreHl7Sync,empid);
		}
		
		public bool saveEhrFile(int acctid, int type, DateTime? date ,byte[] data, out int fid,
			NORMETOAdmin.DataViewType dataViewType, bool ignoreHl7Sync,int empid=0)
		{
			
			// The log subaction comes from the file type: 4 or 7 map to 1, 5 to 2, 9 to 3, and any
			// other type to 0.
			if(type==4 || type==7)
				addUserLog(35,1,"",2,acctid);
			else if(type==5)
				addUserLog(35,2,"",2,acctid);
			else if(type==9)
				addUserLog(35,3,"",2,acctid);
			else addUserLog(35,0,"",2,acctid);
			
			if(Data.saveEHRFile(acctid, type, date, data, out fid, dataViewType, ignoreHl7Sync,empid)){
				// After a successful save, only this type's cached list is refreshed.
				resetEHRFiles(acctid, type);
				return true;
			}
			else return false;
		}
		
		/// <summary>
		/// Type 9 is never cached, so it returns at once. Type 0, or an account other than the
		/// cached one, drops the whole cache. Otherwise only this type's list is reloaded from the
		/// database. getEHRFiles calls this while already holding the same lock, which works
		/// because C# locks are re-entrant.
		/// </summary>
		public void resetEHRFiles(int acctid, int type=0){
			if(type==9) return; //db has no storage for case review files. 12-6-2018
			lock(current_EHRFiles_lockObj){
				if(type==0 || acctid!=current_EHRFiles_acctid){
					current_EHRFiles_acctid=0;
					current_EHRFiles.Clear();
				}
				else if(acctid==current_EHRFiles_acctid){
					if(current_EHRFiles.ContainsKey(type))	current_EHRFiles.Remove(type);
					AuditLog_RecordAction.AddWrapper alAddWrap;
					List<File> fileList=new List<File>();
					fileList.AddRange(data.getEHRFiles(acctid,type, null, null, out alAddWrap));
					current_EHRFiles.Add(type,fileList);
				}
			}
		}
		
		public File getEHRFile(int fid, out AuditLog_RecordAction.AddWrapper alAddWrap)
		{
			return Data.getEHRFile(fid, out alAddWrap);
		}
		
			
		public File[] getEHRFiles(int acctid ,int type, out AuditLog_RecordAction.AddWrapper alAddWrap){
			return getEHRFiles(acctid, type, false, out alAddWrap);
		}
		
		public File[] getEHRFiles(int acctid ,int type, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap){
			return getEHRFiles(acctid,new int[]{type},out alAddWrap,ignoreAuditLog);
		}
		
		public File[] getEHRFiles(int acctid ,int[] types, out AuditLog_RecordAction.AddWrapper alAddWrap, bool ignoreAuditLog=false){
			lock(current_EHRFiles_lockObj){
				List<File> files;

				//check to see if acctid was changed, else skip for the cache
				if(current_EHRFiles_acctid!=acctid){
					resetEHRFiles(0);
					//load cache
					current_EHRFiles_acctid=acctid;
					File[] fileList=Data.getEHRFiles(acctid,null,out alAddWrap,ignoreAuditLog);
					foreach(File f in fileList){
						if(!current_EHRFiles.ContainsKey(f.misc)) current_EHRFiles.Add(f.misc,new List<File>());
						current_EHRFiles[f.misc].Add(f);
					}
				}
				else
					alAddWrap=null;

				files=new List<File>();
				//get files from cache
				if(!NORMETOArray.NotNullOrEmpty(types) || (types.Length==1 && types[0]==-1)){
					foreach(List<File> temp in current_EHRFiles.Values)
						files.AddRange(temp);
				}
				else{
					foreach(int type in types)
						if(current_EHRFiles.ContainsKey(type))
							files.AddRange(current_EHRFiles[type]);
				}
				return files.ToArray();
			}
		}
		
		/// <summary>
		/// Date-bounded queries go straight to the database and neither read nor update the cache.
		/// </summary>
		public File[] getEHRFiles(int type, DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap){
			return Data.getEHRFiles(0, type, start, end, out alAddWrap);
		}
		
		public File[] getEHRFiles(int acctid ,int type, DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap){
			return Data.getEHRFiles(acctid, type, start, end, out alAddWrap);
		}
		public File[] getEHRFiles(int acctid ,int type, DateTime? start, DateTime? end, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap){
			return Data.getEHRFiles(acctid, type, start, end, ignoreAuditLog, out alAddWrap);
		}
		
		public bool updateEhrFile(int fid, byte[] data,int type, NORMETOAdmin.DataViewType dataViewType, int acctid){
			return updateEhrFile(fid, data, type, dataViewType, false, acctid);
		}
		
		public bool updateEhrFile(int fid, byte[] data, int type, NORMETOAdmin.DataViewType dataViewType, bool ignoreHl7Sync, int acctid,int empid=0)
		{
			if(Data.updateEHRFile(fid, data, dataViewType, ignoreHl7Sync,empid)){
				// Type 9 is not cached, so a successful update skips the refresh.
				if(type!=9)	//not implemented for caching, since not really used. 12-6-2018
					resetEHRFiles(acctid, type);
				return true;
			}
			return false;
		}
		
		public bool updateSIGFile(int fid, byte[] data){
			return Data.updateSIGFile(fid, data);
		}

		public bool removeSIGFile(int fid){
			return Data.removeSIGFile(fid);
		}
		
		
		public bool removeEhrFile(int fid, NORMETOAdmin.DataViewType dataViewType){
			if(Data.removeEHRFile(fid,dataViewType)){
				// Only fid is known here, not the type, so the whole cache is dropped after a
				// removal.
				resetEHRFiles(0);
				return true;
			}
			return false;
		}
		
		public bool createMan(Manufacturer man){
			if(man.manid==0)
				addUserLog(21,1,man.name,2,0);
			else addUserLog(21,2,man.name,2,0);
			man.type=1;
			return Data.createManVenLab("cnimanufacturers", man);
		}
		
		
		public bool createMedRecImage(File f){
			// The fid is logged before the insert, so for a new file it may still be 0.
			addUserLog(11,2,f.fid.ToString(),2,f.acctid);
			// When only a path is given, the file is read from disk and the stored name is cut
			// down to the part after the last backslash.
			if((f.data==null || f.data.Length==0) && f.filename!=null){
				f.data=File.getBytesFromFile(f.filename,true);
				f.filename=f.filename.Substring(f.filename.LastIndexOf('\\')+1);
			}
			if(f.data==null || f.data.Length==0){
				return false;
			}
			else return Data.insertFile(f, File.splitTableType.medImages);
		}
		
		
		
		
		public bool createOtherFile(File file, bool allowLargeFiles = false){
			try{
				
				addUserLog(10,1,file.filename,2,file.acctid);
				
				
				byte[] data=null;
				// A storeLocationOnly value of 1 stores just the path and reads no bytes.
				// Otherwise bytes come from file.data or from disk, empty content fails, and
				// filePath is cleared so only the bytes are stored. Any exception is logged and
				// gives false.
				if(file.storeLocationOnly != 1){
					if(file.data!=null)	data=file.data;//file.data could be a picture or other type of files
					else	data=File.getBytesFromFile(file.filePath,true,allowLargeFiles);
					//filename is null or ""
					if(data==null || data.Length==0){
							return false;
					}
					file.filePath=null;
				}
				
				bool returnval = Data.insertFile(file, data, File.splitTableType.patFile);
				data=null;	//free up memory
				return returnval;
			}
			catch(Exception exception){
				Logger.WriteError(exception);
			}
			return false;
		}
		
		public bool updatepatFile_uploadedForPatient(int fid, bool uploadedForPatient, DateTime? uploadedForPatientDate){
			return Data.updatePatFile_uploadedForPatient(fid,uploadedForPatient,uploadedForPatientDate);
		}
	
		public int createPatient(Patient pat){
			return createPatient(pat, false);
		}
		
				
		public int createPatient(Patient pat, bool ignoreHl7Sync){
			// Fills in blanks before the insert: null name parts become "NA" or empty strings, a
			// '\0' nameType becomes 'o', and a sex of 0 becomes a space.
			if(pat.patient_middle_name==null) pat.patient_middle_name=String.Empty;
			if(pat.patient_first_name==null) pat.patient_first_name="NA";
			if(pat.patient_last_name==null) pat.patient_last_name="NA";
			if(pat.patient_suffix==null) pat.patient_suffix=String.Empty;
			if(pat.nameType.Equals('\0')) pat.nameType='o';
			
			if(pat.patient_state==null) pat.patient_state=String.Empty;
			
			if(pat.patient_zip==null) pat.patient_zip=String.Empty;
			if(pat.patient_sex==0) pat.patient_sex=' ';
			if(pat.patient_suffix==null) pat.patient_suffix=String.Empty;
			if(pat.patient_title==null) pat.patient_title=String.Empty;
			
			if(pat.patient_home_phone==null) pat.patient_home_phone=String.Empty;
			if(pat.patient_work_phone==null) pat.patient_work_phone=String.Empty;
			
			if(pat.patient_nickname ==null) pat.patient_nickname=String.Empty;
			
			int acctid=Data.createPat(pat, ignoreHl7Sync);
			
			addUserLog(4,1,null,2,acctid);
			
			// The new acctid is written back to pat before the optional sendPatientToAllscripts
			// call, which is made only when autoSyncAllscripts is set.
			pat.acctid=acctid;
			
			if(autoSyncAllscripts)
				this.sendPatientToAllscripts(pat);
			
			return acctid;
		}
		
		public bool createRecall(PatRecall recall, PatRecall oldRecall){
			addUserLog(29,4,recall.rtid+" "+recall.date,(short)1,recall.acctid);
			return Data.createRecall(recall,oldRecall);
		}
		
		public bool createRecallFile(File file, String filePath) {
			try {
				// Empty or unreadable file content returns false, and any exception is logged and
				// also gives false.
				byte[] data = File.getBytesFromFile(filePath, true);
				if(data==null || data.Length==0){
						return false;
				}
				else return  Data.createRecallFile(file,data);
			}catch(Exception exception){
				Logger.WriteError(exception);
			}
			return false;
		}
		
		public bool createRecallTemplate(RecallTemplate em){
			// An id of 0 means a new record. Templates log subaction 1 for new and 2 for edit;
			// createRecallType uses 6 and 8.
			if(em.tempid==0)
				addUserLog(29,1,em.getValue("a"),2,0);
			else addUserLog(29,2,em.getValue("a"),2,0);
			return Data.createRecallTemplate(em);
		}
		
		public bool createRecallType(RecallType rt){
			if(rt.rtid==0)
				addUserLog(29,6,rt.name,2,0);
			else addUserLog(29,8,rt.name,2,0);
			return Data.createRecallType(rt);
		}
		
		public bool createRem(Reminder rem){
			addUserLog(14,1,displayDate(rem.day)+" : "+rem.text,2,0);
			// The reminder log entry is written only after createRem succeeds. A failed create
			// returns false without it.
			if(Data.createRem(rem))
				addRemLog(rem.remid,rem.acctid,1,"");
			else return false;
			return true;
		}
		
		public bool createRslip(Rslip rs){
			// The slip is sent to the external handler first, whether or not the save later
			// succeeds. An existing slip for the account is then updated, and otherwise a new one
			// is created.
			sendRslipToExternal(rs);
			AuditLog_RecordAction.AddWrapper alAddWrap=null;
			if(getRslip(rs.acctid,out alAddWrap)==null){
				addUserLog(26,1,null,2,rs.acctid);
				return Data.createRslip(rs);
			}
			else{
				addUserLog(26,2,null,2,rs.acctid);
				return Data.updateRslip(rs);
			}
		}
		
		
		
		
		
	}
}
