/*
 * Exports a patient's record tabs to PDF or XPS files, uploads the PDFs to the account, and reads
 * external files into rows of {field number, value}. uploadAllToPDF renders today's record when
 * any tab is marked saved. It then has printAllMedRecsToPDF select each dated entry in mrCmbBx and
 * render the older record shown in tabControl2. Each resulting file is uploaded unless
 * checkForWebFile already reports it for the account. printToPDF builds a cover page and then one
 * PDF page per layout page, switching the tab control's selection so that each tab is laid out in
 * turn. The remaining handlers shift fields on a tab page, set the edit mode, and parse Access
 * queries and CSV files as directed by a spec reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DicomImageViewer;
using GARMEMEX;
using normeto.libs;
using Callaren;
using normeto.opti.utilities;
using modeSelection = normeto.opti.utilities.DoctorModeSelectForm.modeSelection;
using ResponsibleDocument = normeto.opti.utilities.Utilities.ResponsibleDocument;
using normeto.opti.eyecarrot;
using System.Security.Cryptography;
using normeto.opti.easyappt;
using System.Text;
using normeto.opti.codesafe;
using Renci.SshNet;


namespace Insight3
{
    /// <summary>
    /// Summary description for recPage.
    /// </summary>
    public partial class recPage : Insight3.mainPage_win, normeto.libs.I_AuditLog_Control, CNI_Interface.IRecPage
    {
        #region private events

        #region Main Menu Record
        private void uploadAllToPDF(object sender, EventArgs e)
        {
            // Every PDF this export produces goes into the temp folder under rootDir;
            // printAllMedRecsToPDF creates that folder if it is missing.
            string folder = NORMETOAdmin.rootDir + "//temp";

            // The F9 display flag is cleared for the export and restored in the finally block,
            // whether the export succeeds or throws.
            bool holdval = Utilities.recPage_displayFocusF9;
            // True only when the hide-blanks menu item raised the event; it reaches printToPDF as
            // its hideblanks argument, not printAllMedRecsToPDF's lastonly.
            bool lastonly = sender == printToPDFHideBlanksMI;
            StringBuilder sb = new StringBuilder();
            try
            {
                List<UploadInfo> upload = new List<UploadInfo>();
                Utilities.recPage_displayFocusF9 = false;
                bool haveSaved = false;
                // Today's record is exported only when at least one current tab is marked save;
                // the loop stops at the first one found.
                for (int i = 0; i < names.Length; i++)
                {
                    if (names[i].save)
                    {
                        haveSaved = true;
                        break;
                    }
                }

                if (haveSaved)
                {
                    // Slashes and colons in the display date become underscores so the date can
                    // appear in a file name; this gives one name per day, so a second export on
                    // the same day reuses the same path.
                    string cfn = folder + "//medrec" + NORMETOAdmin.displayDate(DateTime.Today).Replace("/", "_").Replace(":", "_") + ".pdf";

                    // A non-null filename means no save dialog appears; printAllTabs is false, so
                    // only saved tabs, or every tab in edit mode, are written.
                    printToPDF(tabControl1, names, cfn, false, lastonly, false);
                    UploadInfo info = new UploadInfo();
                    info.fileLocation = cfn;
                    info.description = "Electronic Health Record for " + NORMETOAdmin.displayDate(DateTime.Today);
                    info.empid = getDoctorID();
                    info.locid = admin.locid;
                    upload.Add(info);
                }

                // Older records are appended after today's entry with lastonly false, so today's
                // dated item is not excluded there.
                upload.AddRange(printAllMedRecsToPDF(folder, false));

                for (int i = 0; i < upload.Count; i++)
                {
                    // A null or empty id list means the path is not yet stored for this account;
                    // because file names are date based, a date that was uploaded earlier is
                    // skipped.
                    int[] ids = admin.checkForWebFile(acctid, upload[i].fileLocation);
                    if (ids == null || ids.Length == 0)
                    {
                        admin.addUserLog((int)admin.UserLogAction.userlog_action_externalprint_pdf, 6, upload[i].fileLocation, (short)NORMETOAdmin.Source.manual, acctid);
                        // Each file is uploaded on its own, as a one-element array, after its
                        // print action is logged.
                        uploadDoc(new UploadInfo[]{ upload[i] }, true);
                    }
                    else
                    {
                        sb.Append("Skipped: File Already Exists " + upload[i].fileLocation).AppendLine();
                    }

                }
                // The count message appears only when nothing was skipped, so it then equals the
                // number uploaded; otherwise the box lists only the skipped paths.
                if (sb.Length == 0)
                {
                    sb.Append(upload.Count.ToString() + " files uploaded");
                }
                CustomMessageBox.ShowBox("Upload Results", sb.ToString());
            }
            catch (Exception)
            {
            }
            finally
            {
                Utilities.recPage_displayFocusF9 = holdval;
            }
        }

        /// <summary>
        /// Only combo entries containing "/" (dated records) are processed. Setting SelectedIndex
        /// comes before the oldRecTabPages check, and the combo is left on the last item visited.
        /// An exception on one item is logged and the loop moves to the next item.
        /// </summary>
        public UploadInfo[] printAllMedRecsToPDF(string folder, bool lastonly = false)
        {
            List<UploadInfo> upload = new List<UploadInfo>();
            for (int i = 0; i < mrCmbBx.Items.Count; i++)
            {
                try
                {
                    if (mrCmbBx.Items[i].ToString().Contains("/"))
                    {
                        mrCmbBx.SelectedIndex = i;
                        if (oldRecTabPages != null && oldRecTabPages.Count > 0)
                        {
                            if (lastonly)
                            {
                                // The whole item text must equal today's date in MM/dd/yyyy form;
                                // an item that carries any extra text does not match and is still
                                // exported.
                                if (mrCmbBx.Items[i].ToString() == DateTime.Today.ToString("MM/dd/yyyy"))
                                {
                                    continue;
                                }
                            }
                            if (!Directory.Exists(folder))
                            {
                                Directory.CreateDirectory(folder);
                            }

                            // The first 10 characters of the combo text form the date part of the
                            // name; text shorter than 10 characters throws, and the per-item catch
                            // skips that record.
                            string cfn = folder + "\\medrec" + mrCmbBx.Text.Substring(0, 10).Replace("/", "_").Replace(":", "_") + ".pdf";
                            UploadInfo info = new UploadInfo();
                            info.fileLocation = cfn;
                            info.description = "Electronic Health Record for " + mrCmbBx.Text.Substring(0, 10);
                            // The record's date selects which completed entry supplies the
                            // employee and location written to the upload info.
                            DateTime? dt = getOldMedRecDate();
                            info.empid = getOldMedCompEmpid(dt);
                            info.locid = getOldMedCompLocid(dt);
                            // printAllTabs is true here, so every non-null old tab is rendered
                            // whether or not it is marked save.
                            printToPDF(tabControl2, oldRecTabPages.ToArray(), cfn, false, false, true);
                            upload.Add(info);
                        }
                    }
                }
                catch (Exception lex)
                {
                    Logger.WriteError(lex);
                }
            }
            return upload.ToArray();
        }
        /// <summary>
        /// Returns the empid of the first entry in comps, then compsRX, whose start falls on the
        /// same calendar day as odate, ignoring the time of day; 0 when none matches. A null odate
        /// throws when .Value is read.
        /// </summary>
        private int getOldMedCompEmpid(DateTime? odate)
        {
            for (int i = 0; i < comps.Length; i++)
            {
                if (comps[i].startDateTime.Value.Date.Equals(odate.Value.Date))
                {
                    return comps[i].empid;
                }
            }
            for (int i = 0; i < compsRX.Length; i++)
            {
                if (compsRX[i].startDateTime.Value.Date.Equals(odate.Value.Date))
                {
                    return compsRX[i].empid;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same date search as getOldMedCompEmpid, but it returns locid and falls back to
        /// admin.locid rather than 0 when no entry matches.
        /// </summary>
        private int getOldMedCompLocid(DateTime? odate)
        {
            for (int i = 0; i < comps.Length; i++)
            {
                if (comps[i].startDateTime.Value.Date.Equals(odate.Value.Date))
                {
                    return comps[i].locid;
                }
            }
            for (int i = 0; i < compsRX.Length; i++)
            {
                if (compsRX[i].startDateTime.Value.Date.Equals(odate.Value.Date))
                {
                    return compsRX[i].locid;
                }
            }
            return admin.locid;
        }

        /// <summary>
        /// By default x1=1080 and y1=800; with printPDF8511 they become 792 and 612 (72 units per
        /// inch on an 8.5 by 11 sheet); printLandscape swaps them. Text rows are placed at x1 minus
        /// an offset, so x1 serves as the top coordinate of each page.
        /// </summary>
        private bool printToPDF(TabControl tc, RecTabPage[] tabs, string filename, bool runFile, bool hideblanks, bool printAllTabs)
        {
            int y = 1080;
            int x = 800;
            if (NORMETOAdmin.getBoolIniVal("printPDF8511"))
            {
                y = 792;
                x = 612;
            }
            int x1 = y;
            int y1 = x;
            if (NORMETOAdmin.getBoolIniVal("printLandscape"))
            {
                y1 = y;
                x1 = x;
            }
            AuditLog_RecordAction.AddWrapper awpt = null;
            // The audit wrapper filled here also receives the birthday lookup, and a printing
            // action is logged against it.
            string patName = getPatName(out awpt);

            AuditLog_RecordAction.convertAndAdd2(awpt, NORMETOAdmin.DataActionType.Printing, "Printing", "to PDF");
            string docName = providerCmbBx.Text;
            string currentdatetime = mrStartDateTimeTB.Text;
            if (currentdatetime != null)
            {
                // Removes a midnight time so that a date-only start shows just the date after the
                // signature.
                currentdatetime = currentdatetime.Replace(" 12:00 AM", string.Empty);
            }
            // A second printing action is logged only when a birthday is found; otherwise the
            // birth date field stays blank.
            DateTime? bday = admin.getPatBday(acctid, ref awpt);
            string bdayStr = "";
            if (bday.HasValue)
            {
                AuditLog_RecordAction.convertAndAdd2(awpt, NORMETOAdmin.DataActionType.Printing, "Printing", "to PDF");
                bdayStr = NORMETOAdmin.displayDate(bday);
            }


            sharpPDF.pdfDocument mydoc = new sharpPDF.pdfDocument(patName + " Records", docName);
            sharpPDF.pdfPage myfirstpage = mydoc.addPage(x1, y1);
            sharpPDF.Fonts.pdfAbstractFont myFont = mydoc.getFontReference(sharpPDF.Enumerators.predefinedFont.csTimes);
            // Cover labels sit at 80 and their values at 250, in rows 20 units apart starting 280
            // below the top.
            myfirstpage.addText("Medical Records For", 80, x1 - 280, myFont, 14);
            myfirstpage.addText(": " + patName, 250, x1 - 280, myFont, 14);

            myfirstpage.addText("Date Of Birth", 80, x1 - 300, myFont, 14);
            myfirstpage.addText(": " + bdayStr, 250, x1 - 300, myFont, 14);

            myfirstpage.addText("Electronically signed by", 80, x1 - 320, myFont, 14);
            myfirstpage.addText(": " + docName + "         " + currentdatetime, 250, x1 - 320, myFont, 14);
            myfirstpage.addText("Tabs Filled Out", 80, x1 - 340, myFont, 14);
            int offsets = 0;
            List<RecTabPage> rtps = new List<RecTabPage>();
            // The 1x1 bitmap only supplies a Graphics object for the layout and print calls;
            // nothing is drawn into it for the output.
            using (Bitmap bmp = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    for (int k = 0; tabs != null && k < tabs.Length; k++)
                    {
                        // A tab is included when printAllTabs is set and the tab exists, when it
                        // is marked save, or when edit mode is on; each included tab is collected
                        // so its audit logs can be written later.
                        if ((tabs[k] != null && printAllTabs) || tabs[k].save || Utilities.recPage_edit_mode)
                        {
                            ValneVo.Add(ref rtps, tabs[k]);

                            // Index k of the tab array must match index k of tc's tab pages,
                            // because selecting the page makes it current before its layout is
                            // read.
                            tc.SelectedIndex = k;
                            string name = tabs[k].name;
                            // Lays the tab out at a 0.8 scale into pages, each page being a list
                            // of printHelp items; hideblanks and edit mode are passed to the
                            // layout.
                            List<List<printHelp>> pages = recPage_print.getArrayListPH(g, tc.TabPages[k], 0.8f, Utilities.recPage_edit_mode, hideblanks, mp == null);

                            // Each tab adds one cover row 20 units lower, starting 340 below the
                            // top; for example, the third included tab lands at x1 minus 380.
                            myfirstpage.addText(": " + name + " [pages:" + pages.Count + "]", 250, x1 - 340 - 20 * offsets, myFont, 14);
                            offsets += 1;

                            for (int j = 0; j < pages.Count; j++)
                            {
                                sharpPDF.pdfPage page = mydoc.addPage(x1, y1);

                                // Every content page has two 10-point header lines, at 30 and 45
                                // below the top, with the tab name and "page j+1 of N".
                                page.addText(patName + "    " + bdayStr + "    " + name + "                                                                                                    page " + (j + 1) + " of " + pages.Count, 30, x1 - 30, myFont, 10);
                                page.addText("Electronically signed by: " + docName + "         " + currentdatetime, 30, x1 - 45, myFont, 10);
                                List<printHelp> col = pages[j];
                                float start = 0;
                                float width = 25;
                                float width1 = 90;
                                for (int i = 0; i < col.Count; i++)
                                {
                                    printHelp ph = col[i];
                                    if (i == 0)
                                    {
                                        // start is the Y of the first item on the page, and it is
                                        // passed to every item's print so that all items on that
                                        // page are positioned relative to it.
                                        start = ph.getY();
                                    }
                                    ph.print(page, x1, width, start, width1, myFont, mydoc, g);
                                }
                            }
                        }
                    }
                }
            }
            try
            {
                // When no file name is given, the user picks one; cancelling returns false before
                // any audit log or file write, and the built document is not saved.
                if (filename == null)
                {
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.CheckPathExists = true;
                    sfd.DefaultExt = ".pdf";
                    sfd.FileName = "medrec.pdf";
                    sfd.Filter = "PDF (*.pdf)|*.pdf";
                    sfd.Title = "Save Medical Records PDF File";

                    if (!DialogResult.OK.Equals(sfd.ShowDialog()))
                    {
                        return false;
                    }
                    filename = sfd.FileName;
                }

                List<AuditLog_RecordAction.AddWrapper> awp = null;
                // Audit logs are gathered only for the tabs actually rendered (rtps) and are
                // recorded as printing before the file is written.
                getAuditLogsForDisplayedData(rtps, out awp);

                AuditLog_RecordAction.convertAndAdd2(awp, NORMETOAdmin.DataActionType.Printing, "Printing", "to PDF");

                // On success the document is written and disposed, and user log code 4 is added
                // with the provider name. An exception is logged, reported to the user, and the
                // method returns false.
                mydoc.createPDF(filename);
                mydoc.Dispose();
                admin.addUserLog((int)admin.UserLogAction.userlog_action_externalprint_pdf, 4, docName, (short)NORMETOAdmin.Source.manual, acctid);
                if (runFile)
                {
                    // runFile opens the written PDF with its default handler; every call in this
                    // file passes false.
                    System.Diagnostics.Process.Start(filename);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                MessageBox.Show("Unable to Save PDF File");
            }
            return false;
        }

        /// <summary>
        /// Does nothing when the current tab is a drug or prescription tab. In tabControl2 the tab
        /// is found by matching its text against sc_name, first match wins; with no match, both
        /// flags stay false and export proceeds.
        /// </summary>
        private void printToXPS(object sender, EventArgs e)
        {
            if (tabControl1.Visible)
            {
                if (names[tabControl1.SelectedIndex].drug || names[tabControl1.SelectedIndex].pres)
                {
                    return;
                }
            }
            else if (tabControl2.Visible && tabControl2.SelectedTab != null)
            {
                bool drug = false;
                bool pres = false;
                string tabtxt = tabControl2.SelectedTab.Text;
                for (int i = 0; i < names.Length; i++)
                {
                    if (String.Equals(names[i].sc_name, tabtxt))
                    {
                        drug = names[i].drug;
                        pres = names[i].pres;
                        break;
                    }
                }
                if (drug | pres)
                {
                    return;
                }
            }

            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.CheckPathExists = true;
                sfd.DefaultExt = ".xps";
                sfd.FileName = "medrec.xps";
                sfd.Filter = "XPS Document (*.xps)|*.xps";
                sfd.Title = "Save Medical Records XPS File";

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // After print writes the XPS file, user log code 5 records the record's start
                    // time, and the file is opened only if it now exists. Only SystemException is
                    // caught.
                    print(this, 0.8f, false, true, sfd.FileName, false);
                    admin.addUserLog((int)admin.UserLogAction.userlog_action_externalprint_pdf, 5, mrStartDateTimeTB.Text, (short)NORMETOAdmin.Source.manual, acctid);
                    if (File.Exists(sfd.FileName))
                    {
                        System.Diagnostics.Process.Start(sfd.FileName);
                    }
                }
            }
            catch (SystemException ex)
            {
                Logger.WriteError(ex);
                MessageBox.Show("Unable to Save File");
            }
        }
        #endregion Main Menu Record

        #region Main Menu Tools
        /// <summary>
        /// The find-and-replace form opens only while a TextBox has focus.
        /// </summary>
        private void search_Click(object sender, EventArgs e)
        {
            TextBox tb = ActiveControl as TextBox;
            if (tb != null)
            {
                findAndReplace.ShowForm(this);
            }
        }

        #endregion

        #region Main Menu File
        private void promptMeaningfulUse(object sender, FormClosedEventArgs e)
        {
        }
        #endregion
        #region Main Menu Template
        private void pullFields(object sender, EventArgs e)
        {
            // Pulling moves every field at or below the menu's point up by 20 units; pushFields
            // moves them down by 20.
            ContextMenu cm = (ContextMenu)((MenuItem)sender).Parent;
            push(cm, -20);
        }
        private void push(ContextMenu cm, int incr)
        {
            try
            {
                // The menu's SourceControl must be a TabPage and its Tag a Point; if either cast
                // fails, the error is logged and the user is asked to select a field. Example:
                // with Tag Y=200 and incr 20, a control at Y=250 moves to 270, while one at Y=150
                // stays put.
                TabPage tp = (TabPage)cm.SourceControl;
                Point p = (Point)cm.Tag;
                int y = p.Y;
                for (int i = tp.Controls.Count - 1; i >= 0; i -= 1)
                {
                    Control c1 = tp.Controls[i];
                    if (c1.Location.Y >= y)
                    {
                        c1.Location = new Point(c1.Location.X, c1.Location.Y + incr);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                MessageBox.Show("Please select a field prior to pressing the F8 key.", "No Field Selected");
            }

        }
        private void pushFields(object sender, EventArgs e)
        {
            ContextMenu cm = (ContextMenu)((MenuItem)sender).Parent;
            push(cm, 20);
        }

        private void rbDrawMode_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both checking and unchecking, so the mode is set only by the
            // button that became checked.
            if (rbDrawMode.Checked)
            {
                currentMode = EditMode.Draw;
            }
        }

        private void rbSelectMode_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSelectMode.Checked)
            {
                currentMode = EditMode.Select;
            }
        }

        /// <summary>
        /// Spec lines of the form "1:wo:query" or "2:wo:query" run their query, and only the first
        /// cell of the first row is kept. Example: "1:12:SELECT a FROM t" finds the colon at index
        /// 4, so wo="12" and query="SELECT a FROM t". Other lines and empty results are skipped; a
        /// missing database returns one empty row.
        /// </summary>
        private string[][] readAccess(string mdbfile, string defaultDir, TextReader tr)
        {
            string s;


            if (!File.Exists(mdbfile))
            {
                MessageBox.Show("Unable to locate Access DataBase (" + mdbfile + ")");
                const int length = 1;
                string[][] errormessage = new string[length][];
                errormessage[0] = new string[0];
                return errormessage;
            }

            List<string[]> output = new List<string[]>();

            for (int ii = 0; (s = tr.ReadLine()) != null; ii++)
            {
                if (s.StartsWith("1:") || s.StartsWith("2:"))
                {
                    string wo = s.Substring(2, s.IndexOf(':', 3) - 2);
                    string query = s.Substring(3 + wo.Length);
                    DataTable table = runQueryAccess(mdbfile, query);
                    if (table.Rows.Count != 0)
                    {
                        const int length = 2;
                        string[] x = new string[length];
                        x[0] = wo;
                        x[1] = table.Rows[0][0].ToString();
                        output.Add(x);
                    }
                }

            }

            return output.ToArray();


        }

        /// <summary>
        /// Returns every CSV field with its 1-based position; a field exactly "0.00" becomes
        /// "-0.00". Example: fields A and 0.00 give {"1","A"} and {"2","-0.00"}. With
        /// alwaysUseLatest, a three-letter extension other than .csv, such as ".txt", sets the
        /// search pattern to "*.txt"; if no file is found, one empty row is returned.
        /// </summary>
        private string[][] readFileCSV(string csvfile, int num, TextReader tr, bool alwaysUseLatest)
        {
            if (alwaysUseLatest)
            {
                string find = "*.csv";
                if (!csvfile.EndsWith(".csv"))
                {
                    int lastdot = csvfile.LastIndexOf('.');
                    if ((csvfile.Length - lastdot) == 4)
                        find = "*" + csvfile.Substring(lastdot);
                }

                csvfile = getLatestFile(csvfile, find);
                if (csvfile == null)
                {
                    return new string[][] { new string[0] };
                }
            }
            TextReader reader = new StreamReader(csvfile);

            string responses = reader.ReadToEnd();
            reader.Close();

            string[] words = CSV.readCSV(responses);
            List<string[]> bb = new List<string[]>();

            for (int i = 0; i < words.Length; i++)
            {
                if ("0.00".Equals(words[i]))
                {
                    words[i] = "-0.00";
                }
                string[] x = new string[2];
                x[0] = Convert.ToString(i + 1);
                x[1] = words[i];
                bb.Add(x);
            }

            return bb.ToArray();

        }


        /// <summary>
        /// Spec lines are "wo:type:args". Type 1 "wo:1:L1,L2:off" takes, for each label, the field
        /// off places after its first exact match, when that field is in range. Type 2 "wo:2:n"
        /// takes the nth field from the end, so n=1 is the last. Type 6 returns the path and type 7
        /// the file's creation time as hh:mm tt. Other types are ignored, and a line that fails to
        /// parse is logged and skipped.
        /// </summary>
        private string[][] readFileCSVMixed(string csvfile, int number, TextReader tr, bool alwaysUseLatest)
        {
            if (alwaysUseLatest)
            {
                csvfile = getLatestFile(csvfile, "*.csv");
                if (csvfile == null)
                {
                    // Unlike the other readers, a missing latest file yields an array with no rows
                    // rather than one empty row.
                    return new string[0][];
                }
            }

            TextReader reader = new StreamReader(csvfile);
            List<string[]> output = new List<string[]>();
            string responses = reader.ReadToEnd();

            string[] fields = CSV.readCSV(responses);


            string s;
            while ((s = tr.ReadLine()) != null)
            {
                try
                {
                    string[] f = s.Split(':');
                    int wo = Int32.Parse(f[0]);
                    int type = Int32.Parse(f[1]);
                    switch (type)
                    {
                        case 1: //text based
                            {
                                string[] lookfor = f[2].Split(',');
                                for (int k = 0; k < lookfor.Length; k++)
                                {
                                    int loc = Int32.Parse(f[3]);
                                    for (int jj = 0; jj < fields.Length; jj++)
                                        if (fields[jj].Equals(lookfor[k]))
                                        {
                                            if (fields.Length > jj + loc)
                                                output.Add(new string[] { wo.ToString(), removeSpace(fields[jj + loc]) });
                                            break;
                                        }

                                }
                                break;
                            }
                        case 2: //count from end
                            {
                                int cnt = Int32.Parse(f[2]);


                                output.Add(new string[] { wo.ToString(), removeSpace(fields[fields.Length - cnt]) });


                                break;
                            }
                        case 6: //file name
                            {
                                output.Add(new string[] { wo.ToString(), csvfile });

                                break;
                            }
                        case 7: //mod datetime
                            {
                                output.Add(new string[] { wo.ToString(), File.GetCreationTime(csvfile).ToString("hh:mm tt") });

                                break;
                            }

                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteError(ex);
                }
            }
            try
            {
                // The CSV reader stays open until all spec lines are handled; a failure to close
                // it is logged rather than thrown.
                reader.Close();
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }

            return output.ToArray();

        }

        /// <summary>
        /// Each spec line "wo:pattern" is split at its first colon, and the pattern is matched
        /// against the whole file text by getCSVMixedPatternXML; null results are dropped. A line
        /// with no colon or a non-numeric prefix throws out of this method, because parsing here is
        /// not caught.
        /// </summary>
        private string[][] readFileCSVMixedPattern(string csvfile, TextReader tr, bool alwaysUseLatest)
        {
            if (alwaysUseLatest)
            {
                csvfile = getLatestFile(csvfile, "*.csv");
                if (csvfile == null)
                {
                    const int buffer = 1;
                    string[][] x = new string[buffer][];
                    x[0] = new string[0];
                    return x;
                }
            }

            var reader = new StreamReader(csvfile);

            string responses = reader.ReadToEnd();
            reader.Close();

            List<string[]> output = new List<string[]>();

            string s;
            while ((s = tr.ReadLine()) != null)
            {
                int sind = s.IndexOf(':');
                int wo = Int32.Parse(s.Substring(0, sind));
                string t = s.Substring(sind + 1);

                string r = getCSVMixedPatternXML(t, responses);
                if (r != null)
                {
                    const int bufflen = 2;
                    string[] x = new string[bufflen];
                    x[0] = wo.ToString();
                    x[1] = r;
                    output.Add(x);
                }
            }

            return output.ToArray();

        }
        #endregion

        #endregion private events

    }
}
