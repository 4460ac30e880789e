/*
 * Runs a UMLS description search through UmlsCodeFinder against a local HTTP listener that answers
 * in the UTS search JSON form, then checks both the query the finder sent and the codes it passed
 * to its callback. The search address is a public static on SearchTerms, so it is swapped for the
 * local one and put back in finally. The callback arrives on another thread, so a ManualResetEvent
 * makes the test wait for it, up to thirty seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using normeto.opti.uts;
using Xunit;

namespace Crystal.Tests
{
    // 023/009: the code finder's UMLS search (UmlsCodeFinder.getCodesMatchingAsync, as CodeFinderPage calls it), the UTS
    // search address pointing at a stand-in service on 127.0.0.1 that answers in the UTS REST JSON form.
    public class UmlsCodeFinderTests
    {
        [Fact]
        public void DescriptionSearchListsTheServicesCodes()
        {
            // Binding to port 0 lets the system choose a free port, and the listener is stopped at
            // once so the HttpListener can claim that same port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var uts = new HttpListener();
            uts.Prefixes.Add("http://127.0.0.1:" + port + "/rest/search/");
            uts.Start();
            string query = null;
            new Thread(() =>
            {
                try
                {
                    // Requests are served until uts.Stop in finally makes GetContext throw, and
                    // the empty catch then ends the background thread quietly.
                    while (true)
                    {
                        HttpListenerContext ctx = uts.GetContext();
                        // The unescaped query of the last request is kept so the asserts can
                        // compare plain text such as the comma-separated sabs list.
                        query = Uri.UnescapeDataString(ctx.Request.Url.Query);
                        // UTS ends a search with a NONE / NO RESULTS hit.
                        byte[] body = Encoding.UTF8.GetBytes("{\"pageSize\":1000,\"pageNumber\":1,\"result\":{\"classType\":\"searchResults\",\"results\":[" +
                            "{\"ui\":\"H40.11\",\"rootSource\":\"ICD10CM\",\"uri\":\"\",\"name\":\"Primary open-angle glaucoma\"}," +
                            "{\"ui\":\"77075001\",\"rootSource\":\"SNOMEDCT_US\",\"uri\":\"\",\"name\":\"Primary open angle glaucoma\"}," +
                            "{\"ui\":\"NONE\",\"name\":\"NO RESULTS\"}]}}");
                        ctx.Response.ContentType = "application/json";
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();

            string url = normeto.opti.umls.restful.search.SearchTerms.url;
            normeto.opti.umls.restful.search.SearchTerms.url = "http://127.0.0.1:" + port + "/rest/search/";
            try
            {
                var done = new ManualResetEvent(false);
                List<normeto.libs.Code> codes = null;
                new UmlsCodeFinder().getCodesMatchingAsync((s, e) => { codes = e.wrap.codes; done.Set(); }, "glaucoma",
                    UmlsCodeFinder.SearchType.DescriptionSearch, new List<UmlsCodeFinder.CodeSystems> { UmlsCodeFinder.CodeSystems.ICD10CM, UmlsCodeFinder.CodeSystems.SNOMED_CT });
                Assert.True(done.WaitOne(30000));

                // These three checks show that a description search sends the term as string, uses
                // the words search type and joins the chosen code systems under their UTS source
                // names.
                Assert.Contains("string=glaucoma", query);
                Assert.Contains("searchType=words", query);
                Assert.Contains("sabs=ICD10CM,SNOMEDCT_US", query);
                // The NONE / NO RESULTS entry is dropped, and the SNOMED code comes first although
                // the reply listed the ICD-10-CM one first, so the finder orders what it receives.
                Assert.Equal(new[] { "77075001", "H40.11" }, codes.Select(c => c.CodeStr).ToArray());
                Assert.Equal("Primary open-angle glaucoma", codes.Single(c => c.CodeSystem == "ICD10CM").Description);
            }
            finally
            {
                normeto.opti.umls.restful.search.SearchTerms.url = url;
                uts.Stop();
            }
        }
    }
}
