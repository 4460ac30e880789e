/*
 * Builds a clinical summary document for one patient account as an object tree of CCD_SDTC types,
 * ready for XML serialization. A constructor fixes the account, and optionally a provider, an
 * existing document or a preselected set of visits, invoices and files. generate fills the header
 * first, because the header loads the company, the current location, the patient and the visit
 * array, and generateBody and the section collection then read them. Every step that touches
 * patient data merges its audit entries into the shared alAddWrap. getCCDSummary and
 * getCCDClinicalSummary build the document at most once each, guarded by their flags, and return
 * the cached tree afterwards.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        #region MEMBERS & PROPERTIES

        public const string GARTELIX_ID = "8e2dde04-e90e-41d8-8986-1f76aac596c8";

        /// <summary>
        /// When above zero, this employee id narrows the visit query in generateHeader, and the
        /// provider search then uses only that employee instead of every employee.
        /// </summary>
        public int? filterEmpid = null;
        /// <summary>
        /// Filled by generateHeader from the chosen provider, or else from the company group value
        /// for the current location; it is set to null unless exactly 10 characters remain after
        /// getNumericStr.
        /// </summary>
        public string npi = null;
        /// <summary>
        /// Filled like npi, but it is kept only when exactly 9 characters remain after
        /// getNumericStr.
        /// </summary>
        public string tin = null;

        public bool debug = false;
        protected ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType = null;
        public ClinicalQualityMeasureMips.SubmissionType? MipsSubmissionType { get { return mipsSubmissionType; } }

        //IMPORTANT: VERSION NUMBERS MUST BE FORMATTED LIKE THIS: R1.10, R1.11, R1.2, R1.3
        public virtual string Version { get { return "R1.1"; } }
        /// <summary>
        /// Created fresh by the constructors and again before each first build in getCCDSummary and
        /// getCCDClinicalSummary, so sections never carry over from an earlier document.
        /// </summary>
        protected ccdSectionCollection sectionColl;
        public ccdSectionCollection SectionColl { get { return this.sectionColl; } }
        protected DateTimeStartEnd dtStartEnd = null;
        protected CCD_SDTC.POCD_MT000040ClinicalDocument ccd;
        protected PatientWithInfo patW = null;
        /// <summary>
        /// Accumulated audit record for this build; generate stamps it with the account id, and the
        /// get methods pass it out to the caller.
        /// </summary>
        public AuditLog_RecordAction.AddWrapper alAddWrap = null;
        public CCD_SDTC.POCD_MT000040ClinicalDocument CcdDocument { get { return this.ccd; } }
        protected DateTime? startDate = null, endDate = null;

        /// <summary>
        /// comp, locationList and currentLocation are loaded at the start of generateHeader and
        /// reused by every later header and body step.
        /// </summary>
        protected Company comp = null;
        private List<NORMETOLocation> locationList = null;
        protected NORMETOLocation currentLocation = null;
        /// <summary>
        /// Visits used for the document; it is null until generateHeader queries them, unless the
        /// selected-data constructor supplied them.
        /// </summary>
        private MedComp[] mcArr = null;
        /// <summary>
        /// First element of mcArr, taken in array order rather than start-time order; it is the
        /// source for data enterer, informants, participants, chief complaint, care team and the
        /// service period.
        /// </summary>
        private MedComp mcMain = null;
        private Patient pat = null;
        private Invoice[] invs = null;
        private File[] ehrfiles = null;
        /// <summary>
        /// True only through the constructor that takes explicit arrays; generateHeader then skips
        /// both visit queries and uses what was passed in.
        /// </summary>
        private bool useSelectedData = false;
        /// <summary>
        /// Default timestamp formats; subclasses can override them to change how header and body
        /// times are written.
        /// </summary>
        public virtual string HeaderEffectiveTimeDateFormat { get { return "yyyyMMddHHmmss"; } }
        public virtual string BodyEffectiveTimeLongDateFormat { get { return "yyyyMMddHHmmss"; } }
        public virtual bool DateFormatReverseOffset { get { return false; } }

        protected bool summaryloaded = false;
        protected bool clinicalSummaryloaded = false;

        //List that contains empid of all doctors that may have been involved with the visits at the moment of creating a CCD Clinical Summary
        private List<int> shouldReceiveCredit_empidList = null;

        #endregion MEMBERS & PROPERTIES

        #region CONSTRUCTORS & INITIALIZATION

        /// <summary>
        /// Leaves sectionColl and ccd null; getCCDSummary and getCCDClinicalSummary create both
        /// before building, so use one of those rather than generate directly.
        /// </summary>
        public ccdWrapper()
        {
        }

        public ccdWrapper(int acctid)
            : this(acctid, false)
        {
        }

        /// <summary>
        /// Starts with an empty document and a section collection bound to this wrapper; provider
        /// is found later in generateHeader.
        /// </summary>
        public ccdWrapper(int acctid, bool debug)
            : base(acctid)
        {
            this.debug = debug;
            sectionColl = new ccdSectionCollection(this);
            ccd = new CCD_SDTC.POCD_MT000040ClinicalDocument();
        }

        /// <summary>
        /// A null document is replaced by an empty one, so later header code can assume ccd exists.
        /// </summary>
        public ccdWrapper(CCD_SDTC.POCD_MT000040ClinicalDocument ccd, int acctid, Employee provider)
            : base(acctid, provider)
        {
            sectionColl = new ccdSectionCollection(this);
            this.ccd = ccd;
            if (ccd == null)
                this.ccd = new CCD_SDTC.POCD_MT000040ClinicalDocument();
        }

        /// <summary>
        /// Deserializes the XML string into the document type and delegates, so a failed or null
        /// result also ends up as an empty document.
        /// </summary>
        public ccdWrapper(string ccd, int acctid, Employee provider)
            : this(NORMETOAdmin.Deserialize<CCD_SDTC.POCD_MT000040ClinicalDocument>(ccd, true), acctid, provider)
        {
        }

        public ccdWrapper(int acctid, Employee provider)
            : base(acctid, provider)
        {
            sectionColl = new ccdSectionCollection(this);
            ccd = new CCD_SDTC.POCD_MT000040ClinicalDocument();
        }

        public ccdWrapper(int acctid, Employee provider, bool debug)
            : base(acctid, provider)
        {
            this.debug = debug;
            sectionColl = new ccdSectionCollection(this);
            ccd = new CCD_SDTC.POCD_MT000040ClinicalDocument();
        }

        /// <summary>
        /// Stores preselected visits, invoices and files and sets useSelectedData, so
        /// generateHeader builds from exactly these visits and never queries the account for
        /// others.
        /// </summary>
        public ccdWrapper(int acctid, MedComp[] mcArr, Invoice[] invs, File[] files)
            : base(acctid)
        {
            this.mcArr = mcArr;
            this.invs = invs;
            this.ehrfiles = files;
            this.useSelectedData = true;
            sectionColl = new ccdSectionCollection(this);
            ccd = new CCD_SDTC.POCD_MT000040ClinicalDocument();
        }

        #endregion CONSTRUCTORS & INITIALIZATION

        /// <summary>
        /// The order matters: generateHeader loads comp, currentLocation, pat and mcArr, which
        /// generateBody passes to loadMedHistory, and blank sections are created before
        /// sectionColl.set runs.
        /// </summary>
        protected void generate()
        {
            this.generateHeader();
            this.generateBody();
            this.sectionColl.createBlank();
            this.createBlankSections();
            this.sectionColl.set();

            // The audit wrapper may still be null here when no header step produced audit data;
            // only an existing log gets the account id.
            if (this.alAddWrap != null && this.alAddWrap.auditLog != null)
                this.alAddWrap.auditLog.acctid = this.acctid;

            // A reflection pass over the finished document; when it reports an ignored field,
            // every string value is cleaned for XML serialization. Any exception is caught and
            // discarded, so the document is still returned without the cleanup.
            try
            {
                bool fieldWasIgnored = false;
                IxdeLor.ObjectReflection obj = new IxdeLor.ObjectReflection(null, null, this.ccd, null, out fieldWasIgnored);
                if (fieldWasIgnored)
                    obj.cleanAllStringValuesForXmlSerialization();
            }
            catch (Exception)
            {
            }
        }

        public Patient Pat { get { return pat; } }

        public List<int> ShouldReceiveCredit_empidList
        {
            get { return shouldReceiveCredit_empidList; }
        }

        #region GENERATING HEADER
        /// <summary>
        /// Loads company and location, gathers visits, chooses the provider plus NPI and TIN, and
        /// then fills title, ids, record target, author, data enterer, informants, custodian,
        /// recipient, authenticators, participants and the service event, adding audit subtypes for
        /// what was found.
        /// </summary>
        protected virtual void generateHeader()
        {
            // Local audit wrapper that each lookup's out parameter overwrites; only some results
            // are merged into this.alAddWrap.
            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            this.comp = NORMETOAdmin.Admin.AppDataCont.getCompany(false);
            this.locationList = NORMETOAdmin.Admin.AppDataCont.getLocations(false);
            // The current location is the entry in the company's list whose locid matches the
            // admin's locid; it is null when none matches.
            this.currentLocation = ValneVo.SearchList_GetFirstMatching<NORMETOLocation>(new NORMETOLocation(NORMETOAdmin.Admin.locid), this.locationList, NORMETOLocation.CompareLocid());

            if (!useSelectedData)
            {
                if (filterEmpid.HasValue
                    && filterEmpid.Value > 0)
                    mcArr = NORMETOAdmin.Admin.getMedComp(acctid, null, null, filterEmpid.Value, out alAddWrap);
                else
                    mcArr = NORMETOAdmin.Admin.getMedComp(acctid, out alAddWrap);
            }

            // Each visit with a positive empid adds that id to the credit list; visits with empid
            // zero or below are skipped.
            if (NORMETOArray.NotNullOrEmpty(mcArr))
            {
                foreach (MedComp mc in mcArr)
                {
                    if (mc.empid <= 0)
                        continue;
                    ValneVo.InsertIntoSortedList<int>(ref shouldReceiveCredit_empidList, mc.empid, NORMETOInt.CompareNormal());
                }
            }

            // Visits are sorted by start time and then reversed, so the provider search walks them
            // in the opposite order of that sort.
            List<MedComp> mcList = NORMETOArray.ToList(mcArr);
            ValneVo.Sort(ref mcList, MedComp.CompareStartDateTime());
            List<MedComp> mcListReverse = ValneVo.getNewList(mcList);
            ValneVo.reverse(mcListReverse);
            List<Employee> empList2 = null;
            // With a filter, the employee list holds just that one employee; otherwise it is every
            // employee, sorted by empid.
            if (filterEmpid.HasValue
                && filterEmpid.Value > 0)
            {
                Employee emp2 = NORMETOAdmin.Admin.getEmployee(filterEmpid.Value);
                empList2 = new List<Employee>(new Employee[] { emp2 });
            }
            else
            {
                Employee[] empArr = NORMETOAdmin.Admin.getAllEmps();
                empList2 = NORMETOArray.ToList(empArr);
                ValneVo.Sort(ref empList2, Employee.CompareEmpid());
            }
            // Provider fallback chain: last doctor with a valid NPI across the reversed visits,
            // then the first doctor with a valid NPI among employees, then any first doctor. The
            // first two steps also set npi and tin.
            provider = MedComp.getLastDoctorWithValidNpi(mcListReverse, empList2, out npi, out tin);
            if (provider == null)
                provider = Employee.getFirstDoctorWithValidNpi(empList2, out npi, out tin);

            if (provider == null)
                provider = Employee.getFirstDoctor(empList2);

            // Missing identifiers fall back to company-level values for the current location. For
            // example, a provider without a TIN gets the company tax id, which is then checked as
            // 9 digits.
            if (String.IsNullOrEmpty(npi))
                npi = comp.getPlainGroupNPI(NORMETOAdmin.Admin.locid);
            if (String.IsNullOrEmpty(tin))
                tin = comp.getPlainTaxId(NORMETOAdmin.Admin.locid);

            // Normalize and validate. For example, a company NPI that leaves 10 characters after
            // getNumericStr is kept, while 9 characters becomes null and the identifier is
            // dropped.
            npi = NORMETOString.getNumericStr(npi);
            if (NORMETOString.getLength(npi) != 10)
                npi = null;
            tin = NORMETOString.getNumericStr(tin);
            if (NORMETOString.getLength(tin) != 9)
                tin = null;

            if (NORMETOArray.NotNullOrEmpty(mcArr))
            {
                mcMain = mcArr[0];
            }

            ccd.title = generateHeader_title();
            ccd.realmCode = new CCD_SDTC.CS[] { usRealmCode() };
            ccd.typeId = createRootTypeId();

            ccd.templateId = generateHeader_templateId();
            ccd.id = createIdentifier(new SelectableItem("ClinicalSummary", "Crystal Practice Management", "2.16.840.1.113883.19"));
            ccd.code = generateHeader_code();
            ccd.effectiveTime = this.createTimestamp(System.DateTime.Now);
            ccd.languageCode = englishLanguage();
            ccd.confidentialityCode = confidentialityCode();

            // The patient is loaded here, and its audit data is merged into this.alAddWrap right
            // after the patient role is built.
            CCD_SDTC.POCD_MT000040RecordTarget recordTarget = new CCD_SDTC.POCD_MT000040RecordTarget();
            alAddWrap = null;
            pat = NORMETOAdmin.Admin.getPatient(acctid, out alAddWrap);
            recordTarget.patientRole = this.createPatientRole(pat, comp, currentLocation, true, null, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);

            ccd.recordTarget = new CCD_SDTC.POCD_MT000040RecordTarget[] { recordTarget };

            // A second visit query for the case where none ran or returned null earlier; it is
            // skipped when data was preselected.
            if (mcArr == null
                && !useSelectedData)
                mcArr = NORMETOAdmin.Admin.getMedComp(acctid, out alAddWrap);

            // The author time is the first visit's start date in yyyyMMdd form, or the document's
            // effective time when there are no visits.
            CCD_SDTC.TS timestamp = this.ccd.effectiveTime;
            if (NORMETOArray.NotNullOrEmpty(mcArr))
            {
                timestamp = new CCD_SDTC.TS();
                timestamp.value = mcArr[0].StartDateTime.ToString("yyyyMMdd");
            }

            CCD_SDTC.POCD_MT000040Author author = createAuthor(timestamp, comp, currentLocation, provider);
            ccd.author = new CCD_SDTC.POCD_MT000040Author[] { author };

            bool wasAdded_dataEnterer = false;

            // Data enterer: the first row of the mcMain table with DataEnterer equal to "true"
            // (any case) whose employee differs from the provider. If the id lookup fails, the
            // row's own First, Middle and Last are used, and rows without both First and Last are
            // skipped.
            if (mcMain != null)
            {
                string dataEntererXML = mcMain.getValue(-156);
                DataTable dt = null;
                Utilities.loadDataTable(dataEntererXML, ref dt);
                if (dt != null
                    && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string isDataEnterer_str = EvvoNixRow.getStringValueForColumn(dr, "DataEnterer");
                        bool isDataEnterer = String.Equals(isDataEnterer_str, "true", StringComparison.InvariantCultureIgnoreCase);
                        if (!isDataEnterer)
                            continue;

                        string emp_str = EvvoNixRow.getStringValueForColumn(dr, "Employee");
                        int emp_int = 0;
                        Employee emp = null;
                        if (!String.IsNullOrEmpty(emp_str))
                            if (int.TryParse(emp_str, out emp_int))
                                if (emp_int > 0)
                                    emp = NORMETOAdmin.Admin.getEmployee(emp_int);

                        // The provider is already the author, so a row naming the same empid is
                        // not repeated as data enterer.
                        if (provider != null
                            && emp_int > 0
                            && provider.empid.Equals(emp_int))
                            continue;

                        if (emp == null)
                        {
                            string first = EvvoNixRow.getStringValueForColumn(dr, "First");
                            string last = EvvoNixRow.getStringValueForColumn(dr, "Last");
                            if (String.IsNullOrEmpty(first)
                                || String.IsNullOrEmpty(last))
                                continue;

                            string middle = EvvoNixRow.getStringValueForColumn(dr, "Middle");
                            emp = new Employee();
                            emp.first = first;
                            emp.last = last;
                            emp.middle = middle;
                        }

                        wasAdded_dataEnterer = true;
                        string title = EvvoNixRow.getStringValueForColumn(dr, "Title");
                        CCD_SDTC.POCD_MT000040AssignedEntity assignedEntity = this.createAssignedEntity(emp, comp, currentLocation, title, null);
                        ccd.dataEnterer = new CCD_SDTC.POCD_MT000040DataEnterer();
                        ccd.dataEnterer.assignedEntity = assignedEntity;
                        // Only one data enterer is allowed, so the loop stops at the first
                        // qualifying row.
                        break;
                    }
                }
            }

            bool wasAdded_informant = false;
            List<CCD_SDTC.POCD_MT000040Informant12> informantList = null;
            // The provider's informant is always added first, so index 0 of ccd.informant is the
            // provider's; the authenticators below read that index.
            ValneVo.Add<CCD_SDTC.POCD_MT000040Informant12>(ref informantList, this.createInformant(provider, comp, currentLocation));

            // Extra informants come from rows marked Informant "true" that have both First and
            // Last. Each becomes a related person with a relationship code when REL2 matches the
            // relationship code list.
            if (mcMain != null)
            {
                string informantsXML = mcMain.getValue(-155);
                DataTable dt = null;
                Utilities.loadDataTable(informantsXML, ref dt);
                if (dt != null
                    && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string isInformant_str = EvvoNixRow.getStringValueForColumn(dr, "Informant");
                        string first = EvvoNixRow.getStringValueForColumn(dr, "First");
                        string last = EvvoNixRow.getStringValueForColumn(dr, "Last");
                        bool isInformant = String.Equals(isInformant_str, "true", StringComparison.InvariantCultureIgnoreCase);
                        if (!isInformant
                            || String.IsNullOrEmpty(first)
                            || String.IsNullOrEmpty(last))
                            continue;

                        string title = EvvoNixRow.getStringValueForColumn(dr, "Title");
                        string middle = EvvoNixRow.getStringValueForColumn(dr, "Middle");
                        string rel_str = EvvoNixRow.getStringValueForColumn(dr, "REL2");
                        string phone = EvvoNixRow.getStringValueForColumn(dr, "Phone");
                        string phone2 = EvvoNixRow.getStringValueForColumn(dr, "Phone2");

                        string address1 = EvvoNixRow.getStringValueForColumn(dr, "Address1");
                        string address2 = EvvoNixRow.getStringValueForColumn(dr, "Address2");
                        string city = EvvoNixRow.getStringValueForColumn(dr, "City");
                        string state = EvvoNixRow.getStringValueForColumn(dr, "State");
                        string zip = EvvoNixRow.getStringValueForColumn(dr, "Zip");
                        string country = EvvoNixRow.getStringValueForColumn(dr, "Country");

                        CCD_SDTC.POCD_MT000040Informant12 informant = new CCD_SDTC.POCD_MT000040Informant12();
                        CCD_SDTC.POCD_MT000040RelatedEntity relatedEntity = new CCD_SDTC.POCD_MT000040RelatedEntity();
                        informant.Item = relatedEntity;
                        relatedEntity.classCode = "PRS";
                        SelectableItem patRelationship = ValneVo.SearchList_GetFirstMatching(new SelectableItem(rel_str), SelectableItem.getRelationshipCcdCodeSortedList(), SelectableItem.CompareCode());
                        if (patRelationship != null)
                            relatedEntity.code = createCodeE(patRelationship);

                        InsName iName = new InsName(title, first, middle, last, String.Empty);
                        CCD_SDTC.POCD_MT000040Person person = this.createPerson(iName);
                        relatedEntity.relatedPerson = person;
                        // A telecom is set only when both phone parts are present, and they are
                        // joined without a separator; for example "555" and "1234" give "5551234".
                        if (!String.IsNullOrEmpty(phone)
                            && !String.IsNullOrEmpty(phone2))
                            relatedEntity.telecom = createTele(phone + phone2, String.Empty);

                        ValneVo.Add<CCD_SDTC.POCD_MT000040Informant12>(ref informantList, informant);
                        wasAdded_informant = true;
                    }
                }
            }

            ccd.informant = ValneVo.ToArray<CCD_SDTC.POCD_MT000040Informant12>(informantList);

            CCD_SDTC.POCD_MT000040AssignedCustodian ac = new CCD_SDTC.POCD_MT000040AssignedCustodian();
            ac.representedCustodianOrganization = this.createCustodianOrg(this.comp, this.currentLocation);
            ccd.custodian = new CCD_SDTC.POCD_MT000040Custodian();
            ccd.custodian.assignedCustodian = ac;

            // The intended recipient is the provider's first and last name only; no recipient is
            // written when no provider was found.
            if (provider != null)
            {
                CCD_SDTC.POCD_MT000040InformationRecipient rec = new CCD_SDTC.POCD_MT000040InformationRecipient();

                ccd.informationRecipient = new CCD_SDTC.POCD_MT000040InformationRecipient[] { rec };
                CCD_SDTC.POCD_MT000040IntendedRecipient informationRecipient_1 = new CCD_SDTC.POCD_MT000040IntendedRecipient();
                rec.intendedRecipient = informationRecipient_1;
                InsName iName = new InsName(String.Empty, provider != null ? provider.first : String.Empty, String.Empty,
                    provider != null ? provider.last : String.Empty, String.Empty);
                CCD_SDTC.POCD_MT000040Person person = this.createPerson(iName, string.Empty);
                informationRecipient_1.informationRecipient = person;
            }

            // Legal authenticator and authenticator share the document time, the signature code S
            // and the entity from the first informant.
            CCD_SDTC.POCD_MT000040LegalAuthenticator la = new CCD_SDTC.POCD_MT000040LegalAuthenticator();
            ccd.legalAuthenticator = la;
            la.time = ccd.effectiveTime;
            la.signatureCode = createCodeS(CCD_SDTC.participationSignature.S.ToString());
            la.assignedEntity = ccd.informant[0].Item as CCD_SDTC.POCD_MT000040AssignedEntity;
            CCD_SDTC.POCD_MT000040Authenticator authenticator_1 = new CCD_SDTC.POCD_MT000040Authenticator();
            ccd.authenticator = new CCD_SDTC.POCD_MT000040Authenticator[] { authenticator_1 };
            authenticator_1.time = ccd.effectiveTime;
            authenticator_1.signatureCode = createCodeS(CCD_SDTC.participationSignature.S.ToString());
            authenticator_1.assignedEntity = ccd.informant[0].Item as CCD_SDTC.POCD_MT000040AssignedEntity;

            // Participants are read from the same table as the informants. Every row with First
            // and Last becomes an IND participant, whether or not it is marked Informant, and it
            // gets a home address when Address1 or City is present.
            List<CCD_SDTC.POCD_MT000040Participant1> partList = null;
            if (mcMain != null)
            {
                string informationRecipientXML = mcMain.getValue(-155);
                DataTable dt = null;
                Utilities.loadDataTable(informationRecipientXML, ref dt);
                if (dt != null
                    && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string isInformant_str = EvvoNixRow.getStringValueForColumn(dr, "Informant");
                        string first = EvvoNixRow.getStringValueForColumn(dr, "First");
                        string last = EvvoNixRow.getStringValueForColumn(dr, "Last");
                        if (String.IsNullOrEmpty(first)
                            || String.IsNullOrEmpty(last))
                            continue;

                        string title = EvvoNixRow.getStringValueForColumn(dr, "Title");
                        string middle = EvvoNixRow.getStringValueForColumn(dr, "Middle");
                        string rel_str = EvvoNixRow.getStringValueForColumn(dr, "REL2");
                        string phone = EvvoNixRow.getStringValueForColumn(dr, "Phone");
                        string phone2 = EvvoNixRow.getStringValueForColumn(dr, "Phone2");

                        string address1 = EvvoNixRow.getStringValueForColumn(dr, "Address1");
                        string address2 = EvvoNixRow.getStringValueForColumn(dr, "Address2");
                        string city = EvvoNixRow.getStringValueForColumn(dr, "City");
                        string state = EvvoNixRow.getStringValueForColumn(dr, "State");
                        string zip = EvvoNixRow.getStringValueForColumn(dr, "Zip");
                        string country = EvvoNixRow.getStringValueForColumn(dr, "Country");

                        CCD_SDTC.POCD_MT000040Participant1 part = new CCD_SDTC.POCD_MT000040Participant1();
                        part.typeCode = "IND";
                        CCD_SDTC.POCD_MT000040AssociatedEntity relatedEntity = new CCD_SDTC.POCD_MT000040AssociatedEntity();
                        part.associatedEntity = relatedEntity;
                        relatedEntity.classCode = "PRS";
                        SelectableItem patRelationship = ValneVo.SearchList_GetFirstMatching(new SelectableItem(rel_str), SelectableItem.getRelationshipCcdCodeSortedList(), SelectableItem.CompareCode());
                        if (patRelationship != null)
                            relatedEntity.code = createCodeE(patRelationship);

                        InsName iName = new InsName(title, first, middle, last, String.Empty);
                        CCD_SDTC.POCD_MT000040Person person = this.createPerson(iName);
                        relatedEntity.associatedPerson = person;
                        if (!String.IsNullOrEmpty(phone)
                            && !String.IsNullOrEmpty(phone2))
                            relatedEntity.telecom = createTele(phone + phone2, String.Empty);
                        if (!String.IsNullOrEmpty(address1)
                            || !String.IsNullOrEmpty(city))
                        {
                            InsAddress insAddress = new InsAddress();
                            insAddress.Street1 = address1;
                            insAddress.Street2 = address2;
                            insAddress.City = city;
                            insAddress.State = state;
                            insAddress.Zip = zip;
                            insAddress.Country = country;

                            relatedEntity.addr = new CCD_SDTC.AD[] { this.createAddress(insAddress, "H") };
                        }
                        ValneVo.Add<CCD_SDTC.POCD_MT000040Participant1>(ref partList, part);
                        wasAdded_informant = true;
                    }
                }
            }

            ccd.participant = ValneVo.ToArray<CCD_SDTC.POCD_MT000040Participant1>(partList);

            // The service period defaults to today at midnight through now. A visit's start and
            // end replace it, and a missing end equals the start, so a visit starting at 09:00
            // without an end gives 09:00–09:00.
            DateTime? dtStart = DateTime.Today;
            DateTime? dtEnd = DateTime.Now;
            if (mcMain != null)
            {
                dtStart = mcMain.startDateTime;
                dtEnd = mcMain.endDateTime;
            }
            if (!dtEnd.HasValue)
                dtEnd = dtStart;

            CCD_SDTC.IVL_TS timeInterval = createTimeIntervalWithDateTime(dtStart, dtEnd);

            // begin CCD.documentationOf
            CCD_SDTC.POCD_MT000040DocumentationOf documentationOf = new CCD_SDTC.POCD_MT000040DocumentationOf();
            ccd.documentationOf = new CCD_SDTC.POCD_MT000040DocumentationOf[] { documentationOf };

            // Chief complaint: code, desc and system are read from the stored XML, and ccSI is set
            // only when all three are non-empty after getCodingSystem maps the system.
            bool wasAdded_cc = false;
            SelectableItem ccSI = null;
            string cc_str = null;
            if (mcMain != null)
                cc_str = mcMain.getValue(-154);
            if (!String.IsNullOrEmpty(cc_str))
            {
                string code = CNIcomponent.getStrFromXML(cc_str, "code");
                string desc = CNIcomponent.getStrFromXML(cc_str, "desc");
                string codingSystem = getCodingSystem(CNIcomponent.getStrFromXML(cc_str, "system"));
                if (!String.IsNullOrEmpty(code)
                    && !String.IsNullOrEmpty(desc)
                    && !String.IsNullOrEmpty(codingSystem))
                {
                    ccSI = new SelectableItem(code, desc, codingSystem);
                    wasAdded_cc = true;
                }
            }

            bool provider_wasIncluded = false;

            // Care team performers: one performer per row, skipping the provider's own empid and
            // rows with neither a found employee nor First and Last. Each gets its participation
            // function, title and taxonomy when those match their code lists.
            List<CCD_SDTC.POCD_MT000040Performer1> performerList = new List<CCD_SDTC.POCD_MT000040Performer1>();
            if (mcMain != null)
            {
                string careTeamXML = mcMain.getValue(-156);
                DataTable dt = null;
                Utilities.loadDataTable(careTeamXML, ref dt);
                if (dt != null
                    && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        string emp_str = EvvoNixRow.getStringValueForColumn(dr, "Employee");
                        int emp_int = 0;
                        Employee emp = null;
                        if (!String.IsNullOrEmpty(emp_str))
                            if (int.TryParse(emp_str, out emp_int))
                                if (emp_int > 0)
                                    emp = NORMETOAdmin.Admin.getEmployee(emp_int);
                        if (provider != null
                            && emp_int > 0
                            && provider.empid.Equals(emp_int))
                            continue;

                        if (emp == null)
                        {
                            string first = EvvoNixRow.getStringValueForColumn(dr, "First");
                            string last = EvvoNixRow.getStringValueForColumn(dr, "Last");
                            if (String.IsNullOrEmpty(first)
                                || String.IsNullOrEmpty(last))
                                continue;

                            string middle = EvvoNixRow.getStringValueForColumn(dr, "Middle");
                            emp = new Employee();
                            emp.first = first;
                            emp.last = last;
                            emp.middle = middle;
                        }

                        string title = EvvoNixRow.getStringValueForColumn(dr, "Title");
                        string pf_str = EvvoNixRow.getStringValueForColumn(dr, "ParticipationFunction");
                        SelectableItem pf = ValneVo.SearchList_GetFirstMatching(new SelectableItem(pf_str), SelectableItem.getParticipationFunctionCodeSortedList(), SelectableItem.CompareCode());
                        // A row with participation function PCP marks the provider as covered, so
                        // the service event below is created without a separate provider
                        // performer.
                        if (pf != null
                            && pf.Code.Equals("PCP"))
                            provider_wasIncluded = true;

                        string taxonomy = EvvoNixRow.getStringValueForColumn(dr, "Taxonomy");
                        SelectableItem taxSI = ValneVo.SearchList_GetFirstMatching(new SelectableItem(taxonomy), SelectableItem.getHealthCareProviderTaxonomyCodeSortedList(), SelectableItem.CompareCode());

                        CCD_SDTC.POCD_MT000040Performer1 perf1 = createPerformer1(emp, comp, currentLocation, pf, title, taxSI);
                        perf1.typeCode = CCD_SDTC.x_ServiceEventPerformer.PRF;
                        ValneVo.Add<CCD_SDTC.POCD_MT000040Performer1>(ref performerList, perf1);
                        // Setting this flag here means any care team row also records the CareTeam
                        // audit subtype.
                        wasAdded_dataEnterer = true;
                    }
                }
            }

            // Audit subtypes are collected from the flags; a record is added only when audit
            // logging is enabled, at least one subtype exists and a main visit is present.
            List<NORMETOAdmin.SubDataType> subDataTypeList = null;

            if (wasAdded_informant)
                ValneVo.Add<NORMETOAdmin.SubDataType>(ref subDataTypeList, NORMETOAdmin.SubDataType.Participants);
            if (wasAdded_dataEnterer)
                ValneVo.Add<NORMETOAdmin.SubDataType>(ref subDataTypeList, NORMETOAdmin.SubDataType.CareTeam);
            if (wasAdded_cc)
                ValneVo.Add<NORMETOAdmin.SubDataType>(ref subDataTypeList, NORMETOAdmin.SubDataType.ChiefComplaint);
            if (AuditLog_Status.auditLogIsEnabled()
                && ValneVo.NotNullOrEmpty<NORMETOAdmin.SubDataType>(subDataTypeList)
                && mcMain != null)
            {
                AuditLog_RecordAction arAuditLog = new AuditLog_RecordAction(acctid, null, false, null, mcMain.startDateTime, "mcs", 0, NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataActionType.None);
                arAuditLog.subDataTypeList = subDataTypeList;
                alAddWrap = new AuditLog_RecordAction.AddWrapper(arAuditLog);
                AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref this.alAddWrap, alAddWrap);
            }

            // The provider is passed only when found and not already listed as PCP; otherwise null
            // is passed and only the care team performers remain.
            documentationOf.serviceEvent = this.createCCDServiceEvent(timeInterval, (provider != null && !provider_wasIncluded) ? provider : null, comp, currentLocation, ccSI, performerList);
        }

        protected virtual CCD_SDTC.ST generateHeader_title()
        {
            return createString("Healthcare Provider Patient Summary");
        }

        /// <summary>
        /// Two base template identifiers are always present; the dated variants of both are added
        /// only when Version is exactly "R2.1".
        /// </summary>
        protected virtual CCD_SDTC.II[] generateHeader_templateId()
        {
            List<CCD_SDTC.II> templateIdList = null;
            ValneVo.Add<CCD_SDTC.II>(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.1.1"));
            ValneVo.Add<CCD_SDTC.II>(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.1.2"));
            if (Version.Equals("R2.1"))
            {
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.1.1", null, "2015-08-01"));
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.1.2", null, "2015-08-01"));
            }
            return ValneVo.ToArray<CCD_SDTC.II>(templateIdList);
        }
        #endregion GENERATING HEADER
        #region GENERATING BODY

        /// <summary>
        /// Relies on comp, currentLocation, pat and mcArr set by generateHeader, so it must run
        /// after it.
        /// </summary>
        protected virtual void generateBody()
        {
            loadMedHistory(comp, currentLocation, pat, mcArr);
        }

        /// <summary>
        /// Always builds the R2.1 subclass, loads its clinical summary and sets
        /// clinicalSummaryloaded, so a later getCCDClinicalSummary on the result returns this
        /// document without reloading.
        /// </summary>
        public static ccdWrapper LoadClinicalSummary(int acctid, Employee provider, BackgroundWorker bw, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            ccdWrapper_R21 wrapper = new ccdWrapper_R21(acctid, provider);
            wrapper.loadCCDClinicalSummary(bw, out alAddWrap);
            wrapper.clinicalSummaryloaded = true;
            AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to CCD");
            return wrapper;
        }

        #region GETMETHODS
        /// <summary>
        /// On the first call it discards any previous section collection and document and runs
        /// generate; later calls return the cached document. Each call still passes the stored
        /// audit wrapper to convertAndAdd2.
        /// </summary>
        public CCD_SDTC.POCD_MT000040ClinicalDocument getCCDSummary(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // clinicalSummaryloaded is separate, so the summary and the clinical summary each
            // rebuild ccd once. Calling both on one wrapper leaves ccd holding whichever was built
            // last.
            if (!summaryloaded)
            {
                sectionColl = new ccdSectionCollection(this);
                ccd = new CCD_SDTC.POCD_MT000040ClinicalDocument();
                generate();
            }
            summaryloaded = true;
            alAddWrap = this.alAddWrap;
            AuditLog_RecordAction.convertAndAdd2(this.alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to CCD");
            return ccd;
        }

        public CCD_SDTC.POCD_MT000040ClinicalDocument getCCDClinicalSummary(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getCCDClinicalSummary(null, null, out alAddWrap);
        }

        /// <summary>
        /// On the first call the document is reset and loadCCDClinicalSummary runs without a
        /// progress worker; after that the cached document and this.alAddWrap are returned. The
        /// date parameters are not read in this method.
        /// </summary>
        public CCD_SDTC.POCD_MT000040ClinicalDocument getCCDClinicalSummary(DateTime? startDate, DateTime? endDate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (!clinicalSummaryloaded)
            {
                sectionColl = new ccdSectionCollection(this);
                ccd = new CCD_SDTC.POCD_MT000040ClinicalDocument();
                loadCCDClinicalSummary(null, out alAddWrap);
                clinicalSummaryloaded = true;
            }
            alAddWrap = this.alAddWrap;
            AuditLog_RecordAction.convertAndAdd2(this.alAddWrap, NORMETOAdmin.DataActionType.Copy, "Copying", "to CCD");
            return ccd;
        }
        #endregion GETMETHODS
        #endregion GENERATING BODY
    }
}
