/*
 * Turns DataWrapper records into CDA entry objects for a patient data section: active medications,
 * medication orders, risk category assessments, performed assessments, patient characteristic
 * assertions and payers. Each create method checks its inputs and returns null when they are
 * unusable. Otherwise it builds an entry with type code DRIV around a substance administration or
 * an observation. That object gets template ids from small helper methods, an id from the
 * wrapper's guid, a narrative text line, effective times from parentCcdWrap, and reason links from
 * the wrapper's child list. The two medication builders also share the route and administration
 * unit helpers. Two nested holder classes pair each generated entry with the wrapper and measure
 * settings it came from.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CCD_SDTC;

using normeto.opti.utilities;

using normeto.libs.CQM;
using normeto.opti.umls;
using normeto.libs.Interface;
using static normeto.libs.Logic;
using normeto.opti.utilities;


using Cqm = normeto.libs.CQM.EnumTypes_CQM;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {

        #region patient data section

        public abstract partial class patientDataSection : ccdSection
        {
            // setMedicationAdministrationUnitCode
            //
            protected virtual void setMedicationAdministrationUnitCode(
                POCD_MT000040SubstanceAdministration substanceAdmin,
                MedicationOrder medOrder)
            {
                // With no substance administration there is nothing to fill, so the method returns
                // without touching anything.
                if (substanceAdmin == null) return;

                if (medOrder != null)
                {
                    // The unit item is resolved in a fixed order: the order's own Form, then the
                    // linked drug's Form, then a fixed fallback item. Each lookup probes the
                    // code-sorted medication form list with an item that carries only the code,
                    // compared with CompareCode.
                    SelectableItem item = null;
                    if (item == null && !string.IsNullOrEmpty(medOrder.Form))
                        item = ValneVo.SearchList_GetFirstMatching<SelectableItem>(
                            new SelectableItem(medOrder.Form, null), SelectableItem.getMedformsCodeSortedList(), SelectableItem.CompareCode());

                    // Reached only when the order's Form was empty or had no match. For example,
                    // with an empty medOrder.Form and Drug.Form "TAB", only "TAB" is looked up.
                    if (item == null && medOrder.Drug != null && !string.IsNullOrEmpty(medOrder.Drug.Form))
                        item = ValneVo.SearchList_GetFirstMatching<SelectableItem>(
                            new SelectableItem(medOrder.Drug.Form, null), SelectableItem.getMedformsCodeSortedList(), SelectableItem.CompareCode());

                    // The fallback makes sure that, whenever an order exists,
                    // administrationUnitCode is always a real coded value and never left null.
                    if (item == null)
                        item = new SelectableItem("C43002", "UNASSIGNED", "2.16.840.1.113883.3.26.1");

                    // The chosen item is turned into a CE bound to the fixed value set id, which
                    // is the same value set the no-order branch below records.
                    substanceAdmin.administrationUnitCode = createCodeE(item, "2.16.840.1.113883.3.88.12.3221.8.11");
                }
                else
                {
                    // With no order, the unit is still emitted as a CE with nullFlavor "NI" that
                    // carries the value set, so the element stays present.
                    substanceAdmin.administrationUnitCode = new CE();
                    substanceAdmin.administrationUnitCode.nullFlavor = "NI";
                    substanceAdmin.administrationUnitCode.valueSet = "2.16.840.1.113883.3.88.12.3221.8.11";
                }
            } // setMedicationAdministrationUnitCode

            // createMedicationActiveV2
            //
            protected virtual POCD_MT000040Entry createMedicationActiveV2(CqmStandard cqmStandard, DataWrapper dataWrap)
            {
                // Guard: returns null unless the standard, the wrapper, its data and its Code all
                // exist, and the Code carries either a code string or a nullFlavor. The data must
                // also be a BasicOrder. A code with only a nullFlavor passes and later turns into
                // a negated entry.
                if (cqmStandard == null || dataWrap == null || dataWrap.data == null || dataWrap.Code == null ||
                    (string.IsNullOrEmpty(dataWrap.Code.CodeStr) && string.IsNullOrEmpty(dataWrap.Code.nullFlavor)) ||
                    (!(dataWrap.data is BasicOrder))) return null;

                BasicOrder basicOrder = (BasicOrder)dataWrap.data;

                // Only orders whose Item is a MedicationOrder become medication entries; any other
                // order kind yields null.
                if (basicOrder.Item == null || !(basicOrder.Item is MedicationOrder)) return null;
                MedicationOrder medOrder = (MedicationOrder)basicOrder.Item;

                // ignoreMedication gets the final say; when it returns true, no entry is produced
                // for this wrapper.
                if (ignoreMedication(dataWrap, medOrder)) return null;

                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                entry.typeCode = x_ActRelationshipEntry.DRIV;

                POCD_MT000040SubstanceAdministration substanceAdmin = new POCD_MT000040SubstanceAdministration();
                // Negation is set either by the wrapper's negation flag or by a Code that has a
                // nullFlavor. Code is already known to be non-null from the guard above.
                if (dataWrap.negation || (dataWrap.Code != null && !string.IsNullOrEmpty(dataWrap.Code.nullFlavor)))
                {
                    substanceAdmin.negationIndSpecified = true;
                    substanceAdmin.negationInd = true;
                }
                entry.Item = substanceAdmin;

                substanceAdmin.classCode = "SBADM";
                // EVN mood records this as something taking place, unlike the RQO mood used by
                // createMedicationOrderV2.
                substanceAdmin.moodCode = x_DocumentSubstanceMood.EVN;

                substanceAdmin.templateId = ValneVo.ToArray(medicationActiveV2TemplateId());

                // The id is built from this wrapper by createIdForDataWrapGuid, not generated
                // fresh like the manufactured product id below.
                substanceAdmin.id = new II[] { createIdForDataWrapGuid(dataWrap) };

                substanceAdmin.text = new ED();
                // The text is a fixed label plus the code description when one exists, for example
                // "Medication, Active: Aspirin 81 MG".
                StringBuilder str = new StringBuilder("Medication, Active");
                if (!string.IsNullOrEmpty(dataWrap.Code.Description))
                    str.Append(": ").Append(dataWrap.Code.Description);
                substanceAdmin.text.Text = new String[] { str.ToString() };

                substanceAdmin.statusCode = createCodeS("active");

                // The first effective time is the start and end interval of the wrapper, built by
                // the parent wrapper with no extra options.
                IVL_TS IVLdates = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate);

                // A second, periodic time carries the dosing frequency. Operator A marks it, in
                // HL7 set terms, as intersected with the interval before it.
                PIVL_TS PIVL_TSrate = new PIVL_TS();
                PIVL_TSrate.institutionSpecified1 = true;
                PIVL_TSrate.@operator = SetOperator.A;
                PIVL_TSrate.period = new PQ();

                // Only the first entry in Directions is read. With a Rate whose Period is
                // non-empty, the value is Occurances and the unit is the UCUM code matched to
                // Period. For example, Occurances 2 and Period "h" give value "2", unit "h". If
                // Period has no UCUM match, the value is still set but the unit is left empty.
                // Without such a rate, the period gets nullFlavor "NA".
                if (ValneVo.NotNullOrEmpty(medOrder.Directions) && (medOrder.Directions[0].Rate != null) &&
                    (!string.IsNullOrEmpty(medOrder.Directions[0].Rate.Period)))
                {
                    PIVL_TSrate.period.value = medOrder.Directions[0].Rate.Occurances.ToString();
                    if (!string.IsNullOrEmpty(medOrder.Directions[0].Rate.Period))
                    {
                        SelectableItem searchItem = new SelectableItem(medOrder.Directions[0].Rate.Period, null);
                        SelectableItem sysItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(
                            searchItem, SelectableItem.getUcumListCodeSorted(), SelectableItem.CompareCode());
                        if (sysItem != null)
                        {
                            PIVL_TSrate.period.unit = sysItem.Code;
                        }
                    }
                }
                else
                    PIVL_TSrate.period.nullFlavor = "NA";

                // The order here is fixed: the interval comes first and the periodic rate second.
                substanceAdmin.effectiveTime = new SXCM_TS[] { IVLdates, PIVL_TSrate };

                // The route code is filled by setMedicationRouteCode from the same order.
                setMedicationRouteCode(substanceAdmin, medOrder);

                // The dose value comes from the first direction's PeriodicAmount. In this active
                // variant no dose unit is set, unlike the order variant. With no amount, the dose
                // is a nullFlavor "NA" quantity.
                substanceAdmin.doseQuantity = new IVL_PQ();
                if (ValneVo.NotNullOrEmpty(medOrder.Directions) && (medOrder.Directions[0].PeriodicAmount != null))
                    substanceAdmin.doseQuantity.value = medOrder.Directions[0].PeriodicAmount.Value.ToString();
                else
                {
                    substanceAdmin.doseQuantity = new IVL_PQ();
                    substanceAdmin.doseQuantity.nullFlavor = "NA";
                }
                // The administration unit comes from the form lookup, not from the dose units.
                setMedicationAdministrationUnitCode(substanceAdmin, medOrder);

                // Consumable
                substanceAdmin.consumable = new POCD_MT000040Consumable();
                // The coded medication itself is stored as the consumable material's code, made
                // from dataWrap.Code, and not as the substance administration's own code.
                substanceAdmin.consumable.manufacturedProduct = new POCD_MT000040ManufacturedProduct();
                substanceAdmin.consumable.manufacturedProduct.classCodeSpecified = true;
                substanceAdmin.consumable.manufacturedProduct.classCode = RoleClassManufacturedProduct.MANU;
                substanceAdmin.consumable.manufacturedProduct.templateId = new II[] {
                    createIdentifier("2.16.840.1.113883.10.20.22.4.23", null, "2014-06-09") };
                // The manufactured product gets a new id from createUniqueId on every call, so it
                // is not tied to the wrapper's guid.
                substanceAdmin.consumable.manufacturedProduct.id = new II[] { createUniqueId() };
                POCD_MT000040Material material = new POCD_MT000040Material();
                substanceAdmin.consumable.manufacturedProduct.Item = material;
                material.code = createCodeE(dataWrap.Code);

                // The list starts as null and is filled by reference. Only child wrappers of type
                // AssessmentPerformed are linked, each as an RSON (reason) relationship.
                List<POCD_MT000040EntryRelationship> entryRelList = null;

                // Reason Observations
                reasonObservations(dataWrap.dataWrapListDataTypeIdSorted,
                    new List<Cqm.DataType>(new Cqm.DataType[] { Cqm.DataType.AssessmentPerformed }),
                    x_ActRelationshipEntryRelationship.RSON, ref entryRelList);

                substanceAdmin.entryRelationship = ValneVo.ToArray(entryRelList);

                return entry;
            } // createMedicationActiveV2

            // createMedicationOrderV2
            //
            protected virtual List<II> medicationOrderV2TemplateId()
            {
                // Returns a single template id with a version extension; the order builder uses it
                // for its substance administration.
                List<II> list = new List<II>();
                ValneVo.Add<II>(ref list, createIdentifier("2.16.840.1.113883.10.20.24.3.47", null, "2016-02-01"));
                return list;
            } // medicationOrderV2TemplateId

            /// <summary>
            /// Returns the author template id, which has no extension.
            /// </summary>
            protected virtual List<II> medicationOrder_author_templateId()
            {
                List<II> list = new List<II>();
                ValneVo.Add<II>(ref list, createIdentifier("2.16.840.1.113883.10.20.22.4.119"));
                return list;
            } // medicationOrder_author_templateId

            /// <summary>
            /// Returns one freshly generated id each time it is called, so every author gets a
            /// distinct id.
            /// </summary>
            protected virtual List<II> medicationOrder_author_id()
            {
                List<II> list = new List<II>();
                ValneVo.Add<II>(ref list, createUniqueId());
                return list;
            } // medicationOrder_author_id

            /// <summary>
            /// Same guard as createMedicationActiveV2: null input, a code without CodeStr or
            /// nullFlavor, or a non-BasicOrder data all yield null.
            /// </summary>
            protected virtual POCD_MT000040Entry createMedicationOrderV2(CqmStandard cqmStandard, DataWrapper dataWrap)
            {
                if (cqmStandard == null || dataWrap == null || dataWrap.data == null || dataWrap.Code == null ||
                    (string.IsNullOrEmpty(dataWrap.Code.CodeStr) && string.IsNullOrEmpty(dataWrap.Code.nullFlavor)) ||
                    (!(dataWrap.data is BasicOrder))) return null;

                BasicOrder basicOrder = (BasicOrder)dataWrap.data;

                if (basicOrder.Item == null || !(basicOrder.Item is MedicationOrder)) return null;
                MedicationOrder medOrder = (MedicationOrder)basicOrder.Item;

                // As in the active variant, ignoreMedication can suppress the entry.
                if (ignoreMedication(dataWrap, medOrder)) return null;

                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                entry.typeCode = x_ActRelationshipEntry.DRIV;

                POCD_MT000040SubstanceAdministration substanceAdmin = new POCD_MT000040SubstanceAdministration();
                if (dataWrap.negation || (dataWrap.Code != null && !string.IsNullOrEmpty(dataWrap.Code.nullFlavor)))
                {
                    substanceAdmin.negationIndSpecified = true;
                    substanceAdmin.negationInd = true;
                }
                entry.Item = substanceAdmin;

                substanceAdmin.classCode = "SBADM";
                // RQO mood marks this as a requested or ordered administration rather than one
                // taking place.
                substanceAdmin.moodCode = x_DocumentSubstanceMood.RQO;

                substanceAdmin.templateId = ValneVo.ToArray(medicationOrderV2TemplateId());

                substanceAdmin.id = new II[] { createIdForDataWrapGuid(dataWrap) };

                substanceAdmin.text = new ED();
                StringBuilder str = new StringBuilder("Medication, Order");
                if (!string.IsNullOrEmpty(dataWrap.Code.Description))
                    str.Append(": ").Append(dataWrap.Code.Description);
                substanceAdmin.text.Text = new String[] { str.ToString() };

                substanceAdmin.statusCode = createCodeS("active");

                // Unlike the active variant, the interval is built with the extra arguments true,
                // 1, true, true, the same set used by createRiskCategoryAssessment.
                IVL_TS IVLdates = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true, 1, true, true);

                PIVL_TS PIVL_TSrate = new PIVL_TS();
                PIVL_TSrate.institutionSpecified1 = true;
                PIVL_TSrate.@operator = SetOperator.A;
                PIVL_TSrate.period = new PQ();

                // The rate is read from the first direction just as in the active variant: the
                // value is Occurances, the unit is the UCUM match for Period, and nullFlavor "NA"
                // is used when no period is given.
                if (ValneVo.NotNullOrEmpty(medOrder.Directions) && (medOrder.Directions[0].Rate != null) &&
                    (!string.IsNullOrEmpty(medOrder.Directions[0].Rate.Period)))
                {
                    PIVL_TSrate.period.value = medOrder.Directions[0].Rate.Occurances.ToString();
                    if (!string.IsNullOrEmpty(medOrder.Directions[0].Rate.Period))
                    {
                        SelectableItem searchItem = new SelectableItem(medOrder.Directions[0].Rate.Period, null);
                        SelectableItem sysItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(searchItem, SelectableItem.getUcumListCodeSorted(), SelectableItem.CompareCode());
                        if (sysItem != null)
                        {
                            PIVL_TSrate.period.unit = sysItem.Code;
                        }
                    }
                }
                else
                    PIVL_TSrate.period.nullFlavor = "NA";

                substanceAdmin.effectiveTime = new SXCM_TS[] { IVLdates, PIVL_TSrate };
                setMedicationRouteCode(substanceAdmin, medOrder);

                substanceAdmin.doseQuantity = new IVL_PQ();
                // The order variant also sets the dose unit. The UCUM list is searched for
                // PeriodicAmount.Units, so Value 5 with Units "mg" gives value "5" and unit "mg".
                // When nothing matches, the value is kept and the unit is left empty.
                if (ValneVo.NotNullOrEmpty(medOrder.Directions) && (medOrder.Directions[0].PeriodicAmount != null))
                {
                    substanceAdmin.doseQuantity.value = medOrder.Directions[0].PeriodicAmount.Value.ToString();
                    if (!string.IsNullOrEmpty(medOrder.Directions[0].PeriodicAmount.Units))
                    {
                        SelectableItem searchItem = new SelectableItem(medOrder.Directions[0].PeriodicAmount.Units, null);
                        SelectableItem sysItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(searchItem, SelectableItem.getUcumListCodeSorted(), SelectableItem.CompareCode());
                        if (sysItem != null)
                        {
                            substanceAdmin.doseQuantity.unit = sysItem.Code;
                        }
                    }
                }
                else
                {
                    substanceAdmin.doseQuantity = new IVL_PQ();
                    substanceAdmin.doseQuantity.nullFlavor = "NA";
                }
                // The administration unit is still taken from the form lookup, separate from the
                // dose unit above.
                setMedicationAdministrationUnitCode(substanceAdmin, medOrder);

                // Consumable
                substanceAdmin.consumable = new POCD_MT000040Consumable();
                substanceAdmin.consumable.manufacturedProduct = new POCD_MT000040ManufacturedProduct();
                substanceAdmin.consumable.manufacturedProduct.classCodeSpecified = true;
                substanceAdmin.consumable.manufacturedProduct.classCode = RoleClassManufacturedProduct.MANU;
                substanceAdmin.consumable.manufacturedProduct.templateId = new II[] {
                    createIdentifier("2.16.840.1.113883.10.20.22.4.23", null, "2014-06-09") };
                substanceAdmin.consumable.manufacturedProduct.id = new II[] { createUniqueId() };
                POCD_MT000040Material material = new POCD_MT000040Material();
                substanceAdmin.consumable.manufacturedProduct.Item = material;
                // As in the active variant, the medication code goes on the consumable material.
                material.code = createCodeE(dataWrap.Code);

                // Author
                POCD_MT000040Author author = new POCD_MT000040Author();
                // Exactly one author is attached. Its time is the wrapper's start date, and its
                // assigned author carries the single fresh id from medicationOrder_author_id.
                substanceAdmin.author = new POCD_MT000040Author[] { author };
                author.templateId = ValneVo.ToArray(medicationOrder_author_templateId());
                author.time = parentCcdWrap.createTimestamp(dataWrap.startDate);
                author.assignedAuthor = new POCD_MT000040AssignedAuthor();
                author.assignedAuthor.id = ValneVo.ToArray(medicationOrder_author_id());

                List<POCD_MT000040EntryRelationship> entryRelList = null;

                // Reason Observations
                reasonObservations(dataWrap.dataWrapListDataTypeIdSorted,
                    new List<Cqm.DataType>(new Cqm.DataType[] { Cqm.DataType.AssessmentPerformed }),
                    x_ActRelationshipEntryRelationship.RSON, ref entryRelList);

                substanceAdmin.entryRelationship = ValneVo.ToArray(entryRelList);

                return entry;
            } // createMedicationOrderV2

            // createRiskCategoryAssessment
            //
            protected virtual List<II> riskCategoryAssessmentTemplateId()
            {
                // Returns a single template id with a version extension for risk category
                // assessment observations.
                List<II> list = new List<II>();
                ValneVo.Add<II>(ref list, createIdentifier("2.16.840.1.113883.10.20.24.3.69", null, "2016-02-01"));
                return list;
            } // riskCategoryAssessmentTemplateId

            protected virtual POCD_MT000040Entry createRiskCategoryAssessment(CqmStandard cqmStandard, DataWrapper dataWrap)
            {
                // The guard is looser than the medication one: data, a code string and a
                // nullFlavor are not required, only a non-null Code.
                if (cqmStandard == null || dataWrap == null || dataWrap.Code == null) return null;

                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                entry.typeCode = x_ActRelationshipEntry.DRIV;

                POCD_MT000040Observation observation = new POCD_MT000040Observation();
                entry.Item = observation;

                observation.classCode = "OBS";
                observation.moodCode = x_ActMoodDocumentObservation.EVN;

                // Here negation comes only from the wrapper flag. A nullFlavor on the Code does
                // not negate, unlike in the medication builders.
                if (dataWrap.negation)
                {
                    observation.negationIndSpecified = true;
                    observation.negationInd = true;
                }

                observation.templateId = ValneVo.ToArray(riskCategoryAssessmentTemplateId());
                observation.id = new II[] { createIdForDataWrapGuid(dataWrap) };
                observation.code = createCodeD(dataWrap.Code);

                observation.text = new ED();
                observation.text.Text = new String[1];
                StringBuilder str = new StringBuilder("Risk Category Assessment");
                // When negated and a negation value set name exists, that name is used in the text
                // instead of the code description. For example, it gives "Risk Category
                // Assessment: <value set name>".
                if (dataWrap.negation && !string.IsNullOrEmpty(dataWrap.negationValueSetName))
                    str.Append(": ").Append(dataWrap.negationValueSetName);
                else if (!string.IsNullOrEmpty(dataWrap.Code.Description))
                    str.Append(": ").Append(dataWrap.Code.Description);
                observation.text.Text[0] = str.ToString();

                // The interval uses the same extra arguments (true, 1, true, true) as the
                // medication order.
                observation.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true, 1, true, true);

                observation.statusCode = createStatusCode(ccdWrapper.entryStatus.Completed);

                // The result value is always a single CD with nullFlavor "UNK", whatever the
                // wrapper holds.
                CD value = new CD();
                value.nullFlavor = "UNK";
                observation.value = new ANY[] { value };

                List<POCD_MT000040EntryRelationship> entryRelList = null;

                // Reason Observations
                reasonObservations(dataWrap.dataWrapListDataTypeIdSorted,
                    new List<Cqm.DataType>(new Cqm.DataType[] { Cqm.DataType.MedicationDiscrepancyObservation,
                    Cqm.DataType.AssessmentPerformed }),
                    x_ActRelationshipEntryRelationship.RSON, ref entryRelList);

                observation.entryRelationship = ValneVo.ToArray(entryRelList);

                return entry;
            } // createRiskCategoryAssessment

            // createAssessmentPerformed
            //
            protected virtual List<II> assessmentPerformedTemplateId()
            {
                // Returns a single template id with a version extension for performed assessment
                // observations.
                List<II> list = new List<II>();
                ValneVo.Add<II>(ref list, createIdentifier("2.16.840.1.113883.10.20.24.3.144", null, "2016-08-01"));
                return list;
            } // assessmentPerformedTemplateId

            protected virtual POCD_MT000040Entry createAssessmentPerformed(CqmStandard cqmStandard, DataWrapper dataWrap)
            {
                // Only the standard, the wrapper and its Code are required.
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

                observation.templateId = ValneVo.ToArray(assessmentPerformedTemplateId());
                observation.id = new II[] { createIdForDataWrapGuid(dataWrap) };
                observation.code = createCodeD(dataWrap.Code);

                observation.text = new ED();
                observation.text.Text = new String[1];
                StringBuilder str = new StringBuilder("Assessment Performed");
                // The text follows the same rule as the risk assessment: a negation value set name
                // is preferred over the code description when negated.
                if (dataWrap.negation && !string.IsNullOrEmpty(dataWrap.negationValueSetName))
                    str.Append(": ").Append(dataWrap.negationValueSetName);
                else if (!string.IsNullOrEmpty(dataWrap.Code.Description))
                    str.Append(": ").Append(dataWrap.Code.Description);
                observation.text.Text[0] = str.ToString();

                // This interval passes only one extra argument, true, unlike the risk assessment
                // and medication order calls.
                observation.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true);

                observation.statusCode = createStatusCode(ccdWrapper.entryStatus.Completed);

                List<POCD_MT000040Author> authors = null;
                // The authors are collected by entry_author into a list passed by reference, then
                // turned into an array.
                entry_author(dataWrap, ref authors);
                observation.author = ValneVo.ToArray(authors);

                List<ANY> values = null;
                // Each child wrapper that has a Code adds one coded value, and children without a
                // Code are skipped. For example, three children with one null Code give two
                // values. The same child list is also handed to reasonObservations below.
                if (ValneVo.NotNullOrEmpty(dataWrap.dataWrapListDataTypeIdSorted))
                {
                    foreach (DataWrapper dWrap in dataWrap.dataWrapListDataTypeIdSorted)
                    {
                        if (dWrap.Code == null)
                            continue;

                        CD v = createCodeD(dWrap.Code);
                        ValneVo.Add<ANY>(ref values, v);
                    }
                }

                // When no child contributed a value, a single nullFlavor "UNK" value keeps the
                // element present.
                if (!ValneVo.NotNullOrEmpty(values))
                {
                    CD v = new CD();
                    v.nullFlavor = "UNK";
                    ValneVo.Add<ANY>(ref values, v);
                }

                observation.value = ValneVo.ToArray(values);

                List<POCD_MT000040EntryRelationship> entryRelList = null;

                // Reason Observations
                reasonObservations(dataWrap.dataWrapListDataTypeIdSorted,
                    new List<Cqm.DataType>(new Cqm.DataType[] { Cqm.DataType.MedicationDiscrepancyObservation,
                    Cqm.DataType.AssessmentPerformed }),
                    x_ActRelationshipEntryRelationship.RSON, ref entryRelList);

                observation.entryRelationship = ValneVo.ToArray(entryRelList);

                return entry;
            } // createAssessmentPerformed

            // createPatientCharacteristicObservationAssertionV2
            //
            protected virtual List<II> patientCharacteristicObservationAssertionV2TemplateId()
            {
                List<II> list = new List<II>();
                ValneVo.Add<II>(ref list, createIdentifier("2.16.840.1.113883.10.20.24.3.103", null, "2016-02-01"));
                return list;
            } // patientCharacteristicObservationAssertionV2TemplateId

            protected virtual POCD_MT000040Entry createPatientCharacteristicObservationAssertionV2(CqmStandard cqmStandard, DataWrapper dataWrap)
            {
                // Unlike the assessment builders, this one also requires dataWrap.data to be set.
                if (cqmStandard == null || dataWrap == null || dataWrap.data == null || dataWrap.Code == null) return null;

                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                entry.typeCode = x_ActRelationshipEntry.DRIV;

                POCD_MT000040Observation observation = new POCD_MT000040Observation();
                entry.Item = observation;

                observation.classCode = "OBS";
                observation.moodCode = x_ActMoodDocumentObservation.EVN;

                observation.templateId = ValneVo.ToArray(patientCharacteristicObservationAssertionV2TemplateId());

                observation.id = new II[] { createIdForDataWrapGuid(dataWrap) };

                // The observation code is the fixed "ASSERTION" code; the wrapper's own code is
                // placed in value instead.
                observation.code = createCode("ASSERTION", "2.16.840.1.113883.5.4");

                observation.text = new ED();
                observation.text.Text = new String[1];
                observation.text.Text[0] = "Patient Characteristic Observation Assertion";
                if (dataWrap.Code != null && !string.IsNullOrEmpty(dataWrap.Code.Description))
                    observation.text.Text[0] += ": " + dataWrap.Code.Description;

                observation.statusCode = createCodeS("completed");

                // This interval call passes the extra "UNK" argument, which the other builders
                // here do not.
                observation.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, dataWrap.endDate, true, "UNK", 1, true, true);

                // The single value is the wrapper's code, made with createCodeD.
                observation.value = new ANY[] { createCodeD(dataWrap.Code) };

                return entry;
            } // createPatientCharacteristicObservationAssertionV2

            // createPatientCharacteristicPayer
            //
            protected virtual List<II> patientCharacteristicPayerTemplateId(CqmStandard cqmStandard)
            {
                // The first template id is always added. A second, versioned one is added only
                // when the standard is Ep, so the list has one or two items.
                List<II> list = new List<II>();
                ValneVo.Add<II>(ref list, createIdentifier("2.16.840.1.113883.10.20.24.3.55"));
                if (cqmStandard.stand.Value.Equals(Cqm.CqmStandard.Ep))
                    ValneVo.Add<II>(ref list, createIdentifier("2.16.840.1.113883.3.6167.1.3.7", null, "2015-06-01"));
                return list;
            } // patientCharacteristicPayerTemplateId

            /// <summary>
            /// Only the start date is passed, with high given as null, so the payer interval is
            /// built from its start alone.
            /// </summary>
            protected virtual IVL_TS patientCharacteristicPayerEffectiveTime(CqmStandard cqmStandard, DataWrapper dataWrap)
            {
                return parentCcdWrap.createTimeIntervalWithLowHigh(dataWrap.startDate, null, true);
            } // patientCharacteristicPayerEffectiveTime

            protected virtual POCD_MT000040Entry createPatientCharacteristicPayer(CqmStandard cqmStandard, DataWrapper dataWrap)
            {
                // Only the wrapper is checked here. cqmStandard is passed on to the template id
                // helper, which reads cqmStandard.stand.
                if (dataWrap == null) return null;

                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                entry.typeCode = x_ActRelationshipEntry.DRIV;

                POCD_MT000040Observation observation = new POCD_MT000040Observation();
                entry.Item = observation;

                observation.classCode = "OBS";
                observation.moodCode = x_ActMoodDocumentObservation.EVN;

                observation.templateId = ValneVo.ToArray(patientCharacteristicPayerTemplateId(cqmStandard));
                observation.id = new II[] { createIdForDataWrapGuid(dataWrap) };

                // The observation code is the fixed LOINC "Payment source" code. The actual payer
                // is placed as a coded value from dataWrap.Code.
                observation.code = createCode("48768-6", "2.16.840.1.113883.6.1", "LOINC", "Payment source");

                // The effective time comes from a separate virtual method, so subclasses can
                // change it without rebuilding the whole entry.
                observation.effectiveTime = patientCharacteristicPayerEffectiveTime(cqmStandard, dataWrap);

                observation.statusCode = createStatusCode(entryStatus.Completed);

                observation.text = new ED();
                observation.text.Text = new String[1];
                observation.text.Text[0] = "Patient Characteristic Payer";
                // The text is "Patient Characteristic Payer", with the payer's code description
                // added when one exists.
                if (dataWrap.Code != null && !string.IsNullOrEmpty(dataWrap.Code.Description))
                    observation.text.Text[0] += ": " + dataWrap.Code.Description;

                observation.value = new ANY[] { createCodeD(dataWrap.Code) };

                return entry;
            } // createPatientCharacteristicPayer

            /// <summary>
            /// Groups entry wrappers under one CQM standard and an optional measure type. The
            /// constructor does not create entryWrapList, so it stays null until something assigns
            /// it.
            /// </summary>
            public class EntryWrapperCollection
            {
                public Cqm.CqmStandard standard;
                public Cqm.MeasureType? measureType;

                public List<EntryWrapper> entryWrapList;

                public EntryWrapperCollection(Cqm.CqmStandard standard,
                    Cqm.MeasureType? measureType = null)
                {
                    this.standard = standard;
                    this.measureType = measureType;
                }
            }

            public partial class EntryWrapper
            {
                /// <summary>
                /// Back reference to the collection that owns this wrapper, so the wrapper can
                /// reach its standard and measure type.
                /// </summary>
                public EntryWrapperCollection parentEntryWrapColl;

                public List<ClinicalQualityMeasureSpec> measureSettingsList;
                public POCD_MT000040Entry entry;
                public DataWrapper dataWrap;

                /// <summary>
                /// Stores the generated entry together with the DataWrapper it was built from and
                /// the measure spec list. All four references are kept exactly as passed, with no
                /// null checks.
                /// </summary>
                public EntryWrapper(EntryWrapperCollection parentEntryWrapColl,
                    List<ClinicalQualityMeasureSpec> measureSettingsList,
                    POCD_MT000040Entry entry,
                    DataWrapper dataWrap)
                {
                    this.parentEntryWrapColl = parentEntryWrapColl;
                    this.measureSettingsList = measureSettingsList;
                    this.entry = entry;
                    this.dataWrap = dataWrap;
                }
            }
        }

        #endregion
    }
}
