/*
 * Prints and exports patient medical records from the record page, and reads import values from
 * Access queries and CSV files. Most entry points first check onTop: when it is true they work on
 * the current record (tabControl1 and names), and otherwise on the older record selected in
 * mrCmbBx (tabControl2 and oldRecTabPages). The PDF handlers funnel into the private printToPDF
 * overload, which builds the document, writes audit and user logs and saves the file. Bulk export
 * and upload also step through every dated entry of mrCmbBx by way of printAllMedRecsToPDF. The
 * export handlers save the static recPage_displayFocusF9 flag, clear it for the duration and
 * restore it in a finally block. The CSV readers record the file they used in lastimportfile.
 */
using NORMETO_Interface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Text;
using System.Windows.Forms;

namespace Insight3
{
    public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, IRecPage
    {
        #region methods
        /// <summary>
        /// Prints a drug prescription from four consecutive controls on the drug tab, starting at
        /// index num. Provider details come from the provider combo box, and an audit record is
        /// attached only when audit logging is enabled.
        /// </summary>
        private void printDrug(int num)
        {
            DateTime localDate;
            // The current record prints with today's date. An older record uses its own date, and
            // if that date can't be found the print is abandoned after a popup and a log entry.
            if (onTop) localDate = DateTime.Today;
            else
            {
                var tmp = getOldMedRecDate();
                if (tmp.HasValue) localDate = tmp.Value;
                else
                {
                    StringBuilder error = new StringBuilder("Failed to retrieve previous medical record's date.");
                    normeto.opti.utilities.PopupNotifier.Popup(null, "Error", error.ToString(), null, null, null, 5000);
                    normeto.opti.utilities.NORMETOLog.printToLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true) + error.ToString());
                    return;
                }
            }

            TabPage drugTab = getDrugTab();

            var licStr = "";
            var proStr = "";
            var emDEA = "";
            int providerID = -1;

            // When no Employee is selected, proStr falls back to the admin's prescription text,
            // licStr and emDEA stay empty and providerID stays -1, and the user is told the
            // numbers won't be filled in.
            if (providerCmbBx.SelectedItem is normeto.libs.Employee)
            {
                try
                {
                    normeto.libs.Employee tmpEmp = (normeto.libs.Employee)providerCmbBx.SelectedItem;
                    licStr = tmpEmp.liscnum;
                    providerID = tmpEmp.empid;
                    proStr = tmpEmp.getProName() + "\r\n";
                    // The employee's npi value goes into the slot that printDrugRX receives as the
                    // DEA number.
                    emDEA = tmpEmp.npi;
                }
                catch (Exception ex)
                {
                    normeto.opti.utilities.Logger.WriteError(ex);
                }
            }
            else
            {
                proStr = admin.getDoctorPerscription();
                MessageBox.Show("Assign a Doctor to Auto-Fill the License Number and DEA Number.", "No Doctor Assigned to this Medical Record");
            }

            try{
                normeto.libs.AuditLog_RecordAction.AddWrapper temp = null;
                // When audit logging is off, temp stays null and printDrugRX receives null.
                if (normeto.libs.AuditLog_Status.auditLogIsEnabled())
                {
                    normeto.libs.AuditLog_RecordAction r = new normeto.libs.AuditLog_RecordAction(acctid, null, false, null, editDate, "mcs", 0L, null, normeto.libs.NORMETOAdmin.DataType.MedComp, normeto.libs.NORMETOAdmin.DataViewType.SpectacleAndContactLensRx, normeto.libs.NORMETOAdmin.DataActionType.None);
                    r.subDataTypeList = new List<normeto.libs.NORMETOAdmin.SubDataType>(new normeto.libs.NORMETOAdmin.SubDataType[] { normeto.libs.NORMETOAdmin.SubDataType.Prescription });
                    r.description = "Prescription";
                    temp = new normeto.libs.AuditLog_RecordAction.AddWrapper(r);
                }

                // The four controls at indexes num to num+3 on drugTab supply the arguments in
                // order. For example, num = 10 reads controls 10, 11, 12 and 13, and control 12 is
                // the value passed third as recversion.
                var recversion = findControl(num + 2, 0, null, drugTab).Text;
                // Constructing printDrugRX does the printing. The object itself isn't kept.
                new printDrugRX(admin, acctid, localDate,
                                findControl(num, 0, null, drugTab).Text,
                                findControl(num + 1, 0, null, drugTab).Text,
                                recversion,
                                findControl(num + 3, 0, null, drugTab).Text,
                                licStr, proStr, providerID, emDEA, temp);
            }
            catch (Exception ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Handles the choice from the print popup. The first selected option picks spectacle Rx
        /// (0), contact lens Rx (1) or both (2), and any other value prints nothing.
        /// </summary>
        private void printPres(object sender, recPage_pprint_pu.PrintPopupEventArgs e)
        {
            int pRow = e.SelectedOptions[0];

            // locdate begins as a non-null default DateTime, so a failure inside the try leaves
            // that minimum date rather than null. For an older record, getOldMedRecDate may still
            // set it to null.
            DateTime? locdate = new DateTime?(default(DateTime));
            string um = "";
            int providerID = -1;
            String doc = null;
            try
            {
                // With no Employee selected, um stays empty, doc stays null and providerID stays
                // -1.
                if (providerCmbBx.SelectedItem is normeto.libs.Employee)
                {
                    normeto.libs.Employee tmpEmp = (normeto.libs.Employee)providerCmbBx.SelectedItem;
                    um = tmpEmp.liscnum;
                    providerID = tmpEmp.empid;
                    doc = tmpEmp.getProName() + "\r\n";
                }

                if (onTop)
                {
                    locdate = DateTime.Today;
                }
                else
                {
                    locdate = getOldMedRecDate();
                }
            }
            catch (Exception ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
            }

            // For the current record, pending edits are saved first so the printout matches what
            // is on screen. Older records print their stored old* data and nothing is saved.
            if (onTop)
            {
                switch (pRow)
                {
                    case 0:
                        saveEditSPrx();
                        new printPersPage(admin, acctid, editSPxml, locdate, tcSP.SelectedIndex, um, doc, providerID, alAddWrapMcrx);
                        break;

                    case 1:
                        // Only the current-record contact lens print wraps the XML with makexml
                        // under "CL" and passes the popup's tab and upload choices. The
                        // older-record call passes oldeditCLxml as it is.
                        saveEditCLRX(null, null);
                        new printPersPageCL(admin, acctid, gbCLrx, locdate, um, doc, providerID,
                            normeto.libs.CNIcomponent.makexml(editCLxml, "CL"), alAddWrapMcrx,
                            e.tab, e.upload);
                        break;

                    case 2:
                        saveEditSPrx();
                        saveEditCLRX(null, null);
                        // Printing both saves both editors, and the same locdate is passed for the
                        // spectacle and contact lens dates.
                        new printPersPageBoth(admin, acctid, editSPxml, tcSP.SelectedIndex, editCLxml, gbCLrx, locdate, locdate, um, doc, providerID, alAddWrapMcrx);
                        break;
                }
            }
            else
            {
                switch (pRow)
                {
                    case 0:
                        new printPersPage(admin, acctid, oldeditSPxml, locdate, oldtc_SP.SelectedIndex, um, doc, providerID, alAddWrapMcrxOld);
                        break;

                    case 1:
                        new printPersPageCL(admin, acctid, oldgbCL, locdate, um, doc, providerID, oldeditCLxml, alAddWrapMcrxOld);
                        break;

                    case 2:
                        new printPersPageBoth(admin, acctid, oldeditSPxml, oldtc_SP.SelectedIndex, oldeditCLxml, oldgbCL, locdate, locdate, um, doc, providerID, alAddWrapMcrxOld);
                        break;
                }
            }
        }

        private void printHeader(object sender, EventArgs e)
        {
            print(true, true);
        }

        /// <summary>
        /// The menu item that raised the event decides the options. Either hide-blanks item sets
        /// hideblanks, and only the ARRA variant also drops tabs named "ARRA". Exceptions are
        /// swallowed, and the focus flag is restored either way.
        /// </summary>
        private void printToPDF(object sender, EventArgs e)
        {
            bool temp = normeto.opti.utilities.Utilities.recPage_displayFocusF9;
            bool hideblanks = sender == printToPDFHideBlanksMI || sender == printToPDFHideBlanksARRAMI;
            bool removearra = sender == printToPDFHideBlanksARRAMI;
            try
            {
                normeto.opti.utilities.Utilities.recPage_displayFocusF9 = false;

                // The shared NORMETOListTextBox list box is emptied and hidden before tabs are
                // selected and rendered.
                if (normeto.libs.NORMETOListTextBox.lb != null)
                {
                    normeto.libs.NORMETOListTextBox.lb.Items.Clear();
                    normeto.libs.NORMETOListTextBox.lb.Visible = false;
                }
                if (onTop)
                {
                    // A null filename makes printToPDF ask for a location, and runFile true opens
                    // the PDF once it is saved.
                    printToPDF(tabControl1, removearra ? removeArra(names) : names, null, true, hideblanks);
                }
                else
                {
                    // An older record is exported only when one of its tabs is selected. A null
                    // oldRecTabPages becomes an empty array, which yields a PDF with just the
                    // cover page.
                    if (tabControl2.SelectedTab != null)
                        printToPDF(tabControl2, oldRecTabPages == null ? new normeto.libs.RecTabPage[0] : removearra ? removeArra(oldRecTabPages.ToArray()) : oldRecTabPages.ToArray(), null, true, hideblanks);
                }
            }
            catch { }
            finally { normeto.opti.utilities.Utilities.recPage_displayFocusF9 = temp; }
        }

        /// <summary>
        /// Builds a new array without any tab whose name is exactly "ARRA", keeping the original
        /// order.
        /// </summary>
        private normeto.libs.RecTabPage[] removeArra(normeto.libs.RecTabPage[] tabs)
        {
            List<normeto.libs.RecTabPage> res = new List<normeto.libs.RecTabPage>();
            foreach (var p in tabs) if (p.name != "ARRA") res.Add(p);
            return res.ToArray();
        }

        /// <summary>
        /// Asks for a folder and returns on cancel. It then writes the current record, but only if
        /// at least one tab in names is flagged save, and afterwards writes every older record into
        /// the same folder.
        /// </summary>
        private void printAllToPDF(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Save " + top_name.Text + " Medical Records to a folder";
            fbd.ShowNewFolderButton = true;

            if (DialogResult.OK != fbd.ShowDialog())
                return;

            String folder = fbd.SelectedPath;

            bool temp = normeto.opti.utilities.Utilities.recPage_displayFocusF9;
            // Only printToPDFHideBlanksMI turns on hiding blanks here. The ARRA variant and other
            // senders keep blanks.
            bool hideblanks = sender == printToPDFHideBlanksMI;
            try
            {
                normeto.opti.utilities.Utilities.recPage_displayFocusF9 = false;

                bool document_to_save = false;
                for (int i = 0; i < names.Length; i++) if (names[i].save) { document_to_save = true; break; }
                // The file name is medrec_, then acctid, then today's display date with slashes
                // and colons turned into underscores so it can sit in a file name. runFile is
                // false, so nothing is opened.
                if (document_to_save) printToPDF(tabControl1, names, folder + "//medrec_" + acctid + "_" + normeto.libs.NORMETOAdmin.displayDate(DateTime.Today).Replace("/", "_").Replace(":", "_") + ".pdf", false, hideblanks);
                printAllMedRecsToPDF(folder);
            }
            catch { }
            finally { normeto.opti.utilities.Utilities.recPage_displayFocusF9 = temp; }
        }

        /// <summary>
        /// Public entry point that writes the current record to a given path with no dialog, no
        /// save-flag check and no focus-flag handling.
        /// </summary>
        public void printAllToPDF(String filePath, bool hideBlanks)
        {
            printToPDF(tabControl1, names, filePath, false, hideBlanks);
        }

        /// <summary>
        /// Writes the current record (when any tab is flagged save) and all older records as PDFs
        /// into rootDir's temp folder. Each file the server doesn't already report for this account
        /// is then uploaded on its own.
        /// </summary>
        private void uploadAllToPDF(object sender, EventArgs e)
        {
            String folder = normeto.libs.NORMETOAdmin.rootDir + "//temp";

            bool temp = normeto.opti.utilities.Utilities.recPage_displayFocusF9;
            bool hideblanks = sender == printToPDFHideBlanksMI;

            StringBuilder resMS = new StringBuilder();
            try
            {
                List<UploadInfo> infos = new List<UploadInfo>();
                normeto.opti.utilities.Utilities.recPage_displayFocusF9 = false;
                bool document_to_save = false;
                for (int i = 0; i < names.Length; i++) if (names[i].save) { document_to_save = true; break; }
                if (document_to_save)
                {
                    String fileStr = folder + "//medrec_" + acctid + "_" + normeto.libs.NORMETOAdmin.displayDate(DateTime.Today).Replace("/", "_").Replace(":", "_") + ".pdf";
                    printToPDF(tabControl1, names, fileStr, false, hideblanks);

                    UploadInfo info = new UploadInfo();
                    info.fileLocation = fileStr;
                    info.description = "Electronic Health Record for " + normeto.libs.NORMETOAdmin.displayDate(DateTime.Today);
                    // The current-record PDF is credited to getDoctorID() and the admin's
                    // location. Older records take their provider and location from the matching
                    // comps entry.
                    info.empid = getDoctorID();
                    info.locid = admin.locid;
                    infos.Add(info);
                }
                
                infos.AddRange(printAllMedRecsToPDF(folder, false));
                for (int i = 0; i < infos.Count; i++)
                {
                    // A null or empty result from checkForWebFile means no matching web file was
                    // found, so the file is logged and uploaded. Otherwise it is listed as
                    // skipped.
                    int[] foundNums = admin.checkForWebFile(acctid, infos[i].fileLocation);
                    if (foundNums == null || foundNums.Length == 0)
                    {
                        admin.addUserLog(33, 6, infos[i].fileLocation, 2, acctid);
                        uploadDoc(new UploadInfo[] { infos[i] }, true, true);
                    }
                    else resMS.Append("Skipped: File Already Exists " + infos[i].fileLocation).AppendLine();
                }
                // The count message appears only when nothing was skipped, and then it equals the
                // number of files uploaded. If anything was skipped, only the skip lines are
                // shown.
                if (resMS.Length == 0) resMS.Append(infos.Count + " files uploaded");
                normeto.opti.utilities.CustomMessageBox.ShowBox("Upload Results", resMS.ToString());
            }
            catch { }
            finally { normeto.opti.utilities.Utilities.recPage_displayFocusF9 = temp; }
        }

        /// <summary>
        /// Loops over mrCmbBx and exports each dated entry to its own PDF in folder, returning the
        /// upload details for each one. The loop relies on setting SelectedIndex to refresh
        /// oldRecTabPages and mrCmbBx.Text, which are read right after. tabControl2 is hidden and
        /// mp is cleared while this runs, then both are restored. The combo box is left on the last
        /// entry it selected.
        /// </summary>
        public UploadInfo[] printAllMedRecsToPDF(String folder, bool lastonly = false)
        {
            var resList = new List<UploadInfo>();
            tabControl2.Visible = false;
            Form temp_mc = mp;
            mp = null;

            for (int i = 0; i < mrCmbBx.Items.Count; i++)
            {
                try
                {
                    // Entries without a "/" are treated as not being dated records and are
                    // skipped.
                    if (!mrCmbBx.Items[i].ToString().Contains("/"))
                        continue;
                    mrCmbBx.SelectedIndex = i;

                    if (oldRecTabPages != null && oldRecTabPages.Count > 0)
                    {
                        // With lastonly, the entry whose text equals today in MM/dd/yyyy form is
                        // skipped.
                        if (lastonly && mrCmbBx.Items[i].ToString() == DateTime.Today.ToString("MM/dd/yyyy"))
                            continue;
                        if (!Directory.Exists(folder))
                            Directory.CreateDirectory(folder);
                        // The first 10 characters of the entry (the date) name the file, with
                        // slashes and colons turned into underscores. This path uses a backslash
                        // separator, while the other callers join with "//".
                        var fileStr = folder + "\\medrec_" + acctid + "_" + mrCmbBx.Text.Substring(0, 10).Replace("/", "_").Replace(":", "_") + ".pdf";
                        var info = new UploadInfo();
                        info.fileLocation = fileStr;
                        info.description = "Electronic Health Record for " + mrCmbBx.Text.Substring(0, 10);
                        var od = getOldMedRecDate();
                        info.empid = getOldMedCompEmpid(od);
                        info.locid = getOldMedCompLocid(od);
                        // printAllTabs is true, so every tab of the older record goes in whether
                        // or not it is flagged save. Blanks are kept and nothing is opened.
                        printToPDF(tabControl2, oldRecTabPages.ToArray(), fileStr, false, false, true);
                        resList.Add(info);
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one entry is logged and the loop moves on to the next entry.
                    normeto.opti.utilities.Logger.WriteError(ex);
                }
            }

            tabControl2.Visible = true;
            mp = temp_mc;
            return resList.ToArray();
        }

        /// <summary>
        /// Searches comps and then compsRX for the first entry whose start date (time ignored)
        /// equals odate's date, and returns that entry's empid, or 0 if none matches. odate and
        /// each start time it reaches must have a value, because .Value is read.
        /// </summary>
        private int getOldMedCompEmpid(DateTime? odate)
        {
            int c = 0;
            DateTime tmp;
            for (; c < comps.Length; c++)
            {
                tmp = comps[c].startDateTime.Value;
                tmp = tmp.Date;
                if (tmp.Equals(odate.Value.Date))
                {
                    return comps[c].empid;
                }
            }
            for (int c2 = 0; c2 < compsRX.Length; c2++)
            {
                tmp = compsRX[c2].startDateTime.Value;
                tmp = tmp.Date;
                if (tmp.Equals(odate.Value.Date))
                {
                    return compsRX[c2].empid;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same date match as getOldMedCompEmpid but returns locid, and falls back to the admin's
        /// current location when nothing matches.
        /// </summary>
        private int getOldMedCompLocid(DateTime? odate)
        {
            int c = 0;
            DateTime tmp;
            for (; c < comps.Length; c++)
            {
                tmp = comps[c].startDateTime.Value;
                tmp = tmp.Date;
                if(tmp.Equals(odate.Value.Date))
                {
                    return comps[c].locid;
                }
            }
            for (int c2 = 0; c2 < compsRX.Length; c2++)
            {
                tmp = compsRX[c2].startDateTime.Value;
                tmp = tmp.Date;
                if (tmp.Equals(odate.Value.Date))
                {
                    return compsRX[c2].locid;
                }
            }
            return admin.locid;
        }



        /// <summary>
        /// Builds a sharpPDF document with a cover page (patient, birth date, service date, signer
        /// and a line per included tab with its page count), followed by one page for each
        /// printHelp page of each included tab. It then saves the file, writes audit and user logs
        /// and optionally opens it. Returns true only when the file was written, and false on
        /// cancel or error.
        /// </summary>
        private bool printToPDF(TabControl tc, normeto.libs.RecTabPage[] tabs, string filename, bool runFile = false, bool hideblanks = false, bool printAllTabs = false)
        {
            int pwidth = 1080;// pdf page width
            int pheight = 800;// pdf page height

            var iniSet = normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.FortyEightInchMonitor);

            // The FortyEightInchMonitor setting switches to 792 by 612, which is 11 by 8.5 inches
            // at PDF's 72 points per inch.
            if (iniSet)
            {
                pwidth = 792;// pdf page width
                pheight = 612;// pdf page height
            }


            int wid = pwidth;
            int hei = pheight;

            // PDFPageOrientation swaps width and height, so 1080 by 800 becomes 800 by 1080.
            if (normeto.libs.IniSettings.GetIniValue<bool>(normeto.libs.IniSettings.Settings.PDFPageOrientation))
            {
                hei = pwidth;
                wid = pheight;
            }

            normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // alAddWrap is reused as the out value for both the name lookup and the birthday
            // lookup, and each result is logged as a Print action. The birthday is logged only
            // when it has a value.
            String patName = getPatName(out alAddWrap);
            normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrap, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to PDF");
            // The provider combo box text is used as the PDF author and as the "Electronically
            // signed by" name.
            String npiStr = providerCmbBx.Text;

            string date = mrStartDateTimeTB.Text;
            // Cuts the service date at the first space, which drops any time part.
            if (date != null && date.IndexOf(' ') != -1) date = date.Substring(0, date.IndexOf(' '));
            var tmpDate = admin.getPatBday(acctid,out alAddWrap);
            string bday = "";
            if (tmpDate.HasValue)
            {
                normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddWrap, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to PDF");
                bday = normeto.libs.NORMETOAdmin.displayDate(tmpDate);
            }

            sharpPDF.pdfDocument d = new sharpPDF.pdfDocument(patName + " Records", npiStr); // doc name, author
            sharpPDF.pdfPage page = d.addPage(wid, hei); // width by height
            sharpPDF.Fonts.pdfAbstractFont regFont = d.getFontReference(sharpPDF.Enumerators.predefinedFont.csTimes); // font style

            // Labels sit at x 80 and values at x 250. Rows step down by 20 from wid - 280, so with
            // width 1080 they fall at 800, 780, 760, 740 and 720.
            page.addText("Medical Records For", 80, wid - 280, regFont, 14);
            page.addText(": " + patName, 250, wid - 280, regFont, 14);

            page.addText("Date of Birth", 80, wid - 300, regFont, 14);
            page.addText(": " + bday, 250, wid - 300, regFont, 14);

            page.addText("Date of Service", 80, wid - 320, regFont, 14);
            page.addText(": " + date, 250, wid - 320, regFont, 14);

            page.addText("Electronically signed by", 80, wid - 340, regFont, 14);
            page.addText(": " + npiStr + "         " + date, 250, wid - 340, regFont, 14);

            page.addText("Tabs Filled Out", 80, wid - 360, regFont, 14);

            List<normeto.libs.RecTabPage> pdfLogPages = new List<normeto.libs.RecTabPage>();

            // A 1x1 bitmap provides a Graphics object for measuring text during pagination and
            // drawing. Both are disposed once every tab has been laid out.
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                int xx = 0;
                for (int i = 0; tabs != null && i < tabs.Length; i++)
                {
                    // Null tabs are always skipped. Tabs not flagged save are skipped too, unless
                    // printAllTabs is set or the page is in edit mode.
                    if (tabs[i] == null || (printAllTabs == false && tabs[i].save == false && normeto.opti.utilities.Utilities.recPage_edit_mode == false))
                        continue;

                    // Included tabs are gathered so their audit logs can be written after the file
                    // location is known.
                    normeto.opti.utilities.ValneVo.Add(ref pdfLogPages, tabs[i]);
                    // The same index i addresses both tabs and tc.TabPages, and selecting the tab
                    // comes before it is paginated.
                    tc.SelectedIndex = i;
                    string name = tabs[i].name;
                    // Splits the tab into pages of printHelp items at 0.8 scale. It passes edit
                    // mode, hideblanks, and whether mp has been cleared, which
                    // printAllMedRecsToPDF does during bulk export.
                    List<List<Callaren.printHelp>> array = Callaren.recPage_print.getArrayListPH(graphics, tc.TabPages[i], 0.8f, normeto.opti.utilities.Utilities.recPage_edit_mode, hideblanks, mp == null);
                    // Each tab's cover line sits 20 below the previous one, so the third tab lands
                    // at wid - 400.
                    page.addText(": " + name + " [pages:" + array.Count + "]", 250, wid - 360 - xx * 20, regFont, 14);
                    xx++;
                    for (int j = 0; j < array.Count; j++)
                    {
                        sharpPDF.pdfPage page2 = d.addPage(wid, hei); // width by height - 1080 x 800 is the size of common dual display
                        // Every content page gets a header with the patient, birth date, tab name
                        // and "page n of m", plus the signer line underneath.
                        page2.addText(patName + "    " + bday + "    " + name + "                                                                                                    page " + (j + 1) + " of " + array.Count, 30, wid - 30, regFont, 10);
                        page2.addText("Electronically signed by: " + npiStr + "         " + date, 30, wid - 45, regFont, 10);
                        int xpos = 25;
                        int ypos = 90;
                        List<Callaren.printHelp> list = array[j];

                        // heightpadding takes xpos (25) and width takes ypos (90). height comes
                        // from the first item's Y and is shared by every item on the page.
                        float height = 0f, heightpadding = xpos, width = ypos;
                        for (int k = 0; k < list.Count; k++)
                        {
                            Callaren.printHelp printHelp = list[k];
                            if (k == 0)
                            {
                                height = printHelp.getY();
                            }
                            printHelp.print(page2, wid, heightpadding, height, width, regFont, d, graphics);
                        }
                    }
                }
            }

            try
            {
                // Only a null filename opens the save dialog. Cancelling returns false before any
                // audit log is written.
                if (filename == null)
                {
                    SaveFileDialog sFD = new SaveFileDialog();
                    sFD.CheckPathExists = true;
                    sFD.DefaultExt = ".pdf";
                    sFD.FileName = "medrec.pdf";
                    sFD.Filter = "PDF (*.pdf)|*.pdf";
                    sFD.Title = "Save Medical Records PDF File";
                    if (!DialogResult.OK.Equals(sFD.ShowDialog()))
                        return false;
                    filename = sFD.FileName;
                }

                // If gathering the audit logs fails, the error is logged and the PDF is still
                // written.
                List<normeto.libs.AuditLog_RecordAction.AddWrapper> alAddList = null;
                try
                {
                    getAuditLogsForDisplayedData(pdfLogPages, out alAddList);
                }
                catch (Exception ex) { normeto.opti.utilities.Logger.WriteError(ex); }

                normeto.libs.AuditLog_RecordAction.convertAndAdd2(alAddList, normeto.libs.NORMETOAdmin.DataActionType.Print, "Printing", "to PDF");

                // Any exception while creating the file is caught below, which shows "Unable to
                // Save PDF File" and returns false.
                d.createPDF(filename);
                d.Dispose();

                admin.addUserLog(33, 4, npiStr, 2, acctid);

                if (runFile == true) {
                    System.Diagnostics.Process.Start(filename);
                }
                return true;
            }
            catch (Exception ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
                MessageBox.Show("Unable to Save PDF File");
            }
            return false;
        }
        
        /// <summary>
        /// Exports the shown record to XPS, but does nothing when the selected tab is a drug or
        /// prescription tab. Current-record tabs are looked up by index in names, and older-record
        /// tabs by matching sc_name to the tab's text. Only SystemException is caught.
        /// </summary>
        private void printToXPS(object sender, EventArgs e)
        {
            if (tabControl1.Visible)
            {
                if (names[tabControl1.SelectedIndex].drug || names[tabControl1.SelectedIndex].pres)
                    return;
            }
            else if (tabControl2.Visible && tabControl2.SelectedTab != null)
            {
                bool drug = false;
                bool pres = false;
                string name = tabControl2.SelectedTab.Text;
                // The first name with matching sc_name decides. If no name matches, the export
                // goes ahead.
                for (int i = 0; i < names.Length; i++)
                    if (string.Equals(names[i].sc_name, name))
                    {
                        drug = names[i].drug;
                        pres = names[i].pres;
                        break;
                    }
                if (drug || pres)
                    return;
            }

            try
            {
                SaveFileDialog sFD = new SaveFileDialog();
                sFD.CheckPathExists = true;
                sFD.DefaultExt = ".xps";
                sFD.FileName = "medrec.xps";
                sFD.Filter = "XPS Document (*.xps)|*.xps";
                sFD.Title = "Save Medical Records XPS File";
                if (sFD.ShowDialog() == DialogResult.OK)
                {
                    print(this, 0.8f, false, true, sFD.FileName, false);
                    admin.addUserLog(33, 5, mrStartDateTimeTB.Text, 2, acctid);
                    // The saved file is opened only if it exists after printing.
                    if (File.Exists(sFD.FileName)) {
                        System.Diagnostics.Process.Start(sFD.FileName);
                    }
                }
            }
            catch (SystemException ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
                MessageBox.Show("Unable to Save File");
            }
        }

        private void search_Click(object sender, EventArgs e)
        {
            // Find-and-replace opens only when the focused control is a TextBox.
            TextBox tB = this.ActiveControl as TextBox;
            if (tB != null)
                Callaren.findAndReplace.ShowForm(this); ;
        }

        private void promptMeaningfulUse(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Shifts fields up by 20 using the context menu that owns the clicked item.
        /// </summary>
        private void pullFields(object sender, EventArgs e)
        {
            var mi = (MenuItem)sender;
            ContextMenu cm = (ContextMenu)mi.Parent;
            push(cm, -20);
        }

        /// <summary>
        /// Moves every control on the menu's source tab page whose Y is at or below the stored
        /// point by incr. With Tag at Y 300 and incr 20, a control at 300 moves to 320 while one at
        /// 299 stays put. The source must be a TabPage and Tag a Point, or the catch shows the
        /// "select a field" message.
        /// </summary>
        private void push(ContextMenu cm, int incr)
        {
            try
            {
                TabPage tp = (TabPage)cm.SourceControl;
                Point p = (Point)cm.Tag;
                int startY = p.Y;
                for (int i = tp.Controls.Count - 1; i >= 0; i--)
                {
                    Control c = tp.Controls[i];
                    if (!(c.Location.Y < startY))
                    {
                        c.Location = new Point(c.Location.X, c.Location.Y + incr);
                    }
                }
            }
            catch (Exception ex)
            {
                normeto.opti.utilities.Logger.WriteError(ex);
                MessageBox.Show("Please select a field prior to pressing the F8 key.", "No Field Selected");
                return;
            }
        }

        /// <summary>
        /// Shifts fields down by 20 through the same routine as pullFields.
        /// </summary>
        private void pushFields(object sender, EventArgs e)
        {
            var mi = (MenuItem)sender;
            ContextMenu cm = (ContextMenu)mi.Parent;
            push(cm, 20);
        }

        private void rbDrawMode_CheckedChanged(object sender, EventArgs e)
        {
            // Reacts only when the button becomes checked. The other mode button's handler covers
            // the switch back.
            if (rbDrawMode.Checked == true)
            {
                currentMode = EditMode.Draw;
            }
        }

        private void rbSelectMode_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSelectMode.Checked == true)
            {
                currentMode = EditMode.Select;
            }
        }
        #endregion
        #region stuff

        /// <summary>
        /// Reads lines like "1:section:query" or "2:section:query" from tr and runs each query
        /// against the Access file. For each query that returns rows, the section is paired with
        /// the first cell of the first row. A missing file gives a single empty row after a
        /// message.
        /// </summary>
        private string[][] readAccess(string mdbfile, string defaultDir, TextReader tr)
        {
            string str;
            if (!File.Exists(mdbfile))
            {
                MessageBox.Show("Unable to locate Access DataBase (" + mdbfile + ")");
                return new string[][] { new string[0] };
            }
            List<string[]> parse = new List<string[]>();
            for (int i = 0; null != (str = tr.ReadLine()); i++)
            {
                if (str.StartsWith("1:") || str.StartsWith("2:"))
                {
                    // The section runs from index 2 up to the next colon found from index 3. For
                    // "1:abc:SELECT x", the colon is at 5, the section is "abc" and the query
                    // starts at 6.
                    string section = str.Substring(2, str.IndexOf(':', 3) - 2);
                    string query = str.Substring(3 + section.Length);
                    DataTable tmpDT = runQueryAccess(mdbfile, query);
                    if (tmpDT.Rows.Count != 0)
                        parse.Add(new string[] { section, tmpDT.Rows[0][0].ToString() });
                }
            }
            return parse.ToArray();
        }

        /// <summary>
        /// Returns every CSV value as a pair of its 1-based position and the value, so the third
        /// value becomes ["3", value]. When alwaysUseLatest is set, the newest matching file is
        /// used, and if none is found the result is a single empty row.
        /// </summary>
        private string[][] readFileCSV(string csvfile, int num, TextReader tr, bool alwaysUseLatest)
        {
            if (alwaysUseLatest)
            {
                string pattern = "*.csv";
                // For a non-.csv name with a three-letter extension, that extension becomes the
                // search pattern. For example, "data.txt" has its dot at 4 and length 8, so the
                // pattern is "*.txt".
                if (!csvfile.EndsWith(".csv"))
                {
                    int loc = csvfile.LastIndexOf('.');
                    if (csvfile.Length - loc == 4)
                        pattern = "*" + csvfile.Substring(loc);
                }
                csvfile = getLatestFile(csvfile, pattern);
                if (csvfile == null)
                    return new string[][] { new string[0] };
            }

            lastimportfile = csvfile;

            TextReader csv = new StreamReader(csvfile);
            string file = csv.ReadToEnd();
            csv.Close();

            string[] vs = GARMEMEX.CSV.readCSV(file);
            List<string[]> parse = new List<string[]>();

            for (int i = 0; i < vs.Length; i++)
            {
                // A value of exactly "0.00" is stored as "-0.00".
                if ("0.00".Equals(vs[i]))
                {
                    vs[i] = "-0.00";
                }
                parse.Add(new string[] { Convert.ToString(i + 1), vs[i] });
            }

            return parse.ToArray();
        }

        /// <summary>
        /// Pulls CSV values according to mapping lines "num:q:..." read from tr. q 1 finds each
        /// comma-separated label and takes the cell pm places after it, q 2 counts pos cells back
        /// from the end, q 6 returns the file path and q 7 returns the file's creation time.
        /// Malformed lines are logged and skipped. When no latest file is found, an empty array
        /// comes back.
        /// </summary>
        private string[][] readFileCSVMixed(string csvfile, int number, TextReader tr, bool alwaysUseLatest)
        {
            if (alwaysUseLatest)
            {
                csvfile = getLatestFile(csvfile, "*.csv");
                if (csvfile == null)
                {
                    return new string[0][];
                }
            }

            lastimportfile = csvfile;

            TextReader csv = new StreamReader(csvfile);

            var parse = new List<string[]>();

            string file = csv.ReadToEnd();
            string[] list = GARMEMEX.CSV.readCSV(file);

            string str = null;
            while (null != (str = tr.ReadLine()))
            {
                try
                {
                    string[] x0x = str.Split(':');
                    int num = int.Parse(x0x[0]);
                    int q = int.Parse(x0x[1]);

                    switch (q)
                    {
                        case 1:
                            {
                                // Each label adds its own entry under the same num. For
                                // "5:1:OD,OS:2", the cell two after the first "OD" and the cell
                                // two after the first "OS" are both added when they exist.
                                string[] tmp = x0x[2].Split(',');
                                for (int j = 0; j < tmp.Length; j++)
                                {
                                    int pm = int.Parse(x0x[3]);
                                    for (int i = 0; i < list.Length; i++)
                                        if (list[i].Equals(tmp[j]))
                                        {
                                            // If the offset runs past the end of the row, no entry
                                            // is added for that label.
                                            if (list.Length > i + pm)
                                                parse.Add(new string[] { num.ToString(), removeSpace(list[i + pm]) });
                                            break;
                                        }
                                }
                            }
                            break;
                        case 2:
                            {
                                int pos = int.Parse(x0x[2]);
                                // A pos of 1 takes the last cell. Out-of-range values raise an
                                // error that the catch logs.
                                parse.Add(new string[] { num.ToString(), removeSpace(list[list.Length - pos]) });
                            }
                            break;
                        case 6:
                            parse.Add(new string[] { num.ToString(), csvfile });
                            break;
                        case 7:
                            parse.Add(new string[] { num.ToString(), File.GetCreationTime(csvfile).ToString("hh:mm tt") });
                            break;
                    }
                }
                catch (Exception ex)
                {
                    normeto.opti.utilities.Logger.WriteError(ex);
                }
            }
            try
            {
                csv.Close();
            }
            catch (Exception ex) { normeto.opti.utilities.Logger.WriteError(ex); }

            return parse.ToArray();
        }

        /// <summary>
        /// Each mapping line is split at its first colon into a number and a pattern, and the
        /// pattern may contain further colons. The pattern is matched against the whole raw file
        /// text, and lines the pattern doesn't resolve add nothing. Parse errors here are not
        /// caught and reach the caller.
        /// </summary>
        private string[][] readFileCSVMixedPattern(string csvfile, TextReader tr, bool alwaysUseLatest)
        {
            if (alwaysUseLatest)
            {
                csvfile = getLatestFile(csvfile, "*.csv");
                if (csvfile == null)
                {
                    return new string[][] { new string[0] };
                }
            }

            lastimportfile = csvfile;

            TextReader csv = new StreamReader(csvfile);

            string file = csv.ReadToEnd();
            csv.Close();

            var parse = new List<string[]>();

            string str = null;
            while (null != (str = tr.ReadLine()))
            {
                int index = str.IndexOf(':');
                int num = int.Parse(str.Substring(0, index));
                string pattern = str.Substring(index + 1);
                string dest = getCSVMixedPatternXML(pattern, file);
                if (dest != null)
                    parse.Add(new string[] { num.ToString(), dest });
            }

            return parse.ToArray();
        }
        #endregion
    }
}
