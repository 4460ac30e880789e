/*
 * Each test creates a patient, rewrites the stored patient defaults and opens the patient page in
 * a live main window. It then edits controls found by their labels and saves through the File
 * menu. Dialogs that the page shows modally are answered by handlers on Application.Idle, which
 * fires while the modal message loop waits. Every test writes back the defaults it read and
 * reloads the cached copy in its finally block, so the settings one test writes do not reach the
 * next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Callaren;
using Insight3;
using MySql.Data.MySqlClient;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 003 Patients page (patPage as the main window opens it for the chosen patient): its fields are saved by File > Save
    // through updatePatient after PatientValidator's check of the "Required Fields" patient default; an insurance
    // company typed on the Primary tab is made and attached, and the patient's invoice reads it; the address check of
    // "Validate Addr Btn" (069 USPSValidator, MAX.USPS pointed at a listener on 127.0.0.1); New Alert saves an alert.
    public class PatientPageTests
    {
        /// <summary>
        /// Depth-first and pre-order: each child is yielded before its own descendants, down to
        /// every nesting level.
        /// </summary>
        private static IEnumerable<Control> all(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in all(child)) yield return d;
            }
        }

        /// <summary>The control the page places after the label with this text.</summary>
        private static Control field(Control page, string label)
        {
            // First throws if no label has exactly this text, so a renamed label fails the test
            // here.
            Label l = all(page).OfType<Label>().First(x => x.Text == label);
            // This relies on the field being the next child after its label in the parent's
            // collection; a label that is its parent's last child throws.
            return l.Parent.Controls[l.Parent.Controls.GetChildIndex(l) + 1];
        }

        /// <summary>Opens the patient on the Patients tab of a new main window, with the patient defaults given.</summary>
        private static patPage open(int acctid, string[] required, string validateBtn, out MainPage mp)
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // The company record is changed and saved before the window opens, and the save must
            // succeed.
            Company comp = admin.getComp();
            comp.regEmp = "<B>1</B>";
            Assert.True(admin.updateComp(comp));
            string[][] def = admin.readPatientDefaults();
            // A leading "*" marks an entry, as in "*Last Name" and "*First Name", which the save
            // check then treats as required.
            def[16] = required;
            // The "*" marks the chosen option: "Cap1st" gives "*Yes [Capitalize First Letter]",
            // null gives "*No", and any other value leaves no option marked.
            def[19] = new string[] { "Yes [All Capitalized]", validateBtn == "Cap1st" ? "*Yes [Capitalize First Letter]" : "Yes [Capitalize First Letter]", validateBtn == null ? "*No" : "No" };
            admin.writePatientDefaults(def);
            mp = new MainPage(admin);
            mp.Show();
            Application.DoEvents();
            // The page is read from the static mainPage_win.current after the load, and the cast
            // throws if anything other than a patPage was opened.
            Assert.True(admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Patient, acctid)));
            return (patPage)mainPage_win.current;
        }

        private static int newPatient(string first, string last)
        {
            Patient pat = new Patient();
            pat.patient_first_name = first;
            pat.patient_last_name = last;
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1958, 4, 1);
            return NORMETOAdmin.Admin.createPatient(pat, true);
        }

        /// <summary>Stores no work phone (NULL), as patients written by imports and other programs are stored.</summary>
        private static void clearWorkPhone(int acctid)
        {
            // The connection string is built from the same ini settings the application uses, so
            // this update reaches the test database.
            string cs = "Server=" + IniSettings.GetIniValue<string>(IniSettings.Settings.DB_Source) + ";Database=" + IniSettings.GetIniValue<string>(IniSettings.Settings.DB_DataBase)
                + ";User ID=" + IniSettings.GetIniValue<string>(IniSettings.Settings.DB_User) + ";Password=" + IniSettings.GetIniValue<string>(IniSettings.Settings.DB_Password);
            using (MySqlConnection con = new MySqlConnection(cs))
            {
                con.Open();
                // The account id is passed as a parameter, and only that patient's row is changed.
                MySqlCommand cmd = new MySqlCommand("update patients set patient_work_phone=NULL where acctid=@acctid", con);
                cmd.Parameters.AddWithValue("@acctid", acctid);
                cmd.ExecuteNonQuery();
            }
        }

        private static void save(MainPage mp)
        {
            // First throws if the File menu or its Save item is missing, and DoEvents then runs
            // the messages that the save posted.
            mp.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text == "File").MenuItems.Cast<MenuItem>().First(m => m.Text == "Save").PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void FieldsAndInsuranceAreSavedOnlyWithTheRequiredFieldsFilled()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            int acctid = newPatient("Rita", "Required");
            // The page is opened on a patient whose work phone is NULL, so the save runs with that
            // column empty.
            clearWorkPhone(acctid);
            string[][] before = admin.readPatientDefaults();
            List<string> shown = new List<string>();
            EventHandler user = (s, e) =>
            {
                // ToList copies the open forms first, because closing a box while enumerating
                // Application.OpenForms would change the collection being read. Each box's control
                // texts are joined so that the message can be matched.
                foreach (CustomMessageBox box in Application.OpenForms.OfType<CustomMessageBox>().ToList()) { shown.Add(string.Join(" ", all(box).Select(c => c.Text))); box.Close(); }
            };
            MainPage mp = null;
            try
            {
                patPage page = open(acctid, new string[] { "*Last Name", "*First Name" }, null, out mp);
                string company = "Vision Mutual " + Guid.NewGuid().ToString("N").Substring(0, 6);
                // First Name is blanked so that the first save fails the required-field check.
                field(page, "First Name").Text = "";
                field(page, "Address 1").Text = "9 Oak Rd";
                field(page, "Birth Date").Text = "05/06/1959";
                ((ComboBox)field(page, "Sex")).SelectedItem = "M";
                ((CheckBox)field(page, "Statements")).Checked = true;
                field(page, "Employer").Text = "Acme Corp";
                field(page, "Company").Text = company;
                field(page, "Member ID").Text = "MV-42";
                Application.Idle += user;
                save(mp);
                AuditLog_RecordAction.AddWrapper al;
                Assert.Contains(shown, t => t.Contains("First Name is required."));
                // While the check fails, none of the page's fields are stored, so the address
                // typed above is still absent.
                Assert.NotEqual("9 Oak Rd", admin.getPatient(acctid, out al).patient_address1);

                // With the required field filled, the second save stores every field entered
                // above.
                field(page, "First Name").Text = "Rita";
                save(mp);
                Patient back = admin.getPatient(acctid, out al);
                Assert.Equal("Rita", back.patient_first_name);
                Assert.Equal("9 Oak Rd", back.patient_address1);
                Assert.Equal(new DateTime(1959, 5, 6), back.birthday);
                Assert.Equal('M', back.patient_sex);
                // The checked Statements box is stored as "Y".
                Assert.Equal("Y", back.getValue(Patient.pfields.sendStatements));
                Assert.Equal("Acme Corp", back.getValue(Patient.pfields.Employer));
                Assert.Equal("MV-42", back.getPatientInsValue(Patient.ifields.patient_id, 0));
                // The company typed on the page must have been created as an insurance and
                // attached as the patient's first insurance (index 0).
                Insurance ins = admin.getInsurances().Single(i => i.insid == back.getInsuranceId(0));
                Assert.Equal(company, ins.Name);

                // His invoice's layout values name the insurance attached on the page.
                Invoice inv = new Invoice(0, acctid, DateTime.Today, null, 5000, 0, "", admin.getCurrentEmpid(), 1, false, 0);
                inv.addRow(new Trans(0, 0, 5000, 0, 0, "92012", 0, "", 0));
                // A 5000 invoice with one row is created, so that the bill page has an invoice
                // whose layout values can name the insurance.
                inv.invoice = admin.createInvs(inv);
                using (billPage bill = new billPage(admin, null, acctid, null, false))
                    Assert.Contains(bill.getVals(admin.getInvoiceView(1), out al).SelectMany(v => v), v => v[2] == company);
            }
            finally
            {
                Application.Idle -= user;
                // The defaults are written back and the cached copy is reloaded (true), even when
                // an assert above failed.
                admin.writePatientDefaults(before);
                NORMETOAdmin.getPatientDefaults(true);
                if (mp != null) mp.Dispose();
            }
        }

        [Fact]
        public void ValidateButtonWritesTheServiceAddressIntoThePage()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            int acctid = newPatient("Vera", "Validated");
            string[][] before = admin.readPatientDefaults();
            // In this reply the street sits in Address2, and the ZIP comes back split into Zip5
            // and Zip4.
            string reply = "<?xml version=\"1.0\"?><AddressValidateResponse><Address ID=\"0\"><Address2>1600 PENNSYLVANIA AVE NW</Address2>" +
                "<City>WASHINGTON</City><State>DC</State><Zip5>20500</Zip5><Zip4>0005</Zip4></Address></AddressValidateResponse>";
            string urlBefore = MAX.USPS.USPSManager.Url;
            EventHandler user = (s, e) =>
            {
                USPSValidatorForm dlg = Application.OpenForms.OfType<USPSValidatorForm>().FirstOrDefault();
                // The handler clicks Save and Close only once the validator dialog is visible,
                // which writes the service's address into the page.
                if (dlg != null && dlg.Visible) ((Button)dlg.Controls.Find("saveAndCloseBtn", true).Single()).PerformClick();
            };
            MainPage mp = null;
            // Every request to the listener gets this same reply with status 200, and each request
            // is recorded in Requests.
            using (LocalHttpHost usps = new LocalHttpHost(r => LocalHttpHost.Reply(200, "text/xml", reply)))
            {
                try
                {
                    // The manager's URL is static and shared, so it is pointed at the listener
                    // here and restored in finally.
                    MAX.USPS.USPSManager.Url = usps.Url + "ShippingAPI.dll";
                    // "Cap1st" chooses the capitalize-first-letter option, which decides how the
                    // service's upper-case reply is written into the page.
                    patPage page = open(acctid, new string[0], "Cap1st", out mp);
                    Control addr1 = field(page, "Address 1");
                    field(page, "Zip").Text = "20500";
                    addr1.Text = "1600 penn ave";
                    // Address 1 gets the focus before validating, and DoEvents lets the focus
                    // change be processed.
                    addr1.Focus();
                    Application.DoEvents();
                    Button validate = all(page).OfType<Button>().Single(b => b.Text == "Validate");
                    Application.Idle += user;
                    validate.PerformClick();
                    // Idle is unhooked right after the click so that the handler does not run
                    // during the save. Removing it again in finally does nothing, because the
                    // handler is no longer attached.
                    Application.Idle -= user;
                    save(mp);
                }
                finally
                {
                    Application.Idle -= user;
                    MAX.USPS.USPSManager.Url = urlBefore;
                    admin.writePatientDefaults(before);
                    NORMETOAdmin.getPatientDefaults(true);
                    if (mp != null) mp.Dispose();
                }
                // Exactly one request reached the service.
                Assert.Single(usps.Requests);
            }
            AuditLog_RecordAction.AddWrapper al;
            Patient back = admin.getPatient(acctid, out al);
            // Each word is capitalized: "1600 PENNSYLVANIA AVE NW" becomes "1600 Pennsylvania Ave
            // Nw" and "WASHINGTON" becomes "Washington". "DC" stays as it is, and Zip5 and Zip4
            // are joined as "20500-0005".
            Assert.Equal("1600 Pennsylvania Ave Nw", back.patient_address1);
            Assert.Equal("Washington", back.patient_city);
            Assert.Equal("DC", back.patient_state);
            Assert.Equal("20500-0005", back.patient_zip);
        }

        [Fact]
        public void NewAlertIsSavedAndListedOnThePage()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            int acctid = newPatient("Alma", "Alerted");
            string[][] before = admin.readPatientDefaults();
            EventHandler user = (s, e) =>
            {
                patPage_viewAlert dlg = Application.OpenForms.OfType<patPage_viewAlert>().FirstOrDefault();
                // The handler returns while no alert dialog is visible, because Idle fires many
                // times before the dialog opens.
                if (dlg == null || !dlg.Visible) return;
                // The alert text goes into the first text box of the dialog, whether it is a
                // TextBox or a RichTextBox.
                all(dlg).OfType<TextBoxBase>().First().Text = "Needs large print";
                all(dlg).OfType<Button>().First(b => b.Text == "Create Alert").PerformClick();
            };
            MainPage mp = null;
            try
            {
                patPage page = open(acctid, new string[0], null, out mp);
                Application.Idle += user;
                all(page).OfType<Button>().Single(b => b.Text == "New Alert").PerformClick();
                Application.Idle -= user;
                AuditLog_RecordAction.AddWrapper al;
                // Single requires that exactly one alert exists for the new patient.
                Alert a = admin.getAlerts(acctid, out al).Single();
                Assert.Equal("Needs large print", a.text);
                // The alert is stored with its patPage flag set.
                Assert.True(a.patPage);
                // The page's only list view shows the new alert as its first item.
                Assert.Equal("Needs large print", all(page).OfType<ListView>().Single().Items[0].Text);
            }
            finally
            {
                Application.Idle -= user;
                admin.writePatientDefaults(before);
                NORMETOAdmin.getPatientDefaults(true);
                if (mp != null) mp.Dispose();
            }
        }
    }
}
