/*
 * Runs the HL7 service end to end against a local MLLP listener, and checks that patient search
 * still works with the Eyecare Leaders integration on. EnableEyecareLeaders writes the switch and
 * the listener settings into the INI data and clears the integration's cached switch. Each test
 * turns the integration on before it acts and off again in a finally block. The DFT test queues a
 * message through HieMllpTests.QueueInvoiceDft, starts the service from the ServiceTester window
 * and polls the list that the listener callback fills. The search test looks up a patient with a
 * per-run last name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 023: the office's HL7 service in the ServiceTester window that ServiceTester.exe Hl7 opens: Start runs the HL7
    // sync (HL7Sync.startSyncAll), whose Eyecare Leaders pass sends a queued DFT to the HIE's listener on 127.0.0.1.
    // With that integration turned on (Admin > Integrations), the patient search reads its patient id column.
    public class HL7ServiceTests
    {
        // Admin > Integrations' Eyecare Leaders save: the switch, the settings and the patients' id column.
        private static void EnableEyecareLeaders(bool enabled, int remotePort)
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            // The remote port is the HIE listener the caller started, and the local listener gets
            // a separate free loopback port.
            var settings = new EyecareLeadersSystem.Settings { RemoteListenerIp = "127.0.0.1", RemoteListenerPort = remotePort, LocalListenerIp = "127.0.0.1", LocalListenerPort = HieMllpTests.FreePort() };
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.EyecareLeadersIntegrationEnabled, CNIcomponent.updateXML(null, "enabled", enabled));
            admin.writeINIData(NORMETOAdmin.INI_FID_Types.EyecareLeadersIntegrationData, CNIcomponent.updateXML(null, "settings", NORMETOAdmin.XmlSerializeToString(settings)));
            // The patients' table is altered only when enabling; the disable path skips this call.
            if (enabled) admin.alterTables_patients(true, false);
            // The switch is read once a process (as at a program's start): read it again.
            typeof(EyecareLeadersSystem).GetField("integrationActive", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(EyecareLeadersSystem.SystemProp, null);
            // The init flag is reset along with the cached field, so the cache counts as unread.
            EyecareLeadersSystem.SystemProp.integrationActive_isInit = false;
        }

        [Fact]
        public void StartedServiceSendsAQueuedDft()
        {
            HieMllpTests.QueueInvoiceDft(out int acctid, out string ctrlId, out string dft);
            var received = new List<string>();
            int port = HieMllpTests.FreePort();
            // The callback adds under a lock because the polling loop below reads the same list.
            // Its ACK echoes the incoming control id: after splitting on '|', index 9 is MSH-10
            // (here "DFT" plus the account id), because MSH-1 is the separator itself.
            var hie = new HL7Listener.Subscriber2(new IPEndPoint(IPAddress.Loopback, port), (string msg, object arg, out string response) =>
            {
                lock (received) received.Add(msg);
                response = "MSH|^~\\&|IMW|ECL|CRYSTAL|EYECLINIC|" + DateTime.Now.ToString("yyyyMMddHHmmss") + "||ACK^P03|A1|P|2.3\rMSA|AA|" + msg.Split('|')[9] + "\r";
            }, null);
            hie.start();
            // The integration is enabled only after the listener is up, with its remote port set
            // to the listener's port.
            EnableEyecareLeaders(true, port);
            ServiceTester tester = new ServiceTester(RensaFen.ServiceType.Hl7);
            try
            {
                ((Button)tester.Controls.Find("startBtn", true).Single()).PerformClick();
                // The poll allows up to 60 seconds. DoEvents keeps the window's message loop
                // running between 100 ms sleeps.
                DateTime end = DateTime.Now.AddSeconds(60);
                // ToArray takes a snapshot for each check instead of enumerating the list the
                // callback is adding to.
                while (!received.ToArray().Contains(dft) && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(100); }
                Assert.Contains(dft, received.ToArray());
            }
            finally
            {
                ((Button)tester.Controls.Find("stopBtn", true).Single()).PerformClick();
                // The cleanup order is: stop the service, switch the integration off, dispose the
                // window, clear the static log output target, then stop the listener.
                EnableEyecareLeaders(false, port);
                tester.Dispose();
                NORMETOLog.outputRtb = null;
                hie.stop();
            }
        }

        [Fact]
        public void PatientSearchWorksWithTheIntegrationOn()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Patient pat = new Patient();
            pat.patient_first_name = "Gertrude";
            // TickCount masked to its low 20 bits (0 to 1,048,575) gives the last name a suffix,
            // so patients from earlier runs are unlikely to share it.
            pat.patient_last_name = "Elion" + (Environment.TickCount & 0xFFFFF);
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1918, 1, 23);
            int acctid = admin.createPatient(pat, true);
            // Any free port will do here, since no listener is started and only the search is
            // checked.
            EnableEyecareLeaders(true, HieMllpTests.FreePort());
            try
            {
                // Only the new account has to appear among the results; other matches do not fail
                // the test.
                Pat[] found = admin.getPatients(pat.patient_last_name, null, true, false, out AuditLog_RecordAction.AddWrapper alAddWrap);
                Assert.Contains(found, p => p.acctid == acctid);
            }
            finally { EnableEyecareLeaders(false, 0); }
        }
    }
}
