/*
 * Builds the measure section of a QRDA Category III style document from a CalculationResult: a
 * human-readable narrative (generateHtml) and the coded entries (init and the entry builders).
 * init stores the calculation result, adds an optional reporting-parameter entry per eCQM standard
 * plus one organizer entry per measure spec, and passes that list to initSection. generateHtml
 * reads the same calcResult and section fields. Both paths walk the same shape: _ECQM standards,
 * their measure specs, each spec's population split count, and the data conditions of six
 * population kinds. Several template identifiers, the performance-rate component and the
 * reporting-parameter entry depend on whether the parent wrapper's mipsSubmissionType has a value.
 */
using CCD_SDTC;
using normeto.libs.CQM;
using static normeto.libs.CQM.Calculator_Task;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public abstract partial class measureSection_qrdaCat3 : measureSection
        {
            /// <summary>
            /// Fills section.text with the narrative for every eCQM measure. For each measure spec
            /// it adds a six-column table, then a bold measure-set line after the first table only,
            /// then a list of rates and population counts. With two measures the content order is
            /// table1, measure-set line, list1, table2, list2. If the section, the result, its
            /// standard collection or the standard list is missing or empty, section.text is left
            /// untouched.
            /// </summary>
            protected override void generateHtml()
            {
                // Every later step dereferences calcResult.StandColl.list, so the whole method
                // does nothing unless all of these are present and the list has entries.
                if (section != null && calcResult != null && calcResult.StandColl != null && ValneVo.NotNullOrEmpty<CqmStandard>(calcResult.StandColl.list))
                {
                    // Holds the section's mixed narrative content (tables, bold text, lists) in
                    // display order. Like the other lists here, it starts as null and is filled
                    // through ValneVo.Add by reference.
                    List<object> contentList = null;
                    // Set after the first measure is rendered and never reset, so the measure-set
                    // line appears once for the whole section, not once per standard or per
                    // measure.
                    bool flag = false;
                    foreach (CqmStandard item in calcResult.StandColl.list)
                    {
                        // Only standards whose stand value is _ECQM and that carry a non-empty
                        // measure settings list produce narrative. Other standards are skipped
                        // silently.
                        if ((item.stand.HasValue && item.stand.Value.Equals(EnumTypes_CQM.CqmStandard._ECQM) && item.measureSettingsColl != null) && ValneVo.NotNullOrEmpty<ClinicalQualityMeasureSpec>(item.measureSettingsColl.list))
                        {
                            foreach (ClinicalQualityMeasureSpec item2 in item.measureSettingsColl.list)
                            {
                                // Each measure gets its own table with a single header row and a
                                // single data row.
                                StrucDocTable strucDocTable = new StrucDocTable();
                                // The header labels must stay in the same order as the six values
                                // passed to createHTMLTableRow below, because the columns are
                                // matched by position.
                                strucDocTable.thead = createHTMLTableHeader(new []{ "eMeasure Title", "Version neutral identifier", "eMeasure Version Number", "NQF eMeasure Number", "eMeasure Identifier (MAT)", "Version specific identifier" });

                                List<StrucDocTr> list2 = new List<StrucDocTr>();
                                // The version is converted with ToString while the other cells are
                                // passed as they are. The second argument is null.
                                list2.Add(createHTMLTableRow(new []{ item2.title, item2.versionNeutralIdentifier, item2.version.ToString(), item2.nqfNumber, item2.measureIdStr, item2.versionSpecificIdentifier }, null));
                                
                                List<StrucDocTbody> list3 = new List<StrucDocTbody>();
                                StrucDocTbody item3 = new StrucDocTbody();
                                // The table has one tbody holding the single row built above.
                                item3.tr = ValneVo.ToArray(list2);
                                list3.Add(item3);
                                strucDocTable.tbody = ValneVo.ToArray(list3);
                                ValneVo.Add(ref contentList, strucDocTable);
                                // Runs only for the first measure encountered; see flag.
                                if (!flag)
                                {
                                    StrucDocContent strucDocContent = new StrucDocContent();
                                    strucDocContent.styleCode = "Bold";
                                    strucDocContent.Text = new string[1]
                                    {
                        "Member of Measure Set: Clinical Quality Measure Set 2015-2016 - b6ac13e2-beb8-4e4f-94ed-fcc397406cd8"
                                    };
                                    ValneVo.Add(ref contentList, strucDocContent);
                                }
                                // Collects the list items for this measure: performance rate,
                                // reporting rate, then one item per qualifying data condition per
                                // split.
                                List<StrucDocItem> list4 = null;
                                // Each rate item is a bold label in Items followed by a plain Text
                                // suffix, which renders as a label, a colon and a value.
                                StrucDocItem strucDocItem = new StrucDocItem();
                                ValneVo.Add(ref list4, strucDocItem);
                                StrucDocContent strucDocContent2 = new StrucDocContent();
                                strucDocContent2.styleCode = "Bold";
                                strucDocContent2.Text = new string[1]
                                {
                    "Performance Rate"
                                };
                                strucDocItem.Items = new object[1]
                                {
                    strucDocContent2
                                };
                                // The rate is scaled to a percent and cast to int, which truncates
                                // rather than rounds. For example, 0.756 becomes 75.6, which
                                // becomes 75, shown as ": 75%".
                                strucDocItem.Text = new string[1]
                                {
                    ": " + ((int)(item2.performanceRate*100)).ToString() + "%"
                                };
                                // The strucDocItem and strucDocContent2 variables are reused for
                                // the next item. The previous objects are already held in list4,
                                // so reassigning them here does not lose them.
                                strucDocItem = new StrucDocItem();
                                ValneVo.Add(ref list4, strucDocItem);
                                strucDocContent2 = new StrucDocContent();
                                strucDocContent2.styleCode = "Bold";
                                strucDocContent2.Text = new string[1]
                                {
                    "Reporting Rate"
                                };
                                strucDocItem.Items = new object[1]
                                {
                    strucDocContent2
                                };
                                // Same truncating percent conversion as the performance rate. For
                                // example, 0.999 shows as ": 99%".
                                strucDocItem.Text = new string[1]
                                {
                    ": " + ((int)(item2.reportingRate*100)).ToString() + "%"
                                };
                                // A measure may split its populations into several groups (for
                                // example, several numerator/denominator pairs). Each split index
                                // i gets its own pass over the data conditions.
                                int populationCriteriaSplitCount = item2.PopulationCriteriaSplitCount;
                                // With a split count of zero or less, no population items are
                                // added and the list holds only the two rate items.
                                for (int i = 0; i < populationCriteriaSplitCount; i++)
                                {
                                    // The list is checked on every split iteration, so a missing
                                    // list only means no population items are produced.
                                    if (ValneVo.NotNullOrEmpty<DataCondition>(item2.dataConditionList))
                                    {
                                        foreach (DataCondition item4 in item2.dataConditionList)
                                        {
                                            // Only these six population kinds are rendered.
                                            // Conditions without a portion type, or with any other
                                            // type, produce no list item.
                                            if (item4.cqmPortionType.HasValue && (item4.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.InitialPopulation) || item4.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.Numerator) || item4.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.NumeratorExclusion) || item4.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.Denominator) || item4.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.DenominatorException) || item4.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.DenominatorExclusion)))
                                            {
                                                // A new item is created and appended for each
                                                // qualifying condition. Its Items are assigned at
                                                // the end from list5.
                                                strucDocItem = new StrucDocItem();
                                                ValneVo.Add(ref list4, strucDocItem);
                                                List<object> list5 = null;
                                                strucDocContent2 = new StrucDocContent();
                                                ValneVo.Add(ref list5, strucDocContent2);
                                                strucDocContent2.styleCode = "Bold";
                                                // The label comes from the enum's description. The
                                                // split suffix is added only when there are several
                                                // splits, giving labels such as "Denominator #2" for
                                                // i = 1 when the split count is 2.
                                                StringBuilder stringBuilder = new StringBuilder();
                                                stringBuilder.Append(MeldeVo.GetEnumDescription(item4.cqmPortionType.Value));
                                                if (populationCriteriaSplitCount > 1)
                                                {
                                                    stringBuilder.Append(" #").Append((i + 1).ToString());
                                                }
                                                strucDocContent2.Text = new string[1]
                                                {
                                    stringBuilder.ToString()
                                                };
                                                // A probe object carrying only the split index is
                                                // used to look up this condition's statistics for
                                                // split i in statsCollSplitIndexSortedList, using
                                                // the split-index comparer.
                                                StatsCollection statsCollection = new StatsCollection();
                                                statsCollection.splitIndex = i;
                                                StatsCollection statsCollection2 = ValneVo.SearchList_GetFirstMatching(statsCollection, item4.statsCollSplitIndexSortedList, StatsCollection.CompareSplitIndex());
                                                // When no statistics exist for this split, the item
                                                // shows only the bold label, with no count and no
                                                // breakdown.
                                                if (statsCollection2 != null)
                                                {
                                                    strucDocContent2 = new StrucDocContent();
                                                    ValneVo.Add(ref list5, strucDocContent2);
                                                    // The count is appended as plain text after the
                                                    // label, for example ": 42".
                                                    strucDocContent2.Text = new string[1]
                                                    {
                                        ": " + statsCollection2.populationCount
                                                    };
                                                    // A nested list of per-category counts
                                                    // (stratification and demographic stats) is built
                                                    // under the population item.
                                                    StrucDocList strucDocList = new StrucDocList();
                                                    if (ValneVo.NotNullOrEmpty<CQM.Stats>(statsCollection2.list))
                                                    {
                                                        List<EnumTypes_CQM.StatsType> list6 = null;
                                                        // The allowed demographic stat types come from the
                                                        // parent wrapper only when it is a
                                                        // ccdWrapper_qrdaCat3. Otherwise list6 stays null
                                                        // when it is passed to ValneVo.Contains below.
                                                        if (parentCcdWrap != null && parentCcdWrap is ccdWrapper_qrdaCat3)
                                                        {
                                                            ccdWrapper_qrdaCat3 ccdWrapper_qrdaCat = (ccdWrapper_qrdaCat3)parentCcdWrap;
                                                            list6 = ccdWrapper_qrdaCat.DemogStatTypeList;
                                                        }
                                                        List<StrucDocItem> list7 = null;
                                                        foreach (CQM.Stats item5 in statsCollection2.list)
                                                        {
                                                            // Gender, race, ethnicity, payer and Medicaid status
                                                            // stats are skipped unless ValneVo.Contains reports
                                                            // their type in list6. Stats of any other type are
                                                            // always listed.
                                                            if ((item5.statsType.Equals(EnumTypes_CQM.StatsType.Gender) || item5.statsType.Equals(EnumTypes_CQM.StatsType.Race) || item5.statsType.Equals(EnumTypes_CQM.StatsType.Ethnicity) || item5.statsType.Equals(EnumTypes_CQM.StatsType.Payer) || item5.statsType.Equals(EnumTypes_CQM.StatsType.MedicaidStatus)) && !ValneVo.Contains(list6, item5.statsType))
                                                            {
                                                                continue;
                                                            }
                                                            // Each kept stat becomes a nested item with its bold
                                                            // type string and its population count.
                                                            StrucDocItem strucDocItem2 = new StrucDocItem();
                                                            ValneVo.Add(ref list7, strucDocItem2);
                                                            strucDocContent2 = new StrucDocContent();
                                                            strucDocContent2.styleCode = "Bold";
                                                            strucDocContent2.Text = new string[1]
                                                            {
                                                item5.getStatTypeStr()
                                                            };
                                                            strucDocItem2.Items = new object[1]
                                                            {
                                                strucDocContent2
                                                            };
                                                            strucDocItem2.Text = new string[1]
                                                            {
                                                ": " + item5.populationCount
                                                            };
                                                        }
                                                        strucDocList.item = ValneVo.ToArray(list7);
                                                    }
                                                    // The nested list is attached only if at least one
                                                    // stat survived the filter, which avoids an empty
                                                    // list element in the narrative.
                                                    if (NORMETOArray.NotNullOrEmpty(strucDocList.item))
                                                    {
                                                        ValneVo.Add(ref list5, strucDocList);
                                                    }
                                                }
                                                // Assigns the label, the optional count text and the
                                                // optional nested list to the item created for this
                                                // condition. In the no-statistics case this is just
                                                // the label.
                                                strucDocItem.Items = ValneVo.ToArray(list5);
                                            }
                                        }
                                    }
                                }
                                // The measure's items are wrapped in one list and placed after its
                                // table (and after the measure-set line for the first measure).
                                StrucDocList strucDocList2 = new StrucDocList();
                                strucDocList2.item = ValneVo.ToArray(list4);
                                ValneVo.Add(ref contentList, strucDocList2);
                                // Set here, after the first measure's list is added, so the
                                // measure-set line is placed between the first table and its list.
                                flag = true;
                            }
                        }
                    }
                    // A new text object replaces any earlier section.text. Its Items are the
                    // accumulated content in order.
                    section.text = new StrucDocText();
                    section.text.Items = ValneVo.ToArray(contentList);
                }
            }
        }

        public partial class measureSection_qrdaCat3_MU3_2016 : measureSection_qrdaCat3
        {
            /// <summary>
            /// The section code value used for this section variant.
            /// </summary>
            protected override string SectionCode => "55186-1";

            public measureSection_qrdaCat3_MU3_2016()
            {
            }

            /// <summary>
            /// Keeps the parent wrapper, which later supplies mipsSubmissionType and, in
            /// generateHtml, the demographic stat filter.
            /// </summary>
            public measureSection_qrdaCat3_MU3_2016(ccdWrapper parentCcdWrap)
                : base(parentCcdWrap)
            {
            }

            /// <summary>
            /// Stores the result for the later narrative build, then creates entries only for _ECQM
            /// standards: a reporting-parameter entry first when mipsSubmissionType has a value,
            /// then one measure entry per spec in list order. The entry count and the section are
            /// set only when the standard list is non-empty, so with empty input neither entryCount
            /// nor initSection is touched.
            /// </summary>
            public override void init(CalculationResult calcResult)
            {
                // This assignment happens before the null checks so that generateHtml sees the
                // same result object, even a null one.
                this.calcResult = calcResult;
                List<POCD_MT000040Entry> list = null;
                if (calcResult != null && calcResult.StandColl != null && ValneVo.NotNullOrEmpty<CqmStandard>(calcResult.StandColl.list))
                {
                    foreach (CqmStandard item in calcResult.StandColl.list)
                    {
                        if (!item.stand.HasValue || !item.stand.Value.Equals(EnumTypes_CQM.CqmStandard._ECQM))
                        {
                            continue;
                        }
                        // The reporting-parameter entry is only added for MIPS submissions.
                        // createReportingParameterEntry returns null when its preconditions fail.
                        if (parentCcdWrap.mipsSubmissionType.HasValue)
                        {
                            ValneVo.Add(ref list, createReportingParameterEntry(item));
                        }
                        // Unlike generateHtml, this loop does not check measureSettingsColl for
                        // null or emptiness before iterating.
                        for (int i = 0; i < item.measureSettingsColl.list.Count; i++)
                        {
                            ClinicalQualityMeasureSpec measureSettings = item.measureSettingsColl.list[i];
                            ValneVo.Add(ref list, createMeasureEntry(measureSettings));
                        }
                    }
                    // Records how many entries were collected, counting the optional
                    // reporting-parameter entries, before the list is handed to initSection.
                    entryCount = ValneVo.getCount(list);
                    initSection(list, null, null, false);
                }
            }

            /// <summary>
            /// Returns the section's template identifiers: two fixed ones plus a third whose root
            /// is fixed but whose extension depends on whether a MIPS submission type is set.
            /// </summary>
            protected override II[] generateSectionHeader_templateId()
            {
                List<II> list = null;
                ValneVo.Add(ref list, createIdentifier("2.16.840.1.113883.10.20.27.2.1", null, "2017-06-01"));
                ValneVo.Add(ref list, createIdentifier("2.16.840.1.113883.10.20.24.2.2"));
                if (!parentCcdWrap.mipsSubmissionType.HasValue)
                {
                    ValneVo.Add(ref list, createIdentifier("2.16.840.1.113883.10.20.27.2.3", null, "2017-07-01"));
                }
                else
                {
                    ValneVo.Add(ref list, createIdentifier("2.16.840.1.113883.10.20.27.2.3", null, "2019-05-01"));
                }

                return ValneVo.ToArray(list);
            }

            /// <summary>
            /// Template identifiers for each measure organizer. The last identifier's extension
            /// changes when a MIPS submission type is present. This check reads the
            /// MipsSubmissionType member, while other methods read mipsSubmissionType.
            /// </summary>
            protected override II[] measureEntry_templateId()
            {
                List<II> list = null;
                ValneVo.Add(ref list, createIdentifier("2.16.840.1.113883.10.20.24.3.98", null, null));
                ValneVo.Add(ref list, createIdentifier("2.16.840.1.113883.10.20.27.3.1", null, "2016-09-01"));
                if (!parentCcdWrap.MipsSubmissionType.HasValue)
                {
                    ValneVo.Add(ref list, createIdentifier("2.16.840.1.113883.10.20.27.3.17", null, "2016-11-01"));
                }
                else
                {
                    ValneVo.Add(ref list, createIdentifier("2.16.840.1.113883.10.20.27.3.17", null, "2019-05-01"));
                }
                return ValneVo.ToArray(list);
            }

            /// <summary>
            /// Hook that subclasses can override to suppress the reporting-parameter entry for a
            /// given standard. Here it always allows it.
            /// </summary>
            public virtual bool createReportingParameterEntry_should(CqmStandard cqmStandard)
            {
                return true;
            }

            /// <summary>
            /// Overridable template identifier list for the reporting-parameter act. The standard
            /// argument is not used here.
            /// </summary>
            protected virtual II[] reportingParameterEntry_templateId(CqmStandard cqmStandard)
            {
                List<II> list = null;
                ValneVo.Add(ref list, createIdentifier("2.16.840.1.113883.10.20.17.3.8"));
                return ValneVo.ToArray(list);
            }

            /// <summary>
            /// Code for the reporting-parameter act, taken from the code system passed as the
            /// second argument with the display name "Observation Parameters".
            /// </summary>
            protected virtual CE reportingParameterEntry_code()
            {
                return createCodeE("252116004", "2.16.840.1.113883.6.96", null, "Observation Parameters");
            }

            /// <summary>
            /// Format used for both ends of the reporting period, producing an eight-digit
            /// year-month-day string with no separators or time part.
            /// </summary>
            public virtual string reportingPeriodDateFormat => "yyyyMMdd";

            /// <summary>
            /// Builds a DRIV entry containing an event act that records the reporting period as a
            /// low/high interval. It returns null unless the standard has a reporting period with
            /// both a start and an end date, a stand value, and the override hook agrees.
            /// </summary>
            public virtual POCD_MT000040Entry createReportingParameterEntry(CqmStandard cqmStandard)
            {
                if (cqmStandard.reportingPeriod != null && cqmStandard.reportingPeriod.startDate.HasValue
                        && cqmStandard.reportingPeriod.endDate.HasValue && cqmStandard.stand.HasValue
                        && createReportingParameterEntry_should(cqmStandard))
                {
                    POCD_MT000040Entry pOCD_MT000040Entry = new POCD_MT000040Entry();
                    pOCD_MT000040Entry.typeCode = x_ActRelationshipEntry.DRIV;
                    POCD_MT000040Act pOCD_MT000040Act = new POCD_MT000040Act();
                    pOCD_MT000040Entry.Item = pOCD_MT000040Act;
                    pOCD_MT000040Act.classCode = x_ActClassDocumentEntryAct.ACT;
                    pOCD_MT000040Act.moodCode = x_DocumentActMood.EVN;
                    pOCD_MT000040Act.templateId = reportingParameterEntry_templateId(cqmStandard);
                    // Each call generates a fresh unique id, so two entries built from the same
                    // standard get different ids.
                    pOCD_MT000040Act.id = new II[1]
                    {
                        createUniqueId()
                    };
                    pOCD_MT000040Act.code = reportingParameterEntry_code();
                    pOCD_MT000040Act.effectiveTime = new IVL_TS();
                    // ItemsElementName and Items are parallel arrays: index 0 is serialized as low
                    // (the start date) and index 1 as high (the end date), so their order must
                    // match.
                    pOCD_MT000040Act.effectiveTime.ItemsElementName = new ItemsChoiceType2[2]
                    {
                        ItemsChoiceType2.low,
                        ItemsChoiceType2.high
                    };
                    pOCD_MT000040Act.effectiveTime.Items = new QTY[2];
                    IVXB_TS iVXB_TS = new IVXB_TS();
                    iVXB_TS.value = cqmStandard.reportingPeriod.startDate.Value.ToString(reportingPeriodDateFormat);
                    pOCD_MT000040Act.effectiveTime.Items[0] = iVXB_TS;
                    iVXB_TS = new IVXB_TS();
                    iVXB_TS.value = cqmStandard.reportingPeriod.endDate.Value.ToString(reportingPeriodDateFormat);
                    pOCD_MT000040Act.effectiveTime.Items[1] = iVXB_TS;
                    return pOCD_MT000040Entry;
                }

                return null;
            }

            /// <summary>
            /// Builds one CLUSTER organizer for a measure. It holds two external references (the
            /// measure document and the measure set) and components: the performance rate (non-MIPS
            /// only), the reporting rate, and one data component per qualifying condition per
            /// split. Returns null for a null spec.
            /// </summary>
            protected override POCD_MT000040Entry createMeasureEntry(ClinicalQualityMeasureSpec measureSettings)
            {
                if (measureSettings == null)
                {
                    return null;
                }
                POCD_MT000040Entry pOCD_MT000040Entry = new POCD_MT000040Entry();
                POCD_MT000040Organizer pOCD_MT000040Organizer = new POCD_MT000040Organizer();
                pOCD_MT000040Entry.Item = pOCD_MT000040Organizer;
                pOCD_MT000040Organizer.classCode = x_ActClassDocumentEntryOrganizer.CLUSTER;
                pOCD_MT000040Organizer.moodCode = "EVN";
                pOCD_MT000040Organizer.templateId = measureEntry_templateId();
                pOCD_MT000040Organizer.id = new II[1]
                {
                    createUniqueId()
                };
                pOCD_MT000040Organizer.statusCode = createCodeS("completed");
                // The organizer's references, in order: the measure document, then the measure
                // set.
                List<POCD_MT000040Reference> list = null;
                POCD_MT000040Reference pOCD_MT000040Reference = new POCD_MT000040Reference();
                ValneVo.Add(ref list, pOCD_MT000040Reference);
                pOCD_MT000040Reference.typeCode = x_ActRelationshipExternalReference.REFR;
                POCD_MT000040ExternalDocument pOCD_MT000040ExternalDocument = new POCD_MT000040ExternalDocument();
                pOCD_MT000040Reference.Item = pOCD_MT000040ExternalDocument;
                pOCD_MT000040ExternalDocument.classCode = "DOC";
                pOCD_MT000040ExternalDocument.moodCode = "EVN";
                List<II> list2 = null;
                // The document carries three ids built from the version-specific identifier, the
                // NQF number and the measure id string, in the same order as the corresponding
                // narrative table columns. Each is passed as the extension under a fixed root.
                ValneVo.Add(ref list2, createIdentifier("2.16.840.1.113883.4.738", null, measureSettings.versionSpecificIdentifier));
                ValneVo.Add(ref list2, createIdentifier("2.16.840.1.113883.3.560.1", null, measureSettings.nqfNumber));
                ValneVo.Add(ref list2, createIdentifier("2.16.840.1.113883.3.560.101.2", null, measureSettings.measureIdStr));
                pOCD_MT000040ExternalDocument.id = ValneVo.ToArray(list2);
                // The code is from LOINC (passed as 2.16.840.1.113883.6.1) with the display name
                // "Health Quality Measure Document".
                pOCD_MT000040ExternalDocument.code = createCode("57024-2", "2.16.840.1.113883.6.1", "LOINC", "Health Quality Measure Document");
                pOCD_MT000040ExternalDocument.text = new ED();
                pOCD_MT000040ExternalDocument.text.Text = new string[1]
                {
                    measureSettings.title
                };
                // The version-neutral identifier becomes setId, and the version becomes
                // versionNumber. Together they pair with the version-specific id above.
                pOCD_MT000040ExternalDocument.setId = createIdentifier(measureSettings.versionNeutralIdentifier);
                pOCD_MT000040ExternalDocument.versionNumber = new INT();
                pOCD_MT000040ExternalDocument.versionNumber.value = measureSettings.version.ToString();
                pOCD_MT000040Reference = new POCD_MT000040Reference();
                ValneVo.Add(ref list, pOCD_MT000040Reference);
                pOCD_MT000040Reference.typeCode = x_ActRelationshipExternalReference.REFR;
                POCD_MT000040ExternalObservation pOCD_MT000040ExternalObservation = new POCD_MT000040ExternalObservation();
                pOCD_MT000040Reference.Item = pOCD_MT000040ExternalObservation;
                // Same identifier and set name as the bold measure-set line in generateHtml.
                pOCD_MT000040ExternalObservation.id = new II[1]
                {
                    createIdentifier("b6ac13e2-beb8-4e4f-94ed-fcc397406cd8")
                };
                pOCD_MT000040ExternalObservation.code = createCode("55185-3", "2.16.840.1.113883.6.1", "LOINC", "measure set");
                pOCD_MT000040ExternalObservation.text = createCCDText(null, "Clinical Quality Measure Set 2015-2016");
                // The references are assigned before any components are built. The components go
                // into a separate list, list3.
                pOCD_MT000040Organizer.reference = ValneVo.ToArray(list);
                List<POCD_MT000040Component4> list3 = null;
                POCD_MT000040Component4 pOCD_MT000040Component = null;
                POCD_MT000040Observation pOCD_MT000040Observation;
                REAL rEAL;

                // The performance-rate observation is produced only when no MIPS submission type
                // is set. MIPS output starts its components with the reporting rate.
                if (!parentCcdWrap.mipsSubmissionType.HasValue)
                {
                    pOCD_MT000040Component = new POCD_MT000040Component4();
                    ValneVo.Add(ref list3, pOCD_MT000040Component);
                    pOCD_MT000040Observation = new POCD_MT000040Observation();
                    pOCD_MT000040Component.Item = pOCD_MT000040Observation;
                    pOCD_MT000040Observation.classCode = "OBS";
                    pOCD_MT000040Observation.moodCode = x_ActMoodDocumentObservation.EVN;
                    list2 = null;
                    // Template ids for the performance-rate observation. The final id's extension
                    // is chosen by mipsSubmissionType.
                    ValneVo.Add(ref list2, createIdentifier("2.16.840.1.113883.10.20.27.3.30", null, "2016-09-01"));
                    ValneVo.Add(ref list2, createIdentifier("2.16.840.1.113883.10.20.27.3.14", null, "2016-09-01"));
                    if (!parentCcdWrap.mipsSubmissionType.HasValue)
                    {
                        ValneVo.Add(ref list2, createIdentifier("2.16.840.1.113883.10.20.27.3.25", null, "2016-11-01"));
                    }
                    else
                    {
                        ValneVo.Add(ref list2, createIdentifier("2.16.840.1.113883.10.20.27.3.25", null, "2018-05-01"));
                    }

                    pOCD_MT000040Observation.templateId = ValneVo.ToArray(list2);
                    pOCD_MT000040Observation.code = createCode("72510-1", "2.16.840.1.113883.6.1", "LOINC", "Performance Rate");
                    pOCD_MT000040Observation.statusCode = createStatusCode(entryStatus.Completed);
                    rEAL = new REAL();
                    // The XML value is the raw rate as written by ToString (for example "0.756").
                    // In contrast, the narrative shows the truncated percentage (75%).
                    rEAL.value = measureSettings.performanceRate.ToString();
                    pOCD_MT000040Observation.value = new ANY[1]
                    {
                    rEAL
                    };
                }

                // The reporting-rate observation is added for every measure, whether or not a MIPS
                // submission type is set.
                pOCD_MT000040Component = new POCD_MT000040Component4();
                ValneVo.Add(ref list3, pOCD_MT000040Component);
                pOCD_MT000040Observation = new POCD_MT000040Observation();
                pOCD_MT000040Component.Item = pOCD_MT000040Observation;
                pOCD_MT000040Observation.classCode = "OBS";
                pOCD_MT000040Observation.moodCode = x_ActMoodDocumentObservation.EVN;
                pOCD_MT000040Observation.templateId = new II[1]
                {
                    createIdentifier("2.16.840.1.113883.10.20.27.3.15")
                };
                pOCD_MT000040Observation.code = createCode("72509-3", "2.16.840.1.113883.6.1", "LOINC", "Reporting Rate");
                pOCD_MT000040Observation.statusCode = createStatusCode(entryStatus.Completed);
                rEAL = new REAL();
                // As with the performance rate, the unscaled rate is stored.
                rEAL.value = measureSettings.reportingRate.ToString();
                pOCD_MT000040Observation.value = new ANY[1]
                {
                    rEAL
                };
                // Data components are emitted split by split, and within each split in
                // data-condition list order. For example, two splits and three qualifying
                // conditions give six components, each tagged with its split index.
                if (ValneVo.NotNullOrEmpty<DataCondition>(measureSettings.dataConditionList))
                {
                    // The loop order (split outer, condition inner) matches generateHtml, so the
                    // coded components and the narrative items appear in the same sequence.
                    int populationCriteriaSplitCount = measureSettings.PopulationCriteriaSplitCount;
                    for (int i = 0; i < populationCriteriaSplitCount; i++)
                    {
                        foreach (DataCondition item in measureSettings.dataConditionList)
                        {
                            // Skips conditions without a portion type or with a type outside the
                            // six population kinds, the same filter the narrative applies.
                            if (!item.cqmPortionType.HasValue || (!item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.InitialPopulation) && !item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.Numerator) && !item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.NumeratorExclusion) && !item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.Denominator) && !item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.DenominatorException) && !item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.DenominatorExclusion)))
                            {
                                continue;
                            }
                            // Maps the portion type to its ActCode value (code system passed as
                            // 2.16.840.1.113883.5.4). Because of the filter above, one branch
                            // always matches, so value is set when the call below runs.
                            CD value = null;
                            if (item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.InitialPopulation))
                            {
                                value = createCode("IPOP", "2.16.840.1.113883.5.4", "ActCode", "initial patient population");
                            }
                            else if (item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.Numerator))
                            {
                                value = createCode("NUMER", "2.16.840.1.113883.5.4", "ActCode", "Numerator");
                            }
                            else if (item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.NumeratorExclusion))
                            {
                                value = createCode("NUMEREX", "2.16.840.1.113883.5.4", "ActCode", "Numerator Exlclusions");
                            }
                            else if (item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.Denominator))
                            {
                                value = createCode("DENOM", "2.16.840.1.113883.5.4", "ActCode", "Denominator");
                            }
                            else if (item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.DenominatorException))
                            {
                                value = createCode("DENEXCEP", "2.16.840.1.113883.5.4", "ActCode", "Denominator Exceptions");
                            }
                            else if (item.cqmPortionType.Value.Equals(EnumTypes_CQM.MeasurePortion.DenominatorExclusion))
                            {
                                value = createCode("DENEX", "2.16.840.1.113883.5.4", "ActCode", "Denominator Exclusions");
                            }
                            // The shared helper appends the population component for this
                            // condition and split index i to list3, using the mapped code as its
                            // value.
                            createMeasureDataComponent(ref list3, new ANY[1]
                            {
                                value
                            }, measureSettings, item, i);
                        }
                    }
                }
                // The components are assigned last. Their order is the performance rate (if
                // present), the reporting rate, then the population data.
                pOCD_MT000040Organizer.component = ValneVo.ToArray(list3);

                return pOCD_MT000040Entry;
            }
        }
    } //End ccdWrapper
}
