/*
 * One CQM calculation is run over two patients, only one of whom has a referral. Cms50Spec
 * supplies a minimal measure document, WriteValueSets writes a SQLite file with one code for each
 * value set, and PatientWithExam creates a patient with one dated exam record. The value sets and
 * the template have to be in place before Calculator_Task runs. The task is run directly, and its
 * totals and per-patient results are read from the task data afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using normeto.libs;
using normeto.libs.CQM;
using Xunit;

namespace Crystal.Tests
{
    // 005/023: the clinical quality measures for a reporting period, calculated as 009's repPage_CQM_2017 runs
    // the checked measures: a Calculator_Task over patients in the practice database.
    public class CqmTests
    {
        // CMS50 (closing the referral loop) on the 2022 value sets. Its specification document is not in the
        // repository (Files1 resources are empty), so the test gives the smallest one the spec parser reads.
        internal class Cms50Spec : ClinicalQualityMeasureSpec_50v10
        {
            /// <summary>
            /// Builds three population components, one each for IPOP, DENOM and NUMER; the first is
            /// an initialPopulationCriteria element with id root "test-cms50-IPOP" and code "IPOP".
            /// </summary>
            protected override string getSpecXmlStr()
            {
                string pop = "";
                foreach (string[] p in new[] { new[] { "initialPopulationCriteria", "IPOP" }, new[] { "denominatorCriteria", "DENOM" }, new[] { "numeratorCriteria", "NUMER" } })
                    pop += "<component><" + p[0] + "><id root=\"test-cms50-" + p[1] + "\"/><code code=\"" + p[1] + "\"/></" + p[0] + "></component>";
                return "<QualityMeasureDocument xmlns=\"urn:hl7-org:v3\"><id root=\"test-cms50\"/><setId root=\"test-cms50-set\"/>" +
                    "<title value=\"Closing the Referral Loop\"/><text value=\"test\"/><versionNumber value=\"10\"/>" +
                    "<component><populationCriteriaSection><code code=\"57026-7\"/>" + pop + "</populationCriteriaSection></component></QualityMeasureDocument>";
            }
        }

        // One real code for each value set the measure names, in the local file the 2022 value-set look-up reads.
        internal static void WriteValueSets()
        {
            // Each row holds the code system name, its OID, the code, the description and the
            // value set OID, in the same order as the table columns apart from the version, which
            // is left empty.
            string[][] rows = {
                new[] { "SNOMEDCT", "2.16.840.1.113883.6.96", "103696004", "Patient referral to specialist", "2.16.840.1.113883.3.464.1003.101.12.1046" },
                new[] { "CPT", "2.16.840.1.113883.6.12", "99213", "Office visit, established patient", "2.16.840.1.113883.3.464.1003.101.12.1001" },
                new[] { "CPT", "2.16.840.1.113883.6.12", "92004", "Ophthalmological services, comprehensive, new patient", "2.16.840.1.113883.3.526.3.1285" },
                new[] { "CPT", "2.16.840.1.113883.6.12", "99395", "Periodic preventive medicine, established patient, 18-39 years", "2.16.840.1.113883.3.464.1003.101.12.1025" },
                new[] { "CPT", "2.16.840.1.113883.6.12", "99381", "Initial preventive medicine, new patient, under 1 year", "2.16.840.1.113883.3.464.1003.101.12.1022" },
                new[] { "CPT", "2.16.840.1.113883.6.12", "99385", "Initial preventive medicine, new patient, 18-39 years", "2.16.840.1.113883.3.464.1003.101.12.1023" },
                new[] { "CPT", "2.16.840.1.113883.6.12", "99391", "Periodic preventive medicine, established patient, under 1 year", "2.16.840.1.113883.3.464.1003.101.12.1024" },
                new[] { "LOINC", "2.16.840.1.113883.6.1", "11488-4", "Consult note", "2.16.840.1.113883.3.464.1003.121.12.1006" },
                new[] { "SOP", "2.16.840.1.113883.3.221.5", "1", "MEDICARE", "2.16.840.1.114222.4.11.3591" },
            };
            // The file is placed in the base directory under the name the 2022 value-set look-up
            // reads.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GarteLix_CQM_ValueSets_2022.sqlite");
            // Switching New=False to New=True lets the connection create the file when it does not
            // exist yet.
            using (var con = LocalSQLCommander.Connect(LocalSQLCommander.getConnectionString(file).Replace("New=False", "New=True")))
            {
                con.Open();
                var cmd = con.CreateCommand();
                // The table is dropped and created again each time, so repeated runs do not add
                // duplicate codes.
                cmd.CommandText = "drop table if exists valueSetCodes; create table valueSetCodes (codeSystemName text, codeSystem text, codeSystemVersion text, code text, description text, valueSet text);";
                cmd.ExecuteNonQuery();
                foreach (string[] r in rows)
                {
                    cmd.CommandText = "insert into valueSetCodes values ('" + r[0] + "', '" + r[1] + "', '', '" + r[2] + "', '" + r[3] + "', '" + r[4] + "')";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates a patient born 1950-03-01 with one record dated 2022-06-10 09:00 holding
        /// examXml, then reads the patient back through getPatient with true.
        /// </summary>
        internal static Patient PatientWithExam(string last, string examXml)
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Grace";
            pat.patient_last_name = last;
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1950, 3, 1);
            int acctid = admin.createPatient(pat, true);
            Assert.True(admin.updateMC(new MedComp(acctid, new DateTime(2022, 6, 10, 9, 0, 0), 0, examXml)));
            AuditLog_RecordAction.AddWrapper alAddWrap;
            return admin.getPatient(acctid, true, out alAddWrap);
        }

        [Fact]
        public void ReferredPatientIsInTheReferralLoopMeasureAndTheOtherIsNot()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            WriteValueSets();
            // A record template whose procedure field holds the visit's billed code; the running program reads its
            // template once, so its settings are pointed at the new one.
            MedRecTemplate template = new MedRecTemplate();
            // Field 9003 is the billed-code field whose tags, 9003 and 9003r, the visit XML below
            // fills.
            template.FieldArray = new[] { new Field { fid = 9003, type = Field.FieldType.billCode, visible = true, text = "Procedure" } };
            Assert.True(admin.saveTemplate(template));
            // Refreshes the cached record settings with the new template id, so the calculation
            // reads field 9003 as a billed code.
            admin.AppDataCont.getMedRecSettings().getData(template.templateid, null);

            // Both have an eye exam in 2022; only Hopper's exam records a referral to a specialist.
            string visit = "<9003>92004</9003><9003r>[92004]</9003r>";
            // The referral field holds the SNOMEDCT code that WriteValueSets put in the referral
            // value set.
            Patient referred = PatientWithExam("Hopper", visit + "<" + MedComp.FID_REFERRAL_TYPE + "r>[103696004]</" + MedComp.FID_REFERRAL_TYPE + "r>");
            Patient notReferred = PatientWithExam("Kelly", visit);

            long lastId = 0;
            ClinicalQualityMeasureSpec spec = new Cms50Spec();
            // initLogic takes the running id by reference.
            spec.initLogic(ref lastId);
            // The task covers both patients, the one measure and the whole of 2022 as the
            // reporting period.
            var task = new Calculator_Task.TaskData(Calculator_Task.calculate, Calculator_Task.completed, Calculator_Task.TaskType.Calculate,
                false, false, new List<Patient> { referred, notReferred }, null, 100, true, false, true,
                EnumTypes_CQM.CqmStandard.MeaningfulUse, EnumTypes_CQM.CqmVersion.v2022, null,
                new ClinicalQualityMeasureSpecCollection(new List<ClinicalQualityMeasureSpec> { spec }),
                new ReportingPeriod(new DateTime(2022, 1, 1), new DateTime(2022, 12, 31, 23, 59, 59)), false, null, null);
            new Calculator_Task(false).runTask(task);

            // A fatal error fails the test and shows the tracker's message.
            Assert.False(task.errorTracker != null && task.errorTracker.ContainsFatalError, task.errorTracker?.ErrorMsg);
            // Exactly one standard with exactly one measure is expected in the result.
            ClinicalQualityMeasureSpec total = task.CalcResult.StandColl.list.Single().measureSettingsColl.list.Single();
            Assert.Equal(1, total.denominatorCount);
            Assert.Equal(0, total.numeratorCount);
            // The per-patient results are checked by account id: the calculator result is true for
            // the referred patient and false for the other.
            var results = task.CalcResult.PatientResultAcctidSortedList;
            Assert.True(results.Single(r => r.Acctid == referred.acctid).CalculatorSmallest.result);
            Assert.False(results.Single(r => r.Acctid == notReferred.acctid).CalculatorSmallest.result);
        }
    }
}
