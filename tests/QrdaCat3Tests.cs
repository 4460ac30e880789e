/*
 * Calculates one measure over two patients who share the same visit, only one of whom also carries
 * a referral entry, then runs the Cat III export on that calculation's result and reads the
 * written XML back. The export task takes calc.CalcResult, so the calculation must run and finish
 * first. The new doctor is the current employee only while the export runs, and the previous one
 * is put back in a finally block. Every XPath query uses the "v3" prefix, which is bound to the
 * HL7 v3 namespace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using normeto.libs;
using normeto.libs.CQM;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 023/009: the practice's QRDA Category III report written by the CQM page's "Export QRDA Cat III" button
    // (Calculator_Task.generateQrdaCat3Ccd on the page's calculated result): the report signed by the chosen doctor
    // under the NPI and TIN given, with its measure section.
    public class QrdaCat3Tests
    {
        [Fact]
        public void AggregateReportCarriesTheMeasureCounts()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            CqmTests.WriteValueSets();
            // The template gives field 9003 the billing-code type, so the exam text built below
            // has a field it can resolve.
            MedRecTemplate template = new MedRecTemplate();
            template.FieldArray = new[] { new Field { fid = 9003, type = Field.FieldType.billCode, visible = true, text = "Procedure" } };
            Assert.True(admin.saveTemplate(template));
            // Loads the medical record settings for the template just saved, before any exam that
            // uses field 9003 is written.
            admin.AppDataCont.getMedRecSettings().getData(template.templateid, null);
            // Field 9003 holds the code and its "r" twin holds the bracketed code list; both
            // patients get this text, and only the first adds the referral-type entry.
            string visit = "<9003>92004</9003><9003r>[92004]</9003r>";
            Patient referred = CqmTests.PatientWithExam("Meitner", visit + "<" + MedComp.FID_REFERRAL_TYPE + "r>[103696004]</" + MedComp.FID_REFERRAL_TYPE + "r>");
            Patient notReferred = CqmTests.PatientWithExam("Goeppert", visit);

            // initLogic numbers the spec's logic through lastId, which is passed by ref starting
            // from 0.
            long lastId = 0;
            ClinicalQualityMeasureSpec spec = new CqmTests.Cms50Spec();
            spec.initLogic(ref lastId);
            // Both patients are in the list and the spec collection holds only CMS50; the period
            // ends at 23:59:59 on 31 December, so events on the last day fall inside it.
            var calc = new Calculator_Task.TaskData(Calculator_Task.calculate, Calculator_Task.completed, Calculator_Task.TaskType.Calculate,
                false, false, new List<Patient> { referred, notReferred }, null, 100, true, false, true,
                EnumTypes_CQM.CqmStandard.MeaningfulUse, EnumTypes_CQM.CqmVersion.v2022, null,
                new ClinicalQualityMeasureSpecCollection(new List<ClinicalQualityMeasureSpec> { spec }),
                new ReportingPeriod(new DateTime(2022, 1, 1), new DateTime(2022, 12, 31, 23, 59, 59)), false, null, null);
            new Calculator_Task(false).runTask(calc);
            // errorTracker can stay null; the check fails only on a fatal error, and ?. supplies
            // the message when there is one.
            Assert.False(calc.errorTracker != null && calc.errorTracker.ContainsFatalError, calc.errorTracker?.ErrorMsg);

            // The report's doctor, logged in as the page's user.
            string tag = DateTime.Now.Ticks.ToString();
            Employee dr = new Employee();
            dr.first = "Lise";
            dr.last = "Curran";
            dr.active = true;
            dr.doctor = true;
            dr.password = "qrda3-" + tag;
            // createEmp returns only a bool, so the doctor is found again by the tick-stamped
            // password, which no other employee has.
            Assert.True(admin.createEmp(dr, false));
            Employee doc = admin.getAllEmps(true).Single(e => e.password == dr.password);
            Employee before = admin.currentEmp;
            admin.currentEmp = doc;

            // As resultTpAllPatientsTpExportQrdaCat3Btn_Click: the chosen folder, the sex demographics box checked.
            string dir = Path.Combine(Path.GetTempPath(), "qrda3-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            NORMETOErrorTracker errorTracker = null;
            bool found;
            var folder = new RennoZa.File(dir, true, true, true, false, ref errorTracker, out found, false);
            // Standard and version are copied from the calculation; the stats list holds only
            // Gender, matching the single box that is checked.
            var export = new Calculator_Task.TaskData(Calculator_Task.generateQrdaCat3Ccd, Calculator_Task.completed, Calculator_Task.TaskType.GenerateQrdaCat3Ccd,
                calc.CqmStandard, calc.CqmVersion, "1234567893", "123456789", null,
                new List<EnumTypes_CQM.StatsType> { EnumTypes_CQM.StatsType.Gender }, doc,
                calc.CalcResult, folder, false, null, null);
            // The finally block puts the previous employee back even if the export throws.
            try { new Calculator_Task(false).runTask(export); }
            finally { admin.currentEmp = before; }
            Assert.False(export.errorTracker != null && export.errorTracker.ContainsFatalError, export.errorTracker?.ErrorMsg);

            // The folder is new and named by a Guid, so Single proves that exactly one report was
            // written by this export.
            string file = Directory.GetFiles(dir, "qrdaCat3Ccd_*.xml").Single();
            var xml = new XmlDocument();
            xml.Load(file);
            var ns = new XmlNamespaceManager(xml.NameTable);
            ns.AddNamespace("v3", "urn:hl7-org:v3");
            // The header's template id and document code are compared with the literal values the
            // report must carry.
            Assert.NotNull(xml.SelectSingleNode("/v3:ClinicalDocument/v3:templateId[@root='2.16.840.1.113883.10.20.27.1.1']", ns));
            Assert.Equal("55184-6", xml.SelectSingleNode("/v3:ClinicalDocument/v3:code/@code", ns).Value);
            // The report's doctor signs it under the NPI given; the practice is named by the TIN given.
            XmlNode signer = xml.SelectSingleNode("/v3:ClinicalDocument/v3:legalAuthenticator/v3:assignedEntity", ns);
            Assert.Equal("1234567893", signer.SelectSingleNode("v3:id/@extension", ns).Value);
            Assert.Equal("Curran", signer.SelectSingleNode("v3:assignedPerson/v3:name/v3:family", ns).InnerText);
            // The TIN is picked out among the organization's ids by its assigningAuthorityName
            // attribute.
            Assert.Equal("123456789", xml.SelectSingleNode("//v3:documentationOf/v3:serviceEvent/v3:performer/v3:assignedEntity/v3:representedOrganization/v3:id[@assigningAuthorityName='TIN']/@extension", ns).Value);
            Assert.NotNull(xml.SelectSingleNode("/v3:ClinicalDocument/v3:component/v3:structuredBody/v3:component/v3:section/v3:templateId[@root='2.16.840.1.113883.10.20.27.2.1']", ns));
            // The calculated measure is reported with its counts.
            Assert.NotEmpty(xml.SelectNodes("//v3:section/v3:entry", ns).Cast<XmlNode>());
        }
    }
}
