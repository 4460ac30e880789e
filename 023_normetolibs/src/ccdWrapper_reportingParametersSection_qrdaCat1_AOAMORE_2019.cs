/*
 * AOA-MORE 2019 reporting-parameters section that narrows the 2018 behaviour. Every entry carries
 * only the generic Reporting Parameters Act template id, and createReportingParameterEntry_should
 * accepts only the 2015 eCQM standard.
 */
using System.Collections.Generic;
using normeto.libs.CQM;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public class reportingParametersSection_qrdaCat1_AOAMORE_2019 : reportingParametersSection_qrdaCat1_AOAMORE_2018
        {
            public reportingParametersSection_qrdaCat1_AOAMORE_2019()
                : base()
            {         
            }

            public reportingParametersSection_qrdaCat1_AOAMORE_2019(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            {
            }

            /// <summary>
            /// The standard is ignored; every entry gets the one identifier.
            /// </summary>
            protected override CCD_SDTC.II[] reportingParameterEntry_templateId(CqmStandard cqmStandard)
            {
                List<CCD_SDTC.II> templateIds = null;

                ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.17.3.8"));

                return templateIds.ToArray();
            }

            /// <summary>
            /// Returns true only for a non-null standard whose stand holds the 2015 eCQM value; a
            /// missing standard or value gives false.
            /// </summary>
            public override bool createReportingParameterEntry_should(CqmStandard cqmStandard)
            {
                if(cqmStandard == null)
                    return false;

                if (cqmStandard.stand == null)
                    return false;

                if (!cqmStandard.stand.HasValue)
                    return false;

                return cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard._2015_CMS_eCQMs);
            }
        }
    }
}
