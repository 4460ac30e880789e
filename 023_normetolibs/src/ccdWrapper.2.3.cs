/*
 * Extends the 2019 section for a 2020 variant, changing its section header, several template
 * identifiers and the provider-to-provider communication output. The parameterless constructor
 * creates the three entry wrapper collections with fixed standard and measure type pairs. The
 * constructor that takes a parent wrapper leaves them to the base. diagnosis_sub_acts gathers
 * related wrappers by data type and appends one relationship per match that diagnosis_sub_act
 * returns.
 */
using CCD_SDTC;
using normeto.opti.utilities;
using System.Linq;
using CqmDataWrapper = normeto.libs.CQM.DataWrapper;

namespace normeto.libs
{
    public partial class ccdWrapper
    {
        public partial class patientDataSection_AOAMORE_2020 : ccdWrapper.patientDataSection_AOAMORE_2019
        {
            /// <summary>
            /// The Process and Outcome collections both use ExpandedCQM, and the registry
            /// collection uses AoaRegistry with no measure type. These assignments run after the
            /// base constructor, so they replace any values it set.
            /// </summary>
            public patientDataSection_AOAMORE_2020() : base() {
                eCqmDataEntryWrapColl = new patientDataSection.EntryWrapperCollection(CQM.EnumTypes_CQM.CqmStandard.ExpandedCQM, CQM.EnumTypes_CQM.MeasureType.Process); 
                cqmDataEntryWrapColl = new patientDataSection.EntryWrapperCollection(CQM.EnumTypes_CQM.CqmStandard.ExpandedCQM, CQM.EnumTypes_CQM.MeasureType.Outcome);
                aoaRegistryDataEntryWrapColl = new patientDataSection.EntryWrapperCollection(CQM.EnumTypes_CQM.CqmStandard.AoaRegistry, null); 
            }

            /// <summary>
            /// This constructor creates no collections itself and relies on the base constructor
            /// that takes the parent.
            /// </summary>
            public patientDataSection_AOAMORE_2020(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }

            protected override void generateSectionHeader()
            {
                var templateIdCollection = new System.Collections.Generic.List<II>();

                // The first identifier is created without an extension.
                templateIdCollection.Add(createIdentifier("2.16.840.1.113883.10.20.17.2.4"));
                templateIdCollection.Add(createIdentifier("2.16.840.1.113883.10.20.24.2.1", null, "2018-10-01"));
                templateIdCollection.Add(createIdentifier("2.16.840.1.113883.10.20.24.2.1.1", null, "2019-02-01"));

                // The header template list is assigned fresh, replacing any earlier
                // section.templateId.
                section.templateId = templateIdCollection.ToArray();                 
            }



            /// <summary>
            /// A single author template id, built new on each call.
            /// </summary>
            protected override System.Collections.Generic.List<II> entry_author_templateId()
            { 
                var templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.155", null, "2017-08-01"));
                return templateIdList; 
            }

            protected override System.Collections.Generic.List<II> communicationFromProviderToProviderV2TemplateId() { 
                var templateIdList = new System.Collections.Generic.List<II>(); 
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.156", null, "2018-10-01"));
                return templateIdList; 
            }

            /// <summary>
            /// The incoming code is ignored. Every communication gets a code built with only the
            /// UNK argument set.
            /// </summary>
            protected override CD communicationFromProviderToProvider_code(Code code)
            {
                return createCodeD(new Code(null, null, null, null, null, null, "UNK"));
            }

            protected override CE communicationFromProviderToProvider_participant_participantRole_code()
            {
                // The participant role is always the fixed SNOMED CT code labelled healthcare
                // professional.
                return createCodeE("223366009", "2.16.840.1.113883.6.96", "SNOMED CT", "Healthcare professional (occupation)");
            }

            /// <summary>
            /// Fixed to true for this section, whatever the data.
            /// </summary>
            protected override bool communicationFromProviderToProvider_shouldReturnIfNoReferringObservations()
            {
                return true;
            }

            /// <summary>
            /// The same first identifier as the 2019 override, with a different extension on the
            /// second.
            /// </summary>
            protected override System.Collections.Generic.List<II> medicationOrderV2TemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.42", null, "2014-06-09"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.47", null, "2018-10-01"));
                return templateIdList;
            }


            /// <summary>
            /// The same identifiers and order as the 2019 override, with a different extension on
            /// the first.
            /// </summary>
            protected override System.Collections.Generic.List<II> procedurePerformedV2TemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.64", null, "2018-10-01"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.14", null, "2014-06-09"));
                return templateIdList;
            }

            /// <summary>
            /// Two identifiers, added in this order.
            /// </summary>
            protected override System.Collections.Generic.List<II> interventionOrderTemplateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.39", null, "2014-06-09"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.31", null, "2017-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// A new virtual hook that returns the same two identifiers as
            /// interventionOrderTemplateId.
            /// </summary>
            protected virtual System.Collections.Generic.List<II> symptomTemplateId() {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.39", null, "2014-06-09"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.31", null, "2017-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// A single template id for the diagnosis sub-act.
            /// </summary>
            protected override System.Collections.Generic.List<II> diagnosis_sub_act_templateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.80", null, "2015-08-01"));
                return templateIdList;
            }

            /// <summary>
            /// A single template id for the diagnosis sub-observation.
            /// </summary>
            protected override System.Collections.Generic.List<II> diagnosis_sub_observation_templateId()
            {
                System.Collections.Generic.List<II> templateIdList = new System.Collections.Generic.List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.22.4.4", null, "2015-08-01"));
                return templateIdList;
            }

            protected override void diagnosis_sub_acts(System.Collections.Generic.List<CqmDataWrapper> dataWrapDataTypeIdSortedList, System.Collections.Generic.List<CQM.EnumTypes_CQM.DataType> dataTypeList, ref System.Collections.Generic.List<POCD_MT000040EntryRelationship> entryRelationshipList)
            {
                // Returns without touching the list if either input is null or empty.
                if (!ValneVo.NotNullOrEmpty(dataWrapDataTypeIdSortedList) || !ValneVo.NotNullOrEmpty(dataTypeList)) return;
 
                // Data types are handled in list order, and within each type the matches are
                // walked from last to first. Example: with dataTypeList [A, B] and two A matches,
                // the list gets A2, then A1, then B's matches.
                foreach(var dataType in dataTypeList) {
                    CqmDataWrapper temp = new CqmDataWrapper();
                    temp.dataType = dataType;
                    var dataWrapSearchResults = ValneVo.CastListToDerived<CqmDataWrapper, CqmDataWrapper>(ValneVo.SearchList_GetAllMatching(temp, dataWrapDataTypeIdSortedList, CqmDataWrapper.CompareDataType()));
                    if (!ValneVo.NotNullOrEmpty(dataWrapSearchResults)) continue;

                    for (int i = dataWrapSearchResults.Count - 1; i >= 0; i--)
                    {
                        CqmDataWrapper dataWrap = dataWrapSearchResults[i];
                        var diagnosis_sub_act = this.diagnosis_sub_act(dataWrap);
                        // A null result from diagnosis_sub_act is skipped rather than added.
                        if (diagnosis_sub_act != null)
                        {
                            ValneVo.Add(ref entryRelationshipList, diagnosis_sub_act);
                        }    
                    } //end foreach loop - i
                } //end foreach loop - dataType



            }
        }
    }
}
