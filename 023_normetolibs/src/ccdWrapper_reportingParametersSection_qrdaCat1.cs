using System.Collections.Generic;
using normeto.libs.CQM;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public abstract class reportingParametersSection_qrdaCat1 : reportingParametersSection
        {
            /// <summary>
            /// Set only by init, after its checks pass; generateHtml returns early while this is
            /// null.
            /// </summary>
            protected Calculator_ValvaRel cqmCalc;

            public reportingParametersSection_qrdaCat1()
                : base()
            {         
            }

            public reportingParametersSection_qrdaCat1(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            {
            }

            /// <summary>
            /// A null calculator, a null collection or an empty list returns before anything is
            /// stored, so the section stays uninitialised. Entries follow list order, one per
            /// standard, with no filtering here.
            /// </summary>
            virtual public void init(Calculator_ValvaRel cqmCalc)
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
                {
                    CCD_SDTC.POCD_MT000040Entry entryReportingParams = createReportingParameterEntry(cqmStandard);
                    ValneVo.Add(ref entryReportParamsColl, entryReportingParams);                    
                }

                // Records the count of built entries before the section is initialised with them.
                entryCount = entryReportParamsColl.getCount();

                initSection(entryReportParamsColl, null, null, false);
            }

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
                    // A standard missing a reporting period, either date, or a standard value gets
                    // no line.
                    if (cqmStandard.reportingPeriod == null || !cqmStandard.reportingPeriod.startDate.HasValue || !cqmStandard.reportingPeriod.endDate.HasValue)
                        continue;

                    if (!cqmStandard.stand.HasValue)
                        continue;

                    System.Text.StringBuilder rp = new System.Text.StringBuilder();
                    rp.Append("Reporting Period: ");
                    // "MMM dd yyyy HH:mm" gives, for example, "Jan 01 2016 00:00 - Dec 31 2016
                    // 23:59".
                    rp.Append(cqmStandard.reportingPeriod.startDate.Value.ToString("MMM dd yyyy HH:mm"));
                    rp.Append(" - ");
                    rp.Append(cqmStandard.reportingPeriod.endDate.Value.ToString("MMM dd yyyy HH:mm"));

                    rpStringList.Add(rp.ToString());
                }

                // section.text was already replaced above, so when there are no lines it stays an
                // empty text object.
                if (!rpStringList.NotNullOrEmpty())
                    return;

                // All lines go into one list item of the narrative.
                section.text.Items = new System.Object[] { createHTMLList(rpStringList.ToArray()) };
            }

            protected override CCD_SDTC.II[] generateSectionHeader_templateId()
            {
                List<CCD_SDTC.II> templateIds = null;
                ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.17.2.1"));
                ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.17.2.1.1", extension: "2016-03-01"));
                return templateIds.ToArray();
            }

            /// <summary>
            /// Every standard gets the same two identifiers; the argument is not consulted.
            /// </summary>
            protected override CCD_SDTC.II[] reportingParameterEntry_templateId(CqmStandard cqmStandard)
            {
                List<CCD_SDTC.II> templateIds = null;
                ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.17.3.8"));
                ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.17.3.8.1", extension: "2016-03-01"));
                return templateIds.ToArray();
            }

            public override string reportingPeriodDateFormat
            {
                // Fourteen digits, down to seconds: 1 Jan 2016 at midnight formats as
                // "20160101000000".
                get { return "yyyyMMddHHmmss"; }
            }
        }
    }
}
