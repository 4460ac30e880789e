using System;
using System.IO;
using System.Windows.Forms;
using normeto.libs;
using NPOI.SS.UserModel;
using File = System.IO.File;
using Xunit;

namespace Crystal.Tests
{
    // 066 ExcelWorkbook: a report's list exported as the sales report's Excel button exports it
    // (repPage_sr.exportExcelBtn_Click: NORMETOListView.exportToExcel(name, "Sales Report", out saved), which adds
    // the list as a sheet and writes the .xls); a name with a folder in it is written there without the save dialog.
    public class ExcelExportTests
    {
        [Fact]
        public void ReportListIsWrittenAsAWorkbookSheet()
        {
            string path = Path.Combine(Path.GetTempPath(), "tint-sales-" + Guid.NewGuid().ToString("N") + ".xls");
            NORMETOListView lv = new NORMETOListView();
            lv.View = View.Details;
            lv.Columns.Add("Item");
            lv.Columns.Add("Qty");
            lv.Columns.Add("Total");
            lv.Items.Add(new ListViewItem(new[] { "Frames", "3", "$450.00" }));
            lv.Items.Add(new ListViewItem(new[] { "Contacts", "12", "$360.00", "not a column" }));
            try
            {
                bool saved;
                lv.exportToExcel(path, "Sales Report", out saved);
                Assert.True(saved);

                ISheet sheet = Export.ExcelWorkbook.readXLSFile(path).Workbook.GetSheet("Sales Report");
                Assert.Equal(2, sheet.LastRowNum);
                Assert.Equal("Total", sheet.GetRow(0).GetCell(2).StringCellValue);
                Assert.Equal("Frames", sheet.GetRow(1).GetCell(0).StringCellValue);
                Assert.Equal("$360.00", sheet.GetRow(2).GetCell(2).StringCellValue);
                Assert.Null(sheet.GetRow(2).GetCell(3));
            }
            finally { File.Delete(path); }
        }
    }
}
