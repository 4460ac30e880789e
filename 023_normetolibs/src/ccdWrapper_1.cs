using System;
using System.Collections.Generic;
using System.Text;
using CCD_SDTC;
using normeto.libs.CQM;
using normeto.opti.utilities;
using System.Linq;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public abstract partial class patientDataSection : ccdSection
        {
            #region Generate Entry Element

            #region CQM 3.1

            // This is the main procedure for adding all the data.
            protected virtual void generateEntry(CqmStandard cqmStandard, DataWrapper dataWrap, ref List<POCD_MT000040Entry> entryList)
            {
                // Both arguments are required; a null for either aborts the whole generation with
                // an exception instead of skipping just this record.
                if (cqmStandard == null || dataWrap == null) throw new Exception();

                // Records with no entryType, and Characteristic records, produce no entry and also
                // stop here before their children are visited, so nothing nested under them is
                // generated by this method.
                if (!dataWrap.entryType.HasValue || dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.Characteristic)) return;

                POCD_MT000040Entry entry = null;

                // Children are looked up in this record's own dataWrapListDataTypeIdSorted,
                // matched by DataWrapper.CompareDataType against a probe carrying only this
                // record's dataType. Children of other data types are not visited here; they are
                // only reached by the builders that search for them, such as reason lookups.
                if (dataWrap.dataType.HasValue && ValneVo.NotNullOrEmpty(dataWrap.dataWrapListDataTypeIdSorted))
                {
                    // The probe is a bare record used only as the search key; its dataType is the
                    // one field the comparer is given to match on.
                    DataWrapper searchDataWrap = new DataWrapper();
                    searchDataWrap.dataType = dataWrap.dataType.Value;
                    List<DataWrapper> list = ValneVo.SearchList_GetAllMatching(searchDataWrap, dataWrap.dataWrapListDataTypeIdSorted, DataWrapper.CompareDataType());

                    if (ValneVo.NotNullOrEmpty(list))
                    {
                        // entryList is passed by ref so every child's entries land in the same
                        // list, and they land before this record's own entry. Example: a parent
                        // with dataType X and two X children yields child one, child two, then the
                        // parent.
                        foreach (DataWrapper dataWrapChild in list) generateEntry(cqmStandard, dataWrapChild, ref entryList);
                    }
                }

                // An ignored record has still had its matching children processed above; moving
                // this check earlier would drop those children as well.
                if (dataWrap.ignore) return; // only now can I return.

                // Each branch tests the same entryType, which is known to have a value from the
                // check above. A type with no branch leaves entry null, so nothing is added and no
                // wrapper is registered.
                if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.EncounterPerformed))
                {
                    entry = createEncounterPerformedAct(cqmStandard, dataWrap, false);
                    // The section's encounter counter moves only when an encounter entry was
                    // actually built; a null from the builder, such as for a record without Code,
                    // leaves it unchanged.
                    if (entry != null) encounterEntryCount++;
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.ProcedurePerformed))
                {
                    entry = createProcedurePerformedV2(cqmStandard, dataWrap, false);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.PhysicalExamPerformed))
                {
                    entry = createPhysicalExamPerformedV2(cqmStandard, dataWrap);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.DiagnosisActive))
                {
                    entry = createDiagnosisActiveConcernAct(cqmStandard, dataWrap, false);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.DiagnosticStudyPerformed))
                {
                    entry = createDiagnosticStudyPerformedV2(cqmStandard, dataWrap);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.CommunicationFromProviderToProvider))
                {
                    entry = createCommunicationFromProviderToProviderV2(cqmStandard, dataWrap);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.InterventionPerformed))
                {
                    entry = createInterventionPerformedV2(cqmStandard, dataWrap);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.InterventionOrder))
                {
                    entry = createInterventionOrder(cqmStandard, dataWrap);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.LaboratoryTestPerformed))
                {
                    entry = createLaboratoryTestPerformedV2(cqmStandard, dataWrap);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.MedicationActive))
                {
                    entry = createMedicationActiveV2(cqmStandard, dataWrap);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.MedicationOrder))
                {
                    entry = createMedicationOrderV2(cqmStandard, dataWrap);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.RiskCategoryAssessment))
                {
                    entry = createRiskCategoryAssessment(cqmStandard, dataWrap);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.AssessmentPerformed))
                {
                    entry = createAssessmentPerformed(cqmStandard, dataWrap);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicTelecom))
                {
                    entry = createPatientCharacteristicObservationAssertionV2(cqmStandard, dataWrap);
                }
                else if (dataWrap.entryType.Value.Equals(EnumTypes_CQM.QrdaCat1EntryType.PatientCharacteristicPayer))
                {
                    entry = createPatientCharacteristicPayer(cqmStandard, dataWrap);
                }

                // Only a built entry is appended, and only after it is in the list is it
                // registered with addEntryWrapperForEntry together with the record it came from.
                if (entry != null)
                {
                    ValneVo.Add(ref entryList, entry);
                    addEntryWrapperForEntry(cqmStandard, dataWrap, entry);
                }
            }

            /// <summary>
            /// The id comes from the record's Guid when there is a record; a null record falls back
            /// to a fresh createUniqueId value that is not tied to any data.
            /// </summary>
            protected virtual II createIdForDataWrapGuid(DataWrapper dataWrap)
            {
                if (dataWrap == null) return createUniqueId();

                return createIdForDataGuid(dataWrap.Guid);
            }

            /// <summary>
            /// A null or empty guid also falls back to createUniqueId, so callers always get an
            /// identifier; with a guid the same value gives the same identifier arguments each
            /// time.
            /// </summary>
            protected virtual II createIdForDataGuid(string guid)
            {
                if (String.IsNullOrEmpty(guid)) return createUniqueId();

                return createIdentifier(guid);
            }

            /// <summary>
            /// Adds translation codes to a CD. A null or empty list returns at once and leaves code
            /// untouched, even if it is null. Otherwise a null code becomes an empty CD first.
            /// Items missing CodeStr or CodeSystem are skipped. Example: three items, one with an
            /// empty CodeSystem, give two translations.
            /// </summary>
            protected virtual void setCodeDTranslation(ref CD code, List<Code> translationCodeList)
            {
                if (!ValneVo.NotNullOrEmpty(translationCodeList)) return;

                if (code == null) code = new CD();

                List<CD> translationList = null;

                foreach (Code codeTranslation in translationCodeList)
                {
                    if (String.IsNullOrEmpty(codeTranslation.CodeStr) || String.IsNullOrEmpty(codeTranslation.CodeSystem)) continue;

                    CD transCode = createCode(codeTranslation.CodeStr, codeTranslation.CodeSystem);

                    ValneVo.Add(ref translationList, transCode);
                }

                // This assignment replaces whatever translation the CD already held, for instance
                // one set by createCodeD, rather than merging with it.
                code.translation = ValneVo.ToArray(translationList);
            }

            /// <summary>
            /// Picks the entry code in priority order: negation first, then the record's Code, else
            /// a CD with nullFlavor NI. A negated record gets nullFlavor NA and negationValueSet as
            /// valueSet even when Code is set, so Code is ignored. Example: negation true with Code
            /// "123" gives an NA code carrying the negation value set.
            /// </summary>
            protected virtual void entry_code(DataWrapper dataWrap, ref CD code)
            {
                if (dataWrap != null && dataWrap.negation)
                {
                    code = new CD();
                    code.nullFlavor = "NA";

                    code.valueSet = dataWrap.negationValueSet;
                }
                else if (dataWrap != null && dataWrap.Code != null) code = createCodeD(dataWrap.Code);
                else
                {
                    code = new CD();
                    code.nullFlavor = "NI";
                }

                // Translations are applied after every branch, so even a negated NA code can carry
                // the record's translation codes.
                setCodeDTranslation(ref code, dataWrap.translationCodeList);
            }

            #region author

            /// <summary>
            /// Hook for the author list; here it adds nothing, so callers keep the null list they
            /// passed and convert it with ValueVo-style ToArray. A derived section can override it
            /// to supply authors.
            /// </summary>
            protected virtual void entry_author(DataWrapper dataWrap, ref List<POCD_MT000040Author> authorList)
            {
            }

            #endregion

            #endregion

            #region encounterPerformed

            /// <summary>
            /// Single template id for the outer act that wraps an encounter; unlike the inner
            /// encounter ids it is created without an extension argument.
            /// </summary>
            protected virtual List<II> encounterPerformedActTemplateId()
            {
                List<II> templateIdList = new List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.133"));
                return templateIdList;
            }

            /// <summary>
            /// Builds entry (DRIV) → Act (ACT/EVN, template id, id, fixed ENC code) → one SUBJ
            /// entryRelationship holding the encounter from createEncounterPerformedV2. With blank
            /// true the null checks are skipped so a skeleton can be built. Act and inner encounter
            /// both take their id from the same record Guid; with no Guid each gets its own unique
            /// id.
            /// </summary>
            protected virtual POCD_MT000040Entry createEncounterPerformedAct(CqmStandard cqmStandard, DataWrapper dataWrap, bool blank)
            {
                if (!blank && (cqmStandard == null || dataWrap == null || dataWrap.Code == null)) return null;

                POCD_MT000040Entry entry = new POCD_MT000040Entry();

                entry.typeCode = x_ActRelationshipEntry.DRIV;

                POCD_MT000040Act encounterAct = new POCD_MT000040Act();
                entry.Item = encounterAct;

                encounterAct.classCode = x_ActClassDocumentEntryAct.ACT;
                encounterAct.moodCode = x_DocumentActMood.EVN;

                List<II> templateIdList = encounterPerformedActTemplateId();
                encounterAct.templateId = ValneVo.ToArray<II>(templateIdList);

                II ii = createIdForDataWrapGuid(dataWrap);
                encounterAct.id = new II[] { ii };

                encounterAct.code = createCode("ENC", "2.16.840.1.113883.5.6", "ActClass", "Encounter");// ENC encounter - From HL7 standard code system ActClass.

                POCD_MT000040EntryRelationship relationship = createEncounterPerformedV2(cqmStandard, dataWrap, blank);
                // If the inner encounter cannot be built, the whole entry is discarded even though
                // the act was already filled, so the caller sees null.
                if (relationship == null) return null;

                encounterAct.entryRelationship = new POCD_MT000040EntryRelationship[] { relationship };

                return entry;
            }

            /// <summary>
            /// Two template ids for the inner encounter, each passed to createIdentifier with an
            /// extension as the third argument.
            /// </summary>
            protected virtual List<II> encounterPerformedTemplateId()
            {
                List<II> templateIdList = new List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.49", null, "2015-08-01"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.23", null, "2016-02-01"));
                return templateIdList;
            }

            /// <summary>
            /// Builds the encounter itself inside a SUBJ relationship: ENC class, template ids,
            /// record-based id, code, narrative text, completed status, start/end effective time
            /// and any nested diagnosis relationships.
            /// </summary>
            protected virtual POCD_MT000040EntryRelationship createEncounterPerformedV2(CqmStandard cqmStandard, DataWrapper dataWrap, bool blank)
            {
                if (!blank && (cqmStandard == null || dataWrap == null || dataWrap.Code == null)) return null;

                POCD_MT000040EntryRelationship entryRelationship = new POCD_MT000040EntryRelationship();
                entryRelationship.typeCode = x_ActRelationshipEntryRelationship.SUBJ;

                POCD_MT000040Encounter encounter = new POCD_MT000040Encounter();
                entryRelationship.Item = encounter;

                encounter.classCode = "ENC";
                encounter.moodCode = x_DocumentEncounterMood.EVN;

                List<II> templateIdList = encounterPerformedTemplateId();
                encounter.templateId = ValneVo.ToArray<II>(templateIdList);

                encounter.id = new II[] { createIdForDataWrapGuid(dataWrap) };

                CD codeD = null;
                // When blank is false the guard above has already returned for a missing Code, so
                // the NI fallback below is only reached when building a blank skeleton; under the
                // eMeasure standard that fallback also gets a fixed valueSet.
                if (dataWrap != null && dataWrap.Code != null) codeD = createCodeD(dataWrap.Code);
                else
                {
                    codeD = new CD();
                    codeD.nullFlavor = "NI";
                    if (cqmStandard != null && cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard.eMeasure)) codeD.valueSet = "2.16.840.1.113883.3.6167.1.4.4";
                }

                // Translations go onto the encounter code after the choice above, so they apply to
                // both a real code and the NI fallback.
                setCodeDTranslation(ref codeD, dataWrap.translationCodeList);

                encounter.code = codeD;

                encounter.text = new ED();
                encounter.text.Text = new string[1];

                // Narrative example: a Code whose Description is "Office Visit" gives "Encounter,
                // Performed: Office Visit"; an empty description leaves just the prefix.
                StringBuilder sb = new StringBuilder("Encounter, Performed");
                if (dataWrap != null && dataWrap.Code != null && !String.IsNullOrEmpty(dataWrap.Code.Description)) sb.Append(": ").Append(dataWrap.Code.Description);
                encounter.text.Text[0] = sb.ToString();

                encounter.statusCode = new CS();
                encounter.statusCode.code = "completed";

                // A missing record still produces an effectiveTime, built from null start and end
                // values.
                if (dataWrap != null) encounter.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate);
                else encounter.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(null, null);

                List<POCD_MT000040EntryRelationship> entryRelationships = null;
                // Only EncounterDiagnosis children are requested; with the diagnosis_sub_acts hook
                // below adding nothing, entryRelationships stays null unless a derived section
                // fills it.
                diagnosis_sub_acts(dataWrap.dataWrapListDataTypeIdSorted, new List<EnumTypes_CQM.DataType>(new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.EncounterDiagnosis }), ref entryRelationships);

                encounter.entryRelationship = ValneVo.ToArray(entryRelationships);

                return entryRelationship;
            }

            /// <summary>
            /// Template id hooks for nested diagnosis acts and observations; both return null here,
            /// leaving the ids to a derived section.
            /// </summary>
            protected virtual List<II> diagnosis_sub_act_templateId()
            {
                return null;
            }

            protected virtual List<II> diagnosis_sub_observation_templateId()
            {
                return null;
            }

            /// <summary>
            /// Hook that should add diagnosis relationships for the given data types to the list;
            /// here it leaves the list unchanged.
            /// </summary>
            protected virtual void diagnosis_sub_acts(List<DataWrapper> dataWrapDataTypeIdSortedList, List<EnumTypes_CQM.DataType> dataTypeList, ref List<POCD_MT000040EntryRelationship> entryRelationshipList)
            {
            }

            /// <summary>
            /// Single-record diagnosis builders; both return null here, so nothing is nested unless
            /// they are overridden.
            /// </summary>
            protected virtual POCD_MT000040EntryRelationship diagnosis_sub_act(DataWrapper dataWrap)
            {
                return null;
            }

            protected virtual POCD_MT000040EntryRelationship diagnosis_sub_observation(DataWrapper dataWrap)
            {
                return null;
            }
            #endregion

            #region procedurePerformed

            /// <summary>
            /// Two template ids for a performed procedure, each with an extension argument.
            /// </summary>
            protected virtual List<II> procedurePerformedV2TemplateId()
            {
                List<II> templateIdList = new List<II>();

                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.64", null, "2016-02-01"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.14", null, "2014-06-09"));

                return templateIdList;
            }

            /// <summary>
            /// Builds entry (DRIV) → Procedure (PROC/EVN). Unlike the encounter builder,
            /// cqmStandard is required even for a blank skeleton. Negation sets negationInd, the
            /// code comes from entry_code, status is completed, and at most one Reason child per
            /// data type is attached as an RSON relationship.
            /// </summary>
            protected virtual POCD_MT000040Entry createProcedurePerformedV2(CqmStandard cqmStandard, DataWrapper dataWrap, bool blank)
            {
                if (cqmStandard == null || (!blank && (dataWrap == null || dataWrap.Code == null))) return null;

                POCD_MT000040Entry entry = new POCD_MT000040Entry();

                entry.typeCode = x_ActRelationshipEntry.DRIV;

                POCD_MT000040Procedure procedure = new POCD_MT000040Procedure();
                entry.Item = procedure;

                procedure.classCode = "PROC";
                procedure.moodCode = x_DocumentProcedureMood.EVN;
                // The Specified flag is set together with the value, the pattern used for optional
                // XML-serialized values; without it the negation would not be marked as present.
                if (dataWrap.negation)
                {
                    procedure.negationIndSpecified = true;
                    procedure.negationInd = true;
                }

                List<II> templateIdList = procedurePerformedV2TemplateId();
                procedure.templateId = ValneVo.ToArray<II>(templateIdList);

                procedure.id = new II[] { createIdForDataWrapGuid(dataWrap) };

                CD procedureCode = null;
                entry_code(dataWrap, ref procedureCode);

                procedure.code = procedureCode;

                procedure.text = new ED();
                procedure.text.Text = new string[1];

                StringBuilder sb = new StringBuilder("Procedure, Performed");
                // Narrative prefers the negation value set name for negated records, otherwise the
                // code description. Example: negation true with negationValueSetName "Surgery"
                // gives "Procedure, Performed: Surgery" even if Code has a description.
                if (dataWrap != null && dataWrap.negation && !String.IsNullOrEmpty(dataWrap.negationValueSetName)) sb.Append(": ").Append(dataWrap.negationValueSetName);
                else if (dataWrap != null && dataWrap.Code != null && !String.IsNullOrEmpty(dataWrap.Code.Description)) sb.Append(": ").Append(dataWrap.Code.Description);
                procedure.text.Text[0] = sb.ToString();

                if (dataWrap != null) procedure.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate);
                else procedure.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(null, null);

                // Status is completed for every procedure, negated or not.
                procedure.statusCode = createStatusCode(entryStatus.Completed);

                List<POCD_MT000040Author> author = null;
                entry_author(dataWrap, ref author);
                procedure.author = ValneVo.ToArray(author);

                List<POCD_MT000040EntryRelationship> reasons = null;
                // reasonObservations keeps at most one reason per listed data type, so a procedure
                // gets zero or one reason relationship here.
                reasonObservations(dataWrap.dataWrapListDataTypeIdSorted, new List<EnumTypes_CQM.DataType>(new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.Reason }),
                    x_ActRelationshipEntryRelationship.RSON, ref reasons);

                procedure.entryRelationship = ValneVo.ToArray(reasons);

                return entry;
            }

            /// <summary>
            /// Single template id for the reason observation, with an extension argument.
            /// </summary>
            protected virtual List<II> reasonObservationTemplateId()
            {
                List<II> templateIdList = new List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.88", null, "2014-12-01"));

                return templateIdList;
            }

            /// <summary>
            /// For each requested data type, finds the matching children of the sorted list and
            /// walks them from last to first, stopping at the first one reasonObservation accepts.
            /// Results are appended to entryRelationshipList, which may start null. Example: three
            /// Reason children where the last has neither CodeStr nor nullFlavor yields the second
            /// one only.
            /// </summary>
            protected virtual void reasonObservations(List<DataWrapper> dataWrapDataTypeIdSortedList, List<EnumTypes_CQM.DataType> dataTypeList,
                x_ActRelationshipEntryRelationship entryRelationship_typeCode, ref List<POCD_MT000040EntryRelationship> entryRelationshipList)
            {
                // Either list being null or empty means nothing is appended and the caller's list
                // stays as it was.
                if (ValneVo.NotNullOrEmpty(dataWrapDataTypeIdSortedList) && ValneVo.NotNullOrEmpty(dataTypeList))
                {
                    foreach (EnumTypes_CQM.DataType dataType in dataTypeList)
                    {
                        DataWrapper searchDataWrap = new DataWrapper();
                        searchDataWrap.dataType = dataType;
                        List<DataWrapper> list = ValneVo.CastListToDerived<DataWrapper, DataWrapper>(ValneVo.SearchList_GetAllMatching(searchDataWrap, dataWrapDataTypeIdSortedList, DataWrapper.CompareDataType()));

                        if (ValneVo.NotNullOrEmpty(list))
                        {
                            // The backward walk plus break means the last acceptable match in list
                            // order wins and later types in dataTypeList each add at most one
                            // more.
                            for (int i = list.Count - 1; i >= 0; i--)
                            {
                                DataWrapper dataWrapChild = list[i];
                                POCD_MT000040EntryRelationship reason = reasonObservation(dataWrapChild, entryRelationship_typeCode);
                                if (reason != null)
                                {
                                    ValneVo.Add(ref entryRelationshipList, reason);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Builds one reason observation: fixed code 77301-0, completed status, effective time
            /// with only a low value from startDate, and the record's Code as the value. typeCode
            /// defaults to RSON but callers can pass another relationship type.
            /// </summary>
            protected virtual POCD_MT000040EntryRelationship reasonObservation(DataWrapper dataWrap, x_ActRelationshipEntryRelationship typeCode = x_ActRelationshipEntryRelationship.RSON)
            {
                // A Code is accepted when it has either a CodeStr or a nullFlavor; a Code with an
                // empty CodeStr but a nullFlavor still produces a reason.
                if (dataWrap == null || dataWrap.Code == null || (String.IsNullOrEmpty(dataWrap.Code.CodeStr) && String.IsNullOrEmpty(dataWrap.Code.nullFlavor))) return null;

                POCD_MT000040EntryRelationship entryRelationship = new POCD_MT000040EntryRelationship();
                entryRelationship.typeCode = typeCode;

                POCD_MT000040Observation reasonForCareAction = new POCD_MT000040Observation();
                entryRelationship.Item = reasonForCareAction;

                reasonForCareAction.classCode = "OBS";
                reasonForCareAction.moodCode = x_ActMoodDocumentObservation.EVN;

                List<II> templateIdList = reasonObservationTemplateId();
                reasonForCareAction.templateId = ValneVo.ToArray<II>(templateIdList);

                reasonForCareAction.id = new II[] { createIdForDataWrapGuid(dataWrap) };

                reasonForCareAction.code = createCode("77301-0", "2.16.840.1.113883.6.1", "LOINC", "Reason for care action performed or not");

                reasonForCareAction.effectiveTime = parentCcdWrap.createTimeIntervalWithLow(dataWrap.startDate);

                reasonForCareAction.statusCode = createStatusCode(entryStatus.Completed);

                // The observation's own code is fixed, so the record's Code is what actually
                // carries the reason, placed in value.
                reasonForCareAction.value = new ANY[] { createCodeD(dataWrap.Code) };

                return entryRelationship;
            }
            #endregion

            #region physicalExamPerformed
            /// <summary>
            /// Template ids for a physical exam observation; the first id and extension are the
            /// same as the first diagnostic study id below.
            /// </summary>
            protected virtual List<II> physicalExamPerformedV2TemplateId()
            {
                List<II> templateIdList = new List<II>();

                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.13", null, "2014-06-09"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.59", null, "2016-02-01"));

                return templateIdList;
            }

            /// <summary>
            /// Builds entry (DRIV) → Observation (OBS/EVN) for a physical exam. There is no blank
            /// mode, so a record and its Code are always required. Negation, code choice, narrative
            /// and status follow the procedure builder; the observation also carries a result value
            /// and at most one RSON reason per data type.
            /// </summary>
            protected virtual POCD_MT000040Entry createPhysicalExamPerformedV2(CqmStandard cqmStandard, DataWrapper dataWrap)
            {
                if (cqmStandard == null || dataWrap == null || dataWrap.Code == null) return null;

                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                entry.typeCode = x_ActRelationshipEntry.DRIV;

                POCD_MT000040Observation observation = new POCD_MT000040Observation();
                entry.Item = observation;

                observation.classCode = "OBS";
                observation.moodCode = x_ActMoodDocumentObservation.EVN;
                if (dataWrap.negation)
                {
                    observation.negationIndSpecified = true;
                    observation.negationInd = true;
                }

                observation.templateId = ValneVo.ToArray<II>(physicalExamPerformedV2TemplateId());

                observation.id = new II[] { createIdForDataWrapGuid(dataWrap) };

                CD examCode = null;
                entry_code(dataWrap, ref examCode);
                observation.code = examCode;

                observation.text = new ED();
                observation.text.Text = new string[1];
                StringBuilder sb = new StringBuilder("Physical Exam, Performed");
                // Code is non-null here because of the guard, so the description can be read
                // without a null check.
                if (dataWrap.negation && !String.IsNullOrEmpty(dataWrap.negationValueSetName)) sb.Append(": ").Append(dataWrap.negationValueSetName);
                else if (!String.IsNullOrEmpty(dataWrap.Code.Description)) sb.Append(": ").Append(dataWrap.Code.Description);
                observation.text.Text[0] = sb.ToString();

                observation.statusCode = createStatusCode(entryStatus.Completed);

                // The extra arguments after the dates are passed to createTimeIntervalWithLowHigh
                // exactly as the diagnostic study builder passes them.
                observation.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true, 1, true, true);

                // The result: a coded value, else a quantity, else nothing.
                if (dataWrap.ValueCode != null && !String.IsNullOrEmpty(dataWrap.ValueCode.CodeStr))
                    observation.value = new ANY[] { createCode(dataWrap.ValueCode.CodeStr, dataWrap.ValueCode.CodeSystem, null, dataWrap.ValueCode.Description, null, dataWrap.ValueCode.nullFlavor) };
                else if (dataWrap.numericValue != null && dataWrap.numericValue.DecimalValue.HasValue)
                {
                    // A quantity result is only built when DecimalValue has a value; the unit is
                    // set only when non-empty, so a blank unit leaves PQ.unit unset.
                    PQ valuePQ = new PQ();
                    valuePQ.value = dataWrap.numericValue.DecimalValue.Value.ToString();
                    if (!String.IsNullOrEmpty(dataWrap.numericValue.Unit)) valuePQ.unit = dataWrap.numericValue.Unit;
                    observation.value = new ANY[] { valuePQ };
                }

                // With the author hook adding nothing, observation.author comes from converting
                // the still-null list.
                List<POCD_MT000040Author> author = null;
                entry_author(dataWrap, ref author);
                observation.author = ValneVo.ToArray(author);

                List<POCD_MT000040EntryRelationship> reasons = null;
                reasonObservations(dataWrap.dataWrapListDataTypeIdSorted, new List<EnumTypes_CQM.DataType>(new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.Reason }),
                    x_ActRelationshipEntryRelationship.RSON, ref reasons);
                observation.entryRelationship = ValneVo.ToArray(reasons);

                return entry;
            }

            #endregion

            #region diagnosisActiveConcernAct

            /// <summary>
            /// Template ids for the concern act wrapping an active diagnosis; the second is created
            /// without an extension argument.
            /// </summary>
            protected virtual List<II> diagnosisActiveConcernActTemplateId()
            {
                List<II> templateIdList = new List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.3", null, "2015-08-01"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.137"));

                return templateIdList;
            }

            /// <summary>
            /// Builds entry (DRIV) → Act (ACT/EVN, fixed CONC code, active status) → one SUBJ
            /// relationship with the diagnosis observation. Beyond the record and its Code, this
            /// guard also requires dataWrap.data when blank is false. cqmStandard is required even
            /// when blank.
            /// </summary>
            protected virtual POCD_MT000040Entry createDiagnosisActiveConcernAct(CqmStandard cqmStandard, DataWrapper dataWrap, bool blank)
            {
                if (cqmStandard == null || (!blank && (dataWrap == null || dataWrap.data == null || dataWrap.Code == null))) return null;

                POCD_MT000040Entry entry = new POCD_MT000040Entry();

                entry.typeCode = x_ActRelationshipEntry.DRIV;

                POCD_MT000040Act concern = new POCD_MT000040Act();
                entry.Item = concern;

                concern.classCode = x_ActClassDocumentEntryAct.ACT;
                concern.moodCode = x_DocumentActMood.EVN;

                List<II> templateIdList = diagnosisActiveConcernActTemplateId();
                concern.templateId = ValneVo.ToArray(templateIdList);

                // The concern act gets a fresh unique id rather than the record's Guid, so only
                // the inner diagnosis observation is tied to the record.
                II ii = createUniqueId();
                concern.id = new II[] { ii };

                concern.code = createCode("CONC", "2.16.840.1.113883.5.6", null, "Concern");
                concern.text = new ED();
                concern.text.Text = new string[1];

                StringBuilder sb = new StringBuilder("Diagnosis, Active");
                if (dataWrap != null && dataWrap.Code != null && !String.IsNullOrEmpty(dataWrap.Code.Description)) sb.Append(": ").Append(dataWrap.Code.Description);
                concern.text.Text[0] = sb.ToString();

                // The concern act is always active, while the inner diagnosis observation is
                // marked completed.
                concern.statusCode = createCodeS("active");

                // Only a low time from startDate is set on the concern; the end date goes to the
                // inner observation.
                if (dataWrap != null) concern.effectiveTime = parentCcdWrap.createTimeIntervalWithLow(dataWrap.startDate);
                else concern.effectiveTime = parentCcdWrap.createTimeIntervalWithLow(null);

                POCD_MT000040EntryRelationship concernEntryRelationship = createDiagnosisActiveV2(cqmStandard, dataWrap, blank);
                // A failed inner observation discards the whole concern entry.
                if (concernEntryRelationship == null) return null;

                concern.entryRelationship = new POCD_MT000040EntryRelationship[] { concernEntryRelationship };

                return entry;
            }

            /// <summary>
            /// Template ids for the inner diagnosis observation; the second has no extension
            /// argument.
            /// </summary>
            protected virtual List<II> diagnosisActiveV2TemplateId()
            {
                List<II> templateIdList = new List<II>();

                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.4", null, "2015-08-01"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.135"));

                return templateIdList;
            }

            /// <summary>
            /// Builds a fresh one-item translation array for the fixed diagnosis code on every
            /// call, so entries never share the same array.
            /// </summary>
            protected virtual CD[] diagnosisActiveCodeTranslation()
            {
                List<CD> list = null;

                CD codeTranslation = createCode("282291009", "2.16.840.1.113883.6.96");
                ValneVo.Add(ref list, codeTranslation);

                return ValneVo.ToArray(list);
            }

            /// <summary>
            /// Builds the diagnosis observation inside a SUBJ relationship: fixed diagnosis code
            /// with its translation, completed status, start/end time, the record's Code as the
            /// value, and one author. The extra arguments to the time builder are passed as given.
            /// </summary>
            protected virtual POCD_MT000040EntryRelationship createDiagnosisActiveV2(CqmStandard cqmStandard, DataWrapper dataWrap, bool blank)
            {
                if (cqmStandard == null || (!blank && (dataWrap == null || dataWrap.data == null || dataWrap.Code == null))) return null;

                POCD_MT000040EntryRelationship entryRelationship = new POCD_MT000040EntryRelationship();
                entryRelationship.typeCode = x_ActRelationshipEntryRelationship.SUBJ;

                POCD_MT000040Observation diagnosis = new POCD_MT000040Observation();
                entryRelationship.Item = diagnosis;

                diagnosis.classCode = "OBS";
                diagnosis.moodCode = x_ActMoodDocumentObservation.EVN;

                List<II> templateIdList = diagnosisActiveV2TemplateId();
                diagnosis.templateId = ValneVo.ToArray(templateIdList);

                diagnosis.id = new II[] { createIdForDataWrapGuid(dataWrap) };

                diagnosis.code = createCode("29308-4", "2.16.840.1.113883.6.1", null, "Diagnosis");
                diagnosis.code.translation = diagnosisActiveCodeTranslation();

                diagnosis.statusCode = createCodeS("completed");

                if (dataWrap != null) diagnosis.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true, "UNK");
                else diagnosis.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(null, null, true, "UNK");

                CD codeD = null;
                // With blank false the guard already requires Code, so the NI fallback with its
                // fixed valueSet is only reached for blank skeletons.
                if (dataWrap != null && dataWrap.Code != null) codeD = createCodeD(dataWrap.Code);
                else
                {
                    codeD = new CD();
                    codeD.nullFlavor = "NI";
                    codeD.valueSet = "2.16.840.1.113883.3.88.12.3221.7.4";
                }

                // The record's translation codes are added to the value code, not to the fixed
                // observation code.
                setCodeDTranslation(ref codeD, dataWrap.translationCodeList);

                diagnosis.value = new ANY[] { codeD };
                // Every diagnosis gets exactly one author with a fixed template id, a fixed
                // assignedAuthor id and a fixed specialty code; only the time varies by record.
                POCD_MT000040Author author = new POCD_MT000040Author();
                diagnosis.author = new POCD_MT000040Author[] { author };
                author.templateId = new II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.119") };
                // The author time comes from entryDate, while the observation's effective time
                // uses startDate and endDate.
                if (dataWrap != null) author.time = parentCcdWrap.createTimeIntervalWithLow(dataWrap.entryDate);
                else author.time = parentCcdWrap.createTimeIntervalWithLow(null);
                author.assignedAuthor = new POCD_MT000040AssignedAuthor();
                author.assignedAuthor.id = new II[] { createIdentifier("2.16.840.1.113883.4.6", null, "1851620512") };
                author.assignedAuthor.code = createCodeE("207QA0505X", "2.16.840.1.113883.6.101", "Healthcare Provider Taxonomy (HIPAA)", "Adult Medicine");

                return entryRelationship;
            }

            #endregion

            #region diagnosticStudyPerformed

            /// <summary>
            /// Template ids for a diagnostic study observation, each with an extension argument.
            /// </summary>
            protected virtual List<II> diagnosticStudyPerformedV2TemplateId()
            {
                List<II> templateIdList = new List<II>();

                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.13", null, "2014-06-09"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.18", null, "2016-02-01"));

                return templateIdList;
            }

            /// <summary>
            /// Builds entry (DRIV) → Observation (OBS/EVN) for a diagnostic study, following the
            /// physical exam builder for guard, negation, code, narrative, status, time and author.
            /// It attaches at most one RSON reason per data type, then hands the same relationship
            /// list to diagnosticStudyPerformed_setResult so the result can go into value or into
            /// that list.
            /// </summary>
            protected virtual POCD_MT000040Entry createDiagnosticStudyPerformedV2(CqmStandard cqmStandard, DataWrapper dataWrap)
            {
                if (cqmStandard == null || dataWrap == null || dataWrap.Code == null) return null;

                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                entry.typeCode = x_ActRelationshipEntry.DRIV;

                POCD_MT000040Observation observation = new POCD_MT000040Observation();
                entry.Item = observation;

                observation.classCode = "OBS";
                observation.moodCode = x_ActMoodDocumentObservation.EVN;
                if (dataWrap.negation)
                {
                    observation.negationIndSpecified = true;
                    observation.negationInd = true;
                }

                observation.templateId = ValneVo.ToArray<II>(diagnosticStudyPerformedV2TemplateId());

                observation.id = new II[] { createIdForDataWrapGuid(dataWrap) };

                CD studyCode = null;
                entry_code(dataWrap, ref studyCode);
                observation.code = studyCode;

                observation.text = new ED();
                observation.text.Text = new string[1];
                StringBuilder sb = new StringBuilder("Diagnostic Study, Performed");
                // Code is non-null here because of the guard, so its description is read directly
                // when no negation value set name applies.
                if (dataWrap.negation && !String.IsNullOrEmpty(dataWrap.negationValueSetName)) sb.Append(": ").Append(dataWrap.negationValueSetName);
                else if (!String.IsNullOrEmpty(dataWrap.Code.Description)) sb.Append(": ").Append(dataWrap.Code.Description);
                observation.text.Text[0] = sb.ToString();

                observation.statusCode = createStatusCode(entryStatus.Completed);

                observation.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true, 1, true, true);

                List<POCD_MT000040Author> author = null;
                entry_author(dataWrap, ref author);
                observation.author = ValneVo.ToArray(author);

                List<POCD_MT000040EntryRelationship> entryRelationshipList = null;
                reasonObservations(dataWrap.dataWrapListDataTypeIdSorted, new List<EnumTypes_CQM.DataType>(new EnumTypes_CQM.DataType[] { EnumTypes_CQM.DataType.Reason }),
                    x_ActRelationshipEntryRelationship.RSON, ref entryRelationshipList);

                // The result goes into value, or (in overrides) into a REFR entryRelationship.
                diagnosticStudyPerformed_setResult(ref entryRelationshipList, observation, dataWrap);

                // The list becomes the array only after the result hook has run, so anything it
                // appends is included; converting first would lose those relationships.
                observation.entryRelationship = ValneVo.ToArray(entryRelationshipList);

                return entry;
            }
            #endregion

            #endregion

        }
    }
}
