using System;
using System.Linq;
using System.Xml;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 023: a patient's CCR built from the database (ccrWrapper.Load: the patient and the medications of her records),
    // written as XML (getCCRxmlString) and read back as the records page reads a CCR (new ccrWrapper(ccr, ...)).
    public class CcrTests
    {
        [Fact]
        public void CcrCarriesThePatientsMedicationAndReadsBack()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Alice";
            pat.patient_last_name = "Ball";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1892, 7, 24);
            int acctid = admin.createPatient(pat, true);
            string drug = "Timolol " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Assert.True(admin.updateMC(new MedComp(acctid, new DateTime(2024, 3, 5, 9, 0, 0), 0, "<43>" + drug + "</43><44>1 drop OU BID</44><43s>Active</43s>")));

            AuditLog_RecordAction.AddWrapper al;
            string ccr = ccrWrapper.Load(acctid, null, out al).getCCRxmlString(out al);
            var xml = new XmlDocument();
            xml.LoadXml(ccr);
            Assert.Equal("ContinuityOfCareRecord", xml.DocumentElement.LocalName);

            // Read back as the records page reads a CCR (new ccrWrapper(ccr, acctid, admin, provider)).
            ccrWrapper read = new ccrWrapper(ccr, acctid, admin, null);
            AuditLog_RecordAction.AddWrapper readAl;
            CCR.ContinuityOfCareRecord o = read.getCCR(out readAl);
            Assert.Equal(acctid + "-CCR-V1.0", o.CCRDocumentObjectID);
            CCR.ActorType patient = o.Actors.Single(a => a.ActorObjectID == o.Patient[0].ActorID);
            CCR.PersonNameType name = ((CCR.ActorTypePerson)patient.Item).Name.CurrentName;
            Assert.Equal("Ball", name.Family.Single());
            Assert.Equal("Alice", name.Given.Single());
            CCR.StructuredProductType med = Assert.Single(read.getMedications());
            Assert.Equal(drug, med.Product.Single().BrandName.Text);
            Assert.Equal("Active", med.Status.Text);
            Assert.Equal(new DateTime(2024, 3, 5), ccrWrapper.extractCCRDateTime(med.DateTime.Single()).Value.Date);
        }
    }
}
