/*
 * Builds the CDA observation tree that reports one measure population's results: a measure data
 * observation holding an aggregate count, one nested observation per stratum or demographic value
 * with its own count, and a reference to the population's identifier. createMeasureDataComponent
 * produces that tree and calls createSupplementalDataElementEntryRelationship once for each
 * breakdown item it keeps. Whether parentCcdWrap.MipsSubmissionType has a value is read
 * throughout, and it changes template ids, code systems and which breakdowns appear.
 * measureSection_qrdaCat3_CuresAct_2022 inherits this logic. It overrides init so that only
 * MeaningfulUse standards become entries, and it supplies its own section and measure template
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Resources;

using normeto.opti.utilities;

namespace normeto.libs {
    public partial class ccdWrapper : Wrapper {
        #region measureSection_qrdaCat3_MU3_2016

        public partial class measureSection_qrdaCat3_MU3_2016 : measureSection_qrdaCat3 {
            //For populationCriteriaIndex < 0, return null
            protected virtual CCD_SDTC.POCD_MT000040Component4 createMeasureDataComponent(ref List<CCD_SDTC.POCD_MT000040Component4> componentList, CCD_SDTC.ANY[] obsValue, CQM.ClinicalQualityMeasureSpec measureSettings, CQM.DataCondition dataCond, Int32 populationCriteriaSplitIndex) {
                // The guards run before anything is created, so a null return leaves componentList
                // unchanged. Any non-null result has already been appended to componentList, and
                // the caller gets the same object back.
                if (!NORMETOArray.NotNullOrEmpty(obsValue)
                    || measureSettings == null
                    || dataCond == null
                    || dataCond.identColl == null
                    || !ValneVo.NotNullOrEmpty(dataCond.identColl.list)
                    || populationCriteriaSplitIndex < 0)
                    return null;

                // This is a probe object that carries only the key. The comparer matches on
                // splitIndex alone, so its other fields are never read.
                var popStatsColl = new CQM.StatsCollection();
                popStatsColl.splitIndex = populationCriteriaSplitIndex;

                // Finds the statistics for this population criterion, for example the collection
                // whose splitIndex is 0 when populationCriteriaSplitIndex is 0. If none matches,
                // the method still returns null with nothing appended.
                var popStats = ValneVo.SearchList_GetFirstMatching(popStatsColl, dataCond.statsCollSplitIndexSortedList, CQM.StatsCollection.CompareSplitIndex());
                if(popStats == null)
                    return null;

                var dataComponent = new CCD_SDTC.POCD_MT000040Component4();
                // The component joins componentList before it is filled. If an exception is thrown
                // further down, for example during the stratum lookups or the population
                // identifier check, the partly built component remains in the caller's list.
                ValneVo.Add(ref componentList, dataComponent);

                var dataObs = new CCD_SDTC.POCD_MT000040Observation();
                dataComponent.Item = dataObs;
                dataObs.classCode = "OBS";
                dataObs.moodCode = CCD_SDTC.x_ActMoodDocumentObservation.EVN;

                List<CCD_SDTC.II> templateIdList = null;
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.27.3.5", null, "2016-09-01"));
                // The second template id gets a different version depending on whether
                // MipsSubmissionType has a value. The root stays the same.
                if( !parentCcdWrap.mipsSubmissionType.HasValue )
                    ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.27.3.16", null, "2016-11-01"));
                else
                    ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.27.3.16", null, "2019-05-01"));
                dataObs.templateId = ValneVo.ToArray(templateIdList);

                dataObs.code = createCode("ASSERTION", "2.16.840.1.113883.5.4", "ActCode", "Assertion");
                dataObs.statusCode = createStatusCode(entryStatus.Completed);
                // obsValue is assigned as given. The guard above only ensured that it is
                // non-empty.
                dataObs.value = obsValue;

                // Starts as null and is filled through ValneVo.Add by reference. The
                // aggregate-count relationship always comes first, followed by one relationship
                // per breakdown item kept.
                List<CCD_SDTC.POCD_MT000040EntryRelationship> entryRelationshipList = null;
                //Supplemental data elements
                {
                    CCD_SDTC.POCD_MT000040EntryRelationship entryRelationship = new CCD_SDTC.POCD_MT000040EntryRelationship();
                    ValneVo.Add(ref entryRelationshipList, entryRelationship);
                    entryRelationship.typeCode = CCD_SDTC.x_ActRelationshipEntryRelationship.SUBJ;
                    entryRelationship.inversionIndSpecified = true;
                    // The aggregate relationship is SUBJ with inversionInd set, whereas each
                    // breakdown item is later wrapped as COMP by
                    // createSupplementalDataElementEntryRelationship.
                    entryRelationship.inversionInd = true; //For "Supplemental Data Element" tempalate, inversionInd is required

                    CCD_SDTC.POCD_MT000040Observation entryObs = new CCD_SDTC.POCD_MT000040Observation();
                    entryRelationship.Item = entryObs;
                    entryObs.classCode = "OBS";
                    entryObs.moodCode = CCD_SDTC.x_ActMoodDocumentObservation.EVN;

                    // The variable is reset so that the aggregate observation's template ids start
                    // from an empty list. When MipsSubmissionType has a value, only the first id
                    // is added.
                    templateIdList = null;
                    ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.27.3.3"));
                    if( !parentCcdWrap.mipsSubmissionType.HasValue )
                        ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.27.3.24"));
                    entryObs.templateId = ValneVo.ToArray(templateIdList);

                    entryObs.code = createCode("MSRAGG", codeSystem: "2.16.840.1.113883.5.4", codeSystemName: "ActCode", displayName: "rate aggregation");

                    CCD_SDTC.INT intValue = new CCD_SDTC.INT();
                    // The count is written as decimal text. A populationCount of 42 becomes the
                    // INT value "42".
                    intValue.value = popStats.populationCount.ToString();
                    entryObs.value = new CCD_SDTC.ANY[] { intValue };

                    entryObs.methodCode = new CCD_SDTC.CE[] {
                        createCodeE("COUNT", codeSystem: "2.16.840.1.113883.5.84", codeSystemName: "ObservationMethod", displayName: "Count")
                    };

                    // If popStats.list is empty, the observation carries only the aggregate count
                    // and no breakdown relationships.
                    if (ValneVo.NotNullOrEmpty(popStats.list)) {
                        List<CQM.EnumTypes_CQM.StatsType> reqStatsType = null;
                        var qrdaCat3Wrap = parentCcdWrap as ccdWrapper_qrdaCat3;
                        if (qrdaCat3Wrap != null) {
                            // reqStatsType stays null unless the parent wrapper is a
                            // ccdWrapper_qrdaCat3. Its list decides which demographic kinds
                            // (gender, ethnicity, race, payer, zip code) are reported.
                            // Stratification does not consult it.
                            reqStatsType = qrdaCat3Wrap.DemogStatTypeList;
                        }
                        foreach (var stats in popStats.list) {
                            // Each branch fills these four locals. A continue skips the item
                            // entirely, so no entry relationship is created for it.
                            CCD_SDTC.II[] templateIds = null;
                            CCD_SDTC.CD supplDataElementCode = null;
                            CCD_SDTC.ANY[] suppDataElementVal = null;
                            CCD_SDTC.POCD_MT000040Reference[] reference = null;

                            if (stats.statsType.Equals(CQM.EnumTypes_CQM.StatsType.Stratification)) {
                                // Stratification is treated as mandatory. A missing index or any
                                // missing link in the lookup chain below throws instead of
                                // skipping the item.
                                if (!stats.index.HasValue) throw new Exception();
                                var patRaceCollDataCond = new CQM.DataCondition();
                                patRaceCollDataCond.cqmPortionType = CQM.EnumTypes_CQM.MeasurePortion.Stratification;
                                // First step of a three-level lookup: find the measure's data
                                // condition whose portion type is Stratification.
                                var patRaceCollDataCond2 = ValneVo.SearchList_GetFirstMatching(patRaceCollDataCond, measureSettings.dataConditionList, CQM.DataCondition.CompareCqmPortionType());
                                if (patRaceCollDataCond2 == null || patRaceCollDataCond2.identColl == null || !ValneVo.NotNullOrEmpty(patRaceCollDataCond2.identColl.list)) throw new Exception();

                                CQM.Identification identSearch = new CQM.Identification(populationCriteriaSplitIndex, null);
                                // Second step: inside that condition, find the identification with
                                // the same split index as this population. With
                                // populationCriteriaSplitIndex 0 and stats.index 2, this selects
                                // the entry for population 0.
                                var patRaceCollDataSubCond = ValneVo.SearchList_GetFirstMatching(identSearch, patRaceCollDataCond2.identColl.list, CQM.Identification.CompareSplitIndex());
                                if (patRaceCollDataSubCond == null || patRaceCollDataSubCond.subColl == null || !ValneVo.NotNullOrEmpty(patRaceCollDataSubCond.subColl.list)) throw new Exception();
                                identSearch = new CQM.Identification(stats.index.Value, null);
                                // Third step: within that entry's sub-collection, stats.index
                                // picks the stratum. With index 2 the result is the
                                // sub-identification whose split index is 2, and its identifierStr
                                // becomes the reference id below.
                                var raceDataSubCond = ValneVo.SearchList_GetFirstMatching(identSearch, patRaceCollDataSubCond.subColl.list, CQM.Identification.CompareSplitIndex());
                                if (raceDataSubCond == null || string.IsNullOrEmpty(raceDataSubCond.identifierStr)) throw new Exception();

                                //createSupplementalDataElementEntryRelationship
                                {
                                    List<CCD_SDTC.II> supplDataElementTemplateIds = null;
                                    ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.27.3.4")); //"Stratification"
                                    // Only the Stratification branch reads MipsSubmissionType with
                                    // this casing. The other checks in this method read the same
                                    // member name too.
                                    if( !parentCcdWrap.MipsSubmissionType.HasValue )
                                        ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.27.3.20"));
                                    templateIds = ValneVo.ToArray(supplDataElementTemplateIds);
                                    
                                    supplDataElementCode = createCode("ASSERTION", "2.16.840.1.113883.5.4", "ActCode", "Assertion");
                                    //value
                                    {
                                        var cdVal = new CCD_SDTC.CD();
                                        // The stratum value has no coded meaning here. It is sent
                                        // as nullFlavor "OTH" with the original text "Stratum",
                                        // and the actual stratum is identified through the
                                        // reference.
                                        cdVal.nullFlavor = "OTH";

                                        cdVal.originalText = new CCD_SDTC.ED();
                                        cdVal.originalText.Text = new string[] { "Stratum" };

                                        suppDataElementVal = new CCD_SDTC.ANY[] { cdVal };
                                    }

                                    //reference
                                    {
                                        // An external observation reference links this count to
                                        // the stratum's identifier. Only the Stratification branch
                                        // sets reference, so for every other kind it stays null.
                                        var popRefPm = new CCD_SDTC.POCD_MT000040Reference();
                                        popRefPm.typeCode = CCD_SDTC.x_ActRelationshipExternalReference.REFR;
                                        reference = new CCD_SDTC.POCD_MT000040Reference[] { popRefPm };
                                        var popObsExt = new CCD_SDTC.POCD_MT000040ExternalObservation();
                                        popRefPm.Item = popObsExt;
                                        popObsExt.classCode = "OBS";
                                        popObsExt.moodCode = "EVN";

                                        popObsExt.id = new CCD_SDTC.II[] { createIdentifier(raceDataSubCond.identifierStr) };
                                    }
                                }
                            }

                            else if (stats.statsType.Equals(CQM.EnumTypes_CQM.StatsType.Gender)) {
                                // The item is skipped when Gender is not requested or when no
                                // value is present. Otherwise targetStrValue is used as the code
                                // directly, with no lookup.
                                if (!ValneVo.Contains(reqStatsType, CQM.EnumTypes_CQM.StatsType.Gender) || string.IsNullOrEmpty(stats.targetStrValue))
                                    continue;

                                var supplDataElementTemplateIds = new List<CCD_SDTC.II>();
                                ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.27.3.6", null, "2016-09-01"));
                                if( !parentCcdWrap.MipsSubmissionType.HasValue )
                                    ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.27.3.21", null, "2016-11-01"));
                                templateIds = ValneVo.ToArray(supplDataElementTemplateIds);

                                supplDataElementCode = createCode("76689-9", "2.16.840.1.113883.6.1", "LOINC", "Sex assigned at birth");

                                suppDataElementVal = new CCD_SDTC.ANY[] { createCode(stats.targetStrValue, "2.16.840.1.113883.18.2", "AdministrativeSex", null) };
                            }
                            else if (stats.statsType.Equals(CQM.EnumTypes_CQM.StatsType.Ethnicity)) {
                                // Ethnicity, race and payer are skipped in three cases: the kind
                                // is not requested, the value is empty, or the value is not found
                                // in the matching code list.
                                if (!ValneVo.Contains(reqStatsType, CQM.EnumTypes_CQM.StatsType.Ethnicity) || string.IsNullOrEmpty(stats.targetStrValue))
                                    continue;

                                SelectableItem ethItemSearch = new SelectableItem(stats.targetStrValue);
                                // The probe carries only the code. CompareCode matches entries by
                                // code, so the display text comes from the found list item.
                                SelectableItem ethItem = ValneVo.SearchList_GetFirstMatching(ethItemSearch, SelectableItem.getEthnicityCodeSortedList(), SelectableItem.CompareCode());
                                if (ethItem == null)
                                    continue;

                                var supplDataElementTemplateIds = new List<CCD_SDTC.II>();
                                ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.27.3.7", null, "2016-09-01"));
                                if( !parentCcdWrap.MipsSubmissionType.HasValue )
                                    ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.27.3.22", null, "2016-11-01"));
                                templateIds = ValneVo.ToArray(supplDataElementTemplateIds);

                                supplDataElementCode = createCode("69490-1", "2.16.840.1.113883.6.1", "LOINC", "Ethnic Group");

                                // Both code and display name come from the list entry rather than
                                // from targetStrValue.
                                suppDataElementVal = new CCD_SDTC.ANY[] { createCode(ethItem.Code, "2.16.840.1.113883.6.238", "Race &amp; Ethnicity - CDC", ethItem.Text) };
                            }
                            else if (stats.statsType.Equals(CQM.EnumTypes_CQM.StatsType.Race)) {
                                if (!ValneVo.Contains(reqStatsType, CQM.EnumTypes_CQM.StatsType.Race) || string.IsNullOrEmpty(stats.targetStrValue))
                                    continue;

                                SelectableItem raceItemSearch = new SelectableItem(stats.targetStrValue);
                                // Same lookup pattern as ethnicity, but against the race code
                                // list.
                                SelectableItem raceItem = ValneVo.SearchList_GetFirstMatching(raceItemSearch, SelectableItem.getRaceCodeSortedList(), SelectableItem.CompareCode());
                                if (raceItem == null)
                                    continue;
                                
                                var supplDataElementTemplateIds = new List<CCD_SDTC.II>();
                                ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.27.3.8", null, "2016-09-01"));
                                if( !parentCcdWrap.MipsSubmissionType.HasValue )
                                    ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.27.3.19", null, "2016-11-01"));
                                templateIds = ValneVo.ToArray(supplDataElementTemplateIds);

                                supplDataElementCode = createCode("72826-1", "2.16.840.1.113883.6.1", "LOINC", "Race");

                                suppDataElementVal = new CCD_SDTC.ANY[] { createCode(raceItem.Code, "2.16.840.1.113883.6.238", "Race &amp; Ethnicity - CDC", raceItem.Text) };
                            }
                            else if (stats.statsType.Equals(CQM.EnumTypes_CQM.StatsType.Payer)) {
                                if (!ValneVo.Contains(reqStatsType, CQM.EnumTypes_CQM.StatsType.Payer) || string.IsNullOrEmpty(stats.targetStrValue))
                                    continue;

                                SelectableItem payerItemSearch = new SelectableItem(stats.targetStrValue);
                                SelectableItem payerItem = null;

                                // The submission type picks the code list. A code valid in one
                                // list may be missing from the other, and the item is then
                                // skipped.
                                if (!parentCcdWrap.MipsSubmissionType.HasValue)
                                    payerItem = ValneVo.SearchList_GetFirstMatching(payerItemSearch, SelectableItem.getPayerTypeCodeSortedList(), SelectableItem.CompareCode());
                                else 
                                    payerItem = ValneVo.SearchList_GetFirstMatching(payerItemSearch, SelectableItem.getCmsPayerGroupingCodeSortedList(), SelectableItem.CompareCode());

                                if (payerItem == null)
                                    continue;

                                var supplDataElementTemplateIds = new List<CCD_SDTC.II>();
                                ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.27.3.9", null, "2016-02-01"));
                                // Without MipsSubmissionType, three template ids are added. With
                                // it, only two are added, and the second carries a different
                                // version.
                                if( !parentCcdWrap.MipsSubmissionType.HasValue ) {
                                    ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.27.3.18", null, "2016-11-01"));
                                    ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.24.3.55"));
                                }
                                else {
                                    ValneVo.Add(ref supplDataElementTemplateIds, createIdentifier("2.16.840.1.113883.10.20.27.3.18", null, "2018-05-01"));
                                }
                                templateIds = ValneVo.ToArray(supplDataElementTemplateIds);

                                supplDataElementCode = createCode("48768-6", "2.16.840.1.113883.6.1", "LOINC", "Payment source");

                                // Without MipsSubmissionType, the payer code is sent directly.
                                // With it, an empty code carrying nullFlavor "OTH" wraps the payer
                                // code as its single translation.
                                if (!parentCcdWrap.MipsSubmissionType.HasValue)
                                    suppDataElementVal = new CCD_SDTC.ANY[] { createCode(stats.targetStrValue, "2.16.840.1.113883.3.221.5", "Source of Payment Typology", payerItem.Text) };
                                else {
                                    var untypedCode = createCode(null, null, null, null, null, "OTH");
                                    var cmsCode = createCode(stats.targetStrValue, "2.16.840.1.113883.3.249.12", "CMS Clinical Codes", payerItem.Text);
                                    untypedCode.translation = new CCD_SDTC.CD[] {cmsCode};
                                    suppDataElementVal = new CCD_SDTC.ANY[] { untypedCode };
                                }

                            }
                            else if (stats.statsType.Equals(CQM.EnumTypes_CQM.StatsType.ZipCode)) {
                                // Zip code is never reported when MipsSubmissionType has a value,
                                // even if it is requested.
                                if (!ValneVo.Contains(reqStatsType, CQM.EnumTypes_CQM.StatsType.ZipCode)
                                    || parentCcdWrap.MipsSubmissionType.HasValue
                                    || string.IsNullOrEmpty(stats.targetStrValue))
                                    continue;

                                templateIds = new CCD_SDTC.II[] { createIdentifier("2.16.840.1.113883.10.20.27.3.10", null, "2016-09-01") };
                                supplDataElementCode = createCode("45401-7", "2.16.840.1.113883.6.1", "LOINC", "Zip Code");

                                // The zip code is sent as a plain string value, not a coded value.
                                suppDataElementVal = new CCD_SDTC.ANY[] { createString(stats.targetStrValue) };
                            }

                            // A new INT is made on each pass. The aggregate observation keeps its
                            // own object, and each breakdown gets its own count, for example "7"
                            // for a stratum with populationCount 7.
                            intValue = new CCD_SDTC.INT();
                            intValue.value = stats.populationCount.ToString();
                            // Adds one COMP relationship to entryRelationshipList. The observation
                            // id and effective time are passed as null.
                            createSupplementalDataElementEntryRelationship(ref entryRelationshipList, templateIds, null, supplDataElementCode, null, suppDataElementVal, intValue, reference);
                        }
                    }
                }
                // The aggregate and breakdown relationships are attached together only after the
                // loop has finished.
                dataObs.entryRelationship = ValneVo.ToArray(entryRelationshipList);

                //reference QDM
                {
                    var popSearch = new CQM.Identification(populationCriteriaSplitIndex, null);
                    // The population identifier is looked up by split index among dataCond's
                    // identifications. The entry check at the top guaranteed that this list is
                    // non-empty, but not that it contains a match.
                    var pop = ValneVo.SearchList_GetFirstMatching(popSearch, dataCond.identColl.list, CQM.Identification.CompareSplitIndex());
                    if (pop == null || string.IsNullOrEmpty(pop.identifierStr))
                        throw new Exception();

                    List<CCD_SDTC.POCD_MT000040Reference> refQDMList = null;
                    {
                        var refQDM = new CCD_SDTC.POCD_MT000040Reference();
                        ValneVo.Add(ref refQDMList, refQDM);
                        refQDM.typeCode = CCD_SDTC.x_ActRelationshipExternalReference.REFR;
                        var refQDMObs = new CCD_SDTC.POCD_MT000040ExternalObservation();
                        refQDM.Item = refQDMObs;
                        refQDMObs.classCode = "OBS";
                        refQDMObs.moodCode = "EVN";
                        // The measure data observation points to its population through this
                        // single external observation id.
                        refQDMObs.id = new CCD_SDTC.II[] { createIdentifier(pop.identifierStr) };
                    }
                    dataObs.reference = ValneVo.ToArray(refQDMList);
                }

                return dataComponent;
            }
            protected virtual CCD_SDTC.POCD_MT000040EntryRelationship createSupplementalDataElementEntryRelationship(ref List<CCD_SDTC.POCD_MT000040EntryRelationship> entryRelationshipList, CCD_SDTC.II[] obsTemplateId, CCD_SDTC.II[] obsId, CCD_SDTC.CD obsCode, CCD_SDTC.IVL_TS obsEffectiveTime, CCD_SDTC.ANY[] obsValue, CCD_SDTC.INT intValue, CCD_SDTC.POCD_MT000040Reference[] reference) {
                // Builds one breakdown observation, appends its COMP relationship to the caller's
                // list, and returns it. The count goes into a nested SUBJ observation with
                // inversionInd set.
                var entryRelationship = new CCD_SDTC.POCD_MT000040EntryRelationship();
                ValneVo.Add(ref entryRelationshipList, entryRelationship);
                entryRelationship.typeCode = CCD_SDTC.x_ActRelationshipEntryRelationship.COMP;

                var obs = new CCD_SDTC.POCD_MT000040Observation();
                entryRelationship.Item = obs;
                obs.classCode = "OBS";
                obs.moodCode = CCD_SDTC.x_ActMoodDocumentObservation.EVN;
                // The parameters are assigned as given. Passing null leaves the corresponding
                // element unset.
                obs.templateId = obsTemplateId;
                obs.id = obsId;
                obs.code = obsCode;
                obs.effectiveTime = obsEffectiveTime;
                obs.statusCode = createStatusCode(entryStatus.Completed);
                obs.value = obsValue;
                {
                    List<CCD_SDTC.POCD_MT000040EntryRelationship> subEntryRelationshipList = null;
                    CCD_SDTC.POCD_MT000040EntryRelationship subEntryRelationship = new CCD_SDTC.POCD_MT000040EntryRelationship();
                    ValneVo.Add(ref subEntryRelationshipList, subEntryRelationship);
                    subEntryRelationship.typeCode = CCD_SDTC.x_ActRelationshipEntryRelationship.SUBJ;
                    subEntryRelationship.inversionIndSpecified = true;
                    subEntryRelationship.inversionInd = true; //For Results Entry Template requirements Supplemental Data Element template, inversionInd is required

                    CCD_SDTC.POCD_MT000040Observation subEntryObs = new CCD_SDTC.POCD_MT000040Observation();
                    subEntryRelationship.Item = subEntryObs;
                    subEntryObs.classCode = "OBS";
                    subEntryObs.moodCode = CCD_SDTC.x_ActMoodDocumentObservation.EVN;
                    // Both template ids are always set here, whatever the submission type.
                    subEntryObs.templateId = new CCD_SDTC.II[] { createIdentifier("2.16.840.1.113883.10.20.27.3.3"), createIdentifier("2.16.840.1.113883.10.20.27.3.24") };
                    subEntryObs.code = createCode("MSRAGG", codeSystem: "2.16.840.1.113883.5.4", codeSystemName: "ActCode", displayName: "rate aggregation");
                    
                    // The INT object from the caller is placed into the array itself.
                    subEntryObs.value = new CCD_SDTC.ANY[] { intValue };
                    subEntryObs.methodCode = new CCD_SDTC.CE[] {
                        createCodeE("COUNT", codeSystem: "2.16.840.1.113883.5.84", codeSystemName: "ObservationMethod", displayName: "Count")
                    };
                    obs.entryRelationship = ValneVo.ToArray(subEntryRelationshipList);
                    // Only stratification items pass a reference. For the others, obs.reference
                    // stays null.
                    obs.reference = reference;
                }
                return entryRelationship;
            }
        }

        #endregion

        #region measureSection_qrdaCat3_CuresAct_2022

        public partial class measureSection_qrdaCat3_CuresAct_2022 : measureSection_qrdaCat3_MU3_2016 {
            /// <summary>
            /// The parameterless constructor does not pass a parent wrapper to the base class.
            /// </summary>
            public measureSection_qrdaCat3_CuresAct_2022() { }

            /// <summary>
            /// parentCcdWrap goes to the base class. The inherited measure data code reads its
            /// MipsSubmissionType.
            /// </summary>
            public measureSection_qrdaCat3_CuresAct_2022(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }

            public override void init(CQM.Calculator_Task.CalculationResult calcResult) {
                // calcResult is stored before the null checks. An early return still keeps it, but
                // then neither entryCount nor initSection is updated.
                this.calcResult = calcResult;

                List<CCD_SDTC.POCD_MT000040Entry> entryList = null;
                if (calcResult == null || calcResult.StandColl == null || !ValneVo.NotNullOrEmpty(calcResult.StandColl.list))
                    return;

                foreach (var stand in calcResult.StandColl.list) {
                    // Only the QDM (Meaningful Use: eCQM and CQM) standard is reported. Others are skipped without an entry.
                    if (!stand.stand.HasValue || !stand.stand.Value.Equals(CQM.EnumTypes_CQM.CqmStandard.MeaningfulUse))
                        continue;

                    // For each reported standard, one reporting parameter entry comes first,
                    // followed by one measure entry per measure setting. One MeaningfulUse
                    // standard with three measures gives four entries.
                    ValneVo.Add(ref entryList, createReportingParameterEntry(stand));
                    // measureSettingsColl and its list are read without checks, so every
                    // MeaningfulUse standard must carry both.
                    for (Int32 i = 0; i < stand.measureSettingsColl.list.Count; ++i) {
                        CQM.ClinicalQualityMeasureSpec measureSettings = stand.measureSettingsColl.list[i];
                        ValneVo.Add(ref entryList, createMeasureEntry(measureSettings));
                    }
                }
                
                // entryList is still null when no standard qualifies. The count and initSection
                // receive that null list.
                this.entryCount = ValneVo.getCount(entryList);
                initSection(entryList);
            }
                        
            protected override CCD_SDTC.II[] generateSectionHeader_templateId() {
                List<CCD_SDTC.II> templateIdList = null;
                // The section header lists these three template ids in the order they are added.
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.27.2.1", null, "2017-06-01"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.2.2"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.27.2.3", null, "2019-05-01"));
                return ValneVo.ToArray(templateIdList);
            }

            protected override CCD_SDTC.II[] measureEntry_templateId() {
                List<CCD_SDTC.II> templateIdList = null;
                // The measure entry's three template ids are added in this order, and the first
                // has no version.
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.98", null, null));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.27.3.1", null, "2016-09-01"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.27.3.17", null, "2019-05-01"));
                return ValneVo.ToArray(templateIdList);
            }
        }

        #endregion
    }
}
