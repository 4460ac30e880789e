/*
 * Builds the R2.1 form of a clinical summary document on top of ccdWrapper. It overrides the base
 * hooks for blank sections, the header code, care plan loading and encounter creation, and adds
 * helpers for note and care team entries. Care plan data is read from one MedComp field by field
 * into sections held in sectionColl. Each read merges its audit data types into the instance's
 * alAddWrap, so Load can record them all as one Copy action after generate has run. Encounters are
 * built in two steps: the instance override gathers location, performer, visit code and diagnosis
 * observation, and the static overload assembles them into the encounter element.
 */
using NORMETO;
using static normeto.libs.NORMETOAdmin;
using static normeto.libs.NORMETOControl;
using normeto.opti.utilities;
using VelteRix;
using static normeto.libs.BribeRo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace normeto.libs
{
    /// <summary>
    /// Version returns "R2.1", which createCCDEncounter checks before adding the dated diagnosis
    /// template id, so subclasses that keep this Version get the dated id too.
    /// </summary>
    public class ccdWrapper_R21 : ccdWrapper
    {
        /// <summary>
        /// Conformance doc version 
        /// </summary>
        public override string Version { get { return "R2.1"; } }

        /// <summary>
        /// Chains to the two-argument constructor with debug turned off.
        /// </summary>
        public ccdWrapper_R21(int acctid)
            : this(acctid, false)
        {
        }

        public ccdWrapper_R21(int acctid, bool debug)
            : base(acctid, debug)
        {
        }

        public ccdWrapper_R21(int acctid, Employee provider)
            : base(acctid, provider)
        {
        }

        public ccdWrapper_R21(int acctid, Employee provider, bool debug) : base(acctid, provider, debug)
        {
        }

        /// <summary>
        /// Hands the medical components, invoices and files straight to the base constructor;
        /// nothing else is set here.
        /// </summary>
        public ccdWrapper_R21(int acctid, MedComp[] mcArr, Invoice[] invs, File[] files) : base(acctid, mcArr, invs, files)
        {
        }

        /// <summary>
        /// Inits the CCD with given document
        /// </summary>
        /// <param name="ccd">document</param>
        /// <param name="acctid">accountid</param>
        /// <param name="provider">provider</param>
        public ccdWrapper_R21(CCD_SDTC.POCD_MT000040ClinicalDocument ccd, int acctid, Employee provider)
        {
            // Unlike the other constructors, this one passes nothing to a base constructor and
            // sets acctid, provider and the section collection itself; the collection is created
            // before the document is attached.
            this.acctid = acctid;
            this.provider = provider;
            sectionColl = new ccdSectionCollection(this);
            this.ccd = ccd;
            // A null document is replaced by a new empty one, so this.ccd is never null after this
            // constructor.
            if (ccd == null)
                this.ccd = new CCD_SDTC.POCD_MT000040ClinicalDocument();
        }

        /// <summary>
        /// Fetches six sections from sectionColl, passing null to getSection, and calls createBlank
        /// on each; summaryOfEpisodeNoteCcd replaces this with a longer list.
        /// </summary>
        protected override void createBlankSections()
        {
            ccdWrapper.allergySection aSec = sectionColl.getSection<allergySection>(null);
            aSec.createBlank();

            ccdWrapper.medicationSection medSec = sectionColl.getSection<medicationSection>(null);
            medSec.createBlank();

            ccdWrapper.problemSection probSec = sectionColl.getSection<problemSection>(null);
            probSec.createBlank();

            ccdWrapper.procedureSection procSec = sectionColl.getSection<procedureSection>(null);
            procSec.createBlank();

            ccdWrapper.socialHistorySection socialHistSec = sectionColl.getSection<socialHistorySection>(null);
            socialHistSec.createBlank();

            ccdWrapper.vitalSignSection vitalSignSec = sectionColl.getSection<vitalSignSection>(null);
            vitalSignSec.createBlank();
        }

        /// <summary>
        /// create the doc code
        /// </summary>
        /// <returns></returns>
        protected override CCD_SDTC.CE generateHeader_code()
        {
            // Returns the same LOINC-labelled code that
            // summaryOfEpisodeNoteCcd.generateHeader_code returns.
            return createCodeE("34133-9", "2.16.840.1.113883.6.1", "LOINC", "Summarization of Episode Note");
        }

        /// <summary>
        /// Fills the assessment, plan of treatment, goal, health concern and reason for referral
        /// sections from one MedComp. Each read returns its audit wrapper through the shared local
        /// alAddWrap, and the next read overwrites it. Each read is therefore followed at once by
        /// addDataTypesFromOther into this.alAddWrap; dropping one of those calls loses that read's
        /// data types from the record Load writes.
        /// </summary>
        protected override void loadCarePlan(MedComp mc, Field[] mcFields, Company comp, NORMETOLocation loc, Employee provider)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap;

            // A MedComp with no start time yields DateTime's default value here, and that value
            // becomes the date on every referral entry below.
            DateTime dateTime = mc.startDateTime.GetValueOrDefault();

            //This is the instruction/comments section
            ccdWrapper.assessmentSection assessSec = sectionColl.getSection<assessmentSection>(null);
            // The assessment text is read by its field id; when it is null or empty, the section's
            // itemList is left as it was.
            string text1 = mc.getValue(((int)MedComp.FID_ASSESSMENT).ToString(), true, (int)MedComp.FID_ASSESSMENT, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);
            if (!string.IsNullOrEmpty(text1))
                assessSec.itemList = new List<Object>(new Object[] { text1 });

            //This is the plan of treatment
            ccdWrapper.planOfTreatmentSection planSec = sectionColl.getSection<ccdWrapper.planOfTreatmentSection>(null);

            // Each care plan reason becomes a planned encounter tied to the company, location and
            // provider passed in.
            List<MedRecPlanReason> reasonList = mc.getMedRecPlanData<CarePlanReason, MedRecPlanReason>(mcFields, Utilities.CarePlanType.Reason, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);
            if (ValneVo.NotNullOrEmpty<MedRecPlanReason>(reasonList))
            {
                foreach (MedRecPlanReason reason in reasonList)
                    planSec.addPlanEncounter(reason, comp, loc, provider);
            }

            // Each referral adds a plan entry dated with dateTime from above and carrying the
            // referral's provider and reason.
            List<MedRecPlanReferral> referralList = mc.getMedRecReferrals(mcFields, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);
            foreach (MedRecPlanReferral referral in referralList)
                planSec.addPlanReferral(dateTime, referral.Provider, referral.Reason);

            // FSE and lab items both go through addPlanObservation, while outpatient procedures
            // below use addPlanProcedure.
            List<MedRecPlanProcedure> fseList = mc.getMedRecPlanData<CarePlanProcedure, MedRecPlanProcedure>(mcFields, Utilities.CarePlanType.FSE, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);
            if (ValneVo.NotNullOrEmpty<MedRecPlanProcedure>(fseList))
            {
                foreach (MedRecPlanProcedure medRecPlanProc in fseList)
                    planSec.addPlanObservation(medRecPlanProc);
            }

            List<MedRecPlanProcedure> labList = mc.getMedRecPlanData<CarePlanProcedure, MedRecPlanProcedure>(mcFields, Utilities.CarePlanType.Labs, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);
            if (ValneVo.NotNullOrEmpty<MedRecPlanProcedure>(labList))
            {
                foreach (MedRecPlanProcedure medRecPlanProc in labList)
                    planSec.addPlanObservation(medRecPlanProc);
            }
            
            List<MedRecPlanProcedure> outPatProcList = mc.getMedRecPlanData<CarePlanProcedure, MedRecPlanProcedure>(mcFields, Utilities.CarePlanType.OutpatientProcedures, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);
            if (ValneVo.NotNullOrEmpty<MedRecPlanProcedure>(outPatProcList))
            {
                foreach (MedRecPlanProcedure medRecPlanProc in outPatProcList)
                    planSec.addPlanProcedure(medRecPlanProc);
            }
            
            // mc.date must have a value because .Value is read for every medication; a missing
            // provider or location is passed as id 0.
            List<MedRecPlanMedication> medList = mc.getMedRecPlanData<CarePlanMedication, MedRecPlanMedication>(mcFields, Utilities.CarePlanType.Medications, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);
            if (ValneVo.NotNullOrEmpty<MedRecPlanMedication>(medList))
            {
                foreach (MedRecPlanMedication medication in medList)
                    planSec.addPlanSubstanceAdministration(medication, mc.date.Value, provider != null ? provider.empid : 0, loc != null ? loc.locid : 0);
            }

            ccdWrapper.goalSection goalSec = sectionColl.getSection<goalSection>(null);
            List<MedRecPlanProcedure> goalList = mc.getMedRecPlanData<CarePlanProcedure, MedRecPlanProcedure>(mcFields, Utilities.CarePlanType.Goal, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);
            // The goal and health concern lists go to their sections without the NotNullOrEmpty
            // check used for the plan lists, so createGoals and createHealthConcernEntries receive
            // them as returned.
            goalSec.createGoals(goalList);

            ccdWrapper.healthConcernSection hcSec = sectionColl.getSection<healthConcernSection>(null);
            List<MedRecPlanHealthConcern> hclist = mc.getMedRecPlanData<CarePlanHealthConcern, MedRecPlanHealthConcern>(mcFields, Utilities.CarePlanType.HealthConcern, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);
            hcSec.createHealthConcernEntries(hclist);

            ccdWrapper.reasonForReferralSection reasonForReferralSec = sectionColl.getSection<reasonForReferralSection>(null);
            // Handled like the assessment text: a single string item, set only when the value is
            // non-empty.
            string text2 = mc.getValue(((int)MedComp.FID_REASON_FOR_REFERRAL).ToString(), true, (int)MedComp.FID_REASON_FOR_REFERRAL, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);
            if (!string.IsNullOrEmpty(text2))
                reasonForReferralSec.itemList = new List<Object>(new Object[] { text2 });
        }

        /// <summary>
        /// Load a ccdWrapper for a provided account id from the database
        /// </summary>
        /// <param name="acctid">account id</param>
        /// <param name="provider">current logged in user</param>
        /// <returns></returns>
        public static ccdWrapper_R21 Load(int acctid, Employee provider, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The order matters. generate runs before the audit conversion so that every data type
            // gathered into ccdWrap.alAddWrap is recorded as a Copy to CCD. The out parameter then
            // hands that same wrapper to the caller.
            ccdWrapper_R21 ccdWrap = new ccdWrapper_R21(acctid, provider);
            ccdWrap.generate();
            ccdWrap.summaryloaded = true;
            AuditLog_RecordAction.convertAndAdd2(ccdWrap.alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to CCD");
            alAddWrap = ccdWrap.alAddWrap;
            return ccdWrap;
        }

        /// <summary>
        /// Create an encounter element for the CCD document
        /// </summary>
        /// <param name="date">effective date of visit</param>
        /// <param name="provider">providor of service</param>
        /// <param name="comp">company of provider</param>
        /// <param name="loc">location of visit</param>
        /// <param name="trans">transaction for visit</param>
        /// <param name="diag">diagnosis during visit</param>
        /// <returns></returns>
        protected override CCD_SDTC.POCD_MT000040Encounter createCCDEncounter(DateTime date, Employee provider, Company comp, NORMETOLocation loc, Trans trans, MedRecProblem diag, Code encounterCode)
        {
            // The service location is always tagged with this one code, name and system, whatever
            // location is passed.
            SelectableItem codeSystem = new SelectableItem("1120-5", "Outpatient Medical Clinic", "2.16.840.1.113883.6.259");

            //Get participants
            List<CCD_SDTC.POCD_MT000040Participant2> participantList = new List<CCD_SDTC.POCD_MT000040Participant2>();
            InsAddress addr = null;
            // The address comes from the location when it has a non-blank one, otherwise from the
            // company. The country is always taken from comp, so comp must not be null even when
            // loc supplies the address.
            if (loc != null && !string.IsNullOrWhiteSpace(loc.Address))
                addr = NORMETOAdmin.parseAddress(loc.Address);
            else
                addr = NORMETOAdmin.parseAddress(comp.address);
            addr.Country = comp.getCountryText();
            CCD_SDTC.PN recName = new CCD_SDTC.PN();
            // The recipient name follows the same rule: the location's company name if non-blank,
            // else comp.name.
            if (loc != null && !string.IsNullOrWhiteSpace(loc.CompanyName))
                recName.Text = new string[] { loc.CompanyName };
            else
                recName.Text = new string[] { comp.name };

            // The address is built with use "WP" and wrapped with the name into the single
            // participant.
            participantList.Add(createCCDServiceLocation(codeSystem, createAddress(addr, "WP"), recName));

            //Get performers
            List<CCD_SDTC.POCD_MT000040Performer2> performerList = new List<CCD_SDTC.POCD_MT000040Performer2>();
            // Exactly one performer is added, built from provider, comp and loc.
            performerList.Add(createPerformer2(provider, comp, loc));

            //Get diagnosis
            CCD_SDTC.CE visitreasonCode = null;
            // A transaction with a non-empty code supplies a CPT-labelled visit code. The copy is
            // written to the audit log only when audit logging is enabled, with the invoice id as
            // the second data id.
            if (trans != null && !string.IsNullOrEmpty(trans.Code))
            {
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction addAction = new AuditLog_RecordAction(trans.acctid, null, false, trans.transid, null, "trans_data", 0L, null, NORMETOAdmin.DataType.TransactionData, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Copy, false, null, null, null);
                    addAction.dataId2 = trans.invoiceid;
                    addAction.description = "Copying Transaction Data->Billing Code to CCD";
                    AuditLog_RecordAction.add(addAction);
                }
                visitreasonCode = createCodeE(trans.Code, "2.16.840.1.113883.6.12", "CPT", trans.Description);
            }
            // encounterCode is used only when no transaction code was found; if both are missing,
            // visitreasonCode stays null and the static overload writes an empty code.
            if (visitreasonCode == null && encounterCode != null)
                visitreasonCode = createCodeE(encounterCode.CodeStr, encounterCode.CodeSystem, encounterCode.codeSystemName, encounterCode.Description);

            CCD_SDTC.POCD_MT000040Observation r = new CCD_SDTC.POCD_MT000040Observation();
            r.classCode = "OBS";
            r.moodCode = CCD_SDTC.x_ActMoodDocumentObservation.EVN;
            //set the templateId's
            List<CCD_SDTC.II> rTemplateList = null;
            ValneVo.Add<CCD_SDTC.II>(ref rTemplateList, createIdentifier("2.16.840.1.113883.10.20.22.4.4"));
            // Version is "R2.1" unless a subclass overrides it, so by default the observation
            // carries both the plain and the dated template id.
            if (Version.Equals("R2.1"))
                rTemplateList.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.4", null, "2015-08-01"));
            r.templateId = ValneVo.ToArray<CCD_SDTC.II>(rTemplateList);
            r.id = new CCD_SDTC.II[] { createUniqueId() };
            // The observation is coded with a SNOMED CT-labelled code plus a LOINC-labelled
            // translation.
            r.code = createCode("282291009", "2.16.840.1.113883.6.96", "SNOMED CT", "Dignosis");
            r.code.translation = new CCD_SDTC.CD[] { createCode("29308-4", "2.16.840.1.113883.6.1", "LOINC", "Diagnosis") };
            r.statusCode = createStatusCode(entryStatus.Completed);
            // Start and end are both set to date, and the same interval object also becomes the
            // encounter's effective time in the static overload.
            CCD_SDTC.IVL_TS diagnosisTimeStamp = createTimeIntervalWithDateTime(new DateTime?(date), new DateTime?(date));
            r.effectiveTime = diagnosisTimeStamp;
            // Without a diagnosis or its code, the value is still present, as a code built from
            // all nulls.
            if (diag == null || diag.code == null)
                r.value = new CCD_SDTC.ANY[] { createCode(null, null, null, null) };
            else
                r.value = new CCD_SDTC.ANY[] { createCode(diag.code) };
            return createCCDEncounter(visitreasonCode, diagnosisTimeStamp, performerList, participantList, r);
        }

        /// <summary>
        /// Assembles the encounter from parts built elsewhere: class ENC, mood EVN, two template
        /// ids under one root (the second with the dated argument), a new unique id, the visit
        /// code, time, performers and participants. providers and participants must be non-null
        /// because ToArray is called on them.
        /// </summary>
        protected static CCD_SDTC.POCD_MT000040Encounter createCCDEncounter(CCD_SDTC.CE cpt, CCD_SDTC.IVL_TS time, List<CCD_SDTC.POCD_MT000040Performer2> providers, List<CCD_SDTC.POCD_MT000040Participant2> participants, CCD_SDTC.POCD_MT000040Observation visitreason)
        {
            CCD_SDTC.POCD_MT000040Encounter encounter = new CCD_SDTC.POCD_MT000040Encounter();
            //set class and mood code defaults
            encounter.classCode = "ENC";
            encounter.moodCode = CCD_SDTC.x_DocumentEncounterMood.EVN;
            //set the templateId's
            List<CCD_SDTC.II> templateList = new List<CCD_SDTC.II>();
            templateList.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.49", "Encounter"));
            //if this is an R2.1 CCD, add the extended identifier
            templateList.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.49", "Encounter", "2015-08-01"));
            encounter.templateId = templateList.ToArray();
            encounter.id = new CCD_SDTC.II[] { createUniqueId() };
            // A null code becomes an empty CD, so encounter.code is always set.
            if (cpt != null)
                encounter.code = cpt;
            else
                encounter.code = new CCD_SDTC.CD();
            //set time interval and performers
            encounter.effectiveTime = time;
            encounter.performer = providers.ToArray();
            encounter.participant = participants.ToArray();
            // The diagnosis observation sits two levels down: encounter, REFR relationship, an Act
            // with its own templates and LOINC-labelled code, a SUBJ relationship, then the
            // observation. With no observation, entryRelationship is left unset.
            if (visitreason != null)
            {
                CCD_SDTC.POCD_MT000040EntryRelationship visitReasonEntryRelation = new CCD_SDTC.POCD_MT000040EntryRelationship();
                visitReasonEntryRelation.typeCode = CCD_SDTC.x_ActRelationshipEntryRelationship.REFR;
                //we don;t want this Observation block to be the direct child, so we need to insert an Act element
                CCD_SDTC.POCD_MT000040Act visitReasonAct = new CCD_SDTC.POCD_MT000040Act();
                visitReasonEntryRelation.Item = visitReasonAct;
                visitReasonAct.classCode = CCD_SDTC.x_ActClassDocumentEntryAct.ACT;
                visitReasonAct.moodCode = CCD_SDTC.x_DocumentActMood.EVN;
                //set templateId's
                List<CCD_SDTC.II> visitReasonTemplateList = new List<CCD_SDTC.II>();
                // The Act lists the dated template id before the plain one, the reverse of the
                // order used for the encounter above.
                visitReasonTemplateList.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.80", null, "2015-08-01"));
                visitReasonTemplateList.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.80", null));
                visitReasonAct.templateId = visitReasonTemplateList.ToArray();
                visitReasonAct.id = new CCD_SDTC.II[] { createUniqueId() };
                visitReasonAct.code = createCode("29308-4", "2.16.840.1.113883.6.1", null, "Diagnosis");
                CCD_SDTC.POCD_MT000040EntryRelationship subjectEntryRelation = new CCD_SDTC.POCD_MT000040EntryRelationship();
                subjectEntryRelation.typeCode = CCD_SDTC.x_ActRelationshipEntryRelationship.SUBJ;
                visitReasonAct.entryRelationship = new CCD_SDTC.POCD_MT000040EntryRelationship[] { subjectEntryRelation };
                subjectEntryRelation.Item = visitreason;
                encounter.entryRelationship = new CCD_SDTC.POCD_MT000040EntryRelationship[] { visitReasonEntryRelation };
            }
            return encounter;
        }

        /// <summary>
        /// Create a note document record to be added to the clinical document record
        /// </summary>
        /// <param name="clinicalNote"></param>
        /// <returns></returns>
        public virtual CCD_SDTC.POCD_MT000040Act createNoteActivityEntry(ClinicalNote clinicalNote, int entryCount, ref List<Reference> referenceList)
        {
            // Notes whose type maps to no SelectableItem produce no entry, and the caller gets
            // null.
            SelectableItem si = clinicalNote.getSelectableItemForType();
            if (si == null)
                return null;

            CCD_SDTC.POCD_MT000040Act noteAct = new CCD_SDTC.POCD_MT000040Act();
            noteAct.classCode = CCD_SDTC.x_ActClassDocumentEntryAct.ACT;
            noteAct.moodCode = CCD_SDTC.x_DocumentActMood.EVN;
            noteAct.templateId = new CCD_SDTC.II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.202", null, "2016-11-01") };
            noteAct.id = new CCD_SDTC.II[] { createUniqueId() };
            noteAct.code = createCode("34109-9", "2.16.840.1.113883.6.1", "LOINC", "Note");
            noteAct.code.translation = new CCD_SDTC.CD[] { createCode(si) };
            noteAct.text = new CCD_SDTC.ED();
            noteAct.text.reference = new CCD_SDTC.TEL();
            // The text points to a narrative anchor made of the Reference's name followed by its
            // link index plus one; a name "#Note" with link index 2 gives "#Note3". The Reference
            // is appended to referenceList so the caller can build the matching anchor.
            Reference noteRef = new Reference(0, "#Note", entryCount);
            noteAct.text.reference.value = noteRef.name + (noteRef.linkIndex.Value + 1);
            ValneVo.Add<Reference>(ref referenceList, noteRef);
            noteAct.text.Text = new string[] { clinicalNote.note };
            noteAct.statusCode = createStatusCode(entryStatus.Completed);
            noteAct.effectiveTime = new CCD_SDTC.IVL_TS();
            // Only the date part is written, as yyyyMMdd; clinicalNote.date must have a value or
            // .Value throws.
            noteAct.effectiveTime.value = clinicalNote.date.Value.ToString("yyyyMMdd");
            CCD_SDTC.POCD_MT000040Author author = new CCD_SDTC.POCD_MT000040Author();
            noteAct.author = new CCD_SDTC.POCD_MT000040Author[] { author };
            author.templateId = new CCD_SDTC.II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.119") };
            author.time = createTimestamp(clinicalNote.date);
            author.assignedAuthor = new CCD_SDTC.POCD_MT000040AssignedAuthor();
            author.assignedAuthor.id = new CCD_SDTC.II[] { createUniqueId() };
            CCD_SDTC.POCD_MT000040Person authorPerson = new CCD_SDTC.POCD_MT000040Person();
            author.assignedAuthor.Item = authorPerson;
            CCD_SDTC.PN authorName = new CCD_SDTC.PN();
            authorPerson.name = new CCD_SDTC.PN[] { authorName };
            Employee authorEmp = null;
            // The author is looked up by empid in the full employee list only when empid is
            // positive; otherwise, or when no employee matches, the name is "NA".
            if (clinicalNote.empid > 0)
            {
                Employee empFilter = new Employee();
                empFilter.empid = clinicalNote.empid;
                authorEmp = ValneVo.SearchList_GetFirstMatching(empFilter, NORMETOAdmin.Admin.AppDataCont.getEmployeesAll(false, false), NORMETOObject.CompareEmpid());
            }            
            authorName.Text = new string[] { authorEmp != null ? authorEmp.getProName() : "NA" };
            // The organization comes from the instance's comp and currentLocation, not from the
            // note.
            author.assignedAuthor.representedOrganization = createOrganization(comp, currentLocation);
            return noteAct;
        }

        /// <summary>
        /// Create a Care Team Element to be added to the Encounter Activities Element in the CCD Document
        /// </summary>
        /// <param name="careTeamMemberList"></param>
        /// <param name="medcomp"></param>
        /// <param name="entryCount"></param>
        /// <param name="referenceList"></param>
        /// <returns></returns>
        public virtual CCD_SDTC.POCD_MT000040Organizer createCareTeamOrganizerEntry(List<CareTeam.CareTeamMember> careTeamMemberList, MedComp medcomp, int entryCount, ref List<Reference> referenceList)
        {
            // Returns null when the member list is null or empty or when there is no MedComp.
            if (!ValneVo.NotNullOrEmpty(careTeamMemberList) || medcomp == null)
                return null;

            CCD_SDTC.POCD_MT000040Organizer createCareTeamAct = new CCD_SDTC.POCD_MT000040Organizer();
            createCareTeamAct.classCode = CCD_SDTC.x_ActClassDocumentEntryOrganizer.CLUSTER;
            createCareTeamAct.moodCode = "EVN";
            createCareTeamAct.templateId = new CCD_SDTC.II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.500", null, "2019-07-01") };
            createCareTeamAct.id = new CCD_SDTC.II[] { createUniqueId() };
            createCareTeamAct.code = createCode("86744-0", "2.16.840.1.113883.6.1", null, null);
            createCareTeamAct.code.originalText = new CCD_SDTC.ED();
            createCareTeamAct.code.originalText.reference = new CCD_SDTC.TEL();
            // The anchor text is built straight from entryCount, one-based, so entryCount 0 gives
            // "Care Team 1".
            Reference careTeamRef = new Reference(0, "Care Team", entryCount);
            createCareTeamAct.code.originalText.reference.value = "Care Team " + (entryCount + 1);
            createCareTeamAct.statusCode = createStatusCode(entryStatus.Completed);
            // The organizer spans the MedComp's start and end times, the same period each member
            // act gets.
            createCareTeamAct.effectiveTime = createTimeIntervalWithDateTime(medcomp.StartDateTime, medcomp.endDateTime);
            List<CCD_SDTC.POCD_MT000040Component4> careTeamMemberActCalLst = new List<CCD_SDTC.POCD_MT000040Component4>();
            // Members whose act comes back null are skipped rather than ending the loop.
            for (int i=0; i<careTeamMemberList.Count; i++)
            {
                CareTeam.CareTeamMember careTeamMember = careTeamMemberList[i];
                CCD_SDTC.POCD_MT000040Act careTeamMemberAct = createCareTeamMemberAct(careTeamMember, medcomp);
                if (careTeamMemberAct == null)
                    continue;

                CCD_SDTC.POCD_MT000040Component4 careTeamMemberActCal = new CCD_SDTC.POCD_MT000040Component4();
                careTeamMemberActCal.Item = careTeamMemberAct;
                careTeamMemberActCalLst.Add(careTeamMemberActCal);
            }

            // When no member produced an act, null is returned and careTeamRef is not added, so
            // referenceList only gains an entry for an organizer that is actually returned.
            if (!ValneVo.NotNullOrEmpty(careTeamMemberActCalLst))
                return null;

            createCareTeamAct.component = ValneVo.ToArray<CCD_SDTC.POCD_MT000040Component4>(careTeamMemberActCalLst);
            ValneVo.Add<Reference>(ref referenceList, careTeamRef);
            return createCareTeamAct;
        }

        /// <summary>
        /// Builds one PCPR act for a member, with the MedComp's start and end as its time and a
        /// single PRF performer holding the member's ids and name.
        /// </summary>
        public virtual CCD_SDTC.POCD_MT000040Act createCareTeamMemberAct(CareTeam.CareTeamMember careTeamMember, MedComp medcomp)
        {
            if (careTeamMember == null || medcomp == null)
                return null;

            CCD_SDTC.POCD_MT000040Act careTeamMemberAct = new CCD_SDTC.POCD_MT000040Act();
            careTeamMemberAct.classCode = CCD_SDTC.x_ActClassDocumentEntryAct.PCPR;
            careTeamMemberAct.moodCode = CCD_SDTC.x_DocumentActMood.EVN;
            careTeamMemberAct.templateId = new CCD_SDTC.II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.500.1", null, "2019-07-01") };
            careTeamMemberAct.id = new CCD_SDTC.II[] { createUniqueId() };
            careTeamMemberAct.code = createCode("85847-2", "2.16.840.1.113883.6.1", null, null);
            careTeamMemberAct.statusCode = createStatusCode(entryStatus.Completed);
            careTeamMemberAct.effectiveTime = createTimeIntervalWithDateTime(medcomp.StartDateTime, medcomp.endDateTime);

            CCD_SDTC.POCD_MT000040Performer2 performer = new CCD_SDTC.POCD_MT000040Performer2();
            careTeamMemberAct.performer = new CCD_SDTC.POCD_MT000040Performer2[] { performer };
            performer.typeCode = CCD_SDTC.ParticipationPhysicalPerformer.PRF;
            performer.assignedEntity = new CCD_SDTC.POCD_MT000040AssignedEntity();
            List<CCD_SDTC.II> ids = null;
            // The performer always gets a new unique id. An identifier under the second root,
            // carrying the employee's npi as its third argument, is added only when the member has
            // an employee with a non-empty npi.
            ValneVo.Add<CCD_SDTC.II>(ref ids, createUniqueId());
            if (careTeamMember.employee != null && !string.IsNullOrEmpty(careTeamMember.employee.npi))
                ValneVo.Add<CCD_SDTC.II>(ref ids, createIdentifier("2.16.840.1.113883.4.6", null, careTeamMember.employee.npi));
            performer.assignedEntity.id = ValneVo.ToArray<CCD_SDTC.II>(ids);
            performer.assignedEntity.assignedPerson = new CCD_SDTC.POCD_MT000040Person();
            CCD_SDTC.PN name = new CCD_SDTC.PN();
            performer.assignedEntity.assignedPerson.name = new CCD_SDTC.PN[] { name };
            List<CCD_SDTC.ENXP> nameList = null;
            // Each name part prefers the member's own field and falls back to the linked
            // employee's. The middle name is also written as a given-name part, so a full name
            // yields two given parts and then a family part.
            CCD_SDTC.engiven first = null;
            if (!string.IsNullOrEmpty(careTeamMember.firstName))
            {
                first = new CCD_SDTC.engiven();
                first.Text = new string[] { careTeamMember.firstName };
            }
            else if (careTeamMember.employee != null && !string.IsNullOrEmpty(careTeamMember.employee.first))
            {
                first = new CCD_SDTC.engiven();
                first.Text = new string[] { careTeamMember.employee.first };
            }
            ValneVo.Add<CCD_SDTC.ENXP>(ref nameList, first);
            CCD_SDTC.engiven middle = null;
            if (!string.IsNullOrEmpty(careTeamMember.middleName))
            {
                middle = new CCD_SDTC.engiven();
                middle.Text = new string[] { careTeamMember.middleName };
            }
            else if (careTeamMember.employee != null && !string.IsNullOrEmpty(careTeamMember.employee.middle))
            {
                middle = new CCD_SDTC.engiven();
                middle.Text = new string[] { careTeamMember.employee.middle };
            }
            ValneVo.Add<CCD_SDTC.ENXP>(ref nameList, middle);
            CCD_SDTC.enfamily last = null;
            if (!string.IsNullOrEmpty(careTeamMember.lastName))
            {
                last = new CCD_SDTC.enfamily();
                last.Text = new string[] { careTeamMember.lastName };
            }
            else if (careTeamMember.employee != null && !string.IsNullOrEmpty(careTeamMember.employee.last))
            {
                last = new CCD_SDTC.enfamily();
                last.Text = new string[] { careTeamMember.employee.last };
            }
            ValneVo.Add<CCD_SDTC.ENXP>(ref nameList, last);
            name.Items = ValneVo.ToArray<CCD_SDTC.ENXP>(nameList);
            
            return careTeamMemberAct;
        }
    }
}
