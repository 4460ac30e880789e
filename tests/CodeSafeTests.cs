using normeto.libs;
using normeto.opti.codesafe;
using Xunit;

namespace Crystal.Tests
{
    // 049: the CodeSafe switch of a location, saved as the integrations page saves it (saveCodeSafeVars: control "t"
    // of the location as "1", the whole record written under INI_FID_Types.CodeSafe) and read as routing_slip reads
    // it to show its CodeSafe button. The look-ups themselves go to the vendor's SOAP host, fixed in Service2, with
    // no setting that could point them at a stand-in, so they are not run here.
    public class CodeSafeTests
    {
        [Fact]
        public void CodeSafeButtonShowsOnlyForTheLocationSwitchedOn()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            string before = admin.getINIData(NORMETOAdmin.INI_FID_Types.CodeSafe);
            int locid = admin.locid;
            try
            {
                string csxml = CNIcomponent.updateXML(before, "t" + locid, "1");
                csxml = CNIcomponent.updateXML(csxml, "t" + (locid + 1), "0");
                Assert.True(admin.writeINIData(NORMETOAdmin.INI_FID_Types.CodeSafe, csxml));

                string read = admin.getINIData(NORMETOAdmin.INI_FID_Types.CodeSafe);
                Assert.True(CSPanel.getUseCodeSafe(read, locid));
                Assert.False(CSPanel.getUseCodeSafe(read, locid + 1));
            }
            finally { admin.writeINIData(NORMETOAdmin.INI_FID_Types.CodeSafe, before ?? ""); }
        }
    }
}
