/*
 * Writes a one-claim 835 transaction to a temporary file, parses its text with
 * Ins835_4010.parseFileData and checks the payment header and the payer and payee. It also checks
 * the claim totals and each service line with its adjustments and remark code. The ISA line sets
 * '*' as the element separator and ':' as the component separator, which split each SVC procedure
 * into qualifier, code and modifier; every segment ends at '~'.
 */
using System;
using System.IO;
using System.Linq;
using Insurance837;
using normeto.libs;
using File = System.IO.File;
using Xunit;

namespace Crystal.Tests
{
    // 038: an 835 remittance file read by the remit reader (Ins835_4010.parseFileData, the EDI path; nothing in the
    // program opens it yet): the payment, the payer, the claim with its patient and status, each service's code,
    // billed and paid amounts and adjustments (allowed = billed less the CO/45 amount, co-pay from PR/3).
    public class RemittanceTests
    {
        [Fact]
        public void RemitFileGivesThePaymentAndItsClaimServices()
        {
            // A random six-character suffix keeps parallel or leftover runs from sharing one file.
            string file = Path.Combine(Path.GetTempPath(), "remit" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".835");
            // SE*18 counts the 18 segments from ST through SE; each SVC carries its own CAS lines,
            // and the LQ after the second SVC belongs to that service.
            File.WriteAllText(file,
                "ISA*00*          *00*          *ZZ*ACMEVISION     *ZZ*CLINIC01       *261203*1200*^*00501*000000101*0*P*:~\n" +
                "GS*HP*ACMEVISION*CLINIC01*20261203*1200*101*X*005010X221A1~\n" +
                "ST*835*0001~\n" +
                "BPR*I*132.50*C*CHK************20261203~\n" +
                "TRN*1*CHK10042*1512345678~\n" +
                "DTM*405*20261202~\n" +
                "N1*PR*ACME VISION PLAN*XV*PAYER77~\n" +
                "N3*100 PAYER WAY~\n" +
                "N4*SPRINGFIELD*IL*62701~\n" +
                "N1*PE*EYE CARE CLINIC*XX*1234567893~\n" +
                "CLP*PAT1001*1*210.00*132.50*20.00*12*CLM7781~\n" +
                "NM1*QC*1*DOE*JANE****MI*W123456789~\n" +
                "DTM*232*20261115~\n" +
                "SVC*HC:92004*150.00*92.50**1~\n" +
                "CAS*CO*45*37.50~\n" +
                "CAS*PR*3*20.00~\n" +
                "SVC*HC:92015:GY*60.00*40.00**1~\n" +
                "CAS*CO*45*20.00~\n" +
                "LQ*HE*N130~\n" +
                "SE*18*0001~\nGE*1*101~\nIEA*1*000000101~\n");
            try
            {
                Ins835_4010 remit = Ins835_4010.parseFileData(File.ReadAllText(file));

                Ins835_Payment_Info pay = remit.PaymentInfo;
                Assert.Equal(132.50m, pay.PaymentAmount);
                Assert.Equal("CHK", pay.PaymentForm);
                Assert.Equal("CHK10042", pay.PaymentID);
                Assert.Equal("PAYER77", pay.PayerID);
                Assert.Equal(new DateTime(2026, 12, 3), pay.PaymentDate);
                Assert.Equal(new DateTime(2026, 12, 2), pay.ProcessDate);
                Assert.Equal("ACME VISION PLAN", pay.PaymentSender.Name.Last);
                Assert.Equal("SPRINGFIELD", pay.PaymentSender.Address.City);
                Assert.Equal("EYE CARE CLINIC", pay.PaymentReceiver.Name.Last);

                // Assert.Single both checks that there is one CLP loop and returns it.
                Ins835_Claim_Payment claim = Assert.Single(remit.ClaimPayments);
                Assert.Equal("CLM7781", claim.ClaimID);
                Assert.Equal("1", claim.ClaimStatus);
                // Billed, paid and patient amounts are the CLP's third to fifth elements: 210.00,
                // 132.50 and 20.00.
                Assert.Equal(new[] { 210.00m, 132.50m, 20.00m }, new[] { claim.InsBilledAmt, claim.InsPaidAmt, claim.PatientAmt });
                Assert.Equal("DOE", claim.Patient.Name.Last);
                Assert.Equal("JANE", claim.Patient.Name.First);
                Assert.Equal(new DateTime(2026, 11, 15), claim.ServiceDate);

                Assert.Equal(2, claim.Services.Count);
                InsPayment exam = claim.Services[0].Payment.Single();
                Assert.Equal("92004", claim.Services[0].CPTcode);
                // Traced: 150.00 billed less the 37.50 CO adjustment gives 112.50 allowed; 92.50
                // paid plus the 20.00 co-pay also makes 112.50.
                Assert.Equal(new[] { 150.00m, 92.50m, 112.50m, 20.00m }, new[] { exam.BilledAmount, exam.PaidAmount, exam.AllowedAmount, exam.CoPayAmount });
                Assert.Equal("92015", claim.Services[1].CPTcode);
                // GY is the third component of HC:92015:GY, after the qualifier and the code.
                Assert.Equal(new[] { "GY" }, claim.Services[1].CPTcodeModifiers);
                Assert.Equal(new[] { "N130" }, claim.Services[1].RemarkCodes.ToArray());
                // Second line: 60.00 billed less its 20.00 CO adjustment gives 40.00, equal to the
                // paid amount because it has no PR share.
                Assert.Equal(40.00m, claim.Services[1].Payment.Single().AllowedAmount);
            }
            finally { File.Delete(file); }
        }
    }
}
