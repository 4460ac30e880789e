using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using File = System.IO.File;
using normeto.libs;
using normeto.opti.billflash;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 020: BillFlash remittances fetched as the past-due report's Remit button does (repPage_pd button11_Click_1):
    // user, key and biller id read from the integrations page's saved settings (tags a, b, d), the list asked of
    // the service (a stand-in on 127.0.0.1 that answers with the payment the test gives it), each entry read for
    // the account, amount and payment type the page posts.
    public class BillFlashTests
    {
        [Fact]
        public void RemittancesAreFetchedWithTheSavedBillerSettings()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            string before = admin.readINIString(NORMETOAdmin.INI_FID_Types.BillFlash);
            string answer = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<PaymentAPIReturnObject><Status>1</Status><Description>Successful</Description>" +
                "<Data><PaymentAPIRetValue><Amount>42.50</Amount><Date>2026-12-01</Date><AccountNo>1207</AccountNo>" +
                "<InternalMemo>web</InternalMemo><TransactionType>Credit</TransactionType><MaskedActNum>XXXX4242</MaskedActNum></PaymentAPIRetValue></Data>" +
                "</PaymentAPIReturnObject>";
            using (LocalWebService bf = new LocalWebService("https://billflash.com/", (LocalWebService.Request r, out int status) => { status = 200; return answer; }))
            {
                try
                {
                    // Saved as the integrations page's Save button writes them.
                    admin.writeINIData(NORMETOAdmin.INI_FID_Types.BillFlash, CNIcomponent.makexml("clinic", "a") + CNIcomponent.makexml("k3y", "b") +
                        CNIcomponent.makexml(false, "c") + CNIcomponent.makexml("B77", "d"));
                    string settings = admin.readINIString(NORMETOAdmin.INI_FID_Types.BillFlash);
                    List<string> remits = BillFlash.getBillFlashRemit(CNIcomponent.getStrFromXML(settings, "a"),
                        CNIcomponent.getStrFromXML(settings, "b"), CNIcomponent.getStrFromXML(settings, "d"));

                    var sent = bf.Requests[0].Form;
                    Assert.Equal("/BillflashAPI.asmx/Process", bf.Requests[0].Path);
                    Assert.Equal(new[] { "clinic", "k3y", "B77", "BillerRemitList" }, new[] { sent["username"], sent["password"], sent["billerid"], sent["action"] });
                    Assert.Single(remits);
                    Assert.Equal(1207, CNIcomponent.getIntFromXML(remits[0], "AccountNo"));
                    Assert.Equal(4250L, CNIcomponent.getMoneyFromXML(remits[0], "Amount"));
                    Assert.Equal("Credit", CNIcomponent.getStrFromXML(remits[0], "TransactionType", true));
                }
                finally { admin.writeINIData(NORMETOAdmin.INI_FID_Types.BillFlash, before ?? ""); }
            }
        }

        [Fact]
        public void PastDueStatementFileIsUploadedUnderItsName()
        {
            // The past-due report's BillFlash upload (saveFile, saveFileType.billflash): the written file sent with the
            // saved user and password, the service's answer shown in a box (closed here as a user would).
            string file = Path.Combine(Path.GetTempPath(), "pastdue" + System.Guid.NewGuid().ToString("N").Substring(0, 6) + ".csv");
            File.WriteAllText(file, "acct,name,balance\r\n1207,Ada Lovelace,42.50\r\n");
            List<string> shown = new List<string>();
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (CustomMessageBox box in Application.OpenForms.OfType<CustomMessageBox>().ToList())
                {
                    shown.Add(box.Text + ": " + box.Controls[0].Controls[0].Text);
                    box.Close();
                }
            };
            closer.Start();
            using (LocalWebService bf = new LocalWebService("https://billflash.com/", (LocalWebService.Request r, out int status) =>
            {
                status = 200;
                return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<string xmlns=\"http://billflash.com/\">File received</string>";
            }))
            {
                try
                {
                    Assert.True(BillFlash.uploadDoc("clinic", "k3y", file));
                    var sent = bf.Requests.Single().Form;
                    Assert.Equal("/BillflashAPI.asmx/Upload", bf.Requests[0].Path);
                    Assert.Equal(new[] { "clinic", "k3y", Path.GetFileName(file), File.ReadAllText(file) },
                        new[] { sent["username"], sent["password"], sent["filename"], sent["fileContents"] });
                    Assert.Equal(new[] { "Response: File received" }, shown);
                }
                finally { closer.Dispose(); File.Delete(file); }
            }
        }

        [Fact]
        public void AnUnsuccessfulAnswerReadsAsRejectedCredentials()
        {
            // The page takes a null list as wrong user name or key.
            using (LocalWebService bf = new LocalWebService("https://billflash.com/", (LocalWebService.Request r, out int status) =>
            {
                status = 200;
                return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<PaymentAPIReturnObject><Status>0</Status><Description>Invalid login</Description><Data /></PaymentAPIReturnObject>";
            }))
                Assert.Null(BillFlash.getBillFlashRemit("clinic", "wrong", "B77"));
        }
    }
}
