using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using Insight3;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009/032 PQRS fields: the PQRS admin page as the Admin tab creates it (new adminPage_pqrs(admin)); a new preset
    // named, with one measure row filled in its grid (PqrsGridField: codes as the code editor hands them back),
    // is saved by Save (savePreset, updatePqrsDefaultCollection); the page opened again lists the preset and
    // loads its measure back into the grid (loadPreset).
    public class PqrsPresetTests
    {
        [Fact]
        public void NewPresetWithAMeasureIsSavedAndLoadedBack()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            string name = "Glaucoma " + Guid.NewGuid().ToString("N").Substring(0, 8);
            adminPage_pqrs page = new adminPage_pqrs(admin);
            Invoke(page, "newPresetBtn_Click");
            ((TextBox)page.Controls.Find("presetNameTB", true).Single()).Text = name;
            PqrsGridField grid = page.Controls.Find("pqrsGridField", true).OfType<PqrsGridField>().Single();
            int row = grid.Rows.Add();
            grid.Rows[row].Cells["MeasureDesc"].Value = "Primary open-angle glaucoma: optic nerve evaluation";
            grid.Rows[row].Cells["MinimumAge"].Value = "18";
            Edited(grid, "MeasureCode", row, new CodeRangeCollection(new List<CodeRange> { new CodeRange(new Code("2027F", "Optic nerve head evaluation")) }));
            Edited(grid, "DiagnosisCodes", row, new CodeRangeCollection(new List<CodeRange> { new CodeRange(new Code("H40.11X1", "Primary open-angle glaucoma, mild")) }));
            Edited(grid, "BillingCodes", row, new CodeRangeCollection { allCodes = true });
            Invoke(page, "savePresetBtn_Click");
            page.Dispose();

            page = new adminPage_pqrs(admin);
            ComboBox presets = (ComboBox)page.Controls.Find("presetComboBox", true).Single();
            PqrsPresetCollection saved = presets.Items.Cast<PqrsPresetCollection>().Single(p => p.name == name);
            presets.SelectedItem = saved;
            grid = page.Controls.Find("pqrsGridField", true).OfType<PqrsGridField>().Single();
            DataGridViewRow back = grid.Rows.Cast<DataGridViewRow>().Single(r => !r.IsNewRow);
            Assert.Equal("Primary open-angle glaucoma: optic nerve evaluation", back.Cells["MeasureDesc"].Value);
            Assert.Equal(18.0, Convert.ToDouble(back.Cells["MinimumAge"].Value));
            Assert.Equal("2027F", ((CodeRangeCollection)back.Cells["MeasureCode"].Value).codeRangeList.Single().startCode.CodeStr);
            Assert.True(((CodeRangeCollection)back.Cells["BillingCodes"].Value).allCodes);
            admin.deletePqrsDefaultCollection(saved);
            page.Dispose();
        }

        private static void Invoke(adminPage_pqrs page, string handler)
        {
            typeof(adminPage_pqrs).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(page, new object[] { null, EventArgs.Empty });
        }

        // What the code editor (pqrs_editCodes) hands back to the grid for a cell.
        private static void Edited(PqrsGridField grid, string column, int row, CodeRangeCollection codes)
        {
            typeof(PqrsGridField).GetMethod("codesEdited_target", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { null, new CodeRangeCollEventArgs(codes, new Point(grid.Columns[column].Index, row)) });
        }
    }
}
