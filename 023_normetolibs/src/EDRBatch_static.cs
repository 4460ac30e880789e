// Stand-in for the EDR order API client, which is not in this checkout: its address and message format are
// unknown here, so nothing is sent or downloaded.
using System;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.libs
{
    public static class EDRBatch_static
    {
        private const string Refusal = "The EDR order service client is not part of this build.";

        /// <summary>
        /// The batch as the JSON the API takes, with the office's PO number and the patient's name.
        /// </summary>
        public static string ConvertXMLToJSON(EDRBatch batch, string poNumber, string patientFirst, string patientLast)
        {
            return Utilities.obj2json(batch);
        }

        /// <summary>
        /// Posts an order and gives back EDR's reply (an EdrRespJSON); null when nothing was sent, as here.
        /// </summary>
        public static string uploadAPI(string json)
        {
            Logger.Write(Refusal);
            return null;
        }

        /// <summary>
        /// Downloads EDR's catalogue; here only says it cannot.
        /// </summary>
        public static void download(bool showMessages)
        {
            Logger.Write(Refusal);
            if (showMessages)
                MessageBox.Show(Refusal, "EDR");
        }
    }

    /// <summary>
    /// EDR's reply to a posted order.
    /// </summary>
    public class EdrRespJSON
    {
        public string status;
        public string orderNumber;

        public bool isAccepted()
        {
            return string.Equals(status, "accepted", StringComparison.OrdinalIgnoreCase);
        }

        public string getOrderNum()
        {
            return orderNumber;
        }
    }
}
