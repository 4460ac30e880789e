/*
 * Builds the CDA measure entries for a qrdaCat3 measure section. createMeasureEntry makes one
 * organizer that refers to the measure document and the measure set, adds a reporting-rate
 * observation, and then, for each population-criteria split, calls createMeasureDataComponent for
 * each data condition of a population kind. createMeasureDataComponent finds the statistics for
 * that split and writes an assertion with a nested count observation. For each stratum or
 * demographic statistic it calls createSupplementalDataElementEntryRelationship, which appends a
 * component relationship that carries its own count. The parent wrapper in parentCcdWrap decides
 * which demographic kinds are written, and its MIPS submission type decides whether extra template
 * ids and zip code entries appear. A second class gives the advancing-care-information section its
 * code and template ids.
 */
using CCD_SDTC;
using normeto.libs.CQM;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace normeto.libs
{

    public partial class ccdWrapper
    {

        public partial class measureSection_qrdaCat3_CuresAct_2022 : measureSection_qrdaCat3_MU3_2016
        {


            protected override POCD_MT000040Entry createMeasureEntry(ClinicalQualityMeasureSpec measureSettings)
            {
                // Null settings give a null entry and no organizer, so callers must allow for a
                // missing entry.
                if (measureSettings == null) return null;
                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                POCD_MT000040Organizer organizer = new POCD_MT000040Organizer();
                entry.Item = organizer;
                organizer.classCode = x_ActClassDocumentEntryOrganizer.CLUSTER;
                organizer.moodCode = "EVN";
                // The template ids come from the overridable measureEntry_templateId, so each
                // section class can choose them while reusing this body.
                organizer.templateId = measureEntry_templateId();
                // A new unique id is made on every call, so two calls for the same measure give
                // organizers with different ids.
                organizer.id = new II[] { ccdWrapper.createUniqueId() };
                organizer.statusCode = ccdWrapper.createCodeS("completed");

                // refList starts null and is passed by reference to each ValneVo.Add. By the end
                // it holds the measure document reference and then the measure set reference, and
                // both become organizer.reference.
                List<POCD_MT000040Reference> refList = null;
                // The reference is added to the list before its fields are set. The list holds the
                // same object, so the assignments below still show in the output.
                POCD_MT000040Reference refItem = new POCD_MT000040Reference();
                ValneVo.Add( ref refList, refItem);
                refItem.typeCode = x_ActRelationshipExternalReference.REFR;
                POCD_MT000040ExternalDocument extDocEntry = new POCD_MT000040ExternalDocument();
                refItem.Item = extDocEntry;
                extDocEntry.classCode = "DOC";
                extDocEntry.moodCode = "EVN";

                List<II> idList = null;
                // Three identifiers share one id array, each with a fixed root and an extension
                // from the settings: the version-specific identifier, nqfNumber and measureIdStr.
                ValneVo.Add(ref idList, createIdentifier("2.16.840.1.113883.4.738",null, measureSettings.versionSpecificIdentifier));
                ValneVo.Add(ref idList, createIdentifier("2.16.840.1.113883.3.560.1", null, measureSettings.nqfNumber));
                ValneVo.Add(ref idList, createIdentifier("2.16.840.1.113883.3.560.101.2", null, measureSettings.measureIdStr));
                extDocEntry.id = ValneVo.ToArray(idList);
                extDocEntry.code = createCode("57024-2", "2.16.840.1.113883.6.1", "LOINC", "Health Quality Measure Document");
                extDocEntry.text = new ED();
                extDocEntry.text.Text = new[] { measureSettings.title };
                // setId carries the version-neutral identifier, and versionNumber carries version
                // as text, so a version of 7 is written as "7".
                extDocEntry.setId = createIdentifier(measureSettings.versionNeutralIdentifier);
                extDocEntry.versionNumber = new INT();
                extDocEntry.versionNumber.value = measureSettings.version.ToString();

                // refItem is reused for the second reference. The first one is already in refList,
                // so replacing the variable does not drop it.
                refItem = new POCD_MT000040Reference();
                ValneVo.Add(ref refList, refItem);
                refItem.typeCode = x_ActRelationshipExternalReference.REFR;
                POCD_MT000040ExternalObservation extObsEntry = new POCD_MT000040ExternalObservation();
                refItem.Item = extObsEntry;
                // The measure-set reference uses a fixed id, code and text, so it is the same for
                // every measure written here.
                extObsEntry.id = new II[] { createIdentifier("b6ac13e2-beb8-4e4f-94ed-fcc397406cd8") };
                extObsEntry.code = createCode("55185-3", "2.16.840.1.113883.6.1", "LOINC", "measure set");
                extObsEntry.text = createCCDText(null, "Clinical Quality Measure Set 2015-2016");

                // This is assigned only after both references have been added, so the array holds
                // them in document-then-set order.
                organizer.reference = ValneVo.ToArray(refList);

                // compList collects the organizer's components. The reporting rate comes first,
                // then the population assertions in split order.
                List<POCD_MT000040Component4> compList = null;
                POCD_MT000040Component4 compItem = null;
                POCD_MT000040Observation obsItem = null;
                REAL realItem = null;

                compItem = new POCD_MT000040Component4();
                ValneVo.Add(ref compList, compItem);
                obsItem = new POCD_MT000040Observation();
                compItem.Item = obsItem;
                obsItem.classCode = "OBS";
                obsItem.moodCode = x_ActMoodDocumentObservation.EVN;
                obsItem.templateId = new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.15") };
                obsItem.code = createCode("72509-3", "2.16.840.1.113883.6.1", "LOINC", "Reporting Rate");
                obsItem.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                realItem = new REAL();
                // reportingRate is written through ToString as a REAL value.
                realItem.value = measureSettings.reportingRate.ToString();
                obsItem.value = new ANY[] { realItem };
           
                // With no data conditions, the organizer holds only the reporting-rate component.
                if ( ValneVo.NotNullOrEmpty(measureSettings.dataConditionList) )
                {
                    // c is read once when the loop starts, and a count of zero or less writes no
                    // population components. With a count of 2 and conditions IPOP, DENOM and
                    // NUMER, up to six components are written: the three for split 0, then the
                    // same three for split 1.
                    for (int c = measureSettings.PopulationCriteriaSplitCount, cs = 0; cs < c; cs++)
                    {
                        foreach (DataCondition dataCond in measureSettings.dataConditionList)
                        {
                            // A condition is skipped when its portion type is null or is none of
                            // the six population kinds. Stratification conditions are skipped here
                            // and are read later by createMeasureDataComponent when it builds
                            // strata.
                            if (dataCond.cqmPortionType == null || !dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.InitialPopulation)
                                             && !dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.Numerator)
                                             && !dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.NumeratorExclusion)
                                             && !dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.Denominator)
                                             && !dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.DenominatorException)
                                             && !dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.DenominatorExclusion))
                            { continue; }

                            // Each admitted portion maps to one ActCode value. The filter above
                            // admits only these six kinds, so arrFirstVal is set before the call
                            // below.
                            CD arrFirstVal = null;
                            if (dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.InitialPopulation))
                                arrFirstVal = createCode("IPOP", "2.16.840.1.113883.5.4", "ActCode", "initial patient population");
                            else if (dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.Numerator))
                                arrFirstVal = createCode("NUMER", "2.16.840.1.113883.5.4", "ActCode", "Numerator");
                            else if (dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.NumeratorExclusion))
                                arrFirstVal = createCode("NUMEREX", "2.16.840.1.113883.5.4", "ActCode", "Numerator Exlclusions");
                            else if (dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.Denominator))
                                arrFirstVal = createCode("DENOM", "2.16.840.1.113883.5.4", "ActCode", "Denominator");
                            else if (dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.DenominatorException))
                                arrFirstVal = createCode("DENEXCEP", "2.16.840.1.113883.5.4", "ActCode", "Denominator Exceptions");
                            else if (dataCond.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.DenominatorExclusion))
                                arrFirstVal = createCode("DENEX", "2.16.840.1.113883.5.4", "ActCode", "Denominator Exclusions");

                            // The return value is not used. The helper appends the component to
                            // compList itself, or appends nothing when it returns null early.
                            createMeasureDataComponent(ref compList, new[] { arrFirstVal }, measureSettings, dataCond, cs);

                        }
                    }

                }



                // The component array is set last, so it includes every assertion added by the
                // loop.
                organizer.component = ValneVo.ToArray(compList);
                return entry;
            }
            /// <summary>
            /// Appends one assertion component for a data condition and split index to
            /// componentList and returns it. It returns null without appending when an input is
            /// missing, the index is negative, or the condition has no statistics for that split.
            /// </summary>
            protected override POCD_MT000040Component4 createMeasureDataComponent(ref List<POCD_MT000040Component4> componentList,
                ANY[] obsValue, ClinicalQualityMeasureSpec measureSettings, DataCondition dataCond, int populationCriteriaSplitIndex)
            {
                // The condition needs a non-empty identification list because its split
                // identification later supplies the source reference. Passing these checks does
                // not guarantee that lookup succeeds.
                if (!(NORMETOArray.NotNullOrEmpty(obsValue) && measureSettings != null && dataCond != null && dataCond.identColl != null && ValneVo.NotNullOrEmpty(dataCond.identColl.list)) || populationCriteriaSplitIndex < 0)
                {
                    return null;
                }
                // The probe only carries the split index, and the comparer matches on that field
                // in the condition's split-sorted statistics list.
                StatsCollection statsCol = new StatsCollection();
                statsCol.splitIndex = populationCriteriaSplitIndex;
                StatsCollection statsCol_2 = ValneVo.SearchList_GetFirstMatching<StatsCollection>(statsCol, dataCond.statsCollSplitIndexSortedList, StatsCollection.CompareSplitIndex());
                if (statsCol_2 == null)
                {
                    return null;
                }

                // The component joins the caller's list before it is filled in. The early returns
                // above therefore leave the list unchanged.
                POCD_MT000040Component4 componentEntry = new POCD_MT000040Component4();
                ValneVo.Add(ref componentList, componentEntry);
                POCD_MT000040Observation obsEntry = new POCD_MT000040Observation();
                componentEntry.Item = obsEntry;
                obsEntry.classCode = "OBS";
                obsEntry.moodCode = x_ActMoodDocumentObservation.EVN;
                List<II> idList = null;
                // Both template ids carry fixed extension strings.
                ValneVo.Add(ref idList, createIdentifier("2.16.840.1.113883.10.20.27.3.5", null, "2016-09-01"));
                ValneVo.Add(ref idList, createIdentifier("2.16.840.1.113883.10.20.27.3.16", null, "2019-05-01"));
                obsEntry.templateId = ValneVo.ToArray(idList);
                obsEntry.code = createCode("ASSERTION", "2.16.840.1.113883.5.4", "ActCode", "Assertion");
                obsEntry.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                // The caller's population code array becomes the assertion value as given.
                obsEntry.value = obsValue;


                List<POCD_MT000040EntryRelationship> entryRelationshipList = null;
                POCD_MT000040EntryRelationship entryRelationship = new POCD_MT000040EntryRelationship();
                ValneVo.Add(ref entryRelationshipList, entryRelationship);
                // The count observation is attached as a subject with inversion set.
                // inversionIndSpecified is set together with the value so the flag is marked as
                // present.
                entryRelationship.typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                entryRelationship.inversionIndSpecified = true;
                entryRelationship.inversionInd = true;
                POCD_MT000040Observation obsEntry_2 = new POCD_MT000040Observation();
                entryRelationship.Item = obsEntry_2;
                obsEntry_2.classCode = "OBS";
                obsEntry_2.moodCode = x_ActMoodDocumentObservation.EVN;
                idList = null;
                ValneVo.Add(ref idList, createIdentifier("2.16.840.1.113883.10.20.27.3.3"));
                // When the parent has no MIPS submission type, a second template id is added to
                // the count observation.
                if (!parentCcdWrap.mipsSubmissionType.HasValue)
                {
                    ValneVo.Add(ref idList, createIdentifier("2.16.840.1.113883.10.20.27.3.24"));
                }
                obsEntry_2.templateId = ValneVo.ToArray(idList);
                obsEntry_2.code = createCode("MSRAGG", "2.16.840.1.113883.5.4", "ActCode", "rate aggregation");
                INT intItem = new INT();
                // The split's total populationCount becomes the INT value of the count.
                intItem.value = statsCol_2.populationCount.ToString();
                obsEntry_2.value = new ANY[] { intItem };
                obsEntry_2.methodCode = new CE[] { createCodeE("COUNT", "2.16.840.1.113883.5.84", "ObservationMethod", "Count") };


                // Supplemental entries are written only when the split's statistics list is
                // non-empty.
                if (ValneVo.NotNullOrEmpty(statsCol_2.list))
                {
                    List<EnumTypes_CQM.StatsType> demogStatTypeList = null;
                    // The demographic kinds come only from a parent of type ccdWrapper_qrdaCat3.
                    // Otherwise the list stays null, every gender, ethnicity, race, payer and zip
                    // entry is skipped, and only strata are written.
                    if (parentCcdWrap != null && parentCcdWrap is ccdWrapper_qrdaCat3)
                    {
                        ccdWrapper_qrdaCat3 catThreeWrapp = (ccdWrapper_qrdaCat3)parentCcdWrap;
                        demogStatTypeList = catThreeWrapp.DemogStatTypeList;
                    }


                    // Each statistic yields at most one relationship. A continue leaves that
                    // statistic out entirely.
                    foreach (CQM.Stats stats in statsCol_2.list)
                    {
                        // These four values become the supplemental observation's template ids,
                        // code, value and references.
                        II[] arrFirstVal = null;
                        CD arrSecondVal = null;
                        ANY[] arrThirdVal = null;
                        POCD_MT000040Reference[] arrFourthVal = null;

                        if (stats.statsType.Equals(EnumTypes_CQM.StatsType.Stratification))
                        {
                            // A stratum without an index throws an Exception with no message,
                            // which ends the whole entry build.
                            if (!stats.index.HasValue)
                            { throw new Exception(); }

                            // Finds the first stratification condition in the measure's condition
                            // list, matched by portion type through the comparer.
                            DataCondition dataCond_find = new DataCondition();
                            dataCond_find.cqmPortionType = EnumTypes_CQM.MeasurePortion.Stratification;
                            DataCondition dataCond_2 = ValneVo.SearchList_GetFirstMatching<DataCondition>(dataCond_find, measureSettings.dataConditionList, DataCondition.CompareCqmPortionType());
                            if (dataCond_2 == null || dataCond_2.identColl == null || !ValneVo.NotNullOrEmpty(dataCond_2.identColl.list))
                            { throw new Exception(); }
                            // Selects that condition's identification for the current split. Its
                            // subColl holds one identification per stratum index.
                            CQM.Identification ident_find = new CQM.Identification(populationCriteriaSplitIndex, null);
                            CQM.Identification ident_2 = ValneVo.SearchList_GetFirstMatching<CQM.Identification>(ident_find, dataCond_2.identColl.list, CQM.Identification.CompareSplitIndex());
                            if (ident_2 == null || ident_2.subColl == null || !ValneVo.NotNullOrEmpty(ident_2.subColl.list))
                            { throw new Exception(); }
                            // The stratum index then picks the sub-identification. For split 1 and
                            // stats index 2, the code takes the split-1 identification and then
                            // the entry with index 2 in its subColl. Its identifierStr becomes the
                            // external observation id below.
                            CQM.Identification ident_2a = new CQM.Identification(stats.index.Value, null);
                            CQM.Identification ident_2a_2 = ValneVo.SearchList_GetFirstMatching<CQM.Identification>(ident_2a, ident_2.subColl.list, CQM.Identification.CompareSplitIndex());
                            if (ident_2a_2 == null || string.IsNullOrEmpty(ident_2a_2.identifierStr))
                            { throw new Exception(); }
                            List<CCD_SDTC.II> idList2 = null;
                            ValneVo.Add(ref idList2, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.4"));
                            if (!parentCcdWrap.MipsSubmissionType.HasValue)
                            {
                                ValneVo.Add(ref idList2, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.20"));
                            }
                            arrFirstVal = ValneVo.ToArray(idList2);
                            arrSecondVal = ccdWrapper.createCode("ASSERTION", "2.16.840.1.113883.5.4", "ActCode", "Assertion");
                            // A stratum's value carries no code: it is an OTH null flavor with the
                            // original text "Stratum".
                            CD obsValueVal = new CD();
                            obsValueVal.nullFlavor = "OTH";
                            obsValueVal.originalText = new ED();
                            obsValueVal.originalText.Text = new[] { "Stratum" };
                            arrThirdVal = new ANY[] { obsValueVal };
                            // Only strata get a reference array. The other kinds pass null for
                            // references.
                            POCD_MT000040Reference refVal = new POCD_MT000040Reference();
                            refVal.typeCode = x_ActRelationshipExternalReference.REFR;
                            arrFourthVal = new POCD_MT000040Reference[] { refVal };
                            POCD_MT000040ExternalObservation extObsEntryVal = new POCD_MT000040ExternalObservation();
                            refVal.Item = extObsEntryVal;
                            extObsEntryVal.classCode = "OBS";
                            extObsEntryVal.moodCode = "EVN";
                            extObsEntryVal.id = new II[] { ccdWrapper.createIdentifier(ident_2a_2.identifierStr) };
                        }
                        else if (stats.statsType.Equals(EnumTypes_CQM.StatsType.Gender))
                        {
                            // Gender is written only when the kind is enabled in the parent list
                            // and a target value is present.
                            if (demogStatTypeList == null || !demogStatTypeList.Contains(EnumTypes_CQM.StatsType.Gender))  
                            {
                                continue;
                            }
                            if (string.IsNullOrEmpty(stats.targetStrValue))
                            { continue; }
                            List<CCD_SDTC.II> idList2 = null;
                            ValneVo.Add(ref idList2, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.6", null, "2016-09-01"));
                            if (!parentCcdWrap.MipsSubmissionType.HasValue)
                            {
                                ValneVo.Add(ref idList2, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.21", null, "2016-11-01"));
                            }
                            arrFirstVal = ValneVo.ToArray(idList2);
                            arrSecondVal = ccdWrapper.createCode("76689-9", "2.16.840.1.113883.6.1", "LOINC", "Sex assigned at birth");
                            // The gender target string is used directly as the code with no
                            // lookup, unlike ethnicity and race.
                            arrThirdVal = new ANY[] { ccdWrapper.createCode(stats.targetStrValue, "2.16.840.1.113883.18.2", "AdministrativeSex", null) };
                        }
                        else if (stats.statsType.Equals(EnumTypes_CQM.StatsType.Ethnicity))
                        {
                            if (demogStatTypeList == null || !demogStatTypeList.Contains(EnumTypes_CQM.StatsType.Ethnicity))
                            {
                                continue;
                            }
                            if (string.IsNullOrEmpty(stats.targetStrValue))
                            { continue; }
                            // The ethnicity target is looked up by code in a sorted list. An
                            // unknown code skips the statistic, and a match supplies both the code
                            // and its display text.
                            SelectableItem item_find = new SelectableItem(stats.targetStrValue);
                            SelectableItem item = ValneVo.SearchList_GetFirstMatching( item_find, SelectableItem.getEthnicityCodeSortedList(), SelectableItem.CompareCode());
                            if (item == null)
                            { continue; }
                            List<CCD_SDTC.II> idList2 = null;
                            ValneVo.Add(ref idList2, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.7", null, "2016-09-01"));
                            if (!parentCcdWrap.MipsSubmissionType.HasValue)
                            {
                                ValneVo.Add(ref idList2, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.22", null, "2016-11-01"));
                            }
                            arrFirstVal = ValneVo.ToArray(idList2);
                            arrSecondVal = ccdWrapper.createCode("69490-1", "2.16.840.1.113883.6.1", "LOINC", "Ethnic Group");
                            arrThirdVal = new ANY[] { ccdWrapper.createCode(item.Code, "2.16.840.1.113883.6.238", "Race &amp; Ethnicity - CDC", item.Text) };
                        }
                        else if (stats.statsType.Equals(EnumTypes_CQM.StatsType.Race))
                        {
                            if (demogStatTypeList == null || !demogStatTypeList.Contains(EnumTypes_CQM.StatsType.Race))
                            {
                                continue;
                            }
                            if (string.IsNullOrEmpty(stats.targetStrValue))
                            { continue; }
                            SelectableItem item_find = new SelectableItem(stats.targetStrValue);
                            // Race works like ethnicity but uses the race code list. Unmatched
                            // codes are skipped the same way.
                            SelectableItem item = ValneVo.SearchList_GetFirstMatching(item_find, SelectableItem.getRaceCodeSortedList(), SelectableItem.CompareCode());
                            if (item == null)
                            { continue; }
                            List<CCD_SDTC.II> idList2 = null;
                            ValneVo.Add(ref idList2, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.8", null, "2016-09-01"));
                            if (!parentCcdWrap.MipsSubmissionType.HasValue)
                            {
                                ValneVo.Add(ref idList2, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.19", null, "2016-11-01"));
                            }
                            arrFirstVal = ValneVo.ToArray(idList2);
                            arrSecondVal = ccdWrapper.createCode("72826-1", "2.16.840.1.113883.6.1", "LOINC", "Race");
                            arrThirdVal = new ANY[] { ccdWrapper.createCode(item.Code, "2.16.840.1.113883.6.238", "Race &amp; Ethnicity - CDC", item.Text) };
                        }
                        else if (stats.statsType.Equals(EnumTypes_CQM.StatsType.Payer))
                        {
                            // Payer entries read no target value. Both template ids are added
                            // whatever the submission type, and the value is always an OTH
                            // null-flavor code with one translation of "D".
                            if (demogStatTypeList == null || !demogStatTypeList.Contains(EnumTypes_CQM.StatsType.Payer))
                            {
                                continue;
                            }
                            List<CCD_SDTC.II> idList2 = null;
                            ValneVo.Add(ref idList2, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.9", null, "2016-02-01"));
                            ValneVo.Add(ref idList2, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.18", null, "2018-05-01"));
                            arrFirstVal = ValneVo.ToArray(idList2);
                            arrSecondVal = ccdWrapper.createCode("48768-6", "2.16.840.1.113883.6.1", "LOINC", "Payment source");
                            CD arrThirdVal_1 = ccdWrapper.createCode(null, null, null, null, null, "OTH");
                            CD arrThirdVal_1_2 = ccdWrapper.createCode("D", "2.16.840.1.113883.3.249.12", "CMS Clinical Codes", "OTHER");
                            arrThirdVal_1.translation = new CD[] { arrThirdVal_1_2 };
                            arrThirdVal = new ANY[] { arrThirdVal_1 };
                        }
                        else if (stats.statsType.Equals(EnumTypes_CQM.StatsType.ZipCode))
                        {
                            // A zip code is written only when the kind is enabled, the parent has
                            // no MIPS submission type, and the target is non-empty. It carries a
                            // single template id.
                            if (demogStatTypeList == null || !demogStatTypeList.Contains(EnumTypes_CQM.StatsType.ZipCode) || parentCcdWrap.MipsSubmissionType.HasValue || string.IsNullOrEmpty(stats.targetStrValue))
                            {
                                continue;
                            }
                            arrFirstVal = new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.10", null, "2016-09-01") };
                            arrSecondVal = ccdWrapper.createCode("45401-7", "2.16.840.1.113883.6.1", "LOINC", "Zip Code");
                            // The zip code goes in as a string value, not a coded one.
                            arrThirdVal = new ANY[] { ccdWrapper.createString(stats.targetStrValue) };
                        }


                        // intItem gets a new INT here instead of having its value changed, so the
                        // split-level count already placed in obsEntry_2 keeps its number. A stats
                        // type that no branch above handles reaches this point with all four
                        // values still null.
                        intItem = new INT();
                        intItem.value = stats.populationCount.ToString();
                        // The id and effective time are passed as null. The helper appends its
                        // relationship to entryRelationshipList after the subject relationship
                        // created earlier, and the returned object is not used.
                        POCD_MT000040EntryRelationship entryRelaObj = createSupplementalDataElementEntryRelationship(ref entryRelationshipList, arrFirstVal, null, arrSecondVal, null, arrThirdVal, intItem, arrFourthVal);

                    }

                }



                // The collected relationships are attached to obsEntry_2, the count observation
                // for the split.
                obsEntry_2.entryRelationship = ValneVo.ToArray(entryRelationshipList);

                //now add source
                CQM.Identification ident_find_2 = new CQM.Identification(populationCriteriaSplitIndex, null);
                // The data condition's own identification for this split gives the source id. If
                // it is missing or has an empty identifierStr, a plain Exception is thrown after
                // the supplemental data has already been built.
                CQM.Identification ident_2_2 = ValneVo.SearchList_GetFirstMatching<CQM.Identification>(ident_find_2, dataCond.identColl.list, CQM.Identification.CompareSplitIndex());
                if (ident_2_2 == null || string.IsNullOrEmpty(ident_2_2.identifierStr))
                { throw new Exception(); }
                List<POCD_MT000040Reference> refList = null;
                POCD_MT000040Reference refItem = new POCD_MT000040Reference();
                ValneVo.Add(ref refList, refItem);
                refItem.typeCode = x_ActRelationshipExternalReference.REFR;
                POCD_MT000040ExternalObservation extObsEntry = new POCD_MT000040ExternalObservation();
                refItem.Item = extObsEntry;
                extObsEntry.classCode = "OBS";
                extObsEntry.moodCode = "EVN";
                extObsEntry.id = new II[] { ccdWrapper.createIdentifier(ident_2_2.identifierStr) };
                // The source reference goes on obsEntry_2, the count observation, not on the
                // assertion.
                obsEntry_2.reference = ValneVo.ToArray(refList);
                // The returned component is the same object that was appended to componentList
                // above.
                return componentEntry;
            }

            /// <summary>
            /// Appends one component relationship to entryRelationshipList and returns it. The
            /// relationship holds an observation built from the given template ids, id, code,
            /// effective time and value, plus a nested count observation holding intValue.
            /// </summary>
            protected override POCD_MT000040EntryRelationship createSupplementalDataElementEntryRelationship(ref List<POCD_MT000040EntryRelationship> entryRelationshipList,
                                                                             CCD_SDTC.II[] obsTemplateId, CCD_SDTC.II[] obsId, CCD_SDTC.CD obsCode, CCD_SDTC.IVL_TS obsEffectiveTime, CCD_SDTC.ANY[] obsValue, INT intValue, POCD_MT000040Reference[] reference)
            {
                POCD_MT000040EntryRelationship entryRelationship = new POCD_MT000040EntryRelationship();
                ValneVo.Add(ref entryRelationshipList, entryRelationship);
                // COMP marks this as a part of the enclosing observation, while the nested count
                // below uses SUBJ with inversion.
                entryRelationship.typeCode = x_ActRelationshipEntryRelationship.COMP;
                POCD_MT000040Observation obsEntry = new POCD_MT000040Observation();
                entryRelationship.Item = obsEntry;
                obsEntry.classCode = "OBS";
                obsEntry.moodCode = x_ActMoodDocumentObservation.EVN;
                // The caller's arrays and objects are assigned directly, so later changes to them
                // by the caller would show in this observation.
                obsEntry.templateId = obsTemplateId;
                obsEntry.id = obsId;
                obsEntry.code = obsCode;
                obsEntry.effectiveTime = obsEffectiveTime;
                obsEntry.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                obsEntry.value = obsValue;

                List<POCD_MT000040EntryRelationship> entryRelationshipList_2 = null;
                POCD_MT000040EntryRelationship entryRelationship_2 = new POCD_MT000040EntryRelationship();
                ValneVo.Add(ref entryRelationshipList_2, entryRelationship_2);
                entryRelationship_2.typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                entryRelationship_2.inversionIndSpecified = true;
                entryRelationship_2.inversionInd = true;
                POCD_MT000040Observation obsEntry_2 = new POCD_MT000040Observation();
                entryRelationship_2.Item = obsEntry_2;
                obsEntry_2.classCode = "OBS";
                obsEntry_2.moodCode = x_ActMoodDocumentObservation.EVN;
                // Both template ids are always written here, whereas the split-level count adds
                // its second id only when no MIPS submission type is set.
                obsEntry_2.templateId = new II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.3"), ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.27.3.24") };
                obsEntry_2.code = createCode("MSRAGG", "2.16.840.1.113883.5.4", "ActCode", "rate aggregation");
                // The caller passes a new INT for each statistic, so counts are not shared between
                // entries.
                obsEntry_2.value = new ANY[] { intValue };
                obsEntry_2.methodCode = new CE[] { createCodeE("COUNT", "2.16.840.1.113883.5.84", "ObservationMethod", "Count") };

                obsEntry.entryRelationship = ValneVo.ToArray(entryRelationshipList_2);

                // A null reference leaves the field unset. In this file only stratum entries pass
                // a reference.
                obsEntry.reference = reference;

                return entryRelationship;
            }
        }

        public partial class measureSection_qrdaCat3_MU3_AdvancingCareInformation : measureSection_qrdaCat3
        {
            /// <summary>
            /// Returns the section code string used for this section instead of the base class
            /// value.
            /// </summary>
            protected override string SectionCode { get { return "55186-1"; } }

            /// <summary>
            /// The parameterless constructor leaves the base class state at its defaults.
            /// </summary>
            public measureSection_qrdaCat3_MU3_AdvancingCareInformation() { }
            /// <summary>
            /// Passes the owning wrapper to the base constructor.
            /// </summary>
            public measureSection_qrdaCat3_MU3_AdvancingCareInformation (ccdWrapper parentCcdWrap) : base (parentCcdWrap) { }

            /// <summary>
            /// Returns two section template ids, the second with a fixed extension string,
            /// collected through the same null-started list helper.
            /// </summary>
            protected override II[] generateSectionHeader_templateId()
            {
                List<II> idList = null;
                ValneVo.Add( ref idList, createIdentifier("2.16.840.1.113883.10.20.24.2.2"));
                ValneVo.Add( ref idList, createIdentifier("2.16.840.1.113883.10.20.27.2.5", null, "2016-09-01"));
                return ValneVo.ToArray(idList);
            }
        }

    }

}
