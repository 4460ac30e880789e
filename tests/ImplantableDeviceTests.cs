/*
 * Stores an implantable device by its UDI through the records grid and its dialog, with every
 * outside call answered by a LocalHttpHost on 127.0.0.1. The test points the GUDID base URL (a
 * private static field, set by reflection), the UMLS ticket auth URL and the main ticket client at
 * that host, then restores the saved values in finally. It builds the grid field with
 * recPage.addField, shows it on a form, and invokes the Set click on the new row. An
 * Application.Idle handler fills in the dialog and presses Save, and the test then reads the
 * stored device and the grid row back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Callaren;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 009 Records: an implantable-device field (Field.FieldType.implantableDeviceGrid) as recPage.addField builds it
    // and the page loads it for the patient; its Set button on a new row opens implantableDevice_Add, where a UDI is
    // typed and Save looks it up (AccessGUDID lookup, parse and SNOMED calls, the service's address and the UMLS
    // ticket address pointing at a stand-in on 127.0.0.1) and stores the device; the grid lists it again.
    public class ImplantableDeviceTests
    {
        /// <summary>
        /// GS1 application identifiers (01), (17), (10) and (21) carry the device identifier, the
        /// date 250101, the lot and the serial; the parse reply below returns the same parts.
        /// </summary>
        const string Udi = "(01)00643169001763(17)250101(10)LOT42(21)SN7";

        [Fact]
        public void SaveLooksTheUdiUpAndStoresTheDevice()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Harold";
            pat.patient_last_name = "Ridley";
            pat.patient_sex = 'M';
            pat.birthday = new DateTime(1946, 7, 10);
            int acctid = admin.createPatient(pat, true);

            // gudid is declared first as null so the handler can read gudid.Url, which exists only
            // once the host is built.
            LocalHttpHost gudid = null;
            gudid = new LocalHttpHost(req =>
            {
                // Query strings are dropped, so routing matches on the path alone.
                string path = req.Target.Split('?')[0];
                // The ticket-granting call answers 201 with a Location header on the same host,
                // and a request to that URL then returns the service ticket ST-1.
                if (path == "/cas/v1/api-key")
                {
                    req.ReplyHeaders.Add("Location: " + gudid.Url + "cas/v1/tickets/TGT-1");
                    return LocalHttpHost.Reply(201, "text/html", "");
                }
                if (path == "/cas/v1/tickets/TGT-1") return LocalHttpHost.Reply(200, "text/plain", "ST-1");
                if (path == "/api/v1/devices/lookup.xml")
                    return LocalHttpHost.Reply(200, "application/xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><gudid xmlns=\"http://www.fda.gov/cdrh/gudid\"><device>" +
                        "<brandName>ClearView IOL</brandName><versionModelNumber>CV-210</versionModelNumber><companyName>Lens Works</companyName>" +
                        "<deviceHCTP>false</deviceHCTP><labeledContainsNRL>false</labeledContainsNRL><MRISafetyStatus>MR Safe</MRISafetyStatus>" +
                        "<gmdnTerms><gmdn><gmdnPTName>Posterior-chamber intraocular lens</gmdnPTName><gmdnPTDefinition>A lens implanted in the eye</gmdnPTDefinition></gmdn></gmdnTerms></device></gudid>");
                if (path == "/api/v1/parse_udi.xml")
                    return LocalHttpHost.Reply(200, "application/xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><result><udi>" + System.Security.SecurityElement.Escape(Udi) + "</udi>" +
                        "<issuing-agency>GS1</issuing-agency><di>00643169001763</di><expiration-date type=\"normalized\">2025-01-01</expiration-date>" +
                        "<expiration-date-original>250101</expiration-date-original><expiration-date-original-format>YYMMDD</expiration-date-original-format>" +
                        "<lot-number>LOT42</lot-number><serial-number>SN7</serial-number></result>");
                if (path == "/api/v1/devices/snomed.xml")
                    return LocalHttpHost.Reply(200, "application/xml", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><snomed><snomedIdentifier type=\"conceptId\">336611001</snomedIdentifier>" +
                        "<snomedCTName>Intraocular lens</snomedCTName></snomed>");
                // Any path not routed above gets a 404.
                return LocalHttpHost.Reply(404, "text/plain", "not found");
            });
            // The base URL is a private static field, so it is read and replaced through
            // reflection.
            FieldInfo baseUrl = typeof(normeto.opti.uts.AccessGudidWS).GetField("baseUrl", BindingFlags.Static | BindingFlags.NonPublic);
            string oldBase = (string)baseUrl.GetValue(null), oldAuth = normeto.opti.umls.restful.RestTicketClient.authUrl;
            var oldClient = normeto.opti.umls.restful.RestTicketClient.MainRestTicketClient;
            // The base ends in "api/", which matches the /api/v1/... routes that the handler
            // serves.
            baseUrl.SetValue(null, gudid.Url + "api/");
            normeto.opti.umls.restful.RestTicketClient.authUrl = gudid.Url + "cas/v1/api-key";
            // A new main ticket client is created after authUrl is changed, and the old client is
            // kept for restoring.
            normeto.opti.umls.restful.RestTicketClient.MainRestTicketClient = new normeto.opti.umls.restful.RestTicketClient("test-key");
            Form host = new Form();
            try
            {
                Field f = new Field(-936);
                f.type = Field.FieldType.implantableDeviceGrid;
                f.text = "Implantable devices";
                List<FieldWrapper> byFid = new List<FieldWrapper>(), byType = new List<FieldWrapper>();
                TabPage tp = new TabPage();
                // The cast throws if addField does not build an ImplantableDeviceCtrl for this
                // field type.
                ImplantableDeviceCtrl ctrl = (ImplantableDeviceCtrl)Insight3.recPage.addField(admin, f, new FieldPage(), tp, false, null, 0, true, false, BorderStyle.None,
                    null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, false, ref byFid, ref byType);
                host.Controls.Add(tp);
                host.Show();
                ImplantableDeviceGridField grid = ctrl.ImplantableDeviceGF;
                // The account id is set before reload so the grid loads this patient's devices, of
                // which there are none yet.
                grid.Acctid = acctid;
                grid.reload(false);
                Application.DoEvents();

                // The user, once the dialog is up: types the UDI and saves.
                bool started = false;
                // Idle can fire many times while the dialog is open; started makes the handler act
                // only once, and only after the dialog is visible.
                EventHandler user = (s, e) =>
                {
                    implantableDevice_Add dlg = Application.OpenForms.OfType<implantableDevice_Add>().FirstOrDefault();
                    if (started || dlg == null || !dlg.Visible) return;
                    started = true;
                    dlg.Controls.Find("udiRTB", true).Single().Text = Udi;
                    ((Button)dlg.Controls.Find("saveBtn", true).Single()).PerformClick();
                };
                Application.Idle += user;
                // The click handler is private, so it is invoked by reflection on the Set column
                // of the new row. The Idle handler is attached beforehand because the dialog opens
                // during this call.
                typeof(ImplantableDeviceGridField).GetMethod("this_CellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(grid, new object[] { grid, new DataGridViewCellEventArgs(grid.Columns["Set"].Index, grid.NewRowIndex) });
                // The handler is detached so it cannot act on any later dialog.
                Application.Idle -= user;

                AuditLog_RecordAction.AddWrapper log;
                // Assert.Single checks that exactly one device was stored and returns it for the
                // field checks.
                implantableDeviceWrapper back = Assert.Single(implantableDeviceWrapper.DataHandler.DataHandlerProp.getImplantableDeviceList(acctid, true, out log));
                ImplantableDevice dev = back.MrImplantableDevice.implantableDevice;
                Assert.Equal(Udi, dev.udi);
                Assert.Equal("00643169001763", dev.deviceIdentifier);
                Assert.Equal("LOT42", dev.lotNumber);
                Assert.Equal("SN7", dev.serialNumber);
                Assert.Equal("ClearView IOL", dev.lookupResult.brandName);
                Assert.Equal("Intraocular lens", dev.snomedResult.snomedCTName);
                // The grid's own table also holds exactly one row, showing the brand name from the
                // lookup.
                Assert.Equal("ClearView IOL", Assert.Single(grid.MyTable.Rows.Cast<System.Data.DataRow>())["BrandName"]);
            }
            finally
            {
                // The three replaced values are restored and the host disposed even when an
                // assertion fails.
                host.Close();
                baseUrl.SetValue(null, oldBase);
                normeto.opti.umls.restful.RestTicketClient.authUrl = oldAuth;
                normeto.opti.umls.restful.RestTicketClient.MainRestTicketClient = oldClient;
                gudid.Dispose();
            }
        }
    }
}
