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
    /// The Patients tab: Find Patient chooses the patient the other tabs show, and the list shows
    /// the stored values of the chosen patient.
    /// </summary>
    public class patPage : mainPage_win
    {
        private int acctid;
        private Form mp;
        private Patient patient;
        private Button findButton;
        private Label nameLabel;
        private ListView infoList;

        public patPage(Form _f, NORMETOAdmin _admin, int _acctid) : base(_admin, _f as MenuHolder)
        {
            mp = _f;
            acctid = _acctid;
            pageType = Utilities.mwtype.Patient;

            findButton = new Button();
            findButton.Text = "Find Patient";
            findButton.AutoSize = true;
            findButton.Click += (s, e) => findPat.getPat(new EventHandler(patientSelected), true);
            nameLabel = new Label();
            nameLabel.AutoSize = true;
            nameLabel.Font = new Font(nameLabel.Font.FontFamily, 12f, FontStyle.Bold);
            FlowLayoutPanel top = new FlowLayoutPanel();
            top.Dock = DockStyle.Top;
            top.Height = 34;
            top.Controls.Add(findButton);
            top.Controls.Add(nameLabel);

            infoList = new ListView();
            infoList.View = View.Details;
            infoList.FullRowSelect = true;
            infoList.Dock = DockStyle.Fill;
            infoList.Columns.Add("Field", 220);
            infoList.Columns.Add("Value", 500);

            this.Controls.Add(infoList);
            this.Controls.Add(top);
            reload();
        }

        /// <summary>findPat reports the chosen patient's acctid as a string.</summary>
        private void patientSelected(object sender, EventArgs e)
        {
            int id;
            if (sender is string && int.TryParse((string)sender, out id) && id > 0)
                admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.Patient, id));
        }

        /// <summary>The stored values of the patient, one line a field, in the order Patient declares them.</summary>
        private List<string[]> getLines()
        {
            List<string[]> lines = new List<string[]>();
            if (patient == null) return lines;
            foreach (FieldInfo fi in typeof(Patient).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object v = fi.GetValue(patient);
                if (v == null || !(v is string || v is int || v is bool || v is DateTime || v is DateTime? || v is long)) continue;
                string text = v is DateTime ? NORMETOAdmin.displayDate((DateTime)v) : v.ToString();
                if (text.Length > 0) lines.Add(new string[] { fi.Name, text });
            }
            return lines;
        }

        public override void reload()
        {
            infoList.Items.Clear();
            patient = null;
            nameLabel.Text = "";
            if (acctid <= 0) return;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            patient = admin.getPatient(acctid, out alAddWrap);
            AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", null);
            if (patient == null) return;
            AuditLog_RecordAction.AddWrapper alName = null;
            nameLabel.Text = admin.getPatientName(acctid, out alName) + "   (" + acctid + ")";
            foreach (string[] line in getLines())
                infoList.Items.Add(new ListViewItem(line));
        }

        public override void print()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "patPage_" + acctid + ".pdf");
            printAllToPDF(path, true);
        }

        /// <summary>Writes the patient's values to a PDF at path; with open, shows it.</summary>
        public void printAllToPDF(string path, bool open)
        {
            if (patient == null) return;
            AuditLog_RecordAction.AddWrapper alName = null;
            string name = admin.getPatientName(acctid, out alName);
            AuditLog_RecordAction.convertAndAdd2(alName, NORMETOAdmin.DataActionType.Print, "Printing", "to PDF");
            sharpPDF.pdfDocument d = new sharpPDF.pdfDocument(name, "Crystal");
            sharpPDF.Fonts.pdfAbstractFont font = d.getFontReference(sharpPDF.Enumerators.predefinedFont.csTimes);
            sharpPDF.pdfPage page = d.addPage(792, 612);
            int y = 740;
            page.addText(name + "   (" + acctid + ")", 50, y, font, 14);
            y -= 30;
            foreach (string[] line in getLines())
            {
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
            if (open) System.Diagnostics.Process.Start(path);
        }

        /// <summary>
        /// Prints a label: the title, the table as a grid, then info and the signature, on the
        /// printer named (the default printer when it is empty), or in a preview.
        /// </summary>
        public static void printRxLabel(string title, DataTable table, string info, string printerName, bool preview, Font font, bool landscape, bool cardsize, Image sig, List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            if (font == null) font = new Font(FontFamily.GenericSansSerif, cardsize ? 7f : 8f);
            PrintDocument pd = new PrintDocument();
            if (!string.IsNullOrEmpty(printerName)) pd.PrinterSettings.PrinterName = printerName;
            pd.DefaultPageSettings.Landscape = landscape;
            pd.PrintPage += (s, e) =>
            {
                Graphics g = e.Graphics;
                float x = 5;
                float y = 5;
                g.DrawString(title, font, Brushes.Black, x, y);
                y += font.GetHeight(g) + 2;
                if (table != null && table.Columns.Count > 0)
                {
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
                            g.DrawString(Convert.ToString(row[c]), font, Brushes.Black, x + c * width + 1, y + 1);
                        }
                        y += rowHeight;
                    }
                    y += 2;
                }
                if (!string.IsNullOrEmpty(info))
                {
                    g.DrawString(info, font, Brushes.Black, x, y);
                    y += g.MeasureString(info, font).Height + 2;
                }
                if (sig != null)
                    g.DrawImage(sig, x, y, 120, 120f * sig.Height / Math.Max(1, sig.Width));
                e.HasMorePages = false;
            };
            if (alAddWrapList != null)
                foreach (AuditLog_RecordAction.AddWrapper w in alAddWrapList)
                    AuditLog_RecordAction.convertAndAdd2(w, NORMETOAdmin.DataActionType.Print, "Printing", "to label");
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
