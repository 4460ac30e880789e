using System;
using System.Collections.Generic;
using CCD_SDTC;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ClinicalQualityMeasureCalculator
    {
        /// <summary>
        /// Builds one population's criteria as an assertion observation. Its value carries code and
        /// display, and its reference points at the external observation whose id is reference. Its
        /// first entry relationship is the total from population.Value. After that come one
        /// relationship per stratum, then one per gender, ethnicity, race and payer bucket with a
        /// positive count. Strata are written even when their count is zero, but breakdown buckets
        /// with zero or negative counts are left out of both the structured entries and the
        /// narrative. The narrative replaces whatever listItem.Items held before.
        /// </summary>
        private static POCD_MT000040Component4 CreatePopulationCriteria(Standard stand, string code, string display, string reference, MeasurePopulation population, ref StrucDocItem listItem)
        {
            POCD_MT000040Component4 comp = new POCD_MT000040Component4();

            POCD_MT000040Observation popObs = new POCD_MT000040Observation();
            // The observation is attached before it is filled in; the later assignments still show
            // up in comp because popObs is the same object.
            comp.Item = popObs;
            popObs.classCode = "OBS";
            popObs.moodCode = x_ActMoodDocumentObservation.EVN;
            // templates is passed by ref so ValneVo.Add can supply the list; each later block
            // resets it to null, so template ids never carry over from one observation to the
            // next.
            List<II> templates = null;
            // MIPS gets two template ids, each with a version extension; other standards get only
            // the base id, with no extension.
            if (stand.Equals(Standard.MIPS))
            {
                ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.5", null, "2016-09-01"));
                ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.16", null, "2016-11-01"));
            }
            else
            {
                ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.5"));
            }
            popObs.templateId = ValneVo.ToArray(templates);
            popObs.code = ccdWrapper.createCode("ASSERTION", "2.16.840.1.113883.5.4", "ActCode", "Assertion");
            popObs.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
            popObs.value = new ANY[] { ccdWrapper.createCode(code, "2.16.840.1.113883.5.1063", "ObservationValue", display) };

            List<POCD_MT000040EntryRelationship> entRels = new List<POCD_MT000040EntryRelationship>();

            // The total count is added first, so in the output it always comes before the stratum
            // and breakdown relationships.
            entRels.Add(CreateAggregateCount(stand, population.Value));

            StrucDocContent listContent = new StrucDocContent();
            // For display "Denominator" and a value of 42, the heading reads "Denominator: 42".
            listContent.Text = new string[] { display + ": " + population.Value };

            List<StrucDocItem> items = new List<StrucDocItem>();
            // The counter only numbers the narrative lines; in the structured data each stratum is
            // identified by its key instead.
            int stratumCounter = 1;

            // Every stratum is written whatever its count, and its key becomes the id of the
            // stratum's external observation reference.
            foreach (KeyValuePair<string, int> stratum in population.Strata)
            {
                POCD_MT000040EntryRelationship popEntRel = new POCD_MT000040EntryRelationship();
                popEntRel.typeCode = x_ActRelationshipEntryRelationship.COMP;

                POCD_MT000040Observation strObs = new POCD_MT000040Observation();
                popEntRel.Item = strObs;
                strObs.classCode = "OBS";
                strObs.moodCode = x_ActMoodDocumentObservation.EVN;
                templates = null;
                if (stand.Equals(Standard.MIPS))
                {
                    ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.20"));
                    ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.4"));
                }
                else
                {
                    ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.4"));
                }
                strObs.templateId = ValneVo.ToArray(templates);
                strObs.code = ccdWrapper.createCode("ASSERTION", "2.16.840.1.113883.5.4", "ActCode", "Assertion");
                strObs.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);

                // The stratum has no coded value: nullFlavor OTH with original text "Stratum" is
                // used, and the link to the stratum's definition is the external reference built
                // below.
                CD strCD = new CD();
                strCD.nullFlavor = "OTH";
                strCD.originalText = new ED();
                strCD.originalText.Text = new string[] { "Stratum" };

                strObs.value = new ANY[] { strCD };

                // Each stratum gets its own nested count, separate from the population total.
                strObs.entryRelationship = new POCD_MT000040EntryRelationship[] { CreateAggregateCount(stand, stratum.Value) };

                strObs.reference = new POCD_MT000040Reference[] { new POCD_MT000040Reference() };
                strObs.reference[0].typeCode = x_ActRelationshipExternalReference.REFR;
                POCD_MT000040ExternalObservation strExtObs = new POCD_MT000040ExternalObservation();
                strObs.reference[0].Item = strExtObs;
                strExtObs.classCode = "OBS";
                strExtObs.moodCode = "EVN";
                strExtObs.id = new II[] { ccdWrapper.createIdentifier(stratum.Key) };

                entRels.Add(popEntRel);

                StrucDocItem strItem = new StrucDocItem();
                // With two strata counted 5 and 3, the list gets "Reporting Stratum 1: 5" and then
                // "Reporting Stratum 2: 3", in the order Strata enumerates them.
                strItem.Text = new string[] { "Reporting Stratum " + stratumCounter + ": " + stratum.Value };
                items.Add(strItem);

                stratumCounter++;
            }

            foreach (KeyValuePair<string, int> gender in population.Genders)
            {
                // A gender with a zero count is skipped entirely, so it appears neither in the
                // entries nor in the narrative.
                if (gender.Value > 0)
                {
                    POCD_MT000040EntryRelationship popEntRel = new POCD_MT000040EntryRelationship();
                    popEntRel.typeCode = x_ActRelationshipEntryRelationship.COMP;

                    POCD_MT000040Observation genObs = new POCD_MT000040Observation();
                    genObs.classCode = "OBS";
                    genObs.moodCode = x_ActMoodDocumentObservation.EVN;
                    templates = null;
                    // MIPS codes the observation with LOINC and other standards with SNOMED CT,
                    // each with its own set of template ids.
                    if (stand.Equals(Standard.MIPS))
                    {
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.6", null, "2016-09-01"));
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.21", null, "2016-11-01"));
                        genObs.code = ccdWrapper.createCode("76689-9", LOINC, "LOINC", "Sex assigned at birth");
                    }
                    else
                    {
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.6"));
                        genObs.code = ccdWrapper.createCode("184100006", SNOMEDCT, "SNOMED CT", "Patient Sex");
                    }
                    genObs.templateId = ValneVo.ToArray(templates);
                    genObs.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);

                    // The display name is looked up from the gender code list by key; the key
                    // itself stays the value code, so the lookup only affects display text.
                    var genderName = SelectableItem.getText(SelectableItem.gendercodes, gender.Key);

                    genObs.value = new ANY[] { ccdWrapper.createCode(gender.Key, "2.16.840.1.113883.5.1", "Administrative Gender", genderName) };

                    genObs.entryRelationship = new POCD_MT000040EntryRelationship[] { CreateAggregateCount(stand, gender.Value) };

                    // Unlike the other branches, the observation is attached after it is built;
                    // the result is the same because the relationship holds a reference to it.
                    popEntRel.Item = genObs;

                    entRels.Add(popEntRel);

                    StrucDocItem genItem = new StrucDocItem();
                    genItem.Text = new string[] { "Sex - " + genderName + ": " + gender.Value };
                    items.Add(genItem);
                }
            }

            foreach (KeyValuePair<string, int> ethnicity in population.Ethnicities)
            {
                if (ethnicity.Value > 0)
                {
                    POCD_MT000040EntryRelationship popEntRel = new POCD_MT000040EntryRelationship();
                    popEntRel.typeCode = x_ActRelationshipEntryRelationship.COMP;

                    POCD_MT000040Observation ethObs = new POCD_MT000040Observation();
                    popEntRel.Item = ethObs;
                    ethObs.classCode = "OBS";
                    ethObs.moodCode = x_ActMoodDocumentObservation.EVN;
                    templates = null;
                    if (stand.Equals(Standard.MIPS))
                    {
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.7", null, "2016-09-01"));
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.22", null, "2016-11-01"));
                        ethObs.code = ccdWrapper.createCode("69490-1", LOINC, "LOINC", "Ethnic Group");
                    }
                    else
                    {
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.7"));
                        ethObs.code = ccdWrapper.createCode("364699009", SNOMEDCT, "SNOMED CT", "Ethnic Group");
                    }
                    ethObs.templateId = ValneVo.ToArray(templates);
                    ethObs.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);

                    string ethName = string.Empty;
                    // Only these two ethnicity codes get a display name; any other key leaves
                    // ethName empty, which gives an empty display name and a narrative line such
                    // as "Ethnicity - : 4".
                    if (ethnicity.Key == "2186-5")
                    {
                        ethName = "Not Hispanic or Latino";
                    }
                    else if (ethnicity.Key == "2135-2")
                    {
                        ethName = "Hispanic or Latino";
                    }

                    ethObs.value = new ANY[] { ccdWrapper.createCode(ethnicity.Key, "2.16.840.1.113883.6.238", "CDC Race & Ethnicity", ethName) };

                    ethObs.entryRelationship = new POCD_MT000040EntryRelationship[] { CreateAggregateCount(stand, ethnicity.Value) };

                    entRels.Add(popEntRel);

                    StrucDocItem ethItem = new StrucDocItem();
                    ethItem.Text = new string[] { "Ethnicity - " + ethName + ": " + ethnicity.Value };
                    items.Add(ethItem);
                }
            }

            foreach (KeyValuePair<string, int> race in population.Races)
            {
                if (race.Value > 0)
                {
                    POCD_MT000040EntryRelationship popEntRel = new POCD_MT000040EntryRelationship();
                    popEntRel.typeCode = x_ActRelationshipEntryRelationship.COMP;

                    POCD_MT000040Observation raceObs = new POCD_MT000040Observation();
                    popEntRel.Item = raceObs;
                    raceObs.classCode = "OBS";
                    raceObs.moodCode = x_ActMoodDocumentObservation.EVN;
                    templates = null;
                    if (stand.Equals(Standard.MIPS))
                    {
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.8", null, "2016-09-01"));
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.19", null, "2016-11-01"));
                        raceObs.code = ccdWrapper.createCode("72826-1", LOINC, "LOINC", "Race");
                    }
                    else
                    {
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.8"));
                        raceObs.code = ccdWrapper.createCode("103579009", SNOMEDCT, "SNOMED CT", "Race");
                    }
                    raceObs.templateId = ValneVo.ToArray(templates);
                    raceObs.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);

                    // Race names come from SelectableItem.getRaceArr(), whereas genders and payers
                    // use fixed lists on SelectableItem.
                    var raceName = SelectableItem.getText(SelectableItem.getRaceArr(), race.Key);

                    raceObs.value = new ANY[] { ccdWrapper.createCode(race.Key, "2.16.840.1.113883.6.238", "CDC Race & Ethnicity", raceName) };

                    raceObs.entryRelationship = new POCD_MT000040EntryRelationship[] { CreateAggregateCount(stand, race.Value) };

                    entRels.Add(popEntRel);

                    StrucDocItem raceItem = new StrucDocItem();
                    raceItem.Text = new string[] { "Race - " + raceName + ": " + race.Value };
                    items.Add(raceItem);
                }
            }

            foreach (KeyValuePair<string, int> payer in population.Payers)
            {
                if (payer.Value > 0)
                {
                    POCD_MT000040EntryRelationship popEntRel = new POCD_MT000040EntryRelationship();
                    popEntRel.typeCode = x_ActRelationshipEntryRelationship.COMP;

                    POCD_MT000040Observation payObs = new POCD_MT000040Observation();
                    popEntRel.Item = payObs;
                    payObs.classCode = "OBS";
                    payObs.moodCode = x_ActMoodDocumentObservation.EVN;
                    templates = null;
                    // For other standards the first template id here is the root that QRDACat1
                    // checks in order to keep payer observations out of its narrative table.
                    if (stand.Equals(Standard.MIPS))
                    {
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.9", null, "2016-02-01"));
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.18", null, "2016-11-01"));
                    }
                    else
                    {
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.55"));
                        ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.9"));
                    }
                    payObs.templateId = ValneVo.ToArray(templates);
                    // The payer observation carries an id with nullFlavor NA; the other breakdown
                    // observations carry no id.
                    payObs.id = new II[] { new II() };
                    payObs.id[0].nullFlavor = "NA";
                    payObs.code = ccdWrapper.createCode("48768-6", LOINC, "LOINC", "Payment Source");
                    payObs.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);

                    var payType = SelectableItem.getText(SelectableItem.sourceOfPayment, payer.Key);

                    payObs.value = new ANY[] { ccdWrapper.createCode(payer.Key, "2.16.840.1.113883.3.221.5", "Source of Payment Typology", payType) };

                    payObs.entryRelationship = new POCD_MT000040EntryRelationship[] { CreateAggregateCount(stand, payer.Value) };

                    entRels.Add(popEntRel);

                    StrucDocItem payItem = new StrucDocItem();
                    payItem.Text = new string[] { "Source of Payment - " + payType + ": " + payer.Value };
                    items.Add(payItem);
                }
            }

            // The array is built only after all the loops, so its order is total, strata, genders,
            // ethnicities, races, payers.
            popObs.entryRelationship = entRels.ToArray();

            popObs.reference = new POCD_MT000040Reference[] { new POCD_MT000040Reference() };
            popObs.reference[0].typeCode = x_ActRelationshipExternalReference.REFR;
            POCD_MT000040ExternalObservation extObs = new POCD_MT000040ExternalObservation();
            popObs.reference[0].Item = extObs;
            extObs.classCode = "OBS";
            extObs.moodCode = "EVN";
            extObs.id = new II[] { ccdWrapper.createIdentifier(reference) };

            // The nested list is added only when at least one breakdown line exists; otherwise the
            // item holds just the heading content and no empty list element.
            if (items.Count > 0)
            {
                StrucDocList popList = new StrucDocList();
                popList.item = items.ToArray();

                listItem.Items =
                   new object[] { listContent, popList };
            }
            else
            {
                listItem.Items =
                    new object[] { listContent };
            }

            return comp;
        }

        /// <summary>
        /// Wraps a count in a SUBJ relationship with inversionInd set. The relationship holds an
        /// observation with code MSRAGG, an INT value and method COUNT. The population total, every
        /// stratum and every breakdown all use this method, so all counts share one format.
        /// </summary>
        private static POCD_MT000040EntryRelationship CreateAggregateCount(Standard stand, int value)
        {
            POCD_MT000040EntryRelationship entryReln = new POCD_MT000040EntryRelationship();
            entryReln.typeCode = x_ActRelationshipEntryRelationship.SUBJ;
            entryReln.inversionInd = true;
            // With XmlSerializer the Specified flag must be true, or inversionInd is left out of
            // the output even though it has been set.
            entryReln.inversionIndSpecified = true;

            POCD_MT000040Observation popCount = new POCD_MT000040Observation();
            entryReln.Item = popCount;
            popCount.classCode = "OBS";
            popCount.moodCode = x_ActMoodDocumentObservation.EVN;
            List<II> templates = null;
            ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.3"));
            // The base template id is always present; MIPS adds a second one after it.
            if (stand.Equals(Standard.MIPS)) ValneVo.Add(ref templates, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.24"));
            popCount.templateId = ValneVo.ToArray(templates);
            popCount.code = ccdWrapper.createCode("MSRAGG", "2.16.840.1.113883.5.4", "ActCode", "Rate Aggregation");

            INT intVal = new INT();
            // The count is stored as its decimal string, so 42 becomes "42".
            intVal.value = value.ToString();

            popCount.value = new ANY[] { intVal };

            popCount.methodCode = new CE[] { ccdWrapper.createCodeE("COUNT", "2.16.840.1.113883.5.84", "ObservationMethod", "Count") };

            return entryReln;
        }

        private POCD_MT000040ClinicalDocument QRDACat1(string measureId, CalculateCQMArgument arg, POCD_MT000040PatientRole patientRole, List<POCD_MT000040Entry> entries)
        {
            ClinicalQualityMeasureStage2 cqm = (ClinicalQualityMeasureStage2)_cqms[measureId];

            POCD_MT000040ClinicalDocument doc = new POCD_MT000040ClinicalDocument();

            doc.realmCode = new CS[] { ccdWrapper.usRealmCode() };
            doc.typeId = ccdWrapper.createRootTypeId();

            // The document has exactly two template ids, in this order.
            doc.templateId = new II[2];
            doc.templateId[0] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.1.1");
            doc.templateId[1] = ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.1.1");

            doc.id = ccdWrapper.createUniqueId();

            doc.code = ccdWrapper.createCodeE("55182-0", LOINC, "LOINC", "Quality Measure Report");

            doc.title = ccdWrapper.createString("QRDA Incident Report");

            doc.effectiveTime = new TS();
            // effectiveTime and the author timestamp come from separate DateTime.Now calls, so
            // they can differ slightly.
            doc.effectiveTime.value = ccdWrapper.formatTime(DateTime.Now);

            doc.confidentialityCode = ccdWrapper.confidentialityCode();

            doc.languageCode = new CS();
            doc.languageCode.code = "eng";

            doc.recordTarget = new POCD_MT000040RecordTarget[] { new POCD_MT000040RecordTarget() };
            doc.recordTarget[0].patientRole = patientRole;

            TS ts = ccdWrapper.createTimestamp2(DateTime.Now);

            doc.author = new POCD_MT000040Author[1] { ccdWrap.createAuthor(ts, _comp, currentLocation, arg.MainEmployee) };
            // createAuthor builds the author first; its assignedAuthor.Item is then replaced with
            // an authoring device, and its organization with one that has a fixed name and an id
            // with nullFlavor NI.
            doc.author[0].assignedAuthor.Item = ccdWrap.createAuthoringDevice();

            doc.author[0].assignedAuthor.representedOrganization = new POCD_MT000040Organization();
            doc.author[0].assignedAuthor.representedOrganization.id = new II[1] { new II() };
            doc.author[0].assignedAuthor.representedOrganization.id[0].nullFlavor = "NI";
            doc.author[0].assignedAuthor.representedOrganization.name = new ON[] { new ON() };
            doc.author[0].assignedAuthor.representedOrganization.name[0].Text =
                new string[] { "Example Eye Care Software" };

            // The informant built here is inspected below to choose the legal authenticator's
            // entity.
            doc.informant = new POCD_MT000040Informant12[1] { ccdWrap.createInformant(arg.MainEmployee, _comp, currentLocation) };

            doc.custodian = new POCD_MT000040Custodian();
            doc.custodian.assignedCustodian = new POCD_MT000040AssignedCustodian();
            doc.custodian.assignedCustodian.representedCustodianOrganization =
                ccdWrap.createCustodianOrg(_comp, currentLocation);

            doc.legalAuthenticator = new POCD_MT000040LegalAuthenticator();
            doc.legalAuthenticator.time = new TS();
            // The legal authentication time is the current date formatted with DATE_FORMAT_SHORT,
            // whereas effectiveTime goes through formatTime.
            doc.legalAuthenticator.time.value = DateTime.Now.ToString(DATE_FORMAT_SHORT);
            doc.legalAuthenticator.signatureCode = new CS();
            doc.legalAuthenticator.signatureCode.code = "S";

            // If the informant is an assigned entity, that same object becomes the legal
            // authenticator's entity, so a change to one shows in both. Otherwise a minimal entity
            // with an NI id is used.
            POCD_MT000040AssignedEntity ae = doc.informant[0].Item as POCD_MT000040AssignedEntity;

            if (ae != null)
            {
                doc.legalAuthenticator.assignedEntity = ae;
            }
            else
            {
                doc.legalAuthenticator.assignedEntity = new POCD_MT000040AssignedEntity();
                doc.legalAuthenticator.assignedEntity.id = new II[1] { new II() };
                doc.legalAuthenticator.assignedEntity.id[0].nullFlavor = "NI";
            }

            doc.documentationOf = new POCD_MT000040DocumentationOf[1] { new POCD_MT000040DocumentationOf() };
            doc.documentationOf[0].typeCode = "DOC";
            doc.documentationOf[0].serviceEvent = new POCD_MT000040ServiceEvent();
            doc.documentationOf[0].serviceEvent.classCode = "PCPR";

            doc.documentationOf[0].serviceEvent.effectiveTime = new IVL_TS();
            // ItemsElementName names the elements of Items by position, so low must pair with
            // startTS and high with endTS. Reordering one array without the other swaps the bounds
            // of the period.
            doc.documentationOf[0].serviceEvent.effectiveTime.ItemsElementName = new ItemsChoiceType2[] {
                ItemsChoiceType2.low, ItemsChoiceType2.high };

            IVXB_TS startTS = new IVXB_TS();
            startTS.value = arg.StartDate.ToString(DATE_FORMAT_SHORT);
            IVXB_TS endTS = new IVXB_TS();
            endTS.value = arg.EndDate.ToString(DATE_FORMAT_SHORT);

            IVL_TS ts2 = doc.documentationOf[0].serviceEvent.effectiveTime;
            ts2.Items = new QTY[] { startTS, endTS };

            doc.documentationOf[0].serviceEvent.performer = new POCD_MT000040Performer1[] {
                ccdWrap.createPerformer1(arg.MainEmployee, _comp, currentLocation) };

            doc.component = new POCD_MT000040Component2();
            POCD_MT000040StructuredBody structuredBody = new POCD_MT000040StructuredBody();
            doc.component.Item = structuredBody;

            // Reporting parameters section
            POCD_MT000040Section repSec = CreateReportingParametersSection(
                new List<II>(new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.17.2.1") }),
                arg.StartDate, arg.EndDate);

            // measure section
            POCD_MT000040Section measureSec = CreateMeasureSection("2.16.840.1.113883.10.20.24.2.3");

            // The measure section has exactly one entry: an organizer that references the measure
            // as an external document built from the cqm's title, ids and version.
            measureSec.entry = new POCD_MT000040Entry[1] { new POCD_MT000040Entry() };

            POCD_MT000040Organizer organizer = CreateMeasureOrganizer("2.16.840.1.113883.10.20.24.3.97");

            measureSec.entry[0].Item = organizer;

            organizer.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);

            organizer.reference = new POCD_MT000040Reference[1] { new POCD_MT000040Reference() };
            organizer.reference[0].typeCode = x_ActRelationshipExternalReference.REFR;

            organizer.reference[0].Item = CreateExternalDocument(cqm.Title, cqm.VersionSpecificId, null, cqm.VersionNeutralId, cqm.Version);

            StrucDocTable table = new StrucDocTable();
            // Header cells and cqm values line up by position in the same six-column order, so
            // adding or moving a column means changing both arrays.
            table.thead = ccdWrapper.createHTMLTableHeader(new string[] { "eMeasure Title", "Version neutral identifier", "eMeasure Version Number", "NQF eMeasure Number", "eMeasure Identifier (MAT)", "Version specific identifier" });
            table.tbody = new StrucDocTbody[1] { new StrucDocTbody() };
            table.tbody[0].tr = new StrucDocTr[1]
                { ccdWrapper.createHTMLTableRow(new string[] { cqm.Title, cqm.VersionNeutralId, cqm.Version,
                cqm.NQFNumber, cqm.MeasureId, cqm.VersionSpecificId }, null)};

            measureSec.text = new StrucDocText();
            measureSec.text.Items = new object[1] {
                table};

            // patient data section
            POCD_MT000040Section patDataSection = CreatePatientDataSection();
            // The Fields column is never filled, so it stays empty in every row.
            StrucDocTable table2 = new StrucDocTable();
            table2.thead = ccdWrapper.createHTMLTableHeader(new string[] { "Description", "Codes", "Time", "Status", "Results", "Fields" });
            table2.tbody = new StrucDocTbody[1] { new StrucDocTbody() };
            List<StrucDocTr> trs = new List<StrucDocTr>();
            // For each entry, its type decides where description, code, time, status and result
            // are read from. An entry of any other type keeps an empty description and adds no
            // row.
            for (int i = 0; i < entries.Count; i++)
            {
                POCD_MT000040Entry entry = entries[i];
                string desc = string.Empty;
                CD code = null;
                string codeText = string.Empty;
                IVL_TS time = null;
                string time2 = string.Empty;
                string status = string.Empty;
                string fields = string.Empty;
                string result = string.Empty;

                if (entry.Item is POCD_MT000040Encounter)
                {
                    POCD_MT000040Encounter en = (POCD_MT000040Encounter)entry.Item;
                    // Encounters, procedures and medications expect text to be present; if it is
                    // missing the code throws rather than skipping the row.
                    desc = en.text.Text[0];
                    code = en.code;
                    time = en.effectiveTime;
                    status = "performed";
                }
                else if (entry.Item is POCD_MT000040Observation)
                {
                    POCD_MT000040Observation obs = (POCD_MT000040Observation)entry.Item;
                    // The description falls back from the observation text to the code's original
                    // text; if neither exists, desc stays empty and no row is written.
                    if (obs.text != null)
                        desc = obs.text.Text[0];
                    else if (obs.code.originalText != null)
                        desc = obs.code.originalText.Text[0];
                    // The continue only keeps payer observations out of the table;
                    // patDataSection.entry still receives every entry. This check and the ones
                    // below read templateId[0], so every observation entry needs at least one
                    // template id.
                    if (obs.templateId[0].root == "2.16.840.1.113883.10.20.24.3.55")
                    {
                        //Payer
                        continue;
                    }
                    if (obs.templateId[0].root == "2.16.840.1.113883.10.20.22.4.85")
                    {
                        //Preferred Language
                        code = (CD)obs.value[0];
                        // For preferred language the value is expected to be a CD; the row shows
                        // its code, and its original text, when present, replaces the description.
                        if (code.originalText != null && code.originalText.Text != null)
                            desc = code.originalText.Text[0];
                    }
                    else if (obs.templateId.Length > 1 && obs.templateId[1].root == "2.16.840.1.113883.10.20.24.3.11")
                    {
                        //Communication
                        code = (CD)obs.value[0];
                        // Communication is recognized by the second template id, which the length
                        // test guards; its value is expected to be a CD, and its status is always
                        // active.
                        status = "active";
                    }
                    else
                    {
                        // The check is case-sensitive: only a description containing "Performed"
                        // is marked performed, and other observations get no status.
                        if (desc.Contains("Performed")) status = "performed";
                        code = obs.code;

                        if (obs.value != null && obs.value.Length != 0)
                        {
                            if (obs.value[0] is PQ)
                            {
                                PQ pq = (PQ)obs.value[0];
                                // A PQ with value "5" and unit "mg" yields the result "5 mg".
                                result = pq.value + " " + pq.unit;
                            }
                            else if (obs.value[0] is CD)
                            {
                                CD tempCD = (CD)obs.value[0];
                                // A coded result with a nullFlavor leaves the result empty.
                                if (string.IsNullOrEmpty(tempCD.nullFlavor))
                                {
                                    var codeSystemName = SelectableItem.getText(SelectableItem.codeSystems, tempCD.codeSystem);

                                    string origText = string.Empty;

                                    if (tempCD.originalText != null && tempCD.originalText.Text != null)
                                    {
                                        origText = " (" + tempCD.originalText.Text[0] + ")";
                                    }

                                    // For code 123 with original text abc, the result is the
                                    // looked-up system name followed by ": 123 (abc)"; without
                                    // original text the part in parentheses is dropped.
                                    result = codeSystemName + ": " + tempCD.code + origText;
                                }
                            }
                        }
                    }
                    // Time is read in every observation branch, including preferred language and
                    // communication.
                    time = obs.effectiveTime;
                }
                else if (entry.Item is POCD_MT000040Procedure)
                {
                    POCD_MT000040Procedure proc = (POCD_MT000040Procedure)entry.Item;
                    desc = proc.text.Text[0];
                    code = proc.code;
                    time = proc.effectiveTime;
                    status = "performed";
                }
                else if (entry.Item is POCD_MT000040Act)
                {
                    POCD_MT000040Act act = (POCD_MT000040Act)entry.Item;
                    desc = act.code.originalText.Text[0];
                    code = act.code;
                    time = act.effectiveTime;
                    // Acts take their description from the code's original text, which must be
                    // present, and only acts with this template are marked performed.
                    if (act.templateId[0].root == "2.16.840.1.113883.10.20.22.4.12") status = "performed";
                }
                else if (entry.Item is POCD_MT000040SubstanceAdministration)
                {
                    POCD_MT000040SubstanceAdministration med = (POCD_MT000040SubstanceAdministration)entry.Item;
                    desc = med.text.Text[0];
                    code = ((POCD_MT000040Material)med.consumable.manufacturedProduct.Item).code;
                    // Only the first effectiveTime element is used, and it must be an IVL_TS or
                    // the cast throws.
                    time = (IVL_TS)med.effectiveTime[0];
                    status = "ordered";
                }

                if (code != null)
                {
                    // The code text is the bare code, with the system's display name in front only
                    // when the lookup finds one: code 123 becomes "Name: 123" for a known system
                    // and stays "123" for an unknown one.
                    codeText = code.code;
                    var codeSystemName = SelectableItem.getText(SelectableItem.codeSystems, code.codeSystem);
                    if (!string.IsNullOrEmpty(codeSystemName))
                        codeText = codeSystemName + ": " + codeText;
                }
                if (time != null)
                {
                    string[] dateFormats = new string[] { DATE_FORMAT_SHORT, DATE_FORMAT_LONG };

                    // Only the first interval item is read, as a TS. It is parsed with either date
                    // format in invariant culture and then shown as a short date in the current
                    // culture. A value that matches neither format makes ParseExact throw, which
                    // stops the whole document.
                    time2 = ((TS)time.Items[0]).value;
                    DateTime dt = DateTime.ParseExact(time2, dateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                    time2 = dt.ToShortDateString();
                }

                // Rows without a description are dropped, but their entries remain in the
                // section's structured entries.
                if (!string.IsNullOrEmpty(desc))
                {
                    trs.Add(ccdWrapper.createHTMLTableRow(new string[] { desc, codeText, time2, status, result, fields }, null));
                }
            }
            table2.tbody[0].tr = trs.ToArray();
            // Entries go into the section in the caller's order and unfiltered, whichever rows
            // made it into the table.
            patDataSection.entry = entries.ToArray();
            patDataSection.text = new StrucDocText();
            patDataSection.text.Items = new object[1] { table2 };

            // The body always holds exactly three sections, in this order: reporting parameters,
            // measure, patient data.
            structuredBody.component = new POCD_MT000040Component3[3];
            structuredBody.component[0] = new POCD_MT000040Component3();
            structuredBody.component[0].section = repSec;

            structuredBody.component[1] = new POCD_MT000040Component3();
            structuredBody.component[1].section = measureSec;

            structuredBody.component[2] = new POCD_MT000040Component3();
            structuredBody.component[2].section = patDataSection;

            return doc;
        }
    }
}
