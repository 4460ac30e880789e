/*
 * Shows a clinical document as a checkable tree of sections and entries beside an HTML rendering,
 * and lets the user choose what is shown and how it is ordered. Every public constructor first
 * runs the private one, which builds the controls, installs NodeSorter and loads the saved section
 * order and initial checks; it then sets cdoc and ccdWrap and calls loadLeftBarTreeView, which
 * fills the tree and calls refreshBrowser. Checking or unchecking a node runs
 * treeView1_AfterCheck, which adds or removes entries, observations or table rows through ccdWrap
 * and then re-renders. refreshBrowser copies the document with only the checked section
 * components, runs it through an XSLT resource and writes the result into webBrowser2. Section
 * order lives as normalized names in NodeSorter.sortOrderList: the Move Up/Down menus edit it, and
 * Save Settings stores it in INI data along with a "checks" string for the initial display list.
 */
using CCD_SDTC;
using normeto.opti.utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

namespace normeto.libs
{
    /// <summary>
    /// A UserControl that can be shown on its own Form through show(). It holds one document and
    /// its wrapper for its whole lifetime.
    /// </summary>
    public class customCDAViewer : UserControl
    {
        /// <summary>
        /// The document whose sections fill the tree. A null value sends loadLeftBarTreeView down
        /// the background-worker path. For account-bound viewers it is replaced after each edit by
        /// a copy rebuilt from ccdWrap.
        /// </summary>
        private POCD_MT000040ClinicalDocument cdoc;
        /// <summary>
        /// Wrapper around cdoc that every entry and observation edit goes through. Its alAddWrap
        /// receives the view audit record written in treeviewClinicalSummary_Load.
        /// </summary>
        private ccdWrapper_R21 ccdWrap;
        /// <summary>
        /// Stays 0 unless a constructor receives an account. A nonzero value makes the add/remove
        /// helpers rebuild cdoc from ccdWrap, and UpdateCurrentPatient_Click and uploadDoc use it
        /// as the target account.
        /// </summary>
        private int acctid;
        private Employee emp;
        private NORMETOAdmin admin;
        private BackgroundWorker bw;
        /// <summary>
        /// The "ADD Patient Instruction" pseudo-node under the Instructions Section. Its Tag holds
        /// that POCD_MT000040Section, and treeView1_DoubleClick compares the selected node to it by
        /// reference.
        /// </summary>
        private TreeNode addIns;
        /// <summary>
        /// Callbacks raised by the import and patient buttons. They may be null; the account
        /// constructor leaves both unset, so those buttons do nothing there.
        /// </summary>
        private EventHandler createPat;
        private EventHandler mergePat;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.MenuStrip menuStripSave;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeEmptySectionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem initialDisplayListToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sectionsToolStripMenuItem;
        private System.Windows.Forms.WebBrowser webBrowser2;

        /// <summary>
        /// Puts an already built viewer on a new Form, docked to fill it. Because it uses Show
        /// rather than ShowDialog, the call returns at once and the form stays open without
        /// blocking the caller.
        /// </summary>
        public static void show(customCDAViewer cdav)
        {
            Form showForm = new Form();
            showForm.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            showForm.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            showForm.ClientSize = new System.Drawing.Size(962, 408);
            showForm.Name = "Import Clinical Doc";
            showForm.Text = "Import Clinical Doc";
            showForm.ShowIcon = false;
            showForm.SuspendLayout();
            // 
            // webBrowser1
            // 
            cdav.Dock = System.Windows.Forms.DockStyle.Fill;
            cdav.Location = new System.Drawing.Point(0, 0);
            cdav.MinimumSize = new System.Drawing.Size(20, 20);
            cdav.Name = "webBrowser1";
            cdav.Size = new System.Drawing.Size(962, 408);
            cdav.TabIndex = 0;

            showForm.Controls.Add(cdav);
            showForm.ResumeLayout();
            showForm.Show();
        }

        /// <summary>
        /// Stays true until the tree is first filled. While it is true, AfterCheck ignores events,
        /// so setting Checked on each new node does not edit the document or re-render once per
        /// node.
        /// </summary>
        private bool inital_load = true;
        /// <summary>
        /// Set around programmatic checkbox changes so the AfterCheck events those changes raise
        /// return at once instead of cascading again.
        /// </summary>
        private bool updating = false;

        /// <summary>
        /// Loads the wrapper for an account and employee through ccdWrapper_R21.Load and takes its
        /// document. The audit wrapper that Load returns through the out parameter is not kept
        /// here.
        /// </summary>
        public customCDAViewer(NORMETOAdmin _admin, int _acctid, Employee _emp)
            : this(_admin)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            ccdWrap = ccdWrapper_R21.Load(_acctid, _emp, out alAddWrap);
            cdoc = ccdWrap.CcdDocument;
            acctid = _acctid;
            emp = _emp;
            loadLeftBarTreeView();
            Show();
        }
        /// <summary>
        /// Wraps a document supplied by the caller with account 0. A fresh AddWrapper is set so
        /// that the audit call in treeviewClinicalSummary_Load has a target.
        /// </summary>
        public customCDAViewer(NORMETOAdmin _admin, POCD_MT000040ClinicalDocument _ccd, EventHandler _createPat, EventHandler _mergePat)
            : this(_admin)
        {
            cdoc = _ccd;
            ccdWrap = new ccdWrapper_R21(cdoc, 0, null);
            ccdWrap.alAddWrap = new AuditLog_RecordAction.AddWrapper();
            createPat = _createPat;
            mergePat = _mergePat;
            loadLeftBarTreeView();
            Show();
        }
        /// <summary>
        /// Same as the document constructor, except the document is first deserialized from XML
        /// text. An optional nonzero acctid makes later edits rebuild cdoc from the wrapper.
        /// </summary>
        public customCDAViewer(NORMETOAdmin _admin, string CDA_xml, EventHandler _createPat, EventHandler _mergePat, int acctid = 0)
            :this(_admin)
        {
            POCD_MT000040ClinicalDocument CDA = NORMETOAdmin.Deserialize<POCD_MT000040ClinicalDocument>(CDA_xml, true);
            cdoc = CDA;
            ccdWrap = new ccdWrapper_R21(cdoc, 0, null);
            ccdWrap.alAddWrap = new AuditLog_RecordAction.AddWrapper();
            createPat = _createPat;
            mergePat = _mergePat;
            this.acctid = acctid;
            loadLeftBarTreeView();
            Show();
        }

        /// <summary>
        /// Every public constructor chains here first, so the controls, the sorter and the saved
        /// settings exist before loadLeftBarTreeView runs.
        /// </summary>
        private customCDAViewer(NORMETOAdmin _admin)
        {
            admin = _admin;
            InitializeComponent();

            // The sorter must be installed before loadSortSettings, which casts TreeViewNodeSorter
            // to NodeSorter and replaces its list.
            treeView1.TreeViewNodeSorter = new NodeSorter();
            loadSortSettings();

            CrystalGUI.updateGUIcolors(this);
        }

        /// <summary>
        /// Target state for the next click on the "Sections" menu header. It starts false, so the
        /// first click unchecks every listed section.
        /// </summary>
        private bool all = false;
        private void WebBrowser2_Validated(object sender, EventArgs e)
        {
        }
        private void WebBrowser2_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        private void WebBrowser2_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {

        }

        private void WebBrowser2_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {

        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Chooses between two ways to fill the tree: a background worker when there is no document
        /// yet, or filling the tree directly when there is one.
        /// </summary>
        private void loadLeftBarTreeView()
        {
            // On this path the tree and buttons stay disabled until bw_RunWorkerCompleted
            // re-enables them and runs the same fill-and-render sequence as the else branch.
            if (cdoc == null)
            {
                // We need the background thread to build the structure
                this.treeView1.Enabled = false;
                this.button1.Enabled = false;
                this.button2.Enabled = false;
                this.button3.Enabled = false;
                this.bw = new BackgroundWorker();
                this.bw.WorkerReportsProgress = true;
                this.bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                this.bw.WorkerSupportsCancellation = true;
                this.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                this.bw.DoWork += new DoWorkEventHandler(bw_DoWork);
                this.bw.RunWorkerAsync();
            }
            else
            {
                // The order matters: apply the initial display checks, build the nodes, and only
                // then clear inital_load, so the user's later checks cascade while the
                // node-building checks did not.
                SetInitialCheckboxes();
                treeviewClinicalSummary_Load(null, null);
                inital_load = false;  //allow user to check on the main nodes to tick the sub nodes on.
                refreshBrowser();
            }
        }
        /// <summary>
        /// Finds the first unchecked section node and checks it then unchecks it again, which
        /// raises AfterCheck twice and so re-renders when events are not suppressed. It returns
        /// after the first such node and does nothing if every section is checked.
        /// </summary>
        private void checkuncheckfirst()
        {
            for (int i = 0; i < treeView1.Nodes[0].Nodes.Count; i++)
            {
                if (!treeView1.Nodes[0].Nodes[i].Checked)
                {
                    treeView1.Nodes[0].Nodes[i].Checked = true;
                    treeView1.Nodes[0].Nodes[i].Checked = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread once the worker finishes. It clears the status label and
        /// re-enables the controls disabled in loadLeftBarTreeView.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.label1.Text = "";
            this.treeView1.Enabled = true;
            this.button1.Enabled = true;
            button2.Enabled = true;
            this.button3.Enabled = true;
            SetInitialCheckboxes();
            treeviewClinicalSummary_Load(null, null);
            updating = true;
            inital_load = false;
            updating = false;  //allow user to check on the main nodes to tick the sub nodes on.
            refreshBrowser();
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            if (cdoc == null || acctid != 0)
            {
            }
        }

        /// <summary>
        /// Only string progress states are shown; any other UserState is ignored.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is string)
                this.label1.Text = (string)e.UserState;
        }

        /// <summary>
        /// Rebuilds the HTML view from the current tree state. Only the checked section nodes go
        /// into the rendered copy, and entry-level hiding is already applied by AfterCheck editing
        /// the section objects themselves.
        /// </summary>
        private void refreshBrowser()
        {
            // The tree is sorted first because the loop below reads section nodes in tree order,
            // so the rendered section order follows NodeSorter.
            treeView1.Sort();
            StringWriter writer = new System.IO.StringWriter();
            if (cdoc != null)
            {
                // The copy is given a new Component2 and StructuredBody holding only the checked
                // sections. The Component3 objects added to it are the same instances the tree
                // nodes hold as Tags.
                POCD_MT000040ClinicalDocument ccd = cdoc.ShallowCopy();
                ccd.component = new POCD_MT000040Component2();
                POCD_MT000040StructuredBody body = new POCD_MT000040StructuredBody();
                ccd.component.Item = body;
                List<POCD_MT000040Component3> comp = new List<POCD_MT000040Component3>();
                // Only direct children of the root are read. A child's own Checked state is not
                // read here, only the section node's.
                TreeNode n = treeView1.Nodes[0];
                for (int i = 0; i < n.Nodes.Count; i++)
                {
                    TreeNode t = n.Nodes[i];
                    if (t.Checked)
                    {
                        if (t.Tag is POCD_MT000040Component3)
                        {
                            comp.Add((POCD_MT000040Component3)t.Tag);
                        }
                    }
                }
                body.component = comp.ToArray();

                // The stylesheet is read from the embedded cda_test resource. It is reloaded and
                // recompiled on every refresh.
                XmlTextReader myxslfile = new XmlTextReader(new StringReader(EHR_Import_Export.Properties.Resources.cda_test));
                XslCompiledTransform xslTransform = new XslCompiledTransform();
                // XsltSettings.TrustedXslt turns on the document() function and embedded script
                // blocks for this stylesheet.
                xslTransform.Load(myxslfile, XsltSettings.TrustedXslt, new XmlUrlResolver());
                string CCD_xml = NORMETOAdmin.Serialize2(ccd);
                // XmlReader.Create rejects a character reference to the 0x1D control character by
                // default, so it is swapped for a space before the reader is built.
                CCD_xml = CCD_xml.Replace("&#x1D;", " ");
                StringReader ccdReader = new StringReader(CCD_xml);
                XmlReader ccdData = XmlReader.Create(ccdReader);

                // A failed transform is logged and leaves the writer with whatever it had written
                // so far, possibly nothing. The browser then shows that partial or empty output.
                try { xslTransform.Transform(ccdData, null, writer); }
                catch (XmlException ex) { Logger.WriteError(ex); } // Invalid / Missing Template Id... 
                catch (XsltException ex) { Logger.WriteError(ex); } // Invalid / Missing Template Id... 
                ccdReader.Close();
                writer.Close();

                // Overwrites Logs\ccdoutput.xml under NORMETOAdmin.rootDir on each refresh.
                // StreamWriter throws if that folder does not exist.
                bool debug_show_CCD_Xml = true;
                if (debug_show_CCD_Xml)
                {
                    // Write the string to a file.
                    string Newpath = NORMETOAdmin.rootDir + "\\Logs\\ccdoutput.xml";
                    StreamWriter file = new StreamWriter(Newpath);
                    file.Write(CCD_xml);
                    file.Close();
                }
            }
            // Setting DocumentText and then calling OpenNew(true) gives a document that Write can
            // fill. When cdoc is null the writer is empty, so the browser gets empty content.
            webBrowser2.DocumentText = "0";
            webBrowser2.Document.OpenNew(true);
            string written_content = string.Empty;
            bool DEBUG_WRITE = true;
            // The first 41 characters of the transform output are dropped. Output of 41 characters
            // or fewer leaves written_content empty; for example, 50 characters of output leave
            // the last 9.
            if (writer.ToString().Length > 41)
                written_content = writer.ToString().Substring(41);
            webBrowser2.Document.Write(written_content);
            webBrowser2.Refresh();
            webBrowser2.Visible = true;
            webBrowser2.Update();

            // The same HTML that went to the browser is also written to Logs\weboutput.html,
            // overwriting it.
            if (DEBUG_WRITE)
            {
                // Write the string to a file.
                string Newpath = NORMETOAdmin.rootDir + "\\Logs\\weboutput.html";
                StreamWriter file = new StreamWriter(Newpath);
                file.Write(written_content);
                file.Close();
            }
        }

        /// <summary>
        /// Builds the label for an observation pulled out of an organizer. Results and
        /// physical-exam sections give "short date displayName", or just displayName when no date
        /// parses. Social history gives the displayName of the first value cast to CD.
        /// </summary>
        private string getEntryName(POCD_MT000040Section section, POCD_MT000040Observation obs)
        {
            string ret;
            string code = string.Empty;
            if (section != null && section.code != null)
                code = section.code.code;
            // A missing section or section code leaves code empty and goes to the default case, so
            // the label falls back to obs.ToString().
            switch (code)
            {
                case "30954-2":// LOINC.ResultsSection
                case "8716-3":// LOINC.PhysicalExamination
                    try
                    {
                        DateTime? d = extractDateTime(obs.effectiveTime);
                        if (d != null)
                            ret = d.Value.ToShortDateString() + " " + obs.code.displayName;
                        else
                            ret = obs.code.displayName;
                        return ret;
                    }
                    catch (Exception ex)
                    {
                    }
                    // Any null or failed cast in the try blocks is swallowed and control drops to
                    // the ToString fallback below.
                    break;
                case "10157-6":// LOINC.SocialHistory
                    try
                    {
                        ret = ((CD)obs.value[0]).displayName;
                        return ret;
                    }
                    catch (Exception ex)
                    {
                    }
                    break;
                default:
                    break;
            }
            ret = obs.ToString();
            return ret;
        }
        /// <summary>
        /// Builds the label for a direct section entry in two stages. First it tries a
        /// per-section-code path into the entry's structure. If that path returns nothing, it falls
        /// back to text from the section's narrative table or text.
        /// </summary>
        private string getEntryName(POCD_MT000040Section section, POCD_MT000040Entry entry)
        {
            string ret;
            string code = string.Empty;
            if (section != null && section.code != null)
                code = section.code.code;
            switch (code)
            {
                case "48765-2":// LOINC.AllergiesSection
                    try
                    {
                        // Allergy path: Act, then the Observation in its first entryRelationship,
                        // then the first participant's participantRole.Item as PlayingEntity, then
                        // its code displayName. Any missing link throws and is caught.
                        ret = ((POCD_MT000040PlayingEntity)((POCD_MT000040Observation)((POCD_MT000040Act)entry.Item).entryRelationship[0].Item).participant[0].participantRole.Item).code.displayName;
                        return ret;
                    }
                    catch (Exception ex)
                    {
                    }
                    break;
                case "47420-5":// LOINC.FunctionalStatus
                    try
                    {
                        ret = ((CD)((POCD_MT000040Observation)entry.Item).value[0]).displayName;
                        return ret;
                    }
                    catch (Exception ex)
                    {
                    }
                    break;
                case "11450-4":// LOINC.ProblemSectionEntriesOptional
                    try
                    {
                        // Problem path: Act, then the first entryRelationship's Observation, then
                        // the displayName of its first value as CD.
                        ret = ((CD)((POCD_MT000040Observation)((POCD_MT000040Act)entry.Item).entryRelationship[0].Item).value[0]).displayName;
                        return ret;
                    }
                    catch (Exception ex)
                    {
                    }
                    break;
                case "46240-8":// LOINC.HospitalizationsSection
                    try
                    {
                        // A hospitalization is labelled only by its encounter date. If no date
                        // parses, control falls through to the fallback.
                        DateTime? d = extractDateTime(((POCD_MT000040Encounter)entry.Item).effectiveTime);
                        if (d != null)
                        {
                            ret = d.Value.ToShortDateString();
                            return ret;
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    break;
                // Discharge medications and plan-of-treatment sections skip straight to the
                // narrative-text fallback.
                case "10183-2":// LOINC.HospitalDischargeMedications
                    break;
                case "10160-0":// LOINC.Medications
                case "11369-6":// LOINC.Immunizations
                    try
                    {
                        ret = ((POCD_MT000040Material)((POCD_MT000040SubstanceAdministration)entry.Item).consumable.manufacturedProduct.Item).code.displayName;
                        return ret;
                    }
                    catch (Exception ex)
                    {
                    }
                    break;
                case "18776-5":// LOINC.PlanOfTreatment
                    break;
                case "29762-2": // LOINC.SocialHistoryObservation
                    try
                    {
                        ret = ((CD)((POCD_MT000040Observation)entry.Item).value[0]).displayName;
                        return ret;
                    }
                    catch (Exception ex)
                    {
                    }
                    break;
                case "47519-4":// LOINC.Procedures
                    try
                    {
                        // Procedure sections accept either Procedure or Observation items. Any
                        // other item type falls through to the fallback.
                        if (entry.Item is POCD_MT000040Procedure)
                        {
                            ret = ((POCD_MT000040Procedure)entry.Item).code.displayName;
                            return ret;
                        }
                        else if (entry.Item is POCD_MT000040Observation)
                        {
                            ret = ((POCD_MT000040Observation)entry.Item).code.displayName;
                            return ret;
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    break;
                default:
                    break;
            }
            // The ToString value stays as the label unless the narrative lookup below finds text.
            ret = entry.ToString();
            try
            {
                // title in <text> <table>
                int i = -1;
                // Finds the entry's position in section.entry by reference; i stays -1 if it is
                // not found, which blocks the table lookup. If section is null this throws, and
                // the catch keeps the ToString label.
                for (int j = 0; j < section.entry.Length; j++)
                {
                    if (section.entry[j] == entry)
                    {
                        i = j;
                        break;
                    }
                }

                bool found_text_in_table = false;
                if (section != null)
                {
                    if (section.text != null)
                    {
                        if (NORMETOArray.NotNullOrEmpty(section.text.Items))
                        {
                            // Only a table as the first narrative item is used. Row i of its first
                            // tbody is taken to match entry i.
                            if (section.text.Items[0] != null && section.text.Items[0] is StrucDocTable)
                            {
                                StrucDocTable table = (StrucDocTable)section.text.Items[0];
                                if (NORMETOArray.NotNullOrEmpty(table.tbody))
                                {
                                    if (table.tbody[0] != null && NORMETOArray.NotNullOrEmpty(table.tbody[0].tr))
                                    {
                                        // The row count must exceed i, and i must be at least 0,
                                        // before the row is read.
                                        if (NORMETOArray.getLength(table.tbody[0].tr, false) > i)
                                        {
                                            if (i >= 0)
                                            {
                                                StrucDocTr tdText = table.tbody[0].tr[i];
                                                if (NORMETOArray.NotNullOrEmpty(tdText.Items))
                                                {
                                                    List<StrucDocTd> tds = null;
                                                    foreach (object o in tdText.Items)
                                                    {
                                                        if (!(o is StrucDocTd))
                                                        {
                                                            continue;
                                                        }
                                                        StrucDocTd td = (StrucDocTd)o;
                                                        ValneVo.Add(ref tds, td);
                                                    }
                                                    if (ValneVo.NotNullOrEmpty(tds))
                                                    {
                                                        // Joins the first text of each cell that has text,
                                                        // with one space between them. For example, cells
                                                        // "Aspirin", "81 mg" and an empty one give "Aspirin
                                                        // 81 mg".
                                                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                                                        for (int j = 0; j < tds.Count; j++)
                                                        {
                                                            StrucDocTd td = tds[j];
                                                            if (!NORMETOArray.NotNullOrEmpty(td.Text))
                                                            {
                                                                continue;
                                                            }
                                                            if (sb.Length > 0)
                                                                sb.Append(" ");
                                                            sb.Append(td.Text[0]);
                                                        }
                                                        if (sb.Length > 0)
                                                        {
                                                            ret = sb.ToString();
                                                            found_text_in_table = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Without table text, the first string of section.text.Text is used. That
                        // text belongs to the section, so every entry in it gets the same label.
                        if (!found_text_in_table)
                        {
                            if (NORMETOArray.NotNullOrEmpty(section.text.Text))
                            {
                                if (!string.IsNullOrEmpty(section.text.Text[0]))
                                {
                                    ret = section.text.Text[0];
                                    found_text_in_table = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return ret;
        }

        /// <summary>
        /// Returns the parsed value of the first TS item that has a value; subclasses of TS also
        /// match the is test. Returns null when nothing parses.
        /// </summary>
        public static DateTime? extractDateTime(IVL_TS time)
        {
            // When Items has elements but none is a TS with a value, time.value is not checked and
            // the result is null.
            if (time != null && time.Items != null && time.Items.Length >= 1)
            {
                foreach (object item in time.Items)
                {
                    if (item is TS)
                    {
                        TS ts = (TS)item;
                        if (ts.value != null)
                            return ccdWrapper.unFormatTime2(ts.value, false);
                    }
                }
            }
            else
            {
                // Only a time with no Items falls back to its own value attribute.
                if (time != null && time.value != null)
                    return ccdWrapper.unFormatTime2(time.value, false);
            }

            return null;
        }

        /// <summary>
        /// Adds one node per coded section under the root, with children for its entries, and is
        /// also wired to the control's Load event. Each new node is checked; inital_load keeps
        /// those checks from reaching AfterCheck during the first load.
        /// </summary>
        private void treeviewClinicalSummary_Load(object sender, EventArgs e)
        {
            if (cdoc == null)
                return;
            TreeNode SummaryRoot = treeView1.Nodes[0];
            SummaryRoot.Expand();
            // Assumes the body is a StructuredBody; any other Item type makes this cast throw.
            POCD_MT000040StructuredBody body = (POCD_MT000040StructuredBody)cdoc.component.Item; 

            // Records a View audit action against the wrapper's AddWrapper each time the tree is
            // filled.
            AuditLog_RecordAction.convertAndAdd2(ccdWrap.alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in CCD in browser view");

            // Components without a section or a section code are skipped entirely.
            foreach (POCD_MT000040Component3 c in body.component)
            {
                if (c.section != null && c.section.code != null)
                {
                    // The node text is the concatenation of all title text pieces. Its Tag is the
                    // Component3 that refreshBrowser and AfterCheck look for.
                    TreeNode section = new TreeNode(string.Join(string.Empty, c.section.title.Text));
                    section.ContextMenuStrip = createNodeMenu(section);
                    section.Checked = true;
                    section.Tag = c;
                    section.Expand();
                    // New normalized names are appended to sortOrderList, so sections missing from
                    // the saved order sort after the saved ones, in the order they are first seen.
                    if (treeView1.TreeViewNodeSorter != null)
                    {
                        NodeSorter s = (NodeSorter)treeView1.TreeViewNodeSorter;
                        if (!s.sortOrderList.Contains(formatSorterString(section.Text)))
                            s.sortOrderList.Add(formatSorterString(section.Text));
                    }
                    SummaryRoot.Nodes.Add(section);

                    // Only a section titled exactly "Chief Complaint and Reason for Visit Section"
                    // gets one child per row of its first table's first tbody, each tagged with
                    // its StrucDocTr.
                    if (c.section.title != null && c.section.title.Text != null &&
                        c.section.title.Text.Length > 0 && c.section.title.Text[0].Equals("Chief Complaint and Reason for Visit Section"))
                    {
                        foreach (StrucDocTr r in ((StrucDocTable)c.section.text.Items[0]).tbody[0].tr)
                        {
                            TreeNode row = new TreeNode(getTrName(r));
                            row.Tag = r;
                            row.Checked = true;
                            section.Nodes.Add(row);
                        }
                    }

                    if (c.section.entry != null)
                    {
                        foreach (POCD_MT000040Entry sectionEntry in c.section.entry)
                        {
                            // Organizers are flattened: each of their observations becomes a
                            // direct child of the section node, tagged with its Component4 rather
                            // than with the entry.
                            if (sectionEntry.Item is POCD_MT000040Organizer)
                            {
                                POCD_MT000040Organizer struc = sectionEntry.Item as POCD_MT000040Organizer;
                                if (struc.component != null)
                                {
                                    foreach (POCD_MT000040Component4 comp4 in struc.component)
                                    {
                                        POCD_MT000040Observation obs = comp4.Item as POCD_MT000040Observation; 
                                        // Observations with a null code or a nonempty nullFlavor
                                        // get no node.
                                        if (obs != null && obs.code != null && string.IsNullOrEmpty(obs.code.nullFlavor))
                                        {
                                            TreeNode obsNode = new TreeNode(getEntryName(c.section, obs));
                                            obsNode.Tag = comp4;
                                            obsNode.Checked = true;
                                            section.Nodes.Add(obsNode);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                TreeNode entry = new TreeNode(getEntryName(c.section, sectionEntry));
                                entry.Tag = sectionEntry;
                                entry.Checked = true;
                                section.Nodes.Add(entry);
                            }
                        }
                    }
                    // Matching uses the node text exactly. If several sections match, addIns ends
                    // up pointing at the last one.
                    if (section.Text == "Instructions Section")
                    {
                        addIns = new TreeNode("ADD Patient Instruction [double click]");
                        addIns.Tag = c.section;
                        section.Nodes.Add(addIns);
                    }
                }
            }
            SummaryRoot.ExpandAll();
        }

        /// <summary>
        /// Joins the first text of each cell that has text, each followed by a space. For example,
        /// cells "Cough" and "Fever" give "Cough Fever " with a trailing space.
        /// </summary>
        private string getTrName(StrucDocTr tr)
        {
            // table row
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < tr.Items.Length; i++)
                if (tr.Items[i] is StrucDocTd && ((StrucDocTd)tr.Items[i]).Text != null && ((StrucDocTd)tr.Items[i]).Text.Length > 0)
                    if (!string.IsNullOrEmpty(((StrucDocTd)tr.Items[i]).Text[0]))
                        sb.Append(((StrucDocTd)tr.Items[i]).Text[0]).Append(' ');
            return sb.ToString();
        }
        /// <summary>
        /// Turns a checkbox change into document edits and then re-renders. The root node cascades
        /// to sections and their children, a section node cascades to its children, and any other
        /// node is handled alone.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (inital_load||updating)
                return;
            try
            {
                updating = true;
                List<TreeNode> nodesToCheck = new List<TreeNode>();
                // While updating is set, the AfterCheck events raised by these Checked assignments
                // return at once. The grandchildren are therefore gathered in nodesToCheck and
                // handled in the loop below.
                if (e.Node.Text.Equals("Clinical Summary"))
                {
                    for (int i = 0; i < e.Node.Nodes.Count; i++)
                    {
                        TreeNode f = e.Node.Nodes[i];
                        for (int j = 0; j < f.Nodes.Count; j++)
                        {
                            TreeNode g = f.Nodes[j];
                            g.Checked = e.Node.Checked;
                            nodesToCheck.Add(g);
                        }
                        f.Checked = e.Node.Checked;
                    }
                }
                // The root node has no Component3 Tag, so it falls to the else branch too. Its
                // null Tag matches none of the cases below.
                if (e.Node.Tag is POCD_MT000040Component3)
                {
                    for (int i = 0; i < e.Node.Nodes.Count; i++)
                    {
                        TreeNode t = e.Node.Nodes[i];
                        t.Checked = e.Node.Checked;
                        nodesToCheck.Add(t); 
                    }
                }
                else
                    nodesToCheck.Add(e.Node);

                foreach (TreeNode node in nodesToCheck)
                {
                    // Entry nodes are added to or removed from their parent section through
                    // ccdWrap, but only when the parent node holds a Component3.
                    if (node.Tag is POCD_MT000040Entry)
                    {
                        if (node.Parent.Tag is POCD_MT000040Component3)
                        {
                            if (node.Checked)
                                addEntry((POCD_MT000040Component3)node.Parent.Tag, (POCD_MT000040Entry)node.Tag);
                            else
                                removeEntry((POCD_MT000040Component3)node.Parent.Tag, (POCD_MT000040Entry)node.Tag);
                        }
                    }
                    else if (node.Tag is POCD_MT000040Component4)
                    {
                        // Organizer observations are added or removed in the wrapper section that
                        // matches the parent's component.
                        if (node.Parent.Tag is POCD_MT000040Component3)
                        {
                            if (node.Checked)
                                addObservation((POCD_MT000040Component3)node.Parent.Tag, (POCD_MT000040Component4)node.Tag);
                            else
                                removeObservation((POCD_MT000040Component3)node.Parent.Tag, (POCD_MT000040Component4)node.Tag);
                        }
                    }
                    else if (node.Tag is StrucDocTr)
                    {
                        // Table rows are handled by rebuilding the first tbody's tr array. A
                        // re-checked row is appended, so it moves to the end of the table.
                        List<StrucDocTr> l = new List<StrucDocTr>();
                        l.AddRange(((StrucDocTable)((POCD_MT000040Component3)node.Parent.Tag).section.text.Items[0]).tbody[0].tr);
                        if (node.Checked)
                            l.Add((StrucDocTr)node.Tag);
                        else
                            l.Remove((StrucDocTr)node.Tag);
                        ((StrucDocTable)((POCD_MT000040Component3)node.Parent.Tag).section.text.Items[0]).tbody[0].tr = l.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, and the code below still clears updating and re-renders.
                Logger.WriteError(ex);
            }
            updating = false;
            refreshBrowser();
        }
        /// <summary>
        /// Finds the wrapper section for the component and removes the observation from it.
        /// </summary>
        private void removeObservation(POCD_MT000040Component3 comp, POCD_MT000040Component4 obs)
        {
            ccdWrapper.ccdSection sect = ccdWrap.SectionColl.getSection(comp);
            ccdWrap.removeObservation(sect, obs);
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // Only account-bound viewers (acctid nonzero) rebuild cdoc from the wrapper. The audit
            // wrapper returned through out is not kept.
            if (cdoc == null || acctid != 0)
            {
                cdoc = ccdWrap.getCCDClinicalSummary(out alAddWrap);
            }
        }
        private void addObservation(POCD_MT000040Component3 comp, POCD_MT000040Component4 obs)
        {
            ccdWrapper.ccdSection sect = ccdWrap.SectionColl.getSection(comp);
            ccdWrap.addObservation(sect, obs);
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            if (cdoc == null || acctid != 0)
            {
                cdoc = ccdWrap.getCCDClinicalSummary(out alAddWrap);
            }
        }
        /// <summary>
        /// Same rebuild rule as the observation helpers, applied to a direct section entry.
        /// </summary>
        private void removeEntry(POCD_MT000040Component3 comp, POCD_MT000040Entry entry)
        {
            ccdWrap.removeEntry(comp, entry);
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            if (cdoc == null || acctid != 0)
                cdoc = ccdWrap.getCCDClinicalSummary(out alAddWrap);
        }
        private void addEntry(POCD_MT000040Component3 comp, POCD_MT000040Entry entry)
        {
            ccdWrap.addEntry(comp, entry);
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            if (cdoc == null || acctid != 0)
                cdoc = ccdWrap.getCCDClinicalSummary(out alAddWrap);
        }

        /// <summary>
        /// Replaces body.component with a new array without comp. List.Remove drops only the first
        /// match by reference.
        /// </summary>
        private void removeSection(POCD_MT000040StructuredBody body, POCD_MT000040Component3 comp)
        {
            List<POCD_MT000040Component3> l = new List<POCD_MT000040Component3>();
            l.AddRange(body.component);
            l.Remove(comp);
            body.component = l.ToArray();
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            if (cdoc == null || acctid != 0)
                cdoc = ccdWrap.getCCDClinicalSummary(out alAddWrap);
        }
        private void addSection(POCD_MT000040StructuredBody body, POCD_MT000040Component3 comp)
        {
            List<POCD_MT000040Component3> l = new List<POCD_MT000040Component3>();
            l.AddRange(body.component);
            // The new section is appended, so it goes after every existing component.
            l.Add(comp);
            body.component = l.ToArray();
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            if (cdoc == null || acctid != 0)
                cdoc = ccdWrap.getCCDClinicalSummary(out alAddWrap);
        }
        /// <summary>
        /// Prints whatever the browser is currently showing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            webBrowser2.Print();
        }

        /// <summary>
        /// Raises createPat with button1 as the sender, or does nothing if no handler was given.
        /// </summary>
        private void importPatient_Click(object sender, EventArgs e)
        {
            if (createPat != null) createPat.Invoke(button1, e);
        }

        /// <summary>
        /// Raises mergePat with button2 as the sender. UpdateCurrentPatient_Click also calls this
        /// when no account is known.
        /// </summary>
        private void FindPat_Click(object sender, EventArgs e)
        {
            if (mergePat != null) mergePat.Invoke(button2, e);
        }
        /// <summary>
        /// Handles double-clicks inside the instruction section: on the add pseudo-node it adds a
        /// new instruction, and on an existing entry in the same section it replaces that
        /// instruction. Nothing happens when the wrapper has no instruction section.
        /// </summary>
        private void treeView1_DoubleClick(object sender, EventArgs e)
        {
            ccdWrapper.instructionSection instructionsSection = ccdWrap.SectionColl.getSection<ccdWrapper.instructionSection>(null);
            if (instructionsSection != null)
            {
                if (treeView1.SelectedNode == addIns)
                {

                    admin_pu Fm = null;
                    // Opens a text prompt; only an OK result with nonempty text adds an
                    // instruction.
                    Fm = admin_pu.find_admin_pu(NORMETOAdmin.Admin, "Add Instruction:", "Update Clinical Summary", false, null, true, true, "", true);

                    if (Fm != null && Fm.DialogResult == DialogResult.OK)
                    {
                        string txt = Fm.textBox1.Text;
                        if (!string.IsNullOrEmpty(txt) && addIns != null && addIns.Tag != null)
                        {
                            SelectableItem opt = new SelectableItem("409073007", "Instruction", "2.16.840.1.113883.6.96");
                            instructionsSection.addInstruction(DateTime.Now, opt, txt);
                            TreeNode node = new TreeNode(NORMETOAdmin.displayDate(DateTime.Now) + " " + opt.Text + " " + txt);
                            // The section's entry array is read again after addInstruction, and
                            // its last element is taken as the instruction just added.
                            node.Tag = ((POCD_MT000040Section)addIns.Tag).entry[((POCD_MT000040Section)addIns.Tag).entry.Length - 1];
                            node.Checked = true;
                            // Inserted at the pseudo-node's own index, so new instructions stay
                            // above the "ADD" node.
                            treeView1.SelectedNode.Parent.Nodes.Insert(treeView1.SelectedNode.Index, node);
                            Fm.Close();
                            refreshBrowser();
                        }
                        else
                            Fm.Close();
                    }
                }
                else if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag != null && treeView1.SelectedNode.Tag is POCD_MT000040Entry)
                {
                    // Editing applies only to entries under the same section node as addIns.
                    if (addIns.Parent == treeView1.SelectedNode.Parent)
                    {
                        try
                        {
                            POCD_MT000040Act act = ((POCD_MT000040Act)((POCD_MT000040Entry)treeView1.SelectedNode.Tag).Item);
                            // Assumes the entry is an Act with narrative text. Any other shape
                            // throws and the empty catch ends the edit.
                            string txt = act.text.Text[0];

                            admin_pu Fm = null;
                            Fm = admin_pu.find_admin_pu(NORMETOAdmin.Admin, "Change Instruction:", "Update Clinical Summary", false, null, true, true, txt, true);

                            // Cancelling leaves the existing instruction and its node untouched.
                            if (Fm.DialogResult != DialogResult.OK)
                                return;


                            if (!string.IsNullOrEmpty(Fm.textBox1.Text) && addIns != null && addIns.Tag != null)
                            {
                                // Unchecking first raises AfterCheck, which removes the old entry
                                // from the section before the node is deleted. A new instruction
                                // with the old code and the new text is then added.
                                treeView1.SelectedNode.Checked = false;
                                treeView1.SelectedNode.Remove();

                                SelectableItem opt = new SelectableItem(act.code.code, act.code.displayName, act.code.codeSystem);
                                instructionsSection.addInstruction(DateTime.Now, opt, Fm.textBox1.Text);
                                TreeNode node = new TreeNode(NORMETOAdmin.displayDate(DateTime.Now) + " " + opt.Text + " " + Fm.textBox1.Text);
                                node.Tag = ((POCD_MT000040Section)addIns.Tag).entry[((POCD_MT000040Section)addIns.Tag).entry.Length - 1];
                                node.Checked = true;
                                treeView1.SelectedNode.Parent.Nodes.Insert(treeView1.SelectedNode.Parent.Nodes.Count - 1, node);
                                refreshBrowser();
                            }
                            Fm.Close();
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Requests cancellation only if the background worker was ever created.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (bw != null)
                bw.CancelAsync();
        }

        /// <summary>
        /// Chooses the target account: this viewer's acctid if it is positive, otherwise
        /// Utilities.current_acctid if positive. If neither is positive, it asks the user to find a
        /// patient instead.
        /// </summary>
        private void UpdateCurrentPatient_Click(object sender, EventArgs e)
        {
            int acctid = 0;
            if (this.acctid > 0)
                acctid = this.acctid;
            else if (Utilities.current_acctid > 0)
                acctid = Utilities.current_acctid;

            // With no account, FindPat_Click raises mergePat first, and the message box appears
            // after that handler returns.
            if(acctid<1)
            { // if the cda doc is started out of a list of CCD's.  
                FindPat_Click(sender, e);
                MessageBox.Show("No patient selected");
            }
            else
            {
                Cursor currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // Here the sender passed to mergePat is the account id as a string, not a
                    // button. Any exception from the handler is shown to the user, and the cursor
                    // is restored in finally.
                    if (mergePat != null) mergePat.Invoke(acctid.ToString(), e);
                    MessageBox.Show("Update Done.");
                }
                catch (Exception ex)
                {
                    Logger.MessageBoxShow(ex);
                }
                finally
                {
                    Cursor.Current = currentCursor;
                }
            }
        }

        /// <summary>
        /// Stores the filename and description, then asks doctorOwnershipAssignment for the
        /// ordering and entering providers and may adjust the ordered time.
        /// </summary>
        private void uploadDoc(string filename, string text)
        {
            uploadFilename = filename;
            uploadDesc = text;
            int? ordered_provid = null;
            int? entered_by_provid = null;
            DateTime ordered = NORMETOClock.getNow();
            doctorOwnershipAssignment.attempt(acctid, out ordered_provid, out entered_by_provid, ref ordered);

            int imageNum = -1;
            // Both provider ids must come back non-null; reading .Value on a null int? throws
            // InvalidOperationException.
            if (admin.uploadWebFiles(null, acctid, uploadFilename, uploadDesc, ordered, entered_by_provid.Value, ordered_provid.Value, out imageNum))
            {
            }
        }

        private string uploadFilename;
        private string uploadDesc;

        /// <summary>
        /// Builds the Move Up/Move Down menu for one section node. Each item's Tag holds that node,
        /// so the click handlers know which section to move.
        /// </summary>
        private ContextMenuStrip createNodeMenu(TreeNode n)
        {
            ContextMenuStrip csMenu = new ContextMenuStrip();

            ToolStripMenuItem toolStripMenuItemUp = new ToolStripMenuItem();
            ToolStripMenuItem toolStripMenuItemDown = new ToolStripMenuItem();

            csMenu.SuspendLayout();
            csMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            csMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripMenuItemUp,
            toolStripMenuItemDown});
            csMenu.Name = "contextMenuStrip1";
            csMenu.Size = new System.Drawing.Size(159, 52);
            // 
            // toolStripMenuItemUp
            // 
            toolStripMenuItemUp.Name = "toolStripMenuItemUp";
            toolStripMenuItemUp.Size = new System.Drawing.Size(158, 24);
            toolStripMenuItemUp.Text = "Move Up";
            toolStripMenuItemUp.Click += new System.EventHandler(this.toolStripMenuItemUp_Click);
            toolStripMenuItemUp.Tag = n;
            // 
            // toolStripMenuItemDown
            // 
            toolStripMenuItemDown.Name = "toolStripMenuItemDown";
            toolStripMenuItemDown.Size = new System.Drawing.Size(158, 24);
            toolStripMenuItemDown.Text = "Move Down";
            toolStripMenuItemDown.Click += new System.EventHandler(this.toolStripMenuItemDown_Click);
            toolStripMenuItemDown.Tag = n;

            csMenu.ResumeLayout(false);
            return csMenu;
        }
        /// <summary>
        /// Moves the section one slot earlier in sortOrderList, then re-sorts through
        /// refreshBrowser. For example, with [A, B, C] and C below B: removing C gives [A, B], B is
        /// at index 1, and inserting there gives [A, C, B].
        /// </summary>
        private void toolStripMenuItemUp_Click(object sender, EventArgs e)
        {
            TreeNode n = ((ToolStripMenuItem)sender).Tag as TreeNode;
            if (n.Index == 0)
                return;
            List<string> f = ((NodeSorter)treeView1.TreeViewNodeSorter).sortOrderList;
            int c = f.IndexOf(formatSorterString(n.Text));
            if (c > -1)
                f.RemoveAt(c);
            // If the previous node's name is not in the list, the name removed above is not put
            // back, and that section then sorts after all listed ones.
            int b = f.IndexOf(formatSorterString(n.PrevNode.Text));
            if (b > -1)
                f.Insert(b, formatSorterString(n.Text));
            refreshBrowser();
        }
        /// <summary>
        /// Mirror of Move Up. For example, with [A, B, C], moving A: removing it gives [B, C], B is
        /// at index 0, and inserting at 1 gives [B, A, C]. Nothing happens for the last child.
        /// </summary>
        private void toolStripMenuItemDown_Click(object sender, EventArgs e)
        {
            TreeNode n = ((ToolStripMenuItem)sender).Tag as TreeNode;
            if ((n.Parent.Nodes.Count).Equals(n.Index + 1))
                return;
            List<string> f = ((NodeSorter)treeView1.TreeViewNodeSorter).sortOrderList;
            int c = f.IndexOf(formatSorterString(n.Text));
            if (c > -1)
                f.RemoveAt(c);
            int b = f.IndexOf(formatSorterString(n.NextNode.Text));
            if (b > -1)
                f.Insert(b + 1, formatSorterString(n.Text));
            refreshBrowser();
        }

        /// <summary>
        /// Orders nodes by the position of their normalized text in sortOrderList. TreeView.Sort
        /// applies it to every level, not just to sections.
        /// </summary>
        public class NodeSorter : IComparer
        {
            public List<string> sortOrderList;
            public NodeSorter()
            {
                sortOrderList = new List<string>();
            }
            /// <summary>
            /// Names missing from the list compare as greater, so they sort after the listed ones.
            /// For two listed names the result is the difference of their indexes; for example,
            /// indexes 4 and 1 give 3, so x goes after y.
            /// </summary>
            public int Compare(object x, object y)
            {
                TreeNode tx = x as TreeNode;
                TreeNode ty = y as TreeNode;
                // When x is missing, 1 is returned even if y is missing too.
                if (sortOrderList.IndexOf(formatSorterString(tx.Text)) < 0)
                    return 1;
                if (sortOrderList.IndexOf(formatSorterString(ty.Text)) < 0)
                    return -1;
                return sortOrderList.IndexOf(formatSorterString(tx.Text)) - sortOrderList.IndexOf(formatSorterString(ty.Text));
            }
        }

        /// <summary>
        /// Saves the section order, followed by a flags string built from the initial display menu
        /// items.
        /// </summary>
        private void saveSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // save
            string ret2 = string.Empty;
            NodeSorter f = (NodeSorter)treeView1.TreeViewNodeSorter;
            string strincludechecks = "checks";
            foreach (string n in f.sortOrderList)
            {
                foreach (ToolStripMenuItem m in initialDisplayListToolStripMenuItem.DropDownItems)
                {
                    if (formatSorterString( m.Text).Equals(n))
                    {
                        if (!m.CheckOnClick)
                            continue;
                        // One digit per sort-list name that has a CheckOnClick menu item: 1 if
                        // that item is checked, 0 if not, in sort-list order. For example,
                        // ALLERGIES checked and MEDICATIONS unchecked give "checks10".
                        strincludechecks += (m.Checked ? '1' : '0').ToString();
                    }
                }
            }
            if(!string.IsNullOrEmpty(strincludechecks))
                f.sortOrderList.Add(strincludechecks);

            // The flags string has been appended to the live sortOrderList, so it is serialized
            // together with the names.
            ret2 = Utilities.Serialize(f.sortOrderList);

            admin.writeINIData(NORMETOAdmin.INI_FID_Types.MU3_CDA_Sections, ret2); 
        }
        /// <summary>
        /// Rebuilds sortOrderList and the initial display menu from the saved INI list. If nothing
        /// deserializes, the default section list from SelectableItem.ccdSections is used.
        /// </summary>
        private void loadSortSettings()
        {
            List<string> c = null;
            // Without an admin the saved settings are not read, and the default list applies.
            if (admin!=null)
                c = Utilities.Deserialize<List<string>>(admin.readINIString(NORMETOAdmin.INI_FID_Types.MU3_CDA_Sections), true);
            if (c == null)
            {
                c = new List<string>();
                foreach (SelectableItem s in SelectableItem.ccdSections)
                {
                    c.Add(s.Text); 
                }
            }


            List<ToolStripMenuItem> Bx = new List<ToolStripMenuItem>(c.Count);
            NodeSorter f = (NodeSorter)treeView1.TreeViewNodeSorter;
            f.sortOrderList = new List<string>();
            bool foundcheckbuttons = false; 
            // Entries are read in order. Names are normalized, de-duplicated and each given a
            // checkable menu item, while an entry starting with "checks" sets those items' states.
            for (int j = 0; j < c.Count; j++)
            {
                // Matching is case-insensitive, so any stored name beginning with "checks" is read
                // as flags rather than as a section.
                if(c[j].StartsWith("checks", StringComparison.InvariantCultureIgnoreCase))
                {
                    foundcheckbuttons = true;
                    int c1 = "checks".Length;
                    char[] cb = c[j].ToCharArray();
                    for (int i = "checks".Length; i < cb.Length; i++)
                    {
                        // The digit at offset k after the prefix sets the kth menu item created so
                        // far, and digits past the item count are ignored. For example, "checks10"
                        // after ALLERGIES and MEDICATIONS checks the first and unchecks the
                        // second.
                        if (i - c1 < Bx.Count)
                        {
                            bool f1 = cb[i]=='1';
                            Bx[i - c1].Checked = f1;
                        }
                    }

                }
                else
                {
                    // Normalized names are compared, so "Allergies Section" and "ALLERGIES" count
                    // as the same section.
                    string v = formatSorterString(c[j]);
                    if (!f.sortOrderList.Contains(v))
                    {
                        f.sortOrderList.Add(v);

                        ToolStripMenuItem x = new ToolStripMenuItem(v);
                        x.Name = v;
                        x.CheckOnClick = true;
                        x.Size = new System.Drawing.Size(181, 26);
                        x.Text = v;
                        Bx.Add(x);
                        initialDisplayListToolStripMenuItem.DropDownItems.Add(x);
                    }
                }
            }
            // With no saved flags, every drop-down item is checked, including the bold "Sections"
            // header.
            if (!foundcheckbuttons)
            {
                foreach (ToolStripMenuItem x in initialDisplayListToolStripMenuItem.DropDownItems)
                {
                    x.Checked = true;
                }
            }
        }
        /// <summary>
        /// Trims, upper-cases, deletes every "SECTION" and trims again. For example, " Allergies
        /// Section " becomes "ALLERGIES".
        /// </summary>
        private static string formatSorterString(string name)
        {
            return name.Trim().ToUpper().Replace("SECTION", "").Trim();
        }
        private void removeEmptySectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies each display menu item's checked state to the first section node whose normalized
        /// text matches it. The updating flag keeps these changes from editing the document through
        /// AfterCheck.
        /// </summary>
        private void SetInitialCheckboxes()
        {
            updating = true;
            foreach(ToolStripMenuItem i in initialDisplayListToolStripMenuItem.DropDownItems)
            {
                for (int f = 0; f < treeView1.Nodes[0].Nodes.Count; f++)
                {
                    TreeNode n = treeView1.Nodes[0].Nodes[f];
                    // The "Sections" header item also takes part, but matches only a node whose
                    // normalized text equals its own.
                    if (formatSorterString(n.Text).Equals(formatSorterString(i.Text)))
                    {
                        n.Checked = i.Checked;
                        break;
                    }
                }
            }
            updating = false;
        }
        /// <summary>
        /// Sets every item after the header to the current target state, then flips that target, so
        /// repeated clicks alternate between unchecking all and checking all.
        /// </summary>
        private void sectionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStrip t = sectionsToolStripMenuItem.GetCurrentParent();
            // Starts at index 1 to skip the header item at index 0. Each item is cast to
            // ToolStripMenuItem.
            for (int i = 1; i < t.Items.Count; i++)
            {
                ((ToolStripMenuItem)t.Items[i]).Checked = all;
            }
            all = !all;
        }

        /// <summary>
        /// Returns the browser's current DocumentText.
        /// </summary>
        public string getHTML()
        {
            return webBrowser2.DocumentText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls and creates the root node "Clinical Summary", whose exact text
        /// AfterCheck uses to detect a root-level cascade. It also wires the control's Load event
        /// to treeviewClinicalSummary_Load and the tree's AfterCheck and DoubleClick events to
        /// their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Clinical Summary");
            this.button1 = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button5 = new System.Windows.Forms.Button();
            this.menuStripSave = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeEmptySectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.initialDisplayListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.webBrowser2 = new System.Windows.Forms.WebBrowser();
            this.menuStripSave.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.button1.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(3, 601);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Print Document";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new System.Drawing.Point(3, 24);
            this.treeView1.Name = "treeView1";
            treeNode1.Checked = true;
            treeNode1.Name = "SummaryRoot";
            treeNode1.Text = "Clinical Summary";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeView1.Size = new System.Drawing.Size(231, 571);
            this.treeView1.TabIndex = 18;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.button2.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(109, 601);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 23);
            this.button2.TabIndex = 19;
            this.button2.Text = "Import New Pt";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.importPatient_Click);
            // 
            // button3
            // 
            this.button3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.button3.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Location = new System.Drawing.Point(320, 601);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(100, 23);
            this.button3.TabIndex = 20;
            this.button3.Text = "Find Other Pt";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.FindPat_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.label1.Location = new System.Drawing.Point(426, 600);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(265, 23);
            this.label1.TabIndex = 21;
            // 
            // button5
            // 
            this.button5.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.button5.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.button5.ForeColor = System.Drawing.Color.White;
            this.button5.Location = new System.Drawing.Point(214, 601);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(100, 23);
            this.button5.TabIndex = 23;
            this.button5.Text = "Update Current Pt";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.UpdateCurrentPatient_Click);
            // 
            // menuStripSave
            // 
            this.menuStripSave.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStripSave.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStripSave.Location = new System.Drawing.Point(0, 0);
            this.menuStripSave.Name = "menuStripSave";
            this.menuStripSave.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.menuStripSave.Size = new System.Drawing.Size(846, 24);
            this.menuStripSave.TabIndex = 24;
            this.menuStripSave.Text = "Save Settings";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveSettingsToolStripMenuItem,
            this.removeEmptySectionsToolStripMenuItem,
            this.initialDisplayListToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // saveSettingsToolStripMenuItem
            // 
            this.saveSettingsToolStripMenuItem.Name = "saveSettingsToolStripMenuItem";
            this.saveSettingsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.saveSettingsToolStripMenuItem.Text = "Save Settings";
            this.saveSettingsToolStripMenuItem.Click += new System.EventHandler(this.saveSettingsToolStripMenuItem_Click);
            // 
            // removeEmptySectionsToolStripMenuItem
            // 
            this.removeEmptySectionsToolStripMenuItem.Name = "removeEmptySectionsToolStripMenuItem";
            this.removeEmptySectionsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.removeEmptySectionsToolStripMenuItem.Text = "Remove empty sections";
            this.removeEmptySectionsToolStripMenuItem.Click += new System.EventHandler(this.removeEmptySectionsToolStripMenuItem_Click);
            // 
            // initialDisplayListToolStripMenuItem
            // 
            this.initialDisplayListToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sectionsToolStripMenuItem});
            this.initialDisplayListToolStripMenuItem.Name = "initialDisplayListToolStripMenuItem";
            this.initialDisplayListToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.initialDisplayListToolStripMenuItem.Text = "Initial Display List";
            // 
            // sectionsToolStripMenuItem
            // 
            this.sectionsToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.sectionsToolStripMenuItem.Name = "sectionsToolStripMenuItem";
            this.sectionsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.sectionsToolStripMenuItem.Text = "Sections";
            this.sectionsToolStripMenuItem.Click += new System.EventHandler(this.sectionsToolStripMenuItem_Click);
            // 
            // webBrowser2
            // 
            this.webBrowser2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.webBrowser2.Location = new System.Drawing.Point(238, 24);
            this.webBrowser2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.webBrowser2.MinimumSize = new System.Drawing.Size(15, 16);
            this.webBrowser2.Name = "webBrowser2";
            this.webBrowser2.Size = new System.Drawing.Size(598, 570);
            this.webBrowser2.TabIndex = 25;
            // 
            // customCDAViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(846, 630);
            this.Controls.Add(this.webBrowser2);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.menuStripSave);
            this.Name = "customCDAViewer";
            this.Text = " ";
            this.Load += new System.EventHandler(this.treeviewClinicalSummary_Load);
            this.menuStripSave.ResumeLayout(false);
            this.menuStripSave.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
