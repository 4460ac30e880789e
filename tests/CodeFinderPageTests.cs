using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Code pickers: the code finder (CodeFinderPage) as the record page's problem list opens it from a row's
    // Find Code button: the typed description is looked up in the program's local code file (GarteLix.sqlite), the
    // terminology service out of reach (its address a closed port on 127.0.0.1); the checked code saved goes into the row.
    public class CodeFinderPageTests
    {
        [Fact]
        public void LocalCodePickedInTheFinderFillsTheProblemRow()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GarteLix.sqlite");
            using (var con = LocalSQLCommander.Connect(LocalSQLCommander.getConnectionString(file).Replace("New=False", "New=True")))
            {
                con.Open();
                var cmd = con.CreateCommand();
                cmd.CommandText = "create table if not exists ICD9CM (code text, description text, class text, system text);" +
                    "delete from ICD9CM where code = '365.13';" +
                    "insert into ICD9CM values ('365.13', 'Pigmentary glaucoma', 'Diagnosis', 'ICD9CM');";
                cmd.ExecuteNonQuery();
            }
            string url = normeto.opti.umls.restful.search.SearchTerms.url;
            normeto.opti.umls.restful.search.SearchTerms.url = "http://127.0.0.1:9/rest/search/";
            try
            {
                using (Form host = new Form())
                {
                    // The problem list field as the record page builds it (recPage.addField), with a diagnosis row begun.
                    Field f = new Field(9103);
                    f.type = Field.FieldType.problemgridfield;
                    FieldPage fp = new FieldPage();
                    fp.width = 600;
                    List<FieldWrapper> byFid = new List<FieldWrapper>(), byType = new List<FieldWrapper>();
                    TabPage tp = new TabPage("Exam");
                    ProblemGridField grid = (ProblemGridField)Insight3.recPage.addField(NORMETOAdmin.Admin, f, fp, tp, false, null, 0, false, false,
                        BorderStyle.None, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, false, ref byFid, ref byType);
                    // The field is read-only, whose new-row line .NET does not show (Mono would, with no type to paint).
                    grid.AllowUserToAddRows = false;
                    TabControl tabs = new TabControl { Dock = DockStyle.Fill };
                    tabs.TabPages.Add(tp);
                    host.Controls.Add(tabs);
                    host.Show();
                    System.Data.DataRow problem = grid.MyTable.NewRow();
                    problem["Type"] = "Diagnosis";
                    grid.MyTable.Rows.Add(problem);

                    // The user, once the finder is up: types the description, waits for the list, checks the code, saves.
                    bool typed = false;
                    DateTime giveUp = DateTime.Now.AddSeconds(60);
                    Timer user = new Timer { Interval = 100 };
                    user.Tick += (s, e) =>
                    {
                        CodeFinderPage finder = Application.OpenForms.OfType<CodeFinderPage>().FirstOrDefault();
                        if (finder == null || !finder.Visible) return;
                        if (!typed)
                        {
                            typed = true;
                            finder.Controls.Find("descriptionTextBox", true).Single().Text = "Pigmentary glaucoma";
                            return;
                        }
                        ListView codes = (ListView)finder.Controls.Find("codeListView", true).Single();
                        ListViewItem found = codes.Items.Cast<ListViewItem>().FirstOrDefault(i => ((Code)i.Tag).CodeStr == "365.13");
                        if (found == null) { if (DateTime.Now > giveUp) finder.Close(); return; }
                        found.Checked = true;
                        ((Button)finder.Controls.Find("saveBtn", true).Single()).PerformClick();
                    };
                    user.Start();
                    MethodInfo click = typeof(ProblemGridField).GetMethod("this_CellContentClick", BindingFlags.Instance | BindingFlags.NonPublic);
                    click.Invoke(grid, new object[] { grid, new DataGridViewCellEventArgs(grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == "Find Code").Index, 0) });
                    user.Stop();

                    Assert.Equal("365.13", grid.Rows[0].Cells["Code"].Value);
                    Assert.Equal("Pigmentary glaucoma", grid.Rows[0].Cells["Problem"].Value);
                    Assert.Equal("ICD9CM", grid.Rows[0].Cells["Code System"].Value);
                }
            }
            finally { normeto.opti.umls.restful.search.SearchTerms.url = url; }
        }
    }
}
