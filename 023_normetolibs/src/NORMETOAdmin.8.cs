using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;

using NORMETO.VSP.Interface;
using VelteRix;
using normeto.opti.utilities;
using static normeto.libs.MU.Data;

namespace normeto.libs
{
    public partial class NORMETOAdmin : IAdmin
    {
        /// <summary>
        /// Gets a list of patients with Exams in a specific date range.
        /// </summary>
        /// <returns></returns>
        public FramePageData[] getFramePageData(DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Passes acctid 0 with false as the fifth argument. The acctid overload passes the
            // given acctid with true, and getFramePageDataVW passes 0 with true.
            return Data.getFramesPage(0, sdate, edate, null, false, out alAddWrap);
        }

        public FramePageData[] getFramePageData(int? acctid, DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFramesPage(acctid, sdate, edate, null, true, out alAddWrap);
        }

        public FramePageData[] getFramePageData2(int? acctid, int? locid, DateTime? sdate, DateTime? edate, string status, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFramesPage2(acctid, locid, sdate, edate, status, out alAddWrap);
        }

        public List<int> getFramePageDataIDs(string status, DateTime? sdate, DateTime? edate)
        {
            return Data.getFramesPageIDs(status, sdate, edate);
        }

        public FramePageData[] getFramePageDataExpected(DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFramesPageExpected(0, sdate, edate, null, false, out alAddWrap);
        }

        public FramePageData[] getFramePageDataDispensed(DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFramePageDataDispensed(sdate, edate, out alAddWrap);
        }

        /// <summary>
        /// Gets Exam informaton, including front desk information using stored procedures in CDB
        /// </summary>
        /// <returns></returns>
        public FramePageData[] getFramePageDataVW(DateTime? sday, DateTime? eday, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFramesPage(0, sday, eday, null, true, out alAddWrap);
        }

        /// <summary>
        /// Gets a list of frame transactions.
        /// </summary>
        /// <returns></returns>
        public Trans[] getFrameTrans(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFrameTrans(d1, d2, out alAddWrap);
        }

        /// <summary>
        /// Gets a list of patients, with the info we need when loading a frm
        /// </summary>
        /// <returns></returns>
        public List<int> getPatientsByDate(DateTime date)
        {
            return Data.getPatientsByDate(date);
        }

        public HCFA_data[] getHCFA_data(int invoiceid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getHCFA_data(invoiceid, null, null, out alAddWrap);
        }

        /// <summary>
        /// Gets one HCFA_data instance that matches the *invoiceid*
        /// and *insid*
        /// </summary>
        /// <param name="invoiceid">
        /// </param>
        /// <param name="insid">
        /// </param>
        /// <returns>
        /// null   -- no recoord found
        /// other  -- single match record found
        /// exception -- more than one match found
        /// </returns>
        public HCFA_data getHCFA_data(int invoiceid, int insid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getHCFA_data(invoiceid, insid, out alAddWrap);
        }

        public HCFA_data[] getHCFA_data(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Passes -1 as the invoice id together with a date range. The invoiceid overload above
            // passes null dates instead.
            return Data.getHCFA_data(-1, d1, d2, out alAddWrap);
        }

        public HCFA_print[] getHCFA_print(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // d2 must have a value, because .Value throws InvalidOperationException on null; d1
            // may be null and is passed on as is. The end date passed on is one day later than the
            // one given, so an end of March 5 goes to the data layer as March 6.
            d2 = d2.Value.AddDays(1);
            return Data.getHCFA_print(0, 0, d1, d2, out alAddWrap);
        }
       
        public HCFA_print[] getHCFA_print(int invoiceid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // A missing insurance id goes as null here, while the date-range overload passes 0 for
            // both ids.
            return Data.getHCFA_print(invoiceid, null, null, null, out alAddWrap);
        }

        public HCFA_print[] getHCFA_print(int invoiceid, int insid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getHCFA_print(invoiceid, insid, null, null, out alAddWrap);
        }

        public int getHCFAmaxbatchid()
        {
            return Data.getHCFAmaxbatchid();
        }

        public Help_Log[] getHelpLog()
        {
            return Help_Log.getHelpLog();
        }

        public string getINIData(INI_FID_Types fid)
        {
            // Defaults to useCbean false and no external database.
            return getINIData(fid, false, null);
        }

        public string getINIData(INI_FID_Types fid, bool useCbean, NORMETO_SSH_DB.ExternalDB? externalDb)
        {
            return Data.getINIdata((int)fid, useCbean, externalDb);
        }

        public string getINIData(int fid)
        {
            return Data.getINIdata(fid);
        }

        /// <summary>
        /// Returns an array, where each element is the ini data matching the fids of the same index in the input array fids.
        /// </summary>
        public string[] getINIDataFromMultiple(INI_FID_Types[] fids)
        {
            // Cast<int> unboxes each enum value to its underlying int. Index i of the result holds
            // the data for fids[i].
            return Data.getINIdataFromMultiple(fids.Cast<int>().ToArray());
        }

        public Insurance getFirstInsuranceWithPayerTypeCode(string payerTypeCode)
        {
            return Data.getFirstInsuranceWithPayerTypeCode(payerTypeCode);
        }

        public long getInsBalance(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getInsBalance(acctid, out alAddWrap);
        }

        public List<Patient> getPatientsMatchingPhoneNumber(string phoneNumber)
        {
            return Data.getPatientsMatchingPhoneNumber(phoneNumber);
        }

        public long getInsBalPatient(int insid, int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return Data.getInsBalPatient(insid, acctid, out alAddWrapList);
        }

        public long getInsPaid(int insid, int acctid, DateTime? sdate, DateTime? edate) // params are nullable, default for DateTime? is null
        {
            return Data.getInsPaid(insid, acctid, sdate, edate);
        }

        // this fcn returns an array of two images: the first index is the first card, and the second is the second card.
        // if an image isn't retrieved from CDB, the corresponding index is null.
        public Image[] getInsCard(int acctid, int index, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // The list starts null and is only built up through ValneVo.Add by ref. The same
            // temp wrapper is reused for both data calls.
            alAddWrapList = null;
            Image[] imgarray = new Image[2];
            // i takes the card store positions 1 and 2 that are passed to the data layer. Position
            // i lands in slot i - 1, so position 1 fills index 0.
            for (int i = 1; i < 3; i++)
            {
                AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
                File f = Data.getFileLastIndex(acctid, index, i, File.splitTableType.InsCard, out alAddWrapTemp);
                ValneVo.Add(ref alAddWrapList, alAddWrapTemp);
                byte[] b = null;

                if (f != null)
                {
                    // Any table value other than -1, including -2, is read through getFileData
                    // with the InsCard split type.
                    if (f.table == -1) // -2 -- mysql  -- -1 means legacy stored-in-mysql data
                    {
                        b = Data.getInsCard(acctid, index, i, out alAddWrapTemp);
                        ValneVo.Add(ref alAddWrapList, alAddWrapTemp);
                    }
                    else
                    {
                        b = Data.getFileData(f, File.splitTableType.InsCard, out alAddWrapTemp);
                        ValneVo.Add(ref alAddWrapList, alAddWrapTemp);
                    }
                }

                // A missing File record, a null byte array or a zero-length byte array all leave
                // that slot null.
                if (b != null)
                {
                    if (b.Length > 0)
                    {
                        // The MemoryStream is never disposed. An Image made by Image.FromStream
                        // needs its stream open for as long as the image lives. Bytes that are not
                        // a readable image make FromStream throw ArgumentException, and that is
                        // not caught here.
                        imgarray[i - 1] = Image.FromStream(new System.IO.MemoryStream(b));
                        // Tag holds the File record the bytes were read from.
                        imgarray[i - 1].Tag = f;
                    }
                }
            }
            return imgarray;
        }

        public File getFileLastIndex(int acctid, int misc, int storeloc, File.splitTableType type, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getFileLastIndex(acctid, misc, storeloc, type, out alAddWrap);
        }

       

        /// <summary>
        /// Gets a list of insid's from the database for current patient
        /// </summary>
        /// <returns></returns>
        public int[] getInsFromPat(int acctid)
        {
            return Data.getInsFromPat(acctid);
        }

        public int[] getInsFromPat(int acctid, DateTime? sday, DateTime? eday)
        {
            return Data.getInsFromPat(acctid, sday, eday);
        }

        public TransIns[] getTransInsFromPat(int? acctid, int? locid, DateTime? sday, DateTime? eday)
        {
            return Data.getTransInsFromPat(acctid, locid, sday, eday);
        }

        /// <summary>
        /// Get list of Insight files
        /// </summary>
        public string[] getInsightFiles()
        {
            return Data.getInsightFiles();
        }

        /// <summary>
        /// Get list of Insight files
        /// </summary>
        public List<InsightFile> getInsightFileList(bool getMd5 = false)
        {
            return Data.getInsightFileList(getMd5);
        }

        /// <summary>
        /// Load one insurance company
        /// </summary>
        public Insurance getInsurance(int insid)
        {
            return Data.getIns(insid);
        }

        public Insurance getInsurance(string name)
        {
            return Data.getIns(name);
        }

        public Insurance getIns_eclImwIds(string eclImwCompId, string eclImwPlanId)
        {
            return Data.getIns_eclImwIds(eclImwCompId, eclImwPlanId);
        }

        public Insurance getIns_mi7Ids(string mi7CompId, string mi7PlanId)
        {
            return Data.getIns_mi7Ids(mi7CompId, mi7PlanId);
        }

        /// <summary>
        /// Load all Insurance company
        /// </summary>
        public Insurance[] getInsurances()
        {
            return Data.getInsurances(true);
        }

        public Insurance[] getInsurances(bool activeonly, int? limit = null, bool select_eclImwInsCompId = false, string eclImwInsCompId = null)
        {
            return Data.getInsurances(activeonly, limit, select_eclImwInsCompId, eclImwInsCompId);
        }

        public Insurance[] getInsurancesActiveAndDeleted()
        {
            return Data.getInsurances(false);
        }

        public string[] getInsuranceTabs()
        {
            // Returns element 13 of the array from getPatientDefaults(false), so it depends on the
            // order of that array.
            return getPatientDefaults(false)[13];
        }

        /// <summary>
        /// Loads a Frame_Log object and a new log entry in frame_log.
        /// </summary>
        /// <returns></returns>
        public Frame_Log[] getInventoryLog(int fpid, int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getInventoryLog(fpid, acctid, out alAddWrap);
        }

        public Invoice getInvoice(int invoiceid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getInvoice(invoiceid, out alAddWrap);
        }

        public Invoice_View getInvoiceView(int locid)
        {
            return Data.getInvoiceView(locid);
        }

        public Invoice_View[] getInvoiceViews()
        {
            return Data.getInvoiceViews();
        }

        public Invoice getInvoiceWithTrans(int invoiceid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return Data.getInvoiceWithTrans(invoiceid, out alAddWrapList);
        }

        public Invoice[] getInvs(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            // Transactions are loaded here (trans true). getInvsNoTrans passes false, and neither
            // asks for quotes.
            return Data.getInvoices(new int[] { acctid }, false, null, null, true, false, null, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        public Invoice[] getInvs(int acctid, bool trans, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            return Data.getInvoices(new int[] { acctid }, false, null, null, trans, false, null, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        public Invoice[] getInvs(int acctid, bool trans, bool quotes, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            return Data.getInvoices(new int[] { acctid }, false, null, null, trans, quotes, null, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        public Invoice[] getInvoices(int acctid, DateTime? d, bool trans, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            return getInvoices(new int[] { acctid }, d, trans, null, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        public Invoice[] getInvoices(int acctid, DateTime? startDate, DateTime? endDate, bool trans, bool getQuotes, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            // An acctid below 1 passes a null account list here, not a one-element array. The
            // ignoreAuditLog overload below always wraps acctid, whatever its value.
            return Data.getInvoices(acctid < 1 ? null : new int[] { acctid }, true, startDate, endDate, trans, getQuotes, null, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        public Invoice[] getInvoices(int acctid, DateTime? startDate, DateTime? endDate, bool trans, bool getQuotes, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            return Data.getInvoices(new int[] { acctid }, true, startDate, endDate, trans, getQuotes, ignoreAuditLog, null, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        public Invoice[] getInvoices2(int[] acctids, bool trans, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            // Quotes are not requested and no BackgroundWorker is passed.
            return getInvoices(acctids, null, trans, false, null, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        public Invoice[] getInvoices(int[] acctids, DateTime? d, bool trans, BackgroundWorker bw, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            return getInvoices(acctids, d, trans, false, bw, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        public Invoice[] getInvoices(int[] acctids, DateTime? d, bool trans, bool getQuotes, BackgroundWorker bw, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            // The second argument is false here and true in the overloads that take a start and
            // end date.
            return Data.getInvoices(acctids, false, d, null, trans, getQuotes, bw, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        public Invoice[] getInvs(DateTime? dt1, DateTime? dt2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;

            // If either bound is missing, this returns an empty array and leaves alAddWrap null,
            // without calling the data layer.
            if (dt1 == null || dt2 == null) return new Invoice[0];

            // Bounds given in reverse order are swapped, so the data layer always receives the
            // earlier date first.
            if (dt2 < dt1)
                return Data.getInvs(dt2, dt1, out alAddWrap);
            else
                return Data.getInvs(dt1, dt2, out alAddWrap);
        }

        public Invoice[] getInvsNoTrans(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapInvTrans, out AuditLog_RecordAction.AddWrapper alAddWrapInvTransP)
        {
            return Data.getInvoices(new int[] { acctid }, false, null, null, false, false, null, out alAddWrapInv, out alAddWrapInvTrans, out alAddWrapInvTransP);
        }

        /// <summary>
        /// Gets a list of manufacturers (not row object, for combo box)
        /// by searching cnimanufacturers or cnilabs table. Label tables are set through setTableLabel.
        /// </summary>
        /// <returns></returns>
        public List<Manufacturer> getManLabVens(string table)
        {
            return Data.getManLabVens(table);
        }

        public Manufacturer getLab(int manid)
        {
            Manufacturer lab = Data.getManLabVen("cnilabs", manid);
            // Only a record that was found gets tagged. Labs read from cnilabs get type 2, and
            // getMan uses 1.
            if (lab != null)
                lab.type = 2;
            return lab;
        }

        public string getLabContactNum(string name)
        {
            return Data.getLabContactNum(name);
        }

        public string[] getLabs()
        {
            return Data.getLabVen("cnilabs");
        }

        public DateTime? getLastExamDate(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getLastExamDate(acctid, out alAddWrap);
        }

        public Invoice getLastInvoice(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap, string[] withBillCodes = null, DateTime? priorToDate = null)
        {
            return Data.getLastInvoice(acctid, out alAddWrap, withBillCodes, priorToDate);
        }

        // returns the exact invoice when given an invoice number - possibly an old invoice..... usually need to break up full invoice num
        public Invoice[] getLastInvoiceNum(int acctid, DateTime? d, int invnum, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return Data.getLastInvoiceNum(acctid, d, invnum, out alAddWrapList);
        }

        public MedComp getLastMedComp(int acctid, DateTime? dt, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getLastMedComp(acctid, dt, out alAddWrap);
        }

        public MedComp getLastMedCompRX(int acctid, DateTime? dt, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getLastMedCompRX(acctid, dt, out alAddWrap);
        }

        /// <summary>
        /// Gets a list of medcomps, all xmls are strings in the list
        /// </summary>
        /// <returns></returns>
        public List<string> getMedCompXMLs(int acctid)
        {
            return Data.getMedCompXMLs(acctid);
        }

        /// <summary>
        /// Gets a list of doctors who performed the selected exam type
        /// </summary>
        /// <returns>list of empids</returns>
        public List<int> getEmpidListForMcs(int acctid, DateTime? startDate, DateTime? endDate)
        {
            return Data.getEmpidListForMcs(acctid, startDate, endDate);
        }
        
        public struct LetterMod
        {
            public string title;
            public string type;
            public string text;
            public int nextpos;
            public int lastmod;
        }

        public normeto.libs.LetterMod[] getLetterMod()
        {
            return Data.getLetterMod();
        }

        /// <summary>
        /// Gets patients in a family. can be multiple families.
        /// </summary>
        /// <returns></returns>
        public Pat[] getLinkedPats(int family_id, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getLinkedPats(family_id, out alAddWrap);
        }

        /// <summary>
        /// Gets patients in a family. can be multiple families.
        /// </summary>
        /// <returns></returns>
        public Pat[] getLinkedPats(int family_id, int ignoreAcctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getLinkedPats(family_id, ignoreAcctid, out alAddWrap);
        }

        /// <summary>
        /// get Machine, return rows
        /// </summary>
        /// <returns></returns>
        public Machine getMachine(int macid)
        {
            return Data.getMachine(macid);
        }

        /// <summary>
        /// Gets list of all machines
        /// </summary>
        /// <returns></returns>
        public Machine[] getMachines()
        {
            return Data.getAllMachines();
        }

        public Manufacturer getMan(int manid)
        {
            Manufacturer man = Data.getMan(manid);
            // Manufacturers get type 1, and getLab uses 2.
            if (man != null)
                man.type = 1;
            return man;
        }

        public string[] getManufacturers()
        {
            return Data.getMans();
        }

        public MedComp[] getMedComp(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedComp(acctid, false, out alAddWrap);
        }

        public MedComp[] getMedComp(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {            
            return Data.getMedComp(acctid, ignoreAuditLog, out alAddWrap);
        }

        public MedComp[] getMedComp(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getMedComp(d1, d2, out alAddWrap);
        }

        public MedComp[] getMedComp(DateTime? d1, DateTime? d2, int empid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {            
            return Data.getMedComp(0, d1, d2, empid, out alAddWrap);
        }

        public MedComp[] getMedComp(bool? complete, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Passes acctid 0, no dates and empid -1. The overloads that take no empid also pass
            // -1 down.
            return Data.getMedComp(0, null, null, -1, complete, out alAddWrap);
        }

        public MedComp getMedComp(int acctid, DateTime? d, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getMedComp(acctid, d, out alAddWrap);
        }

        public MedComp[] getMedComp(int acctid, DateTime? start, DateTime? end, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedComp(acctid, start, end, false, out alAddWrap);
        }

        public MedComp[] getMedComp(int acctid, DateTime? start, DateTime? end, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedComp(acctid, start, end, -1, ignoreAuditLog, out alAddWrap);
        }

        public MedComp[] getMedComp(int acctid, DateTime? start, DateTime? end, int empid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedComp(acctid, start, end, empid, false, out alAddWrap);
        }

        public MedComp[] getMedComp(int acctid, DateTime? start, DateTime? end, int empid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {            
            return Data.getMedComp(acctid, start, end, empid, ignoreAuditLog, out alAddWrap);
        }

        public List<FieldWrapper> getMedCompValues(int acctid, string tname, DateTime? d1, DateTime? d2, int empid, bool? complete, List<int> fidList, List<int> typeList, bool allData, bool ignoreAuditLog, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedCompValues(acctid, tname, d1, d2, empid, complete, fidList, null, typeList, allData, ignoreAuditLog, appDataCont, out alAddWrap);
        }

        public List<FieldWrapper> getMedCompValues(int acctid, string tname, DateTime? d1, DateTime? d2, int empid, bool? complete, List<int> fidList, string fidAppend, List<int> typeList, bool allData, bool ignoreAuditLog, AppDataContainer_ValvaRel appDataCont, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {            
            return Data.getMedCompValues(acctid, tname, d1, d2, empid, complete, fidList, fidAppend, typeList, allData, ignoreAuditLog, appDataCont, out alAddWrap);
        }

        /// <summary>
        /// Gets a list of medcomps
        /// </summary>
        /// <returns></returns>
        public MedComp[] getMedCompRX(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getMedCompRX(acctid, out alAddWrap);
        }
        
        /// <summary>
        /// Gets a list of medcomps
        /// </summary>
        /// <returns></returns>
        public MedComp[] getMedCompRX(DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getMedCompRX(d1, d2, out alAddWrap);
        }
        
        public MedComp getMedCompRX(int acctid, DateTime? d, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getMedCompRX(acctid, d, out alAddWrap);
        }

        public MedComp[] getMedCompRX(int acctid, DateTime? d1, DateTime? d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getMedComp(acctid, d1, d2, out alAddWrap);
        }

        /// <summary>
        /// Gets a list of comments for one exam.
        /// </summary>
        /// <returns></returns>
        public Comment[] getMedComs(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Only type 'M' comments are requested.
            return Data.getComments(acctid, new char[] { 'M' }, out alAddWrap);
        }

        /// <summary>
        /// Gets a list of comments for one patient and exam.
        /// </summary>
        /// <returns></returns>
        public Comment[] getMedPerCorComs(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getComments(acctid, new char[] { 'M', 'C', 'N', 'X' }, out alAddWrap);
        }

        /// <summary>
        /// Gets a list of comments for one patient and exam.
        /// </summary>
        /// <returns></returns>
        public void getMedPerCorComs(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap, out Comment[] mcoms, out Comment[] pcoms, out Comment[] xcoms)
        {
            // Comments for all four types are fetched in one call and split here. 'C' and 'N' both
            // go to pcoms.
            List<Comment> coms = Data.getComments(acctid, new char[] { 'M', 'C', 'N', 'X' }, out alAddWrap).ToList();
            mcoms = coms.Where(c => c.type == 'M').ToArray();
            pcoms = coms.Where(c => c.type == 'C' || c.type == 'N').ToArray();
            xcoms = coms.Where(c => c.type == 'X').ToArray();
        }

        /// <summary>
        /// Boolean value, true if comments exist in the Exam folder, medical records folder, patient correspondence folder, or patient notes folder
        /// </summary>
        public bool hasComments(int acctid)
        {
            return Data.hasComments(acctid, null, null);
        }

        /// <summary>
        /// Boolean value, true if comments exist in the Exam folder, medical records folder, patient correspondence folder, or patient notes folder
        /// </summary>
        public bool hasComments(int acctid, DateTime? sdate, DateTime? edate)
        {
            return Data.hasComments(acctid, sdate, edate);
        }

        /// <summary>
        /// Gets a list of images. Files have paths that start with \\ if they are stored on the network.
        /// </summary>
        /// <returns></returns>
        public File[] getMedRecImage(int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            return getMedRecImage(acctid, false, out alAddWrapList);
        }

        /// <summary>
        /// Gets a list of images. Files have paths that start with \\ if they are stored on the network.
        /// </summary>
        /// <returns></returns>
        public File[] getMedRecImage(int acctid,  bool ignoreBinaries, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {

            // alAddWrapList collects the wrapper from the file listing plus one wrapper for each
            // file whose data is loaded.
            alAddWrapList = null;
            AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;

            File[] imgarray = Data.getFiles(acctid, File.splitTableType.medImages, out alAddWrapTemp);
            ValneVo.Add(ref alAddWrapList, alAddWrapTemp);
            
            // With ignoreBinaries set, this method returns the File records without loading their
            // data.
            if (!ignoreBinaries)
            {
                for (int i = 0; i < imgarray.Length; i++)
                {
                    // getMedRecImage(File) returns the same object it was given. This assignment
                    // therefore keeps each slot's record and only fills in its data.
                    imgarray[i] = getMedRecImage(imgarray[i], out alAddWrapTemp);
                    ValneVo.Add(ref alAddWrapList, alAddWrapTemp);
                }
            }
            return imgarray;
        }

        /// <summary>
        /// Gets one image.
        /// <param name="acctid"></param>
        /// <param name="fid"></param>
        /// </summary>
        public File getMedRecImage(int acctid, int fid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            AuditLog_RecordAction.AddWrapper alAddWrapTemp = null;
            File ss = Data.getFileInfo(acctid, fid, File.splitTableType.medImages, out alAddWrapTemp);
            // When no record is found, this returns null and alAddWrap stays null.
            if (ss == null) return null;
            else return getMedRecImage(ss, out alAddWrap);
        }

        public File getMedRecImage(File f, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // f must not be null. The record is changed in place, and that same object is
            // returned.
            alAddWrap = null;

            if (f.table == -1)   // -2 -- mysql  -- -1 means legacy stored-in-mysql data
            {
                File oldMedRecFile = Data.getMedRecImage(f.acctid, f.misc, out alAddWrap);
                // If no legacy record is found, f.data keeps whatever it held before.
                if (oldMedRecFile != null)
                    f.data = oldMedRecFile.data;
            }
            else
                f.data = Data.getFileData(f, File.splitTableType.medImages, out alAddWrap);

            return f;
        }

        #region Convert

        /// <summary>
        /// Converts appropriate string into a DateTime?, if it can't convert to a datetime, returns null.
        /// </summary>
        public static DateTime? convertToDateTime(string datetimestring)
        {
            DateTime dt = DateTime.MinValue;

            // The return value of TryParse is ignored. When parsing fails, TryParse sets dt to
            // DateTime.MinValue, and the checks below turn that into null. Parsing uses the
            // current culture.
            DateTime.TryParse(datetimestring, out dt);
            
            // these check that dt was changed
            if (DateTime.MaxValue <= dt) return null;
            else if (DateTime.MinValue >= dt) return null;
            
            // A string that parses to exactly DateTime.MinValue or DateTime.MaxValue also comes
            // back as null.
            return dt;
        }

        /// <summary>
        /// This fcn takes cents and converts it into dollars.
        /// </summary>
        public static decimal convertToDollars(long cents)
        {
            // The division is done in float, and the float-to-decimal cast keeps at most seven
            // significant digits. Only amounts within that range come back as written, for example
            // 12345 cents gives 123.45.
            float v = (cents / 100f);

            return (decimal)v;
        }

        /// <summary>
        /// This fcn takes dollars and turns it into cents, there might be potential for loss of accuracy?
        /// </summary>
        public static long convertToCents(long dollars)
        {
            // Arithmetic is unchecked by default, so dollars beyond long.MaxValue / 100 wrap
            // around and do not throw.
            return dollars * 100;
        }

        public static long convertToCents(decimal dollars)
        {
            // Decimal to long truncates toward zero: 12.349 gives 1234 and -12.349 gives -1234. A
            // result outside the long range throws OverflowException.
            return (long)(dollars * 100);
        }

        public static long convertToCents(int dollars)
        {
            // The 100L makes the multiply happen in long. So int.MaxValue dollars gives
            // 214748364700 and does not overflow int.
            return dollars * 100L;
        }

        public static long convertToCents(double dollars)
        {
            // Truncate drops the fraction toward zero after scaling, so 19.999 gives 1999.
            return (long)Math.Truncate(dollars * 100);
        }

        public static long getMoneyValue(string temp)
        {
            return BasicUtilities.getMoneyValue(temp);
        }

        /// <summary>
        /// Gets the next exam date in a list of exams starting with the most recent valid medcomp
        /// this is to make problem medcomps skippable
        /// If first valid exam not up to date, get the latest valid one up to date
        /// </summary>
        public DateTime? getNextExam(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getNextExam(acctid, out alAddWrap);
        }

        private static float getNum(string temp)
        {
            // This reads the leading number of the string: digits with at most one '.', stopping
            // at the first other character or at a second dot. "12.5kg" gives 12.5 and "1.2.3"
            // gives 1.2. "abc" and "-5" give 0, because a non-digit at index 0 returns 0. Null or
            // empty input gives 0.
            if (!string.IsNullOrEmpty(temp))
            {
                try
                {
                    char[] tempchar = temp.ToCharArray();
                    bool dot = false;
                    for (int i = 0; i < tempchar.Length; i++)
                    {
                        if (!char.IsDigit(tempchar[i]))
                        {
                            if (tempchar[i] == '.')
                            {
                                // A second dot found at i == 1 means the string began "..", so
                                // there is no digit to parse.
                                if (dot)
                                    if (i == 1)
                                        return 0;
                                    else
                                        return float.Parse(temp.Substring(0, i));
                                else
                                    dot = true;
                            }
                            else
                                if (i == 0)
                                    return 0;
                                else
                                    return float.Parse(temp.Substring(0, i));
                        }
                    }
                    // float.Parse reads with the current culture. Any exception, such as the one
                    // for "." alone, is logged and 0 is returned.
                    return float.Parse(temp);
                }
                catch (Exception e)
                {
                    Logger.WriteError(e);
                }
            }
            return 0;
        }


        #endregion

    }
}
