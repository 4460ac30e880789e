/*
 * Builds configured client proxies for four web services. Each getter creates a proxy, installs a
 * server certificate check, attaches a client certificate loaded from embedded resources, and sets
 * a username token under a username-over-transport policy. getURL picks between two endpoint
 * addresses stored as resources. All getters reassign the same static validation callback,
 * verifyTrustStore, so it governs every HTTPS connection in the process.
 */
using System;
using System.Web.Services;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Web.Services3.Security.Tokens;
using Microsoft.Web.Services3.Design;
using System.Security.Cryptography;
using System.Net.Security;

namespace PelleTix
{
    public class BrarevoWS
    {
        /// <summary>
        /// Returns the testing address when test is true, otherwise the production address. Nothing
        /// here applies it to a proxy.
        /// </summary>
        public static String getURL(Boolean test)
        {
            if (test)
                return Properties.Resources.TestingURL;
            else
                return Properties.Resources.ProductionURL;
        }

        public static PMSyncService getPMSyncService(String user, String password)
        {
            PMSyncService service = new PMSyncService();

            // ServerCertificateValidationCallback is static, so this affects all outgoing TLS
            // connections in the AppDomain, not just this proxy.
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
               new System.Net.Security.RemoteCertificateValidationCallback(verifyTrustStore);

            // Unlike in the other getters, a CryptographicException thrown while loading the
            // certificate is not caught here and reaches the caller.
            X509Certificate2 x509 = new X509Certificate2(Properties.Resources.test_rallatix_com, Properties.Resources.testCertPass);
            service.ClientCertificates.Add(x509);
            service.SetClientCredential<UsernameToken>(new UsernameToken(user, password, PasswordOption.SendPlainText));
            service.SetPolicy(new Policy(new UsernameOverTransportAssertion()));
            // Timeout is in milliseconds, so 360000 is six minutes. Only this proxy sets it; the
            // others keep their default.
            service.Timeout = 360000;

            return service;
        }

        public static PMInOutService.PMInOutService getPMInOutService(String user, String password)
        {
            PMInOutService.PMInOutService service = new PMInOutService.PMInOutService();

            // If the certificate cannot be loaded, the catch keeps only the message. The proxy is
            // still returned without a client certificate.
            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback =
                new System.Net.Security.RemoteCertificateValidationCallback(verifyTrustStore);

                X509Certificate2 x509 = new X509Certificate2(Properties.Resources.test_rallatix_com, Properties.Resources.testCertPass);
                service.ClientCertificates.Add(x509);
            }
            catch (CryptographicException e)
            {
                String msg = e.Message;
            }
            // Credentials and policy are set outside the try, so they apply even when the
            // certificate step failed.
            service.SetClientCredential<UsernameToken>(new UsernameToken(user, password, PasswordOption.SendPlainText));
            service.SetPolicy(new Policy(new UsernameOverTransportAssertion()));

            return service;
        }

        /// <summary>
        /// Same construction as getPMInOutService, including the catch on CryptographicException.
        /// </summary>
        public static PMService.PMService getPMService(String user, String password)
        {
            PMService.PMService service = new PMService.PMService();

            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback =
                new System.Net.Security.RemoteCertificateValidationCallback(verifyTrustStore);

                X509Certificate2 x509 = new X509Certificate2(Properties.Resources.test_rallatix_com, Properties.Resources.testCertPass);
                service.ClientCertificates.Add(x509);
            }
            catch (CryptographicException e)
            {
                String msg = e.Message;
            }
            service.SetClientCredential<UsernameToken>(new UsernameToken(user, password, PasswordOption.SendPlainText));
            service.SetPolicy(new Policy(new UsernameOverTransportAssertion()));

            return service;
        }

        /// <summary>
        /// Same construction as getPMInOutService.
        /// </summary>
        public static PMSearchService.PMSearchService getPMSearchService(String user, String password)
        {
            PMSearchService.PMSearchService service = new PMSearchService.PMSearchService();

            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback =
                new System.Net.Security.RemoteCertificateValidationCallback(verifyTrustStore);

                X509Certificate2 x509 = new X509Certificate2(Properties.Resources.test_rallatix_com, Properties.Resources.testCertPass);
                service.ClientCertificates.Add(x509);
            }
            catch (CryptographicException e)
            {
                String msg = e.Message;
            }
            service.SetClientCredential<UsernameToken>(new UsernameToken(user, password, PasswordOption.SendPlainText));
            service.SetPolicy(new Policy(new UsernameOverTransportAssertion()));

            return service;
        }

        /// <summary>
        /// Accepts a server certificate only when the platform's own validation reported no errors.
        /// A name mismatch, missing certificate or chain error rejects the connection; the sender,
        /// certificate and chain arguments are not inspected.
        /// </summary>
        public static Boolean verifyTrustStore(object o, X509Certificate x, X509Chain c, SslPolicyErrors pe) 
        { 
             return pe == SslPolicyErrors.None;
        }
    }
}
