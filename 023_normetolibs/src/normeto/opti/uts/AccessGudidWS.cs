/*
 * Builds GET requests for a remote device-identifier XML API, sends them, and turns the replies
 * into typed objects. Each public run...Cmd creates a new ResponseWrapper and passes it to its
 * private ...2 partner. The partner assembles the URL and fills responseStr through
 * sendAndGetResponse. The public method then deserializes responseStr into the wrapper field for
 * that endpoint. The list and snomed requests first fetch a ticket from UmlsCodeFinder.getTicket
 * and fail early if none comes back. Transport failures are recorded in the wrapper instead of
 * being thrown.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using System.Xml.Schema;
using System.Web.Services.Description;

// https://accessgudid.nlm.nih.gov/api
// https://accessgudid.nlm.nih.gov/release_notes/
// https://accessgudid.nlm.nih.gov/developers/api_documentation/
// https://accessgudid.nlm.nih.gov/release_notes/FDA_AccessGUDID_Release_Notes_v1dot2.pdf

namespace normeto.opti.uts
{
    public static class AccessGudidWS
    {
        /// <summary>
        /// These path pieces are joined in a fixed order: base, version, then optional segments,
        /// then one endpoint file name. Changing one piece changes every endpoint that appends it.
        /// </summary>
        private static string baseUrl = "https://accessgudid.nlm.nih.gov/api/";
        private static string urlExtension1 = "v1/";
        private static string urlExtension2 = "devices/";
        private static string urlExtension3 = "implantable/";

        private static string listUrlExtension = "list.xml";
        private static string lookupUrlExtension = "lookup.xml";
        private static string parseUrlExtension = "parse_udi.xml";
        private static string snomedUrlExtension = "snomed.xml";

        /// <summary>
        /// Query parameter names, each sent as name=value.
        /// </summary>
        private static string ticketParameter = "ticket";
        private static string pageParameter = "page";
        private static string perPageParameter = "per_page";

        private static string deviceIdentifierParameter = "di";
        private static string uniqueDeviceIdentifierParameter = "udi";

        /// <summary>
        /// Returns true only when a body came back, it deserialized, and it holds at least one
        /// item. An empty page therefore counts as failure even when the HTTP call worked.
        /// responseWrap is never null on return.
        /// </summary>
        public static bool runListCmd(int page, int perPage, out ResponseWrapper responseWrap)
        {
            responseWrap = new ResponseWrapper();

            //populate responseWrap.responseStr
            bool success = runListCmd2(page, perPage, ref responseWrap);
            if (String.IsNullOrEmpty(responseWrap.responseStr)) return false;

            //get list object
            responseWrap.resultCollection = libs.NORMETOAdmin.Deserialize<normeto.libs.AccessGudidWS.List.resultCollection>(responseWrap.responseStr, true);
            if (responseWrap.resultCollection == null || !normeto.opti.utilities.NORMETOArray.NotNullOrEmpty(responseWrap.resultCollection.Items)) return false;

            //was it successful?
            return (responseWrap.resultCollection != null && normeto.opti.utilities.NORMETOArray.NotNullOrEmpty(responseWrap.resultCollection.Items));
        }
        /// <summary>
        /// Without a ticket it returns before any request, which leaves responseStr null so
        /// runListCmd returns false.
        /// </summary>
        private static bool runListCmd2(int page, int perPage, ref ResponseWrapper responseWrap)
        {

            string ticket = normeto.opti.uts.UmlsCodeFinder.getTicket(true);
            if (String.IsNullOrEmpty(ticket)) return false;

            // The page is clamped to at least 1 and perPage to the range 1..100. For example,
            // perPage 250 becomes 100 and perPage 0 becomes 1.
            if (page < 1) page = 1;
            if (perPage < 1) perPage = 1; else if (perPage > 100) perPage = 100;

            StringBuilder urlSb = new StringBuilder();
            urlSb.Append(baseUrl);
            urlSb.Append(urlExtension1);
            urlSb.Append(urlExtension2);
            urlSb.Append(urlExtension3);
            urlSb.Append(listUrlExtension);
            urlSb.Append("?");

            System.Collections.Generic.List<string> parameterList = new System.Collections.Generic.List<string>();
            if (!String.IsNullOrEmpty(ticket)) parameterList.Add(ticketParameter + "=" + ticket);
            parameterList.Add(pageParameter + "=" + page.ToString());
            parameterList.Add(perPageParameter + "=" + perPage.ToString());
            addParameters(urlSb, parameterList);

            bool success = sendAndGetResponse(urlSb.ToString(), ref responseWrap);

            return success;
        }

        /// <summary>
        /// Returns true when the reply deserializes into a non-null gudid. Set
        /// dontPercentEncodeParam when the identifier is already encoded, because
        /// Uri.EscapeDataString would turn each '%' into "%25".
        /// </summary>
        public static bool runLookupCmd(string deviceIdentifer, string uniqueDeviceIdentifier, bool dontPercentEncodeParam, 
            out ResponseWrapper responseWrap)
        {
            responseWrap = new ResponseWrapper();

            //populate responseWrap.responseStr
            bool success = runLookupCmd2(deviceIdentifer, uniqueDeviceIdentifier, dontPercentEncodeParam, ref responseWrap);
            if (String.IsNullOrEmpty(responseWrap.responseStr)) return false;

            //get list object
            responseWrap.gudid = libs.NORMETOAdmin.Deserialize<normeto.libs.AccessGudidWS.Lookup.gudid>(responseWrap.responseStr, true);

            //was it successful?
            return (responseWrap.gudid != null);
        }
        private static bool runLookupCmd2(string deviceIdentifer, string uniqueDeviceIdentifier, bool dontPercentEncodeParam,
            ref ResponseWrapper responseWrap)
        {
            // At least one identifier is required, otherwise no request is made.
            if (String.IsNullOrEmpty(deviceIdentifer) && String.IsNullOrEmpty(uniqueDeviceIdentifier)) return false;
            
            StringBuilder urlSb = new StringBuilder();
            urlSb.Append(baseUrl);
            urlSb.Append(urlExtension1);
            urlSb.Append(urlExtension2);
            urlSb.Append(lookupUrlExtension);
            urlSb.Append("?");

            System.Collections.Generic.List<string> parameterList = new System.Collections.Generic.List<string>();
            // When both identifiers are given, only di is sent, because the udi branch is an
            // else-if.
            if (!String.IsNullOrEmpty(deviceIdentifer))
            {
                StringBuilder paramSb = new StringBuilder();
                paramSb.Append(deviceIdentifierParameter + "=");
                if (dontPercentEncodeParam) paramSb.Append(deviceIdentifer);
                else paramSb.Append(Uri.EscapeDataString(deviceIdentifer));
                parameterList.Add(paramSb.ToString());
            }
            else if (!String.IsNullOrEmpty(uniqueDeviceIdentifier))
            {
                StringBuilder paramSb = new StringBuilder();
                paramSb.Append(uniqueDeviceIdentifierParameter + "=");
                if (dontPercentEncodeParam) paramSb.Append(uniqueDeviceIdentifier);
                else paramSb.Append(Uri.EscapeDataString(uniqueDeviceIdentifier));
                parameterList.Add(paramSb.ToString());
            }
            addParameters(urlSb, parameterList);

            bool success = sendAndGetResponse(urlSb.ToString(), ref responseWrap);

            return success;
        }

        /// <summary>
        /// Unlike the other commands, deserialization is attempted whatever the transport result
        /// was. The returned bool reflects only whether a non-empty body arrived, so result can be
        /// null even when this returns true.
        /// </summary>
        public static bool runParseCmd(string uniqueDeviceIdentifier, bool dontPercentEncodeParam, out ResponseWrapper responseWrap)
        {
            responseWrap = new ResponseWrapper();
            if (String.IsNullOrEmpty(uniqueDeviceIdentifier)) return false;

            //populate responseWrap.responseStr
            bool success = runParseCmd2(uniqueDeviceIdentifier, dontPercentEncodeParam, ref responseWrap);

            //get list object
            responseWrap.result = libs.NORMETOAdmin.Deserialize<normeto.libs.AccessGudidWS.Parse.result>(responseWrap.responseStr,true);

            //was it successful?
            return success;
        }
        private static bool runParseCmd2(string uniqueDeviceIdentifier, bool dontPercentEncodeParam,
            ref ResponseWrapper responseWrap)
        {
            if (String.IsNullOrEmpty(uniqueDeviceIdentifier)) return false;

            StringBuilder urlSb = new StringBuilder();
            urlSb.Append(baseUrl);
            urlSb.Append(urlExtension1);
            // The parse endpoint sits directly under the version segment, with no devices segment.
            urlSb.Append(parseUrlExtension);
            urlSb.Append("?");

            System.Collections.Generic.List<string> parameterList = new System.Collections.Generic.List<string>();
            StringBuilder paramSb = new StringBuilder();
            paramSb.Append(uniqueDeviceIdentifierParameter + "=");
            if (dontPercentEncodeParam) paramSb.Append(uniqueDeviceIdentifier);
            else paramSb.Append(Uri.EscapeDataString(uniqueDeviceIdentifier));
            parameterList.Add(paramSb.ToString());

            addParameters(urlSb, parameterList);

            bool success = sendAndGetResponse(urlSb.ToString(), ref responseWrap);

            return success;
        }

        public static void test()
        {
        }

        /// <summary>
        /// Follows the same flow as runLookupCmd but adds a ticket. Returns true when the reply
        /// deserializes into a non-null snomed object.
        /// </summary>
        public static bool runSnomedCmd(string deviceIdentifer, string uniqueDeviceIdentifier, bool dontPercentEncodeParam,
            out ResponseWrapper responseWrap)
        {
            responseWrap = new ResponseWrapper();

            //populate responseWrap.responseStr
            bool success = runSnomedCmd2(deviceIdentifer, uniqueDeviceIdentifier, dontPercentEncodeParam, ref responseWrap);
            if (String.IsNullOrEmpty(responseWrap.responseStr)) return false;

            //get list object
            responseWrap.snomed = libs.NORMETOAdmin.Deserialize<normeto.libs.AccessGudidWS.Snomed.snomed>(responseWrap.responseStr, true);

            //was it successful?
            return (responseWrap.snomed != null);
        }
        private static bool runSnomedCmd2(string deviceIdentifer, string uniqueDeviceIdentifier, bool dontPercentEncodeParam,
            ref ResponseWrapper responseWrap)
        {
            // Identifiers are checked before the ticket, so a call with neither one makes no
            // ticket request.
            if (String.IsNullOrEmpty(deviceIdentifer) && String.IsNullOrEmpty(uniqueDeviceIdentifier)) return false;

            string ticket = normeto.opti.uts.UmlsCodeFinder.getTicket(true);
            if (String.IsNullOrEmpty(ticket)) return false;

            StringBuilder urlSb = new StringBuilder();
            urlSb.Append(baseUrl);
            urlSb.Append(urlExtension1);
            urlSb.Append(urlExtension2);
            urlSb.Append(snomedUrlExtension);
            urlSb.Append("?");

            System.Collections.Generic.List<string> parameterList = new System.Collections.Generic.List<string>();
            if (!String.IsNullOrEmpty(ticket)) parameterList.Add(ticketParameter + "=" + ticket);
            // As in lookup, di takes precedence over udi when both are present.
            if (!String.IsNullOrEmpty(deviceIdentifer))
            {
                StringBuilder paramSb = new StringBuilder();
                paramSb.Append(deviceIdentifierParameter + "=");
                if (dontPercentEncodeParam) paramSb.Append(deviceIdentifer);
                else paramSb.Append(Uri.EscapeDataString(deviceIdentifer));
                parameterList.Add(paramSb.ToString());
            }
            else if (!String.IsNullOrEmpty(uniqueDeviceIdentifier))
            {
                StringBuilder paramSb = new StringBuilder();
                paramSb.Append(uniqueDeviceIdentifierParameter + "=");
                if (dontPercentEncodeParam) paramSb.Append(uniqueDeviceIdentifier);
                else paramSb.Append(Uri.EscapeDataString(uniqueDeviceIdentifier));
                parameterList.Add(paramSb.ToString());
            }
            addParameters(urlSb, parameterList);

            bool success = sendAndGetResponse(urlSb.ToString(), ref responseWrap);

            return success;
        }

        /// <summary>
        /// Returns true only when a non-empty body was read, with its newlines removed before
        /// storing. A WebException that carries a response has that error body copied into
        /// errResponseStr; a failure while reading it is ignored. A WebException with no response
        /// at all sets connectionError. Any other exception returns false and records nothing.
        /// </summary>
        private static bool sendAndGetResponse(string url, ref ResponseWrapper responseWrap)
        {
            if (responseWrap == null) responseWrap = new ResponseWrapper();
            HttpWebRequest httpWReq = null;
            HttpWebResponse httpWRes = null;

            try
            {
                httpWReq = (HttpWebRequest)WebRequest.Create(url);
                httpWReq.Method = "GET";
                // HttpWebRequest.GetResponse throws a WebException for non-success status codes
                // such as 404. That is why error bodies are read in the catch block below.
                httpWRes = (HttpWebResponse)httpWReq.GetResponse();

                System.IO.StreamReader sr = new System.IO.StreamReader(httpWRes.GetResponseStream());
                responseWrap.responseStr = sr.ReadToEnd();
                responseWrap.responseStr = normeto.opti.utilities.NORMETOString.removeNewLinesInXmlStr(responseWrap.responseStr);
                sr.Close();

                return !String.IsNullOrEmpty(responseWrap.responseStr);
            }
            catch (System.Net.WebException ex)
            {
                if (ex.Response != null)
                {
                    try
                    {
                        System.IO.StreamReader sr = new System.IO.StreamReader(ex.Response.GetResponseStream());
                        responseWrap.errResponseStr = sr.ReadToEnd();
                        responseWrap.errResponseStr = normeto.opti.utilities.NORMETOString.removeNewLinesInXmlStr(responseWrap.errResponseStr);
                    }
                    catch (Exception exx) { }
                }
                else
                {
                    responseWrap.connectionError = true;
                }
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Joins the parameters with '&amp;' and puts no separator before the first one, since the
        /// caller has already appended "?". Example: ["ticket=T","page=2"] becomes
        /// "ticket=T&amp;page=2". A null builder or an empty list appends nothing, so the URL is
        /// left ending in "?".
        /// </summary>
        private static void addParameters(StringBuilder urlSb, System.Collections.Generic.List<string> parameterList)
        {
            if (urlSb == null || !normeto.opti.utilities.ValneVo.NotNullOrEmpty(parameterList)) return;
            for (int i = 0; i < parameterList.Count; i++)
            {
                string str = parameterList[i];
                if (i != 0) urlSb.Append("&");
                urlSb.Append(str);
            }
        }

        /// <summary>
        /// A mutable result holder with public fields that are set directly. Each run...Cmd fills
        /// only the typed field for its own endpoint, next to the raw and error text.
        /// </summary>
        public class ResponseWrapper
        {
            public bool success;
            public bool connectionError;
            public string responseStr;
            public string errResponseStr;

            public normeto.libs.AccessGudidWS.List.resultCollection resultCollection;
            public normeto.libs.AccessGudidWS.Lookup.gudid gudid;
            public normeto.libs.AccessGudidWS.Parse.result result;
            public normeto.libs.AccessGudidWS.Snomed.snomed snomed;
        }
    }
}
