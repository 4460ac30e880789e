/*
 * Builds an ADT A04 for a new patient who has a signed-in appointment today, and sends it over
 * MLLP to a loopback listener. The test then checks both what the listener parsed and the patient
 * it imported. The listener callback parses each message and imports it into the shared
 * PatientDataWrapper. It answers AA when the import succeeds and AE otherwise, echoing the
 * message's control id. The test reads received and imported only after sendMessage has returned
 * and the listener is stopped.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using CYDERO;
using normeto.libs;
using normeto.libs.HL7;
using normeto.libs.Import;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 023/021: a patient's ADT A04 built by HL7MessageCreator from the database (its visit from the last appointment), sent
    // over MLLP by MI7System.sendMessage to a listener on 127.0.0.1 that reads it as the HIE imports do (Parser.run, then
    // Hl7ImportDataWrapper into a patient) and acknowledges it with AA.
    public class Hl7AdtMllpTests
    {
        [Fact]
        public void AdmitMessageIsSentAndImportsAsThePatient()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Lise";
            pat.patient_last_name = "Meitner";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1938, 11, 7);
            int acctid = admin.createPatient(pat, true);
            // The office's name and NPI as Admin > Company saves them; the patient signed in today from the schedule's menu.
            Company comp = admin.getComp();
            comp.name = "Eye Clinic";
            comp.npi = "1234567893";
            Assert.True(admin.updateComp(comp));
            Schedule sched = new Schedule(0, acctid, DateTime.Today, DateTime.Today.AddHours(8), 30, admin.getCurrentEmpid());
            sched.locid = Math.Max(1, admin.locid);
            Assert.Equal(NORMETOAdmin.UpdateStatus.Success, admin.updateSched(sched, null, false, true));
            // The clone keeps the state from before sign-in and is passed to the second
            // updateSched as the previous version.
            Schedule before = sched.Clone();
            sched.SignIn();
            Assert.Equal(NORMETOAdmin.UpdateStatus.Success, admin.updateSched(sched, before, false, true));

            // The message is built after the sign-in is saved, so the creator finds today's
            // appointment for the visit.
            HL7MessageWrapper adt = new HL7MessageCreator().createMessage(DateTime.Now, "A04", "EYECLINIC", "AL", "NE", acctid, HL7Message.MessageType.ADT, false);
            Assert.False(adt.errExists, adt.errMsg);

            HL7Message received = null;
            var imported = new PatientDataWrapper();
            imported.pat = new Patient();
            // Binding to port 0 lets the system pick a free port, which is read back and released
            // for the listener to bind.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var hie = new HL7Listener.Subscriber2(new IPEndPoint(IPAddress.Loopback, port), (string msg, object arg, out string response) =>
            {
                // The parsed message is kept in received for the assertions that follow the send.
                received = new Parser().run(msg);
                NORMETOErrorTracker et = null;
                // Only the Patient data type is imported, and its success decides between AA and
                // AE in the reply.
                bool ok = new Hl7ImportDataWrapper(normeto.libs.Import.Import.ImportMethod.UserImportFromMessage)
                    .importFromHl7Msg(imported, new List<normeto.libs.Import.Import.DataType> { normeto.libs.Import.Import.DataType.Patient }, received, DateTime.Now, ref et);
                // MSH field 10 is the control id, which MSA repeats so the sender can match the
                // acknowledgement.
                string ctrlId = received.getFieldValue(HL7SegmentType.SegmentType.MSH, null, new int?[] { 10 });
                response = "MSH|^~\\&|HIE|HIE|CRYSTAL|EYECLINIC|" + DateTime.Now.ToString("yyyyMMddHHmmss") + "||ACK^A04|A" + ctrlId + "|P|2.5.1\rMSA|" + (ok ? "AA" : "AE") + "|" + ctrlId + "\r";
            }, null);
            hie.start();
            try
            {
                // The MLLP send has to report success, using MI7System.Task's response handler for
                // the listener's reply.
                Assert.True(MI7System.sendMessage(IPAddress.Loopback.GetAddressBytes(), port, adt.msg.ToString(), MI7System.Task.submitFile_sendMessage_handleResponse));
            }
            finally { hie.stop(); }

            Assert.Equal(HL7Message.MessageType.ADT, received.msgType);
            // Exactly one PV1 segment shows that the visit taken from today's appointment made it
            // into the message.
            Assert.Equal(1, received.getSegmentCount(HL7SegmentType.SegmentType.PV1));
            Assert.Equal("Lise", imported.pat.patient_first_name);
            Assert.Equal("Meitner", imported.pat.patient_last_name);
            Assert.Equal(new DateTime(1938, 11, 7), imported.pat.birthday);
        }
    }
}
