/*
 * Builds HL7 CDA entries (XML-serializable CCD_SDTC objects) for quality-measure data:
 * communication acts, intervention performed and ordered acts, laboratory test observations,
 * result values, and a medication route code. Each create method takes a CQM.DataWrapper, returns
 * null if required inputs are missing, and otherwise fills template ids, an id from the wrapper's
 * guid, a code, text, status, time and any related entries. Details are pulled from the wrapper's
 * child list, dataWrapListDataTypeIdSorted, by searching it for a probe wrapper that has only
 * dataType set. Small virtual hooks supply template ids, codes, authors and data-type lists, so
 * vendor or site subclasses can override single pieces without rewriting the builders.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Web.Services;
using System.Windows.Forms;
using VelteRix;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        /// <summary>
        /// This class contains the basic fields that should not change based on vendor.  Fields for specific vendors or sites should
        /// be put into a different class.
        /// </summary>
        public abstract partial class patientDataSection : ccdSection
        {
            /// <summary>
            /// Sets observation.value to an array holding exactly one value; the first matching
            /// branch wins. A non-empty ValueCode takes priority over the wrapper's dataType.
            /// Otherwise the dataType picks the form: a coded result, a physical quantity, a
            /// string, or a CD with nullFlavor "NA" for any other type. The entryRelationshipList
            /// parameter is not read or written here.
            /// </summary>
            protected virtual void diagnosticStudyPerformed_setResult(ref List<CCD_SDTC.POCD_MT000040EntryRelationship> entryRelationshipList, CCD_SDTC.POCD_MT000040Observation observation, CQM.DataWrapper dataWrap)
            {
                // Every branch below adds one item to this list before it is converted to the
                // observation's value array.
                List<CCD_SDTC.ANY> anyList = null;

                // A ValueCode whose CodeStr is null or empty does not count, so evaluation falls
                // through to the dataType checks.
                if (dataWrap.ValueCode != null && !string.IsNullOrEmpty(dataWrap.ValueCode.CodeStr))
                {
                    CCD_SDTC.CD valueCode = createCode(dataWrap.ValueCode.CodeStr, dataWrap.ValueCode.CodeSystem, null, null, null, dataWrap.ValueCode.nullFlavor);
                    ValneVo.Add<CCD_SDTC.ANY>(ref anyList, valueCode);
                }
                else if (dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.Result))
                {
                    // Probe wrapper with only dataType set, used with CompareDataType to find the
                    // first child of type Result_Code in the sorted child list.
                    CQM.DataWrapper resultDataWrap = new CQM.DataWrapper();
                    resultDataWrap.dataType = CQM.EnumTypes_CQM.DataType.Result_Code;
                    CQM.DataWrapper resultCodeDataWrap = BasicUtilities.SafeCast<CQM.DataWrapper>(ValneVo.SearchList_GetFirstMatching(resultDataWrap, dataWrap.dataWrapListDataTypeIdSorted, CQM.DataWrapper.CompareDataType()));
                    // A fresh probe is created for the display-code lookup, so the Result_Code
                    // probe already passed to the first search is not changed.
                    resultDataWrap = new CQM.DataWrapper();
                    resultDataWrap.dataType = CQM.EnumTypes_CQM.DataType.Result_DisplayCode;
                    CQM.DataWrapper resultdisplayCodeDataWrap = BasicUtilities.SafeCast<CQM.DataWrapper>(ValneVo.SearchList_GetFirstMatching(resultDataWrap, dataWrap.dataWrapListDataTypeIdSorted, CQM.DataWrapper.CompareDataType()));

                    CCD_SDTC.CD valueCode;
                    // Fallback order: the Result_Code child's code, then the Result_DisplayCode
                    // child's code, and if neither has a Code, a CD with nullFlavor "UNK" and
                    // every other field null.
                    if (resultCodeDataWrap != null && resultCodeDataWrap.Code != null)
                        valueCode = createCode(resultCodeDataWrap.Code.CodeStr, resultCodeDataWrap.Code.CodeSystem, null, null, null, resultCodeDataWrap.Code.nullFlavor);
                    else if (resultdisplayCodeDataWrap != null && resultdisplayCodeDataWrap.Code != null)
                        valueCode = createCode(resultdisplayCodeDataWrap.Code.CodeStr, resultdisplayCodeDataWrap.Code.CodeSystem, null, null, null, resultdisplayCodeDataWrap.Code.nullFlavor);
                    else
                        valueCode = createCode(null, null, null, null, null, "UNK");
                    ValneVo.Add<CCD_SDTC.ANY>(ref anyList, valueCode);
                }
                else if (dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.Result_ResultQuantity) || dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.Result_Value_Quantity_Value))
                {
                    // For a negated quantity result, the else branch writes a CD with nullFlavor
                    // "UNK" instead of a PQ.
                    if (!dataWrap.negation)
                    {
                        CCD_SDTC.PQ valuePQ = new CCD_SDTC.PQ();
                        // A PQ is still added when no decimal is present, but with nullFlavor "NA"
                        // and neither value nor unit set.
                        if (dataWrap.numericValue != null && dataWrap.numericValue.DecimalValue.HasValue)
                        {
                            // Example: DecimalValue 5.2 with Unit "mg" gives value "5.2" and unit
                            // "mg". decimal.ToString() uses the current culture, so the separator
                            // depends on the thread's culture. An empty Unit leaves unit unset.
                            valuePQ.value = dataWrap.numericValue.DecimalValue.Value.ToString();
                            if (!string.IsNullOrEmpty(dataWrap.numericValue.Unit))
                                valuePQ.unit = dataWrap.numericValue.Unit;
                        }
                        else
                            valuePQ.nullFlavor = "NA";
                        ValneVo.Add<CCD_SDTC.ANY>(ref anyList, valuePQ);
                    }
                    else
                    {
                        // Negation replaces the value with an unknown-flavored code for both
                        // quantity data types.
                        CCD_SDTC.CD valueCode = new CCD_SDTC.CD();
                        valueCode.nullFlavor = "UNK";
                        ValneVo.Add<CCD_SDTC.ANY>(ref anyList, valueCode);
                    }
                }
                else if (dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.Result_ResultText) || dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.Result_Value_Quantity_Value_ValueString_Value))
                {
                    // Text results are read from a child wrapper, not from the wrapper itself.
                    if (!dataWrap.negation)
                    {
                        CQM.DataWrapper resultTextDataWrap = new CQM.DataWrapper();
                        resultTextDataWrap.dataType = CQM.EnumTypes_CQM.DataType.Result_ResultText_Text;
                        // The child type to look for depends on the parent. Result_ResultText
                        // looks for Result_ResultText_Text, and the ValueString_Value type looks
                        // for its own ..._Value child.
                        if (dataWrap.dataType.Value.Equals(CQM.EnumTypes_CQM.DataType.Result_Value_Quantity_Value_ValueString_Value))
                            resultTextDataWrap.dataType = CQM.EnumTypes_CQM.DataType.Result_Value_Quantity_Value_ValueString_Value_Value;
                        CQM.DataWrapper valueStringDataWrap = BasicUtilities.SafeCast<CQM.DataWrapper>(ValneVo.SearchList_GetFirstMatching(resultTextDataWrap, dataWrap.dataWrapListDataTypeIdSorted, CQM.DataWrapper.CompareDataType()));
                        CCD_SDTC.ST valueST = new CCD_SDTC.ST();
                        // The child's data must be a string. Any other type, or a missing child,
                        // produces an ST with nullFlavor "NA".
                        if (valueStringDataWrap != null && valueStringDataWrap.data != null && valueStringDataWrap.data is string)
                            valueST.Text = new string[] { valueStringDataWrap.data as string };
                        else
                            valueST.nullFlavor = "NA";
                        ValneVo.Add<CCD_SDTC.ANY>(ref anyList, valueST);
                    }
                    else
                    {
                        CCD_SDTC.CD valueCode = new CCD_SDTC.CD();
                        valueCode.nullFlavor = "UNK";
                        ValneVo.Add<CCD_SDTC.ANY>(ref anyList, valueCode);
                    }
                }
                else
                {
                    // Any dataType not handled above still gives the observation a value, here a
                    // CD with nullFlavor "NA".
                    CCD_SDTC.CD resultCode = new CCD_SDTC.CD();
                    resultCode.nullFlavor = "NA";
                    ValneVo.Add<CCD_SDTC.ANY>(ref anyList, resultCode);
                }
                // anyList always holds exactly one element by this point, because every branch
                // above adds one.
                observation.value = ValneVo.ToArray<CCD_SDTC.ANY>(anyList);
            }

            /// <summary>
            /// Returns a single template identifier. The Add call writes into a fresh list, so each
            /// call returns a new list.
            /// </summary>
            protected virtual List<CCD_SDTC.II> communicationFromProviderToProviderV2TemplateId()
            {
                List<CCD_SDTC.II> templateIdList = new List<CCD_SDTC.II>();

                /*****
                 * The template id needs to be the first id in the list; this is how the Pre-process checks to determine
                 * that a section exists (only checks the first entry).
                 *****/
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.4", null, "2016-02-01"));

                return templateIdList;
            }

            /// <summary>
            /// Hook for the act's author array. The base returns null, so entry_act.author stays
            /// null unless a subclass overrides this.
            /// </summary>
            protected virtual CCD_SDTC.POCD_MT000040Author[] communicationFromProviderToProvider_author(CQM.DataWrapper dataWrap)
            {
                return null;
            }

            /// <summary>
            /// Builds an ACT entry in event mood for a communication between providers. Returns
            /// null if the standard, the wrapper or its Code is missing, or if the override hook
            /// asks for that and no referring relationships were found. Reason relationships come
            /// first in entryRelationship, followed by referring ones. A Source_Id child adds an
            /// inFulfillmentOf reference.
            /// </summary>
            protected virtual CCD_SDTC.POCD_MT000040Entry createCommunicationFromProviderToProviderV2(CQM.CqmStandard cqmStandard, CQM.DataWrapper dataWrap)
            {
                // Unlike the intervention and laboratory builders, dataWrap.data is not required
                // here.
                if (cqmStandard == null || dataWrap == null || dataWrap.Code == null)
                    return null;

                //  5.1.1  CDA R2 Entry for Communication from Provider to Provider
                CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();
                // The entry's typeCode is set to DRIV here and in the laboratory builder, but not
                // in the two intervention builders.
                entry.typeCode = CCD_SDTC.x_ActRelationshipEntry.DRIV;

                CCD_SDTC.POCD_MT000040Act entry_act = new CCD_SDTC.POCD_MT000040Act();
                entry.Item = entry_act;
                entry_act.classCode = CCD_SDTC.x_ActClassDocumentEntryAct.ACT;
                entry_act.moodCode = CCD_SDTC.x_DocumentActMood.EVN;
                // negationIndSpecified must also be true, or XmlSerializer leaves out negationInd.
                // Non-negated acts therefore carry no negationInd attribute.
                if (dataWrap.negation)
                {
                    entry_act.negationIndSpecified = true;
                    entry_act.negationInd = true;
                }

                //  5.1.1.1  Template ID
                entry_act.templateId = ValneVo.ToArray<CCD_SDTC.II>(communicationFromProviderToProviderV2TemplateId());

                //  5.1.1.2  Id
                entry_act.id = new CCD_SDTC.II[] { createIdForDataWrapGuid(dataWrap) };

                //  5.1.1.3 Clinical Statement Code & Start Test Time
                CQM.DataWrapper taskInputDataWrap = new CQM.DataWrapper();
                taskInputDataWrap.dataType = CQM.EnumTypes_CQM.DataType.Relevant_period_Start;
                CQM.DataWrapper taskInputStartTimeFound = BasicUtilities.SafeCast<CQM.DataWrapper>(ValneVo.SearchList_GetFirstMatching(taskInputDataWrap, dataWrap.dataWrapListDataTypeIdSorted, CQM.DataWrapper.CompareDataType()));

                // The code goes through a virtual hook so subclasses can change how the act code
                // is built. The base delegates to createCodeD.
                entry_act.code = communicationFromProviderToProvider_code(dataWrap.Code);

                //  5.1.1.4  Text
                entry_act.text = new CCD_SDTC.ED();
                entry_act.text.Text = new string[1];
                entry_act.text.Text[0] = "Communication from Provider to Provider";
                // Example: a Description of "Referral" gives the text "Communication from Provider
                // to Provider: Referral". An empty or null Description leaves the fixed prefix
                // alone.
                if (!string.IsNullOrEmpty(dataWrap.Code.Description))
                    entry_act.text.Text[0] += ": " + dataWrap.Code.Description;

                //  5.1.1.5 Status
                entry_act.statusCode = createCodeS("completed");

                //  5.1.1.6  Author or Information Source
                entry_act.author = communicationFromProviderToProvider_author(dataWrap);

                //  5.1.1.7  Time
                entry_act.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true, 1, true, true);

                //  5.1.1.8  Performer
                List<CCD_SDTC.POCD_MT000040Participant2> participantList = null;

                // Two participants are added in this order: typeCode "AUT" and then "IRCP". Both
                // are ASSIGNED roles, and each gets its own CE from the role-code hook.
                CCD_SDTC.POCD_MT000040Participant2 participant = new CCD_SDTC.POCD_MT000040Participant2();
                participant.typeCode = "AUT";
                participant.participantRole = new CCD_SDTC.POCD_MT000040ParticipantRole();    ;
                participant.participantRole.classCode = "ASSIGNED";
                participant.participantRole.code = communicationFromProviderToProvider_participant_participantRole_code();
                ValneVo.Add<CCD_SDTC.POCD_MT000040Participant2>(ref participantList, participant);

                // participant is reassigned to a new object, so the first participant already in
                // participantList is not changed.
                participant = new CCD_SDTC.POCD_MT000040Participant2();
                participant.typeCode = "IRCP";
                participant.participantRole = new CCD_SDTC.POCD_MT000040ParticipantRole(); ;
                participant.participantRole.classCode = "ASSIGNED";
                participant.participantRole.code = communicationFromProviderToProvider_participant_participantRole_code();

                ValneVo.Add<CCD_SDTC.POCD_MT000040Participant2>(ref participantList, participant);
                entry_act.participant = ValneVo.ToArray<CCD_SDTC.POCD_MT000040Participant2>(participantList);

                List<CQM.DataWrapper> sortedDataWrapList = null;
                // Copies the child wrappers into a separate list ordered by data type and id, so
                // the reason and referring searches do not work on dataWrapListDataTypeIdSorted
                // itself.
                ValneVo.InsertListIntoSortedList<CQM.DataWrapper>(ref sortedDataWrapList, dataWrap.dataWrapListDataTypeIdSorted, CQM.DataWrapper.CompareDataTypeAndId(), false);

                //  5.1.1.9  Entry Reason
                List<CCD_SDTC.POCD_MT000040EntryRelationship> reasonEntryRelationshipList = null;
                // The base data-type hook returns null, so what reasonObservations adds in that
                // case depends on its own handling of a null type list.
                reasonObservations(sortedDataWrapList, communicationFromProviderToProvider_reasonObservation_dataTypes(), CCD_SDTC.x_ActRelationshipEntryRelationship.RSON, ref reasonEntryRelationshipList);

                //  5.1.1.10  Entry Reference
                List<CCD_SDTC.POCD_MT000040EntryRelationship> referringEntryRelationshipList = null;

                // Referring relationships are first looked for among the child wrappers and use
                // typeCode REFR.
                reasonObservations(sortedDataWrapList, communicationFromProviderToProvider_referringObservation_dataTypes(), CCD_SDTC.x_ActRelationshipEntryRelationship.REFR, ref referringEntryRelationshipList);
                // If no children matched, the search is repeated with a one-item list holding the
                // wrapper itself, so a wrapper whose own type is a referring type can refer to
                // itself.
                if (!ValneVo.NotNullOrEmpty(referringEntryRelationshipList))
                    reasonObservations(new List<CQM.DataWrapper>(new CQM.DataWrapper[] { dataWrap }), communicationFromProviderToProvider_referringObservation_dataTypes(), CCD_SDTC.x_ActRelationshipEntryRelationship.REFR, ref referringEntryRelationshipList);

                // Appends the referring relationships after the reasons.
                // referringEntryRelationshipList itself is left as is, so the check below still
                // sees only the referring entries.
                ValneVo.AddRange<CCD_SDTC.POCD_MT000040EntryRelationship>(ref reasonEntryRelationshipList, referringEntryRelationshipList);

                // This check runs after the self-referral retry, so null is returned only if both
                // searches found nothing and the hook returns true. The base hook returns false.
                if (communicationFromProviderToProvider_shouldReturnIfNoReferringObservations() && !ValneVo.NotNullOrEmpty(referringEntryRelationshipList))
                    return null;

                // Set only after the possible early return, because the returned entry is
                // discarded in that case anyway.
                entry_act.entryRelationship = ValneVo.ToArray<CCD_SDTC.POCD_MT000040EntryRelationship>(reasonEntryRelationshipList);

                // The Source_Id search is skipped when the wrapper has no child list.
                if (ValneVo.NotNullOrEmpty(dataWrap.dataWrapListDataTypeIdSorted))
                {
                    taskInputDataWrap = new CQM.DataWrapper();
                    taskInputDataWrap.dataType = CQM.EnumTypes_CQM.DataType.Source_Id;
                    // Only the first Source_Id child is used, so a wrapper can produce at most one
                    // inFulfillmentOf.
                    CQM.DataWrapper foundSource_IdDataWrap = BasicUtilities.SafeCast<CQM.DataWrapper>(ValneVo.SearchList_GetFirstMatching(taskInputDataWrap, dataWrap.dataWrapListDataTypeIdSorted, CQM.DataWrapper.CompareDataType()));
                    if (foundSource_IdDataWrap != null)
                    {
                        CCD_SDTC.POCD_MT000040InFulfillmentOf inFulfillmentOf = new CCD_SDTC.POCD_MT000040InFulfillmentOf();
                        inFulfillmentOf.typeCodeSpecified = true;
                        // The array is attached before inFulfillmentOf is filled. This works
                        // because the array holds a reference to the same object that the next
                        // lines change.
                        entry_act.inFulfillmentOf1 = new CCD_SDTC.POCD_MT000040InFulfillmentOf[] { inFulfillmentOf };

                        inFulfillmentOf.templateId = ValneVo.ToArray<CCD_SDTC.II>(inFulFillmentOfTemplateId());

                        CCD_SDTC.POCD_MT000040ActReference actReference = new CCD_SDTC.POCD_MT000040ActReference();
                        inFulfillmentOf.actReference = new CCD_SDTC.POCD_MT000040ActReference[] { actReference };

                        actReference.classCode = "OBS";
                        actReference.moodCode = "EVN";
                        // The referenced act id comes from the Source_Id child's guid, not the
                        // parent's, so it points at the source record.
                        actReference.id = new CCD_SDTC.II[] { createIdForDataWrapGuid(foundSource_IdDataWrap) };
                    }
                }

                return entry;
            }

            /// <summary>
            /// Override point for the communication act code. The base gives Code to createCodeD
            /// and adds no translations, unlike the intervention builders.
            /// </summary>
            protected virtual CCD_SDTC.CD communicationFromProviderToProvider_code(Code code)
            {
                return ccdWrapper.createCodeD(code);
            }

            /// <summary>
            /// Returns a new CE on each call with a fixed code, code system, system name and
            /// display name. Both participants of the communication act use it.
            /// </summary>
            protected virtual CCD_SDTC.CE communicationFromProviderToProvider_participant_participantRole_code()
            {
                return ccdWrapper.createCodeE("158965000", "2.16.840.1.113883.6.96", "SNOMED CT", "Medical Practitioner");
            }

            /// <summary>
            /// When an override returns true, communications without any REFR relationship are
            /// dropped, and the builder returns null.
            /// </summary>
            protected virtual bool communicationFromProviderToProvider_shouldReturnIfNoReferringObservations()
            {
                return false;
            }

            /// <summary>
            /// Data types whose child wrappers become RSON relationships; null by default.
            /// </summary>
            protected virtual List<CQM.EnumTypes_CQM.DataType> communicationFromProviderToProvider_reasonObservation_dataTypes()
            {
                return null;
            }

            /// <summary>
            /// Data types whose matching wrappers become REFR relationships. The base returns null,
            /// which disables the referring search unless overridden.
            /// </summary>
            protected virtual List<CQM.EnumTypes_CQM.DataType> communicationFromProviderToProvider_referringObservation_dataTypes()
            {
                return null;
            }

            /// <summary>
            /// Template id for the inFulfillmentOf element that the communication builder adds when
            /// it finds a Source_Id child.
            /// </summary>
            protected virtual List<CCD_SDTC.II> inFulFillmentOfTemplateId()
            {
                List<CCD_SDTC.II> templateIdList = new List<CCD_SDTC.II>();

                /*****
                * The template id needs to be the first id in the list; this is how the Pre-process checks to determine
                * that a section exists (only checks the first entry).
                *****/
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.126", null, "2014-12-01"));

                return templateIdList;
            }

            /// <summary>
            /// Intervention, Performed - used to return the code for the procedure performed.
            /// </summary>
            protected virtual List<CCD_SDTC.II> interventionPerformedV2TemplateId()
            {
                List<CCD_SDTC.II> templateIdList = new List<CCD_SDTC.II>();

                    /*****
                     * The template id needs to be the first id in the list; this is how the Pre-process checks to determine
                     * that a section exists (only checks the first entry).
                     *****/
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.12", null, "2014-06-09"));
                // The order of the two Add calls decides which identifier comes first, and only
                // the first one is checked for section detection.
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.32", null, "2016-02-01"));

                return templateIdList;
            }

            /// <summary>
            /// Builds an ACT entry in event mood for a performed intervention. The code carries
            /// translations from translationCodeList. Authors come from entry_author, and reasons
            /// come from StartNormalOrAbnormal and Source children as RSON relationships.
            /// </summary>
            protected virtual CCD_SDTC.POCD_MT000040Entry createInterventionPerformedV2(CQM.CqmStandard cqmStandard, CQM.DataWrapper dataWrap)
            {
                // dataWrap.data must be non-null here even though this method never reads it.
                if (cqmStandard == null || dataWrap == null || dataWrap.data == null || dataWrap.Code == null)
                    return null;

                CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();

                CCD_SDTC.POCD_MT000040Act entry_act = new CCD_SDTC.POCD_MT000040Act();
                // Negation is set before the act is attached to the entry. That order is safe
                // because entry.Item holds a reference to the same act.
                if (dataWrap.negation)
                {
                    entry_act.negationIndSpecified = true;
                    entry_act.negationInd = true;
                }
                entry.Item = entry_act;
                entry_act.classCode = CCD_SDTC.x_ActClassDocumentEntryAct.ACT;
                entry_act.moodCode = CCD_SDTC.x_DocumentActMood.EVN;

                //  5.1.2.1  Template ID
                entry_act.templateId = ValneVo.ToArray<CCD_SDTC.II>(interventionPerformedV2TemplateId());

                //  5.1.2.2  Id
                entry_act.id = new CCD_SDTC.II[] { createIdForDataWrapGuid(dataWrap) };

                // The code is built into a local first, because setCodeDTranslation takes it by
                // ref and may replace or change it before it is assigned.
                CCD_SDTC.CD clinicalStatementCode = ccdWrapper.createCodeD(dataWrap.Code);
                // The ref translation step comes before the assignment below, so entry_act.code
                // gets the code with any translations.
                setCodeDTranslation(ref clinicalStatementCode, dataWrap.translationCodeList);

                //  5.1.2.3  Clinical Statement Code & End Procedure Date
                entry_act.code = clinicalStatementCode;

                //  5.1.2.4  Text
                entry_act.text = new CCD_SDTC.ED();
                entry_act.text.Text = new string[1];
                entry_act.text.Text[0] = "Intervention, Performed";
                if (dataWrap.Code != null && !string.IsNullOrEmpty(dataWrap.Code.Description))
                    entry_act.text.Text[0] += ": " + dataWrap.Code.Description;

                //  5.1.2.5  Status
                entry_act.statusCode = createCodeS("completed");

                //  5.1.2.6  Time
                entry_act.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true, 1, true, true);

                //  5.1.2.7  Author
                List<CCD_SDTC.POCD_MT000040Author> authorList = null;
                // entry_author fills the list passed by ref. If it adds nothing, the author array
                // comes from a null or empty list.
                entry_author(dataWrap, ref authorList);
                entry_act.author = ValneVo.ToArray<CCD_SDTC.POCD_MT000040Author>(authorList);

                //  5.1.2.8  Reason, Indication or Goal
                List<CCD_SDTC.POCD_MT000040EntryRelationship> entryRelationshipList = null;
                // Both StartNormalOrAbnormal and Source children count as reasons here. The order
                // builder uses only StartNormalOrAbnormal.
                reasonObservations(dataWrap.dataWrapListDataTypeIdSorted, new List<CQM.EnumTypes_CQM.DataType>(new CQM.EnumTypes_CQM.DataType[] { CQM.EnumTypes_CQM.DataType.StartNormalOrAbnormal, CQM.EnumTypes_CQM.DataType.Source }), CCD_SDTC.x_ActRelationshipEntryRelationship.RSON, ref entryRelationshipList);

                entry_act.entryRelationship = ValneVo.ToArray<CCD_SDTC.POCD_MT000040EntryRelationship>(entryRelationshipList);

                return entry;
            }

            /// <summary>
            /// Intervention, Order - used to return the start date of a measure
            /// </summary>
            protected virtual List<CCD_SDTC.II> interventionOrderTemplateId()
            {
                List<CCD_SDTC.II> templateIdList = new List<CCD_SDTC.II>();

                /*****
                 * The template id needs to be the first id in the list; this is how the Pre-process checks to determine
                 * that a section exists (only checks the first entry).
                 *****/
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.39", null, "2014-06-09"));
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.31", null, "2016-02-01"));

                return templateIdList;
            }

            /// <summary>
            /// Builds an ACT entry in request mood (RQO) for an ordered intervention, with status
            /// Active instead of completed. Unlike the performed builder, it writes a single author
            /// inline, timed at the wrapper's startDate and with a new unique id.
            /// </summary>
            protected virtual CCD_SDTC.POCD_MT000040Entry createInterventionOrder(CQM.CqmStandard cqmStandard, CQM.DataWrapper dataWrap)
            {
                // Same guard as the performed builder: the standard, the wrapper, its data and its
                // Code must all be present.
                if (cqmStandard == null || dataWrap == null || dataWrap.data == null || dataWrap.Code == null)
                    return null;

                CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();

                CCD_SDTC.POCD_MT000040Act entry_act = new CCD_SDTC.POCD_MT000040Act();
                if (dataWrap.negation)
                {
                    entry_act.negationIndSpecified = true;
                    entry_act.negationInd = true;
                }
                entry.Item = entry_act;
                entry_act.classCode = CCD_SDTC.x_ActClassDocumentEntryAct.ACT;
                // RQO marks the act as an order. The performed builder uses EVN for the same ACT
                // class.
                entry_act.moodCode = CCD_SDTC.x_DocumentActMood.RQO;

                //  5.1.3.1  Template ID
                entry_act.templateId = ValneVo.ToArray<CCD_SDTC.II>(interventionOrderTemplateId());

                //  5.1.3.2  Id
                entry_act.id = new CCD_SDTC.II[] { createIdForDataWrapGuid(dataWrap) };

                CCD_SDTC.CD clinicalStatementCode = ccdWrapper.createCodeD(dataWrap.Code);
                setCodeDTranslation(ref clinicalStatementCode, dataWrap.translationCodeList);

                //  5.1.3.3  Clinical Statement Code & Rationale
                entry_act.code = clinicalStatementCode;

                //  5.1.3.4  Text
                entry_act.text = new CCD_SDTC.ED();
                entry_act.text.Text = new string[1];
                entry_act.text.Text[0] = "Intervention, Order";
                if (dataWrap.Code != null && !string.IsNullOrEmpty(dataWrap.Code.Description))
                    entry_act.text.Text[0] += ": " + dataWrap.Code.Description;

                //  5.1.3.6  Time
                entry_act.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true, 1, true, true);

                //  5.1.3.5  Status
                entry_act.statusCode = createStatusCode(ccdWrapper.entryStatus.Active);

                //  5.1.3.7  Author
                CCD_SDTC.POCD_MT000040Author author = new CCD_SDTC.POCD_MT000040Author();
                // The author array is attached first and then filled through the shared author
                // reference.
                entry_act.author = new CCD_SDTC.POCD_MT000040Author[] { author };

                // The author carries a single template id, built with the one-argument
                // createIdentifier overload instead of the three-argument form used for entry
                // templates.
                author.templateId = new CCD_SDTC.II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.119") };
                // The author time is the wrapper's startDate only, while the act's effectiveTime
                // uses both startDate and endDate.
                author.time = parentCcdWrap.createTimestamp(dataWrap.startDate);
                CCD_SDTC.POCD_MT000040AssignedAuthor assignedAuthor = new CCD_SDTC.POCD_MT000040AssignedAuthor();
                author.assignedAuthor = assignedAuthor;

                // The assigned author gets an id from ccdWrapper.createUniqueId() and not from the
                // wrapper's guid.
                assignedAuthor.id = new CCD_SDTC.II[] { ccdWrapper.createUniqueId() };

                //  5.1.3.8  Reason, Indication or Goal
                List<CCD_SDTC.POCD_MT000040EntryRelationship> entryRelationshipList = null;

                // Only StartNormalOrAbnormal children are used as reasons for an order.
                reasonObservations(dataWrap.dataWrapListDataTypeIdSorted, new List<CQM.EnumTypes_CQM.DataType>(new CQM.EnumTypes_CQM.DataType[] { CQM.EnumTypes_CQM.DataType.StartNormalOrAbnormal }), CCD_SDTC.x_ActRelationshipEntryRelationship.RSON, ref entryRelationshipList);
                entry_act.entryRelationship = ValneVo.ToArray<CCD_SDTC.POCD_MT000040EntryRelationship>(entryRelationshipList);

                return entry;
            }

            /// <summary>
            /// The two template identifiers are added in a fixed order, and section detection
            /// checks only the first one.
            /// </summary>
            protected virtual List<CCD_SDTC.II> laboratoryTestPerformedV2TemplateId()
            {
                List<CCD_SDTC.II> templateIdList = new List<CCD_SDTC.II>();

                /*****
                 * The template id needs to be the first id in the list; this is how the Pre-process checks to determine
                 * that a section exists (only checks the first entry).
                 *****/
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.2", null, "2014-06-09"));
                // The second identifier's extension differs from the first; both strings are
                // passed through to createIdentifier as written.
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.38", null, "2014-12-01"));

                return templateIdList;
            }

            /// <summary>
            /// Builds an OBS observation in event mood for a performed laboratory test. The code
            /// has no translations. Its result value comes from laboratoryTestPerformed_setResult,
            /// which can use both the wrapper's numericValue and lab results in Source_Data
            /// children.
            /// </summary>
            protected virtual CCD_SDTC.POCD_MT000040Entry createLaboratoryTestPerformedV2(CQM.CqmStandard cqmStandard, CQM.DataWrapper dataWrap)
            {
                // The same four preconditions as the intervention builders; a missing Code returns
                // null before the text line below reads Code.Description.
                if (cqmStandard == null || dataWrap == null || dataWrap.data == null || dataWrap.Code == null)
                    return null;

                CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();
                // Observation classCode is set as a plain string "OBS", while moodCode uses the
                // generated enum.
                entry.typeCode = CCD_SDTC.x_ActRelationshipEntry.DRIV;

                CCD_SDTC.POCD_MT000040Observation entry_observation = new CCD_SDTC.POCD_MT000040Observation();

                entry.Item = entry_observation;

                entry_observation.classCode = "OBS";
                entry_observation.moodCode = CCD_SDTC.x_ActMoodDocumentObservation.EVN;

                //  5.1.4.1  Template ID
                entry_observation.templateId = ValneVo.ToArray<CCD_SDTC.II>(laboratoryTestPerformedV2TemplateId());

                //  5.1.4.2  ID
                entry_observation.id = new CCD_SDTC.II[] { createIdForDataWrapGuid(dataWrap) };

                //  5.1.4.3  Clinical Statement
                entry_observation.code = ccdWrapper.createCodeD(dataWrap.Code);

                //  5.1.4.6  Text
                entry_observation.text = new CCD_SDTC.ED();
                // The Description is added without an empty check, unlike the intervention and
                // communication builders, which skip the colon when Description is empty.
                entry_observation.text.Text = new string[] { "Laboratory Test, Performed: " + dataWrap.Code.Description };

                //  5.1.4.5  Status
                entry_observation.statusCode = createCodeS("completed");

                //  5.1.4.7  Time
                entry_observation.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true, 1, true, true);

                //  5.1.4.8  Result
                laboratoryTestPerformed_setResult(entry_observation, dataWrap);

                return entry;
            }

            /// <summary>
            /// Builds observation.value from up to two sources, in this order: the wrapper's own
            /// numericValue, then the first usable result found in Source_Data children. If both
            /// are present, the array holds two values. If neither is present, the value comes from
            /// a null list.
            /// </summary>
            protected virtual void laboratoryTestPerformed_setResult(CCD_SDTC.POCD_MT000040Observation observation, CQM.DataWrapper dataWrap)
            {
                List<CCD_SDTC.ANY> anyList = null;

                // Without a numericValue this whole block is skipped, so negation has no effect on
                // the value unless numericValue is present.
                if (dataWrap.numericValue != null)
                {
                    if (!dataWrap.negation)
                    {
                        CCD_SDTC.PQ valuePQ = new CCD_SDTC.PQ();
                        if (dataWrap.numericValue != null && dataWrap.numericValue.DecimalValue.HasValue)
                        {
                            valuePQ.value = dataWrap.numericValue.DecimalValue.Value.ToString();
                            if (!string.IsNullOrEmpty(dataWrap.numericValue.Unit))
                                valuePQ.unit = dataWrap.numericValue.Unit;
                        }
                        else
                            valuePQ.nullFlavor = "NA";
                        ValneVo.Add<CCD_SDTC.ANY>(ref anyList, valuePQ);
                    }
                    else
                    {
                        CCD_SDTC.CD valueCode = new CCD_SDTC.CD();
                        valueCode.nullFlavor = "UNK";
                        ValneVo.Add<CCD_SDTC.ANY>(ref anyList, valueCode);
                    }
                }

                // Lab-result lookup runs whether or not a numeric value was already added above.
                if (ValneVo.NotNullOrEmpty(dataWrap.dataWrapListDataTypeIdSorted))
                {
                    bool resultFound = false;

                    CQM.DataWrapper taskInputDataWrap = new CQM.DataWrapper();
                    taskInputDataWrap.dataType = CQM.EnumTypes_CQM.DataType.Source_Data;
                    // Unlike the other lookups in this document, this one collects every
                    // Source_Data child (SearchList_GetAllMatching), not only the first.
                    List<CQM.DataWrapper> foundSourceDataWraps = ValneVo.CastListToDerived<CQM.DataWrapper, CQM.DataWrapper>(ValneVo.SearchList_GetAllMatching(taskInputDataWrap, dataWrap.dataWrapListDataTypeIdSorted, CQM.DataWrapper.CompareDataType()));
                    if (ValneVo.NotNullOrEmpty(foundSourceDataWraps))
                    {
                        // All three nested loops scan from the last item backwards. The first
                        // usable result found this way wins, so later sources, later requests and
                        // later results take precedence. Example: two Source_Data children that
                        // both hold usable results give only the second child's value.
                        for (int i = foundSourceDataWraps.Count - 1; i >= 0; i--)
                        {
                            CQM.DataWrapper sourceDataWrap = foundSourceDataWraps[i];
                            if (sourceDataWrap.data == null || !(sourceDataWrap.data is LabResult))
                                continue;
                            LabResult labResult = sourceDataWrap.data as LabResult;
                            if (ValneVo.NotNullOrEmpty(labResult.ObservationRequests))
                            {
                                // resultFound stops this loop and the outer one as soon as one
                                // value has been added, so lab results add at most one value.
                                for (int k = labResult.ObservationRequests.Count - 1; k >= 0; k--)
                                {
                                    ObservationRequest observationRequest = labResult.ObservationRequests[k];
                                    if (ValneVo.NotNullOrEmpty(observationRequest.Results))
                                    {
                                        // Each result is tried in reverse order. A result that
                                        // meets neither condition below is skipped, and the scan
                                        // moves to the next earlier result.
                                        for (int j = observationRequest.Results.Count - 1; j >= 0; j--)
                                        {
                                            ObservationResult observationResult = observationRequest.Results[j];
                                            // A quantity needs both a non-empty Value and a
                                            // non-empty Units.Code. Value is copied as a string,
                                            // with no numeric parsing.
                                            if (!string.IsNullOrEmpty(observationResult.Value) && observationResult.Units != null && !string.IsNullOrEmpty(observationResult.Units.Code))
                                            {
                                                CCD_SDTC.PQ valuePQ = new CCD_SDTC.PQ();
                                                valuePQ.value = observationResult.Value;
                                                valuePQ.unit = observationResult.Units.Code;
                                                ValneVo.Add<CCD_SDTC.ANY>(ref anyList, valuePQ);
                                                resultFound = true;
                                                break;
                                            }
                                            // Put data in the displayName of the code and set the nullflavors to indicate the uncertainty.
                                            else if (observationResult.ObsID != null && !(BasicUtilities.IsAnyCqmCode(observationResult.ObsID.CodingSystem)) && !(string.IsNullOrEmpty(observationResult.ObsID.Name)))
                                            {
                                                // Fallback when there is no usable quantity: an
                                                // ObsID with a non-empty Name and a coding system
                                                // that BasicUtilities.IsAnyCqmCode rejects becomes a
                                                // CD whose displayName carries the name.
                                                CCD_SDTC.CD valueCode = new CCD_SDTC.CD();
                                                valueCode.displayName = observationResult.ObsID.Name;
                                                valueCode.codeSystemName = observationResult.ObsID.CodingSystem;

                                                // Without an ObsID code, the CD keeps its
                                                // displayName and codeSystemName but is marked with
                                                // nullFlavor "UNK".
                                                if (!string.IsNullOrEmpty(observationResult.ObsID.Code))
                                                    valueCode.code = observationResult.ObsID.Code;
                                                else
                                                    valueCode.nullFlavor = "UNK";

                                                // codeSystem is taken from the result's ValueType
                                                // when present, otherwise from a fixed OID string.
                                                if (!string.IsNullOrEmpty(observationResult.ValueType))
                                                    valueCode.codeSystem = observationResult.ValueType;
                                                else
                                                    valueCode.codeSystem = "2.16.840.1.113883.5.4";

                                                ValneVo.Add<CCD_SDTC.ANY>(ref anyList, valueCode);
                                                resultFound = true;
                                                break;
                                            }
                                        }
                                    }
                                    // Propagates the inner break so that no earlier observation
                                    // request is examined after a hit.
                                    if (resultFound)
                                        break;
                                }
                            }
                            // Propagates the break once more so no earlier Source_Data wrapper is
                            // examined.
                            if (resultFound)
                                break;
                        }
                    }
                }

                // The array order follows the Add calls: the numericValue entry first, then any
                // lab-result entry.
                observation.value = ValneVo.ToArray<CCD_SDTC.ANY>(anyList);
            }

            /// <summary>
            /// Hook for skipping a medication for a given wrapper and order. The base never skips.
            /// </summary>
            protected virtual bool ignoreMedication(CQM.DataWrapper dataWrap, MedicationOrder medOrder)
            {
                return false;
            }

            /// <summary>
            /// The two template identifiers for an active medication, in the order that section
            /// detection depends on.
            /// </summary>
            protected virtual List<CCD_SDTC.II> medicationActiveV2TemplateId()
            {
                List<CCD_SDTC.II> templateIdList = new List<CCD_SDTC.II>();

                /*****
                 * The template id needs to be the first id in the list; this is how the Pre-process checks to determine
                 * that a section exists (only checks the first entry).
                 *****/
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.16", null, "2014-06-09"));
                ValneVo.Add<CCD_SDTC.II>(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.24.3.41", null, "2016-02-01"));

                return templateIdList;
            }

            /// <summary>
            /// Sets routeCode on the substance administration, either from a lookup of the first
            /// direction's Route2 or as a CE with nullFlavor "NI". Both cases carry the same value
            /// set OID. A null substanceAdmin is ignored.
            /// </summary>
            protected virtual void setMedicationRouteCode(CCD_SDTC.POCD_MT000040SubstanceAdministration substanceAdmin, MedicationOrder medOrder)
            {
                if (substanceAdmin == null)
                    return;

                // Only Directions[0] is used. Route2 is matched by code against SelectableItem's
                // sorted route list, and the match (or the search result when none matches) is
                // passed to createCodeE with the value set OID.
                if (medOrder != null && ValneVo.NotNullOrEmpty(medOrder.Directions) && !string.IsNullOrEmpty(medOrder.Directions[0].Route2))
                    substanceAdmin.routeCode = ccdWrapper.createCodeE(ValneVo.SearchList_GetFirstMatching(new SelectableItem(medOrder.Directions[0].Route2, null), SelectableItem.getRouteOfAdministrationNcitCodeSortedList(), SelectableItem.CompareCode()), "2.16.840.1.113883.3.88.12.3221.8.7");
                else
                {
                    // When there is no order, no directions, or an empty Route2, the route is
                    // still written, as a no-information CE that keeps the value set.
                    substanceAdmin.routeCode = new CCD_SDTC.CE();
                    substanceAdmin.routeCode.nullFlavor = "NI";
                    substanceAdmin.routeCode.valueSet = "2.16.840.1.113883.3.88.12.3221.8.7";
                }
            }
        }
    }
}
