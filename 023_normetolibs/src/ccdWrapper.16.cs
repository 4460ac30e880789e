/*
 * Builds the 2018 AOA MORE patient data section from the 2017 one, changing only template
 * identifier lists and one entry builder. The generation code in the base classes calls these
 * protected overrides. Each one returns the identifiers for one entry kind, so the shared building
 * logic stays the same. The parameterless constructor rebuilds the three entry wrapper
 * collections. The constructor that takes a parent wrapper leaves them to the base.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using normeto.opti.utilities;
using normeto.libs.CQM;
using CCD_SDTC;

using System.Windows.Forms;

namespace normeto.libs
{
    public partial class ccdWrapper
    {
        public class patientDataSection_AOAMORE_2018 : patientDataSection_AOAMORE_2017
        {
            #region Constructor

            public patientDataSection_AOAMORE_2018()
                : base()
            {
                // base() has already run the 2017 constructor, which assigns these same three
                // fields. These lines replace them with new collections of the same standards and
                // measure types.
                eCqmDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard._ECQM, EnumTypes_CQM.MeasureType.CMS);
                cqmDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard._ECQM, EnumTypes_CQM.MeasureType.PQRS);
                aoaRegistryDataEntryWrapColl = new EntryWrapperCollection(EnumTypes_CQM.CqmStandard.AOAMORE);
            }

            public patientDataSection_AOAMORE_2018(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            { }
            #endregion
            #region Fun

            #region Generation

            #region Necessities for Printing

            protected override void generateSectionHeader()
            {
                List<II> templateIds = new List<II>();
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.17.2.4"));
                // Differs from the 2017 header only in the date string passed for the second
                // identifier.
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.24.2.1", null, "2016-08-01"));
                section.templateId = templateIds.ToArray();
            }
            #endregion Necessities for Printing


            protected override List<II> diagnosisActiveConcernActTemplateId()
            {
                List<II> templateId = new List<II>();
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.22.4.3", null, "2015-08-01"));
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.24.3.137", null, "2016-08-01"));
                return templateId;
            }

            protected override List<II> laboratoryTestPerformedV2TemplateId()
            {
                List<II> templateId = new List<II>();
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.22.4.2", null, "2015-08-01"));
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.24.3.38", null, "2016-02-01"));
                return templateId;
            }

            protected override POCD_MT000040Entry createRiskCategoryAssessment(CqmStandard cqmStandard, DataWrapper dataWrap)
            {
                // Returns null for every standard and data wrapper, so this class builds no risk
                // category assessment entry of its own.
                return null;
            }

            protected override List<II> patientCharacteristicPayerTemplateId(CqmStandard cqmStandard)
            {
                List<II> templateId = new List<II>();
                // Unlike the other lists here, this identifier is created from its root alone. The
                // cqmStandard argument is not read.
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.24.3.55"));
                return templateId;
            }

            protected override List<II> inFulFillmentOfTemplateId()
            {
                var templateId = new List<II>();
                ValneVo.Add(ref templateId, createIdentifier("2.16.840.1.113883.10.20.24.3.126", null, "2016-08-01"));
                return templateId;
            }
            #endregion Generation
            #endregion
        }
    }
}
