/*
 * Builds one insurance claim end to end and checks the 837 file written from it. BatchedClaim
 * stores a company, a doctor, an insurance, a patient and an invoice through the shared admin
 * object, then writes the claim form field by field and saves it to the batch. It reads that claim
 * back from the batch and returns it, together with an InsBiller filled from the company. The
 * first test splits the writer's output into segments and checks each expected one. The second
 * test leaves out the diagnosis and expects the writer to throw instead of returning a file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 038/003 Insurance claims: an ANSI 837 5010 file for a patient's invoice, written as Admin > E-Claims
    // (adminPage_ec.processANSIfile) writes the batch: the claim form saved to the batch (createHCFA_data,
    // getBatchHCFA), the company as submitter (InsBiller) and the generic Ins837_5010 writer.
    public class InsuranceClaimTests
    {
        // The practice (Admin > Company with its ANSI sender and receiver ids), a doctor, an insurance, and a patient
        // whose invoice's claim form (the HCFA boxes) is put in the batch; the claim is read back from the batch.
        private static HCFA_data BatchedClaim(string tag, bool withDiagnosis, out InsBiller biller)
        {
            // Each run writes the same company values, so repeated runs leave the company record
            // as they found it after the first run.
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Company comp = admin.getComp();
            comp.name = "Lakeside Eye Care";
            comp.address = "12 Harbor Rd\r\nPortland, ME 04101";
            comp.phone = "2075550100";
            comp.setTaxid("01-2345678");
            comp.ansisiteid = "LAKESIDE01";
            comp.ansireceiver = "CLAIMS HOUSE";
            comp.ansireceiverid = "CH0001";
            comp.useIns5010 = true;
            Assert.True(admin.updateComp(comp));

            Employee dr = new Employee();
            dr.first = "Julia";
            dr.last = "Bell";
            dr.active = true;
            dr.npi = "1234567893";
            dr.taxonomy = "152W00000X";
            // createEmp returns only a bool, so a password made unique by the tag is how the next
            // line finds the new employee's id.
            dr.password = "claims-" + tag;
            Assert.True(admin.createEmp(dr, false));
            // Single throws unless exactly one employee has this password, which the random tag
            // ensures.
            int empid = admin.getAllEmps(true).Single(e => e.password == dr.password).empid;
            Insurance ins = new Insurance(0, "");
            ins.Name = "Vision Mutual " + tag;
            int insid = admin.createIns(ins);
            Assert.True(insid > 0);

            Patient pat = new Patient();
            pat.patient_first_name = "Margaret";
            pat.patient_last_name = "Hamilton";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1956, 8, 17);
            int acctid = admin.createPatient(pat, true);
            Invoice inv = new Invoice(0, acctid, DateTime.Today, null, 0, 12500, "", empid, 1, false, 0);
            inv.addRow(new Trans(0, 0, 0, 12500, insid, "92004", 0, "", 0));
            // The invoice number returned here is the key that both the claim form and the batch
            // lookup below use.
            inv.invoice = admin.createInvs(inv);

            // The claim form is built as one XML string, appended field by field; setXML takes a
            // field either from the hcfa_fields enum or as a plain string key.
            StringBuilder sb = new StringBuilder();
            HCFA_data.setXML(sb, "Hamilton, Margaret", HCFA_data.hcfa_fields.pat_name);
            HCFA_data.setXML(sb, "4 Elm St", HCFA_data.hcfa_fields.pat_addr);
            HCFA_data.setXML(sb, "Portland", HCFA_data.hcfa_fields.pat_city);
            HCFA_data.setXML(sb, "ME", HCFA_data.hcfa_fields.pat_state);
            HCFA_data.setXML(sb, "04102", HCFA_data.hcfa_fields.pat_zip);
            // setXMLDate splits "08/17/1956" into month, day and year fields; the first test
            // expects these to come back as DMG*D8*19560817.
            HCFA_data.setXMLDate(sb, "08/17/1956", HCFA_data.hcfa_fields.pat_bdaym, HCFA_data.hcfa_fields.pat_bdayd, HCFA_data.hcfa_fields.pat_bdayy);
            HCFA_data.setXML(sb, true, HCFA_data.hcfa_fields.genderf);
            HCFA_data.setXML(sb, "SIGNATURE ON FILE", HCFA_data.hcfa_fields.pat_sig);
            HCFA_data.setXML(sb, "SIGNATURE ON FILE", HCFA_data.hcfa_fields.ins_sig);
            HCFA_data.setXML(sb, acctid.ToString(), "127");
            HCFA_data.setXML(sb, true, HCFA_data.hcfa_fields.relationship_self);
            HCFA_data.setXML(sb, "VM" + tag, HCFA_data.hcfa_fields.ins_id);
            HCFA_data.setXML(sb, "GRP77", HCFA_data.hcfa_fields.ins_pg);
            HCFA_data.setXML(sb, true, HCFA_data.hcfa_fields.type_group);
            HCFA_data.setXML(sb, "Vision Mutual\r\nPO Box 9\r\nAugusta, ME 04330", "0");
            HCFA_data.setXML(sb, "VM001", "3");
            // When withDiagnosis is false the diagA field is never written, and the second test
            // relies on that gap.
            if (withDiagnosis)
                HCFA_data.setXML(sb, "H52.4", HCFA_data.hcfa_fields.diagA);
            // InvariantCulture keeps the date as MM/dd/yyyy with slashes under any current
            // culture, which is the form setXMLDate is given above.
            HCFA_data.setXMLDate(sb, DateTime.Today.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture),
                HCFA_data.hcfa_fields.cpt1_sdatem, HCFA_data.hcfa_fields.cpt1_sdated, HCFA_data.hcfa_fields.cpt1_sdatey);
            HCFA_data.setXML(sb, "92004", HCFA_data.hcfa_fields.cpt1_code);
            // setXMLCharge splits "125.00" into dollar and cent fields; CLM and SV1 are expected
            // to show 125.00.
            HCFA_data.setXMLCharge(sb, "125.00", HCFA_data.hcfa_fields.cpt1_charge_dollar, HCFA_data.hcfa_fields.cpt1_charge_cents);
            // The service line points at diagnosis A, which is only filled when withDiagnosis is
            // true.
            HCFA_data.setXML(sb, "A", HCFA_data.hcfa_fields.cpt1_ptr);
            HCFA_data.setXML(sb, "1", "53");
            HCFA_data.setXML(sb, dr.npi, HCFA_data.hcfa_fields.cpt1_npi);
            HCFA_data.setXMLCharge(sb, "125.00", HCFA_data.hcfa_fields.total_charge_dollar, HCFA_data.hcfa_fields.total_charge_cent);
            HCFA_data.setXML(sb, "Julia Bell", HCFA_data.hcfa_fields.rend_name);
            HCFA_data.setXML(sb, "Lakeside Eye Care\r\n12 Harbor Rd\r\nPortland, ME 04101", HCFA_data.hcfa_fields.box33_address);
            HCFA_data.setXML(sb, "Lakeside Eye Care\r\n12 Harbor Rd\r\nPortland, ME 04101", "15");
            HCFA_data.setXML(sb, "1", "group");
            // The values under keys "16" and "128" are the ones the first test expects in the
            // NM1*85 and REF*EI segments.
            HCFA_data.setXML(sb, "1999999984", "16");
            HCFA_data.setXML(sb, "012345678", "128");
            HCFA_data.setXML(sb, "1", "191");
            Assert.True(admin.createHCFA_data(new HCFA_data(inv.invoice, insid, null, sb.ToString(), true, empid, 1)));

            AuditLog_RecordAction.AddWrapper alAddWrap;
            // The batch may hold claims from other runs, so the claim is picked by this invoice;
            // Single throws if none or several match.
            HCFA_data claim = admin.getBatchHCFA(out alAddWrap).Single(h => h.invoiceid == inv.invoice);
            Assert.Equal(acctid, claim.acctid);

            // The biller is filled from the company set above, so the submitter and receiver ids
            // checked in the file match those values.
            biller = new InsBiller();
            biller.SenderName = comp.name;
            biller.SenderContact = comp.name;
            // TE marks the contact entry as a telephone number.
            biller.SenderContactInfo = new[] { new SelectableItem("TE", comp.phone) };
            biller.SenderETIN = comp.ansisiteid;
            biller.ReceiverName = comp.ansireceiver;
            biller.ReceiverETIN = comp.ansireceiverid;
            return claim;
        }

        [Fact]
        public void ClaimFileCarriesThePatientTheProviderAndTheCharge()
        {
            // The eight-character tag keeps the insurance name and the member id VM+tag distinct
            // across runs.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            InsBiller biller;
            HCFA_data claim = BatchedClaim(tag, true, out biller);
            // The writer takes an array of claims; getClaim returns the whole file as one string.
            string file = new Insurance837.Ins837_5010(new IInsuranceDataSource[] { claim }).getClaim(biller);

            // Segments end with '~'; RemoveEmptyEntries drops the empty piece after the last
            // terminator.
            string[] segs = file.Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.StartsWith("ISA*00*", segs[0]);
            Assert.Contains(segs, s => s.StartsWith("ST*837*") && s.EndsWith("*005010X222A1"));
            Assert.Contains(segs, s => s.StartsWith("NM1*41*2*Lakeside Eye Care*") && s.EndsWith("*LAKESIDE01"));
            Assert.Contains(segs, s => s.StartsWith("NM1*85*2*Lakeside Eye Care*") && s.EndsWith("*XX*1999999984"));
            Assert.Contains(segs, s => s == "REF*EI*012345678");
            Assert.Contains(segs, s => s.StartsWith("NM1*IL*1*Hamilton*Margaret*") && s.EndsWith("*MI*VM" + tag));
            Assert.Contains(segs, s => s.StartsWith("DMG*D8*19560817*F"));
            // The second element of CLM is the claim's total charge.
            Assert.Contains(segs, s => s.StartsWith("CLM*") && s.Split('*')[2] == "125.00");
            Assert.Contains(segs, s => s.StartsWith("NM1*82*1*Bell*Julia*") && s.EndsWith("*XX*1234567893"));
            Assert.Contains(segs, s => s.StartsWith("SV1*HC:92004*125.00*UN*1"));
            // SE counts the segments from ST through SE, so the four envelope segments ISA, GS, GE
            // and IEA are left out; a 40-segment file must show 36.
            Assert.Contains(segs, s => s.StartsWith("SE*") && s.Split('*')[1] == (segs.Length - 4).ToString());
        }
    
        // A claim that is not ready (here: no diagnosis for its charge) stops the file with the patient's name and
        // what is missing, which adminPage_ec shows instead of writing the file.
        [Fact]
        public void ClaimWithoutADiagnosisStopsTheFile()
        {
            InsBiller biller;
            HCFA_data claim = BatchedClaim(Guid.NewGuid().ToString("N").Substring(0, 8), false, out biller);
            var writer = new Insurance837.Ins837_5010(new IInsuranceDataSource[] { claim });
            // getClaim throws ApplicationException rather than returning a partial file.
            ApplicationException e = Assert.Throws<ApplicationException>(() => writer.getClaim(biller));
            // The name in the message is the patient name from the claim form, "Hamilton,
            // Margaret".
            Assert.StartsWith("Hamilton, Margaret is not ready.", e.Message);
            Assert.Contains("Patient does not have a diagnosis.", e.Message);
        }
    }
}
