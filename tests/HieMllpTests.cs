using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using normeto.libs;
using Xunit;

namespace Crystal.Tests
{
    // 023: an invoice's HL7 DFT message queued for the Eyecare Leaders / iMedicWare HIE is sent over MLLP by the
    // integration's timer pass (EyecareLeadersSystem importAndExport_export), its settings pointing at a listener on
    // 127.0.0.1; on the HIE's AA acknowledgement the queued record is marked processed in the database.
    public class HieMllpTests
    {
        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // A patient's invoice with its DFT queued for the Eyecare Leaders HIE, as submitInvoice queues a message it could
        // not send; returns the queued records as the timer pass reads them back.
        internal static hl7_record.ListContainer QueueInvoiceDft(out int acctid, out string ctrlId, out string dft)
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Chien-Shiung";
            pat.patient_last_name = "Wu";
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1942, 5, 31);
            acctid = admin.createPatient(pat, true);
            int invoiceid = admin.createInvs(new Invoice(0, acctid, DateTime.Today, null, 0, 0, "", 0, 0, false, 0));
            Assert.True(invoiceid > 0);

            // Queued as submitInvoice queues a message it could not send.
            ctrlId = "DFT" + acctid;
            dft = "MSH|^~\\&|CRYSTAL|EYECLINIC|IMW|ECL|" + DateTime.Now.ToString("yyyyMMddHHmmss") + "||DFT^P03|" + ctrlId + "|P|2.3\r" +
                "PID|1|ECL-" + acctid + "|ECL-" + acctid + "||Wu^Chien-Shiung\rFT1|1|||" + DateTime.Today.ToString("yyyyMMdd") + "||CG|92004\r";
            var rec = new hl7_record(acctid, DateTime.Now, hl7_record.hl7_record_type.PostDetailFinancialTransaction, HIESystem.HIE.EyecareLeaders, "ECL-" + acctid,
                new hl7_message(acctid, hl7_message.hl7_message_type.PostDetailFinancialTransaction, DateTime.Now, ctrlId, dft));
            rec.crystalDataIdentList = new List<normeto.libs.Import.CrystalDataIdentifier> {
                new normeto.libs.Import.CrystalDataIdentifier(normeto.libs.Import.Import.CrystalDataType.Invoice, null, acctid, null, invoiceid, null) };
            rec.processed = false;
            Assert.True(rec.sqlInsert<hl7_record>(true));
            // The timer pass sends the queued records it reads back (with their ids), not the inserted object.
            var queued = new hl7_record.ListContainer();
            queued.select(null, acctid, null, null, new List<hl7_record.hl7_record_type> { hl7_record.hl7_record_type.PostDetailFinancialTransaction },
                HIESystem.HIE.EyecareLeaders, false, null, null);
            Assert.Single(queued.list);
            return queued;
        }

        [Fact]
        public void QueuedInvoiceMessageIsSentAndMarkedProcessedOnAcknowledgement()
        {
            hl7_record.ListContainer queued = QueueInvoiceDft(out int acctid, out string ctrlId, out string dft);

            // The HIE: acknowledges every message with AA.
            string received = null;
            int port = FreePort();
            var hie = new HL7Listener.Subscriber2(new IPEndPoint(IPAddress.Loopback, port), (string msg, object arg, out string response) =>
            {
                received = msg;
                response = "MSH|^~\\&|IMW|ECL|CRYSTAL|EYECLINIC|" + DateTime.Now.ToString("yyyyMMddHHmmss") + "||ACK^P03|A" + ctrlId + "|P|2.3\rMSA|AA|" + ctrlId + "\r";
            }, null);
            hie.start();
            try
            {
                var settings = new EyecareLeadersSystem.Settings { RemoteListenerIp = "127.0.0.1", RemoteListenerPort = port, LocalListenerIp = "127.0.0.1", LocalListenerPort = FreePort() };
                var taskData = new EyecareLeadersSystem.Task.TaskData(EyecareLeadersSystem.Task.importAndExport, null, EyecareLeadersSystem.Task.TaskType.Import, null);
                EyecareLeadersSystem.Task.importAndExport_export(taskData, queued.list, settings);
            }
            finally { hie.stop(); }

            Assert.Equal(dft, received);
            var processed = new hl7_record.ListContainer();
            processed.select(null, acctid, null, null, new List<hl7_record.hl7_record_type> { hl7_record.hl7_record_type.PostDetailFinancialTransaction },
                HIESystem.HIE.EyecareLeaders, true, null, null);
            Assert.Single(processed.list);
        }
    }
}
