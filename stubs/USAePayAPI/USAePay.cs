// Stand-in for the USAePay gateway client: it reaches no gateway, so every Sale, AuthOnly and Refund fails
// with an error code and message, as the real client does when the gateway cannot be reached.
namespace USAePayAPI
{
    public class USAePay
    {
        public bool UseSandbox { get; set; }
        public string GatewayURL { get; set; }
        public string SourceKey { get; set; }
        public string Pin { get; set; }
        public string BillingCity { get; set; }
        public string CardNumber { get; set; }
        public string CardExp { get; set; }
        public string CardHolder { get; set; }
        public string Cvv2 { get; set; }
        public string OrderID { get; set; }
        public decimal Amount { get; set; }
        public string Description { get; set; }

        public string ResultCode { get; private set; }
        public string ResultRefNum { get; private set; }
        public string ErrorCode { get; private set; }
        public string ErrorMesg { get; private set; }
        public string Result { get; private set; }
        public string AuthCode { get; private set; }
        public string AvsResult { get; private set; }
        public string Cvv2Result { get; private set; }

        public bool Sale()
        {
            return Fail();
        }

        public bool AuthOnly()
        {
            return Fail();
        }

        public bool Refund(string refNum)
        {
            return Fail();
        }

        public bool Refund(string refNum, string amount)
        {
            return Fail();
        }

        private bool Fail()
        {
            ResultCode = "E";
            Result = "Error";
            ResultRefNum = null;
            ErrorCode = "00008";
            ErrorMesg = "The payment gateway is not available.";
            return false;
        }
    }
}
