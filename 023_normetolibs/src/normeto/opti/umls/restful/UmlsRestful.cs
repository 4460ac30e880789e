using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace normeto.opti.umls.restful
{
    /// <summary>
    /// Gets tickets for the UMLS Terminology Services REST API: a ticket-granting ticket for the API
    /// key, kept until a refresh is forced, and from it one single-use service ticket per call.
    /// </summary>
    public class RestTicketClient
    {
        public static string authUrl = "https://utslogin.nlm.nih.gov/cas/v1/api-key";
        public static string service = "http://umlsks.nlm.nih.gov";

        /// <summary>
        /// The client the program's searches use; null until one is set up with a key.
        /// </summary>
        public static RestTicketClient MainRestTicketClient { get; set; }

        private readonly string apiKey;
        private readonly object lockObj = new object();
        private string tgtUrl;

        public RestTicketClient(string apiKey)
        {
            this.apiKey = apiKey;
        }

        /// <summary>
        /// A service ticket. forceRefresh asks for a new ticket-granting ticket first. Web errors are
        /// thrown.
        /// </summary>
        public string getToken(bool forceRefresh)
        {
            lock (lockObj)
            {
                if (forceRefresh || tgtUrl == null)
                {
                    HttpWebResponse resp;
                    string body = WebUtil.post(authUrl, "apikey=" + Uri.EscapeDataString(apiKey ?? ""), out resp);
                    tgtUrl = resp.Headers[HttpResponseHeader.Location];
                    if (string.IsNullOrEmpty(tgtUrl))
                    {
                        // The reply is a form whose action is the ticket-granting ticket's address.
                        int i = body.IndexOf("action=\"", StringComparison.OrdinalIgnoreCase);
                        if (i < 0) throw new Exception("No ticket-granting ticket in the reply");
                        i += 8;
                        tgtUrl = body.Substring(i, body.IndexOf('"', i) - i);
                    }
                }
                HttpWebResponse resp2;
                return WebUtil.post(tgtUrl, "service=" + Uri.EscapeDataString(service), out resp2).Trim();
            }
        }
    }

    internal static class WebUtil
    {
        public static string post(string url, string form, out HttpWebResponse response)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.AllowAutoRedirect = false;
            byte[] data = Encoding.UTF8.GetBytes(form);
            using (Stream s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            response = (HttpWebResponse)req.GetResponse();
            using (StreamReader r = new StreamReader(response.GetResponseStream())) return r.ReadToEnd();
        }

        public static JObject getJson(string url)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";
            req.Accept = "application/json";
            using (WebResponse resp = req.GetResponse())
            using (StreamReader r = new StreamReader(resp.GetResponseStream()))
                return JObject.Parse(r.ReadToEnd());
        }

        public static string query(params string[] nameValues)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
            {
                if (nameValues[i + 1] == null) continue;
                sb.Append(sb.Length == 0 ? "?" : "&").Append(nameValues[i]).Append('=').Append(Uri.EscapeDataString(nameValues[i + 1]));
            }
            return sb.ToString();
        }
    }
}

namespace normeto.opti.umls.restful.classes
{
    /// <summary>
    /// One hit of a UMLS search: its id (a CUI, or the source code when codes are asked for), its
    /// name and the source vocabulary.
    /// </summary>
    public class ResultElement
    {
        public string Ui { get; set; }
        public string Name { get; set; }
        public string RootSource { get; set; }
        public string Uri { get; set; }
    }
}

namespace normeto.opti.umls.restful.search
{
    using normeto.opti.umls.restful.classes;

    public static class SearchTerms
    {
        public static string url = "https://uts-ws.nlm.nih.gov/rest/search/";

        /// <summary>
        /// Searches UMLS (version null: the current release) and gathers the hits of pages
        /// startPage to startPage + pageCount - 1, pageSize hits a page; it stops early at an empty
        /// page or the "NO RESULTS" marker. Web errors are thrown.
        /// </summary>
        public static List<ResultElement> SearchTerm(string ticket, string version, string searchString, string inputType,
            string searchType, List<string> sabs, string returnIdType, int startPage, int pageCount, int pageSize)
        {
            List<ResultElement> results = new List<ResultElement>();
            for (int page = startPage; page < startPage + pageCount; page++)
            {
                JObject json = WebUtil.getJson(url + (string.IsNullOrEmpty(version) ? "current" : version) + WebUtil.query(
                    "string", searchString, "inputType", inputType, "searchType", searchType,
                    "sabs", sabs == null || sabs.Count == 0 ? null : string.Join(",", sabs), "returnIdType", returnIdType,
                    "pageNumber", page.ToString(), "pageSize", pageSize.ToString(), "ticket", ticket));
                JArray items = json.SelectToken("result.results") as JArray;
                if (items == null || items.Count == 0) break;
                bool none = false;
                foreach (JToken item in items)
                {
                    ResultElement r = new ResultElement();
                    r.Ui = (string)item["ui"];
                    r.Name = (string)item["name"];
                    r.RootSource = (string)item["rootSource"];
                    r.Uri = (string)item["uri"];
                    if (r.Ui == "NONE") { none = true; continue; }
                    results.Add(r);
                }
                if (none) break;
            }
            return results;
        }
    }
}

namespace normeto.opti.umls.restful
{
    /// <summary>
    /// The RxNav (RxNorm) REST calls and their data.
    /// </summary>
    public static class RxNorm
    {
        /// <summary>
        /// One property of an RxNorm concept: its category, name and value.
        /// </summary>
        public class Propconcept
        {
            public string propCategory;
            public string propName;
            public string propValue;
        }

        /// <summary>
        /// Calls of the RxNav REST service. Web errors are thrown.
        /// </summary>
        public static class WebService
        {
            public static string url = "https://rxnav.nlm.nih.gov/REST/";

            public static string[] getPropNames()
            {
                JObject json = WebUtil.getJson(url + "propnames.json");
                JArray names = json.SelectToken("propNameList.propName") as JArray;
                return names == null ? new string[0] : names.ToObject<string[]>();
            }

            /// <summary>
            /// The properties of the concept in the given categories ("ALL" for every one).
            /// </summary>
            public static Propconcept[] getAllProperties(string rxcui, string[] props)
            {
                JObject json = WebUtil.getJson(url + "rxcui/" + Uri.EscapeDataString(rxcui ?? "") + "/allProperties.json"
                    + WebUtil.query("prop", props == null ? null : string.Join(" ", props)));
                JArray concepts = json.SelectToken("propConceptGroup.propConcept") as JArray;
                return concepts == null ? new Propconcept[0] : concepts.ToObject<Propconcept[]>();
            }
        }
}
}
