using System;
using System.Collections.Generic;
using System.Linq;
using normeto.libs;
using normeto.libs.MU;
using normeto.libs.MU.Result;
using Xunit;

namespace Crystal.Tests
{
    // 009/023: the Promoting Interoperability (Meaningful Use) calculation as 009's repPage_MU_2018 runs it:
    // a Calculator_Task over the chosen patients, doctors, locations, programs and measures.
    public class MeaningfulUseTests
    {
        private static int PatientSeenBy(NORMETOAdmin admin, string last, int empid, DateTime seen)
        {
            Patient pat = new Patient();
            pat.patient_first_name = "Iris";
            pat.patient_last_name = last;
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1958, 9, 3);
            int acctid = admin.createPatient(pat, true);
            Assert.True(admin.updateMC(new MedComp(acctid, seen, empid, "", true, seen.AddMinutes(30), null)));
            return acctid;
        }

        [Fact]
        public void OnlyThePatientGivenPortalAccessToHerRecordMeetsPatientElectronicAccess()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            string tag = DateTime.Now.Ticks.ToString();
            Employee dr = new Employee();
            dr.first = "Owen";
            dr.last = "Marsh";
            dr.active = true;
            dr.doctor = true;
            dr.password = "mu-" + tag;
            Assert.True(admin.createEmp(dr, false));
            Employee doc = admin.getAllEmps(true).Single(e => e.password == dr.password);

            // Both are seen today; only Quinn gets a portal account, logged locally as the portal-user sync
            // logs it (FileUsers_Web: sqlInsert without reading the id back), and has her health information
            // put on the portal within the hour, recorded as the CCD upload records it (Ccd_Task). The measure
            // needs both: access to view, download and transmit, and the information there to access.
            DateTime seen = DateTime.Now.AddHours(-2);
            int withAccess = PatientSeenBy(admin, "Quinn", doc.empid, seen);
            int without = PatientSeenBy(admin, "Reyes", doc.empid, seen);
            new PatientPortal_CredentialHistory_Log(withAccess, PatientPortal_CredentialHistory_Log.UserType.Patient, 0, true, DateTime.Now)
                .sqlInsert<PatientPortal_CredentialHistory_Log>(true);
            NORMETOLocation loc = admin.getLocs(false, false).First();
            new MeaningfulUse_Record_File(loc.locid, doc.empid, withAccess, seen.AddHours(1), MeaningfulUse_Record.DataType.ProviderGavePatientOrAuthRepAccessToData,
                MeaningfulUse_Record_File.DestFileTableType.FileDataInfo_PatientPortal, 1, 0, true, false).sqlInsert<MeaningfulUse_Record>(true);

            AuditLog_RecordAction.AddWrapper alAddWrap;
            List<Patient> patients = new List<Patient> { admin.getPatient(without, true, out alAddWrap), admin.getPatient(withAccess, true, out alAddWrap) }
                .OrderBy(p => p.acctid).ToList();
            List<MeaningfulUseMeasureSpec> measures = MeaningfulUseMeasureSpec.getAllMeasureSpecList()
                .Where(m => m.MeasureTypeProp == EnumTypes.MeasureType.PatientElectronicAccess).ToList();
            DateTime now = DateTime.Now;
            ReportingPeriod period = new ReportingPeriod(new DateTime(now.Year, 1, 1), new DateTime(now.Year, 12, 31, 23, 59, 59, 999));
            var task = new Calculator_Task.TaskData(Calculator_Task.calculate_patients, Calculator_Task.taskCompleted, Calculator_Task.Task.Calculate_Patients,
                false, false, patients, new List<NORMETOLocation>(admin.getLocs(false, false)), new List<Employee> { doc }, false, 100,
                EnumTypes.getIncentiveProgramList(), measures, period, false, false, null, null);
            new Calculator_Task(false).runTask(task);

            Assert.False(task.errorTracker != null && task.errorTracker.ContainsFatalError, task.errorTracker?.ErrorMsg);
            var provider = task.EntityColl.providerList.Single(p => p.id == doc.empid);
            IncentiveProgramMeasureResult stage3 = provider.result.measureResultColl.list
                .Single(m => m.measureType == EnumTypes.MeasureType.PatientElectronicAccess)
                .incentiveProgramMeasureResultList.Single(r => r.incentiveProgram == EnumTypes.IncentiveProgram.Stage3);
            Assert.Equal(2, stage3.denominatorCount);
            Assert.Equal(1, stage3.numeratorCount);
        }
    }
}
