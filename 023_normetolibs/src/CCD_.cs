using CCD_SDTC;
using normeto.libs.CQM;
using normeto.opti;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using static normeto.libs.ClinicalQualityMeasureMips;

namespace normeto.libs
{
    public class ccdWrapper_qrdaCat1_AOAMORE_2020: ccdWrapper_qrdaCat1_AOAMORE_2019
    {
        public ccdWrapper_qrdaCat1_AOAMORE_2020(int acctid, Employee doc, normeto.libs.CQM.Calculator_ValvaRel cqmCalc, bool debug) : base(acctid, doc, cqmCalc, debug) 
        { 
        }

        /// <summary>
        /// Requests the measure, reporting parameters and patient data sections by type and blanks
        /// each one. generateBody requests the same three types, so a section added or removed here
        /// must be changed there too.
        /// </summary>
        protected override void createBlankSections()
        {
            ccdWrapper.measureSection_qrdaCat1_AOAMORE_2020 msec = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat1_AOAMORE_2020>(null); ;
            msec.createBlank();

            ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2020 rsec = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2020>(null); ;
            rsec.createBlank();

            ccdWrapper.patientDataSection_AOAMORE_2020 dsec = sectionColl.getSection<ccdWrapper.patientDataSection_AOAMORE_2020>(null);
            dsec.createBlank();
        }

        /// <summary>
        /// Returns four template identifiers, each with a root and an extension and a null second
        /// argument, in the order they are added.
        /// </summary>
        protected override II[] generateHeader_templateId()
        {
            List<II> list = new List<II>();
            list.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.1.1", null, "2015-08-01"));
            list.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.1.1", null, "2017-08-01"));
            list.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.1.2", null, "2018-10-01"));
            list.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.1.3", null, "2016-03-01"));
            return list.ToArray();
        }

        /// <summary>
        /// Initializes the three sections with the cqmCalc object passed to the constructor, so all
        /// sections read from one shared calculator.
        /// </summary>
        protected override void generateBody()
        {
            ccdWrapper.measureSection_qrdaCat1_AOAMORE_2020 msec = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat1_AOAMORE_2020>(null);
            msec.init(cqmCalc);

            ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2019 rsec = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat1_AOAMORE_2020>(null);
            rsec.init(cqmCalc);

            ccdWrapper.patientDataSection_AOAMORE_2020 dsec = sectionColl.getSection<ccdWrapper.patientDataSection_AOAMORE_2020>(null);
            dsec.init(cqmCalc);
        }
    }

    /// <summary>
    /// Category III base wrapper that holds company, location, doctor, NPI, TIN, submission type,
    /// demographic stat types and calculation result, and builds the full document header from
    /// them.
    /// </summary>
    public class ccdWrapper_qrdaCat3: ccdWrapper_R21
    {
        /// <summary>
        /// Code system root paired with the "LOINC" name when the header document code is built. It
        /// is virtual, so subclasses can replace it.
        /// </summary>
        protected virtual string LOINC { get { return "2.16.840.1.113883.6.1"; } }

        protected NORMETOLocation loc;

        protected Employee doctor;

        protected Calculator_Task.CalculationResult calcResult;

        /// <summary>
        /// The property returns this same list instance, so changes made by a caller are seen here.
        /// </summary>
        protected List<CQM.EnumTypes_CQM.StatsType> demogStatTypeList;
        public List<CQM.EnumTypes_CQM.StatsType> DemogStatTypeList { get { return demogStatTypeList; } }

        /// <summary>
        /// Format used only for the legal authenticator time. Other header times are built with
        /// ccdWrapper.formatTime.
        /// </summary>
        protected virtual string DATE_FORMAT_SHORT { get { return "yyyyMMdd"; } }

        /// <summary>
        /// Passes 0 to the base constructor, stores every argument, then normalizes npi and tin so
        /// later code sees either a value of the expected length or null.
        /// </summary>
        public ccdWrapper_qrdaCat3(Company comp, NORMETOLocation loc, Employee doctor, string npi, string tin, SubmissionType? mipsSubmissionType, List<CQM.EnumTypes_CQM.StatsType> demogStatTypeList, Calculator_Task.CalculationResult calcResult)
            : base(0)
        {
            this.comp = comp;
            this.loc = loc;
            this.doctor = doctor;
            this.npi = npi;
            this.tin = tin;
            this.mipsSubmissionType = mipsSubmissionType;
            this.demogStatTypeList = demogStatTypeList;
            this.calcResult = calcResult;

            // After NORMETOString.getNumericStr, any result whose length is not 10 becomes null.
            // For example, a 9-character result is dropped and the header later writes nullFlavor
            // "NI" in its place.
            this.npi = NORMETOString.getNumericStr(this.npi);
            if (NORMETOString.getLength(this.npi) != 10)
                this.npi = null;

            // A TIN whose normalized length is not 9 becomes null. generateHeader then falls back
            // to the company tax id.
            this.tin = NORMETOString.getNumericStr(this.tin);
            if (NORMETOString.getLength(this.tin) != 9)
                this.tin = null;
        }

        /// <summary>
        /// Callers must call init after construction. Only generate builds the document, so a
        /// wrapper without init has no content.
        /// </summary>
        public void init()
        {
            generate();
        }
        
        /// <summary>
        /// Fills every header field of ccd in one pass. A null mipsSubmissionType selects the
        /// non-MIPS layout: "en-US" language, no information recipient, and an NPI-based performer
        /// id.
        /// </summary>
        protected override void generateHeader()
        {
            // Clears moodCode so the header does not carry it.
            this.ccd.moodCode = null;

            this.ccd.realmCode = new CS[1];
            this.ccd.realmCode[0] = ccdWrapper.usRealmCode();

            this.ccd.typeId = ccdWrapper.createRootTypeId();

            this.ccd.templateId = generateHeader_templateId();

            this.ccd.id = ccdWrapper.createUniqueId();

            // Sets the document code directly here instead of calling generateHeader_code,
            // although both produce the same code.
            this.ccd.code = ccdWrapper.createCodeE("55184-6", LOINC, "LOINC", "Quality Reporting Document Architecture Calculated Summary Report");

            this.ccd.title = generateHeader_title();

            this.ccd.effectiveTime = new TS();
            // The effective time is the current local time, formatted with the "yyyyMMdd" pattern.
            this.ccd.effectiveTime.value = ccdWrapper.formatTime(DateTime.Now, "yyyyMMdd", false);

            this.ccd.confidentialityCode = ccdWrapper.confidentialityCode();

            this.ccd.languageCode = new CS();
            // A null submission type gives "en-US". Any MIPS submission type gives "en".
            if (mipsSubmissionType == null)
                this.ccd.languageCode.code = "en-US";
            else
                this.ccd.languageCode.code = "en";

            this.ccd.versionNumber = new INT();
            this.ccd.versionNumber.value = "1";

            // A single record target whose patient id carries nullFlavor "NA" instead of a real
            // identifier, because this is a calculated summary.
            this.ccd.recordTarget = new POCD_MT000040RecordTarget[1];
            this.ccd.recordTarget[0] = new POCD_MT000040RecordTarget();

            this.ccd.recordTarget[0].patientRole = new POCD_MT000040PatientRole();
            this.ccd.recordTarget[0].patientRole.id = new II[1];
            this.ccd.recordTarget[0].patientRole.id[0] = new II();
            this.ccd.recordTarget[0].patientRole.id[0].nullFlavor = "NA";

            this.ccd.author = new POCD_MT000040Author[1];
            this.ccd.author[0] = new POCD_MT000040Author();
            this.ccd.author[0].time = new TS();
            this.ccd.author[0].time.value = ccdWrapper.formatTime(DateTime.Now, "yyyyMMdd", false);

            this.ccd.author[0].assignedAuthor = new POCD_MT000040AssignedAuthor();
            this.ccd.author[0].assignedAuthor.id = new II[1];
            // The author id comes from GARTELIX_ID, and the author's Item is the device from
            // createAuthoringDevice.
            this.ccd.author[0].assignedAuthor.id[0] = ccdWrapper.createIdentifier(GARTELIX_ID);

            this.ccd.author[0].assignedAuthor.Item = createAuthoringDevice();

            // The author organization gets one id with nullFlavor "NI" and one empty name entry.
            this.ccd.author[0].assignedAuthor.representedOrganization = new POCD_MT000040Organization();
            this.ccd.author[0].assignedAuthor.representedOrganization.id = new II[1];
            this.ccd.author[0].assignedAuthor.representedOrganization.id[0] = new II();
            this.ccd.author[0].assignedAuthor.representedOrganization.id[0].nullFlavor = "NI";

            this.ccd.author[0].assignedAuthor.representedOrganization.name = new ON[1];
            this.ccd.author[0].assignedAuthor.representedOrganization.name[0] = new ON();

            this.ccd.custodian = new POCD_MT000040Custodian();
            this.ccd.custodian.assignedCustodian = new POCD_MT000040AssignedCustodian();
            // The custodian organization is built from comp and loc.
            this.ccd.custodian.assignedCustodian.representedCustodianOrganization = createCustodianOrg(comp, loc);

            // An information recipient is added only for MIPS submissions. Individual and group
            // get different extensions, and any other value leaves the recipient id unset.
            if (mipsSubmissionType != null)
            {
                POCD_MT000040InformationRecipient infRecip = new POCD_MT000040InformationRecipient();
                this.ccd.informationRecipient = new POCD_MT000040InformationRecipient[1] { infRecip };
                infRecip.intendedRecipient = new POCD_MT000040IntendedRecipient();
                if (mipsSubmissionType.Value.Equals(SubmissionType.MipsIndividual))
                    infRecip.intendedRecipient.id = new II[1] { ccdWrapper.createIdentifier("2.16.840.1.113883.3.249.7", null, "MIPS_INDIV") };
                else if (mipsSubmissionType.Value.Equals(SubmissionType.MipsGroup))
                    infRecip.intendedRecipient.id = new II[1] { ccdWrapper.createIdentifier("2.16.840.1.113883.3.249.7", null, "MIPS_GROUP") };
            }

            // Legal Authenticator (1..1 mandatory) Provider who create this QRDA
            this.ccd.legalAuthenticator = new POCD_MT000040LegalAuthenticator();
            // This time uses DATE_FORMAT_SHORT, so an override of that property changes only this
            // field. The signature code is the fixed value "S".
            this.ccd.legalAuthenticator.time = new TS();
            this.ccd.legalAuthenticator.time.value = DateTime.Now.ToString(DATE_FORMAT_SHORT);
            this.ccd.legalAuthenticator.signatureCode = new CS();
            this.ccd.legalAuthenticator.signatureCode.code = "S";
            this.ccd.legalAuthenticator.assignedEntity = createAssignedEntity(doctor, comp, loc);

            // component documentation of
            this.ccd.documentationOf = new POCD_MT000040DocumentationOf[1];
            // One service event of class "PCPR" with one performer of type PRF. The performer's id
            // and organization are filled below.
            this.ccd.documentationOf[0] = new POCD_MT000040DocumentationOf();
            this.ccd.documentationOf[0].typeCode = "DOC";
            this.ccd.documentationOf[0].serviceEvent = new POCD_MT000040ServiceEvent();
            this.ccd.documentationOf[0].serviceEvent.classCode = "PCPR";
            this.ccd.documentationOf[0].serviceEvent.performer = new POCD_MT000040Performer1[1] { new POCD_MT000040Performer1() };
            this.ccd.documentationOf[0].serviceEvent.performer[0].typeCode = x_ServiceEventPerformer.PRF;
            this.ccd.documentationOf[0].serviceEvent.performer[0].typeCode = x_ServiceEventPerformer.PRF;
            this.ccd.documentationOf[0].serviceEvent.performer[0].assignedEntity = new POCD_MT000040AssignedEntity();
            List<II> iil = null;
            if (iil == null)
                iil = new List<II>();

            // Performer id: a null or individual submission type writes npi as the extension, or
            // nullFlavor "NI" when the constructor nulled it. A group submission writes "NA". Any
            // other value leaves only the root set.
            II ii = new II();
            ii.root = "2.16.840.1.113883.4.6";
            if (mipsSubmissionType == null || mipsSubmissionType.Equals(SubmissionType.MipsIndividual))
            {
                if (string.IsNullOrEmpty(npi))
                    ii.nullFlavor = "NI";
                else
                    ii.extension = npi;
            }
            else if (mipsSubmissionType != null && mipsSubmissionType.Equals(SubmissionType.MipsGroup))
                ii.nullFlavor = "NA";

            iil.Add(ii);
            this.ccd.documentationOf[0].serviceEvent.performer[0].assignedEntity.id = iil.ToArray();

            this.ccd.documentationOf[0].serviceEvent.performer[0].assignedEntity.representedOrganization = new POCD_MT000040Organization();

            iil = null;
            if (iil == null)
                iil = new List<II>();

            // Falls back to the company tax id for NORMETOAdmin.Admin.locid when the constructor
            // dropped tin. When both are empty, the organization id becomes an empty array rather
            // than null.
            string tin1 = tin;
            if (string.IsNullOrEmpty(tin1) && comp != null && !string.IsNullOrEmpty(comp.getTaxID(NORMETOAdmin.Admin.locid)))
                tin1 = comp.getTaxID(NORMETOAdmin.Admin.locid);

            if (!string.IsNullOrEmpty(tin1))
            {
                II ii1 = new II();
                ii1.root = "2.16.840.1.113883.4.2";
                ii1.assigningAuthorityName = "TIN";
                ii1.extension = tin1;
                iil.Add(ii1);
            }

            this.ccd.documentationOf[0].serviceEvent.performer[0].assignedEntity.representedOrganization.id = iil.ToArray();

            // The organization name is set only when the company name is non-empty. Otherwise the
            // name is left unset.
            if (!string.IsNullOrEmpty(comp.name))
            {
                ON on = new ON();
                on.Text = new string[1] { comp.name };
                this.ccd.documentationOf[0].serviceEvent.performer[0].assignedEntity.representedOrganization.name = new ON[1] { on };
            }

            // Adds one authorization with a consent that has a fresh unique id, a SNOMED-CT
            // consent code and Completed status.
            POCD_MT000040Authorization auth = new POCD_MT000040Authorization();
            auth.consent = new POCD_MT000040Consent();
            auth.consent.id = new II[1] { createUniqueId() };
            auth.consent.code = ccdWrapper.createCodeE("425691002", "2.16.840.1.113883.6.96", "SNOMED-CT", "consent given for electronic record sharing");
            auth.consent.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            this.ccd.authorization = new POCD_MT000040Authorization[1] { auth };
        }

        /// <summary>
        /// Returns the same document code that generateHeader builds inline.
        /// </summary>
        protected override CE generateHeader_code()
        {
            return createCodeE("55184-6", "2.16.840.1.113883.6.1", "LOINC", "Quality Reporting Document Architecture Calculated Summary Report");
        }
    }

    /// <summary>
    /// Category III wrapper whose reporting parameters section exists only for non-MIPS
    /// submissions, when mipsSubmissionType is null.
    /// </summary>
    public class ccdWrapper_qrdaCat3_MU3_2016: ccdWrapper_qrdaCat3
    {
        public ccdWrapper_qrdaCat3_MU3_2016(Company comp, NORMETOLocation loc, Employee doctor, string npi, string tin, ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType, List<CQM.EnumTypes_CQM.StatsType> demogStatTypeList, Calculator_Task.CalculationResult calcResult)
            : base(comp, loc, doctor, npi, tin, mipsSubmissionType, demogStatTypeList, calcResult)
        {

        }

        /// <summary>
        /// Creates the reporting parameters section only when mipsSubmissionType is null. The
        /// measure section is always created.
        /// </summary>
        protected override void createBlankSections()
        {
            if (mipsSubmissionType == null)
            {
                ccdWrapper.reportingParametersSection_qrdaCat3_MU3 rsec = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat3_MU3>(null);
                rsec.createBlank();
            }

            ccdWrapper.measureSection_qrdaCat3_MU3_2016 msec = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat3_MU3_2016>(null); ;
            msec.createBlank();
        }

        protected override ST generateHeader_title()
        {
            return ccdWrapper.createString("QRDA Calculated Summary Report");
        }

        /// <summary>
        /// The list starts null and is passed by ref to ValneVo.Add. A null submission type yields
        /// one template id, and a MIPS submission type yields that same id plus a second one.
        /// </summary>
        protected override II[] generateHeader_templateId()
        {
            List<II> list = null;
            if(mipsSubmissionType == null)
                ValneVo.Add(ref list, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.1.1", null, "2017-06-01"));
            else
            {
                ValneVo.Add(ref list, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.1.1", null, "2017-06-01"));
                ValneVo.Add(ref list, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.1.2", null, "2021-07-01"));
            }
            return ValneVo.ToArray<II>(list);
        }

        /// <summary>
        /// Uses the same null check as createBlankSections, so both methods touch the same set of
        /// sections. Each section is initialized with calcResult.
        /// </summary>
        protected override void generateBody()
        {
            if (mipsSubmissionType == null)
            {
                ccdWrapper.reportingParametersSection_qrdaCat3_MU3 rsec = this.sectionColl.getSection<ccdWrapper.reportingParametersSection_qrdaCat3_MU3>(null);
                rsec.init(calcResult);
            }

            ccdWrapper.measureSection_qrdaCat3_MU3_2016 msec = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat3_MU3_2016>(null);
            msec.init(calcResult);
        }
    }

    /// <summary>
    /// Cures Act Category III wrapper that rebuilds the whole header with MIPS handling always on
    /// and treats a null submission type like a group submission.
    /// </summary>
    public class ccdWrapper_qrdaCat3_CuresAct_2022 : ccdWrapper_qrdaCat3_MU3_2016
    {
        public ccdWrapper_qrdaCat3_CuresAct_2022(Company comp, NORMETOLocation loc, Employee doctor, string npi, string tin, ClinicalQualityMeasureMips.SubmissionType? mipsSubmissionType, List<CQM.EnumTypes_CQM.StatsType> demogStatTypeList, Calculator_Task.CalculationResult calcResult)
            : base(comp, loc, doctor, npi, tin, mipsSubmissionType, demogStatTypeList, calcResult)
        {

        }

        /// <summary>
        /// Differs from the base header in three ways: the language is always "en", an information
        /// recipient is always added, and the NPI goes into the performer id only for individual
        /// submissions.
        /// </summary>
        protected override void generateHeader()
        {
            this.ccd.moodCode = null;

            this.ccd.realmCode = new CS[1];
            this.ccd.realmCode[0] = ccdWrapper.usRealmCode();

            this.ccd.typeId = ccdWrapper.createRootTypeId();

            this.ccd.templateId = generateHeader_templateId();

            this.ccd.id = ccdWrapper.createUniqueId();

            this.ccd.code = ccdWrapper.createCodeE("55184-6", LOINC, "LOINC", "Quality Reporting Document Architecture Calculated Summary Report");

            this.ccd.title = generateHeader_title();

            this.ccd.effectiveTime = new TS();
            this.ccd.effectiveTime.value = ccdWrapper.formatTime(DateTime.Now, "yyyyMMdd", false);

            this.ccd.confidentialityCode = ccdWrapper.confidentialityCode();

            this.ccd.languageCode = new CS();
            this.ccd.languageCode.code = "en";

            this.ccd.versionNumber = new INT();
            this.ccd.versionNumber.value = "1";

            this.ccd.recordTarget = new POCD_MT000040RecordTarget[1];
            this.ccd.recordTarget[0] = new POCD_MT000040RecordTarget();

            this.ccd.recordTarget[0].patientRole = new POCD_MT000040PatientRole();
            this.ccd.recordTarget[0].patientRole.id = new II[1];
            this.ccd.recordTarget[0].patientRole.id[0] = new II();
            this.ccd.recordTarget[0].patientRole.id[0].nullFlavor = "NA";

            this.ccd.author = new POCD_MT000040Author[1];
            this.ccd.author[0] = new POCD_MT000040Author();
            this.ccd.author[0].time = new TS();
            this.ccd.author[0].time.value = ccdWrapper.formatTime(DateTime.Now, "yyyyMMdd", false);

            this.ccd.author[0].assignedAuthor = new POCD_MT000040AssignedAuthor();
            this.ccd.author[0].assignedAuthor.id = new II[1];
            this.ccd.author[0].assignedAuthor.id[0] = ccdWrapper.createIdentifier(GARTELIX_ID);

            this.ccd.author[0].assignedAuthor.Item = createAuthoringDevice();

            this.ccd.author[0].assignedAuthor.representedOrganization = new POCD_MT000040Organization();
            this.ccd.author[0].assignedAuthor.representedOrganization.id = new II[1];
            this.ccd.author[0].assignedAuthor.representedOrganization.id[0] = new II();
            this.ccd.author[0].assignedAuthor.representedOrganization.id[0].nullFlavor = "NI";

            this.ccd.author[0].assignedAuthor.representedOrganization.name = new ON[1];
            this.ccd.author[0].assignedAuthor.representedOrganization.name[0] = new ON();

            this.ccd.custodian = new POCD_MT000040Custodian();
            this.ccd.custodian.assignedCustodian = new POCD_MT000040AssignedCustodian();
            this.ccd.custodian.assignedCustodian.representedCustodianOrganization = createCustodianOrg(comp, loc);


            POCD_MT000040InformationRecipient infRecip = new POCD_MT000040InformationRecipient();
            this.ccd.informationRecipient = new POCD_MT000040InformationRecipient[1] { infRecip };
            infRecip.intendedRecipient = new POCD_MT000040IntendedRecipient();
            // Individual submissions get the individual extension. A null or group submission gets
            // the group extension. Any other value leaves the recipient id unset while the
            // recipient itself stays in place.
            if (mipsSubmissionType != null && mipsSubmissionType.Value.Equals(SubmissionType.MipsIndividual))
                infRecip.intendedRecipient.id = new II[1] { ccdWrapper.createIdentifier("2.16.840.1.113883.3.249.7", null, "MIPS_INDIV") };
            else if (mipsSubmissionType == null || mipsSubmissionType.Value.Equals(SubmissionType.MipsGroup))
                infRecip.intendedRecipient.id = new II[1] { ccdWrapper.createIdentifier("2.16.840.1.113883.3.249.7", null, "MIPS_GROUP") };

            // Legal Authenticator (1..1 mandatory) Provider who create this QRDA
            this.ccd.legalAuthenticator = new POCD_MT000040LegalAuthenticator();
            this.ccd.legalAuthenticator.time = new TS();
            this.ccd.legalAuthenticator.time.value = DateTime.Now.ToString(DATE_FORMAT_SHORT);
            this.ccd.legalAuthenticator.signatureCode = new CS();
            this.ccd.legalAuthenticator.signatureCode.code = "S";
            this.ccd.legalAuthenticator.assignedEntity = createAssignedEntity(doctor, comp, loc);

            // component documentation of
            this.ccd.documentationOf = new POCD_MT000040DocumentationOf[1];
            this.ccd.documentationOf[0] = new POCD_MT000040DocumentationOf();
            this.ccd.documentationOf[0].typeCode = "DOC";
            this.ccd.documentationOf[0].serviceEvent = new POCD_MT000040ServiceEvent();
            this.ccd.documentationOf[0].serviceEvent.classCode = "PCPR";
            this.ccd.documentationOf[0].serviceEvent.performer = new POCD_MT000040Performer1[1] { new POCD_MT000040Performer1() };
            this.ccd.documentationOf[0].serviceEvent.performer[0].typeCode = x_ServiceEventPerformer.PRF;
            this.ccd.documentationOf[0].serviceEvent.performer[0].typeCode = x_ServiceEventPerformer.PRF;
            this.ccd.documentationOf[0].serviceEvent.performer[0].assignedEntity = new POCD_MT000040AssignedEntity();
            List<II> iil = null;
            if (iil == null)
                iil = new List<II>();

            // Only an individual submission writes npi, or "NI" when npi is missing. A null or
            // group submission writes "NA", so a valid npi with a null type is still not emitted.
            II ii = new II();
            ii.root = "2.16.840.1.113883.4.6";
            if (mipsSubmissionType != null && mipsSubmissionType.Equals(SubmissionType.MipsIndividual))
            {
                if (string.IsNullOrEmpty(npi))
                    ii.nullFlavor = "NI";
                else
                    ii.extension = npi;
            }
            else if (mipsSubmissionType == null || mipsSubmissionType.Equals(SubmissionType.MipsGroup))
                ii.nullFlavor = "NA";

            iil.Add(ii);
            this.ccd.documentationOf[0].serviceEvent.performer[0].assignedEntity.id = iil.ToArray();

            this.ccd.documentationOf[0].serviceEvent.performer[0].assignedEntity.representedOrganization = new POCD_MT000040Organization();

            iil = null;
            if (iil == null)
                iil = new List<II>();

            // The same TIN fallback as the base header: the company tax id for the admin location
            // fills in when tin is empty, and with neither value the organization id is an empty
            // array.
            string tin1 = tin;
            if (string.IsNullOrEmpty(tin1) && comp != null && !string.IsNullOrEmpty(comp.getTaxID(NORMETOAdmin.Admin.locid)))
                tin1 = comp.getTaxID(NORMETOAdmin.Admin.locid);

            if (!string.IsNullOrEmpty(tin1))
            {
                II ii1 = new II();
                ii1.root = "2.16.840.1.113883.4.2";
                ii1.assigningAuthorityName = "TIN";
                ii1.extension = tin1;
                iil.Add(ii1);
            }

            this.ccd.documentationOf[0].serviceEvent.performer[0].assignedEntity.representedOrganization.id = iil.ToArray();

            if (!string.IsNullOrEmpty(comp.name))
            {
                ON on = new ON();
                on.Text = new string[1] { comp.name };
                this.ccd.documentationOf[0].serviceEvent.performer[0].assignedEntity.representedOrganization.name = new ON[1] { on };
            }

            // Adds the same consent authorization as the base header, with its own new unique id.
            POCD_MT000040Authorization auth = new POCD_MT000040Authorization();
            auth.consent = new POCD_MT000040Consent();
            auth.consent.id = new II[1] { createUniqueId() };
            auth.consent.code = ccdWrapper.createCodeE("425691002", "2.16.840.1.113883.6.96", "SNOMED-CT", "consent given for electronic record sharing");
            auth.consent.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            this.ccd.authorization = new POCD_MT000040Authorization[1] { auth };
        }

        /// <summary>
        /// Creates only the measure section, so no reporting parameters section exists, whatever
        /// the submission type.
        /// </summary>
        protected override void createBlankSections()
        {
            ccdWrapper.measureSection_qrdaCat3_CuresAct_2022 msec = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat3_CuresAct_2022>(null);
            msec.createBlank();
        }

        protected override ST generateHeader_title()
        {
            return ccdWrapper.createString("QRDA Calculated Summary Report");
        }

        /// <summary>
        /// Always returns both template ids, with no branch on the submission type.
        /// </summary>
        protected override II[] generateHeader_templateId()
        {
            List<II> list = null;
            ValneVo.Add(ref list, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.1.1", null, "2017-06-01"));
            ValneVo.Add(ref list, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.1.2", null, "2021-07-01"));

            return ValneVo.ToArray<II>(list);
        }

        /// <summary>
        /// Initializes only the measure section with calcResult, matching createBlankSections.
        /// </summary>
        protected override void generateBody()
        {
            ccdWrapper.measureSection_qrdaCat3_CuresAct_2022 msec = this.sectionColl.getSection<ccdWrapper.measureSection_qrdaCat3_CuresAct_2022>(null);
            msec.init(calcResult);
        }
    }

    /// <summary>
    /// Episode-note summary subclass that uses ConformanceType.None, creates no blank sections, and
    /// changes how patient data, quantities and problem filtering are built.
    /// </summary>
    public class summaryOfEpisodeNoteCcd_oneHealthPort : summaryOfEpisodeNoteCcd
    {
        public summaryOfEpisodeNoteCcd_oneHealthPort(int acctid) : base(summaryOfEpisodeNoteCcd.ConformanceType.None, acctid)
        {

        }

        /// <summary>
        /// Adds no blank sections, so no section is created by this step.
        /// </summary>
        protected override void createBlankSections()
        {

        }

        /// <summary>
        /// Builds the patient from the given name list, gender, birth time, race and ethnicity, and
        /// puts exactly one language communication entry from language.
        /// </summary>
        protected override POCD_MT000040Patient createPatient(List<PN> nameList, CE gender, TS birthdate, CE race, CE[] raceMoreGranular, CE ethnicity, CS language)
        {
            POCD_MT000040Patient ptnt = new POCD_MT000040Patient();
            ptnt.name = ValneVo.ToArray<PN>(nameList);
            ptnt.administrativeGenderCode = gender;
            ptnt.birthTime = birthdate;
            ptnt.raceCode = race;
            ptnt.ethnicGroupCode = ethnicity;
            ptnt.languageCommunication = new POCD_MT000040LanguageCommunication[1] { createLanguageCommunication(language) };
            return ptnt;
        }

        /// <summary>
        /// Returns an empty patient role, with alAddWrap null, when p is null. Otherwise it builds
        /// the patient through the other createPatient overload, which sets alAddWrap. It then adds
        /// a home address, "HP" telecom entries from p.getPrefInfo, and the organization from comp
        /// and loc.
        /// </summary>
        public override POCD_MT000040PatientRole createPatientRole(Patient p, Company comp, NORMETOLocation loc, bool forcePullDemogFromMcs, List<MedComp> mcDateReverseSortedList, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (p == null)
                return new POCD_MT000040PatientRole();

            POCD_MT000040Patient ptnt = createPatient(p, forcePullDemogFromMcs, mcDateReverseSortedList, out alAddWrap);

            // Copies the patient's address fields into an InsAddress so createAddress can build
            // the address with use code "H".
            InsAddress ptntAddr = new InsAddress();
            ptntAddr.City = p.patient_city;
            ptntAddr.State = p.patient_state;
            ptntAddr.Zip = p.patient_zip;
            ptntAddr.Street1 = p.patient_address1;
            ptntAddr.Street2 = p.patient_address2;
            ptntAddr.Country = p.country;
            AD addr = createAddress(ptntAddr, "H");

            TEL[] tele = ccdWrapper.createTele(p.getPrefInfo(false, true), "HP");

            POCD_MT000040Organization orgnztn = createOrganization(comp, loc);

            POCD_MT000040PatientRole ptntRole = createPatientRole(ptnt, addr, tele, orgnztn);

            // Assigns a new array holding only the Medical Record Number identifier built from
            // p.acctid. This overwrites any ids set by the createPatientRole call above.
            List<II> id = new List<II>();
            id.Add(ccdWrapper.createIdentifier("1.3.6.1.4.1.38630.2.1.1.117", "Medical Record Number", p.acctid.ToString()));
            ptntRole.id = id.ToArray();
            return ptntRole;
        }

        /// <summary>
        /// Returns nullFlavor "NI" when num is empty, equals exactly "0", or unit is empty. For
        /// example, ("5", "mg") yields value 5 with unit mg, ("0", "mg") yields "NI", and "0.0" is
        /// kept as a value because only the string "0" is checked.
        /// </summary>
        public override IVL_PQ createCCDquantity(string num, string unit)
        {
            IVL_PQ ccdRslt = new IVL_PQ();

            if (string.IsNullOrEmpty(num) || num.Equals("0") || string.IsNullOrEmpty(unit))
            {
                ccdRslt.nullFlavor = "NI";
                return ccdRslt;
            }

            ccdRslt.value = num;
            ccdRslt.unit = unit;
            return ccdRslt;
        }

        /// <summary>
        /// Returns false for null. Because &amp;&amp; binds tighter than ||, it returns true when
        /// either the code has a non-empty Code with CodingSystem equal to the SNOMED root, or
        /// snomedCode has a non-empty CodeStr. A problem that has only a code in another system is
        /// therefore skipped.
        /// </summary>
        protected override bool shouldAddProblem(MedRecProblem mrp)
        {
            if (mrp == null)
                return false;
            return (mrp.code != null && !string.IsNullOrEmpty(mrp.code.Code) && string.Equals(mrp.code.CodingSystem, "2.16.840.1.113883.6.96")
                || mrp.snomedCode != null && !string.IsNullOrEmpty(mrp.snomedCode.CodeStr));
        }
    }
}
