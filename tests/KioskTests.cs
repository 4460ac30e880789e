using System;
using System.Linq;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 002/023: the kiosk's look-up and check-in, made through KioskAdmin with the requests KioskScreen_v2 makes (the
    // screen itself stops under Mono at the Windows call that keeps the display on): today's appointments at the
    // kiosk's location (GetSchedd) and their patients (GetPatients), then the patient's appointment signed in
    // (UpdateSched with the signed-in copy and the original, as runEndPage sends them).
    public class KioskTests
    {
        [Fact]
        public void ScheduledPatientIsFoundAndSignedIn()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Grace";
            pat.patient_last_name = "Kiosk" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int acctid = admin.createPatient(pat, true);
            KioskAdmin kiosk = new KioskAdmin(false, admin);
            string err;
            int locid = Math.Max(1, kiosk.get<int>(out err, KioskAdminRequests.LocID, (string[])null, false));
            Schedule sched = new Schedule(0, acctid, DateTime.Today, DateTime.Today.AddHours(23).AddMinutes(30), 15, admin.getCurrentEmpid());
            sched.locid = locid;
            Assert.Equal(NORMETOAdmin.UpdateStatus.Success, admin.updateSched(sched, null, false, true));

            Schedule found = kiosk.get<Schedule[]>(out err, KioskAdminRequests.GetSchedd, locid.ToString(), false).Single(s => s.acctid == acctid);
            Patient[] pats = kiosk.get<Patient[]>(out err, KioskAdminRequests.GetPatients, Utilities.obj2json(new[] { acctid }), false);
            Assert.Null(err);
            Assert.Equal(pat.patient_last_name, pats.Single().patient_last_name);
            Assert.False(found.signedin);

            Schedule signedIn = found.Clone();
            signedIn.SignIn();
            Assert.True(kiosk.set(out err, KioskAdminRequests.UpdateSched, new Schedule[] { signedIn, found }));
            Assert.True(admin.getSched(found.schedid).signedin);
        }
    }
}
