using System;
using System.Collections.Generic;
using System.Text;
using normeto.libs;
using normeto.opti.utilities;
using Xunit;

namespace Crystal.Tests
{
    // 023: a patient's change queued for the Kentucky HIE (the KHIE service as Admin > Integrations saves it) is made
    // into its ADT message by the office's HL7 service pass (HL7ServiceSync.sync2, incomplete rows) and sent by the
    // hub's submit step (Hl7Sync_Task.submitData, KhieMessageSystem) to the HIE's partner web service, which
    // MessageSystem.url points at a listener on 127.0.0.1.
    public class HieSyncTests
    {
        [Fact]
        public void QueuedPatientChangeIsSentToTheHieAsAdt()
        {
            NORMETOAdmin admin = NORMETOAdmin.Admin;
            Company comp = admin.getComp();
            string npi = comp.npi;
            comp.npi = "1234567893";
            Assert.True(admin.updateComp(comp));
            Patient pat = new Patient();
            pat.patient_first_name = "Barbara";
            pat.patient_last_name = "McClintock" + (Environment.TickCount & 0xFFFF);
            pat.patient_sex = 'F';
            pat.birthday = new DateTime(1932, 6, 16);
            pat.patient_address1 = "100 Main St";
            pat.patient_city = "Frankfort";
            pat.patient_state = "KY";
            pat.patient_zip = "40601";
            int acctid = admin.createPatient(pat, true);
            // KHIE takes patients with a diagnosis on record: a visit today with a diagnosis and a chief complaint.
            MedRecTemplate template = new MedRecTemplate();
            template.FieldArray = new[] {
                new Field { fid = 9004, type = Field.FieldType.diagCode, visible = true, link = 1, link_row = 0, text = "Diagnosis" },
                new Field { fid = 9005, type = Field.FieldType.diagCode, visible = true, link = 1, link_row = 1, text = "Description" },
                new Field { fid = 9006, type = Field.FieldType.textBox1line, visible = true, text = "Chief Complaint" } };
            Assert.True(admin.saveTemplate(template));
            admin.AppDataCont.getMedRecSettings().getData(template.templateid, null);
            Assert.True(admin.updateMC(new MedComp(acctid, DateTime.Today.AddHours(9), 0, "<9004>H52.13</9004><9005>Presbyopia</9005><9006>Blurred near vision</9006>")));
            // and its encounter: today's appointment.
            Schedule sched = new Schedule(0, acctid, DateTime.Today, DateTime.Today.AddHours(9), 30, admin.getCurrentEmpid());
            sched.locid = Math.Max(1, admin.locid);
            Assert.Equal(NORMETOAdmin.UpdateStatus.Success, admin.updateSched(sched, null, false, true));

            // The KHIE service as khieSave stores it.
            HL7Service crit = new HL7Service();
            crit.name = KhieMessageSystem.SystemProp.ServiceName;
            List<HL7Service> services;
            HL7Service khie;
            if (admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, crit, out services)) khie = new HL7Service(services[0], false);
            else
            {
                khie = new HL7Service();
                khie.name = KhieMessageSystem.SystemProp.ServiceName;
                khie.hieType = KhieMessageSystem.SystemProp.Hie;
                khie.createdDate = NORMETOClock.getNow();
                khie.modeType = HL7BaseEntity.HIETransmissionMode.Hub;
            }
            string settings = CNIcomponent.getStrFromXML(khie.xml, "Settings");
            settings = CNIcomponent.updateXML(settings, "BusinessName", "Eye Clinic");
            settings = CNIcomponent.updateXML(settings, "PartnerLocationID", "PL-42");
            settings = CNIcomponent.updateXML(settings, "NPI", comp.npi);
            settings = CNIcomponent.updateXML(settings, "TestingMode", false);
            settings = CNIcomponent.updateXML(settings, "UseChiefComplaintTBs", true);
            khie.active = true;
            khie.xml = CNIcomponent.updateXML(khie.xml, "Settings", settings);
            khie.complete = false;
            khie.uploadComplete = false;
            khie.lastModifiedDate = NORMETOClock.getNow();
            if (khie.id.HasValue) Assert.True(admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, khie, false));
            else Assert.True(admin.hl7EntityInsert(RensaFen.DatabaseLocation.Local, khie, false));

            try
            {
                // Queued as NORMETOAdmin.hl7SyncPatient queues a new patient (here run at once).
                var hl7Sync = new HL7Sync();
                var queue = new HL7Sync.Task.TaskData(HL7Sync.Task.syncData, null, false, HL7Sync.Task.TaskData.TaskType.SyncPatient, null,
                    acctid, null, null, null, null, HL7Action.ActionType.Create, null, HL7PromptBundle.getPromptBundle(HL7Sync.Task.TaskData.TaskType.SyncPatient),
                    hl7Sync, new List<HIESystem> { KhieMessageSystem.SystemProp }, null, false, true, false, false);
                new HL7Sync.Task().runTask(queue);
                Assert.False(NORMETOErrorTracker.containsFatalError(queue.errorTracker), queue.errorTracker?.ErrorMsg);
                HL7ServiceAction saCrit = new HL7ServiceAction();
                saCrit.patientAcctid = acctid;
                saCrit.hieType = HIESystem.HIE.KentuckyHIE;
                List<HL7ServiceAction> queued;
                Assert.True(admin.hl7ServiceActionSelect(RensaFen.DatabaseLocation.Local, true, true, null, saCrit, false, out queued));
                Assert.False(Assert.Single(queued).complete);

                // The office's HL7 service pass over incomplete rows.
                var pass = new HL7Sync.Task.TaskData(HL7Sync.Task.syncData, null, false, HL7Sync.Task.TaskData.TaskType.SyncAll, null,
                    null, null, null, null, null, null, null, HL7PromptBundle.getPromptBundle(HL7Sync.Task.TaskData.TaskType.SyncAll),
                    hl7Sync, null, null, false, true, false, false);
                // The service in its debug mode takes rows changed within the last hour (reset after).
                RensaFen.getAppInfo().Hl7SyncDebug = true;
                try { new HL7ServiceSync(pass).sync2(HL7ServiceSync.Mode.SyncIncomplete); }
                finally { RensaFen.getAppInfo().Hl7SyncDebug = false; }
                Assert.True(admin.hl7ServiceActionSelect(RensaFen.DatabaseLocation.Local, true, true, null, saCrit, true, out queued));
                HL7ServiceAction built = Assert.Single(queued);
                Assert.True(built.complete, pass.errorTracker?.ErrorMsg);
                Assert.Contains("AdtMsg", built.xml);

                // The HIE's partner web service.
                string body = null;
                using (var hie = new LocalHttpHost(r =>
                {
                    body = r.Body;
                    return Tuple.Create(200, "application/soap+xml; charset=utf-8", Encoding.UTF8.GetBytes(
                        "<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\"><s:Body>" +
                        "<SendHIEMessageResponse xmlns=\"http://ACS.HIE.ServiceContracts/2009/10\"><SendHIEMessageResult>OK</SendHIEMessageResult></SendHIEMessageResponse>" +
                        "</s:Body></s:Envelope>"));
                }))
                {
                    string url = MessageSystem.url;
                    MessageSystem.url = "http://127.0.0.1:" + hie.Port + "/PartnerHIEService_SampleData.svc";
                    try
                    {
                        List<HL7Service> khieList;
                        Assert.True(admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, crit, out khieList));
                        var saWrap = new HL7ServiceActionWrapper(khieList[0], built);
                        saWrap.saList = new List<HL7ServiceAction> { built };
                        saWrap.countDown = new CountDown_ThreadSafe(1);
                        pass.wsTime = NORMETOClock.getNow();
                        var submit = new Hl7Sync_Task.TaskData_SubmitData(Hl7Sync_Task.submitData, null, null, pass, saWrap);
                        submit.async = false;
                        new Hl7Sync_Task().runTask(submit);
                    }
                    finally { MessageSystem.url = url; }
                }
                Assert.NotNull(body);
                Assert.Contains("PL-42", body);
                Assert.Contains(pat.patient_last_name, body);
                Assert.Contains("ADT", body);
            }
            finally
            {
                // The office's settings as they were: the KHIE service off again, the company's NPI.
                Assert.True(admin.hl7ServiceSelect(RensaFen.DatabaseLocation.Local, true, true, 1, crit, out services));
                services[0].active = false;
                admin.hl7EntityUpdate(RensaFen.DatabaseLocation.Local, services[0], false);
                comp.npi = npi;
                admin.updateComp(comp);
            }
        }
    }
}
