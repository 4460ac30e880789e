/*
 * Turns X509 certificates into strings and loads them from PFX files. The raw DER bytes become
 * Base64, and the RSA modulus is cut out of the key's XML export. The two loaders read a PFX with
 * its password, taken either from INI settings or from a text file, and return null on any
 * failure.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace normeto.opti.utilities
{
    public class NORMETOCert
    {
        /// <summary>
        /// Returns null for a null certificate or one without raw bytes; otherwise returns the
        /// Base64 text of the DER encoding.
        /// </summary>
        public static string getCertificatePublicKey(X509Certificate2 cert)
        {
            if (cert == null || !NORMETOArray.NotNullOrEmpty(cert.RawData)) return null;
            return Convert.ToBase64String(cert.RawData);
        }

        public static string getCertificatePrivateKey(X509Certificate2 cert)
        {
            if (cert == null || !cert.HasPrivateKey) return null;

            // ToXmlString(false) exports only the public parameters, and the text between the last
            // <Modulus> and </Modulus> is the Base64 modulus. Example: for
            // <RSAKeyValue><Modulus>ABC</Modulus>, start is 13 and newStart is 22. end is
            // 25-10=15, so the length is 15-13+1=3, which gives ABC.
            string xmlRSAParams = cert.PrivateKey.ToXmlString(false);
            string startStr = "<Modulus>";
            int start = xmlRSAParams.LastIndexOf(startStr);
            string endStr = "</Modulus>";
            int end = xmlRSAParams.LastIndexOf(endStr) - endStr.Length;
            int newStart = start + startStr.Length;
            int newLength = end - start + 1;
            return xmlRSAParams.Substring(newStart, newLength);

        }

        public static X509Certificate2 CreateCertificate()
        {
            //load cert from pfx file
            string pfxFilename = Utilities.getIniValue("SMTPServerSSLCertPFX");
            string pfxPassword = Utilities.getIniValue("SMTPServerSSLCertPass");
            // A missing file, unreadable bytes or a wrong password is printed to the console, and
            // the method returns null.
            try
            {
                var rawData = File.ReadAllBytes(pfxFilename);
                return new X509Certificate2(rawData, pfxPassword);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return null;
        }

       

        public static X509Certificate2 CreateCertificate(string pfxFilename, string txtPasswordFilename)
        {
            //load cert from pfx file
            try
            {
                var rawData = File.ReadAllBytes(pfxFilename);
                var password = File.ReadAllText(txtPasswordFilename);
                // Trim drops surrounding whitespace such as a trailing newline in the text file,
                // which would otherwise become part of the password.
                return new X509Certificate2(rawData, password.Trim());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return null;
        }
    }
}
