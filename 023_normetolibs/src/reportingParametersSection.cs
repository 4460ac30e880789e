/*
 * Base for the reporting parameters section. Its header is assembled from the template id, code
 * and title hooks, and it turns reporting periods and encounter statistics into entries.
 * createReportingParameterEntry makes an act with a low/high effective time taken from a CQM
 * standard's reporting period, using template ids supplied by subclasses and a veto hook.
 * createServiceEncounterEntry makes an encounter timed by an encounter statistic's start date. A
 * blank section carries a fixed sentence instead of entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CCD_SDTC;
using System.Xml.Serialization;
using normeto.opti.utilities;
using normeto.libs;
using normeto.libs.CQM;
using NHapi.Model.V251.Segment;

namespace normeto.libs
{
    public partial class ccdWrapper
    {
        public abstract class reportingParametersSection : ccdSection
        {
            protected DateTime startDate;
            protected DateTime endDate;

            public reportingParametersSection()
            {
            }
            public reportingParametersSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap)
            {
            }

            /// <summary>
            /// Only stores the dates. The entry builders here take their dates from the CqmStandard
            /// or Stats they receive instead.
            /// </summary>
            public void setData(DateTime startDate, DateTime endDate)
            {
                this.startDate = startDate;
                this.endDate = endDate;
            }

            /// <summary>
            /// Fills templateId, code and title from their hooks in that order. section must
            /// already exist, because it is written to without a null check.
            /// </summary>
            protected override void generateSectionHeader()
            {
                section.templateId = generateSectionHeader_templateId();
                section.code = generateSectionHeader_code();
                section.title = generateSectionHeader_title();
            }

            /// <summary>
            /// Returns the same code literal that generateSectionHeader_code emits, so keep both in
            /// step when changing either.
            /// </summary>
            protected override string SectionCode
            {
                get
                {
                    return "55187-9";
                }
            }

            protected override CE generateSectionHeader_code()
            {
                return createCodeE("55187-9", "2.16.840.1.113883.6.1", null, null, null);
            }

            protected override ST generateSectionHeader_title()
            {
                return createString("Reporting Parameters");
            }

            protected override void generateBlank()
            {
                StrucDocText text = new StrucDocText();
                text.Text = new string[] { "No reporting parameters" };
                initSection(null, null, text, true);
            }

            protected override void generateHtml()
            {
                if (section == null)
                {
                    return;
                }

                section.text = new StrucDocText();

                List<string> contentList = new List<string>();
                section.text.Items = new object[] { createHTMLList(ValneVo.ToArray(contentList)) };
            }

            /// <summary>
            /// Veto hook, checked last in createReportingParameterEntry's guard. An override that
            /// returns false makes that method return null for the standard.
            /// </summary>
            public virtual bool createReportingParameterEntry_should(CqmStandard cqmStandard)
            {
                return true;
            }

            /// <summary>
            /// Returns null when the standard has no reporting period, either bound is missing,
            /// stand has no value, or the veto hook declines. Otherwise it builds a DRIV entry
            /// holding an EVN act with a unique id, the observation parameters code and an
            /// effective time spanning the period.
            /// </summary>
            public virtual POCD_MT000040Entry createReportingParameterEntry(CqmStandard cqmStandard)
            {
                if (cqmStandard.reportingPeriod == null ||
                    !cqmStandard.reportingPeriod.startDate.HasValue ||
                    !cqmStandard.reportingPeriod.endDate.HasValue ||
                    !cqmStandard.stand.HasValue ||
                    !createReportingParameterEntry_should(cqmStandard))
                {
                    return null;
                }

                POCD_MT000040Entry entry = new POCD_MT000040Entry();

                entry.typeCode = CCD_SDTC.x_ActRelationshipEntry.DRIV;

                POCD_MT000040Act act = new POCD_MT000040Act();
                entry.Item = act;

                act.classCode = x_ActClassDocumentEntryAct.ACT;
                act.moodCode = x_DocumentActMood.EVN;

                act.templateId = reportingParameterEntry_templateId(cqmStandard);

                act.id = new II[] { createUniqueId() };

                act.code = reportingParameterEntry_code();

                act.effectiveTime = new IVL_TS();
                // ItemsElementName runs parallel to Items: position 0 is tagged low and position 1
                // high. The start date must therefore stay at index 0 and the end date at index 1,
                // or the serialized bounds swap.
                act.effectiveTime.ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.low, ItemsChoiceType2.high };
                act.effectiveTime.Items = new CCD_SDTC.QTY[2];

                IVXB_TS lowTS = new IVXB_TS();
                // Both bounds use reportingPeriodDateFormat, so changing the format changes both.
                // With the default, each value is four year digits, two month digits and two day
                // digits, with no separators.
                lowTS.value = cqmStandard.reportingPeriod.startDate.Value.ToString(reportingPeriodDateFormat);
                act.effectiveTime.Items[0] = lowTS;
                IVXB_TS highTS = new IVXB_TS();
                highTS.value = cqmStandard.reportingPeriod.endDate.Value.ToString(reportingPeriodDateFormat);
                act.effectiveTime.Items[1] = highTS;

                return entry;
            }

            protected abstract II[] reportingParameterEntry_templateId(CqmStandard cqmStandard);

            protected virtual CE reportingParameterEntry_code()
            {
                return createCodeE("252116004", "2.16.840.1.113883.6.96", null, "Observation Parameters");
            }

            /// <summary>
            /// Overridable, but it applies only to createReportingParameterEntry, since
            /// createServiceEncounterEntry passes its own fixed "yyyyMMdd".
            /// </summary>
            public virtual string reportingPeriodDateFormat
            {
                get
                {
                    return "yyyyMMdd";
                }
            }

            /// <summary>
            /// Returns null unless the stats are encounter stats and have both an occurrence type and a
            /// start date.
            /// </summary>
            public virtual POCD_MT000040Entry createServiceEncounterEntry(CQM.Stats stats)
            {
                // Besides the conditions in the summary, null stats and a null dataWrap also
                // produce null.
                if (stats == null || !stats.statsType.Equals(EnumTypes_CQM.StatsType.Encounter) ||
                    !stats.occurrenceType.HasValue ||
                    stats.dataWrap == null ||
                    !stats.dataWrap.startDate.HasValue)
                {
                    return null;
                }

                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                
                POCD_MT000040Encounter encounter = new POCD_MT000040Encounter();
                entry.Item = encounter;

                encounter.classCode = "ENC";
                encounter.moodCode = x_DocumentEncounterMood.EVN;

                //templateIds
                encounter.templateId = new II[] { createIdentifier("2.16.840.1.113883.10.20.27.3.11", null, null) };

                encounter.id = new II[] { createUniqueId() };

                DateTime? lowTime = null;
                DateTime? highTime = null;
                bool lowFlavor = false;
                bool highFlavor = false;

                // The same start date goes to low for First and to high for Last. Any other
                // occurrence type leaves both bounds null.
                if (stats.occurrenceType.Value.Equals(EnumTypes_CQM.StatOccurrenceType.First))
                {
                    lowTime = stats.dataWrap.startDate;
                    lowFlavor = true;
                }
                else if (stats.occurrenceType.Value.Equals(EnumTypes_CQM.StatOccurrenceType.Last))
                {
                    highTime = stats.dataWrap.startDate;
                    highFlavor = true;
                }

                // lowFlavor and highFlavor are true only on the side that received the date. For
                // First the call gets (date, null, ..., true, false), and for Last it gets (null,
                // date, ..., false, true). Other occurrence types pass two nulls and two false
                // flags.
                encounter.effectiveTime = parentCcdWrap.createTimeIntervalWithLowHigh(lowTime, highTime, true,
                    1, lowFlavor, highFlavor, "yyyyMMdd");

                return entry;
            }
        }

        public abstract partial class reportingParametersSection_qrdaCat3 : reportingParametersSection
        {
            protected Calculator_Task.CalculationResult calcResult;

            public reportingParametersSection_qrdaCat3() { }
            public reportingParametersSection_qrdaCat3(ccdWrapper parentCcdWrap) : base(parentCcdWrap)
            {
            }
        }

    }
}
