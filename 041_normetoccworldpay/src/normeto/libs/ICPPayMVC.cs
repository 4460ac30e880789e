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
        /// Called back with the payment reference, the approved amount and the processor type
        /// ("Wpay", "TSYS", "X-Charge", "E-Pay") once a result is available.
        /// </summary>
        void paymentMade(String reference, decimal approvedAmt, String type);
        int getHandle();
        String getInvoiceID();
        String getEmployeeID();
        DateTime getProcessingDate();
        String getLocation();
        String[] getAdditionalInfo();
    }
}
