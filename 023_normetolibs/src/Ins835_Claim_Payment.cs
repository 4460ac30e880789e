using System;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs
{
    /// <summary>
    /// One claim of an 835 remittance (CLP loop): the people named on it, its amounts, remark
    /// codes and service lines. Stored XML-serialized in a payment's "Claim_Payment" element.
    /// </summary>
    [Serializable]
    public class Ins835_Claim_Payment
    {
        public Ins835_Claim_Payment()
        {
            Patient = new Ins835_Person();
            Subscriber = new Ins835_Person();
            Provider = new Ins835_Person();
            RemarkCodes = new List<string>();
            Services = new List<InsLineOfService>();
        }

        /// <summary>
        /// The remittance this claim came in; shared by the claims of one file.
        /// </summary>
        public Ins835_Payment_Info PaymentInfo { get; set; }
        public Ins835_Person Patient { get; set; }
        public Ins835_Person Subscriber { get; set; }
        public Ins835_Person Provider { get; set; }
        /// <summary>
        /// The payer the claim was forwarded to (crossover), or null.
        /// </summary>
        public Ins835_Person XferNextInsurance { get; set; }
        /// <summary>
        /// Payer's claim control number (CLP07).
        /// </summary>
        public string ClaimID { get; set; }
        /// <summary>
        /// Claim status code (CLP02).
        /// </summary>
        public string ClaimStatus { get; set; }
        public decimal InsBilledAmt { get; set; }
        public decimal InsPaidAmt { get; set; }
        public decimal PatientAmt { get; set; }
        public DateTime? ServiceDate { get; set; }
        public List<string> RemarkCodes { get; set; }
        public List<InsLineOfService> Services { get; set; }
    }

    /// <summary>
    /// A person or organisation named in an 835 (NM1/N1): name, address and its identifiers as
    /// qualifier and value pairs.
    /// </summary>
    [Serializable]
    public class Ins835_Person
    {
        public Ins835_Person()
        {
            Name = new InsName();
            Address = new InsAddress();
            References = new List<SelectableItem>();
        }

        public InsName Name { get; set; }
        public InsAddress Address { get; set; }
        public List<SelectableItem> References { get; set; }
    }

    /// <summary>
    /// The payment part of an 835 remittance (BPR, TRN, payer and payee).
    /// </summary>
    [Serializable]
    public class Ins835_Payment_Info
    {
        public enum PaymentInfoSource
        {
            Parsed835,
            ParsedVSP,
        }

        public PaymentInfoSource Source { get; set; }
        /// <summary>
        /// Check or EFT trace number.
        /// </summary>
        public string PaymentID { get; set; }
        public string PayerID { get; set; }
        /// <summary>
        /// Payment method code (BPR04), e.g. CHK.
        /// </summary>
        public string PaymentForm { get; set; }
        public decimal PaymentAmount { get; set; }
        public DateTime? PaymentDate { get; set; }
        public DateTime? ProcessDate { get; set; }
        public Ins835_Person PaymentSender { get; set; }
        public Ins835_Person PaymentReceiver { get; set; }
    }
}
