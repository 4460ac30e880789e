/*
 * Builds the education window and, on its first Shown event, queries MedLinePlus catalog by
 * catalog: search walks the code lists, searchAll skips null or empty codes, and searchOne parses
 * each XML reply into list rows. Each row's Tag holds {title, html}. The browser shows the
 * selected row's html, and send passes the checked rows' tags to a handler. Because the search
 * waits for Shown, setPatient must be called before the window is shown for its values to count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace normeto.opti.medlineplus
{
    /// <summary>
    /// Patient education: searches MedlinePlus for each of the patient's codes (diagnoses, lab
    /// tests, problems, drugs, procedures), lists the documents found and shows the one chosen.
    /// The checked documents ({title, html} each) go to the print handler or, with the second
    /// button, to the save handler.
    /// </summary>
    public class searchWindow : Form
    {
        private string[] snomedCodes, icd10Codes, snomedProblems, rxNorms, cptCodes;
        private string[][] loincCodes;
        private MedLinePlus.language drLanguage, patLanguage;
        /// <summary>
        /// 'U' stays the sex sent with every query unless setPatient replaces it.
        /// </summary>
        private char sex = 'U';
        private DateTime? birthday;
        private EventHandler printEH, saveEH, otherEH;
        private ListView docsLV;
        private WebBrowser browser;
        /// <summary>
        /// Set on the first run of search so any later call returns at once and the list is not
        /// filled twice.
        /// </summary>
        private bool searched;

        public searchWindow(string[] snomedCodes, string[] icd10Codes, string[][] loincCodes, string[] snomedProblems,
            MedLinePlus.language language, EventHandler printEH, string saveText, EventHandler otherEH,
            string[] rxNorms, string[] cptCodes, EventHandler saveEH)
        {
            this.snomedCodes = snomedCodes;
            this.icd10Codes = icd10Codes;
            this.loincCodes = loincCodes;
            this.snomedProblems = snomedProblems;
            this.rxNorms = rxNorms;
            this.cptCodes = cptCodes;
            // Both languages start equal; setPatient can later change only the patient one, while
            // drLanguage keeps this value.
            this.drLanguage = this.patLanguage = language;
            this.printEH = printEH;
            this.saveEH = saveEH;
            this.otherEH = otherEH;

            this.Text = "MedlinePlus Patient Education";
            this.ClientSize = new Size(900, 560);
            docsLV = new ListView() { View = View.Details, CheckBoxes = true, FullRowSelect = true, HideSelection = false, MultiSelect = false, Location = new Point(10, 10), Size = new Size(300, 505) };
            docsLV.Columns.Add("Document", 190);
            docsLV.Columns.Add("Code", 90);
            browser = new WebBrowser() { Location = new Point(320, 10), Size = new Size(570, 505), ScriptErrorsSuppressed = true };
            Button printBtn = new Button() { Text = "Print", Location = new Point(10, 525), Size = new Size(100, 25) };
            // Save and Send are hidden when their handler is null, and a null saveText falls back
            // to "Save".
            Button saveBtn = new Button() { Text = saveText ?? "Save", Location = new Point(115, 525), Size = new Size(130, 25), Visible = saveEH != null };
            Button otherBtn = new Button() { Text = "Send", Location = new Point(250, 525), Size = new Size(100, 25), Visible = otherEH != null };
            Button closeBtn = new Button() { Text = "Close", Location = new Point(790, 525), Size = new Size(100, 25) };
            // Index 1 of the row's Tag is the document's html, which replaces whatever the browser
            // was showing.
            docsLV.SelectedIndexChanged += (s, e) => { if (docsLV.SelectedItems.Count > 0) browser.DocumentText = ((string[])docsLV.SelectedItems[0].Tag)[1]; };
            printBtn.Click += (s, e) => send(printEH);
            saveBtn.Click += (s, e) => send(saveEH);
            otherBtn.Click += (s, e) => send(otherEH);
            closeBtn.Click += (s, e) => this.Close();
            this.Controls.AddRange(new Control[] { docsLV, browser, printBtn, saveBtn, otherBtn, closeBtn });
            // Searching here, not in the constructor, lets values from setPatient reach the
            // queries.
            this.Shown += (s, e) => search();
        }

        /// <summary>The patient's sex ('M'/'F'), language and birthday narrow the search.</summary>
        public void setPatient(char sex, MedLinePlus.language patLanguage, DateTime? birthday)
        {
            this.sex = sex;
            this.patLanguage = patLanguage;
            this.birthday = birthday;
        }

        private void search()
        {
            if (searched) return;
            searched = true;
            Cursor = Cursors.WaitCursor;
            try
            {
                // One list spans all catalogs, so a title found by several codes is listed once,
                // beside the code that found it first.
                List<string> seen = new List<string>();
                searchAll(MedLinePlus.catalogSearch.SNOMED, snomedCodes, seen);
                searchAll(MedLinePlus.catalogSearch.ICD10CM, icd10Codes, seen);
                // Problems are looked up in the SNOMED catalog, as snomedCodes are.
                searchAll(MedLinePlus.catalogSearch.SNOMED, snomedProblems, seen);
                searchAll(MedLinePlus.catalogSearch.RXNORM, rxNorms, seen);
                searchAll(MedLinePlus.catalogSearch.CPT, cptCodes, seen);
                // Each LOINC row is {code, description}; a row of length 1 gets an empty
                // description, and a null or empty row is skipped.
                if (loincCodes != null)
                    foreach (string[] l in loincCodes)
                        if (l != null && l.Length > 0) searchOne(MedLinePlus.catalogSearch.LIONC, l[0], l.Length > 1 ? l[1] : "", seen);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            // Runs after the cursor is restored, and only when no catalog added a row.
            if (docsLV.Items.Count == 0) browser.DocumentText = "<html><body>No documents were found for this patient's codes.</body></html>";
        }

        private void searchAll(MedLinePlus.catalogSearch catalog, string[] codes, List<string> seen)
        {
            if (codes == null) return;
            foreach (string c in codes)
                if (!string.IsNullOrEmpty(c)) searchOne(catalog, c, "", seen);
        }

        private void searchOne(MedLinePlus.catalogSearch catalog, string code, string desc, List<string> seen)
        {
            try
            {
                string[] result = MedLinePlus.getResults(catalog, code, desc, drLanguage, sex, birthday, patLanguage);
                // Only result[0], the reply's XML, is read; an empty reply means no documents for
                // this code.
                if (string.IsNullOrEmpty(result[0])) return;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(result[0]);
                // The count of entry elements gives the indexes handed to getCDSEntry and getHTML.
                int count = doc.GetElementsByTagName("entry").Count;
                for (int i = 0; i < count; i++)
                {
                    string title = MedLinePlus.getCDSEntry(doc, i)[0];
                    // Titles are compared exactly, so the same title in different case would be
                    // listed twice.
                    if (seen.Contains(title)) continue;
                    seen.Add(title);
                    docsLV.Items.Add(new ListViewItem(new string[] { title, code }) { Tag = new string[] { title, MedLinePlus.getHTML(doc, i, true) } });
                }
            }
            catch (Exception ex)
            {
                // A failing lookup is logged and skipped: rows it added before the failure stay,
                // and the remaining codes are still searched.
                normeto.opti.utilities.Logger.WriteError(ex);
            }
        }

        private void send(EventHandler eh)
        {
            if (eh == null) return;
            List<string[]> docs = new List<string[]>();
            // Only checked rows are sent; the highlighted row alone does not count.
            foreach (ListViewItem i in docsLV.CheckedItems) docs.Add((string[])i.Tag);
            if (docs.Count == 0)
            {
                MessageBox.Show("Please check the documents first.");
                return;
            }
            // The handler receives the documents as its sender, an array of {title, html} pairs,
            // with empty event args.
            eh(docs.ToArray(), EventArgs.Empty);
        }
    }
}
