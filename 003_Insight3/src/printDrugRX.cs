using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// Prints one drug prescription: the prescriber (name, license, DEA, NPI), the patient, the
    /// date, the drug, its directions and the fill / refills. It prints when it is made, on the
    /// printer the user picks (or in the print preview when that is the user's setting).
    /// </summary>
    public class printDrugRX
    {
        private string[] lines;

        public printDrugRX(NORMETOAdmin admin, int acctid, DateTime date, string drug, string directions, string fill,
            string dea, string license, string provider, int empid, string npi, AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            AuditLog_RecordAction.AddWrapper patWrap = null;
            Patient pat = admin.getPatient(acctid, out patWrap);
            AuditLog_RecordAction.AddWrapper infoWrap = null;
            StringBuilder prescriber = new StringBuilder(provider ?? string.Empty);
            if (!string.IsNullOrEmpty(license)) prescriber.Append("\r\nLicense: ").Append(license);
            if (!string.IsNullOrEmpty(dea)) prescriber.Append("\r\nDEA: ").Append(dea);
            if (!string.IsNullOrEmpty(npi)) prescriber.Append("\r\nNPI: ").Append(npi);
            lines = new string[] {
                prescriber.ToString(),
                pat != null ? pat.getPatientInfo(false, true, false, out infoWrap) : string.Empty,
                "Date: " + NORMETOAdmin.displayDate(date),
                "Rx: " + drug,
                "Sig: " + directions,
                fill ?? string.Empty };

            PrinterSettings settings = admin.getPrinterSettings(admin.getSelectPrint(), null, 1);
            if (settings == null) return; // the user cancelled
            PrintDocument p = new PrintDocument();
            p.DocumentName = "DRUGRX_" + acctid + "_" + date.ToString("MMddyyyy");
            p.PrinterSettings = settings;
            p.DefaultPageSettings = settings.DefaultPageSettings;
            p.PrintPage += new PrintPageEventHandler(print_PrintPage);
            AuditLog_RecordAction.convertAndAdd(patWrap, NORMETOAdmin.DataActionType.Print, "Printing Patient Demographics on Drug Prescription", null);
            AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.Print, "Printing Drug Prescription", null);
            try
            {
                if (admin.getPrintPreview())
                {
                    PrintPreviewDialog preview = new PrintPreviewDialog();
                    preview.Document = p;
                    preview.Size = new Size(800, 600);
                    preview.ShowDialog();
                }
                else
                    p.Print();
            }
            catch (InvalidPrinterException)
            {
                normeto.opti.utilities.Utilities.showInvalidPrinterMessageBox();
            }
        }

        private void print_PrintPage(object sender, PrintPageEventArgs e)
        {
            using (Font font = new Font("Arial", 11))
            {
                float y = e.MarginBounds.Top;
                foreach (string line in lines)
                {
                    SizeF size = e.Graphics.MeasureString(line, font, e.MarginBounds.Width);
                    e.Graphics.DrawString(line, font, Brushes.Black, new RectangleF(e.MarginBounds.Left, y, e.MarginBounds.Width, size.Height));
                    y += size.Height + 12;
                }
            }
            e.HasMorePages = false;
        }

        /// <summary>
        /// Opens the free ePrescribe site (the host of dat[2], its log-out page, from
        /// readAllScriptFree) for the prescriber to sign in with the user name in dat[0]; the
        /// patient and the drug notes of the record are shown beside it to copy from. closed runs
        /// when the window is closed.
        /// </summary>
        public static void runAllScripts(string[] dat, Patient pat, string[] drugNotes, FormClosedEventHandler closed)
        {
            string site = (dat != null && dat.Length > 2) ? dat[2] : null;
            Uri uri;
            if (string.IsNullOrEmpty(site) || !Uri.TryCreate(site, UriKind.Absolute, out uri))
            {
                MessageBox.Show("The ePrescribe site is not set.");
                return;
            }
            Form f = new Form() { Text = "E-Prescribe", Width = 1100, Height = 768 };
            StringBuilder notes = new StringBuilder();
            if (dat.Length > 0 && !string.IsNullOrEmpty(dat[0])) notes.Append("User: ").Append(dat[0]).Append("\r\n\r\n");
            if (pat != null) notes.Append(pat.patient_last_name).Append(", ").Append(pat.patient_first_name).Append("\r\n").Append(NORMETOAdmin.displayDate(pat.birthday)).Append("\r\n\r\n");
            if (drugNotes != null) foreach (string n in drugNotes) if (!string.IsNullOrEmpty(n)) notes.Append(n).Append("\r\n");
            TextBox notesTB = new TextBox() { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Right, Width = 250, Text = notes.ToString() };
            WebBrowser browser = new WebBrowser() { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
            f.Controls.Add(browser);
            f.Controls.Add(notesTB);
            if (closed != null) f.FormClosed += closed;
            browser.Navigate(uri.GetLeftPart(UriPartial.Authority) + "/");
            f.Show();
        }
    }
}
