/*
 * A location's switch is written into the INI record and read back per location, and a look-up
 * form's SOAP traffic is answered by a local HTTP host. The first test changes the shared INI
 * record and always writes the earlier value back in its finally block. In the second, ToLocal
 * rewrites each request for the registered prefix to the local host, using the static soapTarget,
 * so that field must be set before the form makes any call. The local handler decodes each
 * request, answers by call name and keeps the requests, so the last one can be checked after the
 * form closes.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.codesafe;
using Xunit;

namespace Crystal.Tests
{
    // 049: the CodeSafe switch of a location, saved as the integrations page saves it (saveCodeSafeVars: control "t"
    // of the location as "1", the whole record written under INI_FID_Types.CodeSafe) and read as routing_slip reads
    // it to show its CodeSafe button.
    public class CodeSafeTests
    {
        [Fact]
        public void CodeSafeButtonShowsOnlyForTheLocationSwitchedOn()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // Kept so the finally block can restore the record; a missing record reads as null and
            // is written back as an empty string.
            string before = admin.getINIData(NORMETOAdmin.INI_FID_Types.CodeSafe);
            int locid = admin.locid;
            try
            {
                // Sets the next location to "0" as well, so the check below proves the switch is
                // kept per location rather than read as one flag for every location.
                string csxml = CNIcomponent.updateXML(before, "t" + locid, "1");
                csxml = CNIcomponent.updateXML(csxml, "t" + (locid + 1), "0");
                Assert.True(admin.writeINIData(NORMETOAdmin.INI_FID_Types.CodeSafe, csxml));

                string read = admin.getINIData(NORMETOAdmin.INI_FID_Types.CodeSafe);
                Assert.True(CSPanel.getUseCodeSafe(read, locid));
                Assert.False(CSPanel.getUseCodeSafe(read, locid + 1));
            }
            finally { admin.writeINIData(NORMETOAdmin.INI_FID_Types.CodeSafe, before ?? ""); }
        }

        // The vendor's SOAP host, fixed in Service2, is pointed at a stand-in on 127.0.0.1 by the framework's web-request
        // setting (WebRequest.RegisterPrefix); the stand-in answers each call by name.
        private static string soapTarget;
        private sealed class ToLocal : IWebRequestCreate
        {
            public WebRequest Create(Uri uri) { return WebRequest.CreateDefault(new Uri(soapTarget + uri.PathAndQuery.TrimStart('/'))); }
        }

        [Fact]
        public void CptLookUpShowsTheDescriptionAndItsDiagnoses()
        {
            // The integrations page's CodeSafe button (button36_Click) opens the look-up form on the office's account;
            // a CPT code typed in and CPT pressed show its description and the ICD-10 codes that go with it.
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // The second reply wraps its values in CDATA while the first uses plain text, so the
            // form's reader is exercised on both forms of a value.
            Func<string, string> cdata = v => "<value><![CDATA[" + v + "]]></value>";
            using (LocalHttpHost cs = new LocalHttpHost(r =>
            {
                // The request body carries base64 text inside an xml element; the pattern takes
                // everything up to the next '<', and UTF-8 decoding gives the inner call document.
                string xml = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Match(r.Body, "<xml[^>]*>([^<]*)</xml>").Groups[1].Value));
                string call = Regex.Match(xml, "<name>([^<]*)</name>").Groups[1].Value;
                // Any call other than the two named ones is answered with an empty grid.
                string grid = "";
                if (call == "cpt_lookup")
                    grid = "<grid><row><col><value>92004</value></col><col><value>Eye exam, new patient, comprehensive</value></col></row></grid>";
                else if (call == "icd10s_for_cpt")
                    grid = "<grid><row><col>" + cdata("H40.11") + "</col><col>" + cdata("Primary open-angle glaucoma") + "</col></row>" +
                        "<row><col>" + cdata("E11.9") + "</col><col>" + cdata("Type 2 diabetes mellitus") + "</col></row></grid>";
                // The reply grid is wrapped in prmi, data, rbplus and reply, base64-encoded, and
                // placed as the string return of a SOAP fetchResponse.
                string reply = Convert.ToBase64String(Encoding.UTF8.GetBytes("<prmi><data><rbplus><reply>" + grid + "</reply></rbplus></data></prmi>"));
                return LocalHttpHost.Reply(200, "text/xml; charset=utf-8",
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
                    "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
                    "<soap:Body soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><ns1:fetchResponse xmlns:ns1=\"http://rbp.ws\">" +
                    "<fetchReturn xsi:type=\"xsd:string\">" + reply + "</fetchReturn></ns1:fetchResponse></soap:Body></soap:Envelope>");
            }))
            {
                // Set before RegisterPrefix and before the form opens, since ToLocal reads it on
                // each Create.
                soapTarget = cs.Url;
                WebRequest.RegisterPrefix("https://services.codesafe.us", new ToLocal());
                using (CodeSafeForm form = new CodeSafeForm(admin.getGarteLixID(), admin.locid, "55 Main Street", "33111", ""))
                {
                    form.Show();
                    // Single throws unless the form holds exactly one text box, one CPT button
                    // and, below, one label and one list view.
                    form.Controls.OfType<TextBox>().Single().Text = "92004";
                    // The checks come straight after the click, so both calls must have been
                    // answered and shown by the time PerformClick returns.
                    form.Controls.OfType<Button>().Single(b => b.Text == "CPT").PerformClick();

                    Assert.Equal("Eye exam, new patient, comprehensive", form.Controls.OfType<Label>().Single().Text);
                    ListView found = form.Controls.OfType<ListView>().Single();
                    // The list must keep the order of the grid rows in the reply.
                    Assert.Equal(new[] { "H40.11", "E11.9" }, found.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                    Assert.Equal("Primary open-angle glaucoma", found.Items[0].SubItems[1].Text);
                    form.Close();
                }
                // The last request is decoded the same way as in the handler; it must name the
                // user built from the fixed prefix, the account id, a hyphen and the location id,
                // and carry the typed code.
                string sent = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Match(cs.Requests.Last().Body, "<xml[^>]*>([^<]*)</xml>").Groups[1].Value));
                Assert.Contains("<key_user>ralnedor" + admin.getGarteLixID() + "-" + admin.locid + "</key_user>", sent);
                Assert.Contains("<value>92004</value>", sent);
            }
        }
    }
}
