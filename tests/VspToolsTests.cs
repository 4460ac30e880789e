/*
 * Drives the VSP tools window end to end against a local web service answering at the
 * clearinghouse API's address. The office phone is set to a fresh value with no stored token, so
 * the eligibility click must wait for a log-in redirect; a WinForms timer plays the user, sending
 * that redirect and closing any other box. The test then checks the requests the service got, the
 * saved token and eligibility, and the authorisation kept on the patient. The company phone is
 * restored and the token removed in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using NORMETO.VSP;
using normeto.libs;
using normeto.opti;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 039/064: VSP eligibility from the VSP tools window (frmVSP_Tools, opened for a patient and his VSP insurance
    // slot): with no stored token for the office, VSPConnection waits for the Eyefinity log-in's redirect on its
    // local listener (AuthReturn on localhost:5090; here the test makes the redirect a browser would), keeps the
    // token, finds the member by name and birthday, asks for eligibility and saves the answer; then the available
    // benefit's services are authorised and the authorisation number kept on the patient's insurance. The Eyefinity
    // API is a stand-in on 127.0.0.1.
    public class VspToolsTests
    {
        [Fact]
        public void EligibilityAndAuthorizationWithTheTokenFromTheLoginRedirect()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // The random phone keys both the stored token and the access token the service
            // accepts, so each run starts with no token of its own.
            string phone = "916555" + new Random().Next(1000, 9999);
            Company comp = admin.getComp();
            string phoneBefore = comp.phone;
            comp.phone = phone;
            Assert.True(admin.updateComp(comp));
            admin.VSP_RemoveToken(phone);
            Insurance ins = new Insurance(0, "");
            ins.Name = "VSP " + phone;
            int insid = admin.createIns(ins);
            Patient pat = new Patient();
            pat.patient_first_name = "Grace";
            pat.patient_last_name = "Murray";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1980, 2, 3);
            // Insurance slot 0 gets the new plan's id and member id 4321.
            pat.setIns(0, insid.ToString());
            pat.setInsId(0, "4321");
            int acctid = admin.createPatient(pat, true);

            string membership = "{\"consumerId\":\"C77\",\"name\":{\"firstName\":\"GRACE\",\"lastName\":\"MURRAY\"},\"dateOfBirth\":\"1980-02-03\"," +
                "\"relationToSubscriber\":\"Member\",\"memberPolicyKey\":{\"clientId\":\"12345678\",\"divisionId\":\"0001\",\"subscriberConsumerId\":\"C77\"}}";
            // Every path answers 401 unless the bearer token is the one the redirect supplies, so
            // a call made before that token is kept fails; known paths get fixed JSON and anything
            // else 404.
            using (LocalWebService vsp = new LocalWebService("https://api.eyefinity.com/", (LocalWebService.Request r, out int status) =>
            {
                status = 200;
                if (r.Headers["Authorization"] != "Bearer AT-" + phone) { status = 401; return "{\"error\":\"401\",\"description\":\"Unauthorized\"}"; }
                if (r.Path == "/clearinghouse-web/vspoffices")
                    return "[{\"serviceLocation\":{\"id\":\"L1\"}}]";
                if (r.Path == "/clearinghouse-web/vspmembers")
                    return "[{\"clientId\":\"12345678\",\"clientName\":\"Acme Vision Group\",\"divisionId\":\"0001\",\"memberships\":[" + membership + "]}]";
                if (r.Path == "/clearinghouse-web/vspeligibility/")
                    return "{\"clientId\":\"12345678\",\"divisionId\":\"0001\",\"membership\":" + membership + ",\"packages\":[{\"businessName\":\"Signature Plan\"," +
                        "\"networkId\":\"N1\",\"productPackageName\":\"SIG\",\"eligibilityExpirationDate\":\"2027-01-31\",\"eligibleItems\":[{\"businessName\":\"Exam\",\"status\":\"AVAILABLE\"}]}]}";
                if (r.Path == "/clearinghouse-web/vspvisionservicerequests")
                    return "{\"vsrNumber\":\"VSR-501\",\"productPackageName\":\"SIG\",\"expirationDate\":\"2027-01-31\",\"patient\":{\"consumerId\":\"C77\"," +
                        "\"subscriberConsumerId\":\"C77\",\"name\":{\"firstName\":\"GRACE\",\"lastName\":\"MURRAY\"},\"subscriberName\":{\"firstName\":\"GRACE\",\"lastName\":\"MURRAY\"}}}";
                status = 404;
                return "{\"error\":\"404\",\"description\":\"Not Found\"}";
            }))
            {
                // Any other box the window shows is noted and closed; the log-in wait gets the browser's redirect.
                List<string> boxes = new List<string>();
                List<Form> openBefore = Application.OpenForms.Cast<Form>().ToList();
                bool redirected = false;
                // A WinForms timer ticks on the UI thread whenever messages are pumped, including
                // inside a modal box opened by the clicked button, which is how the log-in wait
                // and any error box get handled.
                System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
                user.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (f is frmVSP_Tools || openBefore.Contains(f)) continue;
                        if (f is CustomMessageBox && f.Text.StartsWith("Waiting for your Eyefinity"))
                        {
                            // The waiting box stays open over several ticks until the token
                            // arrives, so the flag makes sure the redirect is sent once.
                            if (redirected) continue;
                            redirected = true;
                            // The request is queued to a pool thread so the tick does not hold the
                            // UI thread while the window's local listener handles the redirect.
                            ThreadPool.QueueUserWorkItem(o => new WebClient().DownloadString(NORMETOWebRequest.localRedirect() + phone +
                                "?access_token=AT-" + phone + "&token_type=Bearer&refresh_token=RT-1&id_token=ID-1&expires_in=3600"));
                            continue;
                        }
                        // Any other new form is recorded with its controls' text, so Assert.Empty
                        // shows what the box said, and is then closed so the click can return.
                        boxes.Add(f.GetType().Name + " " + f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                        f.Close();
                    }
                };
                user.Start();
                frmVSP_Tools tools = null;
                try
                {
                    tools = new frmVSP_Tools(admin, "insight", "crystal", "", acctid, 0);
                    tools.Show();
                    Button show = (Button)tools.Controls.Find("btnEligibility", true).Single();
                    Control page = show.Parent;
                    while (!(page is TabPage)) page = page.Parent;
                    ((TabControl)page.Parent).SelectedTab = (TabPage)page;
                    show.PerformClick();

                    Assert.Empty(boxes);
                    Assert.True(redirected);
                    Assert.Equal("AT-" + phone, admin.VSP_GetClientToken(phone).access_token);
                    // The office look-up that tests the new token runs beside the window's own calls.
                    List<LocalWebService.Request> calls;
                    // Requests is locked because the service records calls from its own threads,
                    // and office look-ups are dropped because they run beside the window's calls.
                    lock (vsp.Requests) calls = vsp.Requests.Where(r => r.Path != "/clearinghouse-web/vspoffices").ToList();
                    Assert.Equal(new[] { "/clearinghouse-web/vspmembers", "/clearinghouse-web/vspeligibility/" }, calls.Select(r => r.Path));
                    string asked = calls[0].Body;
                    Assert.Contains("\"memberFirstName\":\"Grace\"", asked);
                    Assert.Contains("\"memberLastName\":\"Murray\"", asked);
                    Assert.Contains("\"consumerId\":\"C77\"", calls[1].Body);
                    // Saved eligibility is keyed by account id and then by consumer id, C77 as the
                    // member reply gave it.
                    VSP_Eligibility_Wrapper saved = admin.getVSP_SavedEligibility()[acctid]["C77"];
                    Assert.Equal("Signature Plan", saved.packages.Single().businessName);

                    // Authorisation: the benefit found is picked and its services requested.
                    Button auth = (Button)tools.Controls.Find("btnAuth", true).Single();
                    page = auth.Parent;
                    while (!(page is TabPage)) page = page.Parent;
                    ((TabControl)page.Parent).SelectedTab = (TabPage)page;
                    auth.PerformClick();

                    Assert.Empty(boxes);
                    // Only the service-request call is checked, and its body must name the SIG
                    // package that eligibility returned.
                    lock (vsp.Requests) calls = vsp.Requests.Where(r => r.Path == "/clearinghouse-web/vspvisionservicerequests").ToList();
                    Assert.Contains("\"productPackageName\":\"SIG\"", calls.Single().Body);
                    AuditLog_RecordAction.AddWrapper awrap;
                    Assert.Equal("VSR-501", admin.getVSP_SavedServiceRequests(acctid, out awrap).Single().vsrNumber);
                    // The VSR number is also stored as insurance slot 0's auth number on the
                    // patient.
                    Assert.Equal("VSR-501", admin.getPatient(acctid, out awrap).getPatientInsValue(Patient.ifields.auth_number, 0));
                }
                finally
                {
                    user.Dispose();
                    if (tools != null) tools.Close();
                    // Restoring the company phone and removing the token leave no test identity
                    // behind for later runs.
                    comp.phone = phoneBefore;
                    admin.updateComp(comp);
                    admin.VSP_RemoveToken(phone);
                }
            }
        }
    }
}
