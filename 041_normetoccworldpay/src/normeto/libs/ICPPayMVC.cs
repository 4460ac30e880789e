using System;

namespace normeto.libs
{
    /// <summary>
    /// Transaction kinds a host can request through IPaymentMaker.
    /// </summary>
    public enum CCTransType
    {
        Sale,
        Return,
        Void,

    }


    public interface IPaymentMaker
    {
        CCTransType getTransType();
        decimal getAmount();
        bool getRequireSignature();
        String getAccount();
        String[] getHeaderText();
        String getAccountHolderName();
        String getAccountHolderAddr();
        String getAccountHolderZip();
        String getCardExpiration();
        String getCardCVV();
        /// <summary>
        /// Called back with the payment reference and the approved amount once a result is
        /// available.
        /// </summary>
        void paymentMade(String reference, decimal approvedAmt);
        int getHandle();
        String getInvoiceID();
        String getEmployeeID();
        DateTime getProcessingDate();
        String getLocation();
        String[] getAdditionalInfo();
    }
}
