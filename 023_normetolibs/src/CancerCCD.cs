using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using CCD_SDTC;
using normeto.opti.utilities;
using static normeto.libs.NORMETOAdmin;
using static normeto.libs.ccdConstants;
using System.Runtime.InteropServices;

namespace normeto.libs
{
    /// <summary>
    /// Mutable/downloadable CCD's class that can be used to generate a CCD. But now CCD's are more generic then CCD.
    /// </summary>
    public class CancerCcd : ccdWrapper_R21
    {
        /// <summary>
        /// The document object exists from construction but stays empty until load runs.
        /// createHeader and create write into this same instance and do not build a new one.
        /// </summary>
        public CancerCcd(int acctid) : base(acctid)
        {
            ccd = new POCD_MT000040ClinicalDocument();
        }


        /// <summary>
        /// Builds the patient wrapper for the data groups listed below, then fills the document.
        /// The wrapper must exist before create runs, because every section reads patW and its
        /// audit wrappers.
        /// </summary>
        protected override void load()
        {
            // The list starts as null. InsertIntoSortedList takes it by ref, and every key goes
            // through the same CompareNormal comparer, so the list stays in one consistent sort
            // order.
            List<string> details_l = null;
            ValneVo.InsertIntoSortedList(ref details_l, ccdConstants.PATIENT, NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref details_l, ccdConstants.MEDCOMPS_ALL, NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref details_l, ccdConstants.MEDCOMPS_RACE, NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref details_l, ccdConstants.MEDCOMPS_ETHNICITY, NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref details_l, ccdConstants.MEDCOMPS_DIAGSANDPROBLEMS, NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref details_l, ccdConstants.MEDICATIONS_ALL, NORMETOString.CompareNormal());
            // The diagnosis, medication and procedure sections below read mcDiagAndProbListCont,
            // medList and procInfoList from this wrapper. The header reads pat and alAddWrapPat.
            patW = new PatientWithInfo(acctid, true, details_l);
            // The return value of create is not kept, because the finished document lives in the
            // ccd field.
            create();
        }
        /// <summary>
        /// Fills the header first, then builds each section and wraps it in its own Component3.
        /// Returns the same ccd field that it fills.
        /// </summary>
        protected override POCD_MT000040ClinicalDocument create()
        {
            // Creates the ccd with basic demographics etc.
            createHeader();

            // Sections are added in the order they appear in the document body, so reordering
            // these calls reorders the output. Every builder returns a section, even with no data
            // behind it, so the list always holds twelve sections.
            List<POCD_MT000040Section> sections = new List<POCD_MT000040Section>();
            sections.Add(createCancerDiagnosisSection());
            sections.Add(createProblemSection());
            sections.Add(createCarePlanSection());
            sections.Add(createPayersSection());
            sections.Add(createMedicationsSection());
            sections.Add(createMedicationsAdministeredSection());
            sections.Add(createFamilyHistorySection());
            sections.Add(createProceduresSection());
            sections.Add(createResultsSection());
            sections.Add(createSocialHistorySection());
            sections.Add(createVitalSignsSection());
            sections.Add(createAssessmentSection());

            // using returned sections we can assemble the order here
            POCD_MT000040StructuredBody b = (POCD_MT000040StructuredBody)ccd.component.Item;
            // The cast above works only because createHeader ends by putting a new StructuredBody
            // in ccd.component.Item. If the section builders or this assembly ran before
            // createHeader, that cast would fail. The component array is reallocated to the
            // section count, so anything already in the body is replaced.
            b.component = new POCD_MT000040Component3[sections.Count];
            // Index i of the component array always holds sections[i], so the component order
            // matches the order of the Add calls above.
            for (int i = 0; i < b.component.Length; ++i)
            {
                b.component[i] = new POCD_MT000040Component3();
                b.component[i].section = sections[i];
            }

            return ccd;
        }
        /// <summary>
        /// Fills every header element of the document, and the order inside matters. effectiveTime
        /// is set early because documentationOf, both authors and the legal authenticator copy its
        /// value afterwards. The method ends by creating the empty structured body that create
        /// fills.
        /// </summary>
        protected override void createHeader()
        {
            ccd.setId = new II();
            ccd.setId.extension = "sTT988";
            ccd.setId.root = "2.16.840.1.113883.19.5.99999.19";

            ccd.versionNumber = new INT();
            ccd.versionNumber.value = "1";

            ccd.realmCode = new CS[1] { ccdWrapper.usRealmCode() };

            ccd.typeId = ccdWrapper.createRootTypeId();

            // There are two template ids, each pairing a root with a version extension, and both
            // are written on every document.
            ccd.templateId = new II[2];
            ccd.templateId[0] = new II();
            ccd.templateId[0].root = "2.16.840.1.113883.10.20.22.1.1";
            ccd.templateId[0].extension = "2014-06-09";

            ccd.templateId[1] = new II();
            ccd.templateId[1].root = "2.16.840.1.113883.10.13.1";
            ccd.templateId[1].extension = "2015-01-29";

            ccd.id = ccdWrapper.createUniqueId();
            ccd.id.extension = "TT988";
            // The document type is LOINC 72134-0, Cancer event report. This same code constant is
            // used for the section codes below.
            ccd.code = ccdWrapper.createCodeE("72134-0", ccdConstants.LOINC_OID, ccdConstants.LOINC, "Cancer event report");
            ccd.title = ccdWrapper.createString("Cancer Event Report");

            // The offset comes from the local time zone of the machine running this code, so the
            // timestamp depends on that machine's zone setting. Hours and minutes are separate
            // whole parts of the same offset. For example, an offset of five and a half hours
            // gives hours 5 and minutes 30.
            int hours = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours;
            int minutes = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Minutes;
            // Each part is padded to at least two digits, and the parts are joined with no
            // separator. For example, 5 hours and 30 minutes give 0530, and 10 hours and 0 minutes
            // give 1000. The result goes at the very end of the timestamp below.
            string hoursminutes = string.Format("{0,2:D2}{1,2:D2}", hours, minutes);
            ccd.effectiveTime = new TS();
            // The literal 00 sits between the formatted clock digits and the offset string.
            // documentationOf, both authors and the legal authenticator copy this exact value, so
            // changing the format here changes every header time at once.
            ccd.effectiveTime.value = DateTime.Now.ToString("yyyyMMdd" + "HHmm") + "00" + hoursminutes;
            ccd.confidentialityCode = ccdWrapper.confidentialityCode();
            ccd.languageCode = ccdWrapper.englishLanguage_sdtc();

            ccd.componentOf = new POCD_MT000040Component1();
            ccd.componentOf.encompassingEncounter = new POCD_MT000040EncompassingEncounter();
            // The encompassing encounter and each of its children carry the ni null flavor. The
            // children are still created, so each element appears in the output instead of being
            // left out.
            ccd.componentOf.encompassingEncounter.nullFlavor = ccdWrapper.ni;

            ccd.componentOf.encompassingEncounter.id = new II[1];
            ccd.componentOf.encompassingEncounter.id[0] = new II();
            ccd.componentOf.encompassingEncounter.id[0].nullFlavor = ccdWrapper.ni;

            ccd.componentOf.encompassingEncounter.code = new CE();
            ccd.componentOf.encompassingEncounter.code.nullFlavor = ccdWrapper.ni;

            ccd.componentOf.encompassingEncounter.effectiveTime = new IVL_TS();
            ccd.componentOf.encompassingEncounter.effectiveTime.nullFlavor = ccdWrapper.ni;

            ccd.componentOf.encompassingEncounter.dischargeDispositionCode = new CE();
            ccd.componentOf.encompassingEncounter.dischargeDispositionCode.nullFlavor = ccdWrapper.ni;

            ccd.componentOf.encompassingEncounter.encounterParticipant = new POCD_MT000040EncounterParticipant[1];
            ccd.componentOf.encompassingEncounter.encounterParticipant[0] = new POCD_MT000040EncounterParticipant();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].nullFlavor = ccdWrapper.ni;
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].typeCode = x_EncounterParticipant.REF;
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040EncounterParticipant");

            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity = new POCD_MT000040AssignedEntity();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.nullFlavor = ccdWrapper.ni;
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.realmCode = new CS[1];
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.realmCode[0] = new CS();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.realmCode[0].nullFlavor = ccdWrapper.ni;
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040AssignedEntity");
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.templateId = new II[1];
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.templateId[0] = new II();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.templateId[0].nullFlavor = ccdWrapper.ni;

            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.id = new II[1];
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.id[0] = new II();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.id[0].nullFlavor = ccdWrapper.ni;

            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr = new AD[1];
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0] = new AD();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].nullFlavor = ccdWrapper.ni;

            // The address has five parts in fixed order: street, city, state, postal code and
            // country. Each part carries only the ni null flavor.
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].Items = new ADXP[5];
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].Items[0] = new adxpstreetAddressLine();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].Items[0].nullFlavor = ccdWrapper.ni;
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].Items[1] = new adxpcity();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].Items[1].nullFlavor = ccdWrapper.ni;
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].Items[2] = new adxpstate();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].Items[2].nullFlavor = ccdWrapper.ni;
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].Items[3] = new adxppostalCode();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].Items[3].nullFlavor = ccdWrapper.ni;
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].Items[4] = new adxpcountry();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.addr[0].Items[4].nullFlavor = ccdWrapper.ni;

            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.telecom = new TEL[1];
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.telecom[0] = new TEL();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.telecom[0].nullFlavor = ccdWrapper.ni;

            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.representedOrganization = new POCD_MT000040Organization();
            ccd.componentOf.encompassingEncounter.encounterParticipant[0].assignedEntity.representedOrganization.nullFlavor = ccdWrapper.ni;

            ccd.documentationOf = new POCD_MT000040DocumentationOf[1];
            ccd.documentationOf[0] = new POCD_MT000040DocumentationOf();

            ccd.documentationOf[0].serviceEvent = new POCD_MT000040ServiceEvent();
            // The service event uses class PCPR. Its effectiveTime value copies ccd.effectiveTime,
            // so this must stay after that field is set.
            ccd.documentationOf[0].serviceEvent.classCode = "PCPR";

            ccd.documentationOf[0].serviceEvent.effectiveTime = new IVL_TS();
            // ItemsElementName and Items are parallel arrays. Element i of the first names element
            // i of the second, so both need the same length and order. Here there is one low
            // bound, and it carries the ni null flavor.
            ccd.documentationOf[0].serviceEvent.effectiveTime.ItemsElementName = new ItemsChoiceType2[1];
            ccd.documentationOf[0].serviceEvent.effectiveTime.ItemsElementName[0] = ItemsChoiceType2.low;
            ccd.documentationOf[0].serviceEvent.effectiveTime.value = ccd.effectiveTime.value;
            ccd.documentationOf[0].serviceEvent.effectiveTime.Items = new QTY[1];
            ccd.documentationOf[0].serviceEvent.effectiveTime.Items[0] = new IVXB_TS();
            ((IVXB_TS)ccd.documentationOf[0].serviceEvent.effectiveTime.Items[0]).nullFlavor = ccdWrapper.ni;

            ccd.recordTarget = new POCD_MT000040RecordTarget[1];
            ccd.recordTarget[0] = new POCD_MT000040RecordTarget();

            ccd.recordTarget[0].patientRole = new POCD_MT000040PatientRole();
            ccd.recordTarget[0].patientRole.id = new II[1];
            ccd.recordTarget[0].patientRole.id[0] = new II();

            // The audit entry for copying demographics is written before any patient field is read
            // into the document.
            AuditLog_RecordAction.convertAndAdd(patW.alAddWrapPat, DataActionType.Copy, "Copying Patient Demographics to Cancer CCD", new List<SubDataType>() { SubDataType.Demographics });
            // The patient id carries the SSN as its extension under this fixed root. An empty ssn
            // still produces an id with this root.
            ccd.recordTarget[0].patientRole.id[0].root = "2.16.840.1.113883.4.1";
            ccd.recordTarget[0].patientRole.id[0].extension = patW.pat.ssn;

            // Beginning of new demographics area.
            ccd.recordTarget[0].patientRole.addr = new AD[1];
            ccd.recordTarget[0].patientRole.addr[0] = new AD();
            ccd.recordTarget[0].patientRole.addr[0].use = new string[1] { "H" };
            // There are five address parts at fixed indices: street, city, state, postal code and
            // country. A blank source field becomes a part with the ni null flavor instead of
            // being dropped, so there are always five parts.
            ccd.recordTarget[0].patientRole.addr[0].Items = new ADXP[5];

            // Address part
            ccd.recordTarget[0].patientRole.addr[0].Items[0] = new adxpstreetAddressLine();
            // The street line joins address1 and address2 with one space between them. Only
            // address1 decides whether the line is null-flavored, and an empty address2 leaves a
            // trailing space.
            if (String.IsNullOrEmpty(patW.pat.patient_address1))
                ccd.recordTarget[0].patientRole.addr[0].Items[0].nullFlavor = ccdWrapper.ni;
            else
                ccd.recordTarget[0].patientRole.addr[0].Items[0].Text = new string[1] { patW.pat.patient_address1.ToString() + " " + patW.pat.patient_address2.ToString() };

            ccd.recordTarget[0].patientRole.addr[0].Items[1] = new adxpcity();
            if (String.IsNullOrEmpty(patW.pat.patient_city))
                ccd.recordTarget[0].patientRole.addr[0].Items[1].nullFlavor = ccdWrapper.ni;
            else
            {
                ccd.recordTarget[0].patientRole.addr[0].Items[1].Text = new string[1] { patW.pat.patient_city.ToString() };

            }

            ccd.recordTarget[0].patientRole.addr[0].Items[2] = new adxpstate();
            if (String.IsNullOrEmpty(patW.pat.patient_state))
                ccd.recordTarget[0].patientRole.addr[0].Items[2].nullFlavor = ccdWrapper.ni;
            else
                ccd.recordTarget[0].patientRole.addr[0].Items[2].Text = new string[1] { patW.pat.patient_state.ToString() };

            ccd.recordTarget[0].patientRole.addr[0].Items[3] = new adxppostalCode();
            if (String.IsNullOrEmpty(patW.pat.patient_zip))
                ccd.recordTarget[0].patientRole.addr[0].Items[3].nullFlavor = ccdWrapper.ni;
            else
                ccd.recordTarget[0].patientRole.addr[0].Items[3].Text = new string[1] { patW.pat.patient_zip.ToString() };

            ccd.recordTarget[0].patientRole.addr[0].Items[4] = new adxpcountry();
            // The country is written as US for every patient, and no patient field is read for it.
            ccd.recordTarget[0].patientRole.addr[0].Items[4].Text = new string[1] { "US" };





            // The usable period is null-flavored, and its low and high bounds are null-flavored as
            // well. In ItemsElementName, low comes before high, matching the order of Items.
            ccd.recordTarget[0].patientRole.addr[0].useablePeriod = new IVL_TS[1];
            ccd.recordTarget[0].patientRole.addr[0].useablePeriod[0] = new IVL_TS();
            ccd.recordTarget[0].patientRole.addr[0].useablePeriod[0].nullFlavor = ccdWrapper.ni;
            ((IVL_TS)ccd.recordTarget[0].patientRole.addr[0].useablePeriod[0]).ItemsElementName = new ItemsChoiceType2[2];
            ((IVL_TS)ccd.recordTarget[0].patientRole.addr[0].useablePeriod[0]).ItemsElementName[0] = ItemsChoiceType2.low;
            ((IVL_TS)ccd.recordTarget[0].patientRole.addr[0].useablePeriod[0]).ItemsElementName[1] = ItemsChoiceType2.high;
            ((IVL_TS)ccd.recordTarget[0].patientRole.addr[0].useablePeriod[0]).Items = new QTY[2];
            ((IVL_TS)ccd.recordTarget[0].patientRole.addr[0].useablePeriod[0]).Items[0] = new IVXB_TS();
            ((IVL_TS)ccd.recordTarget[0].patientRole.addr[0].useablePeriod[0]).Items[0].nullFlavor = ccdWrapper.ni;
            ((IVL_TS)ccd.recordTarget[0].patientRole.addr[0].useablePeriod[0]).Items[1] = new IVXB_TS();
            ((IVL_TS)ccd.recordTarget[0].patientRole.addr[0].useablePeriod[0]).Items[1].nullFlavor = ccdWrapper.ni;

            // There is exactly one telecom entry, taken from the home phone with surrounding
            // whitespace trimmed. An empty or null phone gets the ni null flavor, and no other
            // phone field is read.
            ccd.recordTarget[0].patientRole.telecom = new TEL[1];
            ccd.recordTarget[0].patientRole.telecom[0] = new TEL();
            if (String.IsNullOrEmpty(patW.pat.patient_home_phone))
                ccd.recordTarget[0].patientRole.telecom[0].nullFlavor = ccdWrapper.ni;
            else
                ccd.recordTarget[0].patientRole.telecom[0].value = patW.pat.patient_home_phone.Trim();

            ccd.recordTarget[0].patientRole.patient = new POCD_MT000040Patient();
            ccd.recordTarget[0].patientRole.patient.name = new PN[1];
            ccd.recordTarget[0].patientRole.patient.name[0] = new PN();
            // Item 0 is the family name and item 1 the given name. A blank part becomes a
            // null-flavored element, so both positions are always present.
            ccd.recordTarget[0].patientRole.patient.name[0].Items = new ENXP[2];

            ccd.recordTarget[0].patientRole.patient.name[0].Items[0] = new enfamily();
            if (String.IsNullOrEmpty(patW.pat.patient_last_name))
                ccd.recordTarget[0].patientRole.patient.name[0].Items[0].nullFlavor = ccdWrapper.ni;
            else
                ccd.recordTarget[0].patientRole.patient.name[0].Items[0].Text = new string[1] {patW.pat.patient_last_name.ToString()};

            ccd.recordTarget[0].patientRole.patient.name[0].Items[1] = new engiven();
            if (String.IsNullOrEmpty(patW.pat.patient_first_name))
                ccd.recordTarget[0].patientRole.patient.name[0].Items[1].nullFlavor = ccdWrapper.ni;
            else
                ccd.recordTarget[0].patientRole.patient.name[0].Items[1].Text = new string[1] {patW.pat.patient_first_name.ToString()};

            ccd.recordTarget[0].patientRole.patient.administrativeGenderCode = new CE();
            
            // Only a value equal to 'M' or 'F' maps to a code and display name. Anything else
            // leaves code empty and sets the ni null flavor. codeSystem and codeSystemName below
            // are set in all three cases.
            if (patW.pat.patient_sex.Equals('M'))
            {
                ccd.recordTarget[0].patientRole.patient.administrativeGenderCode.code = "M";
                ccd.recordTarget[0].patientRole.patient.administrativeGenderCode.displayName = "Male";
                // Male

            }
            else if (patW.pat.patient_sex.Equals('F'))
            {
                ccd.recordTarget[0].patientRole.patient.administrativeGenderCode.code = "F";
                ccd.recordTarget[0].patientRole.patient.administrativeGenderCode.displayName = "Female";

                // Female
            }
            else
                ccd.recordTarget[0].patientRole.patient.administrativeGenderCode.nullFlavor = ccdWrapper.ni;

            ccd.recordTarget[0].patientRole.patient.administrativeGenderCode.codeSystem = "2.16.840.1.113883.5.1";

            ccd.recordTarget[0].patientRole.patient.administrativeGenderCode.codeSystemName = "Administrative Gender";

            ccd.recordTarget[0].patientRole.patient.maritalStatusCode = new CE();
            // The stored marital status value is copied as the code unchanged. Its display name is
            // looked up in the maritalstatus selectable list for that same value. An empty or null
            // value gets the ni null flavor.
            string mc = patW.pat.getValue(Patient.pfields.marital_status);
            if (!string.IsNullOrEmpty(mc))
            {
                ccd.recordTarget[0].patientRole.patient.maritalStatusCode.code = mc;
                ccd.recordTarget[0].patientRole.patient.maritalStatusCode.displayName = SelectableItem.getText(SelectableItem.maritalstatus,
                    mc);
            }
            else
                ccd.recordTarget[0].patientRole.patient.maritalStatusCode.nullFlavor = ccdWrapper.ni;

            // The code system is set even when the code itself is null-flavored.
            ccd.recordTarget[0].patientRole.patient.maritalStatusCode.codeSystem = "2.16.840.1.113883.5.2";
            ccd.recordTarget[0].patientRole.patient.maritalStatusCode.codeSystemName = "MaritalStatusCode";


            ccd.recordTarget[0].patientRole.patient.birthTime = new TS();
            ccd.recordTarget[0].patientRole.patient.birthTime.value = patW.pat.birthday?.ToString("yyyyMMdd");
            // Birthplace is written with null flavors throughout. Its state and country parts
            // exist only to carry the ni null flavor.
            ccd.recordTarget[0].patientRole.patient.birthplace = new POCD_MT000040Birthplace();
            ccd.recordTarget[0].patientRole.patient.birthplace.nullFlavor = ccdWrapper.ni;
            ccd.recordTarget[0].patientRole.patient.birthplace.realmCode = new CS[1];
            ccd.recordTarget[0].patientRole.patient.birthplace.realmCode[0] = new CS();
            ccd.recordTarget[0].patientRole.patient.birthplace.realmCode[0].nullFlavor = ccdWrapper.ni;
            ccd.recordTarget[0].patientRole.patient.birthplace.typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040Birthplace");
            ccd.recordTarget[0].patientRole.patient.birthplace.templateId = new II[1];
            ccd.recordTarget[0].patientRole.patient.birthplace.templateId[0] = new II();
            ccd.recordTarget[0].patientRole.patient.birthplace.templateId[0].nullFlavor = ccdWrapper.ni;
            ccd.recordTarget[0].patientRole.patient.birthplace.place = new POCD_MT000040Place();
            ccd.recordTarget[0].patientRole.patient.birthplace.place.addr = new AD();
            ccd.recordTarget[0].patientRole.patient.birthplace.place.addr.nullFlavor = ccdWrapper.ni;
            ccd.recordTarget[0].patientRole.patient.birthplace.place.addr.Items = new ADXP[2];
            ccd.recordTarget[0].patientRole.patient.birthplace.place.addr.Items[0] = new adxpstate();
            ccd.recordTarget[0].patientRole.patient.birthplace.place.addr.Items[0].nullFlavor = ccdWrapper.ni;
            ccd.recordTarget[0].patientRole.patient.birthplace.place.addr.Items[1] = new adxpcountry();
            ccd.recordTarget[0].patientRole.patient.birthplace.place.addr.Items[1].nullFlavor = ccdWrapper.ni;

            ccd.recordTarget[0].patientRole.patient.raceCode = new CE();
            ccd.recordTarget[0].patientRole.patient.ethnicGroupCode = new CE();
            bool isRaceDesc = false;
            bool isEthnicityDesc = false;
            AuditLog_RecordAction.AddWrapper alAddWrap;
            // Race and ethnicity come from the medcomps record, not the Patient record, and only
            // element 0 is read. A null array, an empty array or a null first element skips both
            // lookups. In that case both codes get the ni null flavor further down.
            MedComp[] medcomps = Admin.getMedComp(patW.pat.acctid, out alAddWrap);
            if (NORMETOArray.NotNullOrEmpty(medcomps) && medcomps[0] != null)
            {
                // The audit entry is written only when a medcomps record exists, and before race
                // and ethnicity are read from it.
                AuditLog_RecordAction.convertAndAdd(alAddWrap, DataActionType.Copy, "Copying Race and Ethnicity from MedComps to Cancer CCD", new List<SubDataType>() { SubDataType.Demographics });
                SelectableItem selectableItem = medcomps[0].getSelectableItemForFid(MedComp.FID_RACE);
                // getMatching gets the stored item plus the race lists sorted by code and by
                // description. A match counts only if both its Code and its Text are non-empty.
                // Otherwise the flag stays false and the null flavor is applied after this block.
                SelectableItem race = SelectableItem.getMatching(selectableItem, SelectableItem.getRaceCodeSortedList(), SelectableItem.getRaceDescSortedList());
                if (race != null && !String.IsNullOrEmpty(((SelectableObject)race).Code) && !String.IsNullOrEmpty(race.Text))
                {
                    ccd.recordTarget[0].patientRole.patient.raceCode.code = ((SelectableObject)race).Code;
                    ccd.recordTarget[0].patientRole.patient.raceCode.displayName = race.Text;
                    isRaceDesc = true;
                }

                selectableItem = medcomps[0].getSelectableItemForFid(MedComp.FID_ETHNICITY);
                SelectableItem ethnicity = SelectableItem.getMatching(selectableItem, SelectableItem.getEthnicityCodeSortedList(), SelectableItem.getEthnicityDescSortedList());
                if (ethnicity != null && !String.IsNullOrEmpty(((SelectableObject)ethnicity).Code) && !String.IsNullOrEmpty(ethnicity.Text))
                {
                    ccd.recordTarget[0].patientRole.patient.ethnicGroupCode.code = ((SelectableObject)ethnicity).Code;
                    ccd.recordTarget[0].patientRole.patient.ethnicGroupCode.displayName = ethnicity.Text;
                    isEthnicityDesc = true;
                }
            }

            // This is applied after the medcomps block, so every path without a usable race match
            // gets the null flavor. That includes the path where no medcomps record was found at
            // all.
            if (!isRaceDesc)
                ccd.recordTarget[0].patientRole.patient.raceCode.nullFlavor = ccdWrapper.ni;

            // This code system is set whether or not a race code was found.
            ccd.recordTarget[0].patientRole.patient.raceCode.codeSystem = "2.16.840.1.113883.6.238";
            ccd.recordTarget[0].patientRole.patient.raceCode.codeSystemName = "Race & Ethnicity - CDC";

            // This is the same rule for ethnicity. ethnicGroupCode is null-flavored unless the
            // ethnicity lookup above found a match with both a code and a text.
            if (!isEthnicityDesc)
                ccd.recordTarget[0].patientRole.patient.ethnicGroupCode.nullFlavor = ccdWrapper.ni;

            // raceCode1 holds exactly one further race entry, which is always null-flavored. It is
            // built even when raceCode has a real value.
            ccd.recordTarget[0].patientRole.patient.raceCode1 = new CE[1];
            ccd.recordTarget[0].patientRole.patient.raceCode1[0] = new CE();
            ccd.recordTarget[0].patientRole.patient.raceCode1[0].nullFlavor = ccdWrapper.ni;
            ccd.recordTarget[0].patientRole.patient.raceCode1[0].codeSystem = "2.16.840.1.113883.6.238";
            ccd.recordTarget[0].patientRole.patient.raceCode1[0].codeSystemName = "Race & Ethnicity - CDC";

            ccd.recordTarget[0].patientRole.patient.languageCommunication = new POCD_MT000040LanguageCommunication[1];
            ccd.recordTarget[0].patientRole.patient.languageCommunication[0] = new POCD_MT000040LanguageCommunication();
            ccd.recordTarget[0].patientRole.patient.languageCommunication[0].languageCode = new CS();
            // The language is fixed to eng and is not read from patient data.
            ccd.recordTarget[0].patientRole.patient.languageCommunication[0].languageCode.code = "eng";

            // There are two authors. Index 0 is a person, and index 1 is the device returned by
            // createAuthoringDevice. Both share the document effective time and are given the same
            // identifier constant.
            ccd.author = new POCD_MT000040Author[2];
            ccd.author[0] = new POCD_MT000040Author();
            ccd.author[0].time = new TS();
            // This copies the document effective time, so it must stay after that field is set.
            ccd.author[0].time.value = ccd.effectiveTime.value;

            ccd.author[0].assignedAuthor = new POCD_MT000040AssignedAuthor();
            ccd.author[0].assignedAuthor.id = new II[1];
            ccd.author[0].assignedAuthor.id[0] = ccdWrapper.createIdentifier(GARTELIX_ID);
            ccd.author[0].assignedAuthor.addr = new AD[1];
            ccd.author[0].assignedAuthor.addr[0] = new AD();
            // The person author gets five null-flavored address parts, in the same order as the
            // patient address.
            ccd.author[0].assignedAuthor.addr[0].Items = new ADXP[5];

            ccd.author[0].assignedAuthor.addr[0].Items[0] = new adxpstreetAddressLine();
            ccd.author[0].assignedAuthor.addr[0].Items[0].nullFlavor = ccdWrapper.ni;
            ccd.author[0].assignedAuthor.addr[0].Items[1] = new adxpcity();
            ccd.author[0].assignedAuthor.addr[0].Items[1].nullFlavor = ccdWrapper.ni;
            ccd.author[0].assignedAuthor.addr[0].Items[2] = new adxpstate();
            ccd.author[0].assignedAuthor.addr[0].Items[2].nullFlavor = ccdWrapper.ni;
            ccd.author[0].assignedAuthor.addr[0].Items[3] = new adxppostalCode();
            ccd.author[0].assignedAuthor.addr[0].Items[3].nullFlavor = ccdWrapper.ni;
            ccd.author[0].assignedAuthor.addr[0].Items[4] = new adxpcountry();
            ccd.author[0].assignedAuthor.addr[0].Items[4].nullFlavor = ccdWrapper.ni;

            ccd.author[0].assignedAuthor.addr[0].useablePeriod = new IVL_TS[1];
            ccd.author[0].assignedAuthor.addr[0].useablePeriod[0] = new IVL_TS();
            ((IVL_TS)ccd.author[0].assignedAuthor.addr[0].useablePeriod[0]).ItemsElementName = new ItemsChoiceType2[2];
            ((IVL_TS)ccd.author[0].assignedAuthor.addr[0].useablePeriod[0]).ItemsElementName[0] = ItemsChoiceType2.high;
            ((IVL_TS)ccd.author[0].assignedAuthor.addr[0].useablePeriod[0]).ItemsElementName[1] = ItemsChoiceType2.low;
            ((IVL_TS)ccd.author[0].assignedAuthor.addr[0].useablePeriod[0]).Items = new IVXB_TS[2];
            ((IVL_TS)ccd.author[0].assignedAuthor.addr[0].useablePeriod[0]).Items[0] = new IVXB_TS();
            ((IVL_TS)ccd.author[0].assignedAuthor.addr[0].useablePeriod[0]).Items[0].nullFlavor = ccdWrapper.ni;

            ((IVL_TS)ccd.author[0].assignedAuthor.addr[0].useablePeriod[0]).Items[1] = new IVXB_TS();
            ((IVL_TS)ccd.author[0].assignedAuthor.addr[0].useablePeriod[0]).Items[1].nullFlavor = ccdWrapper.ni;

            ccd.author[0].assignedAuthor.telecom = new TEL[1];
            ccd.author[0].assignedAuthor.telecom[0] = new TEL();
            ccd.author[0].assignedAuthor.telecom[0].nullFlavor = ccdWrapper.ni;

            ccd.author[0].assignedAuthor.Item = new POCD_MT000040Person();
            ((POCD_MT000040Person)ccd.author[0].assignedAuthor.Item).name = new PN[2];
            ((POCD_MT000040Person)ccd.author[0].assignedAuthor.Item).name[0] = new PN();
            ((POCD_MT000040Person)ccd.author[0].assignedAuthor.Item).name[0].Text = new string[1] {"Test"};

            ((POCD_MT000040Person)ccd.author[0].assignedAuthor.Item).name[1] = new PN();
            ((POCD_MT000040Person)ccd.author[0].assignedAuthor.Item).name[1].Text = new string[1] { "Test" };

            ccd.author[1] = new POCD_MT000040Author();
            ccd.author[1].time = new TS();
            ccd.author[1].time.value = ccd.effectiveTime.value;

            ccd.author[1].assignedAuthor = new POCD_MT000040AssignedAuthor();
            ccd.author[1].assignedAuthor.id = new II[1];
            ccd.author[1].assignedAuthor.id[0] = ccdWrapper.createIdentifier(GARTELIX_ID);

            ccd.author[1].assignedAuthor.addr = new AD[1];
            ccd.author[1].assignedAuthor.addr[0] = new AD();
            // The device author address has only street and city, and both carry the ni null
            // flavor.
            ccd.author[1].assignedAuthor.addr[0].Items = new ADXP[2];
            ccd.author[1].assignedAuthor.addr[0].Items[0] = new adxpstreetAddressLine();
            ccd.author[1].assignedAuthor.addr[0].Items[0].nullFlavor = ccdWrapper.ni;
            ccd.author[1].assignedAuthor.addr[0].Items[1] = new adxpcity();
            ccd.author[1].assignedAuthor.addr[0].Items[1].nullFlavor = ccdWrapper.ni;

            ccd.author[1].assignedAuthor.telecom = new TEL[1];
            ccd.author[1].assignedAuthor.telecom[0] = new TEL();
            ccd.author[1].assignedAuthor.telecom[0].nullFlavor = ccdWrapper.ni;

            ccd.author[1].assignedAuthor.Item = createAuthoringDevice();



            // The informant is an assigned entity whose id, address, phone and person are all
            // null-flavored. Its represented organization is the only part built from the company
            // and location records.
            ccd.informant = new POCD_MT000040Informant12[1];
            ccd.informant[0] = new POCD_MT000040Informant12();
            POCD_MT000040AssignedEntity assignedEntity = new POCD_MT000040AssignedEntity();
            ccd.informant[0].Item = assignedEntity;

            assignedEntity.id = new II[1];
            assignedEntity.id[0] = new II();
            assignedEntity.id[0].nullFlavor = ccdWrapper.ni;

            assignedEntity.addr = new AD[1];
            assignedEntity.addr[0] = new AD();
            assignedEntity.addr[0].Items = new ADXP[2];

            assignedEntity.addr[0].Items[0] = new adxpcity();
            assignedEntity.addr[0].Items[0].nullFlavor = ccdWrapper.ni;
            assignedEntity.addr[0].Items[1] = new adxpstreetAddressLine();
            assignedEntity.addr[0].Items[1].nullFlavor = ccdWrapper.ni;

            assignedEntity.telecom = new TEL[1];
            assignedEntity.telecom[0] = new TEL();
            assignedEntity.telecom[0].nullFlavor = ccdWrapper.ni;

            assignedEntity.assignedPerson = new POCD_MT000040Person();
            assignedEntity.assignedPerson.nullFlavor = ccdWrapper.ni;
            assignedEntity.assignedPerson.name = new PN[1];
            assignedEntity.assignedPerson.name[0] = new PN();
            assignedEntity.assignedPerson.name[0].nullFlavor = ccdWrapper.ni;

            Company comp = Admin.getComp();
            // Both flags are passed as false. The list is used only to find the entry whose locid
            // equals Admin.locid.
            List<NORMETOLocation> infolocs = Admin.AppDataCont.getLocations(false, false);
            // Get list of locations...
            NORMETOLocation cnilocation = ValneVo.SearchList_GetFirstMatching(new NORMETOLocation(Admin.locid), infolocs, NORMETOLocation.CompareLocid());
            // cnilocation can be null when no location matches Admin.locid, as the custodian check
            // below shows. It is passed to createOrganization together with the company record.
            assignedEntity.representedOrganization = createOrganization(comp, cnilocation);

            ccd.custodian = new POCD_MT000040Custodian();
            ccd.custodian.assignedCustodian = new POCD_MT000040AssignedCustodian();
            // The assigned custodian carries the ni null flavor, yet its custodian organization
            // below still gets class ORG, determiner INSTANCE and a name.
            ccd.custodian.assignedCustodian.nullFlavor = ccdWrapper.ni;
            ccd.custodian.assignedCustodian.representedCustodianOrganization = new POCD_MT000040CustodianOrganization();
            ccd.custodian.assignedCustodian.representedCustodianOrganization.classCode = "ORG";
            ccd.custodian.assignedCustodian.representedCustodianOrganization.determinerCode = "INSTANCE";
            ccd.custodian.assignedCustodian.representedCustodianOrganization.id = new II[1];
            ccd.custodian.assignedCustodian.representedCustodianOrganization.id[0] = new II();
            ccd.custodian.assignedCustodian.representedCustodianOrganization.id[0].nullFlavor = ccdWrapper.ni;
            ccd.custodian.assignedCustodian.representedCustodianOrganization.name = new ON();
            // The custodian name prefers the company name on the current location. It falls back
            // to the company record's name when no location matched or that name is blank or only
            // whitespace.
            if (cnilocation != null && !String.IsNullOrWhiteSpace(cnilocation.CompanyName))
                ccd.custodian.assignedCustodian.representedCustodianOrganization.name.Text = new string[1] { cnilocation.CompanyName };
            else
                ccd.custodian.assignedCustodian.representedCustodianOrganization.name.Text = new string[1] { comp.name };

            // The custodian address holds city then street, both null-flavored. This order is the
            // reverse of the patient address.
            ccd.custodian.assignedCustodian.representedCustodianOrganization.addr = new AD();
            ccd.custodian.assignedCustodian.representedCustodianOrganization.addr.Items = new ADXP[2];
            ccd.custodian.assignedCustodian.representedCustodianOrganization.addr.Items[0] = new adxpcity();
            ccd.custodian.assignedCustodian.representedCustodianOrganization.addr.Items[0].nullFlavor = ccdWrapper.ni;
            ccd.custodian.assignedCustodian.representedCustodianOrganization.addr.Items[1] = new adxpstreetAddressLine();
            ccd.custodian.assignedCustodian.representedCustodianOrganization.addr.Items[1].nullFlavor = ccdWrapper.ni;

            ccd.custodian.assignedCustodian.representedCustodianOrganization.telecom = new TEL();
            ccd.custodian.assignedCustodian.representedCustodianOrganization.telecom.nullFlavor = ccdWrapper.ni;

            // The legal authenticator is null-flavored, and its time copies the document effective
            // time. That field must already be set when this runs.
            ccd.legalAuthenticator = new POCD_MT000040LegalAuthenticator();
            ccd.legalAuthenticator.nullFlavor = ccdWrapper.ni;
            ccd.legalAuthenticator.time = new TS();
            ccd.legalAuthenticator.time.nullFlavor = ccdWrapper.ni;
            ccd.legalAuthenticator.time.value = ccd.effectiveTime.value;
            ccd.legalAuthenticator.signatureCode = new CS();
            ccd.legalAuthenticator.signatureCode.code = "S";

            ccd.legalAuthenticator.assignedEntity = new POCD_MT000040AssignedEntity();
            ccd.legalAuthenticator.assignedEntity.id = new II[1];
            ccd.legalAuthenticator.assignedEntity.id[0] = new II();
            ccd.legalAuthenticator.assignedEntity.id[0].nullFlavor = ccdWrapper.ni;

            ccd.legalAuthenticator.assignedEntity.telecom = new TEL[1];
            ccd.legalAuthenticator.assignedEntity.telecom[0] = new TEL();
            ccd.legalAuthenticator.assignedEntity.telecom[0].nullFlavor = ccdWrapper.ni;

            ccd.legalAuthenticator.assignedEntity.addr = new AD[1];
            ccd.legalAuthenticator.assignedEntity.addr[0] = new AD();
            ccd.legalAuthenticator.assignedEntity.addr[0].Items = new ADXP[2];
            ccd.legalAuthenticator.assignedEntity.addr[0].Items[0] = new adxpcity();
            ccd.legalAuthenticator.assignedEntity.addr[0].Items[0].nullFlavor = ccdWrapper.ni;
            ccd.legalAuthenticator.assignedEntity.addr[0].Items[1] = new adxpstreetAddressLine();
            ccd.legalAuthenticator.assignedEntity.addr[0].Items[1].nullFlavor = ccdWrapper.ni;

            ccd.legalAuthenticator.assignedEntity.representedOrganization = new POCD_MT000040Organization();
            ccd.legalAuthenticator.assignedEntity.representedOrganization.nullFlavor = ccdWrapper.ni;
            ccd.legalAuthenticator.assignedEntity.representedOrganization.id = new II[1];
            ccd.legalAuthenticator.assignedEntity.representedOrganization.id[0] = new II();
            ccd.legalAuthenticator.assignedEntity.representedOrganization.id[0].nullFlavor = ccdWrapper.ni;
            ccd.legalAuthenticator.assignedEntity.representedOrganization.name = new ON[1];
            ccd.legalAuthenticator.assignedEntity.representedOrganization.name[0] = new ON();
            ccd.legalAuthenticator.assignedEntity.representedOrganization.name[0].nullFlavor = ccdWrapper.ni;
            ccd.legalAuthenticator.assignedEntity.representedOrganization.addr = new AD[1];
            ccd.legalAuthenticator.assignedEntity.representedOrganization.addr[0] = new AD();
            ccd.legalAuthenticator.assignedEntity.representedOrganization.addr[0].nullFlavor = ccdWrapper.ni;
            ccd.legalAuthenticator.assignedEntity.representedOrganization.telecom = new TEL[1];
            ccd.legalAuthenticator.assignedEntity.representedOrganization.telecom[0] = new TEL();
            ccd.legalAuthenticator.assignedEntity.representedOrganization.telecom[0].nullFlavor = ccdWrapper.ni;

            ccd.legalAuthenticator.assignedEntity.assignedPerson = new POCD_MT000040Person();
            ccd.legalAuthenticator.assignedEntity.assignedPerson.nullFlavor = ccdWrapper.ni;
            ccd.legalAuthenticator.assignedEntity.assignedPerson.name = new PN[1];
            ccd.legalAuthenticator.assignedEntity.assignedPerson.name[0] = new PN();
            ccd.legalAuthenticator.assignedEntity.assignedPerson.name[0].Items = new ENXP[2];

            ccd.legalAuthenticator.assignedEntity.assignedPerson.name[0].Items[0] = new enfamily();
            ccd.legalAuthenticator.assignedEntity.assignedPerson.name[0].Items[0].Text = new string[1] { "Test"};

            ccd.legalAuthenticator.assignedEntity.assignedPerson.name[0].Items[1] = new engiven();
            ccd.legalAuthenticator.assignedEntity.assignedPerson.name[0].Items[1].Text = new string[1] { "Test" };

            // This must stay the last step of the header. create casts ccd.component.Item back to
            // POCD_MT000040StructuredBody, so putting a different body type here would make that
            // cast throw. The body starts with no components, and create fills them.
            ccd.component = new POCD_MT000040Component2();
            ccd.component.Item = new POCD_MT000040StructuredBody();
        }
        #region CCD R21 sections
        /// <summary>
        /// Builds the cancer diagnosis section from the diagnosis and problem list, keeping only
        /// codes in C00–C97 or D10–D48. With no matching diagnosis the section is still returned.
        /// Its table body then has no rows and its entry array has length zero, and no
        /// null-flavored entry is added.
        /// </summary>
        private POCD_MT000040Section createCancerDiagnosisSection()
        {
            // Both range ends are built with CodeType ICD9_CM. Each diagnosis code is rewrapped
            // with the same type before the check, so the comparison ignores whatever coding
            // system the diagnosis originally had.
            CodeRange Cancer = new CodeRange(new Code(null, "C00", null, new CodeType(CodeType.Type.ICD9_CM)),
                                             new Code(null, "C97", null, new CodeType(CodeType.Type.ICD9_CM)));
            CodeRange NonMalignant = new CodeRange(new Code(null, "D10", null, new CodeType(CodeType.Type.ICD9_CM)),
                                             new Code(null, "D48", null, new CodeType(CodeType.Type.ICD9_CM)));

            // The list starts as null, and ValneVo.Add takes it by ref.
            List<CodeRange> icdCodesForCancerDiag = null;
            ValneVo.Add(ref icdCodesForCancerDiag, Cancer);
            ValneVo.Add(ref icdCodesForCancerDiag, NonMalignant);

            List<DiagInfo> diaginfoList = new List<DiagInfo>();
            if (patW.mcDiagAndProbListCont.NotNullOrEmpty())
            {
                foreach (DiagInfo diaginfo in patW.mcDiagAndProbListCont.list)
                {
                    // Diagnoses with no diag, no code or an empty code string are skipped before
                    // the range check.
                    if (diaginfo.diag == null || diaginfo.diag.code == null || string.IsNullOrEmpty(diaginfo.diag.code.Code)) continue;

                    if (Code.codeInRange(icdCodesForCancerDiag, new Code(null, diaginfo.diag.code.Code, null, new CodeType(CodeType.Type.ICD9_CM)), equals: true))
                        diaginfoList.Add(diaginfo);
                }
            }
            // The section is built only after filtering, so the row and entry counts below reflect
            // the filtered list, not the full diagnosis list.
            POCD_MT000040Section s = new POCD_MT000040Section();

            s.templateId = new II[1];
            s.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.13.2");
            s.templateId[0].extension = "2015-02-05";
            // The section code is LOINC 72135-7, Cancer diagnosis, under a single section template
            // id with its own version extension.
            s.code = ccdWrapper.createCodeE("72135-7", ccdConstants.LOINC_OID, ccdConstants.LOINC, "Cancer diagnosis");
            s.title = ccdWrapper.createString("Cancer Diagnosis");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            s.text.Items = new object[1];
            s.text.Items[0] = new StrucDocTable();
            StrucDocTable d = (StrucDocTable)s.text.Items[0];
            d.border = "1";
            d.width = "100%";
            // There are four header columns. Each row built below must supply exactly four cells
            // in this order: code, problem text, status, date diagnosed.
            d.thead = ccdWrapper.createHTMLTableHeader(new string[4] { ICD9_CODE, PATIENT_PROBLEM, STATUS, DATE_DIAGNOSED });
            d.tbody = new StrucDocTbody[1];
            d.tbody[0] = new StrucDocTbody();

            // Rows and entries are sized to the filtered count, so row i and entry i always
            // describe the same diagnosis. A count of zero gives empty arrays, not null ones.
            d.tbody[0].tr = new StrucDocTr[diaginfoList.Count];
            s.entry = new POCD_MT000040Entry[diaginfoList.Count];

            if (diaginfoList.NotNullOrEmpty())
            {
                // The audit entry is written once per section build, and only when at least one
                // diagnosis is copied.
                patW.alAddWrapMcDiagAndProbListCont.convertAndAdd2(DataActionType.Copy, "Copying", "to Cancer CCD");
                for (int i = 0; i < diaginfoList.Count; ++i)
                {
                    DiagInfo diagInfo = diaginfoList[i];

                    // The date cell uses ToShortDateString, which follows the current culture. The
                    // coded effective times below always use yyyyMMdd, so the table text and the
                    // coded dates can look different.
                    d.tbody[0].tr[i] = ccdWrapper.createHTMLTableRow(new string[4] { diagInfo.diag.code != null ? diagInfo.diag.code.ToString() : string.Empty, diagInfo.diag.code.Data != null ? diagInfo.diag.code.Data.ToString() : string.Empty, diagInfo.diag.status != null ? diagInfo.diag.status.ToString() : string.Empty, diagInfo.date.HasValue ? diagInfo.date.Value.ToShortDateString() : string.Empty, }, null);

                    s.entry[i] = new POCD_MT000040Entry();
                    s.entry[i].Item = new POCD_MT000040Act();
                    // Each entry uses typeCode DRIV and holds an act whose id root is a new random
                    // GUID. Building the document again gives every act and observation different
                    // ids.
                    s.entry[i].typeCode = x_ActRelationshipEntry.DRIV;

                    POCD_MT000040Act act = (POCD_MT000040Act)s.entry[i].Item;
                    act.nullFlavor = ccdWrapper.ni;
                    act.id = new II[1];
                    act.id[0] = new II();
                    act.id[0].root = Guid.NewGuid().ToString();
                    act.classCode = x_ActClassDocumentEntryAct.ACT;
                    act.moodCode = x_DocumentActMood.EVN;
                    act.realmCode = new CS[1];
                    act.realmCode[0] = new CS();
                    act.realmCode[0].nullFlavor = ccdWrapper.ni;
                    act.templateId = new II[1];
                    act.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.13.3");
                    act.templateId[0].extension = "2015-02-05";
                    act.code = ccdWrapper.notApplicable();
                    act.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                    act.effectiveTime = new IVL_TS();
                    // The yyyyMMdd format drops the time of day and yields eight digits, year
                    // first. A diagnosis without a date gets the ni null flavor instead.
                    if (diagInfo.date.HasValue) act.effectiveTime.value = diagInfo.date.Value.ToString("yyyyMMdd");
                    else act.effectiveTime.nullFlavor = ccdWrapper.ni;

                    // There is one SUBJ relationship with inversionInd false.
                    // inversionIndSpecified must be true, or the XML serializer leaves
                    // inversionInd out of the output entirely.
                    act.entryRelationship = new POCD_MT000040EntryRelationship[1];
                    act.entryRelationship[0] = new POCD_MT000040EntryRelationship();
                    act.entryRelationship[0].typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                    act.entryRelationship[0].inversionIndSpecified = true;
                    act.entryRelationship[0].inversionInd = false;
                    act.entryRelationship[0].realmCode = new CS[1];
                    act.entryRelationship[0].realmCode[0] = new CS();
                    act.entryRelationship[0].realmCode[0].nullFlavor = ccdWrapper.ni;
                    act.entryRelationship[0].Item = new POCD_MT000040Observation();
                    POCD_MT000040Observation po = (POCD_MT000040Observation)act.entryRelationship[0].Item;
                    po.classCode = ccdConstants.OBSERVATION_CLASSCODE;
                    po.id = new II[1];
                    po.id[0] = new II();
                    po.id[0].root = Guid.NewGuid().ToString();
                    po.moodCode = x_ActMoodDocumentObservation.EVN;
                    po.templateId = new II[1];
                    po.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.13.4");
                    po.templateId[0].extension = "2015-02-05";
                    // The observation code is LOINC 29308-4, Diagnosis, for every cancer diagnosis
                    // entry.
                    po.code = ccdWrapper.createCode("29308-4", ccdConstants.LOINC_OID, ccdConstants.LOINC,
                                                    "Diagnosis");
                    po.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                    po.subject = new POCD_MT000040Subject();
                    po.subject.nullFlavor = ccdWrapper.ni;
                    po.subject.realmCode = new CS[1];
                    po.subject.realmCode[0] = new CS();
                    po.subject.realmCode[0].nullFlavor = ccdWrapper.ni;
                    po.subject.typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040Subject");
                    po.subject.templateId = new II[1];
                    po.subject.templateId[0] = new II();
                    po.subject.templateId[0].nullFlavor = ccdWrapper.ni;
                    po.subject.awarenessCode = new CE();
                    po.subject.awarenessCode.nullFlavor = ccdWrapper.ni;
                    po.subject.relatedSubject = new POCD_MT000040RelatedSubject();
                    po.subject.relatedSubject.nullFlavor = ccdWrapper.ni;
                    po.text = new ED();
                    po.text.nullFlavor = ccdWrapper.ni;
                    po.entryRelationship = new POCD_MT000040EntryRelationship[1];
                    po.entryRelationship[0] = new POCD_MT000040EntryRelationship();
                    po.entryRelationship[0].typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                    po.entryRelationship[0].inversionIndSpecified = true;
                    po.entryRelationship[0].inversionInd = false;
                    po.entryRelationship[0].typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040EntryRelationship");
                    po.entryRelationship[0].sequenceNumber = new INT();
                    po.entryRelationship[0].sequenceNumber.nullFlavor = ccdWrapper.ni;
                    po.entryRelationship[0].seperatableInd = new BL();
                    po.entryRelationship[0].seperatableInd.nullFlavor = ccdWrapper.ni;
                    // A nested act, null-flavored throughout, sits under the observation with
                    // status completed. The problem section builds the same structure.
                    po.entryRelationship[0].Item = new POCD_MT000040Act();
                    ((POCD_MT000040Act)po.entryRelationship[0].Item).nullFlavor = ccdWrapper.ni;
                    ((POCD_MT000040Act)po.entryRelationship[0].Item).realmCode = new CS[1];
                    ((POCD_MT000040Act)po.entryRelationship[0].Item).realmCode[0] = new CS();
                    ((POCD_MT000040Act)po.entryRelationship[0].Item).realmCode[0].nullFlavor = ccdWrapper.ni;
                    ((POCD_MT000040Act)po.entryRelationship[0].Item).typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040Act");
                    ((POCD_MT000040Act)po.entryRelationship[0].Item).id = new II[1];
                    ((POCD_MT000040Act)po.entryRelationship[0].Item).id[0] = new II();
                    ((POCD_MT000040Act)po.entryRelationship[0].Item).id[0].nullFlavor = ccdWrapper.ni;
                    ((POCD_MT000040Act)po.entryRelationship[0].Item).code = new CD();
                    ((POCD_MT000040Act)po.entryRelationship[0].Item).code.nullFlavor = ccdWrapper.ni;
                    ((POCD_MT000040Act)po.entryRelationship[0].Item).statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                    po.effectiveTime = new IVL_TS();
                    // This uses the same date rule as the act above, so the act and its
                    // observation always carry matching effective times.
                    if (diagInfo.date.HasValue) po.effectiveTime.value = diagInfo.date.Value.ToString("yyyyMMdd");
                    else po.effectiveTime.nullFlavor = ccdWrapper.ni;
                    po.value = new ANY[1];
                    // The coded value carries the diagnosis code, with its Data as the display
                    // name. When code is null, the value is null-flavored but still gets the fixed
                    // codeSystem and both qualifiers.
                    CD cd = new CD();
                    if (diagInfo.diag.code != null)
                    {
                        cd.displayName = (diagInfo.diag.code.Data).ToString();
                        cd.code = diagInfo.diag.code.ToString();
                    }
                    else
                    {
                        cd.nullFlavor = ccdWrapper.ni;
                    }
                    // This fixed codeSystem is written for every diagnosis, whatever CodingSystem
                    // the diagnosis code carries.
                    cd.codeSystem = "2.16.840.1.114222.4.11.6038";
                    // There are two qualifiers, named by LOINC 21861-0 and 31206-6, and each value
                    // carries the ni null flavor. The problem section's empty-case value uses the
                    // same two qualifiers in the same order.
                    cd.qualifier = new CR[2];
                    cd.qualifier[0] = new CR();
                    cd.qualifier[0].nullFlavor = ccdWrapper.ni;
                    cd.qualifier[0].name = new CV();
                    cd.qualifier[0].name.nullFlavor = ccdWrapper.ni;
                    cd.qualifier[0].name.code = "21861-0";
                    cd.qualifier[0].name.codeSystem = ccdConstants.LOINC_OID;

                    cd.qualifier[0].value = new CD();
                    cd.qualifier[0].value.nullFlavor = ccdWrapper.ni;

                    cd.qualifier[1] = new CR();
                    cd.qualifier[1].nullFlavor = ccdWrapper.ni;
                    cd.qualifier[1].name = new CV();
                    cd.qualifier[1].name.nullFlavor = ccdWrapper.ni;
                    cd.qualifier[1].name.code = "31206-6";
                    cd.qualifier[1].name.codeSystem = ccdConstants.LOINC_OID;
                    cd.qualifier[1].value = new CD();
                    cd.qualifier[1].value.nullFlavor = ccdWrapper.ni;
                    // The value array is replaced here with a one-element array holding cd.
                    po.value = new ANY[] { cd };

                    // The target site uses LOINC 20228-3 both as its own code and as its qualifier
                    // name. Its values carry the ni null flavor.
                    po.targetSiteCode = new CD[1];
                    po.targetSiteCode[0] = new CD();
                    po.targetSiteCode[0].nullFlavor = ccdWrapper.ni;
                    po.targetSiteCode[0].code = "20228-3";
                    po.targetSiteCode[0].codeSystem = ccdConstants.LOINC_OID;
                    po.targetSiteCode[0].qualifier = new CR[1];
                    po.targetSiteCode[0].qualifier[0] = new CR();
                    po.targetSiteCode[0].qualifier[0].name = new CV();
                    po.targetSiteCode[0].qualifier[0].name.nullFlavor = ccdWrapper.ni;
                    po.targetSiteCode[0].qualifier[0].name.code = "20228-3";
                    po.targetSiteCode[0].qualifier[0].name.codeSystem = ccdConstants.LOINC_OID;

                    po.targetSiteCode[0].qualifier[0].value = new CD();
                    po.targetSiteCode[0].qualifier[0].value.nullFlavor = ccdWrapper.ni;
                }
            }
            return s;
        }
        /// <summary>
        /// Builds the problem section from diagnoses coded in the SNOMED coding system. Unlike the
        /// cancer section, an empty result still yields one row of empty cells and one
        /// null-flavored concern entry. So this section always has at least one entry and one row.
        /// </summary>
        private POCD_MT000040Section createProblemSection()
        {
            POCD_MT000040Section s = new POCD_MT000040Section();

            s.templateId = new II[3];
            s.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.2.5");
            s.templateId[0].extension = "2014-06-09";
            s.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.2.5.1");
            s.templateId[1].extension = "2014-06-09";
            s.templateId[2] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.13.21");
            s.templateId[2].extension = "2014-08-08";

            // The section code is LOINC 11450-4, PROBLEM LIST, under three template ids.
            s.code = ccdWrapper.createCodeE("11450-4", ccdConstants.LOINC_OID, ccdConstants.LOINC, "PROBLEM LIST");
            s.title = ccdWrapper.createString("PROBLEMS");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            s.text.Items = new object[1];
            s.text.Items[0] = new StrucDocTable();
            StrucDocTable _table = (StrucDocTable)s.text.Items[0];
            _table.border = "1";
            _table.width = "100%";
            // The table has four header columns: code, problem, status and date. Both the list
            // branch and the empty branch below supply exactly four cells per row.
            _table.thead = ccdWrapper.createHTMLTableHeader(new string[4] { SNOMED_CODE, PATIENT_PROBLEM, STATUS, DATE_DIAGNOSED });
            _table.tbody = new StrucDocTbody[1];
            _table.tbody[0] = new StrucDocTbody();
            // This stays null when nothing matches, and NotNullOrEmpty below treats null the same
            // as an empty list.
            List<DiagInfo> diaginfolist = null;
            if (patW.mcDiagAndProbListCont.NotNullOrEmpty())
            {
                // CodingSystem is compared to the SNOMED constant with String.Equals, which is
                // exact and case-sensitive. A diagnosis without a diag or without a code is
                // skipped before that comparison.
                foreach (DiagInfo diaginfo in patW.mcDiagAndProbListCont.list)
                    if (diaginfo.diag != null && diaginfo.diag.code != null && String.Equals(diaginfo.diag.code.CodingSystem, ccdConstants.SNOMED_OID_CODING_SYSTEM))
                        ValneVo.Add(ref diaginfolist, diaginfo);
            }
            if (diaginfolist.NotNullOrEmpty())
            {
                // The audit entry is written once, and only when at least one SNOMED-coded
                // diagnosis is copied.
                patW.alAddWrapMcDiagAndProbListCont.convertAndAdd2(DataActionType.Copy, "Copying", "to Cancer CCD");
                // getCount and Count() return the same number here, so rows and entries stay
                // index-aligned.
                _table.tbody[0].tr = new StrucDocTr[ValneVo.getCount(diaginfolist)];
                s.entry = new POCD_MT000040Entry[diaginfolist.Count()];
                //// Each problem/diagnosis has its own tr and problem entry
                for (int i = 0; i < diaginfolist.Count; ++i)
                {
                    DiagInfo diagInfo = diaginfolist[i];
                    _table.tbody[0].tr[i] = ccdWrapper.createHTMLTableRow(
                        new string[4] {
                            diagInfo.diag.code != null ? diagInfo.diag.code.ToString(): String.Empty,
                            diagInfo.diag.code.Data != null ? diagInfo.diag.code.Data.ToString(): String.Empty,
                            diagInfo.diag.status != null ? diagInfo.diag.status.ToString(): String.Empty ,
                            diagInfo.date.HasValue ? diagInfo.date.Value.ToShortDateString() : String.Empty
                        },
                        null);

                    s.entry[i] = new POCD_MT000040Entry();
                    s.entry[i].Item = new POCD_MT000040Act();
                    POCD_MT000040Act _entry = (POCD_MT000040Act)s.entry[i].Item;
                    _entry.nullFlavor = ccdWrapper.ni;
                    _entry.id = new II[1];
                    _entry.id[0] = new II();
                    _entry.id[0].root = Guid.NewGuid().ToString();
                    _entry.classCode = x_ActClassDocumentEntryAct.ACT;
                    _entry.moodCode = x_DocumentActMood.EVN;

                    _entry.realmCode = new CS[1];
                    _entry.realmCode[0] = new CS();
                    _entry.realmCode[0].nullFlavor = ccdWrapper.ni;

                    _entry.templateId = new II[2];// add template identifier for entry
                    _entry.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.3");
                    _entry.templateId[0].extension = "2014-06-09";
                    _entry.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.13.22");
                    _entry.templateId[1].extension = "2014-08-08";

                    // The entry code is the not-applicable code from notApplicable. The empty-case
                    // entry below uses the CONC concern code instead.
                    _entry.code = ccdWrapper.notApplicable(); // code for entry
                    _entry.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                    _entry.effectiveTime = new IVL_TS();
                    // A dated entry gets both a value and a low bound, and the low bound always
                    // carries the ni null flavor.
                    if (diagInfo.date.HasValue) _entry.effectiveTime.value = diagInfo.date.Value.ToString("yyyyMMdd");
                    else _entry.effectiveTime.nullFlavor = ccdWrapper.ni;
                    _entry.effectiveTime.ItemsElementName = new ItemsChoiceType2[1];
                    _entry.effectiveTime.ItemsElementName[0] = ItemsChoiceType2.low;
                    _entry.effectiveTime.Items = new QTY[1];
                    _entry.effectiveTime.Items[0] = new IVXB_TS();
                    _entry.effectiveTime.Items[0].nullFlavor = ccdWrapper.ni;

                    _entry.entryRelationship = new POCD_MT000040EntryRelationship[1];// add entry relation ship
                    _entry.entryRelationship[0] = new POCD_MT000040EntryRelationship();

                    // start of entry relationship.       
                    _entry.entryRelationship[0].typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                    _entry.entryRelationship[0].inversionIndSpecified = true;
                    _entry.entryRelationship[0].inversionInd = false;
                    _entry.entryRelationship[0].realmCode = new CS[1];
                    _entry.entryRelationship[0].realmCode[0] = new CS();
                    _entry.entryRelationship[0].nullFlavor = ccdWrapper.ni;

                    _entry.entryRelationship[0].Item = new POCD_MT000040Observation();
                    POCD_MT000040Observation _observation = (POCD_MT000040Observation)_entry.entryRelationship[0].Item;
                    _observation.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                    _observation.classCode = ccdConstants.OBSERVATION_CLASSCODE;
                    _observation.id = new II[1];
                    _observation.id[0] = new II();
                    _observation.id[0].root = Guid.NewGuid().ToString();
                    _observation.moodCode = x_ActMoodDocumentObservation.EVN;
                    _observation.templateId = new II[2];
                    _observation.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.4");
                    _observation.templateId[0].extension = "2014-06-09";
                    _observation.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.13.23");
                    _observation.templateId[1].extension = "2014-08-08";

                    // The observation code is SNOMED 64572001 Condition, as given by the display
                    // name in the call. The same code is used in the empty case.
                    _observation.code = ccdWrapper.createCode("64572001", ccdConstants.SNOMED_OID_CODING_SYSTEM, null, "Condition");
                    _observation.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                    _observation.subject = new POCD_MT000040Subject();
                    _observation.subject.nullFlavor = ccdWrapper.ni;
                    _observation.subject.realmCode = new CS[1];
                    _observation.subject.realmCode[0] = new CS();
                    _observation.subject.realmCode[0].nullFlavor = ccdWrapper.ni;
                    _observation.subject.typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040Subject");
                    _observation.subject.templateId = new II[1];
                    _observation.subject.templateId[0] = new II();
                    _observation.subject.templateId[0].nullFlavor = ccdWrapper.ni;
                    _observation.subject.awarenessCode = new CE();
                    _observation.subject.awarenessCode.nullFlavor = ccdWrapper.ni;
                    _observation.subject.relatedSubject = new POCD_MT000040RelatedSubject();
                    _observation.subject.relatedSubject.nullFlavor = ccdWrapper.ni;
                    _observation.text = new ED();
                    _observation.text.nullFlavor = ccdWrapper.ni;
                    _observation.entryRelationship = new POCD_MT000040EntryRelationship[1];
                    _observation.entryRelationship[0] = new POCD_MT000040EntryRelationship();
                    _observation.entryRelationship[0].typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                    _observation.entryRelationship[0].inversionIndSpecified = true;
                    _observation.entryRelationship[0].inversionInd = false;
                    _observation.entryRelationship[0].typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040EntryRelationship");
                    _observation.entryRelationship[0].sequenceNumber = new INT();
                    _observation.entryRelationship[0].sequenceNumber.nullFlavor = ccdWrapper.ni;
                    _observation.entryRelationship[0].seperatableInd = new BL();
                    _observation.entryRelationship[0].seperatableInd.nullFlavor = ccdWrapper.ni;
                    _observation.entryRelationship[0].Item = new POCD_MT000040Act();
                    ((POCD_MT000040Act)_observation.entryRelationship[0].Item).nullFlavor = ccdWrapper.ni;
                    ((POCD_MT000040Act)_observation.entryRelationship[0].Item).realmCode = new CS[1];
                    ((POCD_MT000040Act)_observation.entryRelationship[0].Item).realmCode[0] = new CS();
                    ((POCD_MT000040Act)_observation.entryRelationship[0].Item).realmCode[0].nullFlavor = ccdWrapper.ni;
                    ((POCD_MT000040Act)_observation.entryRelationship[0].Item).typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040Act");
                    ((POCD_MT000040Act)_observation.entryRelationship[0].Item).id = new II[1];
                    ((POCD_MT000040Act)_observation.entryRelationship[0].Item).id[0] = new II();
                    ((POCD_MT000040Act)_observation.entryRelationship[0].Item).id[0].nullFlavor = ccdWrapper.ni;
                    ((POCD_MT000040Act)_observation.entryRelationship[0].Item).code = new CD();
                    ((POCD_MT000040Act)_observation.entryRelationship[0].Item).code.nullFlavor = ccdWrapper.ni;
                    ((POCD_MT000040Act)_observation.entryRelationship[0].Item).statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                    _observation.effectiveTime = new IVL_TS();
                    if (diagInfo.date.HasValue) _observation.effectiveTime.value = diagInfo.date.Value.ToString("yyyyMMdd");
                    else _observation.effectiveTime.nullFlavor = ccdWrapper.ni;
                    _observation.effectiveTime.ItemsElementName = new ItemsChoiceType2[1];
                    _observation.effectiveTime.ItemsElementName[0] = ItemsChoiceType2.low;
                    _observation.effectiveTime.Items = new QTY[1];
                    _observation.effectiveTime.Items[0] = new IVXB_TS();
                    _observation.effectiveTime.Items[0].nullFlavor = ccdWrapper.ni;

                    // Unlike the cancer section, the value keeps the diagnosis code's own Code,
                    // Text and CodingSystem, plus a fixed value set. The display name here comes
                    // from Text, while the cancer section uses Data.
                    CD cd = new CD();
                    if (diagInfo.diag.code != null)
                    {
                        cd.code = diagInfo.diag.code.Code;
                        cd.displayName = diagInfo.diag.code.Text;
                        cd.codeSystem = diagInfo.diag.code.CodingSystem;
                        cd.valueSet = "2.16.840.1.113883.3.88.12.3221.7.4";
                    }
                    else
                        cd.nullFlavor = ccdWrapper.ni;
                    _observation.value = new ANY[] { cd };
                    _observation.targetSiteCode = new CD[1];
                    _observation.targetSiteCode[0] = new CD();
                    _observation.targetSiteCode[0].nullFlavor = ccdWrapper.ni;
                    _observation.targetSiteCode[0].code = "20228-3";
                    _observation.targetSiteCode[0].codeSystem = ccdConstants.LOINC_OID;
                    _observation.targetSiteCode[0].qualifier = new CR[1];
                    _observation.targetSiteCode[0].qualifier[0] = new CR();
                    _observation.targetSiteCode[0].qualifier[0].name = new CV();
                    _observation.targetSiteCode[0].qualifier[0].name.nullFlavor = ccdWrapper.ni;
                    _observation.targetSiteCode[0].qualifier[0].name.code = "20228-3";
                    _observation.targetSiteCode[0].qualifier[0].name.codeSystem = ccdConstants.LOINC_OID;

                    _observation.targetSiteCode[0].qualifier[0].value = new CD();
                    _observation.targetSiteCode[0].qualifier[0].value.nullFlavor = ccdWrapper.ni;
                }
            }
            else
            {
                // This branch handles the empty case. It writes one row of four empty cells,
                // matching the four headers. It also writes one entry with the same templates as a
                // real problem entry, but with null-flavored time, value and target site.
                _table.tbody[0].tr = new StrucDocTr[1];
                _table.tbody[0].tr[0] = ccdWrapper.createHTMLTableRow(new string[4] { string.Empty, string.Empty, string.Empty, string.Empty, }, null);
                s.entry = new POCD_MT000040Entry[1];
                s.entry[0] = new POCD_MT000040Entry();
                POCD_MT000040Act _entry = new POCD_MT000040Act();

                s.entry[0].Item = _entry;
                _entry.nullFlavor = ccdWrapper.ni;
                _entry.id = new II[1];
                _entry.id[0] = new II();
                _entry.id[0].root = Guid.NewGuid().ToString();
                _entry.classCode = x_ActClassDocumentEntryAct.ACT;
                _entry.moodCode = x_DocumentActMood.EVN;
                _entry.realmCode = new CS[1];
                _entry.realmCode[0] = new CS();
                _entry.realmCode[0].nullFlavor = ccdWrapper.ni;

                _entry.templateId = new II[2];// add template identifier for entry
                _entry.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.3");
                _entry.templateId[0].extension = "2014-06-09";
                _entry.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.13.22");
                _entry.templateId[1].extension = "2014-08-08";

                // The concern code is CONC in the code system given here, with display name
                // Concern. It appears only in the empty case.
                _entry.code = new CD();
                _entry.code.code = "CONC";
                _entry.code.codeSystem = "2.16.840.1.113883.5.6";
                _entry.code.displayName = "Concern";

                _entry.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);

                _entry.effectiveTime = new IVL_TS();
                _entry.effectiveTime.nullFlavor = ccdWrapper.ni;
                _entry.effectiveTime.ItemsElementName = new ItemsChoiceType2[1];
                _entry.effectiveTime.ItemsElementName[0] = ItemsChoiceType2.low;
                _entry.effectiveTime.Items = new QTY[1];
                _entry.effectiveTime.Items[0] = new IVXB_TS();
                _entry.effectiveTime.Items[0].nullFlavor = ccdWrapper.ni;

                _entry.entryRelationship = new POCD_MT000040EntryRelationship[1];// add entry relation ship
                _entry.entryRelationship[0] = new POCD_MT000040EntryRelationship();

                // start of entry relationship.       
                _entry.entryRelationship[0].typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                _entry.entryRelationship[0].inversionIndSpecified = true;
                _entry.entryRelationship[0].inversionInd = false;
                _entry.entryRelationship[0].realmCode = new CS[1];
                _entry.entryRelationship[0].realmCode[0] = new CS();
                _entry.entryRelationship[0].nullFlavor = ccdWrapper.ni;

                _entry.entryRelationship[0].Item = new POCD_MT000040Observation();
                POCD_MT000040Observation _observation = (POCD_MT000040Observation)_entry.entryRelationship[0].Item;
                _observation.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                _observation.classCode = ccdConstants.OBSERVATION_CLASSCODE;
                _observation.id = new II[1];
                _observation.id[0] = new II();
                _observation.id[0].root = Guid.NewGuid().ToString();
                _observation.moodCode = x_ActMoodDocumentObservation.EVN;
                _observation.templateId = new II[2];
                _observation.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.4");
                _observation.templateId[0].extension = "2014-06-09";
                _observation.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.13.23");
                _observation.templateId[1].extension = "2014-08-08";

                _observation.code = ccdWrapper.createCode("64572001", ccdConstants.SNOMED_OID_CODING_SYSTEM, null, "Condition");
                _observation.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                _observation.subject = new POCD_MT000040Subject();
                _observation.subject.nullFlavor = ccdWrapper.ni;
                _observation.subject.realmCode = new CS[1];
                _observation.subject.realmCode[0] = new CS();
                _observation.subject.realmCode[0].nullFlavor = ccdWrapper.ni;
                _observation.subject.typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040Subject");
                _observation.subject.templateId = new II[1];
                _observation.subject.templateId[0] = new II();
                _observation.subject.templateId[0].nullFlavor = ccdWrapper.ni;
                _observation.subject.awarenessCode = new CE();
                _observation.subject.awarenessCode.nullFlavor = ccdWrapper.ni;
                _observation.subject.relatedSubject = new POCD_MT000040RelatedSubject();
                _observation.subject.relatedSubject.nullFlavor = ccdWrapper.ni;
                _observation.text = new ED();
                _observation.text.nullFlavor = ccdWrapper.ni;
                _observation.entryRelationship = new POCD_MT000040EntryRelationship[1];
                _observation.entryRelationship[0] = new POCD_MT000040EntryRelationship();
                _observation.entryRelationship[0].typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                _observation.entryRelationship[0].inversionIndSpecified = true;
                _observation.entryRelationship[0].inversionInd = false;
                _observation.entryRelationship[0].typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040EntryRelationship");
                _observation.entryRelationship[0].sequenceNumber = new INT();
                _observation.entryRelationship[0].sequenceNumber.nullFlavor = ccdWrapper.ni;
                _observation.entryRelationship[0].seperatableInd = new BL();
                _observation.entryRelationship[0].seperatableInd.nullFlavor = ccdWrapper.ni;
                _observation.entryRelationship[0].Item = new POCD_MT000040Act();
                ((POCD_MT000040Act)_observation.entryRelationship[0].Item).nullFlavor = ccdWrapper.ni;
                ((POCD_MT000040Act)_observation.entryRelationship[0].Item).realmCode = new CS[1];
                ((POCD_MT000040Act)_observation.entryRelationship[0].Item).realmCode[0] = new CS();
                ((POCD_MT000040Act)_observation.entryRelationship[0].Item).realmCode[0].nullFlavor = ccdWrapper.ni;
                ((POCD_MT000040Act)_observation.entryRelationship[0].Item).typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_MT000040Act");
                ((POCD_MT000040Act)_observation.entryRelationship[0].Item).id = new II[1];
                ((POCD_MT000040Act)_observation.entryRelationship[0].Item).id[0] = new II();
                ((POCD_MT000040Act)_observation.entryRelationship[0].Item).id[0].nullFlavor = ccdWrapper.ni;
                ((POCD_MT000040Act)_observation.entryRelationship[0].Item).code = new CD();
                ((POCD_MT000040Act)_observation.entryRelationship[0].Item).code.nullFlavor = ccdWrapper.ni;
                ((POCD_MT000040Act)_observation.entryRelationship[0].Item).statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                _observation.effectiveTime = new IVL_TS();
                _observation.effectiveTime.nullFlavor = ccdWrapper.ni;
                _observation.effectiveTime.ItemsElementName = new ItemsChoiceType2[1];
                _observation.effectiveTime.ItemsElementName[0] = ItemsChoiceType2.low;
                _observation.effectiveTime.Items = new QTY[1];
                _observation.effectiveTime.Items[0] = new IVXB_TS();
                _observation.effectiveTime.Items[0].nullFlavor = ccdWrapper.ni;

                // The value has the same shape as the cancer diagnosis value: a fixed codeSystem
                // and two qualifiers with null-flavored values. There is no code.
                _observation.value = new ANY[1];
                _observation.value[0] = new CD();
                _observation.value[0].nullFlavor = ccdWrapper.ni;
                ((CD)_observation.value[0]).codeSystem = "2.16.840.1.114222.4.11.6038";
                ((CD)_observation.value[0]).qualifier = new CR[2];
                ((CD)_observation.value[0]).qualifier[0] = new CR();
                ((CD)_observation.value[0]).qualifier[0].nullFlavor = ccdWrapper.ni;
                ((CD)_observation.value[0]).qualifier[0].name = new CV();
                ((CD)_observation.value[0]).qualifier[0].name.nullFlavor = ccdWrapper.ni;
                ((CD)_observation.value[0]).qualifier[0].name.code = "21861-0";
                ((CD)_observation.value[0]).qualifier[0].name.codeSystem = ccdConstants.LOINC_OID;

                ((CD)_observation.value[0]).qualifier[0].value = new CD();
                ((CD)_observation.value[0]).qualifier[0].value.nullFlavor = ccdWrapper.ni;

                ((CD)_observation.value[0]).qualifier[1] = new CR();
                ((CD)_observation.value[0]).qualifier[1].nullFlavor = ccdWrapper.ni;
                ((CD)_observation.value[0]).qualifier[1].name = new CV();
                ((CD)_observation.value[0]).qualifier[1].name.nullFlavor = ccdWrapper.ni;
                ((CD)_observation.value[0]).qualifier[1].name.code = "31206-6";
                ((CD)_observation.value[0]).qualifier[1].name.codeSystem = ccdConstants.LOINC_OID;
                ((CD)_observation.value[0]).qualifier[1].value = new CD();
                ((CD)_observation.value[0]).qualifier[1].value.nullFlavor = ccdWrapper.ni;

                _observation.targetSiteCode = new CD[1];
                _observation.targetSiteCode[0] = new CD();
                _observation.targetSiteCode[0].nullFlavor = ccdWrapper.ni;
                _observation.targetSiteCode[0].code = "20228-3";
                _observation.targetSiteCode[0].codeSystem = ccdConstants.LOINC_OID;
                _observation.targetSiteCode[0].qualifier = new CR[1];
                _observation.targetSiteCode[0].qualifier[0] = new CR();
                _observation.targetSiteCode[0].qualifier[0].name = new CV();
                _observation.targetSiteCode[0].qualifier[0].name.nullFlavor = ccdWrapper.ni;
                _observation.targetSiteCode[0].qualifier[0].name.code = "20228-3";
                _observation.targetSiteCode[0].qualifier[0].name.codeSystem = ccdConstants.LOINC_OID;

                _observation.targetSiteCode[0].qualifier[0].value = new CD();
                _observation.targetSiteCode[0].qualifier[0].value.nullFlavor = ccdWrapper.ni;
            }
            return s;
        }
        /// <summary>
        /// Builds the treatment plan section with exactly one encounter entry. No patient data is
        /// read.
        /// </summary>
        private POCD_MT000040Section createCarePlanSection()
        {
            POCD_MT000040Section s = new POCD_MT000040Section();
            s.templateId = new II[2];
            for (int j = 0; j < s.templateId.Length; j++)
                s.templateId[j] = new II();
            s.templateId[0].root = "2.16.840.1.113883.10.20.22.2.10";
            s.templateId[0].extension = "2014-06-09";
            s.templateId[1].root = "2.16.840.1.113883.10.13.9";
            s.templateId[1].extension = "2014-08-08";
            // The code system is passed here as a literal OID and name, where other sections use
            // the ccdConstants LOINC values.
            s.code = ccdWrapper.createCodeE("18776-5", "2.16.840.1.113883.6.1", "LOINC", "Treatment plan");
            s.title = ccdWrapper.createString("TREATMENT PLAN");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            // The text is empty, so the single encounter entry carries the section content alone.
            s.entry = new POCD_MT000040Entry[1];
            s.entry[0] = new POCD_MT000040Entry();
            s.entry[0].Item = new POCD_MT000040Encounter();
            POCD_MT000040Encounter d = (POCD_MT000040Encounter)s.entry[0].Item;
            d.templateId = new II[2];
            for (int j = 0; j < d.templateId.Length; j++)
                d.templateId[j] = new II();
            d.templateId[0].root = "2.16.840.1.113883.10.20.22.4.40";
            d.templateId[0].extension = "2014-06-09";
            d.templateId[1].root = "2.16.840.1.113883.10.13.20";
            d.templateId[1].extension = "2014-08-08";
            d.classCode = "ENC";
            // moodCode INT marks the encounter as intended rather than performed.
            d.moodCode = x_DocumentEncounterMood.INT;
            d.id = new II[1];
            d.id[0] = new II();
            d.id[0].root = Guid.NewGuid().ToString();
            d.code = new CD();
            d.code.code = "2.16.840.1.113883.6.96";
            d.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Active);
            d.text = new ED();
            d.text.nullFlavor = ccdWrapper.ni;
            d.text.reference = new TEL();
            // The text reference points at # and also carries the ni null flavor.
            d.text.reference.value = "#";
            d.text.reference.nullFlavor = ccdWrapper.ni;
            d.effectiveTime = new IVL_TS();
            d.effectiveTime.nullFlavor = ccdWrapper.ni;
            // The single performer and its assigned entity carry the ni null flavor throughout,
            // but keep typeCode PRF.
            d.performer = new POCD_MT000040Performer2[1];
            d.performer[0] = new POCD_MT000040Performer2();
            d.performer[0].nullFlavor = ccdWrapper.ni;
            d.performer[0].realmCode = new CS[1];
            d.performer[0].realmCode[0] = new CS();
            d.performer[0].realmCode[0].nullFlavor = ccdWrapper.ni;
            d.performer[0].templateId = new II[1];
            d.performer[0].templateId[0] = new II();
            d.performer[0].templateId[0].nullFlavor = ccdWrapper.ni;
            d.performer[0].typeCode = ParticipationPhysicalPerformer.PRF;
            d.performer[0].time = new IVL_TS();
            d.performer[0].time.nullFlavor = ccdWrapper.ni;
            d.performer[0].modeCode = new CE();
            d.performer[0].modeCode.nullFlavor = ccdWrapper.ni;
            d.performer[0].assignedEntity = new POCD_MT000040AssignedEntity();
            d.performer[0].assignedEntity.nullFlavor = ccdWrapper.ni;
            d.performer[0].assignedEntity.realmCode = new CS[1];
            d.performer[0].assignedEntity.realmCode[0] = new CS();
            d.performer[0].assignedEntity.realmCode[0].nullFlavor = ccdWrapper.ni;
            d.performer[0].assignedEntity.typeId = ccdWrapper.createTypeId(ccdConstants.BASE_TYPEID, "POCD_HD000040");
            d.performer[0].assignedEntity.templateId = new II[1];
            d.performer[0].assignedEntity.templateId[0] = new II();
            d.performer[0].assignedEntity.templateId[0].nullFlavor = ccdWrapper.ni;
            d.performer[0].assignedEntity.id = new II[1];
            d.performer[0].assignedEntity.id[0] = new II();
            d.performer[0].assignedEntity.id[0].nullFlavor = ccdWrapper.ni;
            d.performer[0].assignedEntity.addr = new AD[1];
            d.performer[0].assignedEntity.addr[0] = new AD();
            d.performer[0].assignedEntity.addr[0].nullFlavor = ccdWrapper.ni;
            d.performer[0].assignedEntity.telecom = new TEL[1];
            d.performer[0].assignedEntity.telecom[0] = new TEL();
            d.performer[0].assignedEntity.telecom[0].nullFlavor = ccdWrapper.ni;
            return s;
        }
        /// <summary>
        /// Builds the payers section. The section, its act and every performer and participant
        /// carry the ni null flavor, and no insurance data is read.
        /// </summary>
        private POCD_MT000040Section createPayersSection()
        {
            POCD_MT000040Section s = new POCD_MT000040Section();
            s.nullFlavor = ccdWrapper.ni;
            s.templateId = new II[1];
            for (int j = 0; j < s.templateId.Length; j++)
                s.templateId[j] = new II();
            s.templateId[0].root = "2.16.840.1.113883.10.20.22.2.18";
            s.templateId[0].extension = "2014-06-09";
            // The section code is LOINC 48768-6, Payer. The act code below is LOINC 35525-4 with
            // an empty display name.
            s.code = ccdWrapper.createCodeE("48768-6", ccdConstants.LOINC_OID, ccdConstants.LOINC, "Payer");
            s.title = ccdWrapper.createString("Payers Section");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            s.entry = new POCD_MT000040Entry[1];
            s.entry[0] = new POCD_MT000040Entry();
            s.entry[0].Item = new POCD_MT000040Act();
            POCD_MT000040Act d = (POCD_MT000040Act)s.entry[0].Item;
            d.nullFlavor = ccdWrapper.ni;
            d.templateId = new II[1];
            for (int j = 0; j < d.templateId.Length; j++)
                d.templateId[j] = new II();
            d.templateId[0].root = "2.16.840.1.113883.10.20.22.4.60";
            d.templateId[0].extension = "2014-06-09";
            d.classCode = x_ActClassDocumentEntryAct.ACT;
            d.moodCode = x_DocumentActMood.EVN;
            d.id = new II[1];
            d.id[0] = new II();
            d.id[0].nullFlavor = ccdWrapper.ni;
            d.id[0].extension = "POCD_HD000040";
            d.code = ccdWrapper.createCode("35525-4", ccdConstants.LOINC_OID, ccdConstants.LOINC, string.Empty);
            d.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            d.entryRelationship = new POCD_MT000040EntryRelationship[1];
            d.entryRelationship[0] = new POCD_MT000040EntryRelationship();
            d.entryRelationship[0].nullFlavor = ccdWrapper.ni;
            // The coverage act sits under the outer act through a COMP relationship.
            d.entryRelationship[0].typeCode = x_ActRelationshipEntryRelationship.COMP;
            POCD_MT000040Act y = new POCD_MT000040Act();
            d.entryRelationship[0].Item = y;
            y.templateId = new II[1];
            y.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.61");
            y.templateId[0].extension = "2014-06-09";
            y.classCode = x_ActClassDocumentEntryAct.ACT;
            y.moodCode = x_DocumentActMood.EVN;
            y.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            y.code = new CD();
            y.code.nullFlavor = ccdWrapper.ni;
            y.id = new II[1];
            y.id[0] = new II();
            y.id[0].nullFlavor = ccdWrapper.ni;
            y.id[0].extension = "POCD_HD000040";
            // There are two performers. Index 0 has role code PAYOR and index 1 has role code
            // GUAR, and each has its own template root. typeCodeSpecified must be true, or the
            // serializer leaves typeCode out.
            y.performer = new POCD_MT000040Performer2[2];
            y.performer[0] = new POCD_MT000040Performer2();
            y.performer[0].templateId = new II[1];
            y.performer[0].templateId[0] = new II();
            y.performer[0].templateId[0].root = "2.16.840.1.113883.10.20.22.4.87";
            y.performer[0].nullFlavor = ccdWrapper.ni;
            y.performer[0].typeCode = ParticipationPhysicalPerformer.PRF;
            y.performer[0].typeCodeSpecified = true;
            y.performer[0].assignedEntity = new POCD_MT000040AssignedEntity();
            y.performer[0].assignedEntity.nullFlavor = ccdWrapper.ni;
            y.performer[0].assignedEntity.code = new CE();
            y.performer[0].assignedEntity.code.code = "PAYOR";
            y.performer[0].assignedEntity.code.codeSystem = "2.16.840.1.113883.5.110";
            y.performer[0].assignedEntity.code.codeSystemName = "HL7 RoleCode";
            y.performer[0].assignedEntity.realmCode = new CS[1];
            y.performer[0].assignedEntity.realmCode[0] = new CS();
            y.performer[0].assignedEntity.realmCode[0].nullFlavor = ccdWrapper.ni;
            y.performer[0].assignedEntity.typeId = ccdWrapper.createRootTypeId();
            y.performer[0].assignedEntity.templateId = new II[1];
            y.performer[0].assignedEntity.templateId[0] = new II();
            y.performer[0].assignedEntity.templateId[0].nullFlavor = ccdWrapper.ni;
            y.performer[0].assignedEntity.id = new II[1];
            y.performer[0].assignedEntity.id[0] = new II();
            y.performer[0].assignedEntity.id[0].nullFlavor = ccdWrapper.ni;
            y.performer[0].assignedEntity.addr = new AD[1];
            y.performer[0].assignedEntity.addr[0] = new AD();
            y.performer[0].assignedEntity.addr[0].nullFlavor = ccdWrapper.ni;
            y.performer[0].assignedEntity.telecom = new TEL[1];
            y.performer[0].assignedEntity.telecom[0] = new TEL();
            y.performer[0].assignedEntity.telecom[0].nullFlavor = ccdWrapper.ni;
            y.performer[0].assignedEntity.representedOrganization = new POCD_MT000040Organization();
            y.performer[0].assignedEntity.representedOrganization.nullFlavor = ccdWrapper.ni;
            y.performer[0].assignedEntity.representedOrganization.name = new ON[1];
            y.performer[0].assignedEntity.representedOrganization.name[0] = new ON();
            y.performer[0].assignedEntity.representedOrganization.name[0].nullFlavor = ccdWrapper.ni;
            y.performer[0].assignedEntity.representedOrganization.addr = new AD[1];
            y.performer[0].assignedEntity.representedOrganization.addr[0] = new AD();
            y.performer[0].assignedEntity.representedOrganization.addr[0].nullFlavor = ccdWrapper.ni;
            y.performer[0].assignedEntity.representedOrganization.telecom = new TEL[1];
            y.performer[0].assignedEntity.representedOrganization.telecom[0] = new TEL();
            y.performer[0].assignedEntity.representedOrganization.telecom[0].nullFlavor = ccdWrapper.ni;
            y.performer[1] = new POCD_MT000040Performer2();
            y.performer[1].templateId = new II[1];
            y.performer[1].templateId[0] = new II();
            y.performer[1].templateId[0].root = "2.16.840.1.113883.10.20.22.4.88";
            y.performer[1].nullFlavor = ccdWrapper.ni;
            y.performer[1].typeCode = ParticipationPhysicalPerformer.PRF;
            y.performer[1].typeCodeSpecified = true;
            y.performer[1].assignedEntity = new POCD_MT000040AssignedEntity();
            y.performer[1].assignedEntity.nullFlavor = ccdWrapper.ni;
            y.performer[1].assignedEntity.code = new CE();
            y.performer[1].assignedEntity.code.code = "GUAR";
            y.performer[1].assignedEntity.code.codeSystem = "2.16.840.1.113883.5.111";
            y.performer[1].assignedEntity.code.codeSystemName = "HL7 RoleCode";
            y.performer[1].assignedEntity.realmCode = new CS[1];
            y.performer[1].assignedEntity.realmCode[0] = new CS();
            y.performer[1].assignedEntity.realmCode[0].nullFlavor = ccdWrapper.ni;
            y.performer[1].assignedEntity.typeId = ccdWrapper.createRootTypeId();
            y.performer[1].assignedEntity.templateId = new II[1];
            y.performer[1].assignedEntity.templateId[0] = new II();
            y.performer[1].assignedEntity.templateId[0].nullFlavor = ccdWrapper.ni;
            y.performer[1].assignedEntity.id = new II[1];
            y.performer[1].assignedEntity.id[0] = new II();
            y.performer[1].assignedEntity.id[0].nullFlavor = ccdWrapper.ni;
            y.performer[1].assignedEntity.addr = new AD[1];
            y.performer[1].assignedEntity.addr[0] = new AD();
            y.performer[1].assignedEntity.addr[0].nullFlavor = ccdWrapper.ni;
            y.performer[1].assignedEntity.telecom = new TEL[1];
            y.performer[1].assignedEntity.telecom[0] = new TEL();
            y.performer[1].assignedEntity.telecom[0].nullFlavor = ccdWrapper.ni;
            y.performer[1].assignedEntity.representedOrganization = new POCD_MT000040Organization();
            y.performer[1].assignedEntity.representedOrganization.nullFlavor = ccdWrapper.ni;
            y.performer[1].assignedEntity.representedOrganization.name = new ON[1];
            y.performer[1].assignedEntity.representedOrganization.name[0] = new ON();
            y.performer[1].assignedEntity.representedOrganization.name[0].nullFlavor = ccdWrapper.ni;
            y.performer[1].assignedEntity.representedOrganization.addr = new AD[1];
            y.performer[1].assignedEntity.representedOrganization.addr[0] = new AD();
            y.performer[1].assignedEntity.representedOrganization.addr[0].nullFlavor = ccdWrapper.ni;
            y.performer[1].assignedEntity.representedOrganization.telecom = new TEL[1];
            y.performer[1].assignedEntity.representedOrganization.telecom[0] = new TEL();
            y.performer[1].assignedEntity.representedOrganization.telecom[0].nullFlavor = ccdWrapper.ni;
            // There are two participants, COV for coverage and HLD for holder. Both have role
            // class PAT and a null-flavored role code.
            y.participant = new POCD_MT000040Participant2[2];
            y.participant[0] = new POCD_MT000040Participant2();
            y.participant[0].templateId = new II[1];
            y.participant[0].templateId[0] = new II();
            y.participant[0].templateId[0].root = "2.16.840.1.113883.10.20.22.4.89";
            y.participant[0].nullFlavor = ccdWrapper.ni;
            y.participant[0].typeCode = "COV";
            y.participant[0].participantRole = new POCD_MT000040ParticipantRole();
            y.participant[0].participantRole.nullFlavor = ccdWrapper.ni;
            y.participant[0].participantRole.classCode = "PAT";
            y.participant[0].participantRole.id = new II[1];
            y.participant[0].participantRole.code = new CE();
            y.participant[0].participantRole.code.nullFlavor = ccdWrapper.ni;
            y.participant[1] = new POCD_MT000040Participant2();
            y.participant[1].templateId = new II[1];
            y.participant[1].templateId[0] = new II();
            y.participant[1].templateId[0].root = "2.16.840.1.113883.10.20.22.4.90";
            y.participant[1].nullFlavor = ccdWrapper.ni;
            y.participant[1].typeCode = "HLD";
            y.participant[1].participantRole = new POCD_MT000040ParticipantRole();
            y.participant[1].participantRole.nullFlavor = ccdWrapper.ni;
            y.participant[1].participantRole.classCode = "PAT";
            y.participant[1].participantRole.code = new CE();
            y.participant[1].participantRole.code.nullFlavor = ccdWrapper.ni;
            return s;
        }
        /// <summary>
        /// Builds the medications section with a ten-column table. The list branch writes one row
        /// and one substance administration per order. The other branch writes one row of empty
        /// cells and one null-flavored entry with negationInd set.
        /// </summary>
        private POCD_MT000040Section createMedicationsSection()
        {
            POCD_MT000040Section s = new POCD_MT000040Section();
            s.templateId = new II[3];
            for (int j = 0; j < s.templateId.Length; j++)
                s.templateId[j] = new II();
            s.templateId[0].root = "2.16.840.1.113883.10.20.22.2.1.1";
            s.templateId[0].extension = "2014-06-09";
            s.templateId[1].root = "2.16.840.1.113883.10.20.22.2.1";
            s.templateId[1].extension = "2014-06-09";
            s.templateId[2].root = "2.16.840.1.113883.10.13.13";
            s.templateId[2].extension = "2014-08-08";
            s.code = new CE();
            // The CE created just above is replaced by the one returned here.
            s.code = ccdWrapper.createCodeE("10160-0", ccdConstants.LOINC_OID, ccdConstants.LOINC, "HISTORY OF MEDICATION USE");
            s.title = ccdWrapper.createString("MEDICATIONS");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            s.text.Items = new object[1];
            s.text.Items[0] = new StrucDocTable();
            StrucDocTable _table = (StrucDocTable)s.text.Items[0];
            _table.border = "1";
            _table.width = "100%";
            // There are ten header columns, and every row built below supplies exactly ten cells
            // in this order.
            _table.thead = ccdWrapper.createHTMLTableHeader(new string[10] { "RxNorm Code", "Product", "Generic Name", "Brand Name",  "Strength", "Dose", "Route", "Frequency", "Date Started", "Status" });
            _table.tbody = new StrucDocTbody[1];
            _table.tbody[0] = new StrucDocTbody();

            bool isMedsAvail = false;

            if (patW.medList.NotNullOrEmpty() && isMedsAvail)
            {
                // The audit entry for the medication list is written once, before any row is
                // built.
                patW.alAddWrapMedList.convertAndAdd2(DataActionType.Copy, "Copying", "to Cancer CCD");

                _table.tbody[0].tr = new StrucDocTr[patW.medList.Count];
                s.entry = new POCD_MT000040Entry[patW.medList.Count];
                for (int i = 0; i < patW.medList.Count; ++i)
                {
                    orderWrapper order = patW.medList[i];
                    // Each order's Item is cast to MedicationOrder. An order holding any other
                    // item type throws InvalidCastException at this line.
                    MedicationOrder ow = (MedicationOrder)order.Order.Item;
                    // The Product cell is always the word Medication. The dose, frequency, start
                    // date and status cells are written empty.
                    _table.tbody[0].tr[i] = ccdWrapper.createHTMLTableRow(
                        new string[10] {
                            ow.Drug.RxCode != null ? ow.Drug.RxCode : string.Empty, 
                            "Medication",
                            ow.Drug.Generic != null ? ow.Drug.Generic : string.Empty, 
                            ow.Drug.BrandName != null ? ow.Drug.BrandName : string.Empty,
                            ow.Drug.Strength != null ? ow.Drug.Strength.ToString() : string.Empty, 
                            string.Empty,
                            ow.Drug.Route != null ? ow.Drug.Route : string.Empty, 
                            string.Empty, string.Empty, string.Empty
                        }, null);
                    s.entry[i] = new POCD_MT000040Entry();
                    POCD_MT000040SubstanceAdministration _entry = new POCD_MT000040SubstanceAdministration();
                    s.entry[i].Item = _entry;
                    _entry.templateId = new II[2];
                    for (int j = 0; j < _entry.templateId.Length; j++)
                        _entry.templateId[j] = new II();
                    _entry.templateId[0].root = "2.16.840.1.113883.10.20.22.4.16";
                    _entry.templateId[0].extension = "2014-06-09";
                    _entry.templateId[1].root = "2.16.840.1.113883.10.13.14";
                    _entry.templateId[1].extension = "2014-08-08";
                    _entry.classCode = "SBADM";
                    _entry.moodCode = x_DocumentSubstanceMood.EVN;
                    _entry.id = new II[1];
                    _entry.id[0] = new II();
                    // Each entry's id root is a new random GUID.
                    _entry.id[0].root = Guid.NewGuid().ToString();
                    _entry.text = new ED();
                    _entry.text.nullFlavor = ccdWrapper.ni;
                    _entry.text.reference = new TEL();
                    _entry.text.reference.value = "#";
                    _entry.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                    _entry.effectiveTime = new IVL_TS[1];
                    _entry.effectiveTime[0] = new IVL_TS();
                    _entry.effectiveTime[0].nullFlavor = ccdWrapper.ni;
                    _entry.routeCode = new CE();
                    _entry.routeCode.code = ow.Drug.Route;
                    _entry.routeCode.displayName = ow.Drug.Route;
                    _entry.routeCode.codeSystem = "2.16.840.1.113883.3.88.12.3221.8.7";
                    _entry.routeCode.nullFlavor = ccdWrapper.ni;
                    _entry.approachSiteCode = new CD[1];
                    _entry.approachSiteCode[0] = new CD();
                    _entry.approachSiteCode[0].nullFlavor = ccdWrapper.ni;
                    _entry.approachSiteCode[0].originalText = new ED();
                    _entry.approachSiteCode[0].originalText.nullFlavor = ccdWrapper.ni;
                    // The dose range holds low and high bounds, both null-flavored.
                    // ItemsElementName lists them in the same order as Items.
                    _entry.doseQuantity = new IVL_PQ();
                    _entry.doseQuantity.nullFlavor = ccdWrapper.ni;
                    _entry.doseQuantity.Items = new PQ[2];
                    for (int j = 0; j < _entry.doseQuantity.Items.Length; j++)
                    {
                        _entry.doseQuantity.Items[j] = new IVXB_PQ();
                        _entry.doseQuantity.Items[j].nullFlavor = ccdWrapper.ni;
                    }
                    _entry.doseQuantity.ItemsElementName = new ItemsChoiceType[2];
                    _entry.doseQuantity.ItemsElementName[0] = ItemsChoiceType.low;
                    _entry.doseQuantity.ItemsElementName[1] = ItemsChoiceType.high;
                    _entry.consumable = new POCD_MT000040Consumable();
                    _entry.consumable.manufacturedProduct = new POCD_MT000040ManufacturedProduct();
                    _entry.consumable.manufacturedProduct.classCode = RoleClassManufacturedProduct.MANU;
                    _entry.consumable.manufacturedProduct.classCodeSpecified = true;
                    _entry.consumable.manufacturedProduct.templateId = new II[1];
                    for (int j = 0; j < _entry.consumable.manufacturedProduct.templateId.Length; j++)
                        _entry.consumable.manufacturedProduct.templateId[j] = new II();
                    _entry.consumable.manufacturedProduct.templateId[0].root = "2.16.840.1.113883.10.20.22.4.23";
                    _entry.consumable.manufacturedProduct.templateId[0].extension = "2014-06-09";
                    _entry.consumable.manufacturedProduct.Item = new POCD_MT000040Material();
                    ((POCD_MT000040Material)_entry.consumable.manufacturedProduct.Item).name = new EN();
                    // The material name prefers the brand name, then the generic name. With
                    // neither, the name element is present but has no text.
                    if (!string.IsNullOrEmpty(ow.Drug.BrandName))
                        ((POCD_MT000040Material)_entry.consumable.manufacturedProduct.Item).name.Text = new string[1] { ow.Drug.BrandName };
                    else if (!string.IsNullOrEmpty(ow.Drug.Generic))
                        ((POCD_MT000040Material)_entry.consumable.manufacturedProduct.Item).name.Text = new string[1] { ow.Drug.Generic };
                    ((POCD_MT000040Material)_entry.consumable.manufacturedProduct.Item).code = new CE();
                    ((POCD_MT000040Material)_entry.consumable.manufacturedProduct.Item).code.code = ow.Drug.RxCode;
                    ((POCD_MT000040Material)_entry.consumable.manufacturedProduct.Item).code.codeSystem = "2.16.840.1.113883.6.88";
                    ((POCD_MT000040Material)_entry.consumable.manufacturedProduct.Item).code.codeSystemName = "RxNorm";
                }
            }
            else
            {
                _table.tbody[0].tr = new StrucDocTr[1];
                _table.tbody[0].tr[0] = ccdWrapper.createHTMLTableRow(new string[10] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }, null);
                s.entry = new POCD_MT000040Entry[1];
                s.entry[0] = new POCD_MT000040Entry();
                s.entry[0].Item = new POCD_MT000040SubstanceAdministration();
                POCD_MT000040SubstanceAdministration _entry = (POCD_MT000040SubstanceAdministration)s.entry[0].Item;
                _entry.templateId = new II[2];
                for (int j = 0; j < _entry.templateId.Length; j++)
                    _entry.templateId[j] = new II();
                _entry.templateId[0].root = "2.16.840.1.113883.10.20.22.4.16";
                _entry.templateId[0].extension = "2014-06-09";
                _entry.templateId[1].root = "2.16.840.1.113883.10.13.14";
                _entry.templateId[1].extension = "2014-08-08";
                _entry.classCode = "SBADM";
                _entry.moodCode = x_DocumentSubstanceMood.EVN;
                // Setting negationInd to true states that the substance administration did not
                // take place.
                _entry.negationInd = true;
                _entry.id = new II[1];
                _entry.id[0] = new II();
                _entry.id[0].nullFlavor = ccdWrapper.ni;
                _entry.text = new ED();
                _entry.text.nullFlavor = ccdWrapper.ni;
                _entry.text.reference = new TEL();
                _entry.text.reference.nullFlavor = ccdWrapper.ni;
                _entry.text.reference.value = "#";
                _entry.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                _entry.effectiveTime = new IVL_TS[1];
                IVL_TS _time = new IVL_TS();
                _entry.effectiveTime[0] = _time;
                _time.nullFlavor = ccdWrapper.ni;
                IVXB_TS _timelow = new IVXB_TS();
                _timelow.nullFlavor = ccdWrapper.ni;
                IVXB_TS _timehigh = new IVXB_TS();
                _timehigh.nullFlavor = ccdWrapper.ni;
                // In both ItemsElementName and Items, low comes before high. Operator A marks the
                // interval for intersection with any other effectiveTime entries.
                _time.ItemsElementName = new ItemsChoiceType2[2] { ItemsChoiceType2.low, ItemsChoiceType2.high };
                _time.Items = new QTY[2] { _timelow, _timehigh };
                _time.@operator = SetOperator.A;
                _entry.routeCode = new CE();
                _entry.routeCode.nullFlavor = ccdWrapper.ni;
                _entry.approachSiteCode = new CD[1];
                _entry.approachSiteCode[0] = new CD();
                _entry.approachSiteCode[0].nullFlavor = ccdWrapper.ni;
                _entry.approachSiteCode[0].originalText = new ED();
                _entry.approachSiteCode[0].originalText.nullFlavor = ccdWrapper.ni;
                _entry.doseQuantity = new IVL_PQ();
                _entry.doseQuantity.nullFlavor = ccdWrapper.ni;
                _entry.doseQuantity.Items = new PQ[2];
                for (int j = 0; j < _entry.doseQuantity.Items.Length; j++)
                {
                    _entry.doseQuantity.Items[j] = new IVXB_PQ();
                    _entry.doseQuantity.Items[j].nullFlavor = ccdWrapper.ni;
                }
                _entry.doseQuantity.ItemsElementName = new ItemsChoiceType[2];
                _entry.doseQuantity.ItemsElementName[0] = ItemsChoiceType.low;
                _entry.doseQuantity.ItemsElementName[1] = ItemsChoiceType.high;
                _entry.consumable = new POCD_MT000040Consumable();
                _entry.consumable.nullFlavor = ccdWrapper.ni;
                _entry.consumable.manufacturedProduct = new POCD_MT000040ManufacturedProduct();
                _entry.consumable.manufacturedProduct.classCode = RoleClassManufacturedProduct.MANU;
                _entry.consumable.manufacturedProduct.classCodeSpecified = true;
                _entry.consumable.manufacturedProduct.nullFlavor = ccdWrapper.ni;
                _entry.consumable.manufacturedProduct.templateId = new II[1];
                for (int j = 0; j < _entry.consumable.manufacturedProduct.templateId.Length; j++)
                    _entry.consumable.manufacturedProduct.templateId[j] = new II();
                _entry.consumable.manufacturedProduct.templateId[0].root = "2.16.840.1.113883.10.20.22.4.23";
                _entry.consumable.manufacturedProduct.templateId[0].extension = "2014-06-09";
                POCD_MT000040Material _material = new POCD_MT000040Material();
                _entry.consumable.manufacturedProduct.Item = _material;
                _material.name = new EN();
                _material.nullFlavor = ccdWrapper.ni;
                _material.code = new CE();
                // The material code keeps SNOMED 410942007, drug or medication, alongside null
                // flavor OTH.
                _material.code.nullFlavor = "OTH";
                _material.code.code = "410942007";
                _material.code.displayName = "drug or medication";
                _material.code.originalText = new ED();
                _material.code.originalText.nullFlavor = ccdWrapper.ni;
                _material.code.originalText.reference = new TEL();
                _material.code.originalText.reference.nullFlavor = ccdWrapper.ni;
                _material.code.originalText.reference.value = "#";
            }
            return s;
        }
        /// <summary>
        /// Builds the medications administered section with one substance administration whose
        /// parts are all null-flavored. No patient data is read.
        /// </summary>
        private POCD_MT000040Section createMedicationsAdministeredSection()
        {
            POCD_MT000040Section s = new POCD_MT000040Section();
            s.templateId = new II[2];
            for (int j = 0; j < s.templateId.Length; j++)
                s.templateId[j] = new II();
            s.templateId[0].root = "2.16.840.1.113883.10.20.22.2.38";
            s.templateId[0].extension = "2014-06-09";
            s.templateId[1].root = "2.16.840.1.113883.10.13.12";
            s.templateId[1].extension = "2014-08-08";
            s.code = ccdWrapper.createCodeE("29549-3", ccdConstants.LOINC_OID, ccdConstants.LOINC, "MEDICATIONS ADMINISTERED");
            // The section title is passed as written here, while the section code's display name
            // is MEDICATIONS ADMINISTERED.
            s.title = ccdWrapper.createString("MMEDICATIONS ADMINISTERED");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            s.entry = new POCD_MT000040Entry[1];
            s.entry[0] = new POCD_MT000040Entry();
            s.entry[0].Item = new POCD_MT000040SubstanceAdministration();
            POCD_MT000040SubstanceAdministration _entry = (POCD_MT000040SubstanceAdministration)s.entry[0].Item;
            _entry.templateId = new II[2];
            for (int j = 0; j < _entry.templateId.Length; j++)
                _entry.templateId[j] = new II();
            _entry.templateId[0].root = "2.16.840.1.113883.10.20.22.4.16";
            _entry.templateId[0].extension = "2014-06-09";
            _entry.templateId[1].root = "2.16.840.1.113883.10.13.14";
            _entry.templateId[1].extension = "2014-08-08";
            _entry.classCode = "SBADM";
            _entry.moodCode = x_DocumentSubstanceMood.EVN;
            _entry.id = new II[1];
            _entry.id[0] = new II();
            _entry.id[0].nullFlavor = ccdWrapper.ni;
            _entry.text = new ED();
            _entry.text.nullFlavor = ccdWrapper.ni;
            _entry.text.reference = new TEL();
            _entry.text.reference.nullFlavor = ccdWrapper.ni;
            _entry.text.reference.value = "#";
            _entry.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            _entry.effectiveTime = new IVL_TS[1];
            IVL_TS _time = new IVL_TS();
            _entry.effectiveTime[0] = _time;
            _time.nullFlavor = ccdWrapper.ni;
            IVXB_TS _timelow = new IVXB_TS();
            _timelow.nullFlavor = ccdWrapper.ni;
            IVXB_TS _timehigh = new IVXB_TS();
            _timehigh.nullFlavor = ccdWrapper.ni;
            _time.ItemsElementName = new ItemsChoiceType2[2] { ItemsChoiceType2.low, ItemsChoiceType2.high };
            _time.Items = new QTY[2] { _timelow, _timehigh };
            _time.@operator = SetOperator.A;
            _entry.routeCode = new CE();
            _entry.routeCode.nullFlavor = ccdWrapper.ni;
            _entry.approachSiteCode = new CD[1];
            _entry.approachSiteCode[0] = new CD();
            _entry.approachSiteCode[0].nullFlavor = ccdWrapper.ni;
            _entry.approachSiteCode[0].originalText = new ED();
            _entry.approachSiteCode[0].originalText.nullFlavor = ccdWrapper.ni;
            _entry.doseQuantity = new IVL_PQ();
            _entry.doseQuantity.nullFlavor = ccdWrapper.ni;
            _entry.doseQuantity.Items = new PQ[2];
            for (int j = 0; j < _entry.doseQuantity.Items.Length; j++)
            {
                _entry.doseQuantity.Items[j] = new IVXB_PQ();
                _entry.doseQuantity.Items[j].nullFlavor = ccdWrapper.ni;
            }
            _entry.doseQuantity.ItemsElementName = new ItemsChoiceType[2];
            _entry.doseQuantity.ItemsElementName[0] = ItemsChoiceType.low;
            _entry.doseQuantity.ItemsElementName[1] = ItemsChoiceType.high;
            _entry.consumable = new POCD_MT000040Consumable();
            _entry.consumable.nullFlavor = ccdWrapper.ni;
            _entry.consumable.manufacturedProduct = new POCD_MT000040ManufacturedProduct();
            _entry.consumable.manufacturedProduct.classCode = RoleClassManufacturedProduct.MANU;
            _entry.consumable.manufacturedProduct.classCodeSpecified = true;
            _entry.consumable.manufacturedProduct.nullFlavor = ccdWrapper.ni;
            _entry.consumable.manufacturedProduct.templateId = new II[1];
            for (int j = 0; j < _entry.consumable.manufacturedProduct.templateId.Length; j++)
                _entry.consumable.manufacturedProduct.templateId[j] = new II();
            _entry.consumable.manufacturedProduct.templateId[0].root = "2.16.840.1.113883.10.20.22.4.23";
            _entry.consumable.manufacturedProduct.templateId[0].extension = "2014-06-09";
            POCD_MT000040Material _material = new POCD_MT000040Material();
            _entry.consumable.manufacturedProduct.Item = _material;
            _material.nullFlavor = ccdWrapper.ni;
            _material.name = new EN();
            _material.name.nullFlavor = ccdWrapper.ni;
            _material.code = new CE();
            _material.code.nullFlavor = ccdWrapper.ni;
            _material.code.originalText = new ED();
            _material.code.originalText.nullFlavor = ccdWrapper.ni;
            _material.code.originalText.reference = new TEL();
            _material.code.originalText.reference.nullFlavor = ccdWrapper.ni;
            _material.code.originalText.reference.value = "#";
            return s;
        }
        /// <summary>
        /// This method is static and uses no instance data. The section gets a code, title and id,
        /// but no entries and empty text.
        /// </summary>
        private static POCD_MT000040Section createFamilyHistorySection()
        {
            POCD_MT000040Section s = new POCD_MT000040Section();
            s.templateId = new II[1];
            for (int j = 0; j < s.templateId.Length; j++)
                s.templateId[j] = new II();
            s.templateId[0].root = "2.16.840.1.113883.10.20.22.2.15";
            s.templateId[0].extension = "2014-06-09";
            // The display name is passed as null, so only the LOINC code identifies the section.
            s.code = ccdWrapper.createCodeE("10157-6", ccdConstants.LOINC_OID, ccdConstants.LOINC, null);
            s.title = ccdWrapper.createString("FAMILY HISTORY");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            return s;
        }
        /// <summary>
        /// Builds the procedures section with one procedure entry per item in procInfoList. With no
        /// items, both the section and its single procedure carry the ni null flavor.
        /// </summary>
        private POCD_MT000040Section createProceduresSection()
        {
            // Create procedures section
            POCD_MT000040Section s = new POCD_MT000040Section();
            s.templateId = new II[3];
            for (int j = 0; j < s.templateId.Length; j++)
                s.templateId[j] = new II();
            s.templateId[0].root = "2.16.840.1.113883.10.20.22.2.7";
            s.templateId[0].extension = "2014-06-09";
            s.templateId[1].root = "2.16.840.1.113883.10.20.22.2.7.1";
            s.templateId[1].extension = "2014-06-09";
            s.templateId[2].root = "2.16.840.1.113883.10.13.10";
            s.templateId[2].extension = "2014-08-08";
            // The section code is LOINC 47519-4, PROCEDURES, and the title is written in mixed
            // case.
            s.code = ccdWrapper.createCodeE("47519-4", ccdConstants.LOINC_OID, ccdConstants.LOINC, "PROCEDURES");
            s.title = ccdWrapper.createString("Procedures");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            if (patW.procInfoList.NotNullOrEmpty())
            {
                // The audit entry is written once, and only when procedures exist.
                patW.alAddWrapProcInfoList.convertAndAdd2(DataActionType.Copy, "Copying", "to Cancer CCD");
                // Entries are sized to procInfoList, so entry j always describes procInfoList[j].
                s.entry = new POCD_MT000040Entry[patW.procInfoList.Count];
                for (int j = 0; j < s.entry.Length; j++)
                {
                    POCD_MT000040Procedure p = new POCD_MT000040Procedure();
                    s.entry[j] = new POCD_MT000040Entry();
                    // The entry is created before the procedure is filled, so each entry always
                    // holds a procedure object even if a later field is left unset.
                    s.entry[j].Item = p;

                    p.templateId = new II[2];
                    p.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.14");
                    p.templateId[0].extension = "2014-06-09";
                    p.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.13.15");
                    p.templateId[1].extension = "2014-08-08";
                    p.classCode = "ACT";
                    p.moodCode = x_DocumentProcedureMood.EVN;
                    p.id = new II[1];
                    p.id[0] = ccdWrapper.createUniqueId();
                    p.code = new CD();
                    // The code comes from the bill type's procid and the display name from its
                    // description. The same fixed codeSystem is used for every item.
                    p.code.code = patW.procInfoList[j].billType.procid;
                    p.code.displayName = patW.procInfoList[j].billType.description;
                    p.code.codeSystem = "2.16.840.1.113883.6.12";
                    p.statusCode = new CS();
                    p.effectiveTime = new IVL_TS();
                    // The invoice date, formatted as yyyyMMdd, becomes the procedure's effective
                    // time. Without one, the ni null flavor is set.
                    if (patW.procInfoList[j].proc.invoicedt.HasValue) p.effectiveTime.value = patW.procInfoList[j].proc.invoicedt.Value.ToString("yyyyMMdd");
                    else p.effectiveTime.nullFlavor = ccdWrapper.ni;
                    // The low and high bounds are null-flavored and listed in the same order in
                    // ItemsElementName and Items.
                    p.effectiveTime.ItemsElementName = new ItemsChoiceType2[2];
                    p.effectiveTime.ItemsElementName[0] = ItemsChoiceType2.low;
                    p.effectiveTime.ItemsElementName[1] = ItemsChoiceType2.high;
                    p.effectiveTime.Items = new QTY[2];
                    p.effectiveTime.Items[0] = new IVXB_TS();
                    p.effectiveTime.Items[0].nullFlavor = ccdWrapper.ni;
                    p.effectiveTime.Items[1] = new IVXB_TS();
                    p.effectiveTime.Items[1].nullFlavor = ccdWrapper.ni;
                    p.methodCode = new CE[1];
                    p.methodCode[0] = new CE();
                    p.methodCode[0].nullFlavor = ccdWrapper.ni;
                    p.targetSiteCode = new CD[1];
                    p.targetSiteCode[0] = new CD();
                    p.targetSiteCode[0].nullFlavor = ccdWrapper.ni;
                    p.participant = new POCD_MT000040Participant2[1];
                    p.participant[0] = new POCD_MT000040Participant2();
                    p.participant[0].nullFlavor = ccdWrapper.ni;
                    p.participant[0].templateId = new II[1];
                    p.participant[0].templateId[0] = new II();
                    p.participant[0].templateId[0].root = "2.16.840.1.113883.10.20.22.4.32";
                    p.participant[0].realmCode = new CS[1];
                    p.participant[0].realmCode[0] = new CS();
                    p.participant[0].realmCode[0].nullFlavor = ccdWrapper.ni;
                    p.participant[0].typeCode = "LOC";
                    p.participant[0].time = new IVL_TS();
                    p.participant[0].time.nullFlavor = ccdWrapper.ni;
                    p.participant[0].awarenessCode = new CE();
                    p.participant[0].awarenessCode.nullFlavor = ccdWrapper.ni;
                    p.participant[0].participantRole = new POCD_MT000040ParticipantRole();
                    // The location participant has role class SDLOC and a playing entity of class
                    // PLC.
                    p.participant[0].participantRole.classCode = "SDLOC";
                    p.participant[0].participantRole.Item = new POCD_MT000040PlayingEntity();
                    ((POCD_MT000040PlayingEntity)p.participant[0].participantRole.Item).classCode = "PLC";
                    p.performer = new POCD_MT000040Performer2[1];
                    p.performer[0] = new POCD_MT000040Performer2();
                    p.templateId = new II[1];
                    p.templateId[0] = new II();
                    p.templateId[0].nullFlavor = ccdWrapper.ni;
                    p.performer[0].realmCode = new CS[1];
                    p.performer[0].realmCode[0] = new CS();
                    p.performer[0].realmCode[0].nullFlavor = ccdWrapper.ni;
                    p.performer[0].typeCode = ParticipationPhysicalPerformer.PRF;
                    p.performer[0].time = new IVL_TS();
                    p.performer[0].time.nullFlavor = ccdWrapper.ni;
                    p.performer[0].modeCode = new CE();
                    p.performer[0].modeCode.nullFlavor = ccdWrapper.ni;
                    p.performer[0].assignedEntity = new POCD_MT000040AssignedEntity();
                    p.performer[0].assignedEntity.addr = new AD[1];
                    p.performer[0].assignedEntity.addr[0] = new AD();
                    p.performer[0].assignedEntity.addr[0].nullFlavor = ccdWrapper.ni;
                    p.performer[0].assignedEntity.telecom = new TEL[1];
                    p.performer[0].assignedEntity.telecom[0] = new TEL();
                    p.performer[0].assignedEntity.telecom[0].nullFlavor = ccdWrapper.ni;
                    p.performer[0].assignedEntity.realmCode = new CS[1];
                    p.performer[0].assignedEntity.realmCode[0] = new CS();
                    p.performer[0].assignedEntity.realmCode[0].nullFlavor = ccdWrapper.ni;
                    p.performer[0].assignedEntity.typeId = ccdWrapper.createRootTypeId();
                    p.performer[0].assignedEntity.templateId = new II[1];
                    p.performer[0].assignedEntity.templateId[0] = new II();
                    p.performer[0].assignedEntity.templateId[0].nullFlavor = ccdWrapper.ni;
                    p.performer[0].assignedEntity.id = new II[1];
                    p.performer[0].assignedEntity.id[0] = new II();
                    p.performer[0].assignedEntity.id[0].nullFlavor = ccdWrapper.ni;
                }
            }
            else
            {
                // The empty case sets the null flavor on the section itself, besides its one
                // null-flavored procedure.
                s.nullFlavor = ccdWrapper.ni;
                s.entry = new POCD_MT000040Entry[1];
                s.entry[0] = new POCD_MT000040Entry();
                s.entry[0].Item = new POCD_MT000040Procedure();
                POCD_MT000040Procedure p = (POCD_MT000040Procedure)s.entry[0].Item;
                p.nullFlavor = ccdWrapper.ni;
                p.templateId = new II[2];
                p.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.14");
                p.templateId[0].extension = "2014-06-09";
                p.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.13.15");
                p.templateId[1].extension = "2014-08-08";
                p.classCode = "ACT";
                p.moodCode = x_DocumentProcedureMood.EVN;
                p.id = new II[1];
                p.id[0] = ccdWrapper.createUniqueId();
                p.code = new CD();
                p.code.nullFlavor = ccdWrapper.ni;
                p.statusCode = new CS();
                p.statusCode.nullFlavor = ccdWrapper.ni;
                p.effectiveTime = new IVL_TS();
                p.effectiveTime.nullFlavor = ccdWrapper.ni;
                p.effectiveTime.ItemsElementName = new ItemsChoiceType2[2];
                p.effectiveTime.ItemsElementName[0] = ItemsChoiceType2.low;
                p.effectiveTime.ItemsElementName[1] = ItemsChoiceType2.high;
                p.effectiveTime.Items = new QTY[2];
                p.effectiveTime.Items[0] = new IVXB_TS();
                p.effectiveTime.Items[0].nullFlavor = ccdWrapper.ni;
                p.effectiveTime.Items[1] = new IVXB_TS();
                p.effectiveTime.Items[1].nullFlavor = ccdWrapper.ni;
                p.methodCode = new CE[1];
                p.methodCode[0] = new CE();
                p.methodCode[0].nullFlavor = ccdWrapper.ni;
                p.targetSiteCode = new CD[1];
                p.targetSiteCode[0] = new CD();
                p.targetSiteCode[0].nullFlavor = ccdWrapper.ni;
                p.participant = new POCD_MT000040Participant2[1];
                p.participant[0] = new POCD_MT000040Participant2();
                p.participant[0].nullFlavor = ccdWrapper.ni;
                p.participant[0].templateId = new II[1];
                p.participant[0].templateId[0] = new II();
                p.participant[0].templateId[0].root = "2.16.840.1.113883.10.20.22.4.32";
                p.participant[0].realmCode = new CS[1];
                p.participant[0].realmCode[0] = new CS();
                p.participant[0].realmCode[0].nullFlavor = ccdWrapper.ni;
                p.participant[0].typeCode = "LOC";
                p.participant[0].time = new IVL_TS();
                p.participant[0].time.nullFlavor = ccdWrapper.ni;
                p.participant[0].awarenessCode = new CE();
                p.participant[0].awarenessCode.nullFlavor = ccdWrapper.ni;
                p.participant[0].participantRole = new POCD_MT000040ParticipantRole();
                p.participant[0].participantRole.classCode = "SDLOC";
                p.participant[0].participantRole.Item = new POCD_MT000040PlayingEntity();
                ((POCD_MT000040PlayingEntity)p.participant[0].participantRole.Item).classCode = "PLC";
                p.performer = new POCD_MT000040Performer2[1];
                p.performer[0] = new POCD_MT000040Performer2();
                p.templateId = new II[1];
                p.templateId[0] = new II();
                p.templateId[0].nullFlavor = ccdWrapper.ni;
                p.performer[0].realmCode = new CS[1];
                p.performer[0].realmCode[0] = new CS();
                p.performer[0].realmCode[0].nullFlavor = ccdWrapper.ni;
                p.performer[0].typeCode = ParticipationPhysicalPerformer.PRF;
                p.performer[0].time = new IVL_TS();
                p.performer[0].time.nullFlavor = ccdWrapper.ni;
                p.performer[0].modeCode = new CE();
                p.performer[0].modeCode.nullFlavor = ccdWrapper.ni;
                p.performer[0].assignedEntity = new POCD_MT000040AssignedEntity();
                p.performer[0].assignedEntity.addr = new AD[1];
                p.performer[0].assignedEntity.addr[0] = new AD();
                p.performer[0].assignedEntity.addr[0].nullFlavor = ccdWrapper.ni;
                p.performer[0].assignedEntity.telecom = new TEL[1];
                p.performer[0].assignedEntity.telecom[0] = new TEL();
                p.performer[0].assignedEntity.telecom[0].nullFlavor = ccdWrapper.ni;
                p.performer[0].assignedEntity.realmCode = new CS[1];
                p.performer[0].assignedEntity.realmCode[0] = new CS();
                p.performer[0].assignedEntity.realmCode[0].nullFlavor = ccdWrapper.ni;
                p.performer[0].assignedEntity.typeId = ccdWrapper.createRootTypeId();
                p.performer[0].assignedEntity.templateId = new II[1];
                p.performer[0].assignedEntity.templateId[0] = new II();
                p.performer[0].assignedEntity.templateId[0].nullFlavor = ccdWrapper.ni;
                p.performer[0].assignedEntity.id = new II[1];
                p.performer[0].assignedEntity.id[0] = new II();
                p.performer[0].assignedEntity.id[0].nullFlavor = ccdWrapper.ni;
            }
            return s;
        }
        /// <summary>
        /// Builds the results section from the same procInfoList as the procedures section. With no
        /// items, the section carries the ni null flavor and has no entries.
        /// </summary>
        private POCD_MT000040Section createResultsSection()
        {
            POCD_MT000040Section s = new POCD_MT000040Section();


            s.templateId = new II[2];
            for (int j = 0; j < s.templateId.Length; j++)
                s.templateId[j] = new II();
            s.templateId[0].root = "2.16.840.1.113883.10.20.22.2.3.1";
            s.templateId[0].extension = "2014-06-09";
            s.templateId[1].root = "2.16.840.1.113883.10.20.22.2.3";
            s.templateId[1].extension = "2014-06-09";
            // The section code is LOINC 30954-2, RESULTS.
            s.code = ccdWrapper.createCodeE("30954-2", ccdConstants.LOINC_OID, ccdConstants.LOINC, "RESULTS");
            s.title = ccdWrapper.createString("RESULTS");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            int size = 0;
            if (patW.procInfoList.NotNullOrEmpty())
            {
                // This writes a second audit entry for procInfoList, separate from the one written
                // by the procedures section.
                patW.alAddWrapProcInfoList.convertAndAdd2(DataActionType.Copy, "Copying", "to Cancer CCD");
                // There is one entry more than there are procedures. Slots 0 to Count-1 hold
                // procedures, and the last slot holds an observation. For example, three
                // procedures give four entries, with the observation at index 3. Every slot gets
                // an Entry object before any Item is assigned.
                s.entry = new POCD_MT000040Entry[patW.procInfoList.Count + 1];
                for (int i = 0; i < s.entry.Length; ++i)
                    s.entry[i] = new POCD_MT000040Entry();
                for (int i = 0; i < patW.procInfoList.Count; ++i)
                    s.entry[i].Item = new POCD_MT000040Procedure();
                // The last slot holds an empty observation with no template, code or value set.
                s.entry[patW.procInfoList.Count].Item = new POCD_MT000040Observation();
                // size records the procedure count, which is also the index of the trailing
                // observation entry.
                size = patW.procInfoList.Count;
                for (int i = 0; i < patW.procInfoList.Count; ++i)
                {
                    POCD_MT000040Procedure p = (POCD_MT000040Procedure)s.entry[i].Item;
                    p.templateId = new II[2];
                    for (int j = 0; j < p.templateId.Length; ++j)
                        p.templateId[j] = new II();
                    // These template roots have no extension, unlike those in the procedures
                    // section.
                    p.templateId[0].root = "1.3.6.1.4.1.19376.1.5.3.1.4.19";
                    p.templateId[1].root = "2.16.840.1.113883.10.20.1.29";
                    p.classCode = "PROC";
                    p.moodCode = x_DocumentProcedureMood.EVN;
                    p.id = new II[1];
                    p.id[0] = new II();
                    // Each procedure's id root is a new random GUID.
                    p.id[0].root = Guid.NewGuid().ToString();
                    p.code = new CD();
                    p.code.code = patW.procInfoList[i].billType.procid;
                    p.code.displayName = patW.procInfoList[i].billType.description;
                    p.code.codeSystem = "2.16.840.1.113883.6.12";
                    p.code.nullFlavor = ccdWrapper.ni;
                    p.text = new ED();
                    p.text.nullFlavor = ccdWrapper.ni;
                    p.text.reference = new TEL();
                    p.text.reference.nullFlavor = ccdWrapper.ni;
                    p.effectiveTime = new IVL_TS();
                    // This uses the same invoice date rule as the procedures section: yyyyMMdd
                    // when present, otherwise the ni null flavor.
                    if (patW.procInfoList[i].proc.invoicedt.HasValue) p.effectiveTime.value = patW.procInfoList[i].proc.invoicedt.Value.ToString("yyyyMMdd");
                    else p.effectiveTime.nullFlavor = ccdWrapper.ni;
                    p.priorityCode = new CE();
                    p.priorityCode.nullFlavor = ccdWrapper.ni;
                    p.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                }
            }
            else
            {
                // The section stays without entries here, and only the null flavor marks it as
                // empty.
                s.nullFlavor = ccdWrapper.ni;
            }
            return s;
        }
        /// <summary>
        /// This method is static and uses no instance data. It builds three observations with the
        /// same three template roots, told apart only by code: usual occupation, usual industry and
        /// history of tobacco use. Their values are null-flavored CD entries.
        /// </summary>
        private static POCD_MT000040Section createSocialHistorySection()
        {
            POCD_MT000040Section s = new POCD_MT000040Section();
            s.templateId = new II[2];
            for (int j = 0; j < s.templateId.Length; j++)
                s.templateId[j] = new II();
            s.templateId[0].root = "2.16.840.1.113883.10.20.22.2.17";
            s.templateId[0].extension = "2014-06-09";
            s.templateId[1].root = "2.16.840.1.113883.10.13.11";
            s.templateId[1].extension = "2015-01-29";
            // The section code is LOINC 29762-2, Social History.
            s.code = ccdWrapper.createCodeE("29762-2", ccdConstants.LOINC_OID, ccdConstants.LOINC, "Social History");
            s.title = ccdWrapper.createString("SOCIAL HISTORY");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            POCD_MT000040Observation _obs1 = new POCD_MT000040Observation();
            POCD_MT000040Observation _obs2 = new POCD_MT000040Observation();
            // All three observations are created up front and attached as entries only at the end
            // of the method.
            POCD_MT000040Observation _obs3 = new POCD_MT000040Observation();
            _obs1.nullFlavor = ccdWrapper.ni;
            _obs1.templateId = new II[3];
            for (int j = 0; j < _obs1.templateId.Length; j++)
                _obs1.templateId[j] = new II();
            _obs1.templateId[0].root = "1.3.6.1.4.1.19376.1.5.3.1.4.13.4";
            _obs1.templateId[1].root = "2.16.840.1.113883.10.20.1.33";
            _obs1.templateId[2].root = "1.3.6.1.4.1.19376.1.5.3.1.4.13";
            _obs1.classCode = ccdConstants.OBSERVATION_CLASSCODE;
            _obs1.moodCode = x_ActMoodDocumentObservation.EVN;
            _obs1.id = new II[1];
            _obs1.id[0] = new II();
            _obs1.id[0].nullFlavor = ccdWrapper.ni;
            // The occupation observation uses LOINC 21843-8, Usual Occupation Hx.
            _obs1.code = ccdWrapper.createCode("21843-8", ccdConstants.LOINC_OID, ccdConstants.LOINC, "Usual Occupation Hx");
            _obs1.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            _obs1.text = new ED();
            _obs1.text.nullFlavor = ccdWrapper.ni;
            _obs1.text.reference = new TEL();
            _obs1.text.reference.nullFlavor = ccdWrapper.ni;
            _obs1.text.reference.value = "#";
            _obs1.value = new ANY[1];
            _obs1.value[0] = new CD();
            _obs1.value[0].nullFlavor = ccdWrapper.ni;
            _obs1.effectiveTime = new IVL_TS();
            _obs1.effectiveTime.nullFlavor = ccdWrapper.ni;
            _obs1.author = new POCD_MT000040Author[1];
            _obs1.author[0] = new POCD_MT000040Author();
            _obs1.author[0].nullFlavor = ccdWrapper.ni;
            _obs1.author[0].realmCode = new CS[1];
            _obs1.author[0].realmCode[0] = new CS();
            _obs1.author[0].realmCode[0].nullFlavor = ccdWrapper.ni;
            _obs1.author[0].typeId = ccdWrapper.createRootTypeId();
            _obs1.author[0].templateId = new II[1];
            _obs1.author[0].templateId[0] = new II();
            _obs1.author[0].templateId[0].nullFlavor = ccdWrapper.ni;
            _obs1.author[0].functionCode = new CE();
            _obs1.author[0].functionCode.nullFlavor = ccdWrapper.ni;
            _obs1.author[0].time = new TS();
            _obs1.author[0].time.nullFlavor = ccdWrapper.ni;
            _obs1.author[0].assignedAuthor = new POCD_MT000040AssignedAuthor();
            _obs1.author[0].assignedAuthor.nullFlavor = ccdWrapper.ni;
            _obs1.author[0].assignedAuthor.classCode = "ASSIGNED";
            _obs1.author[0].assignedAuthor.id = new II[1];
            _obs1.author[0].assignedAuthor.id[0] = new II();
            _obs1.author[0].assignedAuthor.id[0].nullFlavor = ccdWrapper.ni;
            _obs1.author[0].assignedAuthor.addr = new AD[1];
            _obs1.author[0].assignedAuthor.addr[0] = new AD();
            _obs1.author[0].assignedAuthor.addr[0].nullFlavor = ccdWrapper.ni;
            _obs1.author[0].assignedAuthor.telecom = new TEL[1];
            _obs1.author[0].assignedAuthor.telecom[0] = new TEL();
            _obs1.author[0].assignedAuthor.telecom[0].nullFlavor = ccdWrapper.ni;
            _obs2.nullFlavor = ccdWrapper.ni;
            _obs2.templateId = new II[3];
            for (int j = 0; j < _obs2.templateId.Length; j++)
                _obs2.templateId[j] = new II();
            _obs2.templateId[0].root = "1.3.6.1.4.1.19376.1.5.3.1.4.13.4";
            _obs2.templateId[1].root = "2.16.840.1.113883.10.20.1.33";
            _obs2.templateId[2].root = "1.3.6.1.4.1.19376.1.5.3.1.4.13";
            _obs2.classCode = ccdConstants.OBSERVATION_CLASSCODE;
            _obs2.moodCode = x_ActMoodDocumentObservation.EVN;
            _obs2.id = new II[1];
            _obs2.id[0] = new II();
            _obs2.id[0].nullFlavor = ccdWrapper.ni;
            // The industry observation uses LOINC 21844-6, Usual Industry Hx.
            _obs2.code = ccdWrapper.createCode("21844-6", ccdConstants.LOINC_OID, ccdConstants.LOINC, "Usual Industry Hx");
            _obs2.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            _obs2.text = new ED();
            _obs2.text.nullFlavor = ccdWrapper.ni;
            _obs2.text.reference = new TEL();
            _obs2.text.reference.nullFlavor = ccdWrapper.ni;
            _obs2.text.reference.value = "#";
            _obs2.value = new ANY[1];
            _obs2.value[0] = new CD();
            _obs2.value[0].nullFlavor = ccdWrapper.ni;
            _obs2.effectiveTime = new IVL_TS();
            _obs1.nullFlavor = ccdWrapper.ni;
            _obs2.author = new POCD_MT000040Author[1];
            _obs2.author[0] = new POCD_MT000040Author();
            _obs2.author[0].nullFlavor = ccdWrapper.ni;
            _obs2.author[0].realmCode = new CS[1];
            _obs2.author[0].realmCode[0] = new CS();
            _obs2.author[0].realmCode[0].nullFlavor = ccdWrapper.ni;
            _obs2.author[0].typeId = ccdWrapper.createRootTypeId();
            _obs2.author[0].templateId = new II[1];
            _obs2.author[0].templateId[0] = new II();
            _obs2.author[0].templateId[0].nullFlavor = ccdWrapper.ni;
            _obs2.author[0].functionCode = new CE();
            _obs2.author[0].functionCode.nullFlavor = ccdWrapper.ni;
            _obs2.author[0].time = new TS();
            _obs2.author[0].time.nullFlavor = ccdWrapper.ni;
            _obs2.author[0].assignedAuthor = new POCD_MT000040AssignedAuthor();
            _obs2.author[0].assignedAuthor.classCode = "ASSIGNED";
            _obs2.author[0].assignedAuthor.id = new II[1];
            _obs2.author[0].assignedAuthor.id[0] = new II();
            _obs2.author[0].assignedAuthor.id[0].nullFlavor = ccdWrapper.ni;
            _obs2.author[0].assignedAuthor.addr = new AD[1];
            _obs2.author[0].assignedAuthor.addr[0] = new AD();
            _obs2.author[0].assignedAuthor.addr[0].nullFlavor = ccdWrapper.ni;
            _obs2.author[0].assignedAuthor.telecom = new TEL[1];
            _obs2.author[0].assignedAuthor.telecom[0] = new TEL();
            _obs2.author[0].assignedAuthor.telecom[0].nullFlavor = ccdWrapper.ni;
            _obs3.nullFlavor = ccdWrapper.ni;
            _obs3.templateId = new II[3];
            for (int j = 0; j < _obs3.templateId.Length; j++)
                _obs3.templateId[j] = new II();
            _obs3.templateId[0].root = "1.3.6.1.4.1.19376.1.5.3.1.4.13.4";
            _obs3.templateId[1].root = "2.16.840.1.113883.10.20.1.33";
            _obs3.templateId[2].root = "1.3.6.1.4.1.19376.1.5.3.1.4.13";
            _obs3.classCode = ccdConstants.OBSERVATION_CLASSCODE;
            _obs3.moodCode = x_ActMoodDocumentObservation.EVN;
            _obs3.id = new II[1];
            _obs3.id[0] = new II();
            // The tobacco use code is created and then also given the ni null flavor a few lines
            // below.
            _obs3.code = ccdWrapper.createCode("72166-2", ccdConstants.LOINC_OID, ccdConstants.LOINC, "History of Tobacco Use");
            _obs3.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            _obs3.text = new ED();
            _obs3.text.nullFlavor = ccdWrapper.ni;
            _obs3.text.reference = new TEL();
            _obs3.text.reference.nullFlavor = ccdWrapper.ni;
            _obs3.text.reference.value = "#";
            _obs3.value = new ANY[1];
            _obs3.value[0] = new CD();
            _obs3.value[0].nullFlavor = ccdWrapper.ni;
            _obs3.code.nullFlavor = ccdWrapper.ni;
            _obs3.effectiveTime = new IVL_TS();
            _obs3.effectiveTime.nullFlavor = ccdWrapper.ni;
            _obs3.author = new POCD_MT000040Author[1];
            _obs3.author[0] = new POCD_MT000040Author();
            _obs3.author[0].nullFlavor = ccdWrapper.ni;
            _obs3.author[0].realmCode = new CS[1];
            _obs3.author[0].realmCode[0] = new CS();
            _obs3.author[0].realmCode[0].nullFlavor = ccdWrapper.ni;
            _obs3.author[0].typeId = ccdWrapper.createRootTypeId();
            _obs3.author[0].templateId = new II[1];
            _obs3.author[0].templateId[0] = new II();
            _obs3.author[0].templateId[0].nullFlavor = ccdWrapper.ni;
            _obs3.author[0].functionCode = new CE();
            _obs3.author[0].functionCode.nullFlavor = ccdWrapper.ni;
            _obs3.author[0].time = new TS();
            _obs3.author[0].time.nullFlavor = ccdWrapper.ni;
            _obs3.author[0].assignedAuthor = new POCD_MT000040AssignedAuthor();
            _obs3.author[0].assignedAuthor.nullFlavor = ccdWrapper.ni;
            _obs3.author[0].assignedAuthor.classCode = "ASSIGNED";
            _obs3.author[0].assignedAuthor.id = new II[1];
            _obs3.author[0].assignedAuthor.id[0] = new II();
            _obs3.author[0].assignedAuthor.id[0].nullFlavor = ccdWrapper.ni;
            _obs3.author[0].assignedAuthor.addr = new AD[1];
            _obs3.author[0].assignedAuthor.addr[0] = new AD();
            _obs3.author[0].assignedAuthor.addr[0].nullFlavor = ccdWrapper.ni;
            _obs3.author[0].assignedAuthor.telecom = new TEL[1];
            _obs3.author[0].assignedAuthor.telecom[0] = new TEL();
            _obs3.author[0].assignedAuthor.telecom[0].nullFlavor = ccdWrapper.ni;
            // The entry order is occupation, then industry, then tobacco use, matching obs1, obs2
            // and obs3.
            s.entry = new POCD_MT000040Entry[3];
            s.entry[0] = new POCD_MT000040Entry();
            // Each observation sits directly in an entry, with no organizer between them.
            s.entry[0].Item = _obs1;//entry is used to assign obs1,obs2,obs3 to the body
            s.entry[1] = new POCD_MT000040Entry();
            s.entry[1].Item = _obs2;
            s.entry[2] = new POCD_MT000040Entry();
            s.entry[2].Item = _obs3;
            return s;
        }
        /// <summary>
        /// This method is static. The section has codes, a title and an id, but no entries and
        /// empty text.
        /// </summary>
        private static POCD_MT000040Section createVitalSignsSection()
        {
            POCD_MT000040Section s = new POCD_MT000040Section();
            s.templateId = new II[2];
            for (int j = 0; j < s.templateId.Length; j++)
                s.templateId[j] = new II();
            s.templateId[0].root = "2.16.840.1.113883.10.20.22.2.4.1";
            s.templateId[0].extension = "2014-06-09";
            s.templateId[1].root = "2.16.840.1.113883.10.20.22.2.4";
            s.templateId[1].extension = "2014-06-09";
            // The section code is LOINC 8716-3 with display name VITAL SIGNS.
            s.code = ccdWrapper.createCodeE("8716-3", ccdConstants.LOINC_OID, ccdConstants.LOINC, "VITAL SIGNS");
            s.title = ccdWrapper.createString("VITAL SIGNS");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            return s;
        }
        /// <summary>
        /// This method is static. It has a single template id with no extension, and no entries.
        /// </summary>
        private static POCD_MT000040Section createAssessmentSection()
        {
            POCD_MT000040Section s = new POCD_MT000040Section();
            s.templateId = new II[1];
            for (int j = 0; j < s.templateId.Length; j++)
                s.templateId[j] = new II();
            s.templateId[0].root = "2.16.840.1.113883.10.20.22.2.8";
            // The section code is LOINC 51848-0 with display name ASSESSMENT.
            s.code = ccdWrapper.createCodeE("51848-0", ccdConstants.LOINC_OID, ccdConstants.LOINC, "ASSESSMENT");
            s.title = ccdWrapper.createString("ASSESSMENT");
            s.id = ccdWrapper.createUniqueId();
            s.text = new StrucDocText();
            return s;
        }
        #endregion
    }
}
