/*
 * These tests run the core database jobs against the practice database named in the settings file.
 * The assembly attribute turns off parallel runs for every test class in the assembly, since all
 * share one database. Each test creates its own patient or employee, so earlier runs leave rows
 * behind but do not break later ones. The audit test calls the exit handler directly to flush held
 * log entries, and the sign-in test uses the authenticator library to produce a current code.
 */
using System;
using System.Linq;
using normeto.libs;
using Xunit;

// The tests share one practice database and its one company row, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Crystal.Tests
{
    // 023: the core jobs on the practice database that insight.ini names (MariaDB set up by db/setup.sh).
    public class CoreTests
    {
        [Fact]
        public void ConnectionSettingsAreReadFromInsightIni()
        {
            // The database name must read back as "insight".
            Assert.Equal("insight", IniSettings.GetIniValue<string>(IniSettings.Settings.DB_DataBase));
            Assert.NotNull(NORMETOAdmin.Admin.getComp());
        }

        [Fact]
        public void PatientIsSavedChangedAndReadBack()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Ada";
            pat.patient_last_name = "Lovelace";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1960, 5, 1);
            // createPatient returns the new account id, and a positive id shows the row was
            // inserted.
            int acctid = admin.createPatient(pat, true);
            Assert.True(acctid > 0);

            AuditLog_RecordAction.AddWrapper alAddWrap;
            Patient stored = admin.getPatient(acctid, out alAddWrap);
            Assert.Equal("Lovelace", stored.patient_last_name);
            Assert.Equal(new DateTime(1960, 5, 1), stored.birthday);
            Assert.True(stored.active);

            // Cloned so that the stored copy keeps the old values; updatePatient receives both the
            // changed and the original record.
            Patient changed = (Patient)stored.Clone();
            changed.patient_last_name = "King";
            Assert.True(admin.updatePatient(changed, stored, true));
            Assert.Equal("King", admin.getPatient(acctid, out alAddWrap).patient_last_name);
        }

        [Fact]
        public void OpeningAPatientIsWrittenToTheAuditLogAtExit()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Mary";
            pat.patient_last_name = "Somerville";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1955, 12, 26);
            int acctid = admin.createPatient(pat, true);
            AuditLog_RecordAction.AddWrapper alAddWrap;
            admin.getPatient(acctid, false, out alAddWrap);
            Assert.NotNull(alAddWrap);

            // The entries are held for a bulk insert every two minutes, or at the program's exit.
            System.Threading.Thread.Sleep(2000);
            // Running the process-exit handler with null arguments flushes the held entries now
            // without ending the process.
            AuditLog_RecordAction.Task.CurrentDomain_ProcessExit(null, null);
            var logs = new AuditLog_RecordAction.ListContainer<AuditLog_RecordAction>();
            logs.select(null, null, null, null, null, null, acctid, null, null, null, null, null, null, null, null, null, null, null,
                SqlQueryCondition.Operator.LessThanOrEqualTo, null, true, null, null);
            // The query made by opening the patient must appear among the entries for this
            // account.
            Assert.Contains(logs.list, l => l.actionType == NORMETOAdmin.DataActionType.Query);
        }

        [Fact]
        public void StaffLogInNeedsThePasswordAndTheTwoFactorCode()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // Eight hex characters from a new Guid make the secret, and so the password, unique on
            // each run, so the lookup below matches only this employee.
            string secret = "JBFHX9CSUMMI2IFV" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Employee emp = new Employee();
            emp.first = "Grace";
            emp.last = "Hopper";
            emp.active = true;
            emp.password = "cobol-" + secret;
            emp.require2Factor = true;
            emp.secretKey = secret;
            Assert.True(admin.createEmp(emp, false));

            // Single fails if earlier runs left an employee with the same password.
            Employee found = admin.getAllEmps(true).Single(e => e.password == emp.password);
            Assert.True(found.require2Factor);
            string code = new Google.Authenticator.TwoFactorAuthenticator().GetCurrentPIN(found.secretKey);
            Assert.True(Employee.is2FactorValid(found.secretKey, code));
            // Picks a code that differs from the current one: if the current code is "000000",
            // "111111" is used instead.
            Assert.False(Employee.is2FactorValid(found.secretKey, code == "000000" ? "111111" : "000000"));
        }
    }
}
