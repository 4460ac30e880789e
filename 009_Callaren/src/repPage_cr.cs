/*
 * Runs a patient correspondence report in a Windows Forms window and then lets the user act on the
 * resulting patient list. The caller fills the public criteria fields before the form loads. On
 * Load, a BackgroundWorker runs runReport, which asks admin for matching account ids and combines
 * them with each optional filter through getAllPatIdsReportJoin before loading Patient objects
 * into p. loadCompleted then adds any extra columns, builds one list row per patient with the
 * Patient kept in the row Tag, and enables the buttons. The buttons print, export, mail-merge,
 * label, email, add correspondence notes, merge families, show recalls or export CCD files, mostly
 * reading the current list rows. The bw field is reused by the merge and CCD workers, and
 * FormClosing holds the window open until the first report finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using normeto.libs;
using normeto.opti.utilities;
using Utilities = normeto.opti.utilities.Utilities;
using normeto.word;
using normeto.opti.allscript;
using normeto.opti.medlineplus;
using Listt = System.Collections.Generic.List<int>;
using CNI_Interface;
using VelteRix;
using CCD_SDTC;
using Patient = normeto.libs.Patient;
using NORMETOAdmin = normeto.libs.NORMETOAdmin;
using Comment = normeto.libs.Comment;
using Medication = normeto.libs.Medication;


namespace Callaren
{
	/// <summary>
	/// runReport reads every public criteria field on a worker thread, so the caller must set them
	/// all before the form is shown; changing them afterwards has no effect on the running query.
	/// </summary>
	public class repPage_cr: Form
	{	
        /// <summary>
        /// Patients returned by the report. List rows are built from this array by index, and
        /// doMerge replaces it with the merged set.
        /// </summary>
        public Patient[] p;
        /// <summary>
        /// alAddWrapP comes from getPatients2. alAddWrapLabOrders holds the first lab-result audit
        /// wrapper. Both are logged when the rows are displayed, printed or written to file.
        /// </summary>
        public normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapP, alAddWrapLabOrders;
        public int age1, age2;
        public char newsletter, statements, futureAppts, validAddress, spec_only, valid_email, sex, clSpec, declinedSMS;
        /// <summary>
        /// Nullable date bounds passed positionally to getAllPatIdsReport. d1 and d2 also bound the
        /// diagnosis lookup when arraDiag is set, and drugMedRecStart/End bound both the med-record
        /// and the allergy lookups.
        /// </summary>
        public DateTime? d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, sinvoice, einvoice, sadded, eadded, slastApptDate, elastApptDate,
            drugMedRecStart, drugMedRecEnd, sday, eday, labStart, labEnd, recallStart, recallEnd,
            clSearchDateStart, clSearchDateEnd, dtComs, dtCome;
        private normeto.libs.Employee[] drs;
        public List<int> empid;
        public int[] withINS, withoutINS;
        public bool withINSOR;
        public int[] notEmpids;
        private normeto.libs.Insurance[] ins;
        public string[] billids;
        public string[] diags;
        public bool andBilling;
        /// <summary>
        /// The constructor sets sphere, cylinder and axis, and their second set, to 1000, with each
        /// matching comparison field (spheregt and so on) set to 0, so these values are in place
        /// before the caller assigns criteria.
        /// </summary>
        public decimal sphere, cylinder, axis, clrxSph, clrxCyl, clrxAxis, clrxAdd,
                       sphere2, cylinder2, axis2;
        public string clrxm, clrxs, clrxt, misc, misc2, employer, preferredcontact, occupation,
            medRecFieldValue, labCodes, labStandard, labValuesGt, labValuesLt, labFlags, zip,
            clrxDiam, clrxBC, profReferral, primaryCarePhy;
        /// <summary>
        /// A nonzero medRecField enables the med-record field filter, together with the two
        /// med-record dates, and adds a "Med Field n" column to the list.
        /// </summary>
        public int medRecField, clrxgtSph, clrxgtCyl, clrxgtAxis, clrxgtAdd, spheregt, cylindergt, axisgt,
                    spheregt2, cylindergt2, axisgt2;
        /// <summary>
        /// Shared by the report, family-merge and CCD workers; each of those starts by assigning a
        /// new BackgroundWorker here, so FormClosing cancels whichever worker was created last.
        /// </summary>
        private BackgroundWorker bw;
        /// <summary>
        /// Set by loadCompleted; FormClosing refuses to close the window until this is true.
        /// </summary>
        private bool mCompleted = false;
        /// <summary>
        /// Set by FormClosing when the user closes during the report; loadCompleted then calls
        /// Close itself.
        /// </summary>
        private bool mClosePending = false;
        private List<LOINC_Code> loincCodes;
        /// <summary>
        /// Keyed by acctid. Each value is a '|'-joined list with one "value^flag" entry per lab
        /// code, in code order, which loadCompleted splits into the Lab and Flag columns.
        /// </summary>
        private Dictionary<int, string> actualLabValues;
        /// <summary>
        /// Keyed by acctid; the value is shown in the MedRecField column.
        /// </summary>
        private Dictionary<int, string> actualMedValues;
        /// <summary>
        /// Supplied by the constructor; printLabels calls it with the list's patients and the
        /// billing-address flag.
        /// </summary>
        private printLabelEvent printLabel;
        public delegate void printLabelEvent(NORMETOAdmin admin, Patient[] p, bool preview, System.Drawing.Printing.PrinterSettings printersettings, bool printBillAddr);
        /// <summary>
        /// Supplied by the constructor; the AllScripts button calls it with the whole p array.
        /// </summary>
        private outputDrugRxEvent outputDrugRx;
        public delegate void outputDrugRxEvent(Patient[] pats, string filename, bool autoSave);
        public object drugCriteria;
        public Medication allergy;
        public bool clOrderChk, frameOrderChk;
        public DateTime? clOrders, clOrdere;
        public DateTime? frameOrders, frameOrdere;
        public bool recallDateInside, ignoreMissedCanceled;
        public bool privatePayOnly;
        /// <summary>
        /// 0 joins with admin.getNoRecalls, a positive value joins with
        /// admin.getNumRecalls(numRecall), and a negative value applies no recall-count filter.
        /// </summary>
        public int numRecall;
        public bool duplicateRecalls;
        private NORMETOAdmin admin;
        /// <summary>
        /// When true, diags are left out of the main query and applied afterwards through
        /// getPatIdsMedRecDiags, and a Diags column is shown.
        /// </summary>
        public bool arraDiag;
        public int locid;
        public normeto.libs.NORMETOAdmin.activeStatus activeStatus;
        public normeto.libs.NORMETOAdmin.deceasedStatus deceasedStatus;
        public MarketPresetCollection marketPresetColl;
        /// <summary>
        /// Set by addCorrespondanceNotes so that the popup callback addCorrNotes knows which
        /// accounts to write notes for.
        /// </summary>
        private int[] acctids;
        /// <summary>
        /// recallType of -1 skips the recall filter and 1000 accepts any recall type; noRecallType
        /// of -1 skips the other filter.
        /// </summary>
        public int recallType, noRecallType;
        public string clOrderStatus, frameOrderStatus;
        /// <summary>
        /// Separate worker for the Display Recalls button; Dispose cancels it if it is still
        /// running.
        /// </summary>
        private BackgroundWorker recallBW;
        /// <summary>
        /// Lazily loaded recall types used by getRecallName.
        /// </summary>
        private normeto.libs.RecallType[] rts;
        /// <summary>
        /// Audit wrapper from the recall lookup; doRecalls overwrites it for each account, so after
        /// the loop it holds the one from the last account read.
        /// </summary>
        private normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapPrs;
        private NORMETOListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader11;
        private Button btnOnlineFiles;
        private Button btnEmailWord;
        private Button btnPrintAllScripts;
        private Button btnPrintBillingLabels;
        private Button btnSendEmail;
        private Button btnPrintWord;
        private Button btnPrintLabels;
        private Label label1;
        private Button btnPrintToFile;
        private Button btnPrint;
        private CheckBox checkReminder;
        private Button btnMergeFamily;
        private TextBox textBox1;
        private ProgressBar progressBar1;
        private Label lblStatus;
        private Button btnSaveDataFile;
        private Button btnCopyEmail;
        private Button button2;
        private ColumnHeader columnHeader12;
        private Button buttonCCD;
        private ColumnHeader columnHeader13;
        private Button btnExportPOS;
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Stores the admin and the two callbacks, then sets the refraction defaults. The TempLog
		/// start/end entries here and in the other lifecycle methods only trace entry and exit.
		/// </summary>
		public repPage_cr(normeto.libs.NORMETOAdmin admin, printLabelEvent printLabel, outputDrugRxEvent outputDrugRx)
		{
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            this.admin = admin;
            this.printLabel = printLabel;
            this.outputDrugRx = outputDrugRx;
            // The comparison fields are set to 0 with the values at 1000 before any criteria are
            // assigned, so a caller that never sets these passes these defaults to
            // getAllPatIdsReport.
            sphere = 1000; spheregt = 0;
            cylinder = 1000; cylindergt = 0;
            axis = 1000; axisgt = 0;
            sphere2 = 1000; spheregt2 = 0;
            cylinder2 = 1000; cylindergt2 = 0;
            axis2 = 1000; axisgt2 = 0;
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
		/// <summary>
		/// Cancels a running recall worker before disposing the form; doRecalls checks
		/// CancellationPending between accounts and stops early.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (recallBW != null && recallBW.IsBusy) recallBW.CancelAsync();
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>
		/// Starts the report on a background worker so the window stays responsive; runReport does
		/// the querying and loadCompleted fills the list on the UI thread.
		/// </summary>
		private void repPage_cr_Load(object sender, EventArgs e)
		{
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            lblStatus.Text = "Searching for criteria...";
            // Centers the status label horizontally using half the form width minus half the label
            // width; changeProgressBar repeats this after each text change because the label width
            // can differ.
            lblStatus.Location = new Point(this.Width / 2 - lblStatus.Width / 2, lblStatus.Location.Y);
            bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(runReport);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loadCompleted);
            bw.ProgressChanged += new ProgressChangedEventHandler(changeProgressBar);
            bw.RunWorkerAsync();
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        /// <summary>
        /// Progress handler shared by the report, recall and CCD workers; it runs on the UI thread.
        /// The label is updated only when a string user state is supplied and differs from the
        /// current text.
        /// </summary>
        private void changeProgressBar(object sender, ProgressChangedEventArgs e)
        {
            string userState = (e.UserState as string);
            if (userState != null && lblStatus.Text != userState) lblStatus.Text = userState;
            lblStatus.Location = new Point(this.Width / 2 - lblStatus.Width / 2, lblStatus.Location.Y);
            // Every caller reports percentages between 0 and 100, which keeps this assignment
            // within the bar's default range.
            progressBar1.Value = e.ProgressPercentage;
        }
        /// <summary>
        /// Builds the account-id list in stages. The main query comes first, and each enabled
        /// filter is then combined with it through getAllPatIdsReportJoin, in a fixed order: med
        /// records, labs, diagnoses, allergies, recalls, orders, marketing. The Patient objects are
        /// loaded last. Progress goes to 30, 42, 54 and 66 along the way, then resets to 0 while
        /// patients are gathered.
        /// </summary>
        private void runReport(object sender, DoWorkEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            bw.ReportProgress(0);
            alAddWrapLabOrders = null;
            // When arraDiag is set, the main query receives an empty diagnosis array, and the
            // diagnoses are applied later through the med-record diagnosis lookup.
            string[] diagTemp = new string[0];
            if (!arraDiag) diagTemp = diags;
            actualMedValues = new Dictionary<int, string>();
            actualLabValues = new Dictionary<int, string>();
            List<int> acctids = admin.getAllPatIdsReport(age1, age2, sex, clSpec, zip, newsletter, statements, diagTemp, d1, d2, d3, d4,
                futureAppts, validAddress, withINS, withINSOR, withoutINS, d5, d6, d7, d8, spec_only, valid_email, d9, d10, billids, empid,
                notEmpids, employer, misc, misc2, sinvoice, einvoice, sadded, eadded, slastApptDate, elastApptDate, ignoreMissedCanceled,
                occupation, sphere, spheregt, cylinder, cylindergt, axis, axisgt, clrxm, clrxs, clrxt, clrxgtSph, clrxSph, clrxgtCyl, clrxCyl,
                clrxgtAxis, clrxAxis, clrxgtAdd, clrxAdd, clrxBC, clrxDiam, locid, primaryCarePhy, profReferral, andBilling, clSearchDateStart,
                clSearchDateEnd, preferredcontact, activeStatus, deceasedStatus, privatePayOnly, sphere2, spheregt2, cylinder2, cylindergt2,
                axis2, axisgt2, dtComs, dtCome, declinedSMS);

            bw.ReportProgress(30);

            // The med-record filter needs both dates plus either a drug criterion or a field
            // number. Its values are kept in actualMedValues for display.
            if (drugMedRecStart != null && drugMedRecEnd != null && (drugCriteria != null || medRecField != 0))
            {
                actualMedValues = admin.getPatIdsMedRec(drugMedRecStart, drugMedRecEnd, drugCriteria, medRecField, medRecFieldValue);
                acctids = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(acctids, actualMedValues.Keys);
            }
            bw.ReportProgress(42);
            if (!string.IsNullOrEmpty(labCodes))
            {
                // Lab codes are split on commas with empty entries dropped, while the value and
                // flag lists are split positionally to the same length. For example, labCodes
                // "A,B" with labValuesGt ",5" gives gt values [empty, "5"], so code B gets "5".
                string[] labCodesParsed = labCodes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] labValuesLtParsed = splitLabValues(labValuesLt, labCodesParsed.Length);
                string[] labValuesGtParsed = splitLabValues(labValuesGt, labCodesParsed.Length);
                string[] labValuesFlagsParsed = splitLabValues(labFlags, labCodesParsed.Length);
                List<int> acctids2 = null;
                for (int i = 0; i < labCodesParsed.Length; i++)
                {
                    //Get the lab orders for the current filter.
                    normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrapLabOrders2 = null;
                    Dictionary<int, string> labValues = EHRForm.getPatIdsWithLabResult(admin, labCodesParsed[i], labStandard, labValuesGtParsed[i], labValuesLtParsed[i],
                        labValuesFlagsParsed[i], labStart, labEnd, out alAddWrapLabOrders2);
                    //assign the appropiate lab orders added to the audit log to be displayed.  This will set up to chronologically match
                    //when it is viewed in the log.
                    if (alAddWrapLabOrders == null && alAddWrapLabOrders2 != null) alAddWrapLabOrders = alAddWrapLabOrders2;
                    else if (alAddWrapLabOrders != null && alAddWrapLabOrders2 != null && alAddWrapLabOrders2.auditLog != null)
                        ValneVo.AddRange(ref acctids2, alAddWrapLabOrders2.auditLog.acctidList);

                    // The first code's results seed actualLabValues, and each later code's results
                    // are combined with them through the join overload taking the extra true
                    // argument, which builds the "|"-separated per-code values.
                    if (i == 0)
                        actualLabValues = labValues;
                    else
                        actualLabValues = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(actualLabValues, labValues, true);
                }
                // Only accounts present in the combined lab results survive; when no code matches,
                // the key set is empty.
                acctids = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(acctids, actualLabValues.Keys);
                if (alAddWrapLabOrders != null && alAddWrapLabOrders.auditLog != null)
                {
                    ValneVo.AddRange(ref alAddWrapLabOrders.auditLog.acctidList, acctids2);
                }
            }
            bw.ReportProgress(54);

            // The post-query diagnosis filter runs only when arraDiag is set and at least one
            // diagnosis is given.
            if (diags != null && diags.Length > 0 && arraDiag)
            {
                Listt allPatIds2 = admin.getPatIdsMedRecDiags(d1, d2, diags);
                acctids = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(acctids, allPatIds2);
            }
            bw.ReportProgress(66);
            // The allergy filter uses the same date range as the drug med-record filter.
            if (allergy != null)
            {
                Listt allPatIds2 = admin.getPatIdsAllergies(drugMedRecStart, drugMedRecEnd, allergy);
                acctids = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(acctids, allPatIds2);
            }
            // Collects each distinct acctid with a recall in the date range; recallType 1000
            // accepts every recall, and any other value keeps only recalls of that type.
            if (recallType > -1)
            {
                Listt allPatIds3 = new Listt();
                normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap3 = null;
                normeto.libs.Recall[] recalls = admin.getRecalls(recallStart, recallEnd, recallDateInside, out alAddWrap3);
                for (int i = 0; i < recalls.Length; i++)
                {
                    if (recallType != 1000 && recallType != recalls[i].recall_type) continue;
                    if (!allPatIds3.Contains(recalls[i].acctid)) allPatIds3.Add(recalls[i].acctid);
                }
                acctids = NORMETOAdmin.getAllPatIdsReportJoin(acctids, allPatIds3);

            }
            // Joins with the accounts returned by getNoRecallsOfType for the chosen type.
            if (noRecallType != -1)
            {
                Listt allPatIds4 = admin.getNoRecallsOfType(noRecallType);
                acctids = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(acctids, allPatIds4);

            }
            if (numRecall == 0)
            {
                Listt allAcctid = admin.getNoRecalls();
                acctids = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(acctids, allAcctid);
            }
            else if (numRecall > 0)
            {
                Listt allAcctid = admin.getNumRecalls(numRecall);
                acctids = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(acctids, allAcctid);
            }
            if (duplicateRecalls)
            {
                Listt allAcctid = admin.getDuplicateRecalls();
                acctids = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(acctids, allAcctid);
            }
            // The order filters run only when their checkbox flag is set; the status and date
            // range go to the matching admin lookup.
            if (clOrderChk)
            {
                Listt allAcctid = admin.getContOrderIDs(clOrderStatus, clOrders, clOrdere);
                acctids = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(acctids, allAcctid);
            }
            if (frameOrderChk)
            {
                Listt allAcctid = admin.getFramePageDataIDs(frameOrderStatus, frameOrders, frameOrdere);
                acctids = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(acctids, allAcctid);
            }



            //Marketing report stuff
            if (marketPresetColl != null)
            {
                List<Market> marketList = new List<Market>();
                List<int> acctidsWithMarketing = admin.getAcctidsWithMarketing();
                List<int> acctidsNoMarketsNotPulled = NORMETOAdmin.getAcctsIdsNotInList(acctids, acctidsWithMarketing);
                //deal with cases where no marketing is getting in
                bool noMarket = false;
                List<int> acctidsNoMarketsPulled = new List<int>();
                foreach (MarketPreset preset in marketPresetColl.MarketPresetList)
                    if (preset.enabled)
                    {
                        Market mTemp = new Market(preset.marketId, preset.getValue(), preset.controlType);
                        // noMarket latches on the first enabled preset whose value is false, an
                        // empty string or -1. At that point the set-aside patients without
                        // marketing are added to the list once, before that preset's matching
                        // runs.
                        if (!noMarket)
                        {
                            Object val = mTemp.getValue();
                            if (val is bool)
                            {
                                bool bval = (bool)val;
                                if (!bval) noMarket = true;
                            }
                            else if (val is string)
                            {
                                string strVal = (string)val;
                                if (strVal.Equals("")) noMarket = true;
                            }
                            else if (val is long)
                            {
                                long lVal = (long)val;
                                if (lVal == -1) noMarket = true;
                            }

                            if (noMarket) acctidsNoMarketsPulled.AddRange(acctidsNoMarketsNotPulled);
                        }
                        admin.getMatchingMarketAcctids(mTemp, ref acctidsNoMarketsPulled);
                        
                    }
                acctids = normeto.libs.NORMETOAdmin.getAllPatIdsReportJoin(acctids, acctidsNoMarketsPulled);
            }
            // Resets the bar to 0 with new status text, because getPatients2 reports its own
            // progress through bw.
            bw.ReportProgress(0, "Gathering patients...");

            if (acctids.Count > 0)
            {
                // Loads full Patient records for the surviving ids and returns the audit wrapper,
                // which is labelled as a demographics access.
                p = admin.getPatients2(acctids.ToArray(), bw, out alAddWrapP);

                AuditLog_RecordAction.AddWrapper.set(alAddWrapP, "Patient Demographics",
                    new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }));
            }
            else p = new Patient[0];
            // The run is marked cancelled only when cancellation was requested and no patients
            // were loaded; if patients were loaded, they are still displayed.
            if (bw.CancellationPending && p.Length == 0) e.Cancel = true;

            bw.ReportProgress(100, "Loading table...");

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Export POS: writes one row per list row, in list order, with the fixed column names
        /// below to a file through Utilities.printToFile. SALES_OFFICE is always written as an
        /// empty string.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            List<Patient> pats = new List<Patient>();
            foreach (ListViewItem item in listView1.Items)
                pats.Add((Patient)item.Tag);

            //send patient demographics
            List<string[]> patientRetVals = new List<string[]>();
            string[] patCols = new string[] { "FIRST_NAME", "MIDDLE_NAME", "LAST_NAME", "GENDER", "BIRTH_DATE", "ADDRESS1",
                "ADDRESS2", "CITY", "STATE_PROVINCE", "POSTAL_CODE", "EMAIL_ADDRESS", "MOBILE_PHONE", "HOME_PHONE", "LOCID",
                "SALES_OFFICE", "ACCTID" };
            foreach (Patient pat in pats)
                patientRetVals.Add(new string[] {
                    pat.patient_first_name, pat.patient_middle_name, pat.patient_last_name, pat.patient_sex.ToString(),
                    NORMETOAdmin.displayDate(pat.birthday), pat.patient_address1, pat.patient_address2, pat.patient_city, pat.patient_state,
                    removeSub(pat.patient_zip), pat.getEmailAddress(), removeNonNumber(pat.getCellPhone()), removeNonNumber(pat.patient_home_phone),
                    pat.locid.ToString(), Convert.ToString(""), pat.acctid.ToString()
                });
            Utilities.printToFile(patCols, patientRetVals.ToArray(), "exportPOS", false);
        }

        /// <summary>
        /// Keeps at most the first five characters, so "12345-6789" becomes "12345"; null or empty
        /// input becomes an empty string.
        /// </summary>
        private string removeSub(string dat)
        {
            if (string.IsNullOrEmpty(dat)) return "";
            else if (dat.Length > 5) return dat.Substring(0, 5);
            else return dat;
        }
        /// <summary>
        /// Keeps only numeric characters and cuts the result to ten. For example, "(555) 123-4567
        /// x89" gives the twelve digits 555123456789, which are cut to "5551234567".
        /// </summary>
        private string removeNonNumber(string dat)
        {
            if (string.IsNullOrEmpty(dat)) return "";
            else
            {
                StringBuilder builder = new StringBuilder();
                foreach (char val in dat) if (Char.IsNumber(val)) builder.Append(val);
                if (builder.Length > 10) builder.Length = 10;
                return builder.ToString();
            }
        }

        /// <summary>
        /// Ctrl+Shift+Alt in the count box appends a Nickname column to the list, then writes a
        /// copy of the list where column 2 is split on commas, semicolons and spaces into one row
        /// per value. Each press adds another Nickname column to listView1 itself.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (listView1.Visible)
                if (e.Control && e.Shift && e.Alt)
                {
                    listView1.Columns.Add("Nickname");
                    foreach (ListViewItem item in listView1.Items)
                    {
                        Patient pat = (Patient)item.Tag;
                        item.SubItems.Add(pat.patient_nickname);
                    }
                    ListView newCompanies = new ListView();

                    foreach (ColumnHeader ch in listView1.Columns)
                    {
                        newCompanies.Columns.Add((ColumnHeader)ch.Clone());
                    }
                    foreach (ListViewItem org in listView1.Items)
                    {
                        string temp = org.SubItems[2].Text;
                        // A "0" or empty value is treated as empty, so the row is copied once
                        // unchanged; only two or more values produce multiple rows.
                        if (temp == "0" || temp == "") temp = "";
                        string[] values = temp.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (values.Length < 2)
                        {
                            ListViewItem newOrg = (ListViewItem)org.Clone();
                            newCompanies.Items.Add(newOrg);
                        }
                        else
                        {
                            foreach (string val in values)
                            {
                                ListViewItem newOrg = (ListViewItem)org.Clone();
                                newOrg.SubItems[2].Text = val;
                                newCompanies.Items.Add(newOrg);
                            }
                        }
                    }
                    Utilities.printToFile(newCompanies, "companies");
                }
        }

        /// <summary>
        /// Always returns an array of exactly arrayLength. Extra parts are dropped and missing
        /// slots stay null: "1,2,3" with length 2 gives ["1","2"], "1" with length 3 gives
        /// ["1",null,null], and null input gives all nulls.
        /// </summary>
        private string[] splitLabValues(string values, int arrayLength)
        {
            string[] labValues = new string[arrayLength];
            if (!string.IsNullOrEmpty(values))
            {
                string[] values2 = values.Split(new char[] { ',' });

                if (values2.Length > arrayLength)
                {
                    Array.Copy(values2, labValues, arrayLength);
                }
                else
                {
                    Array.Copy(values2, labValues, values2.Length);
                }

            }
            return labValues;
        }

        /// <summary>
        /// Runs on the UI thread after runReport finishes. It handles a pending close, appends the
        /// optional columns, builds the rows, logs the view in the audit log, and enables the
        /// action buttons.
        /// </summary>
        private void loadCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            // The worker can finish after the window has been destroyed; touching its controls
            // then would fail, so the handler returns early.
            if (IsDisposed || Disposing)
            {
                //WARNING: Method called on window after being destroyed.
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(1)"));
                return;
            }

            mCompleted = true;

            // mCompleted is already true here, so this Close passes the FormClosing check that
            // cancelled the user's earlier close.
            if (mClosePending)
            {
                Close();
                //mClosePending is set to true in the FormClosing event handler when the FormClosing is fired and the
                //report is still running.  After the report has finished the user should be able to close the window.
                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(2)"));
                return;
            }

            lblStatus.Invalidate(); progressBar1.Value = 0;
            this.Invalidate();

            // Optional columns are appended after the 13 designer columns in this order: Drug,
            // MedRecField, Diags, Allergies, then a Lab/Flag pair per code. They must exist before
            // the rows are built, because getListViewItem sizes each row by the column count.
            if (drugCriteria != null)
            {
                ColumnHeader column = new ColumnHeader();
                column.Name = "Drug";
                column.Text = "Drug";
                column.Width = 100;
                listView1.Columns.Add(column);
            }
            if (medRecField != 0)
            {
                ColumnHeader column = new ColumnHeader();
                column.Name = "MedRecField";
                column.Text = "Med Field " + medRecField.ToString();
                column.Width = 100;
                listView1.Columns.Add(column);
            }
            string diagStr = string.Empty;
            if (diags != null && diags.Length > 0)
            {
                // The joined diagnosis text is written to the Diags column, which exists only when
                // arraDiag is set.
                diagStr = string.Join(",", diags);
                if (arraDiag)
                {
                    ColumnHeader column = new ColumnHeader();
                    column.Name = "Diags";
                    column.Text = "Diags";
                    column.Width = 100;
                    listView1.Columns.Add(column);
                }
            }

            if (allergy != null)
            {
                ColumnHeader column = new ColumnHeader();
                column.Name = "Allergies";
                column.Text = "Allergies";
                column.Width = 100;
                listView1.Columns.Add(column);
            }
            listView1.BeginUpdate();
            if (!string.IsNullOrEmpty(labCodes))
            {
                string[] labCodesParsed = labCodes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Column names Lab0/Flag0, Lab1/Flag1 and so on follow the position of each code,
                // matching the positions in each actualLabValues entry.
                for (int i = 0; i < labCodesParsed.Length; i++)
                {
                    ColumnHeader labColumn = new ColumnHeader();
                    labColumn.Name = "Lab" + i.ToString();
                    labColumn.Text = "Lab " + labCodesParsed[i];
                    labColumn.Width = 100;
                    listView1.Columns.Add(labColumn);
                    labColumn = new ColumnHeader();
                    labColumn.Name = "Flag" + i.ToString();
                    labColumn.Text = "Flag";
                    labColumn.Width = 80;
                    listView1.Columns.Add(labColumn);
                }
            }
            
            
            // Both views are logged in the audit log before any row is shown; convertAndAdd2 is
            // passed the wrappers even when they are null.
            normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapP, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapLabOrders, NORMETOAdmin.DataActionType.View, "Displaying", "details in list");                        

            if (p != null)
                for (int i = 0; i < p.Length; i++)
                {
                    // The column writes below address listView1.Items[i], the row just added for
                    // p[i].
                    ListViewItem item = getListViewItem(i);
                    if (item != null) listView1.Items.Add(item);

                    //display lab data in the list view
                    int acctid = p[i].acctid;
                    if (actualLabValues != null && actualLabValues.ContainsKey(acctid))
                    {
                        // Each "|"-separated entry is "value^flag". For example, "5.2^H|7^" fills
                        // Lab0 "5.2", Flag0 "H", Lab1 "7" and Flag1 "".
                        string[] labValues = actualLabValues[acctid].Split(new char[] { '|' });
                        for (int index = 0; index < labValues.Length; index++)
                        {
                            if (listView1.Columns.ContainsKey("Lab" + index))
                            {
                                listView1.Items[i].SubItems[listView1.Columns["Lab" + index].Index].Text = labValues[index].Substring(0, labValues[index].IndexOf('^'));
                                listView1.Items[i].SubItems[listView1.Columns["Flag" + index].Index].Text = labValues[index].Substring(labValues[index].IndexOf('^') + 1);
                            }
                        }
                    }

                    if (listView1.Columns.ContainsKey("Diags")) listView1.Items[i].SubItems[listView1.Columns["Diags"].Index].Text = diagStr;
                    // Shows the allergy's free text when it has one, otherwise its generic name.
                    if (listView1.Columns.ContainsKey("Allergies")) listView1.Items[i].SubItems[listView1.Columns["Allergies"].Index].Text = (allergy.FreeText == null ? allergy.Generic : allergy.FreeText);
                    if (listView1.Columns.ContainsKey("MedRecField"))
                    {
                        if (actualMedValues != null && actualMedValues.ContainsKey(acctid))
                            listView1.Items[i].SubItems[listView1.Columns["MedRecField"].Index].Text = actualMedValues[acctid];
                    }
                    if (listView1.Columns.ContainsKey("Drug")) listView1.Items[i].SubItems[listView1.Columns["Drug"].Index].Text = drugCriteria.ToString();
                    progressBar1.Value = (i * 100) / p.Length;
                }
            listView1.EndUpdate();
            listView1.Enabled = true;
            btnPrint.Enabled = true;
            btnPrintToFile.Enabled = true;
            btnPrintWord.Enabled = true;
            btnPrintLabels.Enabled = true;
            btnSendEmail.Enabled = true;
            btnPrintBillingLabels.Enabled = true;
            btnPrintAllScripts.Enabled = true;
            btnOnlineFiles.Enabled = true;
            btnEmailWord.Enabled = true;
            btnSaveDataFile.Enabled = true;
            btnExportPOS.Enabled = true;
            // The count box shows the number of patients loaded; deletePat, sending email and
            // mergeCompleted later update it to the row count.
            if (p != null) textBox1.Text = p.Length.ToString();
            else textBox1.Text = string.Empty;
            progressBar1.Visible = false;
            lblStatus.Visible = false;
            btnCopyEmail.Enabled = true;
            button2.Enabled = true;
            btnMergeFamily.Enabled = true;
            buttonCCD.Enabled = true;
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(3)"));
        }
        /// <summary>
        /// Builds the row for p[i], or returns null when there is no item at that index. Indexes
        /// 0-12 follow the designer column order: Last, First, Email, Address 1, Address 2, City,
        /// State, Zip, Birthday, Cell Phone, Home Phone, Preferred Contact, Last Exam. Index 2 is
        /// read by the email and copy-email actions.
        /// </summary>
        private ListViewItem getListViewItem(int i)
        {
            Patient val = NORMETOArray.getItemAtIndex(p, i);
            if (val == null) return null;
            string[] arr = new string[listView1.Columns.Count];
            NORMETOArray.setValueAtIndex(arr, 0, val.patient_last_name);
            NORMETOArray.setValueAtIndex(arr, 1, val.patient_first_name);
            NORMETOArray.setValueAtIndex(arr, 2, val.getValue("AA"));
            NORMETOArray.setValueAtIndex(arr, 3, val.patient_address1);
            NORMETOArray.setValueAtIndex(arr, 4, val.patient_address2);
            NORMETOArray.setValueAtIndex(arr, 5, val.patient_city);
            NORMETOArray.setValueAtIndex(arr, 6, val.patient_state);
            NORMETOArray.setValueAtIndex(arr, 7, val.patient_zip);
            NORMETOArray.setValueAtIndex(arr, 8, NORMETOAdmin.displayDate(val.birthday));
            NORMETOArray.setValueAtIndex(arr, 9, val.getCellPhone());
            NORMETOArray.setValueAtIndex(arr, 10, val.patient_home_phone);
            NORMETOArray.setValueAtIndex(arr, 11, val.getPrefType(false));
            NORMETOArray.setValueAtIndex(arr, 12, NORMETOAdmin.displayDate(val.last_exam));
            // Columns added by loadCompleted start empty and are filled in afterwards by column
            // name.
            for (int col = 13; col < listView1.Columns.Count; col++) NORMETOArray.setValueAtIndex(arr, col, string.Empty);

            ListViewItem item = new ListViewItem(arr);
            item.Tag = val;
            return item;
        }

        /// <summary>
        /// Prints the list through CNIPrinter. The list is moved to (20,20) and widened to 800
        /// pixels while it prints, then put back. Preview or direct printing follows the ini
        /// setting. An invalid printer shows a message; other exceptions are ignored.
        /// </summary>
        private void btnPrint_Click(object sender, System.EventArgs e)
		{
            try
            {
                this.AutoScrollPosition = new Point(0, 0);

                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();

                PrintPreviewDialog p = new PrintPreviewDialog();

                CNIPrinter printer = new CNIPrinter(null, 0.85f);

                Point perviousLocation = listView1.Location;
                int prevListboxWidth = listView1.Width;
                listView1.Location = new Point(20, 20);
                listView1.Width = 800;
                printer.ct.Add(listView1);

                pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(printer.print_PrintPage);


                p.Document = pd;
                p.FormBorderStyle = FormBorderStyle.Fixed3D;
                p.SetBounds(20, 20, this.Width, this.Height);
                System.Drawing.Printing.PrinterSettings printersettings = admin.getPrinterSettings(IniSettings.GetIniValue<bool>(IniSettings.Settings.reportsUseReportPrinter));
                if (printersettings == null) return;
                // The print is recorded in the audit log only after printer settings were
                // obtained; a cancelled printer choice returns before this point.
                normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapP, NORMETOAdmin.DataActionType.Print, "Printing", "to page");
                normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapLabOrders, NORMETOAdmin.DataActionType.Print, "Printing", "to page");


                pd.PrinterSettings = printersettings;
                pd.DefaultPageSettings = printersettings.DefaultPageSettings;
                CNIPrinter.FixFPU();
                if (IniSettings.GetIniValue<bool>(IniSettings.Settings.showReportPrintPreview)) p.ShowDialog();
                else pd.Print();

                listView1.Width = prevListboxWidth;
                listView1.Location = perviousLocation;
            }
            catch (System.Drawing.Printing.InvalidPrinterException)
            {
                Utilities.showInvalidPrinterMessageBox();
            }
            catch (Exception)
            {
            }
		}

		/// <summary>
		/// The Delete key removes the selected rows from the list only; p is left unchanged, so
		/// mergeCompleted, which rebuilds from p, brings deleted rows back. The sorter is cleared
		/// first so the indexes stay stable while rows are removed.
		/// </summary>
		private void deletePat(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
                try
                {
                    this.listView1.ListViewItemSorter = null;

                    int prevIndex = 0;
                    // With more than ten rows selected, the list is hidden while rows are removed
                    // and shown again at the end.
                    if (listView1.SelectedItems.Count > 10) listView1.Visible = false;

                    listView1.SuspendLayout();

                    while (listView1.SelectedItems.Count > 0)
                    {
                        prevIndex = listView1.SelectedItems[0].Index;
                        listView1.Items.RemoveAt(prevIndex);
                    }
                    // Selects whichever row now sits at the last removed index, if that index is
                    // above 0 and still in range.
                    if (prevIndex > 0 && prevIndex < listView1.Items.Count)
                    {
                        listView1.Items[prevIndex].Selected = true;
                        listView1.SelectedItems[0].EnsureVisible();
                    }
                    listView1.ResumeLayout();
                    listView1.Visible = true;
                    textBox1.Text = listView1.Items.Count.ToString();
                }
                catch (Exception) { }
            }
		}
        /// <summary>
        /// Looks up an employee in a lazily loaded list of all employees; 0 or an unknown id
        /// returns null.
        /// </summary>
        private Employee getDoctor(int empid)
        {
            if (empid == 0) return null;
            else
            {
                if (drs == null) drs = admin.getAllEmps();
                for (int i = 0; i < drs.Length; i++)
                    if (empid == drs[i].empid) return drs[i];
            }
            return null;
        }
        /// <summary>
        /// Returns the employee's display text, or the fixed fallback text for 0 or an unknown id.
        /// </summary>
        private string getDoctorName(int empid)
        {
            if (empid == 0) return "No Primary Docotor";
            else
            {
                Employee dr = getDoctor(empid);
                if (dr != null) return dr.ToString();
            }
            return "No Primary Docotor";
        }
        /// <summary>
        /// Same lazy-cache lookup as getDoctor, over admin.getInsurances; 0 or an unknown id
        /// returns null.
        /// </summary>
        private Insurance getInsurance(int insid)
        {
            if (insid == 0) return null;
            else
            {
                if (ins == null) ins = admin.getInsurances();
                for (int i = 0; i < ins.Length; i++)
                    if (insid == ins[i].insid) return ins[i];
            }
            return null;
        }
        /// <summary>
        /// Collects the linked data for one patient's merge row: the insurances in slots 0 to 5,
        /// the employee from the patient's "u" value, and the two referral lookups, all passed to
        /// LinkedFields.getPatValues. Each call overwrites alAddWrap, so the caller receives the
        /// wrapper from getPatValues.
        /// </summary>
        private string[] getPatVals(Patient pat, string[][] pro_ref_defs, bool getPortal, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            Insurance ins1 = getInsurance(pat.getInsuranceNameWithPlan(0));
            Insurance ins2 = getInsurance(pat.getInsuranceNameWithPlan(1));
            Insurance ins3 = getInsurance(pat.getInsuranceNameWithPlan(2));
            Insurance ins4 = getInsurance(pat.getInsuranceNameWithPlan(3));
            Insurance ins5 = getInsurance(pat.getInsuranceNameWithPlan(4));
            Insurance ins6 = getInsurance(pat.getInsuranceNameWithPlan(5));
            
            Employee dr = getDoctor(pat.getIntValue("u"));
            string[] proRef = LinkedFields.getProRefInfo(pat.acctid, pat.getReferral(), pro_ref_defs, true, out alAddWrap);
            string[] docRef = LinkedFields.getProRefInfo(pat.acctid, pat.getValue(Patient.pfields.Professional_Referral), pro_ref_defs, false, out alAddWrap);
            return LinkedFields.getPatValues(pat, dr, null, 
                ins1, ins2, ins3, proRef, admin, ins4, ins5, ins6, docRef, getPortal, null, out alAddWrap);
        }
        /// <summary>
        /// Builds one merge-data row for each list row whose Tag is a Patient, so rows deleted by
        /// the user are left out. When the audit log is enabled and some acctid is above zero, one
        /// demographics audit record covering all of them is built and returned; the per-row
        /// wrappers are not kept.
        /// </summary>
        private string[][] getPatValues(bool getPortal, out normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<string[]> patientRetVals = new List<string[]>();
            string[][] pro_ref_defs = admin.readPatientDefaults();
            List<int> acctids = null;
            foreach (ListViewItem item in listView1.Items)
            {
                if (item.Tag == null || !(item.Tag is Patient)) continue;
                Patient pat = (Patient)item.Tag;
                AuditLog_RecordAction.AddWrapper alAddWrapRowTemp = null;
                patientRetVals.Add(getPatVals(pat, pro_ref_defs, getPortal, out alAddWrapRowTemp));
                if (pat.acctid > 0) ValneVo.Add(ref acctids, pat.acctid);
            }
            if (AuditLog_Status.auditLogIsEnabled() && acctids.NotNullOrEmpty())
            {
                AuditLog_RecordAction ar = new AuditLog_RecordAction(0, acctids, false, null, null,
                    "patients", //table name
                    0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, null, null);
                ar.subDataTypeList = new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics });
                ar.description = "Patient Demographics";
                alAddWrap = new AuditLog_RecordAction.AddWrapper(ar);
            }
            return patientRetVals.ToArray();
        }

        /// <summary>
        /// Opens the selected patient's main window. Exceptions, such as having no selected row,
        /// are ignored.
        /// </summary>
        private void listView1_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                Patient pat = listView1.SelectedItems[0].Tag as Patient;

                if (pat != null)
                    admin.loadMainEH(null, new loadMainEventArgs(normeto.opti.utilities.Utilities.mwtype.Patient, pat.acctid));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes the list to a file and passes both audit wrappers, skipping a null one through
        /// ValneVo.Add.
        /// </summary>
        private void btnPrintToFile_Click(object sender, System.EventArgs e)
        {
            List<AuditLog_RecordAction.AddWrapper> alAddWraps = null;
            ValneVo.Add(ref alAddWraps, alAddWrapP);
            ValneVo.Add(ref alAddWraps, alAddWrapLabOrders);

            normeto.libs.Utilities2.printToFile(listView1, "correspond", null, alAddWraps);
        }

        /// <summary>
        /// Whenever this button's Enabled changes, it is set back to btnPrint's state;
        /// loadCompleted enables btnPrint first, so both end up enabled.
        /// </summary>
        private void btnPrintToFile_EnabledChanged(object sender, System.EventArgs e)
        {
            btnPrintToFile.Enabled = btnPrint.Enabled;
        }

        private void btnPrintLabels_Click(object sender, System.EventArgs e)
        {
            printLabels(false);
        }
        /// <summary>
        /// Prints address labels, or billing-address labels when billing is true, for every list
        /// row through the printLabel callback. It then offers a correspondence note and, if the
        /// reminder box is checked, records the meaningful-use reminder measure for the same
        /// accounts.
        /// </summary>
        private void printLabels(bool billing)
        {
            if (listView1.Items.Count == 0)
            {
                MessageBox.Show("There are no Patients to Print", "No Labels to Print");
                return;
            }

            System.Drawing.Printing.PrinterSettings printersettings = admin.getPrinterSettings(IniSettings.GetIniValue<bool>(IniSettings.Settings.reportsUseReportPrinter));
            if (printersettings == null) return;
            List<Patient> pats = new List<Patient>();
            for (int i = 0; i < listView1.Items.Count; i++) pats.Add((Patient)listView1.Items[i].Tag);
            Patient[] pats2 = pats.ToArray();
            printLabel(admin, pats2, IniSettings.GetIniValue<bool>(IniSettings.Settings.showReportPrintPreview), printersettings, billing);
            int[] acctids = getAcctIds();
            addCorrespondanceNotes(acctids, string.Empty);
            if (checkReminder.Checked) admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.PatientReminders, acctids);

        }

        private void btnPrintWord_Click(object sender, System.EventArgs e)
        {
            if (listView1.Items.Count == 0)
            {
                MessageBox.Show("There are no Patients to Send Correspondence", "No Patients Selected");
                return;
            }
            string officeFilepath = admin.getOfficeFilePrompt(false);
            if (string.IsNullOrEmpty(officeFilepath)) return;
            bool getPortal = false;
            // A leading "*" on the returned path is removed and turns on the portal data in the
            // merge rows.
            if (officeFilepath.StartsWith("*"))
            {
                officeFilepath = officeFilepath.Substring(1);
                getPortal = true;
            }
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            string[][] patientRetVals = getPatValues(getPortal, out alAddWrap);

            // Paths ending in odt or ott, in any letter case, go to the OpenOffice merge; anything
            // else goes to Word.
            if (officeFilepath.EndsWith("odt", StringComparison.CurrentCultureIgnoreCase) || officeFilepath.EndsWith("ott", StringComparison.CurrentCultureIgnoreCase))
            {
                normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to OpenOffice via Mail Merge");
                new ExportToOpenOffice().sendToWord_mailMerge(officeFilepath, LinkedFields.getPatCols(), patientRetVals, normeto.libs.NORMETOAdmin.rootDir);
            }
            else
            {
                normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to Word via Mail Merge");
                new ExportToWord().sendToWord_mailMerge(officeFilepath, LinkedFields.getPatCols(), patientRetVals, normeto.libs.NORMETOAdmin.rootDir);
            }
            int[] acctids = getAcctIds();
            addCorrespondanceNotes(acctids, string.Empty);
            if (checkReminder.Checked) admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.PatientReminders, acctids);
        }


        /// <summary>
        /// Sends one message per row to the address in column 2 (the button is hidden in the
        /// designer). The server text may be "host:port"; for example "mail.host:587" gives port
        /// 587 with SSL. If the port is not a number, a message is shown and the full text is used
        /// as the host on port 25.
        /// </summary>
        private void btnSendEmail_Click(object sender, System.EventArgs e)
        {
            normeto.libs.Email em = admin.getEmailSettings();
            bool invalidAddress = false;
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress("", admin.getComp().name);
            mail.Subject = "Monthly Newsletter";
            mail.Priority = MailPriority.High;
            mail.BodyEncoding = System.Text.Encoding.ASCII;

            string server = em.server;
            int port = 25;
            int psep = server.IndexOf(":");
            if (psep != -1 && psep != server.Length - 1)
            {
                try
                {
                    port = int.Parse(server.Substring(psep + 1));
                    server = server.Substring(0, psep);
                }
                catch (Exception)
                {
                    MessageBox.Show("Problem with SMTP Syntax.  Please use format Server:Port");
                }
            }
            SmtpClient client = new SmtpClient(server);
            if (port != 25) client.Port = port;
            if (port == 465 || port == 587) client.EnableSsl = true;
            if (em.auth)
            {
                client.Credentials = new System.Net.NetworkCredential(em.username, em.password);
            }
            int count = 0;
            // A row without an address is removed, and count is decremented so the row that moves
            // into this index is checked next. The missing-address message is shown only once per
            // click, and each send failure shows its own message before the loop continues.
            while (count < listView1.Items.Count)
            {
                try
                {
                    string mail_address = listView1.Items[count].SubItems[2].Text;
                    if (mail_address == string.Empty)
                    {
                        if (!invalidAddress)
                        {
                            MessageBox.Show("1 or more of the selected patients is missing an email address. No email will be sent to this patient", "Invalid Email Address");
                            invalidAddress = true;
                        }
                        listView1.Items.RemoveAt(count);
                        count--;
                        textBox1.Text = listView1.Items.Count.ToString();
                    }
                    else
                    {
                        mail.To.Clear();
                        mail.To.Add(new MailAddress(mail_address));
                        client.Send(mail);
                        if (checkReminder.Checked)
                            admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.PatientReminders, new int[] { ((Patient)listView1.Items[count].Tag).acctid });
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show("Error: " + exc);
                }
                count++;
            }
        }

        private void btnPrintBillingLabels_Click(object sender, System.EventArgs e)
        {
            printLabels(true);
        }


        /// <summary>
        /// After confirmation, passes the whole p array, not the current list rows, to the
        /// outputDrugRx callback.
        /// </summary>
        private void btnPrintAllScripts_Click(object sender, System.EventArgs e)
        {
            DialogResult dr = MessageBox.Show("This is only needed for the free version of allscripts if you would like to send over all of your patients at once.", "Print AllScripts File", MessageBoxButtons.YesNo);
            if (dr == DialogResult.Yes) outputDrugRx(p, "allscript", false);
        }

        /// <summary>
        /// Same path handling as btnPrintWord, but always uses the Word email merge with the
        /// company name, then reminds the user to check the mail client's outbox.
        /// </summary>
        private void btnEmailWord_Click(object sender, System.EventArgs e)
        {
            if (listView1.Items.Count == 0)
            {
                MessageBox.Show("There are no Patients to Send Correspondence", "No Patients Selected");
                return;
            }
            string officeFilepath = admin.getOfficeFilePrompt(false);
            if (string.IsNullOrEmpty(officeFilepath)) return;
            bool getPortal = false;
            if (officeFilepath.StartsWith("*"))
            {
                officeFilepath = officeFilepath.Substring(1);
                getPortal = true;
            }
            AuditLog_RecordAction.AddWrapper alAddWrap;
            string[][] patientRetVals = getPatValues(getPortal, out alAddWrap);
            normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to Word via Email Merge");
            new ExportToWord().sendToWord_emailMerge(officeFilepath, LinkedFields.getPatCols(), patientRetVals, normeto.libs.NORMETOAdmin.rootDir, admin.getComp().name);
            System.Windows.Forms.MessageBox.Show("Please verify the emails are not waiting in the outbox of your mail client.");
            int[] acctids = getAcctIds();
            addCorrespondanceNotes(acctids, string.Empty);
            if (checkReminder.Checked) admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.PatientReminders, acctids);
        }

        private void btnMergeFamily_Click(object sender, System.EventArgs e)
        {
            mergeFamily();
        }
        /// <summary>
        /// Runs doMerge on a new worker assigned to bw, with the list hidden. Progress text goes to
        /// label1, and mergeCompleted rebuilds the rows.
        /// </summary>
        private void mergeFamily()
        {
            listView1.Visible = false;
            bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(doMerge);
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += new ProgressChangedEventHandler(changeProgressLabel);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(mergeCompleted);
            bw.RunWorkerAsync();
        }
        /// <summary>
        /// Shows "n% name" in the title label while merging; mergeCompleted sets the title back.
        /// </summary>
        public void changeProgressLabel(object sender, ProgressChangedEventArgs e)
        {
            label1.Text = e.ProgressPercentage.ToString() + "% " + (e.UserState == null ? "" : e.UserState.ToString());
        }
        /// <summary>
        /// Rebuilds every row from the merged p array, so earlier row deletions and any recall
        /// columns' values are lost.
        /// </summary>
        private void mergeCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            listView1.Items.Clear();
            listView1.ListViewItemSorter = null;
            normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrapP, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            for (int i = 0; i < p.Length; i++)
            {
                ListViewItem item = getListViewItem(i);
                if (item != null) listView1.Items.Add(item);
            }
            textBox1.Text = listView1.Items.Count.ToString();
            listView1.Visible = true;
            label1.Text = "Correspondence Report";
        }
        /// <summary>
        /// Keeps one patient per household. Two patients match when they share a nonzero family_id,
        /// or when all five address fields are equal ignoring case. For example, with A (age 40), B
        /// (10) and C (50) at one address, B is set inactive, C becomes "C and Family" and A is
        /// dropped, leaving only C.
        /// </summary>
        private void doMerge(object sender, DoWorkEventArgs e)
        {
            List<Patient> tempPats = new List<Patient>();
            for (int i = 0; i < p.Length; i++)
            {
                // Patients already inactive, including those set inactive by an earlier pass, are
                // never kept. This writes the active flag on the Patient objects themselves.
                if (!p[i].active) continue;
                string addr1 = p[i].patient_address1.ToUpper();
                string addr2 = p[i].patient_address2.ToUpper();
                string city = p[i].patient_city.ToUpper();
                string state = p[i].patient_state.ToUpper();
                string zip = p[i].patient_zip.ToUpper();
                int age = NORMETOAdmin.getAge(p[i].birthday);
                int family_id = p[i].family_id;
                AuditLog_RecordAction.AddWrapper alAddWrap = null;
                bw.ReportProgress(i * 100 / p.Length, p[i].getName(out alAddWrap));
                bool older = false;
                bool sameFam = false;
                for (int j = i + 1; j < p.Length; j++)
                {
                    string naddr1 = p[j].patient_address1.ToUpper();
                    string naddr2 = p[j].patient_address2.ToUpper();
                    string ncity = p[j].patient_city.ToUpper();
                    string nstate = p[j].patient_state.ToUpper();
                    string nzip = p[j].patient_zip.ToUpper();
                    int nage = NORMETOAdmin.getAge(p[j].birthday);
                    int nfamily_id = p[j].family_id;
                    // The && operators bind before ||, so the test is a shared nonzero family id
                    // or a full address match.
                    if (family_id == nfamily_id && family_id != 0 ||
                        addr1.Equals(naddr1) && addr2.Equals(naddr2) && city.Equals(ncity) && state.Equals(nstate) && zip.Equals(nzip))
                        if (nage > age) //jth person is older
                        {
                            // Finding an older match drops patient i, gives the older patient the
                            // suffix, and stops the scan; younger or equal-age matches found
                            // before that were already set inactive.
                            older = true;
                            if (!p[j].patient_last_name.EndsWith(" and Family"))
                                p[j].patient_last_name += " and Family";
                            break;
                        }
                        else //use previously searched older person
                        {
                            p[j].active = false;
                            sameFam = true;
                        }
                }
                if (sameFam)
                {
                    if (!p[i].patient_last_name.EndsWith(" and Family"))
                        p[i].patient_last_name += " and Family";
                }
                if (!older)
                    tempPats.Add(p[i]);
            }
            // p is replaced from the worker thread; mergeCompleted reads it after the worker
            // finishes.
            p = tempPats.ToArray();
        }

        private void btnOnlineFiles_Click(object sender, EventArgs e)
        {
            // Opens the online-document assignment for the listed accounts, passing diags twice,
            // and wraps the drug and lab codes as the OnlineFiles constructor expects.
            new OnlineFiles(getAcctIds(), admin, diags, diags, drugCriteria == null ? null : new string[] { drugCriteria.ToString() }, labCodes == null ? null : getStrFromLionc(labCodes));
        }
        /// <summary>
        /// Wraps the code string as two one-element rows: the codes, then an empty string.
        /// </summary>
        public string[][] getStrFromLionc(string codes)
        {
            return new string[][] { new string[] { codes }, new string[] { "" } };
        }

        /// <summary>
        /// Returns the acctids of the current rows in list order; every row Tag is cast to Patient.
        /// </summary>
        private int[] getAcctIds()
        {
            int[] acctids = new int[listView1.Items.Count];
            for (int i = 0; i < acctids.Length; i++)
                acctids[i] = ((Patient)listView1.Items[i].Tag).acctid;
            return acctids;
        }



        /// <summary>
        /// Looks up a code's description in a lazily loaded list of codes; an unknown code returns
        /// an empty string.
        /// </summary>
        private string getLabName(string code)
        {
            if (loincCodes == null) loincCodes = admin.readLoincCodes();
            for (int i = 0; i < loincCodes.Count; i++)
            {
                if (code == loincCodes[i].Code)
                    return loincCodes[i].Description;
            }
            return string.Empty;
        }
        /// <summary>
        /// Opens the note popup for the given accounts, prefilled with text. The accounts are
        /// stored in a field because the popup's button callback, addCorrNotes, receives only the
        /// sender.
        /// </summary>
        public void addCorrespondanceNotes(int[] acctids, string text)
        {
            if (acctids == null) return;
            this.acctids = acctids;
            admin_pu pu = admin_pu.find_admin_pu(admin, "Add Correspondance Note", "Add a Correspondance Note to the Patient's Files:", false,
                addCorrNotes, true);
            pu.textBox1.Text = text;
        }
        /// <summary>
        /// The sender's parent is the popup. Empty text closes it without writing anything;
        /// otherwise each acctid above zero gets one comment with the same timestamp.
        /// </summary>
        private void addCorrNotes(object sender, EventArgs e)
        {
            admin_pu p = (admin_pu)((Button)sender).Parent;
            string addStr = p.textBox1.Text;
            p.Close();
            if (addStr.Equals(string.Empty)) return;
            DateTime? dt = (DateTime?)DateTime.Now;
            for (int i = 0; i < acctids.Length; i++)
                if (acctids[i] > 0)
                    admin.createCom(new normeto.libs.Comment(0, acctids[i], dt, addStr, 'X'));
        }

        /// <summary>
        /// While the report is still running, the close is cancelled, the worker is asked to stop
        /// and the form is disabled; loadCompleted closes the window once the worker finishes.
        /// </summary>
        private void repPage_cr_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!mCompleted)
            {
                bw.CancelAsync();
                this.Enabled = false;
                e.Cancel = true;
                mClosePending = true;
            }
        }

        /// <summary>
        /// Writes the mail-merge rows to a CSV file chosen by the user, and only continues when the
        /// dialog returns OK.
        /// </summary>
        private void btnSaveDataFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.CheckPathExists = true;
            saveFileDialog.DefaultExt = ".csv";
            saveFileDialog.FileName = "dataFile.csv";
            saveFileDialog.Title = "Save Bulk Data File";
            if (DialogResult.OK.Equals(saveFileDialog.ShowDialog())) ;
            else return;
            string filePath = saveFileDialog.FileName;
            normeto.libs.AuditLog_RecordAction.AddWrapper temp;
            string[][] patientRetVals = getPatValues(false, out temp);
            normeto.libs.AuditLog_RecordAction.convertAndAdd2(temp, NORMETOAdmin.DataActionType.Copy, "Copying", "to CSV (Mail Merge) file");
            ExportToWord.CreateMailMergeDataFile(LinkedFields.getPatCols(), patientRetVals, filePath);
        }

        /// <summary>
        /// Joins the non-empty column-2 values with ";" and no trailing separator: "a@x", "" and
        /// "b@y" give "a@x;b@y". The clipboard call retries up to 10 times, 100 ms apart, before a
        /// busy clipboard shows a message.
        /// </summary>
        private void btnCopyEmail_Click(object sender, EventArgs e)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < listView1.Items.Count; i++)
                if (listView1.Items[i].SubItems[2].Text.Equals(string.Empty)) ;
                else builder.Append(listView1.Items[i].SubItems[2].Text + ";");
            if (builder.Length > 0) builder.Length--;
            try
            {
                Clipboard.SetDataObject(builder.ToString(), true, 10, 100);
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                MessageBox.Show("Clipboard already in use.", "Cannot Copy");
            }
        }

        private void checkReminder_CheckedChanged(object sender, EventArgs e)
        {
            if (checkReminder.Checked)
                MessageBox.Show("You must either Print Labels, Send to office Document, or Send to Email for this to be recorded for meaningful use.");
        }

        /// <summary>
        /// Fetches the recalls for the current rows on a separate worker. The button is hidden and
        /// the form disabled until recallsCompleted runs, so the recall columns are added only
        /// once.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            recallBW = new BackgroundWorker();

            recallBW.DoWork += new DoWorkEventHandler(doRecalls);
            recallBW.ProgressChanged += new ProgressChangedEventHandler(changeProgressBar);

            recallBW.WorkerSupportsCancellation = true;
            recallBW.WorkerReportsProgress = true;
            recallBW.RunWorkerCompleted += new RunWorkerCompletedEventHandler(recallsCompleted);
            button2.Visible = false;
            this.Enabled = false;
            listView1.Visible = false;
            progressBar1.Visible = true;
            lblStatus.Visible = false;
            recallBW.RunWorkerAsync(getAcctIds());
        }
        /// <summary>
        /// Looks up a recall type's name in a lazily loaded list; an unknown id gives "Not Found"
        /// followed by the id.
        /// </summary>
        private string getRecallName(int rtid)
        {
            if (rts == null) rts = admin.getRecallTypes();
            for (int i = 0; i < rts.Length; i++)
                if (rts[i].rtid == rtid)
                    return rts[i].name;
            return "Not Found " + rtid.ToString();
        }
        /// <summary>
        /// Starts with the first recall and switches to a later one only if that one's date is on
        /// or before today, and the current choice has no date or is dated before today and no
        /// earlier than the candidate. With today T and dates T-10, T-20, T+5, the result is T-20;
        /// with T+30, T-5 the result stays T+30.
        /// </summary>
        private PatRecall getNextRecall(PatRecall[] prs)
        {
            if (prs == null || prs.Length == 0) return null;
            if (prs.Length == 1) return prs[0];
            PatRecall val = prs[0];
            for (int i = 1; i < prs.Length; i++)
            {
                if (prs[i].date != null && prs[i].date.Value.CompareTo(DateTime.Today) != 1 &&
                (val.date == null || val.date.Value.CompareTo(DateTime.Today) == -1 && val.date.Value.CompareTo(prs[i].date.Value) != -1))
                    val = prs[i];
            }
            return val;

        }
        /// <summary>
        /// Lets the CCD worker read a list row through Control.Invoke on the UI thread.
        /// </summary>
        private delegate Patient getPatientFromListviewDelegate(ListView l, int i);
        /// <summary>
        /// Both cells are inserted at the old column count, name first and then date at the same
        /// index, so the date ends up before the name, matching the two columns added afterwards.
        /// Rows with no recalls, or left unread by a cancelled run, get empty cells.
        /// </summary>
        private void recallsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int start = listView1.Columns.Count;
            PatRecall[][] prs = (PatRecall[][])e.Result;
            normeto.libs.AuditLog_RecordAction.convertAndAdd(alAddWrapPrs, NORMETOAdmin.DataActionType.View, "Displaying Patient Recalls in list");
            for (int i = 0; i < prs.Length; i++)
            {
                PatRecall pr = getNextRecall(prs[i]);
                string name = string.Empty;
                string date = string.Empty;
                if (pr != null)
                {
                    name = getRecallName(pr.rtid);
                    date = NORMETOAdmin.displayDate(pr.date);
                }
                listView1.Items[i].SubItems.Insert(start, new ListViewItem.ListViewSubItem(listView1.Items[i], name));
                listView1.Items[i].SubItems.Insert(start, new ListViewItem.ListViewSubItem(listView1.Items[i], date));
            }
            listView1.Columns.Add("Next Recall Date");
            listView1.Columns.Add("Next Recall Type");
            progressBar1.Visible = false;
            lblStatus.Visible = false;
            listView1.Visible = true;
            this.Enabled = true;
            btnPrint.Enabled = true;
            btnPrintToFile.Enabled = true;
        }
        /// <summary>
        /// Reads each account's recalls in order until the rows are done or cancellation is
        /// requested; the array keeps one slot per row so recallsCompleted can index it like the
        /// list.
        /// </summary>
        private void doRecalls(object sender, DoWorkEventArgs e)
        {
            alAddWrapPrs = null;
            int[] acctids = (int[])e.Argument;
            PatRecall[][] prs = new PatRecall[acctids.Length][];
            for (int i = 0; !recallBW.CancellationPending && i < acctids.Length; i++)
            {
                recallBW.ReportProgress(i * 100 / acctids.Length);
                prs[i] = admin.getRecalls(acctids[i], out alAddWrapPrs);
            }
            e.Result = prs;
        }

        /// <summary>
        /// Asks for the receiving provider and the referral reason, then for a target folder. If a
        /// folder is chosen, it runs exportCCD_DoWork on a new worker assigned to bw, with the form
        /// disabled.
        /// </summary>
        private void buttonCCD_Click(object sender, EventArgs e)
        {
            repPage_cr_referringXferDialog sendDialog = new repPage_cr_referringXferDialog();
            sendDialog.ShowDialog();

            InsProvider sendToProvider = sendDialog.SendToProvider;
            string referralReason = sendDialog.Reason;            

            // Creates the folder dialog box on the client's computer so that they can
            // select the folder where the files will be exported.
            //
            FolderBrowserDialog dirDialog = new FolderBrowserDialog();
            dirDialog.ShowNewFolderButton = true;
            DialogResult result = dirDialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                string selectedFolder = dirDialog.SelectedPath;

                bw = new BackgroundWorker();

                bw.DoWork += new DoWorkEventHandler(exportCCD_DoWork);
                bw.ProgressChanged += new ProgressChangedEventHandler(changeProgressBar);
                bw.WorkerSupportsCancellation = true;

                bw.WorkerReportsProgress = true;

                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(exportCCD_RunWorkerCompleted);
                button2.Visible = false;
                this.Enabled = false;
                listView1.Visible = false;
                progressBar1.Visible = true;
                lblStatus.Visible = true;
                bw.RunWorkerAsync(new object[]{ sendToProvider, referralReason, selectedFolder });
            }
        }

        /// <summary>
        /// Writes one transition-of-care XML file per list row to the chosen folder, named
        /// LastName_FirstName_yyyyMMdd.xml, with the date left blank when there is no birthday. A
        /// failure for one patient shows a message and moves on to the next; an argument error is
        /// only logged.
        /// </summary>
        private void exportCCD_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                object[] args = (object[])e.Argument;
                if (args.Length < 3) throw new ApplicationException("Invalid Aurguments sent to method.");
                InsProvider sendToProvider = (InsProvider)args[0];
                string reason = args[1].ToString();
                string path = args[2].ToString();

                int count = listView1.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        Patient pat = getPatientFromListview(listView1, i);

                        int update = ((i * 100) / count);
                        // Reports at least 1 percent, with the patient's last name shown as the
                        // status text.
                        bw.ReportProgress(update > 1 ? update : 1, pat.patient_last_name);

                        int empid = pat.getPrimaryDrEmpid();
                        ccdWrapper cwrap = new ccdWrapper(pat.acctid, NORMETOAdmin.Admin.getEmployee(empid));
                        string file = string.Join("_", new string[] { pat.patient_last_name, pat.patient_first_name, (pat.birthday != null ? pat.birthday.Value.ToString("yyyyMMdd") : string.Empty)});

                        AuditLog_RecordAction.AddWrapper alAddWrap = null;
                        POCD_MT000040ClinicalDocument ccdDoc = cwrap.getCCDTransitionOfCare(sendToProvider, reason, out alAddWrap);
                        normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "in CCD to file");
                        normeto.libs.NORMETOAdmin.Serialize2(ccdDoc, path + "\\" + file + ".xml");
                    }
                    catch (Exception exception)
                    {
                        Logger.MessageBoxShow("Error:" + exception);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.WriteError(exception);
            }
        }

        /// <summary>
        /// Called from the worker thread; when a marshalling call is needed, it re-runs itself on
        /// the UI thread through Invoke and returns that result.
        /// </summary>
        private Patient getPatientFromListview(ListView l, int i)
        {
            if (l.InvokeRequired)
                return (Patient)l.Invoke(new getPatientFromListviewDelegate(getPatientFromListview), new object[] { l, i });

            return (Patient)listView1.Items[i].Tag;
        }

        /// <summary>
        /// Restores the list and re-enables the form after the export; the recall button stays
        /// hidden.
        /// </summary>
        private void exportCCD_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            progressBar1.Visible = false;
            lblStatus.Visible = false;
            listView1.Visible = true;
            this.Enabled = true;
            btnPrint.Enabled = true;
            btnPrintToFile.Enabled = true;
        }

        /// <summary>
        /// Designer layout. Every action button starts disabled until loadCompleted enables it,
        /// btnSendEmail starts hidden, and btnExportPOS is wired to button1_Click. The column
        /// AddRange order sets the indexes that getListViewItem fills.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_cr));
            this.btnOnlineFiles = new System.Windows.Forms.Button();
            this.btnEmailWord = new System.Windows.Forms.Button();
            this.btnPrintAllScripts = new System.Windows.Forms.Button();
            this.btnPrintBillingLabels = new System.Windows.Forms.Button();
            this.btnSendEmail = new System.Windows.Forms.Button();
            this.btnPrintWord = new System.Windows.Forms.Button();
            this.btnPrintLabels = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnPrintToFile = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.checkReminder = new System.Windows.Forms.CheckBox();
            this.btnMergeFamily = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnSaveDataFile = new System.Windows.Forms.Button();
            this.listView1 = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.btnCopyEmail = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.buttonCCD = new System.Windows.Forms.Button();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.btnExportPOS = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOnlineFiles
            // 
            this.btnOnlineFiles.BackColor = System.Drawing.Color.Navy;
            this.btnOnlineFiles.Enabled = false;
            this.btnOnlineFiles.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOnlineFiles.ForeColor = System.Drawing.Color.White;
            this.btnOnlineFiles.Location = new System.Drawing.Point(20, 12);
            this.btnOnlineFiles.Name = "btnOnlineFiles";
            this.btnOnlineFiles.Size = new System.Drawing.Size(104, 46);
            this.btnOnlineFiles.TabIndex = 88;
            this.btnOnlineFiles.Text = "Assign Online Document";
            this.btnOnlineFiles.UseVisualStyleBackColor = false;
            this.btnOnlineFiles.Click += new System.EventHandler(this.btnOnlineFiles_Click);
            // 
            // btnEmailWord
            // 
            this.btnEmailWord.BackColor = System.Drawing.Color.Navy;
            this.btnEmailWord.Enabled = false;
            this.btnEmailWord.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEmailWord.ForeColor = System.Drawing.Color.White;
            this.btnEmailWord.Location = new System.Drawing.Point(130, 12);
            this.btnEmailWord.Name = "btnEmailWord";
            this.btnEmailWord.Size = new System.Drawing.Size(137, 23);
            this.btnEmailWord.TabIndex = 89;
            this.btnEmailWord.Text = "Email with office";
            this.btnEmailWord.UseVisualStyleBackColor = false;
            this.btnEmailWord.Click += new System.EventHandler(this.btnEmailWord_Click);
            // 
            // btnPrintAllScripts
            // 
            this.btnPrintAllScripts.BackColor = System.Drawing.Color.Navy;
            this.btnPrintAllScripts.Enabled = false;
            this.btnPrintAllScripts.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintAllScripts.ForeColor = System.Drawing.Color.White;
            this.btnPrintAllScripts.Location = new System.Drawing.Point(273, 35);
            this.btnPrintAllScripts.Name = "btnPrintAllScripts";
            this.btnPrintAllScripts.Size = new System.Drawing.Size(130, 24);
            this.btnPrintAllScripts.TabIndex = 91;
            this.btnPrintAllScripts.Text = "Print AllScripts File";
            this.btnPrintAllScripts.UseVisualStyleBackColor = false;
            this.btnPrintAllScripts.Click += new System.EventHandler(this.btnPrintAllScripts_Click);
            // 
            // btnPrintBillingLabels
            // 
            this.btnPrintBillingLabels.BackColor = System.Drawing.Color.Navy;
            this.btnPrintBillingLabels.Enabled = false;
            this.btnPrintBillingLabels.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintBillingLabels.ForeColor = System.Drawing.Color.White;
            this.btnPrintBillingLabels.Location = new System.Drawing.Point(700, 36);
            this.btnPrintBillingLabels.Name = "btnPrintBillingLabels";
            this.btnPrintBillingLabels.Size = new System.Drawing.Size(184, 23);
            this.btnPrintBillingLabels.TabIndex = 94;
            this.btnPrintBillingLabels.Text = "Print Billing Address Labels";
            this.btnPrintBillingLabels.UseVisualStyleBackColor = false;
            this.btnPrintBillingLabels.Click += new System.EventHandler(this.btnPrintBillingLabels_Click);
            // 
            // btnSendEmail
            // 
            this.btnSendEmail.BackColor = System.Drawing.Color.Navy;
            this.btnSendEmail.Enabled = false;
            this.btnSendEmail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSendEmail.ForeColor = System.Drawing.Color.White;
            this.btnSendEmail.Location = new System.Drawing.Point(20, 35);
            this.btnSendEmail.Name = "btnSendEmail";
            this.btnSendEmail.Size = new System.Drawing.Size(104, 23);
            this.btnSendEmail.TabIndex = 79;
            this.btnSendEmail.Text = "Send Email";
            this.btnSendEmail.UseVisualStyleBackColor = false;
            this.btnSendEmail.Visible = false;
            this.btnSendEmail.Click += new System.EventHandler(this.btnSendEmail_Click);
            // 
            // btnPrintWord
            // 
            this.btnPrintWord.BackColor = System.Drawing.Color.Navy;
            this.btnPrintWord.Enabled = false;
            this.btnPrintWord.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintWord.ForeColor = System.Drawing.Color.White;
            this.btnPrintWord.Location = new System.Drawing.Point(130, 36);
            this.btnPrintWord.Name = "btnPrintWord";
            this.btnPrintWord.Size = new System.Drawing.Size(137, 23);
            this.btnPrintWord.TabIndex = 90;
            this.btnPrintWord.Text = "Print with office";
            this.btnPrintWord.UseVisualStyleBackColor = false;
            this.btnPrintWord.Click += new System.EventHandler(this.btnPrintWord_Click);
            // 
            // btnPrintLabels
            // 
            this.btnPrintLabels.BackColor = System.Drawing.Color.Navy;
            this.btnPrintLabels.Enabled = false;
            this.btnPrintLabels.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintLabels.ForeColor = System.Drawing.Color.White;
            this.btnPrintLabels.Location = new System.Drawing.Point(741, 12);
            this.btnPrintLabels.Name = "btnPrintLabels";
            this.btnPrintLabels.Size = new System.Drawing.Size(143, 23);
            this.btnPrintLabels.TabIndex = 93;
            this.btnPrintLabels.Text = "Print Address Labels";
            this.btnPrintLabels.UseVisualStyleBackColor = false;
            this.btnPrintLabels.Click += new System.EventHandler(this.btnPrintLabels_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(399, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(194, 19);
            this.label1.TabIndex = 85;
            this.label1.Text = "Correspondence Report";
            // 
            // btnPrintToFile
            // 
            this.btnPrintToFile.BackColor = System.Drawing.Color.Navy;
            this.btnPrintToFile.Enabled = false;
            this.btnPrintToFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintToFile.ForeColor = System.Drawing.Color.White;
            this.btnPrintToFile.Location = new System.Drawing.Point(890, 36);
            this.btnPrintToFile.Name = "btnPrintToFile";
            this.btnPrintToFile.Size = new System.Drawing.Size(86, 24);
            this.btnPrintToFile.TabIndex = 96;
            this.btnPrintToFile.Text = "Print to File";
            this.btnPrintToFile.UseVisualStyleBackColor = false;
            this.btnPrintToFile.EnabledChanged += new System.EventHandler(this.btnPrintToFile_EnabledChanged);
            this.btnPrintToFile.Click += new System.EventHandler(this.btnPrintToFile_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.BackColor = System.Drawing.Color.Navy;
            this.btnPrint.Enabled = false;
            this.btnPrint.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrint.ForeColor = System.Drawing.Color.White;
            this.btnPrint.Location = new System.Drawing.Point(890, 12);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(86, 24);
            this.btnPrint.TabIndex = 95;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // checkReminder
            // 
            this.checkReminder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkReminder.AutoSize = true;
            this.checkReminder.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkReminder.Location = new System.Drawing.Point(503, 555);
            this.checkReminder.Name = "checkReminder";
            this.checkReminder.Size = new System.Drawing.Size(201, 20);
            this.checkReminder.TabIndex = 91;
            this.checkReminder.Text = "Sending Patient Reminders";
            this.checkReminder.UseVisualStyleBackColor = true;
            this.checkReminder.CheckedChanged += new System.EventHandler(this.checkReminder_CheckedChanged);
            // 
            // btnMergeFamily
            // 
            this.btnMergeFamily.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMergeFamily.BackColor = System.Drawing.Color.Navy;
            this.btnMergeFamily.Enabled = false;
            this.btnMergeFamily.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMergeFamily.ForeColor = System.Drawing.Color.White;
            this.btnMergeFamily.Location = new System.Drawing.Point(28, 555);
            this.btnMergeFamily.Name = "btnMergeFamily";
            this.btnMergeFamily.Size = new System.Drawing.Size(360, 23);
            this.btnMergeFamily.TabIndex = 90;
            this.btnMergeFamily.Text = "Merge Patients With Same Address Or Linked Together";
            this.btnMergeFamily.UseVisualStyleBackColor = false;
            this.btnMergeFamily.Click += new System.EventHandler(this.btnMergeFamily_Click);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(864, 552);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(100, 26);
            this.textBox1.TabIndex = 89;
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(194, 298);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(605, 23);
            this.progressBar1.TabIndex = 92;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(315, 269);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(358, 19);
            this.lblStatus.TabIndex = 93;
            this.lblStatus.Text = "Status";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStatus.UseMnemonic = false;
            // 
            // btnSaveDataFile
            // 
            this.btnSaveDataFile.BackColor = System.Drawing.Color.Navy;
            this.btnSaveDataFile.Enabled = false;
            this.btnSaveDataFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveDataFile.ForeColor = System.Drawing.Color.White;
            this.btnSaveDataFile.Location = new System.Drawing.Point(273, 11);
            this.btnSaveDataFile.Name = "btnSaveDataFile";
            this.btnSaveDataFile.Size = new System.Drawing.Size(108, 24);
            this.btnSaveDataFile.TabIndex = 92;
            this.btnSaveDataFile.Text = "Save Data File";
            this.btnSaveDataFile.UseVisualStyleBackColor = false;
            this.btnSaveDataFile.Click += new System.EventHandler(this.btnSaveDataFile_Click);
            // 
            // listView1
            // 
            this.listView1.AllowSortByColumn = true;
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader10,
            this.columnHeader7,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader8,
            this.columnHeader13,
            this.columnHeader9,
            this.columnHeader11,
            this.columnHeader12});
            this.listView1.Enabled = false;
            this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(16, 65);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(960, 480);
            this.listView1.TabIndex = 13;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.deletePat);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Last";
            this.columnHeader1.Width = 83;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "First";
            this.columnHeader10.Width = 67;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Email";
            this.columnHeader7.Width = 72;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Address 1";
            this.columnHeader2.Width = 148;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Address 2";
            this.columnHeader3.Width = 105;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "City";
            this.columnHeader4.Width = 150;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "State";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Zip";
            this.columnHeader6.Width = 84;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Birthday";
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Home Phone";
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Preferred Contact";
            this.columnHeader11.Width = 44;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Last Exam";
            // 
            // btnCopyEmail
            // 
            this.btnCopyEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCopyEmail.BackColor = System.Drawing.Color.Navy;
            this.btnCopyEmail.Enabled = false;
            this.btnCopyEmail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCopyEmail.ForeColor = System.Drawing.Color.White;
            this.btnCopyEmail.Location = new System.Drawing.Point(394, 555);
            this.btnCopyEmail.Name = "btnCopyEmail";
            this.btnCopyEmail.Size = new System.Drawing.Size(99, 23);
            this.btnCopyEmail.TabIndex = 97;
            this.btnCopyEmail.Text = "Copy Email";
            this.btnCopyEmail.UseVisualStyleBackColor = false;
            this.btnCopyEmail.Click += new System.EventHandler(this.btnCopyEmail_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button2.BackColor = System.Drawing.Color.Navy;
            this.button2.Enabled = false;
            this.button2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(733, 555);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(108, 25);
            this.button2.TabIndex = 98;
            this.button2.Text = "Display Recalls";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // buttonCCD
            // 
            this.buttonCCD.BackColor = System.Drawing.Color.Navy;
            this.buttonCCD.Enabled = false;
            this.buttonCCD.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCCD.ForeColor = System.Drawing.Color.White;
            this.buttonCCD.Location = new System.Drawing.Point(409, 35);
            this.buttonCCD.Name = "buttonCCD";
            this.buttonCCD.Size = new System.Drawing.Size(160, 24);
            this.buttonCCD.TabIndex = 99;
            this.buttonCCD.Text = "Export EHR Summaries";
            this.buttonCCD.UseVisualStyleBackColor = false;
            this.buttonCCD.Click += new System.EventHandler(this.buttonCCD_Click);
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Cell Phone";
            // 
            // btnExportPOS
            // 
            this.btnExportPOS.BackColor = System.Drawing.Color.Navy;
            this.btnExportPOS.Enabled = false;
            this.btnExportPOS.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportPOS.ForeColor = System.Drawing.Color.White;
            this.btnExportPOS.Location = new System.Drawing.Point(649, 12);
            this.btnExportPOS.Name = "btnExportPOS";
            this.btnExportPOS.Size = new System.Drawing.Size(86, 24);
            this.btnExportPOS.TabIndex = 100;
            this.btnExportPOS.Text = "Export POS";
            this.btnExportPOS.UseVisualStyleBackColor = false;
            this.btnExportPOS.Click += new System.EventHandler(this.button1_Click);
            // 
            // repPage_cr
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(992, 590);
            this.Controls.Add(this.btnExportPOS);
            this.Controls.Add(this.buttonCCD);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnCopyEmail);
            this.Controls.Add(this.btnSaveDataFile);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.checkReminder);
            this.Controls.Add(this.btnMergeFamily);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.btnOnlineFiles);
            this.Controls.Add(this.btnEmailWord);
            this.Controls.Add(this.btnPrintAllScripts);
            this.Controls.Add(this.btnPrintBillingLabels);
            this.Controls.Add(this.btnSendEmail);
            this.Controls.Add(this.btnPrintWord);
            this.Controls.Add(this.btnPrintLabels);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnPrintToFile);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "repPage_cr";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Correspondence Report";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.repPage_cr_FormClosing);
            this.Load += new System.EventHandler(this.repPage_cr_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}
