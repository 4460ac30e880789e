using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Code pickers: the RxNorm code finder (RxNormCodeFinderForm) as the care plan's medication panel opens it from
    // its code box's Search button; a drug searched by name in RxNorm (RxNav answered by a stand-in on 127.0.0.1) and
    // selected goes into the panel, whose save puts its RxCUI and name on the plan's medication order.
    public class RxNormCodeFinderTests
    {
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        [Fact]
        public void DrugPickedInTheRxNormFinderGoesOnThePlansMedication()
        {
            using (var rxnav = new LocalWebService("https://rxnav.nlm.nih.gov/REST/", (LocalWebService.Request r, out int status) =>
            {
                status = 200;
                if (r.Path == "/REST/rxcui.json")
                    return "{\"idGroup\":{\"name\":\"timolol\",\"rxnormId\":[\"10600\"]}}";
                return "{\"properties\":{\"rxcui\":\"10600\",\"name\":\"timolol\",\"synonym\":\"\",\"tty\":\"IN\",\"language\":\"ENG\",\"suppress\":\"N\",\"umlscui\":\"C0040337\"}}";
            }))
            using (Form host = new Form())
            {
                CarePlan_MedicationUserCtrl panel = new CarePlan_MedicationUserCtrl();
                host.Controls.Add(panel);
                host.Show();
                Application.DoEvents();

                // The user, once the finder is up: types the drug, searches, selects the first hit, closes the window.
                Timer user = new Timer { Interval = 100 };
                user.Tick += (s, e) =>
                {
                    RxNormCodeFinderForm finder = Application.OpenForms.OfType<RxNormCodeFinderForm>().FirstOrDefault();
                    if (finder == null || !finder.Visible) return;
                    user.Stop();
                    NORMETORxNormPanel rx = finder.Controls.OfType<NORMETORxNormPanel>().Single();
                    Field<TextBox>(rx, "searchTB").Text = "timolol";
                    Field<Button>(rx, "searchBtn").PerformClick();
                    ListBox hits = Field<ListBox>(rx, "resultLB");
                    if (hits.Items.Count > 0) hits.SelectedIndex = 0;
                    Field<Button>(rx, "selectBtn").PerformClick();
                    finder.Close();
                };
                user.Start();
                CodeUserCtrl code = Field<CodeUserCtrl>(panel, "medCodeUserCtrl");
                ((Button)code.Controls.Find("searchBtn", true).Single()).PerformClick();
                user.Stop();

                Assert.Contains(rxnav.Requests, q => q.Path == "/REST/rxcui.json" && q.Query.Contains("name=timolol"));
                MedRecPlanMedication med;
                panel.save(out med);
                MedicationOrder order = (MedicationOrder)med.basicOrder.Item;
                Assert.Equal("10600", order.Drug.RxCode);
                Assert.Equal("timolol", order.Drug.BrandName);
            }
        }
    }
}
