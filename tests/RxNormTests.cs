using System.Linq;
using normeto.libs.RxNorm;
using Xunit;

namespace Crystal.Tests
{
    // 023/009: an RxNorm look-up as the document browser's CCR medication import makes it (DBManagerService.findRxcuiById:
    // a product's NDC to its RxCUI), the RxNav REST address answered by a stand-in on 127.0.0.1 (tests/LocalWebService).
    public class RxNormTests
    {
        [Fact]
        public void NdcCodeResolvesToItsRxcui()
        {
            using (var rxnav = new LocalWebService("https://rxnav.nlm.nih.gov/REST/", (LocalWebService.Request r, out int status) =>
            {
                status = 200;
                return "{\"idGroup\":{\"idType\":\"NDC\",\"id\":\"00378395105\",\"rxnormId\":[\"197361\"]}}";
            }))
            {
                Assert.Equal(new[] { "197361" }, new DBManagerService().findRxcuiById("NDC", "00378395105"));
                LocalWebService.Request req = rxnav.Requests.Single();
                Assert.Equal("/REST/rxcui.json", req.Path);
                Assert.Equal("idtype=NDC&id=00378395105", req.Query);
            }
        }
    }
}
