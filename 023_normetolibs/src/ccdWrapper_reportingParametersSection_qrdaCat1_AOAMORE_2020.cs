/*
 * AOA-MORE 2020 reporting-parameters section built on the 2019 one. Each entry gets the generic
 * Reporting Parameters Act id plus the versioned QRDA-I r2 id. The header puts the QRDA-I r2
 * section id after the two ids the 2017 class uses. The 2015-only entry filter is inherited
 * unchanged.
 */
using System.Collections.Generic;
using normeto.libs.CQM;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public class reportingParametersSection_qrdaCat1_AOAMORE_2020 : reportingParametersSection_qrdaCat1_AOAMORE_2019
        {
            public reportingParametersSection_qrdaCat1_AOAMORE_2020()
                : base()
            {         
            }

            public reportingParametersSection_qrdaCat1_AOAMORE_2020(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            {
            }

            protected override CCD_SDTC.II[] reportingParameterEntry_templateId(CqmStandard cqmStandard)
            {
                List<CCD_SDTC.II> templateIds = null;

                ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.17.3.8"));
                ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.17.3.8.1", extension: "2016-03-01"));

                return templateIds.ToArray();
            }

            /// <summary>
            /// Header ids in order: generic, AOA-MORE, then QRDA-I CQM r2.
            /// </summary>
            protected override CCD_SDTC.II[] generateSectionHeader_templateId()
            {
                List<CCD_SDTC.II> templateIds = new List<CCD_SDTC.II>();
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.17.2.1"));   //	Reporting Parameters Act Section
                templateIds.Add(createIdentifier("2.16.840.1.113883.3.6167.1.2.2", extension: "2017-03-01")); //	Reporting Parameters Act Section AOA-MORE V1
        		templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.17.2.1.1", extension: "2016-03-01"));  //	Reporting Parameters Act Section QRDA-I CQM r2
                return templateIds.ToArray();
            }
        }
    }
}
