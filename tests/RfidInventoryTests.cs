/*
 * Runs the RFID inventory sync end to end against a local HTTPS listener. A throwaway certificate
 * is made with the openssl command line. The process-wide default web proxy and certificate check
 * are then swapped so the sync's requests reach the listener, and the saved service settings are
 * replaced. After the sync the test checks the login body, the cookie and zone sent with the
 * change request, and the item, frame and sync time it leaves behind. The proxy, the validation
 * callback and the settings are shared by the whole process, so each is captured before the try
 * and put back in finally, and the key folder is deleted there too.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Frame = ImportZenvedexUPCCD.Frame;
using normeto.libs;
using File = System.IO.File;
using Xunit;

namespace Crystal.Tests
{
    // 063 RFID frame inventory: the inventory sync of Admin > Inventory (adminPage_inventory -> NORMETOAdmin.syncAims,
    // here unattended, as its prompts flag allows) with the settings the integrations page saves (user, password,
    // zone, last sync): it logs in, asks the service for the changes since the last sync with the login cookie,
    // creates the new tag's frame and active inventory item and stores the sync time. The service's host is fixed
    // in SimplyRfid (https); the machine's web proxy setting sends it to a listener on 127.0.0.1, which answers
    // the tunnel with a certificate made for the test.
    public class RfidInventoryTests
    {
        /// <summary>
        /// Makes a self-signed RSA 2048 certificate that is valid for two days, packs its key and
        /// certificate into a PKCS#12 file protected by the password test, and loads that file. The
        /// PFX uses the older SHA1 and 3DES settings.
        /// </summary>
        private static X509Certificate2 TestCertificate(string dir)
        {
            string key = Path.Combine(dir, "k.pem"), crt = Path.Combine(dir, "c.pem"), pfx = Path.Combine(dir, "c.pfx");
            foreach (string args in new[] {
                "req -x509 -newkey rsa:2048 -nodes -keyout " + key + " -out " + crt + " -days 2 -subj /CN=inventory.framestock.example",
                "pkcs12 -export -out " + pfx + " -inkey " + key + " -in " + crt + " -passout pass:test -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1" })
            {
                // Standard error is redirected and read to the end before WaitForExit, so openssl
                // cannot stall on a full error pipe while the test waits for it.
                Process p = Process.Start(new ProcessStartInfo("openssl", args) { UseShellExecute = false, RedirectStandardError = true });
                p.StandardError.ReadToEnd();
                p.WaitForExit();
            }
            return new X509Certificate2(pfx, "test");
        }

        [Fact]
        public void SyncAddsTheNewTagsFrameAndKeepsTheSyncTime()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            string dir = Path.Combine(Path.GetTempPath(), "tint-rfid-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A fixed prefix plus 12 uppercase hex characters from a new GUID gives each run a tag
            // that is not already stored, so getInventoryItem finds only this run's item.
            string tag = "E2801160" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
            // Random.Next(1, 99999999) returns 1 to 99999998, so the UPC stays 12 digits; a draw
            // of 1234 gives 800000001234.
            long upc = 800000000000L + new Random().Next(1, 99999999);
            // May be null when nothing was saved, which is why finally writes back settingsBefore
            // ?? "".
            string settingsBefore = admin.getThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.simplyrfid, 1);
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            var validation = ServicePointManager.ServerCertificateValidationCallback;
            var host = new LocalHttpHost(r =>
            {
                if (r.Target == "/login-post")
                {
                    // The cookie's Path is the login path, yet the change request is expected to
                    // carry it, so the sync must send the session cookie itself rather than depend
                    // on path matching.
                    r.ReplyHeaders.Add("Set-Cookie: sid=rfid-session; Path=/login-post");
                    return LocalHttpHost.Reply(200, "text/html", "ok");
                }
                if (r.Target == "/optix-inventory-changes")
                    return LocalHttpHost.Reply(200, "application/json", "{\"New\":{\"response\":\"OK\",\"data\":[{\"tag_id\":\"" + tag +
                        "\",\"external_id\":\"" + upc + "\",\"Manufacture\":\"Lindqvist\",\"Collection\":\"Nordic\",\"Model\":\"N-12\",\"Color\":\"Black\"," +
                        "\"Eye\":\"52\",\"dbl\":\"18\",\"temple\":\"140\",\"Wholesale\":\"60.00\",\"Sale\":\"180.00\",\"added\":\"2026-01-05\"}]}}");
                // Any other target gets a 404.
                return LocalHttpHost.Reply(404, "text/html", "");
            }, TestCertificate(dir));
            using (host)
            {
                try
                {
                    WebRequest.DefaultWebProxy = new WebProxy(host.Url);
                    // Every certificate is accepted, because the listener's certificate is
                    // self-made and not trusted by the machine.
                    ServicePointManager.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                    // Field f, the last sync time, starts empty so that the final assertion shows
                    // the sync wrote it.
                    Assert.True(admin.saveThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.simplyrfid, 1,
                        CNIcomponent.makexml("frames@clinic.test", "a") + CNIcomponent.makexml("pw", "b") + CNIcomponent.makexml("Z7", "c") +
                        CNIcomponent.makexml("", "d") + CNIcomponent.makexml("", "e") + CNIcomponent.makexml("", "f")));

                    admin.syncAims(1, false);

                    // Requests[0] must be the login, with a form-encoded body, so the @ in the
                    // user name is sent as %40.
                    Assert.Equal("userId=frames%40clinic.test&password=pw", host.Requests[0].Body);
                    LocalHttpHost.Request changes = host.Requests.Single(r => r.Target == "/optix-inventory-changes");
                    Assert.Equal("sid=rfid-session", changes.Headers["Cookie"]);
                    Assert.Equal("Z7", (string)Newtonsoft.Json.Linq.JObject.Parse(changes.Body)["zone"]);

                    InventoryObject item = admin.getInventoryItem(tag);
                    Assert.Equal(InventoryItemStatus.Active, item.Status);
                    Assert.Equal(upc, item.UpcNum);
                    Frame frame = admin.getAllFrames(false).Single(f => f.UpcNum == upc);
                    Assert.Equal("Lindqvist", frame.manufacturer);
                    // One new tag adds exactly one to the frame's quantity at the current
                    // location.
                    Assert.Equal(1, frame.getQuant(admin.locid));
                    Assert.False(string.IsNullOrEmpty(CNIcomponent.getStrFromXML(admin.getThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.simplyrfid, admin.locid), "f")));
                }
                finally
                {
                    WebRequest.DefaultWebProxy = proxy;
                    ServicePointManager.ServerCertificateValidationCallback = validation;
                    admin.saveThirdPartyEmployee(NORMETOAdmin.ThirdPartyEmpTable.simplyrfid, 1, settingsBefore ?? "");
                    Directory.Delete(dir, true);
                }
            }
        }
    }
}
