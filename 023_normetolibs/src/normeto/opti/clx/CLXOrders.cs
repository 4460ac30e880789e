// Stand-in for the CLX web-service client (orders and catalogue), which is not in this checkout:
// its service address and messages are unknown here, so it refuses every call.
using System;
using System.ComponentModel;
using normeto.libs;

namespace normeto.opti.clx
{
    public static class CLXOrders
    {
        private const string Refusal = "The CLX web service client is not part of this build.";

        /// <summary>
        /// Sends one order and gives back CLX's reply as xml (a CLXResponse). Here the reply always
        /// carries an error, so the order stays batched.
        /// </summary>
        public static string sendOrder(CLXRequest request)
        {
            CLXResponse response = new CLXResponse();
            response.Errors = new CLXResponseErrors();
            response.Errors.Error = new string[] { Refusal };
            return NORMETOAdmin.XmlSerializeToString(response);
        }

        /// <summary>
        /// Whether CLX has a newer catalogue for the client id. Here it always fails.
        /// </summary>
        public static bool checkForCatalogUpdate(string clientId)
        {
            throw new NORMETOException("CLX Integration", Refusal);
        }

        /// <summary>
        /// Downloads the client's catalogue into the local catalogue table. Here it always fails.
        /// </summary>
        public static void downloadCatalog(string clientId, NORMETOAdmin admin, BackgroundWorker worker)
        {
            throw new NORMETOException("CLX Integration", Refusal);
        }
    }
}
