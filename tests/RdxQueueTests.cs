/*
 * Runs a local HTTP host that answers token, patient and other requests, then points the schedule
 * settings at it. The test books today's appointment with a new doctor and then checks the patient
 * in. It asserts the order of the requests, their headers and bodies, the worklist file written
 * under the RDX5 folder, and the token kept afterwards. The schedule defaults and the stored token
 * are saved first and restored in finally, and the program's cached RDX fields are cleared both
 * before and after, so no reading from another test carries over.
 */
using System;
using System.IO;
using System.Linq;
using normeto.libs;
using File = System.IO.File;
using Xunit;

namespace Crystal.Tests
{
    // 047 RDX queue: checking a patient in for today's appointment with a doctor listed for RDX (updateSched ->
    // updateRDX, with the schedule settings syncRDX and RDX1-RDX6) gets an access token, puts the patient, queues
    // the CHECK_IN state, writes the worklist order and keeps the token. The service address is the RDX4 setting:
    // here a listener on 127.0.0.1.
    public class RdxQueueTests
    {
        // The program reads the RDX settings once a session: an earlier check-in's reading must not stand for this
        // test's settings, and later tests' check-ins must not reach this listener.
        static void ForgetRdxSettings(NORMETOAdmin admin)
        {
            // Sets each named private field to null by reflection; if one of these names is
            // missing, GetField returns null and SetValue throws.
            foreach (string field in new[] { "_rdx_installed", "_rdx_settings", "_rdx_roomXML", "_storenum" })
                typeof(NORMETOAdmin).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(admin, null);
        }

        [Fact]
        public void CheckInQueuesThePatientAndWritesTheWorklist()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // Both stored values are kept so that the finally block can write them back.
            string defsBefore = admin.getINIData(NORMETOAdmin.INI_FID_Types.ScheduleDefaults);
            string tokenBefore = admin.getINIData(NORMETOAdmin.INI_FID_Types.RDX);
            string folder = Path.Combine(Path.GetTempPath(), "tint-rdx-" + Guid.NewGuid().ToString("N"));
            // Token requests get access token "at-1", patient requests get their own body back
            // with a null id replaced by "p-77", and any other request gets an empty JSON object.
            using (var host = new LocalHttpHost(r =>
                r.Target.Contains("openid-connect/token")
                    ? LocalHttpHost.Reply(200, "application/json", "{\"access_token\":\"at-1\",\"expires_in\":5,\"refresh_expires_in\":30,\"refresh_token\":\"rt-1\",\"token_type\":\"bearer\"}")
                    : r.Target.Contains("visus-fhir/Patient")
                        ? LocalHttpHost.Reply(200, "application/json", r.Body.Replace("\"id\":null", "\"id\":\"p-77\""))
                        : LocalHttpHost.Reply(200, "application/json", "{}")))
            {
                try
                {
                    Employee dr = new Employee();
                    dr.first = "Patricia";
                    dr.last = "Bath";
                    dr.active = true;
                    dr.doctor = true;
                    dr.password = "rdx-" + Guid.NewGuid().ToString("N");
                    Assert.True(admin.createEmp(dr, false));
                    int empid = admin.getAllEmps(true).Single(e => e.password == dr.password).empid;

                    // A null value means no defaults are stored yet, so the settings are built up
                    // from an empty string.
                    string defs = defsBefore ?? "";
                    // RDX3 is the store number; the assertions expect it in front of the account
                    // id as "0027", so account 42 would be sent as "002742".
                    foreach (var kv in new[] { new[] { "syncRDX", "1" }, new[] { "RDX1", "client" }, new[] { "RDX2", "secret" },
                        new[] { "RDX3", "27" }, new[] { "RDX4", host.Url }, new[] { "RDX5", folder }, new[] { "RDX6", empid.ToString() } })
                        defs = CNIcomponent.updateXML(defs, kv[0], kv[1]);
                    Assert.True(admin.writeINIData(NORMETOAdmin.INI_FID_Types.ScheduleDefaults, defs));
                    // The stored token is cleared, so the check-in has to request a new one, which
                    // makes the first request a token POST.
                    admin.writeINIData(NORMETOAdmin.INI_FID_Types.RDX, "");
                    // Clears the cached settings so that the settings just written are the ones
                    // the check-in reads.
                    ForgetRdxSettings(admin);

                    Patient pat = new Patient();
                    pat.patient_first_name = "Lena";
                    pat.patient_last_name = "Okafor";
                    pat.patient_sex = 'F';
                    pat.patient_middle_name = "A";
                    pat.patient_address1 = "9 Mill Rd";
                    pat.patient_address2 = "";
                    pat.patient_city = "Dover";
                    pat.patient_state = "de";
                    pat.patient_zip = "19901";
                    pat.birthday = new DateTime(1970, 5, 6);
                    int acctid = admin.createPatient(pat, true);
                    // Account 1 is never sent (only accounts above 1 are); a new database gives it to the first patient.
                    if (acctid <= 1) { pat.acctid = 0; acctid = admin.createPatient(pat, true); }
                    DateTime today = DateTime.Today;
                    Schedule sched = new Schedule(0, acctid, today, today.AddHours(9), 15, empid);
                    // Math.Max keeps the location at 1 or more when admin.locid is 0.
                    sched.locid = Math.Max(1, admin.locid);
                    Assert.Equal(NORMETOAdmin.UpdateStatus.Success, admin.updateSched(sched, null, false, false));
                    // Booking the appointment sends nothing; only the check-in below may reach the
                    // host.
                    Assert.Empty(host.Requests);

                    // The front desk checks the patient in.
                    Schedule old = admin.getSched(sched.schedid);
                    // The schedule is read twice, so old keeps the state before signedin changes
                    // and is passed to updateSched beside the changed copy.
                    Schedule checkin = admin.getSched(sched.schedid);
                    checkin.signedin = true;
                    Assert.Equal(NORMETOAdmin.UpdateStatus.Success, admin.updateSched(checkin, old, false, false));

                    // The expected sequence is the token POST, the patient PUT, then the
                    // queue-state POST.
                    Assert.Equal(new[] { "POST", "PUT", "POST" }, host.Requests.Select(r => r.Method).ToArray());
                    // Basic authentication is the Base64 of RDX1 and RDX2 joined by a colon.
                    Assert.Equal("Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("client:secret")), host.Requests[0].Headers["Authorization"]);
                    // The target is unescaped first, because the "|" in the identifier query is
                    // percent-encoded.
                    Assert.Contains("identifier=visus-id|0027" + acctid, Uri.UnescapeDataString(host.Requests[1].Target));
                    Assert.Equal("Bearer at-1", host.Requests[2].Headers["Authorization"]);
                    Assert.EndsWith("api/visus-queue/state", host.Requests[2].Target);
                    var queued = Newtonsoft.Json.Linq.JObject.Parse(host.Requests[2].Body);
                    Assert.Equal("CHECK_IN", (string)queued["state"]);
                    Assert.Equal("0027" + acctid, (string)queued["patientId"]);
                    Assert.Equal("27", (string)queued["storeId"]);

                    // The order file goes into a "worklist" folder under RDX5, and exactly one
                    // pat*.hl7 file is expected there.
                    string order = File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "worklist"), "pat*.hl7").Single());
                    // The PID segment carries the name in upper case, last name first and then the
                    // middle initial.
                    Assert.Contains("PID|1|3|0027" + acctid + "||OKAFOR^LENA^A^^", order);
                    Assert.Equal("at-1", (string)Newtonsoft.Json.Linq.JObject.Parse(admin.getINIData(NORMETOAdmin.INI_FID_Types.RDX))["access_token"]);
                }
                finally
                {
                    // A null saved value is written back as an empty string.
                    admin.writeINIData(NORMETOAdmin.INI_FID_Types.ScheduleDefaults, defsBefore ?? "");
                    admin.writeINIData(NORMETOAdmin.INI_FID_Types.RDX, tokenBefore ?? "");
                    // Clears the caches again, so later tests' check-ins do not reach this host,
                    // which is disposed once the using block ends.
                    ForgetRdxSettings(admin);
                    if (Directory.Exists(folder)) Directory.Delete(folder, true);
                }
            }
        }
    }
}
