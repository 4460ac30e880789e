using System.Collections.Generic;
using normeto.libs.CQM;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public class reportingParametersSection_qrdaCat1_AOAMORE_2017 : reportingParametersSection_qrdaCat1
        {
            public reportingParametersSection_qrdaCat1_AOAMORE_2017()
                : base()
            {         
            }

            public reportingParametersSection_qrdaCat1_AOAMORE_2017(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            {
            }

            /// <summary>
            /// Keeps the generic Reporting Parameters Act id and adds the AOA-MORE one in place of
            /// the base class's versioned QRDA-I id.
            /// </summary>
            protected override CCD_SDTC.II[] generateSectionHeader_templateId()
            {
                List<CCD_SDTC.II> templateIds = new List<CCD_SDTC.II>();
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.17.2.1"));   //	Reporting Parameters Act Section
                templateIds.Add(createIdentifier("2.16.840.1.113883.3.6167.1.2.2", extension: "2017-03-01")); //	Reporting Parameters Act Section AOA-MORE V1
                return templateIds.ToArray();
            }

            /// <summary>
            /// Uses the same filtering as the base narrative; the lines differ only by the "eCQM"
            /// prefix and by dropping the time of day.
            /// </summary>
            protected override void generateHtml()
            {
                if (section == null)
                    return;

                if (cqmCalc == null || cqmCalc.cqmStandardColl == null)
                    return;

                if (!cqmCalc.cqmStandardColl.list.NotNullOrEmpty())
                    return;

                section.text = new CCD_SDTC.StrucDocText();

                List<string> rpStringList = new List<string>();

                foreach (CqmStandard cqmStandard in cqmCalc.cqmStandardColl.list)
                {
                    if (cqmStandard.reportingPeriod == null || !cqmStandard.reportingPeriod.startDate.HasValue || !cqmStandard.reportingPeriod.endDate.HasValue)
                        continue;

                    if (!cqmStandard.stand.HasValue)
                        continue;

                    System.Text.StringBuilder rp = new System.Text.StringBuilder();
                    rp.Append("eCQM");
                    rp.Append(" Reporting Period: ");
                    // Example line: "eCQM Reporting Period: 01 Jan 2017 - 31 Dec 2017".
                    rp.Append(cqmStandard.reportingPeriod.startDate.Value.ToString("dd MMM yyyy"));
                    rp.Append(" - ");
                    rp.Append(cqmStandard.reportingPeriod.endDate.Value.ToString("dd MMM yyyy"));
                    rpStringList.Add(rp.ToString());
                }
                

                if (!rpStringList.NotNullOrEmpty())
                    return;

                section.text.Items = new System.Object[] { createHTMLList(rpStringList.ToArray()) };
            }

            /// <summary>
            /// Stores the calculator and builds one reporting parameter entry per standard, in list
            /// order. On a null calculator, a null collection or an empty list it returns with
            /// nothing stored.
            /// </summary>
            public override void init(Calculator_ValvaRel cqmCalc)
            {
                if (cqmCalc == null)
                    return;

                if (cqmCalc.cqmStandardColl == null)
                    return;

                if (!cqmCalc.cqmStandardColl.list.NotNullOrEmpty())
                    return;

                this.cqmCalc = cqmCalc;

                List<CCD_SDTC.POCD_MT000040Entry> entryReportParamsColl = null;

                foreach (CqmStandard cqmStandard in cqmCalc.cqmStandardColl.list)                
                    ValneVo.Add(ref entryReportParamsColl, createReportingParameterEntry(cqmStandard));

                entryCount = entryReportParamsColl.getCount();

                initSection(entryReportParamsColl, null, null, false);
            }

            /// <summary>
            /// The 2015 standard gets the generic Reporting Parameters Act id, the 2016 standard
            /// gets the AOA-MORE id with its extension, and any other standard gets no identifier.
            /// </summary>
            protected override CCD_SDTC.II[] reportingParameterEntry_templateId(CqmStandard cqmStandard)
            {
                List<CCD_SDTC.II> templateIds = null;

                // stand must have a value, since Value is read without a check.
                if(cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard._2015_CMS_eCQMs))
                    ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.17.3.8"));
                else if(cqmStandard.stand.Value.Equals(EnumTypes_CQM.CqmStandard._2016_CMS_eCQMs))
                    ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.3.6167.1.3.2", extension: "2017-03-01"));

                return ValneVo.ToArray(templateIds);
            }

            public override string reportingPeriodDateFormat
            {
                // Day only: 1 Jan 2017 formats as "20170101".
                get { return "yyyyMMdd"; }
            }
                
        }
    }
}
