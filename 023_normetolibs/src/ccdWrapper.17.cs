/*
 * Overrides parts of the 2018 patient data section so the 2019 version writes its own template
 * identifiers and result values. Most overrides build and return a new list of template
 * identifiers on each call. The two result methods each build a referring entry relationship
 * around a child observation. That child gets a template id, a fresh unique id, the entry's code,
 * a completed status and a start time. Its value comes from the data wrapper itself or from
 * related wrappers looked up by data type in dataWrapListDataTypeIdSorted, and the relationship is
 * attached only when at least one value item was produced.
 */
using CCD_SDTC;
using VelteRix;
using normeto.opti.utilities;
using CqmDataWrapper = normeto.libs.CQM.DataWrapper;

namespace normeto.libs
{
    public partial class ccdWrapper
    {
        public partial class patientDataSection_AOAMORE_2019 : patientDataSection_AOAMORE_2018
        {

            protected override void diagnosticStudyPerformed_setResult(ref System.Collections.Generic.List<POCD_MT000040EntryRelationship> entryRelationshipList, POCD_MT000040Observation observation, CQM.DataWrapper dataWrap)
            {
                #region DataType-specific Value
                //Set default
                CD valueVal = new CD();
                // The passed observation gets a CD with nullFlavor NA before any branch runs, so
                // it carries a value even when no relationship is added. The values chosen below
                // go to the new child observation, not to this one.
                valueVal.nullFlavor = "NA";

                //CQL (all DataTypes)
                observation.value = new ANY[] { valueVal }; //init with default value [CD: nullFlavor = "NA"]



                /////////////////////////////////////////////////////
                //
                //Diagnostic Study: Performed (2.16.840.1.113883.10.20.22.4.2)
                //
                ////////////////////////////////////////////////////
                //entryRelationship.template/templateId	must
                //entryRelationship.id	must
                //entryRelationship.code	must
                //entryRelationship.statusCode	must
                //entryRelationship.effectiveTime	must
                //entryRelationship.value must


                POCD_MT000040EntryRelationship entryRelationship = new POCD_MT000040EntryRelationship();
                // REFR marks the new relationship as a reference from the passed observation. It
                // is built in full first and appended to entryRelationshipList at the end only if
                // a value item was produced.
                entryRelationship.typeCode = x_ActRelationshipEntryRelationship.REFR;

                POCD_MT000040Observation observationItem = new POCD_MT000040Observation();
                entryRelationship.Item = observationItem;
                observationItem.classCode = "OBS";
                observationItem.moodCode = x_ActMoodDocumentObservation.EVN;

                // The child observation has one template id, a unique id created on each call, the
                // same code as the data wrapper, and a completed status.
                observationItem.templateId = new II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.2", null, "2015-08-01") };
                observationItem.id = new II[] { createUniqueId() };
                observationItem.code = createCodeD(dataWrap.Code);
                observationItem.statusCode = createStatusCode(entryStatus.Completed);
                observationItem.effectiveTime = new IVL_TS();
                // Only the value string of the start-date timestamp is copied into the interval,
                // and no end time is set.
                observationItem.effectiveTime.value = parentCcdWrap.createTimestamp(dataWrap.startDate).value;

                System.Collections.Generic.List<ANY> valueItems = null;
                // An explicit value code with non-empty text wins over every data-type rule below.
                // Its code system, description and nullFlavor are passed to createCode unchanged.
                // The branches after this one read dataType through .Value, so reaching them needs
                // dataType to be set.
                if (dataWrap.ValueCode != null && !string.IsNullOrEmpty(dataWrap.ValueCode.CodeStr))
                {
                    CD valueCode = createCode(dataWrap.ValueCode.CodeStr, dataWrap.ValueCode.CodeSystem, null, dataWrap.ValueCode.Description, null, dataWrap.ValueCode.nullFlavor);
                    ValneVo.Add(ref valueItems, valueCode);
                }
                else if (dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.Result))
                {

                    // For a Result entry, a throwaway wrapper with only dataType set serves as the
                    // search key into the related list, first for ResultPositive and then for
                    // ResultNegative.
                    var temp = new CqmDataWrapper();
                    temp.dataType = CQM.EnumTypes_CQM.DataType.ResultPositive;

                    CqmDataWrapper resultPositive = BasicUtilities.SafeCast<CqmDataWrapper>(ValneVo.SearchList_GetFirstMatching(temp, dataWrap.dataWrapListDataTypeIdSorted, CqmDataWrapper.CompareDataType()));

                    temp = new CqmDataWrapper();
                    temp.dataType = CQM.EnumTypes_CQM.DataType.ResultNegative;

                    CqmDataWrapper resultNegative = BasicUtilities.SafeCast<CqmDataWrapper>(ValneVo.SearchList_GetFirstMatching(temp, dataWrap.dataWrapListDataTypeIdSorted, CqmDataWrapper.CompareDataType()));

                    CD coded = null;

                    // A positive result code is preferred over a negative one, and a wrapper
                    // counts only if it has a Code. Example: with only a coded ResultNegative
                    // wrapper present, that negative code is used; with neither, the value is a
                    // code built with only nullFlavor UNK.
                    if (resultPositive != null && resultPositive.Code != null) coded = createCode(resultPositive.Code.CodeStr, resultPositive.Code.CodeSystem, null, resultPositive.Code.Description, null, resultPositive.Code.nullFlavor);
                    else if (resultNegative != null && resultNegative.Code != null) coded = createCode(resultNegative.Code.CodeStr, resultNegative.Code.CodeSystem, null, resultNegative.Code.Description, null, resultNegative.Code.nullFlavor);
                    else coded = createCode(null, null, null, null, null, "UNK");

                    ValneVo.Add(ref valueItems, coded);

                }
                else if (dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.EncounterEmergency) || dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.EncounterInpatient))
                {
                    // For emergency or inpatient encounters, a non-negated entry reports its
                    // numeric value as a physical quantity, while a negated one gets a CD with
                    // nullFlavor UNK.
                    if (!dataWrap.negation)
                    {
                        PQ pq = new PQ();
                        if (dataWrap.numericValue != null && dataWrap.numericValue.DecimalValue.HasValue)
                        {
                            // Example: DecimalValue 3 with Unit "d" gives a PQ with value "3" and
                            // unit "d". An empty unit leaves the PQ unit unset, and a missing
                            // number gives a PQ with nullFlavor NA.
                            pq.value = dataWrap.numericValue.DecimalValue.Value.ToString();

                            if (!string.IsNullOrEmpty(dataWrap.numericValue.Unit)) pq.unit = dataWrap.numericValue.Unit;
                        }
                        else pq.nullFlavor = "NA";

                        ValneVo.Add(ref valueItems, pq);
                    }
                    else
                    {
                        CD cdUNK = new CD();
                        cdUNK.nullFlavor = "UNK";
                        ValneVo.Add(ref valueItems, cdUNK);
                    }
                }
                else if (dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.DiagnosisActive) || dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.DiagnosisResolved))
                {
                    if (!dataWrap.negation)
                    {
                        // For active or resolved diagnoses, the matching companion data type is
                        // searched. DiagnosisActive maps to DiagnosisActiveQDM and
                        // DiagnosisResolved maps to DiagnosisResolvedQDM.
                        var temp = new CqmDataWrapper();
                        temp.dataType = CQM.EnumTypes_CQM.DataType.DiagnosisActiveQDM;

                        if (dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.DiagnosisResolved)) temp.dataType = CQM.EnumTypes_CQM.DataType.DiagnosisResolvedQDM;

                        CqmDataWrapper qdmDX = BasicUtilities.SafeCast<CqmDataWrapper>(ValneVo.SearchList_GetFirstMatching(temp, dataWrap.dataWrapListDataTypeIdSorted, CqmDataWrapper.CompareDataType()));

                        ST st = new ST();
                        // Only a string payload on the companion becomes the ST text. Any other
                        // payload type, or no companion at all, yields an ST with nullFlavor NA.
                        if (qdmDX != null && qdmDX.data != null && qdmDX.data is string) st.Text = new string[] { (string)qdmDX.data };
                        else st.nullFlavor = "NA";
                        ValneVo.Add(ref valueItems, st);
                    }
                    else
                    {
                        // Negated diagnoses carry no text, only a CD with nullFlavor UNK.
                        CD dx = new CD();
                        dx.nullFlavor = "UNK";
                        ValneVo.Add(ref valueItems, dx);
                    }
                }
                else
                {
                    // Every data type not handled above gets a CD with nullFlavor NA as the
                    // child's value.
                    CD cdNA = new CD();
                    cdNA.nullFlavor = "NA";
                    ValneVo.Add(ref valueItems, cdNA);
                }

                //value 2 - fallback to replace nulFlavor default above if not set
                if (ValneVo.NotNullOrEmpty(valueItems))
                {
                    // Setting the child's value and appending to the caller's list happen
                    // together, so a relationship is never added without its value.
                    observationItem.value = ValneVo.ToArray(valueItems);
                    ValneVo.Add(ref entryRelationshipList, entryRelationship);
                }
                #endregion DataType-specific Value
            }


            /// <summary>
            /// Returns a one-element list. Each call builds a new list, so a caller can change the
            /// result without affecting later calls.
            /// </summary>
            protected override System.Collections.Generic.List<II> encounterPerformedActTemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.133", null, "2017-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// Two identifiers, kept in the order they are added.
            /// </summary>
            protected override System.Collections.Generic.List<II> encounterPerformedTemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.49", null, "2015-08-01"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.23", null, "2017-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// Same pattern as the other overrides: a new two-element list on each call.
            /// </summary>
            protected override System.Collections.Generic.List<II> interventionPerformedV2TemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.12", null, "2014-06-09"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.32", null, "2017-08-01"));
                return templateIdList;
            }

            protected override System.Collections.Generic.List<II> reasonObservationTemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.88", null, "2017-08-01"));
                return templateIdList;
            }

            protected override System.Collections.Generic.List<II> laboratoryTestPerformedV2TemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.38", null, "2017-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// Unlike the diagnostic study method, this one writes the relationships straight onto
            /// the passed observation rather than into a caller's list.
            /// </summary>
            protected override void laboratoryTestPerformed_setResult(POCD_MT000040Observation observation, CQM.DataWrapper dataWrap)
            {
                // The relationship list is local and starts null. Whatever it holds at the end
                // replaces observation.entryRelationship.
                System.Collections.Generic.List<POCD_MT000040EntryRelationship> entryRelationshipList = null;
                #region DataType-specific Value
                /////////////////////////////////////////////////////
                //
                //Result (2.16.840.1.113883.10.20.22.4.2)
                //
                ////////////////////////////////////////////////////
                //entryRelationship.template/templateId	must
                //entryRelationship.id	must
                //entryRelationship.code	must
                //entryRelationship.statusCode	must
                //entryRelationship.effectiveTime	must
                //entryRelationship.value must


                POCD_MT000040EntryRelationship entryRelationship = new POCD_MT000040EntryRelationship();
                entryRelationship.typeCode = x_ActRelationshipEntryRelationship.REFR;

                POCD_MT000040Observation observationItem = new POCD_MT000040Observation();
                entryRelationship.Item = observationItem;
                observationItem.classCode = "OBS";
                observationItem.moodCode = x_ActMoodDocumentObservation.EVN;

                observationItem.templateId = new II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.2", null, "2015-08-01") };
                observationItem.id = new II[] { createUniqueId() };
                observationItem.code = createCodeD(dataWrap.Code);
                observationItem.statusCode = createStatusCode(entryStatus.Completed);
                observationItem.effectiveTime = new IVL_TS();
                // This first interval stands only when neither branch below rebuilds it. A numeric
                // value, or a matched lab result with value and unit, replaces it.
                observationItem.effectiveTime.value = parentCcdWrap.createTimestamp(dataWrap.startDate).value;

                System.Collections.Generic.List<ANY> valueItems = null;
                // A numeric value on the wrapper itself takes precedence over searching the
                // related list for lab results.
                if (dataWrap.numericValue != null)
                {
                    observationItem.effectiveTime = new IVL_TS();
                    // The time falls back in order: NI if there is no timestamp object, then the
                    // timestamp's own nullFlavor if it has one, then its value if non-empty, and
                    // NI otherwise.
                    TS ts = parentCcdWrap.createTimestamp(dataWrap.startDate);
                    if (ts == null) observationItem.effectiveTime.nullFlavor = "NI";
                    else if (!string.IsNullOrEmpty(ts.nullFlavor)) observationItem.effectiveTime.nullFlavor = ts.nullFlavor;
                    else if (!string.IsNullOrEmpty(ts.value)) observationItem.effectiveTime.value = ts.value;
                    else observationItem.effectiveTime.nullFlavor = "NI";

                    // Same value rules as the encounter branch above: a PQ from DecimalValue and
                    // Unit, a PQ with nullFlavor NA without a number, and a CD with nullFlavor UNK
                    // when negated.
                    if (!dataWrap.negation)
                    {
                        PQ pq = new PQ();
                        if (dataWrap.numericValue != null && dataWrap.numericValue.DecimalValue.HasValue)
                        {
                            pq.value = dataWrap.numericValue.DecimalValue.Value.ToString();

                            if (!string.IsNullOrEmpty(dataWrap.numericValue.Unit)) pq.unit = dataWrap.numericValue.Unit;
                        }
                        else pq.nullFlavor = "NA";

                        ValneVo.Add(ref valueItems, pq);
                    }
                    else
                    {
                        CD cdUNK = new CD();
                        cdUNK.nullFlavor = "UNK";
                        ValneVo.Add(ref valueItems, cdUNK);
                    }
                }
                else if (ValneVo.NotNullOrEmpty(dataWrap.dataWrapListDataTypeIdSorted))
                {
                    bool done = false;
                    CqmDataWrapper temp = new CqmDataWrapper();
                    // All LaboratoryTestResult wrappers are fetched from the related list and cast
                    // to the wrapper type.
                    temp.dataType = CQM.EnumTypes_CQM.DataType.LaboratoryTestResult;

                    System.Collections.Generic.List<CqmDataWrapper> labResults = ValneVo.CastListToDerived<CqmDataWrapper, CqmDataWrapper>(ValneVo.SearchList_GetAllMatching(temp, dataWrap.dataWrapListDataTypeIdSorted, CqmDataWrapper.CompareDataType()));

                    //only a single lab result value is taken
                    if (ValneVo.NotNullOrEmpty(labResults))
                    {
                        // Wrappers, requests and results are all walked from last to first. The
                        // done flag stops all three loops at the first result with both a value
                        // and a unit code, so at most one PQ is added. Example: if a request's
                        // Results are [5 mg, one with an empty value], the last is skipped and 5
                        // mg is taken.
                        for (int i = labResults.Count - 1; i >= 0; i--)
                        {
                            CqmDataWrapper subDataWrep = labResults[i];

                            // Wrappers whose data is missing or is not a LabResult are skipped.
                            if (subDataWrep.data == null || !(subDataWrep.data is LabResult)) continue;

                            LabResult labResult = (LabResult)subDataWrep.data;

                            if (ValneVo.NotNullOrEmpty(labResult.ObservationRequests))
                            {
                                for (int j = labResult.ObservationRequests.Count - 1; j >= 0; j--)
                                {
                                    ObservationRequest result = labResult.ObservationRequests[j];
                                    if (ValneVo.NotNullOrEmpty(result.Results))
                                    {
                                        for (int k = result.Results.Count - 1; k >= 0; k--)
                                        {
                                            ObservationResult finalResult = result.Results[k];

                                            // A result lacking a value string, a units object or a
                                            // unit code is skipped, and the search moves on to
                                            // earlier results.
                                            if (string.IsNullOrEmpty(finalResult.Value) || finalResult.Units == null || string.IsNullOrEmpty(finalResult.Units.Code)) continue;

                                            PQ pq = new PQ();
                                            // The value and unit code are copied as strings,
                                            // without numeric parsing.
                                            pq.value = finalResult.Value;
                                            pq.unit = finalResult.Units.Code;
                                            ValneVo.Add(ref valueItems, pq);


                                            // The time comes from the matched lab wrapper's own
                                            // start date when it has one, and otherwise from the
                                            // outer wrapper's start date.
                                            System.DateTime? startTime = null;
                                            if (subDataWrep.startDate.HasValue)
                                            {
                                                startTime = subDataWrep.startDate;
                                            }
                                            else
                                            {
                                                startTime = dataWrap.startDate;
                                            }


                                            observationItem.effectiveTime = new IVL_TS();
                                            // This goes through the same NI fallback chain as the
                                            // numeric branch.
                                            TS ts = parentCcdWrap.createTimestamp(startTime);
                                            if (ts == null) observationItem.effectiveTime.nullFlavor = "NI";
                                            else if (!string.IsNullOrEmpty(ts.nullFlavor)) observationItem.effectiveTime.nullFlavor = ts.nullFlavor;
                                            else if (!string.IsNullOrEmpty(ts.value)) observationItem.effectiveTime.value = ts.value;
                                            else observationItem.effectiveTime.nullFlavor = "NI";

                                            done = true;
                                            break;
                                        }
                                    }
                                    if (done) break;
                                }
                            }
                            if (done) break;
                        }
                    }
                }


                // Without any value item the relationship is dropped, and the local list stays
                // null.
                if (ValneVo.NotNullOrEmpty(valueItems))
                {
                    observationItem.value = ValneVo.ToArray(valueItems);
                    ValneVo.Add(ref entryRelationshipList, entryRelationship);
                }

                observation.entryRelationship = ValneVo.ToArray(entryRelationshipList);

                #endregion DataType-specific Value
            }

            /// <summary>
            /// Two identifiers, added in this order.
            /// </summary>
            protected override System.Collections.Generic.List<II> medicationActiveV2TemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.16", null, "2014-06-09"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.41", null, "2017-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// Two identifiers, added in this order.
            /// </summary>
            protected override System.Collections.Generic.List<II> medicationOrderV2TemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.42", null, "2014-06-09"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.47", null, "2017-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// A single template id for the medication order author.
            /// </summary>
            protected override System.Collections.Generic.List<II> medicationOrder_author_templateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.155", null, "2017-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// The author id is a single II with nullFlavor NA rather than a generated identifier.
            /// </summary>
            protected override System.Collections.Generic.List<II> medicationOrder_author_id()
            {
                System.Collections.Generic.List<II> idList = new System.Collections.Generic.List<II>();
                II id = new II(); id.nullFlavor = "NA";
                ValneVo.Add(ref idList, id);
                return idList;
            }

            /// <summary>
            /// Returns a one-element list, built new on each call.
            /// </summary>
            protected override System.Collections.Generic.List<II> patientCharacteristicObservationAssertionV2TemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.103", null, "2017-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// Two identifiers, added in this order.
            /// </summary>
            protected override System.Collections.Generic.List<II> physicalExamPerformedV2TemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.13", null, "2014-06-09"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.59", null, "2017-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// Unlike the other two-element overrides here, the 24.3 identifier is added before the
            /// 22.4 one.
            /// </summary>
            protected override System.Collections.Generic.List<II> procedurePerformedV2TemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.64", null, "2017-08-01"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.14", null, "2014-06-09"));
                return templateIdList;
            }

            /// <summary>
            /// A single template id, built new on each call.
            /// </summary>
            protected override System.Collections.Generic.List<II> assessmentPerformedTemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.144", null, "2017-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// A single template id, built new on each call.
            /// </summary>
            protected override System.Collections.Generic.List<II> inFulFillmentOfTemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.150", null, "2017-08-01"));
                return templateIdList;
            }


        }
    }
}
