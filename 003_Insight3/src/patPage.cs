/*
 * Edits one patient's record, chosen by acctid, on a page built in code. reload fetches the
 * patient and logs the view, then build creates each control and records it as a Fld that binds it
 * to a getter and setter on Patient. The value each control showed at load is kept. getEdited
 * clones the stored patient and writes back only the fields that changed. checkReadyToSave
 * validates that copy, and save passes it with the original to updatePatient, then reloads. The
 * page also lists alerts, shows the photo and writes the record to PDF, and printRxLabel is a
 * separate static print helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    /// <summary>
    /// The Patients tab: Find Patient chooses the patient the other tabs show; the page edits his
    /// demographics, insurance slots ("Ins Tabs"), alerts, referrals, messages and photo. The main
    /// window saves it (File > Save, or when another patient is opened) after the required-fields
    /// check of the patient defaults; the address check runs as its settings ask.
    /// </summary>
    public class patPage : mainPage_win
    {
        /// <summary>
        /// A value of zero or less means no patient, and reload then leaves the page blank.
        /// </summary>
        private int acctid;
        /// <summary>
        /// When this is null, reload stops after the name label and builds no fields.
        /// </summary>
        private Form mp;
        /// <summary>
        /// This is the stored patient, which getEdited clones and never writes into; save compares
        /// against it and hands it to updatePatient as the old record.
        /// </summary>
        private Patient patient;
        private Button findButton;
        private Label nameLabel;
        private Panel editPanel;
        private TabControl insTabs;
        private ListView alertList;
        private PictureBox photoBox;
        /// <summary>
        /// Created only when a setting asks for address checking, and dropped on every reload.
        /// </summary>
        private USPSValidator uspsValidator;
        /// <summary>
        /// This list grows when insId creates a company, so a name typed twice is created only
        /// once.
        /// </summary>
        private Insurance[] insurances;
        private Employee[] emps;

        /// <summary>One edited value: its control, and how it is read from and written to a patient.</summary>
        private class Fld
        {
            public Control c;
            public Func<Patient, string> get;
            public Action<Patient, string> set;
            /// <summary>
            /// The value read back through value() right after loading; getEdited only writes
            /// fields whose current value differs from it.
            /// </summary>
            public string shown;
        }
        /// <summary>
        /// Filled by build in creation order and cleared by reload before each rebuild.
        /// </summary>
        private List<Fld> flds = new List<Fld>();
        /// <summary>
        /// The clone made for the required-fields check; the Company setter compares against it so
        /// that validation never creates an insurance company.
        /// </summary>
        private Patient checkCopy;

        public patPage(Form _f, NORMETOAdmin _admin, int _acctid) : base(_admin, _f as MenuHolder)
        {
            mp = _f;
            acctid = _acctid;
            pageType = Utilities.mwtype.Patient;
            savable = true;

            findButton = new Button();
            findButton.Text = "Find Patient";
            findButton.AutoSize = true;
            // findPat reports the choice through patientSelected.
            findButton.Click += (s, e) => findPat.getPat(new EventHandler(patientSelected), true);
            nameLabel = new Label();
            nameLabel.AutoSize = true;
            nameLabel.Font = new Font(nameLabel.Font.FontFamily, 12f, FontStyle.Bold);
            FlowLayoutPanel top = new FlowLayoutPanel();
            top.Dock = DockStyle.Top;
            top.Height = 34;
            top.Controls.Add(findButton);
            top.Controls.Add(nameLabel);

            editPanel = new Panel();
            editPanel.Dock = DockStyle.Fill;
            editPanel.AutoScroll = true;

            // The Fill panel is added before the Top bar so the docking gives it the space under
            // the bar, as WinForms docks the last-added control first.
            this.Controls.Add(editPanel);
            this.Controls.Add(top);
            reload();
        }

        /// <summary>findPat reports the chosen patient's acctid as a string.</summary>
        private void patientSelected(object sender, EventArgs e)
        {
            int id;
            // Anything but a positive number in a string is ignored; a valid id asks admin to load
            // the Patient page for that account.
            if (sender is string && int.TryParse((string)sender, out id) && id > 0)
                admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.Patient, id));
        }

        /// <summary>
        /// Checkbox values are stored this way; show() treats every value except "Y" as unchecked.
        /// </summary>
        private static string yn(bool b) { return b ? "Y" : "N"; }

        /// <summary>Adds a label and its control at the next place of the two columns.</summary>
        private Control place(string label, Control c, int col, ref int y)
        {
            Label l = new Label();
            l.Text = label;
            // The two columns are 380 pixels apart. Column 0 puts the label at x 10 and the
            // control at 120; column 1 puts them at 390 and 500. Each row moves y down 26.
            l.Location = new Point(10 + col * 380, y + 3);
            l.Size = new Size(110, 20);
            c.Location = new Point(120 + col * 380, y);
            // Checkboxes keep their own size, and every other control gets the standard 230 by 22.
            if (!(c is CheckBox)) c.Size = new Size(230, 22);
            editPanel.Controls.Add(l);
            editPanel.Controls.Add(c);
            y += 26;
            return c;
        }

        private ComboBox combo(string[] items, bool list)
        {
            ComboBox cb = new ComboBox();
            // With list true, only the listed entries can be picked; otherwise free text can be
            // typed as well.
            cb.DropDownStyle = list ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            if (items != null)
                foreach (string i in items) cb.Items.Add(i.StartsWith("*") ? i.Substring(1) : i);
            return cb;
        }

        private Control add(string label, Control c, int col, ref int y, Func<Patient, string> get, Action<Patient, string> set)
        {
            // Registering the Fld makes the control take part in loading, change detection and
            // saving.
            flds.Add(new Fld { c = c, get = get, set = set });
            return place(label, c, col, ref y);
        }

        private Control addText(string label, int col, ref int y, Func<Patient, string> get, Action<Patient, string> set)
        {
            return add(label, new TextBox(), col, ref y, get, set);
        }

        private void addPf(string label, Control c, int col, ref int y, Patient.pfields f)
        {
            add(label, c, col, ref y, p => p.getValue(f), (p, v) => p.setPatValue(f, v));
        }

        /// <summary>The control's value as the patient stores it.</summary>
        private string value(Control c)
        {
            if (c is CheckBox) return yn(((CheckBox)c).Checked);
            // The doctor combo is recognised by its Employee[] Tag; with nothing selected it reads
            // as "0".
            if (c.Tag is Employee[]) return ((ComboBox)c).SelectedItem is Employee ? ((Employee)((ComboBox)c).SelectedItem).empid.ToString() : "0";
            return c.Text;
        }

        private void show(Control c, string v)
        {
            // When v is not exactly "Y", the box is unchecked.
            if (c is CheckBox) ((CheckBox)c).Checked = v == "Y";
            else if (c is ComboBox && c.Tag is Employee[])
            {
                ComboBox cb = (ComboBox)c;
                // Clearing the selection first means an empid that is in no list leaves the combo
                // empty, which value() then reads as "0".
                cb.SelectedIndex = -1;
                foreach (object o in cb.Items)
                    if (((Employee)o).empid.ToString() == v) cb.SelectedItem = o;
            }
            else c.Text = v ?? "";
        }

        /// <summary>Builds the fields for the patient's values, the page's settings choosing lists and checks.</summary>
        private void build()
        {
            string[][] def = NORMETOAdmin.getPatientDefaults(true);
            emps = admin.getAllEmps();
            insurances = admin.getInsurances();
            int y = 10;
            add("Title", combo(def[0], false), 0, ref y, p => p.patient_title, (p, v) => p.patient_title = v);
            addText("First Name", 0, ref y, p => p.patient_first_name, (p, v) => p.patient_first_name = v);
            addText("Middle Name", 0, ref y, p => p.patient_middle_name, (p, v) => p.patient_middle_name = v);
            addText("Last Name", 0, ref y, p => p.patient_last_name, (p, v) => p.patient_last_name = v);
            addText("Suffix", 0, ref y, p => p.patient_suffix, (p, v) => p.patient_suffix = v);
            addText("Nickname", 0, ref y, p => p.patient_nickname, (p, v) => p.patient_nickname = v);
            // An empty birthday shows as blank, and the typed text is parsed back with readDate.
            addText("Birth Date", 0, ref y, p => p.birthday == null ? "" : NORMETOAdmin.displayDate(p.birthday.Value), (p, v) => p.birthday = NORMETOAdmin.readDate(v));
            // Only the first character is stored; an empty choice keeps the sex the patient
            // already had.
            add("Sex", combo(new string[] { "M", "F", "U" }, true), 0, ref y, p => p.patient_sex.ToString(), (p, v) => p.patient_sex = v.Length > 0 ? v[0] : p.patient_sex);
            add("Pronoun", combo(def[33], false), 0, ref y, p => p.getValue(Patient.pfields.pronoun), (p, v) => p.setPatValue(Patient.pfields.pronoun, v));
            addText("SSN", 0, ref y, p => p.ssn, (p, v) => p.ssn = v);
            add("Occupation", combo(def[4], false), 0, ref y, p => p.getValue(Patient.pfields.occupation), (p, v) => p.setPatValue(Patient.pfields.occupation, v));
            add("Employer", combo(def[5], false), 0, ref y, p => p.getValue(Patient.pfields.Employer), (p, v) => p.setPatValue(Patient.pfields.Employer, v));
            ComboBox doc = combo(null, true);
            // The Tag marks this combo for value() and show(), which read and select it by empid
            // rather than by text.
            doc.Tag = emps;
            if (emps != null) doc.Items.AddRange(emps);
            // The getter reads the primary doctor's empid, and the setter writes the empid field.
            add("Prim Doctor", doc, 0, ref y, p => p.getPrimaryDrEmpid().ToString(), (p, v) => p.setPatValue(Patient.pfields.empid, v));
            // The bottom of the left column is kept, because the right column starts again at the
            // top and the insurance tabs must go below the taller of the two.
            int yl = y;

            y = 10;
            // The address controls are kept so the validator can be given all five.
            Control a1 = addText("Address 1", 1, ref y, p => p.patient_address1, (p, v) => p.patient_address1 = v);
            Control a2 = addText("Address 2", 1, ref y, p => p.patient_address2, (p, v) => p.patient_address2 = v);
            Control city = add("City", combo(def[1], false), 1, ref y, p => p.patient_city, (p, v) => p.patient_city = v);
            Control state = add("State", combo(def[2], false), 1, ref y, p => p.patient_state, (p, v) => p.patient_state = v);
            Control zip = addText("Zip", 1, ref y, p => p.patient_zip, (p, v) => p.patient_zip = v);
            addText("Home Phone", 1, ref y, p => p.patient_home_phone, (p, v) => p.patient_home_phone = v);
            addText("Work Phone", 1, ref y, p => p.patient_work_phone, (p, v) => p.patient_work_phone = v);
            addPf("Cell Phone", new TextBox(), 1, ref y, Patient.pfields.cellPhone);
            addPf("Email", new TextBox(), 1, ref y, Patient.pfields.Email_Address);
            addPf("Statements", new CheckBox(), 1, ref y, Patient.pfields.sendStatements);
            addPf("News Letter", new CheckBox(), 1, ref y, Patient.pfields.news_letter);

            // "Validate Addr Btn" (19) puts a Validate button beside the address, "Auto Validate
            // Addr" (24) checks it on leaving a changed field, each capitalizing as chosen.
            string btn = NORMETOAdmin.getDefaultString(def[19]), auto = NORMETOAdmin.getDefaultString(def[24]);
            // Any setting text other than the two "Yes" forms means no button, and likewise below
            // for the automatic check.
            USPSValidator.ValidateButtonVisible btnVis = btn == "Yes [All Capitalized]" ? USPSValidator.ValidateButtonVisible.YesCap
                : btn == "Yes [Capitalize First Letter]" ? USPSValidator.ValidateButtonVisible.YesCap1st : USPSValidator.ValidateButtonVisible.None;
            USPSValidator.AutoValidateType atype = auto == "Yes [All Capitalized]" ? USPSValidator.AutoValidateType.AutoValidateCap
                : auto == "Yes [Capitalize First Letter]" ? USPSValidator.AutoValidateType.AutoValidateCap1st : USPSValidator.AutoValidateType.None;
            // With both settings off, no validator is made and uspsValidator stays null.
            if (btnVis != USPSValidator.ValidateButtonVisible.None || atype != USPSValidator.AutoValidateType.None)
                uspsValidator = new USPSValidator(USPSValidator.Type.Address, new Control[] { a1, a2, city, state, zip }, btnVis, atype);

            // One tab an insurance slot, named by "Ins Tabs" (13): the company (a new name makes a
            // new company on save), the member's id, group and copay, and the slot's referrals.
            y = Math.Max(y, yl) + 10;
            insTabs = new TabControl();
            insTabs.Location = new Point(10, y);
            insTabs.Size = new Size(740, 110);
            // When the setting is empty or missing, the three standard slot names are used.
            string[] tabs = def[13] != null && def[13].Length > 0 ? def[13] : new string[] { "Primary", "Secondary", "Tertiary" };
            for (int i = 0; i < tabs.Length; i++)
            {
                // The lambdas below capture slot, which is a fresh copy for each pass. Capturing
                // the for variable i would make every tab use its final value.
                int slot = i;
                TabPage tp = new TabPage(tabs[i].TrimStart('*'));
                // The list is editable, so a company that is not on it can be typed.
                ComboBox ins = combo(null, false);
                if (insurances != null) ins.Items.AddRange(insurances);
                TextBox id = new TextBox(), grp = new TextBox(), copay = new TextBox();
                Button refBtn = new Button();
                refBtn.Text = "Referrals";
                // The Referrals dialog uses the ids stored on the patient, not any unsaved change
                // made in the Company box.
                refBtn.Click += (s, e) => new patPage_referral(admin, acctid, patient.getInsuranceId(slot), patient.getInsurancePlanId(slot)).ShowDialog();
                int ty = 5;
                // The name is shown through insName and turned back into an id through insId. A
                // new company is created only when the copy being filled is not the check copy.
                insField(tp, "Company", ins, 0, ref ty, p => insName(p.getInsuranceId(slot)), (p, v) => p.setPatientInsValue(Patient.ifields.insid, slot, insId(v, p != checkCopy)));
                insField(tp, "Member ID", id, 0, ref ty, p => p.getPatientInsValue(Patient.ifields.patient_id, slot), (p, v) => p.setPatientInsValue(Patient.ifields.patient_id, slot, v));
                // ty goes back to the top for the right-hand column.
                ty = 5;
                insField(tp, "Group", grp, 1, ref ty, p => p.getPatientInsValue(Patient.ifields.policy_group, slot), (p, v) => p.setPatientInsValue(Patient.ifields.policy_group, slot, v));
                insField(tp, "Copay", copay, 1, ref ty, p => p.getPatientInsValue(Patient.ifields.copay, slot), (p, v) => p.setPatientInsValue(Patient.ifields.copay, slot, v));
                // The button sits under the right column's fields, at the same x as their
                // controls.
                refBtn.Location = new Point(380 + 120, ty);
                tp.Controls.Add(refBtn);
                insTabs.TabPages.Add(tp);
            }
            editPanel.Controls.Add(insTabs);
            // This leaves room for the 110-pixel tab control plus a 10-pixel gap.
            y += 120;

            Label al = new Label();
            al.Text = "Alerts";
            al.Location = new Point(10, y);
            Button newAlert = new Button();
            newAlert.Text = "New Alert";
            newAlert.Location = new Point(120, y);
            // A new alert is opened with update false, so the dialog treats it as one to be added.
            newAlert.Click += (s, e) => openAlert(new Alert(acctid, 0, "", true, false, false, false), false);
            Button msgs = new Button();
            msgs.Text = "Messages";
            msgs.Location = new Point(200, y);
            // A null message list becomes empty. The email and declined flag are read from the
            // stored patient, not from the page's fields.
            msgs.Click += (s, e) => new patPage_messageWindow(admin, acctid, admin.getWebMessages(acctid, false, false) ?? new NORMETOMessage[0],
                patient.getValue(Patient.pfields.Email_Address), patient.getBoolValue(Patient.pfields.declinedEmail), patient).ShowDialog();
            Button photo = new Button();
            photo.Text = "Photo...";
            photo.Location = new Point(500, y);
            photo.Click += photo_Click;
            alertList = new ListView();
            alertList.View = View.Details;
            alertList.FullRowSelect = true;
            alertList.Columns.Add("Alert", 460);
            alertList.Location = new Point(10, y + 28);
            alertList.Size = new Size(480, 90);
            // Double-clicking opens the alert kept in the row's Tag, with update true.
            alertList.DoubleClick += (s, e) => { if (alertList.SelectedItems.Count > 0) openAlert((Alert)alertList.SelectedItems[0].Tag, true); };
            photoBox = new PictureBox();
            photoBox.Location = new Point(500, y + 28);
            photoBox.Size = new Size(120, 120);
            photoBox.SizeMode = PictureBoxSizeMode.Zoom;
            editPanel.Controls.AddRange(new Control[] { al, newAlert, msgs, photo, alertList, photoBox });
        }

        /// <summary>
        /// Works like place, but inside an insurance tab, with columns 370 pixels apart and
        /// 100-pixel labels. The Fld entry means insurance values are saved like the other fields.
        /// </summary>
        private void insField(TabPage tp, string label, Control c, int col, ref int y, Func<Patient, string> get, Action<Patient, string> set)
        {
            flds.Add(new Fld { c = c, get = get, set = set });
            Label l = new Label();
            l.Text = label;
            l.Location = new Point(10 + col * 370, y + 3);
            l.Size = new Size(100, 20);
            c.Location = new Point(110 + col * 370, y);
            c.Size = new Size(230, 22);
            tp.Controls.Add(l);
            tp.Controls.Add(c);
            y += 26;
        }

        private string insName(int insid)
        {
            // Unknown ids and a missing list both show as an empty name.
            if (insid <= 0 || insurances == null) return "";
            foreach (Insurance i in insurances)
                if (i.insid == insid) return i.ToString();
            return "";
        }

        /// <summary>
        /// The id of the company named; a name no company has is made a new company (createIns),
        /// except for the copy the required-fields check reads, which keeps the name.
        /// </summary>
        private string insId(string name, bool create)
        {
            // An empty name stores id "0", meaning no company.
            if (string.IsNullOrEmpty(name)) return "0";
            foreach (Insurance i in insurances ?? new Insurance[0])
                if (i.ToString() == name) return i.insid.ToString();
            // For the check copy, an unknown name is stored as it stands, so the required-fields
            // check sees a company without one being created.
            if (!create) return name;
            Insurance ins = new Insurance(0, null);
            ins.Name = name;
            // If creation fails, the slot is stored as "0".
            if (admin.createIns(ins) <= 0) return "0";
            insurances = new List<Insurance>(insurances ?? new Insurance[0]) { ins }.ToArray();
            return ins.insid.ToString();
        }

        /// <summary>patPage_viewAlert saves a patient alert itself; the list is read again after it.</summary>
        private void openAlert(Alert a, bool update)
        {
            string[][] def = NORMETOAdmin.getPatientDefaults(false);
            // Every setting except "No Date" lets the alert carry a date.
            bool withDate = NORMETOAdmin.getDefaultString(def[25]) != "No Date";
            new patPage_viewAlert(admin, a, update, patPage_viewAlert.AlertType.patient, null, withDate, false, false).ShowDialog();
            // The dialog is modal, so the list is read again only after it closes and shows any
            // alert it saved.
            loadAlerts();
        }

        private void loadAlerts()
        {
            alertList.Items.Clear();
            AuditLog_RecordAction.AddWrapper al = null;
            Alert[] alerts = admin.getAlerts(acctid, out al);
            if (alerts != null)
                foreach (Alert a in alerts) alertList.Items.Add(new ListViewItem(a.text) { Tag = a });
        }

        private void photo_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Images|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
            if (ofd.ShowDialog() != DialogResult.OK) return;
            // The box shows the picture only if saving it succeeded; a cancelled dialog returns
            // earlier.
            if (admin.savePatPhoto(acctid, Image.FromFile(ofd.FileName), NORMETOAdmin.picType.ptphoto))
                photoBox.Image = Image.FromFile(ofd.FileName);
        }

        /// <summary>A copy of the stored patient with the values of the page's fields.</summary>
        private Patient getEdited(bool check)
        {
            // Working on a clone keeps the stored patient as the baseline for save's comparison
            // and for updatePatient.
            Patient p = patient.Clone();
            if (check) checkCopy = p;
            foreach (Fld f in flds)
            {
                string v = value(f.c);
                // Untouched fields keep the clone's values. For example, a doctor combo that
                // loaded empty reads "0" both then and now, so it is not written.
                if (v != f.shown) f.set(p, v);
            }
            return p;
        }

        /// <summary>The required fields of the patient defaults (PatientValidator); false with a message when one is empty.</summary>
        public override bool checkReadyToSave()
        {
            // With no patient loaded there is nothing to check, so saving may go on.
            if (patient == null) return true;
            PatientValidationResult r = new PatientValidator(NORMETOAdmin.getPatientDefaults(true)).Validate(getEdited(true));
            if (!r.IsValid) CustomMessageBox.ShowBox("Required Fields", r.ErrorContent.ToString(), true);
            return r.IsValid;
        }

        public override bool save()
        {
            if (patient == null) return true;
            // This copy is not the check copy, so new insurance company names are created here.
            Patient p = getEdited(false);
            // An unchanged patient is reported as saved without calling updatePatient.
            if (Patient.Equals(p, patient)) return true;
            if (!admin.updatePatient(p, patient)) return false;
            // After a successful update, reload fetches the patient again, and the loaded values
            // become the new baseline.
            reload();
            return true;
        }

        /// <summary>The stored values of the patient, one line a field, in the order Patient declares them.</summary>
        private List<string[]> getLines()
        {
            List<string[]> lines = new List<string[]>();
            if (patient == null) return lines;
            // Only public instance fields are read, each becoming a name and value pair.
            foreach (FieldInfo fi in typeof(Patient).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object v = fi.GetValue(patient);
                // Only simple values are printed. A nullable with no value boxes to null and is
                // skipped.
                if (v == null || !(v is string || v is int || v is bool || v is DateTime || v is DateTime? || v is long)) continue;
                string text = v is DateTime ? NORMETOAdmin.displayDate((DateTime)v) : v.ToString();
                // Fields whose text is empty are left out.
                if (text.Length > 0) lines.Add(new string[] { fi.Name, text });
            }
            return lines;
        }

        public override void reload()
        {
            // Everything is cleared first, so a failed or empty load leaves a blank page rather
            // than the previous patient.
            editPanel.Controls.Clear();
            flds.Clear();
            uspsValidator = null;
            patient = null;
            nameLabel.Text = "";
            if (acctid <= 0) return;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            patient = admin.getPatient(acctid, out alAddWrap);
            // The view is logged through the audit wrapper that getPatient returned.
            AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", null);
            if (patient == null) return;
            AuditLog_RecordAction.AddWrapper alName = null;
            nameLabel.Text = admin.getPatientName(acctid, out alName) + "   (" + acctid + ")";
            if (mp == null) return;
            // build must run before the loop below, which fills the controls it creates.
            build();
            foreach (Fld f in flds)
            {
                show(f.c, f.get(patient));
                // The baseline is read back from the control, not taken from the getter, so
                // getEdited compares values in the same form the control produces.
                f.shown = value(f.c);
            }
            loadAlerts();
            List<AuditLog_RecordAction.AddWrapper> alPhoto = null;
            photoBox.Image = admin.getPatPhoto(acctid, out alPhoto);
        }

        public override void print()
        {
            // The file goes to the temp folder and is named by acctid, so printing the same
            // patient again writes over it.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "patPage_" + acctid + ".pdf");
            printAllToPDF(path, true);
        }

        /// <summary>Writes the patient's values to a PDF at path; with open, shows it.</summary>
        public void printAllToPDF(string path, bool open)
        {
            if (patient == null) return;
            AuditLog_RecordAction.AddWrapper alName = null;
            string name = admin.getPatientName(acctid, out alName);
            // The print is logged before the document is built.
            AuditLog_RecordAction.convertAndAdd2(alName, NORMETOAdmin.DataActionType.Print, "Printing", "to PDF");
            sharpPDF.pdfDocument d = new sharpPDF.pdfDocument(name, "Crystal");
            sharpPDF.Fonts.pdfAbstractFont font = d.getFontReference(sharpPDF.Enumerators.predefinedFont.csTimes);
            sharpPDF.pdfPage page = d.addPage(792, 612);
            int y = 740;
            page.addText(name + "   (" + acctid + ")", 50, y, font, 14);
            y -= 30;
            foreach (string[] line in getLines())
            {
                // Lines step down 14 points from 710 under the title, so the first page holds 48
                // lines. A new page starts at 740 once y would fall below 50.
                if (y < 50)
                {
                    page = d.addPage(792, 612);
                    y = 740;
                }
                page.addText(line[0], 50, y, font, 10);
                page.addText(line[1], 250, y, font, 10);
                y -= 14;
            }
            d.createPDF(path);
            // With open, the PDF is launched through the shell, which uses the system's default
            // viewer.
            if (open) System.Diagnostics.Process.Start(path);
        }

        /// <summary>
        /// Prints a label: the title, the table as a grid, then info and the signature, on the
        /// printer named (the default printer when it is empty), or in a preview.
        /// </summary>
        public static void printRxLabel(string title, DataTable table, string info, string printerName, bool preview, Font font, bool landscape, bool cardsize, Image sig, List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // With no font given, 7-point text is used for card size and 8-point otherwise.
            if (font == null) font = new Font(FontFamily.GenericSansSerif, cardsize ? 7f : 8f);
            PrintDocument pd = new PrintDocument();
            // An empty name leaves the default printer.
            if (!string.IsNullOrEmpty(printerName)) pd.PrinterSettings.PrinterName = printerName;
            pd.DefaultPageSettings.Landscape = landscape;
            // Everything is drawn on a single page, and HasMorePages is false, so content that
            // runs past the page is cut off.
            pd.PrintPage += (s, e) =>
            {
                Graphics g = e.Graphics;
                float x = 5;
                float y = 5;
                g.DrawString(title, font, Brushes.Black, x, y);
                y += font.GetHeight(g) + 2;
                if (table != null && table.Columns.Count > 0)
                {
                    // The width is split evenly between the columns. For example, an 850-wide page
                    // with 3 columns gives (850 - 10) / 3 = 280 each.
                    float width = (e.PageBounds.Width - 2 * x) / table.Columns.Count;
                    float rowHeight = font.GetHeight(g) + 2;
                    for (int c = 0; c < table.Columns.Count; c++)
                        g.DrawString(table.Columns[c].ColumnName, font, Brushes.Black, x + c * width, y);
                    y += rowHeight;
                    foreach (DataRow row in table.Rows)
                    {
                        for (int c = 0; c < table.Columns.Count; c++)
                        {
                            g.DrawRectangle(Pens.Gray, x + c * width, y, width, rowHeight);
                            // Convert.ToString turns DBNull cells into empty text.
                            g.DrawString(Convert.ToString(row[c]), font, Brushes.Black, x + c * width + 1, y + 1);
                        }
                        y += rowHeight;
                    }
                    y += 2;
                }
                if (!string.IsNullOrEmpty(info))
                {
                    g.DrawString(info, font, Brushes.Black, x, y);
                    // MeasureString gives the height of multi-line info, so the signature goes
                    // below all of it.
                    y += g.MeasureString(info, font).Height + 2;
                }
                if (sig != null)
                    g.DrawImage(sig, x, y, 120, 120f * sig.Height / Math.Max(1, sig.Width));
                e.HasMorePages = false;
            };
            // Each audit wrapper is logged as a label print before the preview or the printing
            // starts.
            if (alAddWrapList != null)
                foreach (AuditLog_RecordAction.AddWrapper w in alAddWrapList)
                    AuditLog_RecordAction.convertAndAdd2(w, NORMETOAdmin.DataActionType.Print, "Printing", "to label");
            // Preview shows the page in a modal dialog; otherwise it is sent straight to the
            // printer.
            if (preview)
            {
                PrintPreviewDialog ppd = new PrintPreviewDialog();
                ppd.Document = pd;
                ppd.ShowDialog();
            }
            else
                pd.Print();
        }
    }
}
