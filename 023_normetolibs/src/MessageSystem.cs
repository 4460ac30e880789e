using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace normeto.libs
{
    /// <summary>
    /// Sends HL7 messages to the Kentucky HIE through its partner web service
    /// (PartnerHIEService_SampleData, SOAP 1.2), signed in with the practice's client certificate
    /// and key. The service's address is the proxy's unless url is set.
    /// </summary>
    public static class MessageSystem
    {
        public static string url = null;
        /// <summary>
        /// The client certificate with its key (PKCS #12), installed by installCertAndKey.
        /// </summary>
        public static string certFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "khie.pfx");
        public static string certPassword = null;
        public const string messageSystemName = "HL7";

        private static readonly object lockObj = new object();
        private static X509Certificate2 clientCert = null;

        /// <summary>
        /// The service's reply, or the exception that stopped the send.
        /// </summary>
        public class Output
        {
            public string response;
            public Exception exception;
        }

        /// <summary>
        /// Never null: a failure is handed back in exception.
        /// </summary>
        public static Output sendMessage(string message, string businessName, string partnerLocationId, string npi, string messageType)
        {
            Output output = new Output();
            try
            {
                using (PartnerHIEService_SampleData.PartnerHIEService_SampleData service = new PartnerHIEService_SampleData.PartnerHIEService_SampleData())
                {
                    if (!string.IsNullOrEmpty(url)) service.Url = url;
                    lock (lockObj)
                    {
                        if (clientCert != null) service.ClientCertificates.Add(clientCert);
                    }
                    output.response = service.SendHIEMessage(null, partnerLocationId, npi, npi, null, businessName,
                        messageSystemName, messageType, message);
                }
            }
            catch (Exception ex)
            {
                output.exception = ex;
            }
            return output;
        }

        /// <summary>
        /// Loads the client certificate and key from certFilePath and puts them in the current
        /// user's personal store; later sends present it. Throws when the file is missing or can't
        /// be read.
        /// </summary>
        public static void installCertAndKey()
        {
            X509Certificate2 cert = new X509Certificate2(certFilePath, certPassword,
                X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.UserKeySet);
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            try { store.Add(cert); }
            finally { store.Close(); }
            lock (lockObj) clientCert = cert;
        }
    }
}
