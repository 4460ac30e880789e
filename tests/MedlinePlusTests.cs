/*
 * Drives the education search window against a local web service that answers each MedlinePlus
 * Connect request with an Atom feed. The test checks which codes and patient fields were sent and
 * which documents were listed. It then checks what the save callback received, stores that as a
 * patient file and reads it back.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.medlineplus;
using Xunit;
using File = normeto.libs.File;

namespace Crystal.Tests
{
    // 053: patient education from the records page (recPage_cleverConverstion, "Education"): the search window made
    // with the chart's codes and the patient's sex, language and birthday asks the MedlinePlus service (a stand-in
    // on 127.0.0.1 answering in its Atom form) for each code, lists the documents found, and the checked ones go to
    // the save handler, which stores them as the patient's education resources as recPage.saveEduResource does.
    public class MedlinePlusTests
    {
        [Fact]
        public void DocumentsFoundForTheChartCodesAreListedAndSaved()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Rosalind";
            pat.patient_last_name = "Franklin";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1950, 7, 25);
            int acctid = admin.createPatient(pat, true);

            using (LocalWebService mlp = new LocalWebService("https://connect.medlineplus.gov/", (LocalWebService.Request r, out int status) =>
            {
                status = 200;
                // Only the code H40.11 gets an entry; every other code is answered with a feed
                // that has no entry, so Glaucoma is the only document that can appear in the list.
                string entry = r.Form["mainSearchCriteria.v.c"] != "H40.11" ? "" :
                    "<entry><title>Glaucoma</title><link href=\"https://medlineplus.example/glaucoma.html\" rel=\"alternate\"/>" +
                    "<updated>2026-11-02</updated><summary>Glaucoma is a group of diseases that can damage the optic nerve.</summary></entry>";
                return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><feed xmlns=\"http://www.w3.org/2005/Atom\"><title>MedlinePlus Connect</title>" +
                    "<author><name>U.S. National Library of Medicine</name><uri>https://medlineplus.example</uri></author>" + entry + "</feed>";
            }))
            {
                string[][] saved = null;
                searchWindow infoWindow = new searchWindow(new string[0], new[] { "H40.11" }, null, new[] { "23986001" },
                    MedLinePlus.language.English, null, "Save Documents", null, new string[0], new[] { "92004" },
                    (s, e) => saved = (string[][])s);
                try
                {
                    // Set after the constructor, this supplies the sex and the recipient language,
                    // while the English given to the constructor still goes out as the performer
                    // language.
                    infoWindow.setPatient(pat.patient_sex, MedLinePlus.language.Spanish, pat.birthday);
                    infoWindow.Show();
                    Application.DoEvents();

                    var asked = mlp.Requests.Select(r => r.Form).ToList();
                    // One request is made per code, in this order: the second constructor
                    // argument, then the fourth, then the tenth; the empty arrays add none.
                    Assert.Equal(new[] { "H40.11", "23986001", "92004" }, asked.Select(f => f["mainSearchCriteria.v.c"]));
                    Assert.Equal("2.16.840.1.113883.6.90", asked[0]["mainSearchCriteria.v.cs"]);
                    Assert.Equal(new[] { "F", "es", "en" }, new[] { asked[0]["patientPerson.administrativeGenderCode.c"],
                        asked[0]["informationRecipient.languageCode.c"], asked[0]["performer.languageCode.c"] });

                    ListView docs = infoWindow.Controls.OfType<ListView>().Single();
                    Assert.Equal(new[] { "Glaucoma" }, docs.Items.Cast<ListViewItem>().Select(i => i.Text));
                    docs.Items[0].Checked = true;
                    infoWindow.Controls.OfType<Button>().Single(b => b.Text == "Save Documents").PerformClick();

                    Assert.Equal("Glaucoma", saved.Single()[0]);
                    Assert.Contains("damage the optic nerve", saved[0][1]);
                    admin.createOtherFile(new File(0, acctid, 0, saved[0][0], saved[0][0], DateTime.Today, "Education Resource", 0, null)
                        { data = Encoding.ASCII.GetBytes(saved[0][1]) }, false);
                    AuditLog_RecordAction.AddWrapper awrap;
                    File stored = admin.getPatFiles(acctid, out awrap).Single();
                    Assert.Equal("Education Resource", stored.type);
                    // The stored bytes are the saved text, and they hold the title as an h1
                    // heading, so that text is HTML and not the feed summary alone.
                    Assert.Contains("<h1>Glaucoma</h1>", Encoding.ASCII.GetString(admin.getPatFile(stored, out awrap)));
                }
                finally { infoWindow.Close(); }
            }
        }
    }
}
