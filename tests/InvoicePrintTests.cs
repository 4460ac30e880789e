using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using Insight3;
using normeto.libs;
using File = System.IO.File;
using Xunit;

namespace Crystal.Tests
{
    // 044/003 Billing: an invoice printed in its location's custom layout, as the Billing tab's Print does in Custom
    // View (billPage.print: billPage_print.PrintPage on a PrintDocument): the layout's paint objects
    // (InvPaintObjCollection), the diagnosis block (printStatic.printDiagCodes2) and the charge table
    // (printStatic.print_Trans2), which goes on over a second page, with the CPT codes and the past-due box's ageing
    // (repPage_pd.getVals from the rows' running totals). Mono prints only to an installed printer, so the
    // document's pages are drawn on bitmaps, a page a PrintPage call, as a print controller draws them.
    public class InvoicePrintTests
    {
        private static List<Bitmap> printToBitmaps(PrintDocument pd)
        {
            MethodInfo onPrintPage = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance);
            List<Bitmap> pages = new List<Bitmap>();
            bool more;
            do
            {
                Bitmap page = new Bitmap(850, 1100);
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings());
                    onPrintPage.Invoke(pd, new object[] { e });
                    more = e.HasMorePages;
                }
                pages.Add(page);
            } while (more && pages.Count < 5);
            return pages;
        }

        private static bool inked(Bitmap page, Rectangle r)
        {
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                        return true;
            return false;
        }

        [Fact]
        public void InvoiceIsPrintedInTheCustomLayoutOverTwoPages()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Ida";
            pat.patient_last_name = "Invoiced";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1961, 2, 3);
            int acctid = admin.createPatient(pat, true);

            // A location of its own, so the office's layouts stay as they are.
            int locid = 7000 + new Random().Next(1000);
            Invoice inv = new Invoice(0, acctid, DateTime.Today, null, 40 * 1500, 0, "<0><a>H52.13</a><b>Myopia, bilateral</b></0>", admin.getCurrentEmpid(), locid, false, 0);
            for (int i = 0; i < 40; i++)
            {
                Trans charge = new Trans(0, 0, 1500, 0, 0, "V2020", 0, "", 0);
                charge.Description = "Frame " + i;
                charge.Code = "V2020";
                inv.addRow(charge);
            }
            inv.invoice = admin.createInvs(inv);
            string layout = Path.Combine(Path.GetTempPath(), "tint-layout-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(layout, normeto.opti.printing.printStatic.defaultString);
            Assert.True(admin.uploadCustomInvoiceTemplate(locid, layout));
            try
            {
                using (billPage page = new billPage(admin, null, acctid, null, false))
                {
                    Assert.Equal(inv.invoice, page.current_Invoice.invoice);
                    Assert.True(page.RdoViewCustom.Enabled);
                    Assert.Equal(49, page.all.Count);
                    page.RdoViewCustom.Checked = true;
                    // The layout's running totals (INS TOT, PAT TOT) and the ageing tags read columns 12 and 13 of
                    // the rows: the 40 charges leave 600.00 to the patient, all of it 0-30 days old.
                    Assert.Equal("600.00", page.trans[39][13]);
                    Assert.Equal("0.00", page.trans[39][12]);
                    AuditLog_RecordAction.AddWrapper w;
                    string[] past0 = page.getVals(admin.getInvoiceView(locid), out w).SelectMany(v => v).First(v => v[1] == "<Past0>");
                    Assert.Equal("600.00", past0[2]);

                    billPage_print bp = new billPage_print(admin, page);
                    PrintDocument pd = new PrintDocument();
                    pd.PrintPage += new PrintPageEventHandler(bp.PrintPage);
                    List<Bitmap> pages = printToBitmaps(pd);

                    Assert.Equal(2, pages.Count);
                    // Page 1: the layout's "STATEMENT" title, the diagnosis block's grey band and its code, the
                    // table's header band and its 33rd row (20 high from 238, description column); page 2: the header
                    // band at 120 and the 7 rows left over (from 148), no 8th.
                    Assert.True(inked(pages[0], new Rectangle(540, 100, 110, 30)));
                    Assert.Equal(Color.Gainsboro.ToArgb(), pages[0].GetPixel(600, 140).ToArgb());
                    Assert.True(inked(pages[0], new Rectangle(253, 159, 60, 9)));
                    Assert.Equal(Color.LightGray.ToArgb(), pages[0].GetPixel(20, 212).ToArgb());
                    Assert.True(inked(pages[0], new Rectangle(74, 880, 120, 16)));
                    // The CPT code column of the first row, and the past-due box's 0-30 cell.
                    Assert.True(inked(pages[0], new Rectangle(12, 240, 54, 16)));
                    Assert.True(inked(pages[0], new Rectangle(95, 951, 57, 15)));
                    Assert.Equal(Color.LightGray.ToArgb(), pages[1].GetPixel(20, 122).ToArgb());
                    Assert.True(inked(pages[1], new Rectangle(74, 150, 120, 16)));
                    Assert.True(inked(pages[1], new Rectangle(74, 270, 120, 16)));
                    Assert.False(inked(pages[1], new Rectangle(74, 290, 120, 16)));
                }
            }
            finally
            {
                admin.uploadSysFile(10 + locid, new byte[0]);
                File.Delete(layout);
            }
        }
    }
}
