using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 069: an address typed into a form's fields checked by the USPS validator (USPSValidator.validateAddress, as its
    // Validate button does) against a Web Tools stand-in on 127.0.0.1 (the
    // MAX.USPS Url setting): the ZIP is sent, the service's address is offered in the validator dialog, Save & Close
    // writes it back title-cased (Cap1st), with the ZIP+4 joined into the ZIP field when there is no ZIP+4 field.
    public class AddressValidationTests
    {
        [Fact]
        public void ServiceAddressIsWrittenBackIntoTheFields()
        {
            string reply = "<?xml version=\"1.0\"?><AddressValidateResponse><Address ID=\"0\"><Address2>1600 PENNSYLVANIA AVE NW</Address2>" +
                "<City>WASHINGTON</City><State>DC</State><Zip5>20500</Zip5><Zip4>0005</Zip4></Address></AddressValidateResponse>";
            string urlBefore = MAX.USPS.USPSManager.Url;
            Form form = new Form();
            TextBox addr1 = new TextBox { Text = "1600 penn ave" }, addr2 = new TextBox(), city = new TextBox(), state = new TextBox(), zip = new TextBox { Text = "20500" };
            form.Controls.AddRange(new Control[] { addr1, addr2, city, state, zip, new Button() });
            List<string> shown = new List<string>();
            EventHandler user = (s, e) =>
            {
                foreach (CustomMessageBox box in Application.OpenForms.OfType<CustomMessageBox>().ToList()) { shown.Add(box.Text); box.Close(); }
                USPSValidatorForm dlg = Application.OpenForms.OfType<USPSValidatorForm>().FirstOrDefault();
                if (dlg != null && dlg.Visible) ((Button)dlg.Controls.Find("saveAndCloseBtn", true).Single()).PerformClick();
            };
            using (LocalHttpHost usps = new LocalHttpHost(r => LocalHttpHost.Reply(200, "text/xml", reply)))
            {
                try
                {
                    MAX.USPS.USPSManager.Url = usps.Url + "ShippingAPI.dll";
                    USPSValidator validator = new USPSValidator(USPSValidator.Type.Address, new Control[] { addr1, addr2, city, state, zip },
                        USPSValidator.ValidateButtonVisible.YesCap1st, USPSValidator.AutoValidateType.None);
                    Application.Idle += user;
                    validator.validateAddress(true, addr1);
                }
                finally
                {
                    Application.Idle -= user;
                    MAX.USPS.USPSManager.Url = urlBefore;
                    form.Dispose();
                }
                Assert.Empty(shown);
                string sent = HttpUtility.ParseQueryString(usps.Requests.Single().Target.Substring(usps.Requests[0].Target.IndexOf('?')))["XML"];
                Assert.Contains("<Zip5>20500</Zip5>", sent);
                Assert.Contains("<Address1>1600 penn ave</Address1>", sent);
            }
            Assert.Equal("1600 Pennsylvania Ave Nw", addr1.Text);
            Assert.Equal("Washington", city.Text);
            Assert.Equal("DC", state.Text);
            Assert.Equal("20500-0005", zip.Text);
        }
    }
}
