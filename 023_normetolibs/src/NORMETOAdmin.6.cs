/*
 * Implements part of the admin facade: syncing an rslip's procedures and diagnoses to external
 * billing handlers, create and delete commands, static display formatters, and lookups for alerts,
 * employees, referring providers, frames and invoices. The external sync loads the stored rslip by
 * account id and diffs its procedure and diagnosis lists against the incoming one, then calls add,
 * update or remove on the handler for each difference. Most commands first write a user-log entry
 * through addUserLog and then delegate to the Data layer. deleteRslip calls the sync before
 * Data.deleteRslip, so the stored rslip can still be read when the diff runs. The formatters are
 * static and need no instance state, while the lookups read through Data or Admin.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NORMETO.VSP;
using NORMETO.VSP.Interface;
using System.Xml.Xsl;
using System.Windows.Forms;
using normeto.opti.utilities;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Windows;
using System.IO;
using System.Net.NetworkInformation;
using System.Web.Services.Description;
using System.Security.Cryptography;
using System.Web;
using System.ComponentModel;
using static normeto.libs.HL7Service;
using static normeto.libs.NORMETOAdmin;
using System.Xml.Serialization;
using ImportZenvedexUPCCD;


namespace normeto.libs
{
    public partial class NORMETOAdmin : IAdmin
    {

        #region External basebilling handlers

        /// <summary>
        /// Compares procedures and diagnoses of the rslip against database state, and calls the external billing
        /// handlers for added, updated, and removed entries.
        /// </summary>
        /// <param name="rs">The rslip calls to be updated.</param>
        private void sendRslipToExternal(Rslip rs)
        {
            // Both catch blocks end the method, so no handler exception reaches the caller. In
            // deleteRslip the database delete still runs after a failed sync.
            try
            {
                // The bulk handler gets the whole rslip with no diffing. If both handlers are
                // configured, both run, bulk first.
                if (this.getExternalBulkBillingHandler() != null)
                {
                    this.getExternalBulkBillingHandler().updateDiagnosisCode(rs);
                    this.getExternalBulkBillingHandler().updateBillingCode(rs);
                }
                if (this.getExternalBillingHandler() != null)
                {
                    AuditLog_RecordAction.AddWrapper alAddWrapGetRs = null;
                    // The stored copy is read by acctid, and its audit wrapper is not used
                    // further. If no stored rslip comes back, toInterfaceProcedures and
                    // toInterfaceDiagnosis return empty lists, so every incoming entry is treated
                    // as new.
                    Rslip savedrs = this.getRslip(rs.acctid, out alAddWrapGetRs);
                    List<ExternalBillingProcedure> savedProcedures = toInterfaceProcedures(savedrs);
                    List<ExternalBillingProcedure> newProcedures = toInterfaceProcedures(rs);
                    // First pass: for each incoming procedure, find stored entries with the same
                    // procedure code. A code with no match is added. A match whose quantity or
                    // modifiers differ is updated with the incoming values.
                    foreach (ExternalBillingProcedure newProc in newProcedures)
                    {
                        bool toBeAdded = true;
                        foreach (ExternalBillingProcedure oldProc in savedProcedures)
                        {
                            // Matching uses the procedure code alone. If the stored list holds the
                            // same code twice and both differ, updateBillingCode is called once
                            // per stored match.
                            if (oldProc.procedureCode.Equals(newProc.procedureCode))
                            {
                                toBeAdded = false;
                                // Example: stored code X1 with quantity 1 and incoming X1 with
                                // quantity 2 gives one updateBillingCode with quantity 2. Same
                                // quantity and modifiers means no call at all.
                                if (!oldProc.quantity.Equals(newProc.quantity) ||
                                    !NORMETOArray.areEqual(oldProc.procedureCodeModifiers, newProc.procedureCodeModifiers))
                                {
                                    this.getExternalBillingHandler().updateBillingCode(newProc);
                                }
                            }
                        }
                        if (toBeAdded)
                            this.getExternalBillingHandler().addBillingCode(newProc);
                    }
                    // Second pass: any stored code that no longer appears among the incoming
                    // procedures is removed. The stored object is passed, so the handler gets the
                    // old quantity and modifiers.
                    foreach (ExternalBillingProcedure oldProc in savedProcedures)
                    {
                        bool toBeRemoved = true;
                        foreach (ExternalBillingProcedure newProc in newProcedures)
                        {
                            if (oldProc.procedureCode.Equals(newProc.procedureCode))
                                toBeRemoved = false;
                        }
                        if (toBeRemoved)
                            this.getExternalBillingHandler().removeBillingCode(oldProc);
                    }
                    // Diagnoses are diffed the same way but by code only, and there is no update
                    // path. A changed description on an unchanged code produces no handler call.
                    List<ExternalBillingDiagnosis> savedDiag = toInterfaceDiagnosis(savedrs);
                    List<ExternalBillingDiagnosis> newDiag = toInterfaceDiagnosis(rs);
                    foreach (ExternalBillingDiagnosis newDx in newDiag)
                    {
                        bool toBeAdded = true;
                        foreach (ExternalBillingDiagnosis savedDx in savedDiag)
                        {
                            if (savedDx.diagnosisCode.Equals(newDx.diagnosisCode))
                            {
                                toBeAdded = false;
                            }
                               
                            
                        }
                        if (toBeAdded)
                            this.getExternalBillingHandler().addDiagnosisCode(newDx);
                    }
                    foreach (ExternalBillingDiagnosis savedDx in savedDiag)
                    {
                        bool toBeRemoved = true;
                        foreach (ExternalBillingDiagnosis newDx in newDiag)
                        {
                            if (savedDx.diagnosisCode.Equals(newDx.diagnosisCode))
                                toBeRemoved = false;
                        }
                        if (toBeRemoved)
                            this.getExternalBillingHandler().removeDiagnosisCode(savedDx);
                    }
                }
            
            }
            catch (ApplicationException mex)
            {
                // An ApplicationException has its message shown and is written to the error log.
                // Any other exception is only passed to the message-box overload.
                Logger.MessageBoxShow(mex.Message);
                Logger.WriteError(mex);
            }
            catch (Exception ex)
            {
                Logger.MessageBoxShow(ex);
            }
        }
        /// <summary>
        /// Converts the diagnosis codes to the interface format.
        /// </summary>
        /// <param name="rs">The bills.</param>
        public List<ExternalBillingDiagnosis> toInterfaceDiagnosis(Rslip rs)
        {
            // A null rslip yields an empty list. The caller's diff relies on this when no stored
            // copy exists.
            List<ExternalBillingDiagnosis> ret = new List<ExternalBillingDiagnosis>();
            if (rs == null)
                return ret;

            // Each row from getDiags holds the code at index 0 and the description at index 1.
            // Every produced entry carries the rslip's acctid.
            string[][] diags = rs.getDiags();
            for (int a = 0; a < diags.Length; a++)
            {
                ExternalBillingDiagnosis exdiag = new ExternalBillingDiagnosis();
                exdiag.diagnosisCode = diags[a][0];
                exdiag.description = diags[a][1];
                exdiag.acctid = rs.acctid;
                ret.Add(exdiag);
            }
            return ret;

        }
        /// <summary>
        /// Converts rslip procedures to a list suitable for the external interface.
        /// </summary>
        /// <param name="rs">The rslip call to convert.</param>
        public List<ExternalBillingProcedure> toInterfaceProcedures(Rslip rs)
        {

            // A null rslip yields an empty list, the same contract as toInterfaceDiagnosis.
            List<ExternalBillingProcedure> ret = new List<ExternalBillingProcedure>();
            if (rs == null)
                return ret;

            // Each bill row holds the bill id at index 0, UPC text at index 2, quantity at index 4
            // and comma-separated modifiers at index 5. Indexes 4 and 5 are read only when the row
            // is long enough.
            string[][] bills = rs.getBills();
            // The billing catalog is fetched once per call and searched linearly for every row. A
            // null result is replaced with an empty array so the search loop still runs safely.
            Billing[] billings = this.getBills(false);
            if (billings == null)
                billings = new Billing[0];
            Billing bs = null;
            foreach (string[] temparr in bills)
            {
                bs = null;
                string billid = temparr[0];
                if (billid != null)
                {
                    // The loop has no break, so when two catalog entries share a bill id the later
                    // one wins.
                    for (int x = 0; x < billings.Length; x++)
                    {
                        if (string.Equals(billings[x].billid, billid))
                            bs = billings[x];
                    }
                }
                // An unknown or null bill id falls back to a blank Billing. The procedure code,
                // default modifier and quantity then come from that empty object.
                if (bs == null)
                    bs = new Billing();

                string disp = bs.description;
                string price = NORMETOAdmin.displayMoney(bs.get_default_price(), false);
                if (bs.frame) // if billid is an upc, and description is frame, then:
                {
                    long upc = 0;
                    long.TryParse(temparr[2], out upc); // get the text in upc
                    if (upc != 0)
                    {
                        Frame f = this.getFrame(upc.ToString(), true);
                        if (f == null) // if you cant find upc in db, price = 0
                        {
                            price = "0.00";
                            disp = bs.description + " UPC:" + upc + " ";
                        }
                        else
                        {
                            price = NORMETOAdmin.displayMoney(f.sprice, false); // if you find upc in db, price = db price
                            if (f.name == null)
                                f.name = "";
                            disp = bs.description + " UPC:" + upc + " " + f.name;
                        }
                    }
                }
                ExternalBillingProcedure exprocedure = new ExternalBillingProcedure();
                // The procedure code comes from the catalog entry's CPT, not from the row's bill
                // id.
                exprocedure.procedureCode = bs.get_CPT();
                string modifiers = "";
                // Modifiers are taken only when the row has at least six entries. A null entry is
                // filled with the catalog's default modifier and written back into the row array
                // before use.
                if (temparr.Length > 5) {
                    if (temparr[5] == null)
                        temparr[5] = bs.get_Modifier();
                    modifiers = temparr[5];
                }
                if (!string.IsNullOrEmpty(modifiers))
                    exprocedure.procedureCodeModifiers = modifiers.Split(',');
                string quant = "";
                // Quantity comes from index 4 when present, with null normalised to "" and written
                // back into the row. An empty value then falls back to the catalog quantity.
                if (temparr.Length > 4)
                {
                    if (temparr[4] == null)
                        temparr[4] = "";
                    quant = temparr[4];
                }
                if (quant.Equals(""))
                    quant = bs.quant.ToString();
                if (!quant.Equals(""))
                {
                    int q = 0;
                    // Example: row quantity "" with catalog quantity 3 becomes "3", which parses
                    // to 3. Text that fails to parse leaves quantity at its default value.
                    if (Int32.TryParse(quant, out q))
                        exprocedure.quantity = q;
                }
                exprocedure.acctid = rs.acctid;
                ret.Add(exprocedure);
            }
            return ret;
        }
        #endregion
        #region commands

        #region create
        public bool createTrans(Trans t)
        {
            // Passes through Data.createTrans's boolean result without logging, unlike
            // createTransP.
            if (this.Data.createTrans(t))
                return true;
            else
                return false;
        }

        public int createTransP(TransP t)
        {
            // This overload always writes the user-log entry.
            return createTransP(t, true);
        }

        public int createTransP(TransP t, bool enableUserLogging)
        {
             if (enableUserLogging)
             {
                 // The log line joins the formatted day, cashier id, description, invoice id,
                 // insurance id, and the sum of patient and insurance balance formatted by
                 // displayMoney.
                 this.addUserLog(15, (int)UserLogActionList.ActionTypes.ADD_TRANSACTION, displayDate(t.day) + " empid:" + t.cashierid + " " + t.getDesc() + " inv:" + t.invoiceid + " insid:" + t.insid + " " + displayMoney(t.pat_bal + t.ins_bal), 2, t.acctid);
             }
             // The log entry is written before the insert, so a failed insert still leaves a log
             // line.
             int results = this.Data.createTransP(t);
            // The patient's last-paid date is updated only for money transactions that are neither
            // transfers nor voided and have a nonzero patient balance. This runs before the result
            // check, so it happens even when the insert returned below 1.
            if (!t.isTransfer() && !t.isVoided() && t.isMoney() && t.pat_bal != 0)
                    this.Data.updatePatLastPaid(t.acctid, t.day, true);
            // A result below 1 is returned unchanged and t.transid is left as it was. Otherwise
            // the new id is stored on t and also returned.
            if (results < 1)
                return results;
            else
            {
                t.transid = results;
                return results;
            }
        }
        
        public bool createInventoryItem(InventoryClass f)
        {
            // A zero cniframeid is logged as an add and any other value as an add-edit. Both cases
            // go to the same createMisc call.
            if (f.cniframeid == 0) 
                this.addUserLog(17, (int)UserLogActionList.ActionTypes.ADD, f.UpcNum + " " + f.name + " " + f.getQuant(1), 1, 0);
            else
                this.addUserLog(17, (int)UserLogActionList.ActionTypes.ADD_EDIT, f.UpcNum + " " + f.name + " " + f.getQuant(1), 1, 0);
            return this.Data.createMisc(f);
        }

            

        public bool createVen(Manufacturer man)
        {
            
            // A zero manid is logged as an add, anything else as an add-edit.
            if (man.manid == 0)
                this.addUserLog(22, (int)UserLogActionList.ActionTypes.ADD, man.name, 2, 0);
            else
                this.addUserLog(22, (int)UserLogActionList.ActionTypes.ADD_EDIT, man.name, 2, 0);
            // type is forced to 3 before the write, overwriting any value the caller set. The row
            // is written to the "cnivendors" table through the shared createManVenLab path.
            man.type = 3;
            return this.Data.createManVenLab("cnivendors", man);
        }
        #endregion

        #region delete
        public bool deleteAlert(Alert a)
        {
            this.addUserLog(28, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, a.text, 3, a.acctid);
            return this.Data.deleteAlert(a);
        }

        public bool deleteBill(string billid)
        {
            this.addUserLog(18, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, billid, 3, 0);
            return this.Data.deleteBill(billid);
        }

        public bool deleteContactOrder(ContactOrder co)
        {
            this.addUserLog(24, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, co.fpid.ToString(), 3, co.acctid);
            // Contact-order deletions are also recorded in the contact log for the same fpid and
            // account.
            addContactLog(co.fpid, co.acctid, 8, "deleted");
            return this.Data.deleteContactOrder(co);
        }

        public bool deleteDiagCode(DiagCode dc)
        {
            this.addUserLog(25, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, dc.code + " " + dc.diag, 3, 0);
            return this.Data.deleteDiagCode(dc);
        }

        public bool deleteDiagCodes(DiagCode.diagType codeType)
        {
            // Removes every code of the given type in one call. The log records "Replace all
            // codes" instead of individual codes.
            this.addUserLog(25, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, "Replace all codes", 3, 0);
            return this.Data.deleteDiagCodes(codeType);
        }

        public bool setEmpActive(int empid, bool activeStatus)
        {
            // Lives with the deletes but only toggles the flag. The log detail shows the employee
            // id and the new status.
            this.addUserLog(6, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, empid + " status:" + activeStatus, 3, 0);
            return this.Data.setEmpActive(empid, activeStatus);
        }

        public bool deleteFrame(int cniframeid, bool isDeleted)
        {
            int status = (int)UserLogActionList.ActionTypes.CHANGED_DELETED; 
            // isDeleted true is logged as REMOVED_SENT and false as CHANGED_DELETED. The flag
            // itself is passed to Data unchanged.
            if (isDeleted)
                status = (int)UserLogActionList.ActionTypes.REMOVED_SENT;
            this.addUserLog(16, status, cniframeid.ToString(), 2, 0);
            return this.Data.deleteFrame(cniframeid, isDeleted);
        }

        public bool deleteFramePageData(FramePageData fpd)
        {
            this.addUserLog(20, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, fpd.fpid.ToString(), 2, fpd.acctid);
            return this.Data.deleteFramePageData(fpd);
        }

        public bool deleteIns(int insid)
        {
            this.addUserLog(19, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, insid.ToString(), 3, 0);
            // Insurance is not removed. Its status is flipped to true here, and activateIns flips
            // it back with false.
            return this.Data.changeInsuranceStatus(insid,true);
        }
        public bool activateIns(int insid)
        {
            this.addUserLog(19, (int)UserLogActionList.ActionTypes.UNDELETED, insid.ToString(), 3, 0);
            return this.Data.changeInsuranceStatus(insid, false);
        }

        public bool deleteLab(int manid)
        {
            this.addUserLog(23, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, manid.ToString(), 3, 0);
            return this.Data.deleteLab(manid);
        }

       

        public bool deleteMachines()
        {
            // Clears machine records without writing a user-log entry.
            return this.Data.deleteMachines();
        }

        public bool deleteMan(int manid)
        {
            this.addUserLog(21, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, manid.ToString(), 3, 0);
            return this.Data.deleteMan(manid);
        }

        public bool deleteMan(int type, int manid)
        {
            this.addUserLog(21, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, manid.ToString(), 3, 0);
            return this.Data.deleteMan(type, manid);
        }

        public bool deleteMedRecImage(File f)
        {
            this.addUserLog(11, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, f.fid.ToString(), 3, f.acctid);
            // The image row is not deleted. storeLocationOnly is set to 1 on the caller's object
            // and only the store-location field is updated.
            f.storeLocationOnly = 1;
            return this.Data.updateFileStoreLoc(f.fid, f.table, f.storeLocationOnly, File.splitTableType.medImages);
        }
        public bool deletePatPhoto(File f)
        {
            this.addUserLog(4, (int)UserLogActionList.ActionTypes.UNLINKED, f.fid.ToString(), 3, f.acctid);
            // A table value of -1 deletes the photo by account id. Any other value deletes the
            // file row by fid in the given split table. The log entry is written first either way.
            if (f.table == -1)
                return this.Data.deletePatPhoto(f.acctid);
            else
                return this.Data.deleteFile(f.fid, f.table, File.splitTableType.patPhoto);
        }
        public bool deletePatFile(int fid, int acctid, int tbl, string fileName)
        {
            // Unlike the other deletes, this logs only after a successful delete. Example: fid 12
            // with "scan.pdf" logs "12;deleted file (scan.pdf)", and an empty name logs just "12".
            bool res = this.Data.deleteFile(fid, tbl, File.splitTableType.patFile);
            if (res)
            {
                StringBuilder SBuilder = new StringBuilder();
                if (!String.IsNullOrEmpty(fileName))
                    SBuilder.Append(";deleted file (" + fileName + ")");
                this.addUserLog(10, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, fid.ToString() + SBuilder.ToString(), 3, acctid);
            }
            return res;
        }
        public bool updatePatPhoto(File f)
        {
            // Logged as a link, the counterpart of the unlink in deletePatPhoto.
            this.addUserLog(4, (int)UserLogActionList.ActionTypes.LINKED, f.fid.ToString(), 2, f.acctid);
            return this.Data.updateFileData(f, File.splitTableType.patPhoto);
        }
        public bool updatePatInsCard(File f)
        {
            // Stores insurance-card file data without a user-log entry.
            return this.Data.updateFileData(f, File.splitTableType.InsCard);
        }
        public bool deletePostLetter(int index)
        {
            this.addUserLog(30, (int)UserLogActionList.ActionTypes.REMOVED_SENT, index.ToString(), 3, 0);
            return this.Data.deletePostLetter(index);
        }

        public bool deleteRecall(int acctid, int recid)
        {
            this.addUserLog(29, (int)UserLogActionList.ActionTypes.SENT_CHANGED, recid.ToString(), 3, acctid);
            return this.Data.deleteRecall(acctid, recid);
        }

        public bool deleteRecallTemplate(RecallTemplate et)
        {
            this.addUserLog(29, (int)UserLogActionList.ActionTypes.ADD_EDIT_DEL, et.getValue("a"), 3, 0);
            return this.Data.deleteRecallTemplate(et);
        }

        public bool deleteRecallType(RecallType rt) 
        {
            this.addUserLog(29, (int)UserLogActionList.ActionTypes.RECALLTYPE_DEL, rt.name, 3, 0);
            return this.Data.deleteRecallType(rt);
        }

        public bool deleteRecForProc(RecForProc rfp)
        {
            return this.Data.deleteRecForProc(rfp);
        }

        public bool deleteRem(int remid)
        {
            this.addUserLog(14, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, remid.ToString(), 3, 0);
            return this.Data.deleteRem(remid);
        }

        public bool deleteRemRecurring(int recid, DateTime? day)
        {
            this.addUserLog(14, (int)UserLogActionList.ActionTypes.UNDELETED, recid.ToString(), 3, 0);
            return this.Data.deleteRemRecurring(recid, day);
        }

        public bool deleteReport(Report r) 
        {
            this.addUserLog(27, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, r.Name, 3, 0);
            return this.Data.deleteReport(r);
        }

        public bool deleteRslip(Rslip rs)
        {
            this.addUserLog(26, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, null, 3, rs.acctid);
            // The external sync runs first, while the stored rslip still exists for the diff to
            // read. Its exceptions are swallowed, so the delete below always proceeds.
            sendRslipToExternal(rs);
            return this.Data.deleteRslip(rs);
        }

        public bool deleteInventoryItem(int cniframeid)
        {
            this.addUserLog(17, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, cniframeid.ToString(), 2, 0);
            return this.Data.deleteInventoryItem(cniframeid);
        }

        public bool deleteVen(int manid)
        {
            this.addUserLog(22, (int)UserLogActionList.ActionTypes.CHANGED_DELETED, manid.ToString(), 3, 0);
            return this.Data.deleteVen(manid);
        }
        #endregion
        #endregion

        #region utilities
        public static string displayDate(DateTime? dt)
        {
            // A null format is handed on to Utilities.displayDate.
            return displayDate(dt, null);
        }
        public static string displayDate(DateTime? dt, string format)
        {
            return Utilities.displayDate(dt, format);

        }
        public static string displayDateLongWithContractions(DateTime? dt)
        {
            return Utilities.displayDateLongWContractions(dt);

        }

        public static string displayMoney(long temp, bool removeCommas = false)
        {
            return Utilities.displayMoney(temp, removeCommas);

        }
        public static string displayPercentage(double temp)
        {
            // Rounds to two places and appends "%". For example, 33.3333 gives "33.33%". The
            // decimal separator follows the current culture.
            return Math.Round(temp, 2).ToString() + "%";
        }

        public static double getMoneyDouble(long temp)
        {
            // Treats the long as hundredths. For example, 12345 becomes 123.45.
            double retDbl = (double)temp / 100;
            return retDbl;
        }

        public static string displayPh(string ph, bool space)
        {
            string retStr;

            try
            {
                // null gives "" and a seven-character value gets a dash after the third character,
                // so "5551234" becomes "555-1234".
                if (ph == null)
                {
                    retStr = "";
                }
                else if (ph.Length == 7)
                {
                    retStr = ph.Insert(3, "-");
                }
                else
                {

                    string space2 = "";
                    if (space)
                    {
                        space2 = " ";
                    }

                    // Values of seven characters or fewer that did not hit the branch above come
                    // back unchanged.
                    if (ph.Length <= 7)
                    {
                        retStr = ph;

                    }
                    else
                    {
                        bool allDigits = true;
                        // Only the first seven characters are checked for digits. Anything after
                        // index 6 is appended as-is, so "5551234567x12" becomes "(555)
                        // 123-4567x12" when space is true.
                        for (int i = 0; i < 7; i++)
                        {
                            if (!Char.IsDigit(ph[i]))
                            {
                                allDigits = false;
                                break;
                            }
                        }
                        if (allDigits)
                            retStr = "(" + ph.Substring(0, 3) + ")" + space2 + ph.Substring(3, 3) + "-" + ph.Substring(6);
                        else
                            retStr = ph;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and the result becomes "".
                Logger.WriteError(ex);
                retStr = "";
            }

            return retStr;
        }
        public static string displayPhLong(string ph)
        {
            string phStr = ph;
            // A null input gives an empty builder, so the method returns "".
            StringBuilder sb = new StringBuilder(phStr);
            try
            {
                // An eleven-character value loses its first character. For example, "15551234567"
                // becomes "5551234567".
                if (sb.Length == 11)
                {
                    sb.Remove(0, 1);
                }
                if (sb.Length == 10)
                {
                    // The inserts shift later positions. "5551234567" becomes "(5551234567", then
                    // "(555)1234567", then "(555) 1234567", then "(555) 123-4567". No digit check
                    // is made, and any length other than 10 after trimming returns "".
                    sb.Insert(0, "(");
                    sb.Insert(4, ")");
                    sb.Insert(5, " ");
                    sb.Insert(9, "-");
                    return sb.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            return "";
        }
        public static string displaySSN(string ssn)
        {
            string retStr;

            try
            {
                if (ssn == null)
                {
                    retStr = "";
                }
                else if (ssn.StartsWith("-  -"))
                {
                    // A value starting with "-  -" keeps its tail and gets three leading spaces in
                    // place of the empty area number.
                    retStr = "   -  -" + ssn.Substring(4);
                }
                else if (ssn.Length != 9)
                {

                    // Lengths other than 9 come back unchanged, so an already dashed value stays
                    // as it is.
                    retStr = ssn;
                }
                else
                {
                    bool allDigits = true;
                    for (int i = 0; i < 9; i++)
                    {
                        if (!Char.IsDigit(ssn[i]))
                        {
                            allDigits = false;
                            break;
                        }
                    }
                    // Nine digits are split 3-2-4. For example, "123456789" becomes "123-45-6789".
                    // Nine characters that are not all digits come back unchanged.
                    if (allDigits)
                        retStr = ssn.Substring(0, 3) + "-" + ssn.Substring(3, 2) + "-" + ssn.Substring(5);
                    else
                        retStr = ssn;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                retStr = "";
            }

            return retStr;
        }

        public static string displayTime(DateTime? time)
        {
            string retStr;

            try
            {
                if (!time.HasValue)
                    retStr = "";
                else
                    retStr = time.Value.ToString("h:mm tt");
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                retStr = "";
            }
            
            return retStr;
        }

        public bool doesUpcExist(long upc, int cniframeid)
        {
            return this.Data.doesUpcExist(upc, cniframeid);
        }

        public int findLink(int acctid)
        {
            return this.Data.findLink(acctid);
        }

        /// <summary>
        /// Checks to see if any one is on a record
        /// </summary>
        /// <returns>null if not locked, hostname who locked it if locked.</returns>
        public string getRecordLockedBy(int page, int acctid)
        {
            // Uses this instance's hostname field as the third argument.
            return getRecordLockedBy(page, acctid, hostname);
        }

        public string getRecordLockedBy(int page, int acctid, string hostname)
        {
            // Data.findMain's value is returned as-is, so null means no lock.
            string temp = this.Data.findMain(page, acctid, hostname);
            if (temp != null)
                return temp;
            else
                return null;
        }

        public static int getAge(DateTime? date)
        {
            // A missing date gives age 0, which callers cannot tell apart from an infant.
            if (!date.HasValue)
                return 0;
            DateTime PTdate = DateTime.Today;
            // Starts from the calendar-year difference and subtracts one if this year's birthday
            // has not come yet. For a birth on month 6 day 15 checked on month 6 day 14, the
            // result is one less than the year difference. A day-29 birth in month 2 counts as not
            // yet reached on day 28 of a non-leap year.
            int age = PTdate.Year - date.Value.Year;
            if (PTdate.Month < date.Value.Month)
                age -= 1; // birthday is later
            else if (PTdate.Month == date.Value.Month)
            {
                if (PTdate.Day < date.Value.Day) // birthday is later
                    age -= 1;
            }
            return age;
        }
        public static string getAgeStr(DateTime? date, bool includeMonths = false)
        {
            if (!date.HasValue)
                return "";
            int years = getAge(date);
            // Under two years the age is shown in months, for example "18 months" or "1 month".
            // With includeMonths, a 5-year-old with 63 months shows "5y 3m". Otherwise only the
            // year count is returned.
            if (years < 2)
            {
                int months = getAgeInMonths(date, DateTime.Today);
                return months + " month" + (months == 1 ? "" : "s");
            }
            else if (includeMonths)
            {
                int months = getAgeInMonths(date, DateTime.Today);
                return years + "y " + (months - years * 12) + "m";
            }
            return years.ToString();
        }

        /// <summary>
        /// Same rule as the one-date overload but measured to edate. An edate before sdate gives a
        /// negative age.
        /// </summary>
        public static int getAge(DateTime? sdate, DateTime? edate)
        {
            if (!sdate.HasValue || !edate.HasValue)
                return 0;
            int age = edate.Value.Year - sdate.Value.Year;
            if ( edate.Value.Month < sdate.Value.Month)
                age -= 1; // birthday is later
            else if (edate.Value.Month == sdate.Value.Month)
            {
                if (edate.Value.Day < sdate.Value.Day) // birthday is later
                    age -= 1;
            }
            return age;
        }

        /// <summary>
        /// returns a 0 if any null dates
        /// </summary>
        /// <param name="sdate">earlier date</param>
        /// <param name="edate">later date</param>
        public static int getAgeInMonths(DateTime? sdate, DateTime? edate)
        {
            if (!sdate.HasValue || !edate.HasValue)
                return 0;
            // Each date becomes a running month index of year*12+month. One month is taken off if
            // the end day is earlier than the start day. For example, month 1 day 31 to month 3
            // day 30 gives 3-1=2, minus 1, so 1.
            int startMonth = sdate.Value.Year * 12 + sdate.Value.Month;
            int endMonth = edate.Value.Year * 12 + edate.Value.Month;
            if (edate.Value.Day < sdate.Value.Day)
                endMonth--;
            return endMonth - startMonth;
        }


        public void getInsAlertMsgs(int acctid, Alert.AlertPage page)
        {
            // Account 0 is skipped. The patient is read through admin and the insurance list
            // through Admin, and the patient's audit wrapper is not used further.
            if (acctid == 0)
                return;
            AuditLog_RecordAction.AddWrapper alAddWrapGetPat;
            Patient temppat = admin.getPatient(acctid, out alAddWrapGetPat);
            if (temppat != null)
            {
                Insurance[] insurances = Admin.getInsurances();
                List<int> pids = temppat.getInsuranceIdList();
                if (pids != null)
                {
                    // Every insurance on the patient's id list that has at least one alert gets
                    // its own display call, titled with the insurance name.
                    foreach (Insurance ins in insurances)
                    {
                        if (pids.Contains(ins.insid))
                        {
                            if (ins.Alerts != null && ins.Alerts.Length > 0)
                                Alert.displayAlerts(page, ins.Alerts, "Insurance Alert - " + ins.Name);
                        }
                    }
                }
            }
        }


        public void getAlertMsg(int acctid, int page)
        {
            AuditLog_RecordAction.AddWrapper alAddWrapGetText = null;
            string t = getAlertMsgText(acctid, page, out alAddWrapGetText);
            // Nothing happens when the account has no alert text on this page. The audit View
            // record is added only when audit logging is enabled.
            if (!t.Equals(""))
            {
                if (AuditLog_Status.auditLogIsEnabled())
                    AuditLog_RecordAction.convertAndAdd(alAddWrapGetText, DataActionType.View,
                       "Displaying Alerts combined notes in Message Box", null, null);
                int result = 1;
                // The box is shown only for the GarteLix application source. Elsewhere result
                // stays 1 and no alert is removed. The " | " separators from getAlertMsgText
                // become line breaks for the box.
                if (RensaFen.getAppInfo().AppSourceType.Equals(RensaFen.ApplicationSourceType.GarteLix))
                    result = normeto.opti.utilities.CustomMessageBox.ShowBox("Patient Alert Message", t.Replace(" | ", "\r\n"), new string[2] {"OK", //0
                    "STOP Alerts "+
                        (  page == (int)AlertMask.page.records ? "[Patient Page]" 
                         : page == (int)AlertMask.page.balance ? "[Billing Page]" 
                         : page == (int)AlertMask.page.schedule ? "[Schedule Page]": page == (int)AlertMask.page.recalls ? "[Records Page]":"")
                         //1
                    }, 1, 0, true);
                // A box result of 2 clears this page's display flags on the account's alerts.
                if (result == 2)
                    removeAlert(acctid, page);
            }
        }

        public void removeAlert(int acctid, int page)
        {
            AuditLog_RecordAction.AddWrapper alAddWrapGetAlerts = null;
            Alert[] dba = Data.getAlerts(acctid, page, out alAddWrapGetAlerts);
            for (int x = 0; x < dba.Length; x++)
            {
                // A clone of each alert is taken before any change and passed to createAlert with
                // the edited alert as the prior state.
                Alert promptBack = VelteRix.BasicUtilities.clone<Alert>(dba[x], true, true);
                // Each page value clears only its own flag. AlertMask.page.none clears all four
                // flags at once.
                if (page == (int)AlertMask.page.records || page == (int)AlertMask.page.none)
                    dba[x].patPage = false;
                if (page == (int)AlertMask.page.balance || page == (int)AlertMask.page.none)
                    dba[x].billPage = false;
                if (page == (int)AlertMask.page.schedule || page == (int)AlertMask.page.none)
                    dba[x].schedPage = false;
                if (page == (int)AlertMask.page.recalls || page == (int)AlertMask.page.none)
                    dba[x].recPage = false;
                Admin.createAlert(dba[x], promptBack);
            }
        }
        public string getAlertMsgText(int acctid, int page, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            Alert[] dba = Data.getAlerts(acctid, page, out alAddWrap);
            StringBuilder message = new StringBuilder();
            // Texts are joined with " | " and no trailing separator, so alerts A, B and C give "A
            // | B | C". No alerts give "".
            for (int x = 0; x < dba.Length; x++)
            {
                message.Append(dba[x].text);
                if (dba.Length - 1 != x)
                {
                    message.Append(" | ");
                }
            }
            return message.ToString();
        }
        public Alert[] getAlerts(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Asks with AlertMask.page.none, the same value removeAlert treats as every page.
            return Data.getAlerts(acctid, (int)AlertMask.page.none, out alAddWrap);
        }
        public string[][] getAllConnections()
        {
            return this.Data.getAllConnections();
        }
        public List<Computer> getComps()
        {
            return this.Data.getComps();
        }

        public bool diagCodeExists(DiagCode.diagType codeType, Code code)
        {
            return this.Data.diagCodeExists(codeType, code);
        }

        public DiagCode[] getAllDiagCodes(DiagCode.diagType codeType, NORMETOAdmin.diagsearch dsearch = diagsearch.search_rslip, bool includeBlank = true, BackgroundWorker bw = null)
        {
            List<DiagCode> dcs = this.Data.getAllDiagCodes(codeType, dsearch, bw);
            // With includeBlank, an empty code of the same type is appended as the last entry.
            if (includeBlank)
            {
                dcs.Add(new DiagCode("", "", false, false, "", codeType));
            }
            return dcs.ToArray();
        }

        public Employee[] getAllDrs()
        {
            // Resolves to the two-bool overload, so this returns only active employees flagged as
            // doctors.
            return this.getAllEmps(true, false);
        }

        public InsProvider getReferringProvider(string npi, string box17name)
        {
            // The provider is typed "DN". An NPI, when given, is added as an "XX" reference even
            // if no stored entry matches.
            InsProvider ip = new InsProvider();
            List<SelectableItem> refs = new List<SelectableItem>();
            if (!string.IsNullOrEmpty(npi))
                refs.Add(new SelectableItem("XX", npi));
            ip.Type = "DN";
            ip.References = refs.ToArray();
            // Entry 6 of the patient defaults is scanned as the list of stored referring
            // providers. Each one is an XML string read by single-letter field keys.
            string[][] pDef = Admin.readPatientDefaults();
            bool found = false;
            foreach (string full in pDef[6])
            {
                // note that the orders here represent a short to long field format priority - ".NET 2, Web 3, VSP, CNQM 3"
                string fullName = CNIcomponent.getStrFromXML(full, "o");
                string cms = CNIcomponent.getStrFromXML(full, "c");
                if (string.IsNullOrEmpty(fullName))
                    fullName = CNIcomponent.getStrFromXML(full, "p");
                if (string.IsNullOrEmpty(fullName))
                    fullName = CNIcomponent.getStrFromXML(full, "a");
                // An entry matches on name or on NPI. Only the first match fills the name and
                // address, because the loop breaks.
                if (areEqual(fullName, box17name) || (npi != null && npi.Equals(cms)))
                {
                    InsName insName = new InsName();
                    // A comma after the first character selects the last-comma-first split. The
                    // result holds prefix, first, middle, last and suffix at 0 to 4.
                    string[] name = splitName(fullName, fullName.IndexOf(',') > 0 ? NameSplitOption.LastCommaFirstMiddleCommaSuffix : NameSplitOption.FirstMiddleLastSuffix);
                    insName.Last = name[3];
                    insName.First = name[1];
                    insName.Middle = name[2];
                    insName.Prefix = name[0];
                    insName.Suffix = name[4];
                    ip.Name = insName;
                    ip.Address.Zip = CNIcomponent.getStrFromXML(full, "h");
                    ip.Address.State = CNIcomponent.getStrFromXML(full, "g");
                    ip.Address.City = CNIcomponent.getStrFromXML(full, "f");
                    ip.Address.Street1 = CNIcomponent.getStrFromXML(full, "d");
                    ip.Address.Street2 = CNIcomponent.getStrFromXML(full, "e");
                    found = true;
                    break;
                }
            }
            // With no match, the name comes from splitting box17name and the address stays at its
            // default.
            if (!found)
            {
                InsName insName = new InsName();
                string[] name = splitName(box17name, box17name.IndexOf(',') > 0 ? NameSplitOption.LastCommaFirstMiddleCommaSuffix : NameSplitOption.FirstMiddleLastSuffix);
                insName.Last = name[3];
                insName.First = name[1];
                insName.Middle = name[2];
                insName.Prefix = name[0];
                insName.Suffix = name[4];
                ip.Name = insName;
            }
            return ip;
        }

        /// <summary>
        /// Builds one provider per stored referring entry in patient defaults slot 6, in stored
        /// order, reading fields through ProfessionalReferral.getField.
        /// </summary>
        public List<InsProvider> getReferringProviders()
        {
            List<InsProvider> ret = new List<InsProvider>();
            string[][] pDef = Admin.readPatientDefaults();
            foreach (string full in pDef[6])
            {
                InsProvider ip = new InsProvider();
                ip.CommunicationChannels = new List<InsCommunication>();
                string email = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.DirectEmail, full);
                // A direct email, when present, becomes the only communication channel on the
                // provider.
                if (!string.IsNullOrEmpty(email))
                {
                    InsCommunication ic = new InsCommunication();
                    ic.Type = InsCommunication.commType.DirectEmail.ToString();
                    ic.Value = email;
                    ip.CommunicationChannels.Add(ic);
                }
                List<SelectableItem> refs = new List<SelectableItem>();
                // note that the orders here represent a short to long field format priority - ".NET 2, Web 3, VSP, CNQM 3"
                string fullName = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Box17, full);
                string cms = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.NPI, full);
                // The NPI becomes an "XX" reference only when it is non-empty, so a provider can
                // have no references.
                if (!string.IsNullOrEmpty(cms))
                    refs.Add(new SelectableItem("XX", cms));
                ip.Type = "DN";
                ip.References = refs.ToArray();
                // The name falls back from the Box17 field to PrintedName1 and then to Name. The
                // first non-empty one is split into prefix, first, middle, last and suffix at
                // indexes 0 to 4.
                if (string.IsNullOrEmpty(fullName))
                    fullName = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.PrintedName1, full);
                if (string.IsNullOrEmpty(fullName))
                    fullName = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Name, full);
                InsName insName = new InsName();
                string[] name = splitName(fullName, fullName.IndexOf(',') > 0 ? NameSplitOption.LastCommaFirstMiddleCommaSuffix : NameSplitOption.FirstMiddleLastSuffix);
                insName.Last = name[3];
                insName.First = name[1];
                insName.Middle = name[2];
                insName.Prefix = name[0];
                insName.Suffix = name[4];
                ip.Name = insName;
                ip.Address.Zip = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Zip, full);
                ip.Address.State = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.State, full);
                ip.Address.City = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.City, full);
                ip.Address.Street1 = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Address1, full);
                ip.Address.Street2 = ProfessionalReferral.getField(ProfessionalReferral.proRefFields.Address2, full);
                ret.Add(ip);
            }
            return ret;
        }

        public Employee[] getAllEmps(bool doctor, bool sched)
        {
            // The source list holds active employees only.
            Employee[] emps = this.getAllEmps();
            List<Employee> return_emps = new List<Employee>();
            for (int x = 0; x < emps.Length; x++)
            {
                // An employee is kept when doctor is asked for and they are a doctor, or when
                // sched is asked for and they schedule appointments. With both false the result is
                // empty.
                if ((doctor && emps[x].doctor))
                {
                    return_emps.Add(emps[x]);
                }
                else if ((sched && emps[x].schedAppts))
                {
                    return_emps.Add(emps[x]);
                }
            }
            return return_emps.ToArray();
        }

        public Employee[] getAllEmps(bool? active, bool? doctor, bool? schedAppts, bool? optician = null)
        {
            // Every null filter is ignored. The source holds only active employees, so passing
            // active false yields an empty array.
            Employee[] emps = this.getAllEmps();
            List<Employee> return_emps = new List<Employee>();
            for (int x = 0; x < emps.Length; x++)
            {
                Employee emp = emps[x];
                if (active != null && active != emp.active)
                    continue;
                if (doctor != null && doctor != emp.doctor)
                    continue;
                if (schedAppts != null && schedAppts != emp.schedAppts)
                    continue;
                if (optician != null && optician != emp.optician)
                    continue;
                return_emps.Add(emp);

            }
            return return_emps.ToArray();
        }

        public Employee[] getAllEmps()
        {
            // Defaults to active employees only. The filtering overloads above build on this.
            return this.getAllEmps(true);
        }

        public Employee[] getAllEmps(bool onlyActive)
        {
            return this.Data.getAllEmps(onlyActive);
        }

        public Employee[] getAllEmpSched()
        {
            // Resolves to the two-bool overload and returns active employees who schedule
            // appointments.
            return this.getAllEmps(false, true);
        }

        public Frame[] getAllActiveFrames()
        {
            // Passes false to getAllFrames, so deleted frames are left out.
            return this.getAllFrames(false);
        }

        public Frame[] getAllFrames(bool getDeleted)
        {
            return this.Data.getAllFrames(getDeleted);
        }

        public Invoice[] getAllInsBalance(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return Data.getAllInsBalance(acctid, out alAddWrap);
        }
        public Invoice[] getAllInvoice(DateTime? d1, DateTime? d2, bool get_voids, System.ComponentModel.BackgroundWorker bw, bool includePaymentsAfterDate,
            out AuditLog_RecordAction.AddWrapper alAddWrapInv, out AuditLog_RecordAction.AddWrapper alAddWrapTrans, out AuditLog_RecordAction.AddWrapper alAddWrapTransP, int[] excludeInv = null)
        {
            // Passes through to Data with the same arguments, except the method name changes to
            // getAllInvoices.
            return Data.getAllInvoices(d1, d2, get_voids, bw, includePaymentsAfterDate, out alAddWrapInv, out alAddWrapTrans, out alAddWrapTransP, excludeInv);
        }


        public List<Pat> getActivePatsInMemory()
        {
            // The lock covers only reading the field. The caller receives the shared list object
            // itself, not a copy.
            lock (patActiveAcctidSortedList_lockObj)
            {
                return patActiveAcctidSortedList;
            }
        }

        #endregion

    }
}
