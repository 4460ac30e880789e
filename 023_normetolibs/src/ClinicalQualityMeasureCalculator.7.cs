/*
 * Builds a QRDA calculated summary report as a CDA ClinicalDocument and returns it serialized by
 * SerializeQRDA. The header carries an anonymised patient, a fixed author device, informant and
 * custodian built from mainEmp, _comp and currentLocation, and provider NPI and TIN identifiers.
 * The body holds reporting parameters plus one measure section. For each selected measure that has
 * results, that section gets a narrative table, one organizer entry that references the measure
 * document, and a population criteria component for every population id that is present. Header
 * template ids and the MIPS recipient follow the stand argument, while body template ids and the
 * reporting-parameter layout follow the _stage field.
 */
using CCD_SDTC;
using normeto.opti;
using normeto.opti.allscript;
using normeto.opti.utilities;
using normeto.opti.uts;
using System;
using System.Collections.Generic;

namespace normeto.libs
{
    // Clinical Quality Measure Calculator - For Stage 1 and Stage 2
    public partial class ClinicalQualityMeasureCalculator
    {
        #region QRDA Document Creation

        /// <summary>
        /// Reads the instance state _selectedMeasures, _cqms, _stage, _startDate, _endDate, npi,
        /// tin and mipsSubmissionType, and calls the Create* helpers so that narrative text and
        /// structured entries are filled in the same pass.
        /// </summary>
        public string QRDACat3(Standard stand)
        {
            // <ClinicalDocument> root element .......................................................................................................
            POCD_MT000040ClinicalDocument ccdDoc = new POCD_MT000040ClinicalDocument();
            ccdDoc.moodCode = null;
            ccdDoc.realmCode = new CS[] { ccdWrapper.usRealmCode() }; // This needs to be set as no other location allowed in CCDA
            ccdDoc.typeId = ccdWrapper.createRootTypeId();
            // Template Identifiers
            List<II> templateIdList = null;
            // MIPS gets two header template ids, each with an extension; any other standard gets
            // the single base id with no extension.
            if (stand.Equals(Standard.MIPS))
            {
                ValneVo.Add(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.1.1", null, "2017-06-01"));
                ValneVo.Add(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.1.2", null, "2017-07-01"));
            }
            else
            {
                ValneVo.Add(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.1.1"));
            }
            ccdDoc.templateId = ValneVo.ToArray(templateIdList);
            // Document Information
            ccdDoc.id = ccdWrapper.createUniqueId();
            ccdDoc.code = ccdWrapper.createCodeE("55184-6", LOINC, "LOINC", "Quality Reporting Document Architecture Calculated Summary Report");
            ccdDoc.title = ccdWrapper.createString("QRDA Calculated Summary Report");
            ccdDoc.effectiveTime = new TS();
            // Taken from DateTime.Now at build time, so a rerun of the same data gives a different
            // effectiveTime and author time.
            ccdDoc.effectiveTime.value = ccdWrapper.formatTime(DateTime.Now);
            ccdDoc.confidentialityCode = ccdWrapper.confidentialityCode();
            ccdDoc.languageCode = new CS();
            ccdDoc.languageCode.code = "eng";
            // Participants/Header

            // Record Target - Patient. This section is only allowed a null flavor value as QRDAs are medical records and are PHI
            ccdDoc.recordTarget = new POCD_MT000040RecordTarget[] { new POCD_MT000040RecordTarget() };
            ccdDoc.recordTarget[0].patientRole = new POCD_MT000040PatientRole();
            ccdDoc.recordTarget[0].patientRole.id = new II[] { new II() };
            ccdDoc.recordTarget[0].patientRole.id[0].nullFlavor = "NA";
            // Author
            ccdDoc.author = new POCD_MT000040Author[] { new POCD_MT000040Author() };
            ccdDoc.author[0].time = new TS();
            ccdDoc.author[0].time.value = ccdWrapper.formatTime(DateTime.Now);
            ccdDoc.author[0].assignedAuthor = new POCD_MT000040AssignedAuthor();
            // The author id is a fixed identifier. The organization has only an NI null-flavor id
            // and one empty name.
            ccdDoc.author[0].assignedAuthor.id = new II[] { ccdWrapper.createIdentifier("8e2dde04-e90e-41d8-8986-1f76aac596c8") };
            ccdDoc.author[0].assignedAuthor.Item = ccdWrap.createAuthoringDevice();
            ccdDoc.author[0].assignedAuthor.representedOrganization = new POCD_MT000040Organization();
            ccdDoc.author[0].assignedAuthor.representedOrganization.id = new II[] { new II() };
            ccdDoc.author[0].assignedAuthor.representedOrganization.id[0].nullFlavor = "NI";
            ccdDoc.author[0].assignedAuthor.representedOrganization.name = new ON[] { new ON() };
            // Informant
            ccdDoc.informant = new POCD_MT000040Informant12[] { ccdWrap.createInformant(mainEmp, _comp, currentLocation) };
            // Custodian
            ccdDoc.custodian = new POCD_MT000040Custodian();
            ccdDoc.custodian.assignedCustodian = new POCD_MT000040AssignedCustodian();
            ccdDoc.custodian.assignedCustodian.representedCustodianOrganization = ccdWrap.createCustodianOrg(_comp, currentLocation);
            // Information Recipient - Optional General Practioner (QRDA Category I specific but who doesn't want more info?)
            // MIPS Requirement - the submission type decides if the intendedRecipient id is "MIPS_INDIV" or "MIPS_GROUP"
            if (stand.Equals(Standard.MIPS) && mipsSubmissionType != null)
            {
                POCD_MT000040InformationRecipient infoRecipient = new POCD_MT000040InformationRecipient();
                ccdDoc.informationRecipient = new POCD_MT000040InformationRecipient[] { infoRecipient };
                infoRecipient.intendedRecipient = new POCD_MT000040IntendedRecipient();
                // A submission type that is neither individual nor group still creates the
                // recipient, but leaves its id unset.
                if (mipsSubmissionType.Equals(ClinicalQualityMeasureMips.SubmissionType.MipsIndividual))
                    infoRecipient.intendedRecipient.id = new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.3.249.7", null, "MIPS_INDIV") };
                else if (mipsSubmissionType.Equals(ClinicalQualityMeasureMips.SubmissionType.MipsGroup))
                    infoRecipient.intendedRecipient.id = new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.3.249.7", null, "MIPS_GROUP") };
            }
            // Legal Authenticator
            ccdDoc.legalAuthenticator = new POCD_MT000040LegalAuthenticator();
            ccdDoc.legalAuthenticator.time = new TS();
            // This time uses DATE_FORMAT_SHORT and not formatTime, unlike the document and author
            // times.
            ccdDoc.legalAuthenticator.time.value = DateTime.Now.ToString(DATE_FORMAT_SHORT);
            ccdDoc.legalAuthenticator.signatureCode = new CS();
            ccdDoc.legalAuthenticator.signatureCode.code = "S";
            // When the informant is an assigned entity, the same object instance is shared, so a
            // change to one also shows in the other. Otherwise an entity is created whose only id
            // is an NI null flavor.
            POCD_MT000040AssignedEntity authEntity = ccdDoc.informant[0].Item as POCD_MT000040AssignedEntity;
            if (authEntity != null) { ccdDoc.legalAuthenticator.assignedEntity = authEntity; }
            else
            {
                ccdDoc.legalAuthenticator.assignedEntity = new POCD_MT000040AssignedEntity();
                ccdDoc.legalAuthenticator.assignedEntity.id = new II[] { new II() };
                ccdDoc.legalAuthenticator.assignedEntity.id[0].nullFlavor = "NI";
            }

            // Documentation Of
            ccdDoc.documentationOf = new POCD_MT000040DocumentationOf[] { new POCD_MT000040DocumentationOf() };
            ccdDoc.documentationOf[0].typeCode = "DOC";
            ccdDoc.documentationOf[0].serviceEvent = new POCD_MT000040ServiceEvent();
            ccdDoc.documentationOf[0].serviceEvent.classCode = "PCPR";
            ccdDoc.documentationOf[0].serviceEvent.performer = new POCD_MT000040Performer1[] { new POCD_MT000040Performer1() };
            ccdDoc.documentationOf[0].serviceEvent.performer[0].typeCode = x_ServiceEventPerformer.PRF;
            ccdDoc.documentationOf[0].serviceEvent.performer[0].typeCode = x_ServiceEventPerformer.PRF;
            ccdDoc.documentationOf[0].serviceEvent.performer[0].assignedEntity = new POCD_MT000040AssignedEntity();
            // Provider NPI
            List<II> iiList = null;
            // The performer NPI id is written when no submission type is set or when it is
            // anything other than a group submission. A MIPS group report carries only the
            // organization TIN.
            if (!mipsSubmissionType.HasValue || !mipsSubmissionType.Equals(ClinicalQualityMeasureMips.SubmissionType.MipsGroup))
            {
                iiList = new List<II>();
                II templateId = new II();
                templateId.root = "2.16.840.1.113883.4.6";
                // An empty or null npi gives a NA null flavor in place of the extension, so the
                // identifier element is still present.
                if (!String.IsNullOrEmpty(npi)) templateId.extension = npi; else templateId.nullFlavor = "NA";
                iiList.Add(templateId);
                ccdDoc.documentationOf[0].serviceEvent.performer[0].assignedEntity.id = iiList.ToArray();
            }
            // Provider Organization TIN
            ccdDoc.documentationOf[0].serviceEvent.performer[0].assignedEntity.representedOrganization = new POCD_MT000040Organization();
            // The TIN identifier is written in every case, with the same NA null-flavor fallback
            // as the NPI when tin is empty.
            iiList = new List<II>();
            II templateIdTin = new II();
            templateIdTin.root = "2.16.840.1.113883.4.2";
            if (!String.IsNullOrEmpty(tin)) templateIdTin.extension = tin; else templateIdTin.nullFlavor = "NA";
            iiList.Add(templateIdTin);
            ccdDoc.documentationOf[0].serviceEvent.performer[0].assignedEntity.representedOrganization.id = iiList.ToArray();

            // <component><structuredBody> ................................................................................................
            ccdDoc.component = new POCD_MT000040Component2();
            POCD_MT000040StructuredBody structuredBody = new POCD_MT000040StructuredBody();
            ccdDoc.component.Item = structuredBody;

            // Structured Body <component><section> - Reporting Parameters + measure
            List<POCD_MT000040Section> sectionList = new List<POCD_MT000040Section>();

            List<II> mList = null;
            // The measure section's template ids depend on _stage here, not on the stand argument
            // used for the header.
            if (_stage.Equals(Standard.MIPS))
            {
                ValneVo.Add(ref mList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.2.1", null, "2017-06-01"));
                ValneVo.Add(ref mList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.2.3", null, "2017-07-01"));
            }
            else
            {
                ValneVo.Add(ref mList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.2.1"));
            }
            POCD_MT000040Section measure_section = CreateMeasureSection(mList);

            // <component><section><entry> - Entries for Measure and Reporting Parameters
            List<POCD_MT000040Entry> entryList = new List<POCD_MT000040Entry>();

            // Reporting Parameters
            POCD_MT000040Entry reporting_entry = null;
            // For MIPS, the reporting parameters go as the first entry of the measure section,
            // typed DRIV and built from _startDate and _endDate.
            if (_stage.Equals(Standard.MIPS))
            {
                reporting_entry = new POCD_MT000040Entry();
                reporting_entry.typeCode = x_ActRelationshipEntry.DRIV;
                reporting_entry.Item = CreateReportingParametersAct(new List<II>() { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.17.3.8") }, _startDate, _endDate);
                entryList.Add(reporting_entry);
            }
            else // Stage 2 is required to use a section/act older version type of reporting parameters
            {
                // For other stages, the reporting parameters become their own section. It is added
                // to sectionList before the measure section, so it becomes the first body
                // component.
                List<II> pList = null;
                ValneVo.Add<II>(ref pList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.2.2"));
                sectionList.Add(CreateReportingParametersSection(pList, _startDate, _endDate));
            }

            // Section text: a measure table for each measure, followed by a result list for each of its populations
            List<object> textList = new List<object>();
            // Each key must exist in _cqms and map to a ClinicalQualityMeasureStage2, or the cast
            // or lookup throws.
            foreach (string measureKey in _selectedMeasures)
            {
                ClinicalQualityMeasureStage2 cqm = (ClinicalQualityMeasureStage2)_cqms[measureKey];
                // A measure with null Results is skipped completely: it gets no narrative table
                // and no entry.
                if (cqm.Results == null) { continue; }
                // The document Table in the cda excluding the result chart
                StrucDocTable measure = new StrucDocTable();
                measure.thead = ccdWrapper.createHTMLTableHeader(new string[] { "eMeasure Title", "Version neutral identifier", "eMeasure Version Number", "NQF eMeasure Number", "eMeasure Identifier (MAT)", "Version specific identifier" });
                measure.tbody = new StrucDocTbody[] { new StrucDocTbody() };
                string title = cqm.Title;
                // The single row takes its values in the same order as the six header captions
                // above.
                measure.tbody[0].tr = new StrucDocTr[] { ccdWrapper.createHTMLTableRow(new string[] { title, cqm.VersionNeutralId, cqm.Version, cqm.NQFNumber, cqm.MeasureId, cqm.VersionSpecificId }, null) };
                textList.Add(measure);

                // <component><section><entry>
                // - The measure represented by the PopulationIdSet
                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                // The entry is added to the list before its organizer is filled. The list holds a
                // reference, so later assignments still appear in the output.
                entryList.Add(entry);
                // mList is reset because it was already passed to CreateMeasureSection. Reusing it
                // without the reset would append organizer ids to the section's ids.
                mList = null;
                if (_stage.Equals(Standard.MIPS))
                {
                    ValneVo.Add(ref mList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.1", null, "2016-09-01"));
                    ValneVo.Add(ref mList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.17", null, "2016-11-01"));
                }
                else
                {
                    ValneVo.Add(ref mList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.1"));
                }
                POCD_MT000040Organizer organizer = CreateMeasureOrganizer(mList);
                entry.Item = organizer;
                organizer.reference = new POCD_MT000040Reference[] { new POCD_MT000040Reference() };
                organizer.reference[0].typeCode = x_ActRelationshipExternalReference.REFR;
                // The reference points to the measure by VersionSpecificId, with the measure title
                // as its text. No setId or version number is given.
                organizer.reference[0].Item = CreateExternalDocument(cqm.Title, "2.16.840.1.113883.4.738", cqm.VersionSpecificId, null, null);
                List<POCD_MT000040Component4> componentList = new List<POCD_MT000040Component4>();
                // PopulationIds is indexed in parallel with Results, so it needs at least
                // Results.Count elements. Population p's ids pair with result p.
                for (int p = 0; p < cqm.Results.Count; p++)
                {
                    // The list in the cda for this population, i.e. measure type and result
                    List<StrucDocItem> populationReportTable = new List<StrucDocItem>();

                    if (!String.IsNullOrEmpty(cqm.PopulationIds[p].InitialPatientPopulation))
                    {
                        StrucDocItem contentIPP = new StrucDocItem();
                        // Criteria are always added in the order IPP, DENOM, DENEX, NUMER,
                        // DENEXCEP, and each is skipped when its id is empty. For example, a
                        // population with no Exceptions id gives four components and a four-item
                        // list.
                        componentList.Add(CreatePopulationCriteria(stand, "IPP", "Initial Patient Population", cqm.PopulationIds[p].InitialPatientPopulation, cqm.Results[p].InitialPatientPopulation, ref contentIPP));
                        populationReportTable.Add(contentIPP);
                    }
                    if (!String.IsNullOrEmpty(cqm.PopulationIds[p].Denominator))
                    {
                        StrucDocItem contentDenom = new StrucDocItem();
                        componentList.Add(CreatePopulationCriteria(stand, "DENOM", "Denominator", cqm.PopulationIds[p].Denominator, cqm.Results[p].Denominator, ref contentDenom));
                        populationReportTable.Add(contentDenom);
                    }
                    if (!String.IsNullOrEmpty(cqm.PopulationIds[p].Exclusions))
                    {
                        StrucDocItem contentDENEX = new StrucDocItem();
                        componentList.Add(CreatePopulationCriteria(stand, "DENEX", "Denominator Exclusion", cqm.PopulationIds[p].Exclusions, cqm.Results[p].Exclusions, ref contentDENEX));
                        populationReportTable.Add(contentDENEX);
                    }
                    if (!String.IsNullOrEmpty(cqm.PopulationIds[p].Numerator))
                    {
                        StrucDocItem contentNumer = new StrucDocItem();
                        componentList.Add(CreatePopulationCriteria(stand, "NUMER", "Numerator", cqm.PopulationIds[p].Numerator, cqm.Results[p].Numerator, ref contentNumer));
                        populationReportTable.Add(contentNumer);
                    }
                    if (!String.IsNullOrEmpty(cqm.PopulationIds[p].Exceptions))
                    {
                        StrucDocItem contentDENEXCEP = new StrucDocItem();
                        componentList.Add(CreatePopulationCriteria(stand, "DENEXCEP", "Exception", cqm.PopulationIds[p].Exceptions, cqm.Results[p].Exceptions, ref contentDENEXCEP));
                        populationReportTable.Add(contentDENEXCEP); ;
                    }
                    // Each population gets its own narrative list right after the measure table. A
                    // measure with two populations therefore adds one table and then two lists to
                    // textList.
                    StrucDocList resultList = new StrucDocList();
                    resultList.item = populationReportTable.ToArray();
                    textList.Add(resultList);

                    // This is reassigned on every pass with all components so far, so after the
                    // last population the organizer holds the criteria of every population of this
                    // measure.
                    organizer.component = componentList.ToArray();
                }
            }
            // Only Items is set here, so the section returned by CreateMeasureSection must already
            // have a text object.
            measure_section.text.Items = textList.ToArray();
            measure_section.entry = entryList.ToArray();
            sectionList.Add(measure_section);
            // Components keep sectionList order: the reporting-parameter section, when present,
            // comes first and the measure section last.
            structuredBody.component = new POCD_MT000040Component3[sectionList.Count];
            // create a component for each section
            for (int i = 0; i < structuredBody.component.Length; i++)
            {
                structuredBody.component[i] = new POCD_MT000040Component3();
                structuredBody.component[i].section = sectionList[i];
            }

            return SerializeQRDA(ccdDoc);
        }

        /// <summary>
        /// Builds the DOC/EVN external document whose id pairs idRoot with idExtension and whose
        /// text is a single string. setId and versionNumber are written only when their arguments
        /// are non-empty.
        /// </summary>
        private static POCD_MT000040ExternalDocument CreateExternalDocument(string text, string idRoot, string idExtension, string setIdRoot, string versionNumber)
        {
            POCD_MT000040ExternalDocument extDoc = new POCD_MT000040ExternalDocument();
            extDoc.classCode = "DOC";
            extDoc.moodCode = "EVN";
            extDoc.id = new II[] { ccdWrapper.createIdentifier(idRoot, null, idExtension) };
            extDoc.text = new ED();
            extDoc.text.Text = new string[] { text };
            if (!String.IsNullOrEmpty(setIdRoot)) extDoc.setId = ccdWrapper.createIdentifier(setIdRoot);
            if (!String.IsNullOrEmpty(versionNumber))
            {
                extDoc.versionNumber = new INT();
                extDoc.versionNumber.value = versionNumber;
            }
            return extDoc;
        }

        /// <summary>
        /// Returns a completed CLUSTER/EVN organizer with the base template id, plus
        /// optionalTemplateId when it is non-empty. It sets no id, unlike the list overload.
        /// </summary>
        private static POCD_MT000040Organizer CreateMeasureOrganizer(string optionalTemplateId)
        {
            POCD_MT000040Organizer organizer = new POCD_MT000040Organizer();
            organizer.classCode = x_ActClassDocumentEntryOrganizer.CLUSTER;
            organizer.moodCode = "EVN";
            List<II> iiList = new List<II>();
            iiList.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.98"));
            if (!String.IsNullOrEmpty(optionalTemplateId)) iiList.Add(ccdWrapper.createIdentifier(optionalTemplateId));
            organizer.templateId = iiList.ToArray();
            organizer.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            return organizer;
        }

        /// <summary>
        /// Returns a completed CLUSTER/EVN organizer whose template ids are the base id followed by
        /// additionalTemplateIdList, with a fresh unique id. QRDACat3 passes the measure-level ids
        /// here and fills in reference and component afterwards.
        /// </summary>
        private static POCD_MT000040Organizer CreateMeasureOrganizer(List<II> additionalTemplateIdList)
        {
            POCD_MT000040Organizer organizer = new POCD_MT000040Organizer();
            organizer.classCode = x_ActClassDocumentEntryOrganizer.CLUSTER;
            organizer.moodCode = "EVN";
            List<II> iiList = new List<II>();
            iiList.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.98"));
            ValneVo.AddRange<II>(ref iiList, additionalTemplateIdList);
            organizer.templateId = iiList.ToArray();
            organizer.id = new II[] { ccdWrapper.createUniqueId() };
            organizer.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            return organizer;
        }

        #endregion
    }
}
