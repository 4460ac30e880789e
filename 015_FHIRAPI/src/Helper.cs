/*
 * Sends a JSON body by HTTP POST with basic authentication and returns the response body as text.
 * DoPOST builds the Authorization value with GenerateBasicAuthHeader, puts it in a header
 * collection and hands it to HTTP_WEB_REQUEST_POST with no cookie container and the
 * application/json content type. Each method passes its exceptions on to the caller.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.IO;
using System.Net;

namespace FHIR_API
{
    public static class Helper
    {
        public static string DoPOST(string PostURL, string inputJSON, string username, string password)
        {
            string response = string.Empty;
            try
            {
                string authorization = GenerateBasicAuthHeader(username, password);
                System.Collections.Specialized.NameValueCollection HeaderCollection = new System.Collections.Specialized.NameValueCollection();
                HeaderCollection.Add("Authorization", authorization);
                response = HTTP_WEB_REQUEST_POST(inputJSON, PostURL, null, HeaderCollection, "application/json");
            }
            catch (Exception)
            {
                throw;
            }
            return response;
        }
        public static string GenerateBasicAuthHeader(string username, string password)
        {
            string Output = "";
            try
            {
                // The user name and password are joined with a colon, turned into ASCII bytes and
                // Base64-encoded, so "a" and "b" give "a:b", then "YTpi", then "Basic YTpi";
                // characters outside ASCII become '?' before encoding.
                Output = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(username + ":" + password));
            }
            catch (Exception)
            {
                throw;
            }

            return Output;
        }
        public static string HTTP_WEB_REQUEST_POST(string inputJSON, string URL, CookieContainer cookie, System.Collections.Specialized.NameValueCollection HeaderCollection,
          string contenttype)
        {
            string result = "";
            try
            {
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(URL);
                // A null container means the request neither sends nor stores cookies.
                req.CookieContainer = cookie;
                req.Method = "POST";
                if (HeaderCollection != null)
                {
                    req.Headers.Add(HeaderCollection);
                }
                req.ContentType = contenttype;

                // Disposing the writer closes the request stream, and this has to happen before
                // GetResponse is called.
                using (var streamWriter = new StreamWriter(req.GetRequestStream()))
                {
                    streamWriter.Write(inputJSON);
                }
                // HttpWebRequest throws a WebException for error status codes, so only a
                // successful response reaches the reader.
                var httpResponse = (HttpWebResponse)req.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    result = streamReader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

    }
}
