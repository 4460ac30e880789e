/*
 * Builds HL7 CDA clinical documents of type POCD_MT000040ClinicalDocument from practice, location,
 * provider and patient data. Each public entry point resets the section collection and the
 * document, fills the header and sections, then calls sectionColl.set; get dispatches to the
 * virtual load, create and createHeader chain that document types override. Audit details from
 * patient and medical-record lookups are merged into the shared alAddWrap field. Further helpers
 * serialize the document, reshape time intervals, and find or lazily create the structured body
 * and its sections.
 */
using CCD_SDTC;
using normeto.opti.medlineplus;
using normeto.opti.umls.restful;
using normeto.opti.utilities;
using normeto.opti.uts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using String = System.String;
using Object = System.Object;

using ValneVo = normeto.opti.utilities.ValneVo;
using NORMETOString = normeto.opti.utilities.NORMETOString;
using SelectableItem = normeto.opti.utilities.SelectableItem;

namespace normeto.libs
{
  public partial class ccdWrapper : Wrapper
  {
    #region Load

    /// <summary>
    /// Fills the instruction section from every medical record's decision aids, reporting progress
    /// through bw when one is given. It works on the existing sectionColl, which nothing here
    /// creates.
    /// </summary>
    private void loadCCDClinicalSummary(BackgroundWorker bw, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // The out parameter is assigned first because a cancellation inside the record loop returns
      // early and leaves it null.
      alAddWrap = null;
      if (bw != null) bw.ReportProgress(0, "Loading Basic Info");


      AuditLog_RecordAction.AddWrapper alAddWrap1 = null;
      // Load basic info
      this.generate();

      // Load Med recs
      if (bw != null) bw.ReportProgress(0, "Loading Med Recs");
      MedComp[] mecs = NORMETOAdmin.Admin.getMedComp(this.acctid, out alAddWrap1);
      Patient pat = NORMETOAdmin.Admin.getPatient(this.acctid, out alAddWrap1);

      // Load Templates
      Dictionary<String, Field[]> fieldDict = new Dictionary<String, Field[]>();
      if (bw != null) bw.ReportProgress(0, "Loading Templates");

      // Reads each distinct template's fields file once; for example, three records sharing two
      // template ids cause two reads.
      if (NORMETOArray.NotNullOrEmpty(mecs))
      {
        for (int i = 0; i < mecs.Length; i++)
        {
          if (!fieldDict.ContainsKey(mecs[i].templateid))
            fieldDict.Add(mecs[i].templateid, NORMETOAdmin.Admin.readFieldsFile(NORMETOAdmin.MedRecDataType.All, mecs[i].templateid));
        }
      }

      // Load Clinical Instructions
      if (bw != null) bw.ReportProgress(0, "Loading Instructions");
      List<MedComp.onlnineSearchResults> ols = new List<MedComp.onlnineSearchResults>();
      instructionSection instSec = this.sectionColl.getSection<instructionSection>();
      if (NORMETOArray.NotNullOrEmpty(mecs))
      {
        for (int i = 0; i < mecs.Length; i++)
        {
          // On cancellation the method returns before sectionColl.set, so the sections are never
          // written.
          if (bw != null && bw.CancellationPending) return;

          List<MedRecClinicalInstruction> mr_cis = new List<MedRecClinicalInstruction>();
          // This lookup relies on the earlier loop having added an entry for every template id in
          // mecs.
          Field[] fs = fieldDict[mecs[i].templateid];
          AuditLog_RecordAction.AddWrapper alAddWrap2 = null;

          // The progress base is the record's share of 100: with 4 records, record 2 starts at 2 *
          // 100 / 4 = 50. The ols list is passed by ref and shared by all records.
          mr_cis.AddRange(mecs[i].getMedRecDecisionAids(fs, MedLinePlus.language.English, pat.patient_sex, pat.birthday, bw, i * 100 / mecs.Length, ref ols, false, out alAddWrap2));
          // Merges this record's audit data into the shared field that is handed back at the end.
          AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap2);
          // Records without a start time file their instructions under DateTime.MinValue.
          DateTime dt = mecs[i].startDateTime ?? DateTime.MinValue;
          foreach (MedRecClinicalInstruction mr_ci in mr_cis)
            instSec.addInstruction(dt, mr_ci.type, mr_ci.instructions);
        }
      }

      // if there are no instructions then create an instruction section and set the basic info to no info
      if (!instSec.hasEntries())
      {
        // A placeholder entry keeps the section from being empty when no record produced
        // instructions.
        instSec.addInstruction(DateTime.Now, new SelectableItem("409073007", "Instruction", "2.16.840.1.113883.6.96"), "No Special Instructions", true);
      }

      this.sectionColl.set();
      alAddWrap = this.alAddWrap;
    }

    /// <summary>
    /// Starts from a new section collection and document, so nothing from an earlier build carries
    /// over.
    /// </summary>
    public POCD_MT000040ClinicalDocument getCCDTransitionOfCare(InsProvider referraldoc, String reason4referral, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      this.sectionColl = new ccdSectionCollection(this);
      this.ccd = new POCD_MT000040ClinicalDocument();
      this.summaryloaded = false;
      this.loadCCDTransitionOfCare(referraldoc, reason4referral);

      alAddWrap = this.alAddWrap;

      return this.ccd;
    }

    private void loadCCDTransitionOfCare(InsProvider referraldoc, String reason4referral)
    {
      Company comp = NORMETOAdmin.Admin.getComp();
      List<NORMETOLocation> locs = NORMETOAdmin.Admin.AppDataCont.getLocations(false, false);
      // Picks the location whose id matches the admin's current locid, using the location id
      // comparer.
      NORMETOLocation loc = ValneVo.SearchList_GetFirstMatching<NORMETOLocation>(new NORMETOLocation(NORMETOAdmin.Admin.locid), locs, NORMETOLocation.CompareLocid());

      ccd.title = createString("Encounter Summary");

      ccd.realmCode = new CS[] { usRealmCode() };
      ccd.typeId = createRootTypeId();

      List<II> templateIdList = new List<II>();
      templateIdList.Add(createIdentifier("2.16.840.1.113883.10.20.22.1.1", ""));
      templateIdList.Add(createIdentifier("2.16.840.1.113883.10.20.22.1.2", ""));

      // For R2.1 the two template ids are repeated with a version extension; other versions keep
      // only the pair without one.
      if (Version.Equals("R2.1"))
      {
        templateIdList.Add(createIdentifier("2.16.840.1.113883.10.20.22.1.1", null, "2015-08-01"));
        templateIdList.Add(createIdentifier("2.16.840.1.113883.10.20.22.1.2", null, "2015-08-01"));
      }

      ccd.templateId = templateIdList.ToArray();

      ccd.id = createIdentifier(new SelectableItem("Encounter Summary", "Crystal Practice Management", "2.16.840.1.113883.19"));
      ccd.code = createCodeE("34133-9", "2.16.840.1.113883.6.1", "LOINC", "Summarization of episode note");
      ccd.effectiveTime = this.createTimestamp(DateTime.Now);
      ccd.languageCode = englishLanguage();
      ccd.confidentialityCode = createCodeE(new SelectableItem("N", "Normal", "2.16.840.1.113883.5.25"));

      // The interval runs from midnight today to the current time and serves both the encounter
      // and the service event.
      IVL_TS timeInterval = createTimeIntervalWithDateTime(DateTime.Today, DateTime.Now);

      POCD_MT000040InformationRecipient informationRecipient = new POCD_MT000040InformationRecipient();
      informationRecipient.intendedRecipient = this.createIntendedRecipient(referraldoc);
      ccd.informationRecipient = new POCD_MT000040InformationRecipient[] { informationRecipient };

      // One empty code fills both code arguments of the encompassing encounter.
      CE code = createCodeE(null, null, null, null);  // no responsibility, fnType, etc.

      POCD_MT000040Component1 component1 = new POCD_MT000040Component1();

      List<POCD_MT000040EncounterParticipant> encounterParticipantList = new List<POCD_MT000040EncounterParticipant>();
      encounterParticipantList.Add(this.createCCDEncounterParticipant(provider, comp, loc));
      component1.encompassingEncounter = createCCDEncompEncounter(code, timeInterval, code, encounterParticipantList);

      ccd.componentOf = component1;

      POCD_MT000040DocumentationOf documentationOf = new POCD_MT000040DocumentationOf();
      ccd.documentationOf = new POCD_MT000040DocumentationOf[] { documentationOf };

      // No extra performers are passed, only an empty list.
      documentationOf.serviceEvent = this.createCCDServiceEvent(timeInterval, provider, comp, loc, null, new List<POCD_MT000040Performer1>());

      POCD_MT000040RecordTarget recordTarget = new POCD_MT000040RecordTarget();

      AuditLog_RecordAction.AddWrapper patientAddWrap = null;
      Patient patient = NORMETOAdmin.Admin.getPatient(acctid, out patientAddWrap);
      recordTarget.patientRole = this.createPatientRole(patient, comp, loc, true, null, out patientAddWrap);
      // Adds the patient's audit data to the shared field returned by getCCDTransitionOfCare.
      AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, patientAddWrap);
      ccd.recordTarget = new POCD_MT000040RecordTarget[] { recordTarget };

      // The author time reuses the document's effectiveTime, so both carry the same instant.
      ccd.author = new POCD_MT000040Author[] { this.createAuthor(ccd.effectiveTime, comp, loc, provider) };
      ccd.informant = new POCD_MT000040Informant12[] { this.createInformant(provider, comp, loc) };

      POCD_MT000040AssignedCustodian custodian = new POCD_MT000040AssignedCustodian();
      custodian.representedCustodianOrganization = this.createCustodianOrg(comp, loc);
      ccd.custodian = new POCD_MT000040Custodian();
      ccd.custodian.assignedCustodian = custodian;

      POCD_MT000040LegalAuthenticator legalAuthenticator = new POCD_MT000040LegalAuthenticator();

      legalAuthenticator.time = ccd.effectiveTime;
      legalAuthenticator.signatureCode = createCodeS("S");
      // Reuses the informant's assigned entity, so this must run after ccd.informant is set; the
      // as cast gives null if Item is another type.
      legalAuthenticator.assignedEntity = ccd.informant[0].Item as POCD_MT000040AssignedEntity;

      ccd.legalAuthenticator = legalAuthenticator;


      // Reason For Referral

      reasonForReferralSection reasonForReferralSection = sectionColl.getSection<reasonForReferralSection>();

      // An empty or null reason leaves the section's item list untouched.
      if (!String.IsNullOrEmpty(reason4referral))
        reasonForReferralSection.itemList = new List<Object>(new Object[] { reason4referral });

      this.loadMedHistory(comp, loc, patient, null, null, null);



      // Instruction
      instructionSection instSec = this.sectionColl.getSection<instructionSection>();

      // if there are no instructions then create an instruction section and set the basic info to no info
      if (!instSec.hasEntries())
      {
        instSec.addInstruction(DateTime.Now, new SelectableItem("409073007", "Instruction", "2.16.840.1.113883.6.96"), "No Special Instructions", true);
      }

      // Blank sections are created before set so they are written along with the filled ones.
      sectionColl.createBlank();

      sectionColl.set();

      // Records the collected audit data as a copy into the CCD.
      AuditLog_RecordAction.convertAndAdd2(this.alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to CCD");
    }

    #endregion

    /// <summary>
    /// Resets the collection, the document and summaryloaded, then runs the virtual load, so an
    /// override decides what the returned document holds.
    /// </summary>
    public virtual POCD_MT000040ClinicalDocument get()
    {
      this.sectionColl = new ccdSectionCollection(this);
      this.ccd = new POCD_MT000040ClinicalDocument();
      this.summaryloaded = false;
      this.load();
      return this.ccd;
    }

    /// <summary>
    /// Fills the ccd field. A document type overrides load, create and createHeader; the base
    /// document gets its header only.
    /// </summary>
    protected virtual void load()
    {
      create();
    }

    /// <summary>
    /// Builds the header through the overridable createHeader and returns the same ccd field.
    /// </summary>
    protected virtual POCD_MT000040ClinicalDocument create()
    {
      createHeader();
      return this.ccd;
    }

    /// <summary>
    /// Empty in the base document; a document type overrides it to fill the header.
    /// </summary>
    protected virtual void createHeader()
    {
    }

    /// <summary>
    /// Serializes whatever ccd currently holds, so get or another builder must run first for useful
    /// output.
    /// </summary>
    public String getCCDxmlString()
    {
      return NORMETOAdmin.Serialize2(this.ccd);
    }

    public byte[] getCCDbytes()
    {
      return StrToByteArray(getCCDxmlString());
    }

    #region Static Methods

    /// <summary>
    /// An interval whose only element is named low becomes a new interval whose value is that low's
    /// value, for example {low: X} gives {value: X}. Any other shape, including none, returns the
    /// same object unchanged.
    /// </summary>
    public static IVL_TS switchLowToValue(IVL_TS t)
    {
      if (t.ItemsElementName != null &&
          t.ItemsElementName.Length == 1 &&
          t.ItemsElementName[0].ToString().Equals("low"))
      {
        IVL_TS newIVLTS = new IVL_TS();
        newIVLTS.value = ((IVXB_TS)t.Items[0]).value;

        return newIVLTS;
      }
      else
      {
        return t;
      }
    }

    #endregion

    #region Create

    /// <summary>
    /// Creates the component, the structured body and an empty component array when missing, so
    /// callers can add sections safely. The cast throws if component.Item already holds a different
    /// type.
    /// </summary>
    protected POCD_MT000040StructuredBody getCCDBody()
    {
      POCD_MT000040ClinicalDocument ccd = this.ccd;
      if (ccd.component == null) ccd.component = new POCD_MT000040Component2();
      if (ccd.component.Item == null) ccd.component.Item = new POCD_MT000040StructuredBody();
      POCD_MT000040StructuredBody body = (POCD_MT000040StructuredBody)ccd.component.Item;

      if (body.component == null) body.component = new POCD_MT000040Component3[0];

      return body;
    }

    /// <summary>
    /// Looks up by the item's Code only.
    /// </summary>
    protected POCD_MT000040Section getCCDSection(SelectableItem idRoot)
    {
      return this.getCCDSection(idRoot.Code);
    }

    /// <summary>
    /// Linear search through the body's components for the first section whose code matches idRoot;
    /// sections with no code are skipped.
    /// </summary>
    private POCD_MT000040Section getCCDSection(String idRoot)
    {
      // code searching method
      foreach (POCD_MT000040Component3 comp3 in this.getCCDBody().component)
        if (comp3.section != null && comp3.section.code != null)
          if (idRoot.Equals(comp3.section.code.code))
            return comp3.section;
      // No section with that code exists yet.
      return null;
    }

    /// <summary>
    /// Hook for document types to add blank sections; the base does nothing.
    /// </summary>
    protected virtual void createBlankSections()
    {
    }

    #endregion
  }
}
