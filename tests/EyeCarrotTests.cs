/*
 * Runs the records page's EyeCarrot action against a local web service whose handler answers the
 * log-in, register and list routes and records each request, so the test can check the order of
 * the calls, the body that was registered and the list that is shown. Two pieces of shared state,
 * EyeCarrot.url and the current employee's saved EyeCarrot log-in, are read first and put back in
 * the finally block so later tests see their old values.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Insight3;
using normeto.libs;
using normeto.opti.eyecarrot;
using Xunit;
using Patient = normeto.libs.Patient;

namespace Crystal.Tests
{
    // 055: the records page's EyeCarrot action (recPage_cleverConverstion): the chart's patient made into an
    // EyeCarrot patient, the staff member's EyeCarrot log-in (saved as the integrations page saves it) used to get a
    // token, the patient registered and the practice's list shown by displayEyeCarrot. The service is a stand-in on
    // 127.0.0.1 that EyeCarrot.url, the code's own address setting, points at.
    public class EyeCarrotTests
    {
        [Fact]
        public void ChartPatientIsRegisteredAndThePracticeListShown()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            int empid = admin.getCurrentEmpid();
            // Kept so the finally block can restore it; it may be null, hence the empty-string
            // fallback there.
            string before = admin.getThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.eyecarrot, empid);
            Patient pat = new Patient();
            pat.patient_first_name = "Nettie";
            pat.patient_last_name = "Stevens";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1961, 7, 7);

            string urlBefore = EyeCarrot.url;
            // Each route answers 200 unless it falls through to the 404 at the end.
            using (LocalWebService ec = new LocalWebService(null, (LocalWebService.Request r, out int status) =>
            {
                status = 200;
                // The token is issued only when the body carries both the user name and the
                // password saved below; any other log-in gets an error body, and nothing after it
                // should succeed.
                if (r.Path == "/api/user/login")
                    return r.Body.Contains("\"username\":\"vt-clinic\"") && r.Body.Contains("\"password\":\"pw9\"")
                        ? "{\"Status\":200,\"Result\":{\"MobileServiceAuthenticationToken\":\"tok-1\"}}" : "{\"Status\":401,\"ErrorCode\":7}";
                // Every route after log-in needs the bearer token from the log-in reply, so the
                // three paths asserted below show that the token was carried through.
                if (r.Headers["Authorization"] != "Bearer tok-1") return "{\"Status\":401,\"ErrorCode\":8}";
                if (r.Path == "/api/patient/register") return "{\"Status\":200,\"Result\":{\"Id\":31,\"first\":\"Nettie\",\"last\":\"Stevens\"}}";
                if (r.Path == "/api/patient")
                    return "{\"Status\":200,\"Result\":[{\"Id\":30,\"first\":\"Alan\",\"last\":\"Turing\",\"dob\":\"23-June-1912\",\"email\":\"a@t.example\"}," +
                        "{\"Id\":31,\"first\":\"Nettie\",\"last\":\"Stevens\",\"dob\":\"07-July-1961\"}]}";
                status = 404;
                return "{\"Status\":404}";
            }))
            {
                displayEyeCarrot dec = null;
                try
                {
                    // Set before displayEyeCarrot is built, because its constructor makes the
                    // requests that are checked right after it.
                    EyeCarrot.url = ec.BaseUrl;
                    Assert.True(admin.saveThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.eyecarrot, empid, new EmpProfile("vt-clinic", "pw9").ToString()));

                    normeto.opti.eyecarrot.Patient p = new normeto.opti.eyecarrot.Patient();
                    // Two-digit day, full month name and four-digit year, as the register body is
                    // checked for; a missing birthday would fall back to DateTime's default.
                    p.dob = pat.birthday.GetValueOrDefault().ToString("dd-MMMM-yyyy");
                    p.email = pat.getEmailAddress();
                    p.first = pat.patient_first_name;
                    p.last = pat.patient_last_name;
                    // M maps to 1, F to 2 and anything else to 0, so this patient is sent as 2.
                    p.sex = pat.patient_sex == 'M' ? 1 : (pat.patient_sex == 'F' ? 2 : 0);
                    p.visible = true;
                    // The log-in is read back from storage rather than taken from the profile
                    // built above, so the saved round trip is exercised.
                    dec = new displayEyeCarrot(admin.getThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.eyecarrot, admin.getCurrentEmpid()), p);

                    Assert.Equal(new[] { "/api/user/login", "/api/patient/register", "/api/patient" }, ec.Requests.Select(r => r.Path));
                    string registered = ec.Requests[1].Body;
                    Assert.Contains("\"first\":\"Nettie\"", registered);
                    Assert.Contains("\"dob\":\"07-July-1961\"", registered);
                    Assert.Contains("\"sex\":2", registered);
                    ListView list = dec.Controls.OfType<ListView>().Single();
                    Assert.True(dec.Visible);
                    // Rows follow the order of the service's result array.
                    Assert.Equal(new[] { "Turing", "Stevens" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                    Assert.Equal("23-June-1912", list.Items[0].SubItems[2].Text);
                }
                finally
                {
                    // dec stays null if the constructor threw, so Close is skipped.
                    if (dec != null) dec.Close();
                    EyeCarrot.url = urlBefore;
                    admin.saveThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.eyecarrot, empid, before ?? "");
                }
            }
        }
    }
}
