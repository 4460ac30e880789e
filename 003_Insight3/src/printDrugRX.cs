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
    }
}
