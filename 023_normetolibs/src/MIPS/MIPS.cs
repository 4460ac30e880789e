/*
 * Lazily builds two template CqmStandard objects for the MIPS standard and hands out clones of
 * them. Each getter guards its template with an init flag and a lock object, constructs it once on
 * the first call, and from then on returns TemplateClone(ref lastId). The base template only sets
 * measure types and includeAllTriggered. The second adds a value set override and an include-all
 * DataCondition with a time period and five AND-joined sub conditions covering encounters,
 * procedures and communications. The caller's lastId counter is passed to every constructor that
 * takes it.
 */
using normeto.libs.CQM;
using normeto.opti.utilities;
using static PrineVex.EnumTypes;
using System;
using System.Collections.Generic;
using static normeto.libs.CQM.EnumTypes_CQM;
using CqmStandard = normeto.libs.CQM.CqmStandard;

namespace normeto.libs.MIPS
{
    class MIPS
    {
        /// <summary>
        /// Set only after baseCqmStandard is configured; it is read outside the lock so that later
        /// calls skip locking once the template exists.
        /// </summary>
        private static bool baseCqmStandard_isInit = false;
        /// <summary>
        /// Used only by getBaseCqmStandard to serialize the first build.
        /// </summary>
        private static readonly Object baseCqmStandard_lockObj = new Object();

        /// <summary>
        /// Returns a clone of a shared MIPS template measured on eCqm and Cqm types with no
        /// reporting period. The flag is tested twice: once without the lock so later calls are
        /// cheap, and again inside it so a thread that waited while another built the template does
        /// not build a second one. lastId goes to TemplateClone by reference, so the clone step may
        /// advance the caller's counter.
        /// </summary>
        public static CqmStandard getBaseCqmStandard(ref long lastId)
        {
            if (!baseCqmStandard_isInit)
            {
                lock (baseCqmStandard_lockObj)
                {
                    if (!baseCqmStandard_isInit)
                    {
                        baseCqmStandard = new CqmStandard(
                                         standard: EnumTypes_CQM.CqmStandard.MIPS,
                                         measureTypeList: new List<MeasureType>() { MeasureType.eCqm, MeasureType.Cqm },
                                         reportingPeriod: null
                                     );
                        // Assigned after construction, so this value holds whatever the
                        // constructor set.
                        baseCqmStandard.includeAllTriggered = true;
                        // Set last, so the unlocked check cannot pass before includeAllTriggered
                        // is assigned. If construction throws, the flag stays false and the next
                        // call builds the template again.
                        baseCqmStandard_isInit = true;
                    }
                }
            }
            // Every call, including the one that built the template, returns the result of
            // TemplateClone rather than the shared template itself.
            return baseCqmStandard.TemplateClone(ref lastId);
        }
        /// <summary>
        /// Within this class it is written only inside the locked block and afterwards only read
        /// for cloning.
        /// </summary>
        private static CqmStandard baseCqmStandard;

        /// <summary>
        /// Set only once the whole condition tree and initSub have completed.
        /// </summary>
        private static bool cqmAoaMoreStandard_isInit = false;
        /// <summary>
        /// Used only by getCqmAoaMoreStandard to serialize the first build.
        /// </summary>
        private static readonly Object cqmAoaMoreStandard_lockObj = new Object();

        /// <summary>
        /// Builds a MIPS template once and returns a clone of it on each call. Unlike the base
        /// template, it carries a standard-level value set override, sets includeAll and
        /// placeDataInMainCqmStandard to false, and holds a root include-all DataCondition with
        /// five sub conditions. The lastId of whichever caller triggers the build is passed to
        /// every DataCondition, the TimePeriod and initSub of the shared template. Later callers'
        /// counters reach only TemplateClone.
        /// </summary>
        public static CqmStandard getCqmAoaMoreStandard(ref long lastId)
        {
            if (!cqmAoaMoreStandard_isInit)
            {
                lock (cqmAoaMoreStandard_lockObj)
                {
                    if (!cqmAoaMoreStandard_isInit)
                    {
                        cqmAoaMoreStandard = new CqmStandard(
                                         standard: EnumTypes_CQM.CqmStandard.MIPS,
                                         measureTypeList: new List<MeasureType>() { MeasureType.eCqm, MeasureType.Cqm },
                                         reportingPeriod: null
                                     );
                        // The same value set string is attached here at standard level and again
                        // on each of the five sub conditions below. Changing it means changing all
                        // six places.
                        cqmAoaMoreStandard.standOverrideValueSet = new StandardOverrideValueSet(standard: EnumTypes_CQM.CqmStandard.MIPS, valueSet: "2.16.840.1.113883.3.6167.1.4.99");
                        cqmAoaMoreStandard.placeDataInMainCqmStandard = false;
                        cqmAoaMoreStandard.includeAllTriggered = true;
                        cqmAoaMoreStandard.includeAll = true;
                        // Root condition with a null data type. It carries the include-all flag
                        // and the time period, and acts as parent and container for the five sub
                        // conditions added to its subColl.list.
                        cqmAoaMoreStandard.includeAllDataCond = new DataCondition(
                            parent: cqmAoaMoreStandard,
                            dataType: null,
                            lastId: ref lastId
                        );
                        cqmAoaMoreStandard.includeAllDataCond.includeAll = true;
                        // The TimePeriod is parented to the root condition and also draws on the
                        // caller's lastId.
                        cqmAoaMoreStandard.includeAllDataCond.timePeriod = new normeto.libs.CQM.TimePeriod(
                                        parent: cqmAoaMoreStandard.includeAllDataCond,
                                        lastId: ref lastId
                                    );
                        cqmAoaMoreStandard.includeAllDataCond.timePeriod.pivotRange = PivotRange.WholeDataRangeToWholeTargetRange;
                        cqmAoaMoreStandard.includeAllDataCond.timePeriod.pivotDirection = PivotDirection.Near;
                        // Together with WholeDataRangeToWholeTargetRange, this counts an item whose time intersects
                        // the whole reporting date range, not just a window around a pivot date.
                        cqmAoaMoreStandard.includeAllDataCond.timePeriod.type = PrineVex.EnumTypes.Type.MultiplePatientEncounters;
                        // Reused for each of the five sub conditions. Each new DataCondition is
                        // added to the root's sub list before its fields are set, which works
                        // because the list holds that same object reference.
                        DataCondition dataCondSub;

                        // First sub condition: performed encounters, limited to the code list
                        // built below, with requiredCodeSystemName set to CPT.
                        dataCondSub = new DataCondition(
                                        parent: cqmAoaMoreStandard.includeAllDataCond,
                                        dataType: DataType.Encounter,
                                        lastId: ref lastId
                                    );
                        ValneVo.Add(ref cqmAoaMoreStandard.includeAllDataCond.subColl.list, dataCondSub);
                        dataCondSub.entryType = QrdaCat1EntryType.EncounterPerformed;
                        // All five sub conditions use LogicalOperator.AND.
                        dataCondSub.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                        dataCondSub.requiredCodeSystemName = "CPT";
                        // Each sub condition gets its own new StandardOverrideCollection, so no
                        // collection is shared between conditions even though they all hold the
                        // same value set.
                        dataCondSub.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                        dataCondSub.standOverrideValueSetColl.add(new StandardOverrideValueSet(standard: EnumTypes_CQM.CqmStandard.MIPS, valueSet: "2.16.840.1.113883.3.6167.1.4.99"));
                        // Starts as null and is filled by ValneVo.Add through ref. The
                        // resulting list feeds the code range collection for the
                        // encounter-performed condition.
                        List<Code> codeList = null;

                        Code code;
                        // Twenty-one codes follow in ascending order: four ophthalmological
                        // service codes from 92002 to 92014, new and established patient office
                        // visits (99201 to 99205 and 99211 to 99215), and initial and subsequent
                        // nursing facility care (99304 to 99310). All share the same codeSystem
                        // and the codeSystemName CPT4.
                        code = new Code(code: "92002", description: "Ophthalmological services: medical examination and evaluation with initiation of diagnostic and treatment program; intermediate, new patient", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "92004", description: "Ophthalmological services: medical examination and evaluation with initiation of diagnostic and treatment program; comprehensive, new patient, 1 or more visits", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "92012", description: "Ophthalmological services: medical examination and evaluation, with initiation or continuation of diagnostic and treatment program; intermediate, established patient", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "92014", description: "Ophthalmological services: medical examination and evaluation, with initiation or continuation of diagnostic and treatment program; comprehensive, established patient, 1 or more visits", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99201", description: "Office or other outpatient visit for the evaluation and management of a new patient... Usually, the presenting problem(s) are self limited or minor. Typically, 10 minutes are spent face-to-face with the patient and/or family.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99202", description: "Office or other outpatient visit for the evaluation and management of a new patient... Usually, the presenting problem(s) are of low to moderate severity. Typically, 20 minutes are spent face-to-face with the patient and/or family.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99203", description: "Office or other outpatient visit for the evaluation and management of a new patient... Usually, the presenting problem(s) are of moderate severity. Typically, 30 minutes are spent face-to-face with the patient and/or family.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99204", description: "Office or other outpatient visit for the evaluation and management of a new patient... Usually, the presenting problem(s) are of moderate to high severity. Typically, 45 minutes are spent face-to-face with the patient and/or family.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99205", description: "Office or other outpatient visit for the evaluation and management of a new patient... Usually, the presenting problem(s) are of moderate to high severity. Typically, 60 minutes are spent face-to-face with the patient and/or family.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99211", description: "Office or other outpatient visit for the evaluation and management of an established patient... Usually, the presenting problem(s) are minimal. Typically, 5 minutes are spent performing or supervising these services.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99212", description: "Office or other outpatient visit for the evaluation and management of an established patient... Usually, the presenting problem(s) are self limited or minor. Typically, 10 minutes are spent face-to-face with the patient and/or family.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99213", description: "Office or other outpatient visit for the evaluation and management of an established patient... Usually, the presenting problem(s) are of low to moderate severity. Typically, 15 minutes are spent face-to-face with the patient and/or family.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99214", description: "Office or other outpatient visit for the evaluation and management of an established patient… Usually, the presenting problem(s) are of moderate to high severity. Typically, 25 minutes are spent face-to-face with the patient and/or family.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99215", description: "Office or other outpatient visit for the evaluation and management of an established patient... Usually, the presenting problem(s) are of moderate to high severity. Typically, 40 minutes are spent face-to-face with the patient and/or family.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99304", description: "Initial nursing facility care, per day, for the evaluation and management of a patient... Usually, the problem(s) requiring admission are of low severity. Typically, 25 minutes are spent at the bedside and on the patient's facility floor or unit.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99305", description: "Initial nursing facility care, per day, for the evaluation and management of a patient... Usually, the problem(s) requiring admission are of moderate severity. Typically, 35 minutes are spent at the bedside and on the patient's facility floor or unit.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99306", description: "Initial nursing facility care, per day, for the evaluation and management of a patient… Usually, the problem(s) requiring admission are of high severity. Typically, 45 minutes are spent at the bedside and on the patient's facility floor or unit.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99307", description: "Subsequent nursing facility care, per day, for the evaluation and management of a patient... Usually, the patient is stable, recovering, or improving. Typically, 10 minutes are spent at the bedside and on the patient's facility floor or unit.", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99308", description: "Subsequent nursing facility care, per day, for the evaluation and management of a patient... Usually, the patient is responding inadequately to therapy or has developed a minor complication. Typically, 15 minutes are spent at the bedside and on the patien", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99309", description: "Subsequent nursing facility care, per day, for the evaluation and management of a patient... Usually, the patient has developed a significant complication or a significant new problem. Typically, 25 minutes are spent at the bedside and on the patient's fa", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);
                        code = new Code(code: "99310", description: "Subsequent nursing facility care, per day, for the evaluation and management of a patient... The patient may be unstable or may have developed a significant new problem requiring immediate physician attention. Typically, 35 minutes are spent at the bedsid", codeClass: null, codeSystem: "2.16.840.1.113883.6.12", codeSystemName: "CPT4");
                        ValneVo.Add(ref codeList, code);

                        // addCodes loads the code list into the collection, and the Sort then
                        // orders codeRangeList using CodeRange.CompareStartCodeCode.
                        CodeRangeCollection CodeRangeColl = new CodeRangeCollection();
                        CodeRangeColl.addCodes(codeList);
                        ValneVo.Sort(ref CodeRangeColl.codeRangeList, CodeRange.CompareStartCodeCode());
                        // Attached only after sorting, so the condition receives the ordered range
                        // list.
                        dataCondSub.CodeRangeColl = CodeRangeColl;

                        // Second sub condition: active encounters with the same value set override
                        // but no code range and no required code system name.
                        dataCondSub = new DataCondition(
                                        parent: cqmAoaMoreStandard.includeAllDataCond,
                                        dataType: DataType.Encounter,
                                        lastId: ref lastId
                                    );
                        ValneVo.Add(ref cqmAoaMoreStandard.includeAllDataCond.subColl.list, dataCondSub);
                        dataCondSub.entryType = QrdaCat1EntryType.EncounterActive;
                        dataCondSub.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                        dataCondSub.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                        dataCondSub.standOverrideValueSetColl.add(new StandardOverrideValueSet(standard: EnumTypes_CQM.CqmStandard.MIPS, valueSet: "2.16.840.1.113883.3.6167.1.4.99"));

                        // Third sub condition: performed procedures, configured like the
                        // active-encounter condition.
                        dataCondSub = new DataCondition(
                                        parent: cqmAoaMoreStandard.includeAllDataCond,
                                        dataType: DataType.Procedure,
                                        lastId: ref lastId
                                    );
                        ValneVo.Add(ref cqmAoaMoreStandard.includeAllDataCond.subColl.list, dataCondSub);
                        dataCondSub.entryType = QrdaCat1EntryType.ProcedurePerformed;
                        dataCondSub.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                        dataCondSub.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                        dataCondSub.standOverrideValueSetColl.add(new StandardOverrideValueSet(standard: EnumTypes_CQM.CqmStandard.MIPS, valueSet: "2.16.840.1.113883.3.6167.1.4.99"));

                        // Fourth sub condition: provider-to-provider communications.
                        // boolValueTarget is set to true only on this and the next condition.
                        dataCondSub = new DataCondition(
                                        parent: cqmAoaMoreStandard.includeAllDataCond,
                                        dataType: DataType.CommunicationFromProviderToProvider,
                                        lastId: ref lastId
                                    );
                        ValneVo.Add(ref cqmAoaMoreStandard.includeAllDataCond.subColl.list, dataCondSub);
                        dataCondSub.entryType = QrdaCat1EntryType.CommunicationFromProviderToProvider;
                        dataCondSub.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                        dataCondSub.boolValueTarget = true;
                        dataCondSub.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                        dataCondSub.standOverrideValueSetColl.add(new StandardOverrideValueSet(standard: EnumTypes_CQM.CqmStandard.MIPS, valueSet: "2.16.840.1.113883.3.6167.1.4.99"));

                        // Fifth sub condition: data type Referral paired with the entry type
                        // CommunicationFromProviderToPatient, also with boolValueTarget true.
                        dataCondSub = new DataCondition(
                                        parent: cqmAoaMoreStandard.includeAllDataCond,
                                        dataType: DataType.Referral,
                                        lastId: ref lastId
                                    );
                        ValneVo.Add(ref cqmAoaMoreStandard.includeAllDataCond.subColl.list, dataCondSub);
                        dataCondSub.entryType = QrdaCat1EntryType.CommunicationFromProviderToPatient;
                        dataCondSub.logicalOperator = PrineVex.EnumTypes.LogicalOperator.AND;
                        dataCondSub.boolValueTarget = true;
                        dataCondSub.standOverrideValueSetColl = new StandardOverrideCollection<StandardOverrideValueSet>();
                        dataCondSub.standOverrideValueSetColl.add(new StandardOverrideValueSet(standard: EnumTypes_CQM.CqmStandard.MIPS, valueSet: "2.16.840.1.113883.3.6167.1.4.99"));


                        // initSub runs once, after the whole condition tree is attached and before
                        // the flag is set, using the same lastId. If it throws, the flag stays
                        // false and the next call rebuilds the template from scratch.
                        cqmAoaMoreStandard.initSub(ref lastId);
                        cqmAoaMoreStandard_isInit = true;
                    }
                }
            }
            // Each caller gets a clone; this method never hands out the shared template itself.
            return cqmAoaMoreStandard.TemplateClone(ref lastId);
        }
        /// <summary>
        /// Assigned only inside the locked block of getCqmAoaMoreStandard.
        /// </summary>
        private static CqmStandard cqmAoaMoreStandard;
    }
}
