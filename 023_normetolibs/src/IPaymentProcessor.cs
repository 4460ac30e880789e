namespace normeto.libs
{
    using System;

    /// <summary>
    /// A card processor (TSYS, Worldpay, USAePay, X-Charge): takes a payment or a refund for an
    /// IPaymentMaker. Failures are thrown as PaymentException.
    /// </summary>
    public interface IPaymentProcessor
    {
        string makePayment(IPaymentMaker m);
        string makePayment(IPaymentMaker m, string previousReference);
        void giveRefund(IPaymentMaker m, string reference);
        string getGuiString(string reference);
    }

    /// <summary>
    /// A payment that was declined or could not be made; the message is shown to the user.
    /// </summary>
    public class PaymentException : Exception
    {
        public PaymentException() { }

        public PaymentException(string message) : base(message) { }

        public PaymentException(string message, Exception innerException) : base(message, innerException) { }
    }
}
