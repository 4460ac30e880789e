/*
 * Sends a Kno2 message to the practice's own address and fetches it back into the local inbox. A
 * local HTTP host stands in for the Kno2 service. Its handler hands out a token and a draft id,
 * keeps the body of the send request, and serves a copy of it once from the search endpoint. The
 * send task and the fetch task run one after the other against that host. Once the host is
 * disposed, the inbox is read and must contain the message with the id the host assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Kno2.ApiTestClient.Core.Resources;
using Newtonsoft.Json.Linq;
using normeto.libs;
using normeto.libs.DirectMail_Base;
using normeto.libs.Kno2;
using normeto.opti.utilities;
using Xunit;
using ZenviBex;

namespace Crystal.Tests
{
    // 023/054 Kno2 messages: sent from the Direct-mail window's compose tab in Kno2 mode (Kno2_Task.sendMessage with the
    // tab's message and message resource) and fetched by its refresh button (Kno2_Task.retrieveNewMessages_manual) into
    // the inbox, the practice's Kno2 settings (Admin > Integrations) pointing at a Kno2 service on 127.0.0.1 that the
    // test runs: it hands out a token and drafts, takes the release and serves it back as the addressee's intake message.
    public class Kno2MessagingTests
    {
        /// <summary>
        /// One address serves as both sender and addressee, so the released message counts as the
        /// practice's own intake.
        /// </summary>
        private const string Address = "eyeclinic@kno2.example.org";

        [Fact]
        public void SentMessageIsFetchedIntoTheInbox()
        {
            // Both values are shared with the handler: released holds the sent body, and served
            // makes the search return the message only once.
            JObject released = null;
            bool served = false;
            string intakeId = "intake-" + Guid.NewGuid().ToString("N");
            string body = "Please see the patient for a retina exam " + Guid.NewGuid().ToString("N");
            // The handler returns a status code, a content type and a body; any path it does not
            // match gets an empty JSON object with status 200.
            Func<LocalHttpHost.Request, Tuple<int, string, byte[]>> kno2 = req =>
            {
                // The query string is removed so the endpoint checks compare the path alone.
                string path = req.Target.Split('?')[0];
                string json = "{}";
                if (path.EndsWith("/oauth/token")) json = "{\"access_token\":\"t1\"}";
                else if (req.Method == "POST" && path.EndsWith("/api/messages")) json = "{\"Id\":\"draft1\"}";
                else if (req.Method == "POST" && path.EndsWith("/api/messages/draft1/send")) released = JObject.Parse(req.Body);
                else if (path.EndsWith("/api/messages/search"))
                {
                    var items = new JArray();
                    // The copy gets a new Id and CreatedDate, so the fetched message carries
                    // intakeId rather than the draft's id.
                    if (released != null && !served) { var m = (JObject)released.DeepClone(); m["Id"] = intakeId; m["CreatedDate"] = DateTime.UtcNow; items.Add(m); served = true; }
                    json = new JObject { { "items", items } }.ToString();
                }
                return Tuple.Create(200, "application/json", Encoding.UTF8.GetBytes(json));
            };
            // Disposing the host stops the local service once both tasks have run.
            using (var host = new LocalHttpHost(kno2))
            {
                // Admin > Integrations: Kno2 enabled with the service address and client credentials.
                var settings = new Kno2_Settings { BaseUri = "http://127.0.0.1:" + host.Port + "/", ClientId = "c", ClientSecret = "s", AppId = "a" };
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Enabled, CNIcomponent.updateXML(null, "enabled", true));
                // The settings object is serialized to XML and stored in the Kno2 settings entry,
                // so the tasks send their requests to the local port.
                NORMETOAdmin.Admin.writeINIData(NORMETOAdmin.INI_FID_Types.Kno2Integration_Settings, CNIcomponent.updateXML(null, "settings", NORMETOAdmin.XmlSerializeToString(settings)));

                // composeTp_setMessageData and composeTp_kno2_generateMessageResource, a message to the practice's own address.
                var msg = new Kno2_Message();
                msg.origApp = DirectMail_Base_Message.OriginatingApplication.GarteLix;
                msg.fromAddress = Address;
                msg.toAddressList = new List<string> { Address };
                msg.subject = "Referral";
                msg.priority = Priority.NORMAL;
                msg.body = body;
                var resource = new MessageResource { FromAddress = Address, ToAddress = Address, Subject = "Referral", Body = body, Priority = Priority.Normal };

                var send = new Kno2_Task.TaskData(Kno2_Task.sendMessage, Kno2_Task.taskCompleted, Kno2_Task.Task.SendMessage, false,
                    msg, resource, new List<Kno2_MessageAttachment>(), null, null);
                // runTask is called directly here, and the error tracker on the task data is
                // inspected once it returns.
                new Kno2_Task(true).runTask(send);
                Assert.False(NORMETOErrorTracker.containsFatalError(send.errorTracker), send.errorTracker?.ErrorMsg);
                // released is set only if the send request reached the host.
                Assert.NotNull(released);
                Assert.Equal(body, (string)released["Body"]);

                var fetch = new Kno2_Task.TaskData(Kno2_Task.retrieveNewMessages_manual, Kno2_Task.taskCompleted, Kno2_Task.Task.RetrieveMessages_Manual,
                    false, (Kno2_Task.TaskData.TaskComplete)null, null);
                new Kno2_Task(true).runTask(fetch);
                Assert.False(NORMETOErrorTracker.containsFatalError(fetch.errorTracker), fetch.errorTracker?.ErrorMsg);
                // served is true only if the search endpoint returned the message to the fetch
                // task.
                Assert.True(served);
            }
            var inbox = new Kno2_Message.ListContainer();
            // The inbox is read from local storage after the host is gone, so this checks what the
            // fetch stored.
            Assert.True(inbox.select(DirectMail_Base_Message.MessageSearchMode.Inbox, DirectMail_Base_Message.OriginatingApplication.DirectMail,
                null, new List<string> { Address }, null, null, null, null, null));
            Kno2_Message got = inbox.list.Single(m => m.body == body);
            Assert.Equal(Address, got.fromAddress);
            // directmail_id matches the id the local service gave the intake message, not the
            // draft's id.
            Assert.Equal(intakeId, got.directmail_id);
        }
    }
}
