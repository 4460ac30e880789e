/*
 * Shows clinical XML documents as HTML in a browser control and imports allergies and medications
 * from a CCR string into the account given to the form. Each constructor writes ready-made HTML
 * into a blank browser document and then shows the form, either modal or modeless. loadCCR and
 * loadCCD instead run the embedded cda stylesheet over raw XML, and loadCCR also saves the CCR
 * text and callbacks in fields that its added buttons read later. The import handlers each
 * deserialize the saved CCR again, let the user check items in recPage_ImportItems, save the
 * chosen items through wrappers, and report the outcome. When showDialog is true, the constructor
 * does not return until the form closes, so any call made later on that instance, such as loadCCR,
 * comes after the form is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.IO;
using CCR;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
	public partial class recPage_Doc_Browser : Form
	{
		/// <summary>
		/// Account the imports, saves and measures are written against; only the constructors
		/// taking _acctid set it, so every other constructor leaves it at 0.
		/// </summary>
		int acctid;
		/// <summary>
		/// Static, so every instance shares it and each constructor that takes _admin replaces it;
		/// print and saveCCR depend on some instance having set it.
		/// </summary>
		static NORMETOAdmin admin;
        /// <summary>
        /// Set only by the constructor that shows the patient button panel; button1_Click checks it
        /// for null before calling it.
        /// </summary>
        EventHandler createPat;
        /// <summary>
        /// Shared by both merge buttons, which tell the handler apart through the sender they pass:
        /// a Button for the search merge, an account id string for the current-patient merge.
        /// </summary>
        EventHandler mergePat;
        /// <summary>
        /// Raw CCR XML kept by loadCCR; saveCCR writes it out unchanged, and each import handler
        /// deserializes it again on every click.
        /// </summary>
        string ccr;
        /// <summary>
        /// addAllergies is called with the imported DrugAllergy array as its sender and null
        /// EventArgs.
        /// </summary>
        EventHandler addAllergies, addMedications;

        /// <summary>
        /// Created lazily by either getRXNorm overload the first time it is needed, then reused for
        /// later lookups.
        /// </summary>
        normeto.libs.RxNorm.DBManagerService db;

        #region Constructors

        /// <summary>
        /// Only stores the account and admin and builds the controls; it shows nothing and loads no
        /// document, so the caller must do both.
        /// </summary>
        public recPage_Doc_Browser(int _acctid, NORMETOAdmin _admin)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            acctid = _acctid;
            admin = _admin;

            InitializeComponent();

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Patient-choice viewer: moves the browser down to y = 34 so the 35-pixel button panel
        /// fits above it, and shows that panel.
        /// </summary>
        public recPage_Doc_Browser(string title, string html, string currentPatName, EventHandler _createPat, EventHandler _mergePat, bool showDialog)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            InitializeComponent();

            Text = title;

            createPat = _createPat;
            mergePat = _mergePat;
            // With no current patient name the current-patient merge button is hidden; otherwise
            // the name is added to its caption in parentheses.
            if (string.IsNullOrEmpty(currentPatName))
                button3.Visible = false;
            else
                button3.Text += " (" + currentPatName + ")";

            webBrowser1.Location = new System.Drawing.Point(4, 34);
            panel1.Visible = true;

            // Navigating to about:blank first gives the control a Document, which is then cleared
            // with OpenNew and filled with the given HTML instead of loading from a URL.
            webBrowser1.Navigate("about:blank");
            webBrowser1.Document.OpenNew(false);
            webBrowser1.Document.Write(html);
            webBrowser1.Refresh();

            // ShowDialog blocks inside the constructor until the user closes the form; Show
            // returns at once and leaves the form open.
            if (showDialog)
            {
                TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "this.ShowDialog();"));
                ShowDialog();
            }
            else
                base.Show();

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Plain viewer: the button panel stays hidden and the browser stays at y = 0, so the page
        /// fills the whole form.
        /// </summary>
        public recPage_Doc_Browser(string title, string html, bool showDialog)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            InitializeComponent();

            Text = title;

            webBrowser1.Navigate("about:blank");
            webBrowser1.Document.OpenNew(false);
            webBrowser1.Document.Write(html);
            webBrowser1.Refresh();

            if (showDialog)
            {
                TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "this.ShowDialog();"));
                ShowDialog();
            }
            else
                base.Show();

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Same plain viewer, but it also stores the account and admin so that code running later
        /// against this instance can use them.
        /// </summary>
        public recPage_Doc_Browser(int _acctid, NORMETOAdmin _admin, string html, bool showDialog)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            acctid = _acctid;
            admin = _admin;

            InitializeComponent();

            webBrowser1.Navigate("about:blank");
            webBrowser1.Document.OpenNew(false);
            webBrowser1.Document.Write(html);
            webBrowser1.Refresh();

            if (showDialog)
            {
                TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "this.ShowDialog();"));
                ShowDialog();
            }
            else
                base.Show();

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Releases the designer container, then the base form; it is defined here because the
        /// designer part holds only the components field.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        #endregion

        /// <summary>
        /// Returns true once a file is recognized and opened in a modeless viewer titled with its
        /// path; returns false if neither marker is found or if anything throws, in which case the
        /// error is logged.
        /// </summary>
        public static bool importCCD(string filename)
        {
            //must try with both default and unicode because the encoding IS NOT ALWAYS specified in the file itself
            try
            {
                // The first pass reads with Encoding.Default and the second with Encoding.Unicode.
                // For example, UTF-16 text with no byte order mark shows no "<ClinicalDocument" on
                // the first pass, because every other char is zero, but matches on the second.
                for (int i = 0; i < 2; i++)
                {
                    string contents = System.IO.File.ReadAllText(filename, i == 0 ? Encoding.Default : Encoding.Unicode);
                    if (contents.Contains("<ClinicalDocument"))
                    {
                        // The stylesheet comes from the embedded cda resource; TrustedXslt allows
                        // it to use the document() function and embedded scripts.
                        XmlTextReader reader = new XmlTextReader(new StringReader(EHR_Import_Export.Properties.Resources.cda));
                        XslCompiledTransform transform = new XslCompiledTransform();
                        transform.Load(reader, XsltSettings.TrustedXslt, new XmlUrlResolver());
                        StringWriter sw2 = new StringWriter();
                        StringReader sr2 = new StringReader(contents);
                        XmlReader xr2 = XmlReader.Create(sr2);
                        transform.Transform(xr2, null, sw2);
                        sr2.Close();
                        sw2.Close();
                        // Opens the patient panel viewer with no name and no handlers, so the
                        // current-patient merge button is hidden, the create and merge buttons do
                        // nothing, and only CLOSE acts. An XmlException in this branch is not
                        // caught here, so it reaches the outer catch and the method returns false.
                        new recPage_Doc_Browser(filename, sw2.ToString(), null, null, null, false);
                        return true;
                    }
                    else if (contents.Contains("ContinuityOfCareRecord"))
                    {
                        XmlTextReader reader = new XmlTextReader(new StringReader(EHR_Import_Export.Properties.Resources.cda));
                        XslCompiledTransform transform = new XslCompiledTransform();
                        transform.Load(reader, XsltSettings.TrustedXslt, new XmlUrlResolver());
                        StringWriter sw = new StringWriter();
                        StringReader sr = new StringReader(contents);
                        XmlReader xr = XmlReader.Create(sr);
                        // In the CCR branch an XmlException is ignored, and the viewer shows
                        // whatever HTML the transform had written before it stopped.
                        try
                        {
                            transform.Transform(xr, null, sw);
                        }
                        catch (XmlException) { }
                        sr.Close();
                        sw.Close();
                        // CCR documents open in the plain viewer with no button panel.
                        new recPage_Doc_Browser(filename, sw.ToString(), false);
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
            }
            return false;
        }

        /// <summary>
        /// The callbacks and CCR text are saved before the transform runs, because the buttons
        /// added at the end read them on click. An XmlException during the transform is ignored, so
        /// partial output is displayed.
        /// </summary>
        public void loadCCR(string _ccr, EventHandler _addAllergies, EventHandler _addMedications)
        {
            addAllergies = _addAllergies;
            addMedications = _addMedications;
            ccr = _ccr;
            XmlTextReader reader = new XmlTextReader(new StringReader(EHR_Import_Export.Properties.Resources.cda));
            XslCompiledTransform transform = new XslCompiledTransform();
            transform.Load(reader, XsltSettings.TrustedXslt, new XmlUrlResolver());
            StringWriter sw = new StringWriter();
            StringReader sr = new StringReader(ccr);
            XmlReader xr = XmlReader.Create(sr);
            try
            {
                transform.Transform(xr, null, sw);
            }
            catch (XmlException) { }
            webBrowser1.Navigate("about:blank");
            webBrowser1.Document.OpenNew(false);
            webBrowser1.Document.Write(sw.ToString());

            //add some buttons
            Panel panel = new Panel();
            panel.Location = new System.Drawing.Point(0, 0);
            panel.Size = new System.Drawing.Size(Width, 30);
            // Only the browser's position is changed, down 30 pixels to clear the new strip; its
            // size stays as the designer set it.
            webBrowser1.Location = new System.Drawing.Point(0, 30);
            Controls.Add(panel);

            // Four buttons sit left to right at x = 20, 150, 290 and 370. The Print and Export CCR
            // handlers also record a measure through the shared admin.
            Button btn = new Button();
            btn.Text = "Import Allergies";
            btn.Size = new System.Drawing.Size(110, 20);
            btn.Location = new System.Drawing.Point(20, 5);
            btn.Click += new EventHandler(addAllergiesCCR);
            panel.Controls.Add(btn);
            btn = new Button();
            btn.Text = "Import Medications";
            btn.Size = new System.Drawing.Size(110, 20);
            btn.Location = new System.Drawing.Point(150, 5);
            btn.Click += new EventHandler(addMedicationsCCR);
            panel.Controls.Add(btn);
            btn = new Button();
            btn.Text = "Print";
            btn.Size = new System.Drawing.Size(60, 20);
            btn.Location = new System.Drawing.Point(290, 5);
            btn.Click += new EventHandler(print);
            panel.Controls.Add(btn);
            btn = new Button();
            btn.Text = "Export CCR";
            btn.Size = new System.Drawing.Size(80, 20);
            btn.Location = new System.Drawing.Point(370, 5);
            btn.Click += new EventHandler(saveCCR);
            panel.Controls.Add(btn);
        }

        /// <summary>
        /// Prints the displayed HTML and then logs a RecordsProvidedToAnotherProvider measure for
        /// acctid.
        /// </summary>
        private void print(object sender, EventArgs e)
        {
            webBrowser1.Print();
            admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.RecordsProvidedToAnotherProvider, new int[] { acctid });
        }

        /// <summary>
        /// Writes the raw CCR XML, not the HTML rendering. The measure is logged only when the user
        /// confirms the save dialog.
        /// </summary>
        private void saveCCR(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.FileName = "PatientCCR.ccr";
            if (saveFileDialog1.ShowDialog().Equals(DialogResult.OK))
            {
                System.IO.File.WriteAllText(saveFileDialog1.FileName, ccr);
                admin.writeMeaningfulUseMeasure(MeaningfulUseFieldType.RecordsProvidedToAnotherProvider, new int[] { acctid });
            }
        }

        /// <summary>
        /// Deserializes the saved CCR, offers its allergy alerts for selection, saves one
        /// DrugAllergy per extractable product of each checked alert, and then passes all saved
        /// allergies to addAllergies. If the CCR does not deserialize, or the user cancels, nothing
        /// is saved and the callback is not called.
        /// </summary>
        private void addAllergiesCCR(object sender, EventArgs e)
        {
            ContinuityOfCareRecord o = NORMETOAdmin.Deserialize<ContinuityOfCareRecord>(ccr, true);
            if (o == null)
                return;
            List<DrugAllergy> list_allergies = new List<DrugAllergy>();

            #region add allergies

            List<AlertType> allergies = new List<AlertType>();
            // Keeps only alerts whose type text equals "ALLERGY" in any case; the empty catch
            // skips alerts whose type text is missing.
            for (int i1 = 0; i1 < o.Body.Alerts.Count; i1++)
            {
                try
                {
                    if (o.Body.Alerts[i1].Type != null &&
                        o.Body.Alerts[i1].Type.Text.ToUpper().Equals("ALLERGY"))
                    {
                        allergies.Add(o.Body.Alerts[i1]);
                    }
                }
                catch { }
            }
            if (allergies.Count > 0)
            {
                // One name per kept alert, in the same order, so the checked indices from the
                // dialog index straight back into allergies; an alert with no product gets an
                // empty name.
                List<string> names = allergies.ConvertAll<string>(alert =>
                {
                    if (alert.Agent.Count > 0 &&
                        alert.Agent[0].Products.Count > 0 &&
                        alert.Agent[0].Products[0].Product.Count > 0)
                        return alert.Agent[0].Products[0].Product[0].ProductName.Text;
                    else
                        return string.Empty;
                });
                recPage_ImportItems rec = new recPage_ImportItems(names.ToArray(), "Import Allergies");
                if (rec.ShowDialog() == DialogResult.OK)
                {
                    List<string> allergiesNOIMPORT = new List<string>();
                    for (int i = 0; i < rec.CheckedIndices.Count; i++)
                    {
                        try
                        {
                            int index = rec.CheckedIndices[i];
                            AlertType alert = allergies[index];

                            // Every product under every agent of the checked alert becomes its own
                            // allergy record, and each record is saved at once, before the summary
                            // is shown.
                            foreach (Agent agent in alert.Agent)
                            {
                                foreach (StructuredProductType product in agent.Products)
                                {
                                    Medication med = ccrWrapper.extractMed(product);
                                    // A product that extractMed cannot turn into a medication is
                                    // listed by its first product name as not imported and is
                                    // skipped.
                                    if (med == null)
                                    {
                                        allergiesNOIMPORT.Add(product.Product[0].ProductName.Text);
                                        continue;
                                    }
                                    DrugAllergy allergy = new DrugAllergy();
                                    allergy.Drug = med;
                                    allergy.Status = "Active";
                                    allergy.Reaction = getReactionCCR(alert);
                                    allergy.Severity = getSeverityCCR(alert);
                                    allergy.StartDate = getDateCCR(alert);
                                    list_allergies.Add(allergy);
                                    drugallergyWrapper da_wrap = new drugallergyWrapper(allergy, acctid);
                                    da_wrap.save(NORMETOAdmin.DataViewType.DrugAllergyHistory);
                                }
                            }
                        }
                        catch { }
                    }
                    // Reports "No Allergies Imported." only when the whole list is empty, then
                    // lists the products that could not be mapped. If both parts are empty, no box
                    // is shown.
                    StringBuilder message = new StringBuilder();
                    if (list_allergies.Count == 0)
                    {
                        message.AppendLine("No Allergies Imported.");
                        message.AppendLine();
                    }
                    if (allergiesNOIMPORT.Count > 0)
                    {
                        message.AppendLine("Could not import:");
                        allergiesNOIMPORT.ForEach(s =>
                        {
                            message.AppendLine(s);
                        });
                        string which = allergiesNOIMPORT.Count == 1 ? "this" : "these";
                        message.AppendLine("You must add " + which + " manually.");
                    }
                    if (message.Length > 0)
                    {
                        MessageBox.Show(message.ToString().Trim(), "Add Allergy", MessageBoxButtons.OK);
                    }
                }
            }
            #endregion
            // The callback is skipped when nothing was created, so callers never receive an empty
            // array.
            if (list_allergies.Count > 0)
            {
                if (addAllergies != null)
                    addAllergies(list_allergies.ToArray(), null);
            }
        }

        #region misc methods
        /// <summary>
        /// Uses the first date entry that has an ExactDateTime and falls back to today when none
        /// does. DateTime.Parse throws on text it cannot read, and the caller catches that.
        /// </summary>
        private DateTime getDateCCR(AlertType at)
        {
            for (int i = 0; i < at.DateTime.Count; i++)
                if (at.DateTime[i].ExactDateTime != null)
                    return DateTime.Parse(at.DateTime[i].ExactDateTime);
            return DateTime.Today;
        }

        /// <summary>
        /// Joins the brand names of all products of all agents with commas; for example, "A,B," is
        /// cut to "A,B" by shortening the builder by one char.
        /// </summary>
        private string getBrandNameCCR(AlertType at)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < at.Agent.Count; i++)
            {
                for (int j = 0; j < at.Agent[i].Products.Count; j++)
                {
                    for (int w = 0; w < at.Agent[i].Products[j].Product.Count; w++)
                        if (at.Agent[i].Products[j].Product[w].BrandName != null)
                            sb.Append(at.Agent[i].Products[j].Product[w].BrandName.Text).Append(',');
                }
            }
            if (sb.Length == 0)
                return "";
            else
            {
                sb.Length = sb.Length - 1;
                return sb.ToString();
            }
        }

        /// <summary>
        /// Each reaction description is replaced by its code from the allergyreaction list when one
        /// is found, and kept as raw text otherwise. For example, one known and one unknown
        /// reaction give "code,text".
        /// </summary>
        private string getReactionCCR(AlertType at)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < at.Reaction.Count; i++)
                if (at.Reaction[i].Description != null &&
                    at.Reaction[i].Description.Text != null)
                {
                    string code = SelectableItem.getCode(SelectableItem.allergyreaction, at.Reaction[i].Description.Text);
                    if (string.IsNullOrEmpty(code))
                        sb.Append(at.Reaction[i].Description.Text).Append(',');
                    else
                        sb.Append(code).Append(',');
                }
            if (sb.Length == 0)
                return "";
            else
            {
                sb.Length = sb.Length - 1;
                return sb.ToString();
            }
        }

        /// <summary>
        /// Same joining as getReactionCCR, but for severity texts mapped through the
        /// severityObservation list.
        /// </summary>
        private string getSeverityCCR(AlertType at)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < at.Reaction.Count; i++)
                if (at.Reaction[i].Severity != null &&
                    at.Reaction[i].Severity.Text != null)
                {
                    string code = SelectableItem.getCode(SelectableItem.severityObservation, at.Reaction[i].Severity.Text);
                    if (string.IsNullOrEmpty(code))
                        sb.Append(at.Reaction[i].Severity.Text).Append(',');
                    else
                        sb.Append(code).Append(',');
                }
            if (sb.Length == 0)
                return "";
            else
            {
                sb.Length = sb.Length - 1;
                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns the first RXCUI found for any code on any product description of the alert, or
        /// null. Lookup errors are shown in a message box, not thrown.
        /// </summary>
        private string getRXNorm(AlertType at)
        {
            try
            {
                foreach (Agent agent in at.Agent)
                    if (agent.Products != null)
                    {
                        foreach (StructuredProductType product in agent.Products)
                        {
                            foreach (CCR.CodeType code in product.Description.Code)
                            {
                                if (db == null)
                                    db = new normeto.libs.RxNorm.DBManagerService();
                                string[] rxcuis = db.findRxcuiById(code.CodingSystem, code.Value);
                                if (rxcuis != null && rxcuis.Length > 0)
                                    return rxcuis[0];
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error retrieving RXnorm. " + ex);
            }
            return null;
        }

        /// <summary>
        /// Tries each code on the product name in turn and returns the first RXCUI found; it
        /// returns null when the name or its code list is missing, or when a lookup fails and the
        /// error is shown.
        /// </summary>
        private string getRXNorm(StructuredProductTypeProduct prod)
        {
            try
            {
                if (db == null)
                    db = new normeto.libs.RxNorm.DBManagerService();
                string[] rxcuis = null;
                if (prod.ProductName != null && prod.ProductName.Code != null)
                {
                    for (int i = 0; i < prod.ProductName.Code.Count; i++)
                    {
                        rxcuis = db.findRxcuiById(prod.ProductName.Code[i].CodingSystem, prod.ProductName.Code[i].Value);
                        if (rxcuis != null && rxcuis.Length > 0)
                            return rxcuis[0];
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error retrieving RXnorm. " + ex);
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Removes empty lines and keeps only the newest line for each RxCode (or brand name when there is no RxCode)
        /// </summary>
        /// <param name="list_lines"></param>
        private void RemoveBlanksAndDuplicates(ref List<BasicOrder> list_lines)
        {
            // A null or empty list is left untouched.
            if (list_lines == null || list_lines.Count == 0)
                return;
            List<BasicOrder> temp = new List<BasicOrder>(); //create a temp list to modify
            foreach (BasicOrder line in list_lines)
            {
                // Null entries, which stand for medications that could not be extracted, are
                // dropped here.
                if (line == null)
                    continue;
                // A line whose RxCode is non-empty and not yet kept is added straight away. Lines
                // with no RxCode, or with one already kept, fall through to the newest-date check.
                if (!String.IsNullOrEmpty(((MedicationOrder)line.Item).Drug.RxCode) &&
                    !temp.Select(s => ((MedicationOrder)s.Item).Drug.RxCode).Contains(((MedicationOrder)line.Item).Drug.RxCode))
                    temp.Add(line); //add if it doesn't contain any with the same RxCode
                else //already contains one with same name...make sure it has latest date
                {
                    //go into list and find the one with the same name
                    BasicOrder foundBO = null;
                    if (!String.IsNullOrEmpty(((MedicationOrder)line.Item).Drug.RxCode))
                        foundBO = temp.Find(s => ((MedicationOrder)s.Item).Drug.RxCode == ((MedicationOrder)line.Item).Drug.RxCode);
                    else
                    {
                        // Without an RxCode the match is on BrandName against every kept line,
                        // including lines that do have an RxCode; two null brand names count as
                        // equal.
                        foundBO = temp.Find(s => ((MedicationOrder)s.Item).Drug.BrandName == ((MedicationOrder)line.Item).Drug.BrandName);
                    }
                    //which is newer?
                    if (foundBO == null)
                        temp.Add(line);
                    else if (DateTime.Compare(foundBO.Date, line.Date) == -1)
                    {
                        //new one is newer
                        temp.Remove(foundBO); //remove old one
                        // A replacement only happens when the kept line is strictly older, so an
                        // equal date keeps the first line. The newer line is appended at the end,
                        // so the input order is not kept, and the caller sorts afterward.
                        temp.Add(line); //add new one
                    }
                }
            }
            // Because the parameter is ref, the caller's variable now points to the filtered list.
            list_lines = temp; //assigns newly modified list to old one
        }

        /// <summary>
        /// Finds the first date entry whose type text exactly matches type, case-sensitively. It
        /// returns DateTime.MinValue when there is none, so such lines sort last and lose every
        /// newest-date comparison.
        /// </summary>
        private DateTime getMedDate(StructuredProductType medication, string type = "Prescription Date")
        {
            DateTime date = DateTime.MinValue;
            foreach (DateTimeType dtt in medication.DateTime)
                if (String.Equals(dtt.Type.Text, type))
                {
                    date = DateTime.Parse(dtt.ExactDateTime);
                    break;
                }
            return date;
        }

        /// <summary>
        /// Builds the summary line used in import messages; if Drug is null, only the date and the
        /// separator remain.
        /// </summary>
        private string getInfo(BasicOrder bo)
        {
            return NORMETOAdmin.displayDate(bo.Date) + ": " + ((MedicationOrder)bo.Item).Drug?.ToString();
        }

        /// <summary>
        /// Converts every CCR medication to a BasicOrder, dedupes the list and sorts it newest
        /// first, and lets the user check which to import. Each checked order is saved unless an
        /// existing order already has the same order ID.
        /// </summary>
        private void addMedicationsCCR(object sender, EventArgs e)
        {
            ContinuityOfCareRecord o = NORMETOAdmin.Deserialize<ContinuityOfCareRecord>(ccr, true); //deserialize ccr
            if (o == null)
                return;
            ccrWrapper ccrWrapper = new ccrWrapper(o, acctid, null); //create ccrwrapper to access methods
            AuditLog_RecordAction.AddWrapper addWrap;
            // Existing orders are loaded once, before the dialog, and an audit entry is recorded
            // for that read.
            List<orderWrapper> existingOrders = orderWrapper.retrieveMedicationsFromDatabase(acctid, out addWrap);
            AuditLog_RecordAction.convertAndAdd(addWrap, NORMETOAdmin.DataActionType.Update, "Copying Medications to CCR");
            // Does the same conversion as convertToBasicOrder: the order ID is the CCR data object
            // ID, the status is the code for "Active", and the lambda returns null when no
            // medication can be extracted.
            List<BasicOrder> lines = o.Body.Medications.ConvertAll<BasicOrder>(medication =>
            {
                BasicOrder bo = BasicOrder.create();
                MedicationOrder mo = (MedicationOrder)bo.Item;
                Medication med = ccrWrapper.extractMed(medication);
                if (med == null)
                    return null;
                mo.Drug = med;
                mo.Form = SelectableItem.getCode(SelectableItem.medforms, med.Form);
                med.NotAClass = true; //not a class because pulled from CCR
                DateTime prescDate = getMedDate(medication);
                bo.Date = prescDate;
                bo.OrderID = medication.CCRDataObjectID;
                bo.Status = SelectableItem.getCode(SelectableItem.medstatus, "Active"); //all are active because they are "on the Med list"
                bo.Type = "Medication";
                return bo;
            });

            // Dedupe first, then sort; the dialog is built from the final list, so a checked
            // item's Index points straight into lines.
            RemoveBlanksAndDuplicates(ref lines);
            //order medications so latest are first
            lines = lines.OrderByDescending(s => s.Date).ToList();

            //now they are good to import and add...CCR are IMPORTED, BasicOrders are PRESCRIBED
            recPage_ImportItems rec = new recPage_ImportItems(lines.ToArray(), "Import Medications");
            if (rec.ShowDialog() == DialogResult.OK)
            {
                //go through and look at any that were checked for import...
                List<string> importedList = new List<string>();
                List<string> previouslyImportedList = new List<string>();
                List<string> failedImportList = new List<string>();
                for (int i = 0; i < rec.CheckedItems.Count; i++)
                {
                    BasicOrder bo = lines[rec.CheckedItems[i].Index];
                    try
                    {
                        // A match needs a non-empty OrderID equal to the CCR object ID, so orders
                        // with no ID are never treated as previously imported.
                        orderWrapper existing = existingOrders?.Find(o2 => !string.IsNullOrEmpty(o2.Order.OrderID) && string.Equals(o2.Order.OrderID, bo.OrderID));
                        if (existing == null)
                        {
                            orderWrapper order = new orderWrapper(bo, acctid);
                            // Saved under RecordsPage with the flag false, per the existing note.
                            order.save(NORMETOAdmin.DataViewType.RecordsPage, false); //no import flag it shows up in med list already
                            importedList.Add(getInfo(bo));
                        }
                        else
                        {
                            previouslyImportedList.Add(getInfo(bo));
                        }
                    }
                    catch (Exception ex)
                    {
                        // The failure line holds the exception message, plus the inner message on
                        // a new line when there is one.
                        if (ex.InnerException != null)
                        {
                            failedImportList.Add(getInfo(bo) + ", " + ex.Message + "\n" + ex.InnerException.Message);
                        }
                        else
                        {
                            failedImportList.Add(getInfo(bo) + ", " + ex.Message);
                        }
                    }
                }
                // Sections for imported, previously imported and failed items are separated by
                // blank lines, and the trailing whitespace is trimmed before display.
                StringBuilder message = new StringBuilder();
                if (importedList.Count > 0)
                {
                    //notify user how many were added
                    message.AppendLine("Successfully imported:");
                    importedList.ForEach(s =>
                    {
                        message.AppendLine(s);
                    });
                    message.AppendLine();
                }
                if (previouslyImportedList.Count > 0)
                {
                    //notify user which ones were already imported
                    message.AppendLine("Previously imported:");
                    previouslyImportedList.ForEach(s =>
                    {
                        message.AppendLine(s);
                    });
                    message.AppendLine();
                }
                if (failedImportList.Count > 0)
                {
                    //notify user which ones failed to import and why
                    message.AppendLine("Could not import:");
                    failedImportList.ForEach(s =>
                    {
                        message.AppendLine(s);
                    });
                }
                if (message.Length > 0)
                {
                    CustomMessageBox.ShowBox("Add Medication", message.ToString().Trim());
                }
            }
        }

        /// <summary>
        /// Renders a CCD with the same stylesheet but stores nothing and adds no buttons; transform
        /// and XML errors are not caught and reach the caller.
        /// </summary>
        public void loadCCD(string ccd)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(EHR_Import_Export.Properties.Resources.cda));
            XslCompiledTransform transform = new XslCompiledTransform();
            transform.Load(reader, XsltSettings.TrustedXslt, new XmlUrlResolver());
            StringWriter sw = new StringWriter();
            StringReader sr = new StringReader(ccd);
            XmlReader xr = XmlReader.Create(sr);
            transform.Transform(xr, null, sw);
            webBrowser1.Navigate("about:blank");
            webBrowser1.Document.OpenNew(false);
            webBrowser1.Document.Write(sw.ToString());
        }

        #region btns

        /// <summary>
        /// Passes the button itself as the sender and leaves the form open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) //create new pat
        {
            if (createPat != null)
                createPat(button1, e);
        }

        /// <summary>
        /// Passes button2 as the sender, so the handler can tell this search merge from the
        /// current-patient merge; the form stays open.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) //merge into existing pat search
        {
            if (mergePat != null)
                mergePat(button2, e);
        }

        /// <summary>
        /// Passes the current account id as a string sender instead of a button, then closes the
        /// form, even when no handler is set.
        /// </summary>
        private void button3_Click(object sender, EventArgs e) //merge into existing pat with current name
        {
            if (mergePat != null)
                mergePat(Utilities.current_acctid.ToString(), e);
            Close();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        /// <summary>
        /// Builds one order exactly as addMedicationsCCR does. It returns null when extractMed
        /// fails, and it sets Date to DateTime.MinValue when there is no "Prescription Date" entry.
        /// </summary>
        private BasicOrder convertToBasicOrder(StructuredProductType medication)
        {
            BasicOrder bo = BasicOrder.create();
            MedicationOrder mo = (MedicationOrder)bo.Item;
            Medication med = ccrWrapper.extractMed(medication);
            if (med == null)
                return null;
            mo.Drug = med;
            mo.Form = SelectableItem.getCode(SelectableItem.medforms, med.Form);
            med.NotAClass = true; //not a class because pulled from CCR
            DateTime prescDate = getMedDate(medication);
            bo.Date = prescDate;
            bo.OrderID = medication.CCRDataObjectID;
            bo.Status = SelectableItem.getCode(SelectableItem.medstatus, "Active"); //all are active because they are "on the Med list"
            bo.Type = "Medication";
            return bo;
        }
    }
}
