using System;

namespace normeto.libs
{
    /// <summary>
    /// One card payment as the pages hand it to a payment processor (IPaymentProcessor): amount,
    /// account, who and where, and the result once the processor calls paymentMade. It goes to
    /// connectWpay.exe as JSON and is kept with the transaction as XML, so every value is a public
    /// property.
    /// </summary>
    [Serializable]
    public class PaymentInfo : IPaymentMaker
    {
        public enum StatusType
        {
            Pending,
            Accepted,
            Declined
        }

        /// <summary>
        /// The processor's reply: its reference (a JSON reply for TSYS and Worldpay), the amount
        /// approved and the processor type.
        /// </summary>
        public class ReferenceArgs : EventArgs
        {
            private readonly string reference;
            public readonly decimal paidAmount;
            public readonly string type;

            public ReferenceArgs(string reference, decimal paidAmount, string type)
            {
                this.reference = reference;
                this.paidAmount = paidAmount;
                this.type = type;
            }

            public string Reference()
            {
                return reference;
            }
        }

        public delegate void PaymentReturnedHandler(object sender, ReferenceArgs e);

        /// <summary>Raised by paymentMade.</summary>
        public event PaymentReturnedHandler PaymentReturned;

        public CCTransType TransType { get; set; }
        public decimal Amount { get; set; }
        public bool RequireSignature { get; set; }
        public string Account { get; set; }
        public string[] headerText { get; set; }
        public string AccountHolderName { get; set; }
        public string AccountHolderAddr { get; set; }
        public string AccountHolderZip { get; set; }
        public string CardExpiration { get; set; }
        public string CardCVV { get; set; }
        public int Handle { get; set; }
        public string InvoiceID { get; set; }
        public string EmployeeID { get; set; }
        public DateTime ProcessingDate { get; set; }
        public string Location { get; set; }
        public string[] AdditionalInfo { get; set; }
        /// <summary>The processor that took the payment (its ToString()).</summary>
        public string PaymentProcesser { get; set; }
        public StatusType Status { get; set; }
        /// <summary>The processor's reference, set by paymentMade.</summary>
        public string Reference { get; set; }
        public decimal ApprovedAmount { get; set; }

        public CCTransType getTransType() { return TransType; }
        public void setTransType(CCTransType type) { TransType = type; }
        public decimal getAmount() { return Amount; }
        public void setAmount(decimal amount) { Amount = amount; }
        public bool getRequireSignature() { return RequireSignature; }
        public String getAccount() { return Account; }
        public String[] getHeaderText() { return headerText; }
        public String getAccountHolderName() { return AccountHolderName; }
        public String getAccountHolderAddr() { return AccountHolderAddr; }
        public String getAccountHolderZip() { return AccountHolderZip; }
        public String getCardExpiration() { return CardExpiration; }
        public String getCardCVV() { return CardCVV; }
        public int getHandle() { return Handle; }
        public void setHandle(int handle) { Handle = handle; }
        public String getInvoiceID() { return InvoiceID; }
        public String getEmployeeID() { return EmployeeID; }
        public void setEmployeeID(string employeeID) { EmployeeID = employeeID; }
        public DateTime getProcessingDate() { return ProcessingDate; }
        public void setProcessingDate(DateTime date) { ProcessingDate = date; }
        public String getLocation() { return Location; }
        public void setLocation(string location) { Location = location; }
        public String[] getAdditionalInfo() { return AdditionalInfo; }

        /// <summary>
        /// Records the accepted payment and tells the page through PaymentReturned.
        /// </summary>
        public void paymentMade(String reference, decimal approvedAmt, String type)
        {
            Reference = reference;
            ApprovedAmount = approvedAmt;
            Status = StatusType.Accepted;
            if (PaymentReturned != null)
                PaymentReturned(this, new ReferenceArgs(reference, approvedAmt, type));
        }
    }
}
