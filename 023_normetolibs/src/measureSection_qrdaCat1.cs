/*
 * Builds a measure section whose entries describe clinical quality measures taken from a
 * Calculator_ValvaRel. init walks the measure settings of each CQM standard and turns each one
 * into an organizer entry through createMeasureEntry, records entryCount and hands the list to
 * initSection. Each organizer gets a unique id, a completed status and one REFR reference to an
 * external document whose id, text, set id and version come from the settings. generateHtml then
 * renders a narrative table, either straight from cqmCalc (base) or by reading the built section
 * entries back (AOAMORE variants). The year-named subclasses swap template id lists, change the
 * external document id used when no settings are given, or change how init picks entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CCD_SDTC;
using normeto.opti.utilities;
using normeto.libs;
using normeto.libs.CQM;

namespace normeto.libs
{
    public partial class ccdWrapper
    {
        /// <summary>
        /// Shared base for the variants below. Subclasses override the template id hooks,
        /// createMeasureEntry_externalDoc_id, generateHtml or init, while every class here reuses
        /// createMeasureEntry unchanged.
        /// </summary>
        public abstract class measureSection_qrdaCat1 : measureSection
        {
            /// <summary>
            /// Set by init. The base generateHtml reads it and tolerates it being null, while the
            /// AOAMORE variants build their table from section entries instead.
            /// </summary>
            protected Calculator_ValvaRel cqmCalc;

            public measureSection_qrdaCat1()
            {
            }
            public measureSection_qrdaCat1(ccdWrapper parentCcdWrap) : base(parentCcdWrap)
            {
            }

            /// <summary>
            /// Renders one row per measure setting, in standard order and then setting order,
            /// reading cqmCalc rather than the built entries. A standard with a null or empty
            /// settings collection adds no rows, and with no calculator an empty row list is passed
            /// to createHtmlWithTable.
            /// </summary>
            protected override void generateHtml()
            {
                // There is nothing to render into until the section exists, so the method returns
                // without touching anything.
                if (section == null)
                {
                    return;
                }

                StrucDocThead thead = createHTMLTableHeader(new string[]{
                    "eMeasure Title",
                    "Version neutral identifier",
                    "eMeasure Version Number",
                    "Version specific identifier"
                });

                List<StrucDocTr> trList = new List<StrucDocTr>();

                if (cqmCalc != null && cqmCalc.cqmStandardColl != null && ValneVo.NotNullOrEmpty(cqmCalc.cqmStandardColl.list))
                {
                    foreach (var cqmStandard in cqmCalc.cqmStandardColl.list)
                    {
                        if (cqmStandard.measureSettingsColl == null ||
                            !ValneVo.NotNullOrEmpty(cqmStandard.measureSettingsColl.list))
                        {
                            continue;
                        }
                        foreach (var measureSettings in cqmStandard.measureSettingsColl.list)
                        {
                            // The cell order must match the four header labels above.
                            trList.Add(createHTMLTableRow(new string[]
                            {
                                measureSettings.title,
                                measureSettings.versionNeutralIdentifier,
                                measureSettings.version.ToString(),
                                measureSettings.versionSpecificIdentifier
                            }, null));
                        }
                    }
                }

                section.text = createHtmlWithTable(thead, trList);
            }

            /// <summary>
            /// Header template ids for the base and MU3 variants. The 2017 and 2019 overrides
            /// repeat the same two roots, so a change here does not reach them.
            /// </summary>
            protected override II[] generateSectionHeader_templateId()
            {
                List<II> templateIdList = new List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.2.2"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.2.3"));
                return ValneVo.ToArray(templateIdList);
            }

            /// <summary>
            /// Expects cqmCalc, its cqmStandardColl and each standard's measureSettingsColl to be
            /// non-null, because they are dereferenced directly. Entries are added in standard
            /// order and then setting order, which is the same order the base generateHtml lists
            /// its rows.
            /// </summary>
            public virtual void init(Calculator_ValvaRel cqmCalc)
            {
                this.cqmCalc = cqmCalc;

                // Starts null and is passed to ValneVo.Add by reference, so the same list object
                // reaches entryCount and initSection.
                List<POCD_MT000040Entry> entryList = null;
                foreach (var cqmStandard in cqmCalc.cqmStandardColl.list)
                {
                    for (var i = 0; i < cqmStandard.measureSettingsColl.list.Count; i++)
                    {
                        ClinicalQualityMeasureSpec measureSettings = cqmStandard.measureSettingsColl.list[i];

                        ValneVo.Add(ref entryList, createMeasureEntry(measureSettings));
                    }
                }

                entryCount = ValneVo.getCount(entryList);
                initSection(entryList);
            }

            /// <summary>
            /// Builds the single id of the referenced external document. With settings, the root is
            /// paired with the version specific identifier after it passes through
            /// NORMETOString.ToUpper. With null settings (the AOAMore_2016 path of the 2017 init),
            /// the id carries nullFlavor "NA" and extension "NA", which the AOAMORE generateHtml
            /// later shows in its identifier column.
            /// </summary>
            protected virtual II[] createMeasureEntry_externalDoc_id(ClinicalQualityMeasureSpec measureSettings)
            {
                II doc_id = null;

                if (measureSettings != null)
                {
                    doc_id = createIdentifier("2.16.840.1.113883.4.738",
                    null, NORMETOString.ToUpper(measureSettings.versionSpecificIdentifier));
                }
                else
                {
                    doc_id = createIdentifier("2.16.840.1.113883.4.738");
                    doc_id.nullFlavor = "NA";
                    doc_id.extension = "NA";
                }
                return new II[] { doc_id };
            }
            /// <summary>
            /// Wraps one measure in a CLUSTER organizer in EVN mood. Each call makes a fresh unique
            /// id, so two entries built from the same settings still differ. measureSettings may be
            /// null: the reference and external document are still created, but text, setId and
            /// versionNumber are then left unset.
            /// </summary>
            protected override POCD_MT000040Entry createMeasureEntry(ClinicalQualityMeasureSpec measureSettings)
            {
                POCD_MT000040Entry mEntry = new POCD_MT000040Entry();
                POCD_MT000040Organizer organizer = new POCD_MT000040Organizer();
                mEntry.Item = organizer;
                organizer.classCode = x_ActClassDocumentEntryOrganizer.CLUSTER;
                organizer.moodCode = "EVN";

                // This is a virtual hook, so the 2017 and later variants add their extra template
                // id here without overriding this method.
                organizer.templateId = measureEntry_templateId();


                organizer.id = new II[] { createUniqueId() };

                organizer.statusCode = createCodeS("completed");

                //reference
                organizer.reference = new POCD_MT000040Reference[1];
                // The reference array has exactly one element. The AOAMORE generateHtml only turns
                // organizers with a single reference into table rows.
                organizer.reference[0] = new POCD_MT000040Reference();
                organizer.reference[0].typeCode = x_ActRelationshipExternalReference.REFR;

                //exDoc is referenced by measure
                POCD_MT000040ExternalDocument exDoc = new POCD_MT000040ExternalDocument();
                organizer.reference[0].Item = exDoc;
                exDoc.classCode = "DOC";
                exDoc.moodCode = "EVN";

                exDoc.id = createMeasureEntry_externalDoc_id(measureSettings);

                // Filled only when settings exist. version is read with .Value, so any settings
                // passed in here need a version.
                if (measureSettings != null)
                {
                    exDoc.text = new ED();
                    exDoc.text.Text = new string[] { measureSettings.title };
                    exDoc.setId = createIdentifier(NORMETOString.ToUpper(measureSettings.versionNeutralIdentifier));
                    exDoc.versionNumber = new INT();
                    exDoc.versionNumber.value = measureSettings.version.Value.ToString();
                }

                return mEntry;
            }
            /// <summary>
            /// Entry template ids shared by the base and MU3. The 2017 override repeats these two
            /// and appends a third.
            /// </summary>
            protected override II[] measureEntry_templateId()
            {
                List<II> templateIdList = null;
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.98", null, null));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.97", null, null));
                return ValneVo.ToArray(templateIdList);
            }
        }

        /// <summary>
        /// Adds no overrides, so it behaves exactly like measureSection_qrdaCat1.
        /// </summary>
        public class measureSection_qrdaCat1_MU3 : measureSection_qrdaCat1
        {
            public measureSection_qrdaCat1_MU3()
            {
            }
            public measureSection_qrdaCat1_MU3(ccdWrapper parentCcdWrap) : base(parentCcdWrap)
            {
            }

        }

        /// <summary>
        /// Adds a third template id to both the section header and each entry, builds its table
        /// from section entries, and can emit a single placeholder entry for the AOAMore_2016
        /// standard.
        /// </summary>
        public class measureSection_qrdaCat1_AOAMORE_2017 : measureSection_qrdaCat1
        {
            public measureSection_qrdaCat1_AOAMORE_2017()
            {
            }
            public measureSection_qrdaCat1_AOAMORE_2017(ccdWrapper parentCcdWrap) : base(parentCcdWrap)
            {
            }

            protected override II[] generateSectionHeader_templateId()
            {
                List<II> templateIdList = new List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.2.2"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.2.3"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.3.6167.1.2.1", null, "2017-03-01"));
                return ValneVo.ToArray(templateIdList);
            }

            /// <summary>
            /// Reads section.entry back instead of cqmCalc, so the table shows exactly the entries
            /// the section holds, including the placeholder. A missing title or id extension shows
            /// as "NA". For example, the placeholder from createMeasureEntry(null) has no text and
            /// an id extension of "NA", which gives the row NA, NA.
            /// </summary>
            protected override void generateHtml()
            {
                if (section == null)
                {
                    return;
                }

                StrucDocThead thead = createHTMLTableHeader(new string[]{
                    "eMeasure Title", "Version specific identifier"
                });

                List<StrucDocTr> trList = new List<StrucDocTr>();

                if (NORMETOArray.NotNullOrEmpty(section.entry))
                {
                    foreach (POCD_MT000040Entry entry in section.entry)
                    {
                        if (entry.Item == null || !(entry.Item is POCD_MT000040Organizer))
                        {
                            continue;
                        }

                        POCD_MT000040Organizer organizer = (POCD_MT000040Organizer)entry.Item;

                        // Together with the NotNullOrEmpty test, the length check admits only
                        // single-reference organizers. An organizer with two or more references,
                        // or whose reference is not an external document, gets no row.
                        if (NORMETOArray.NotNullOrEmpty(organizer.reference) &&
                            NORMETOArray.getLength(organizer.reference) <= 1 &&
                            organizer.reference[0].Item != null &&
                            organizer.reference[0].Item is POCD_MT000040ExternalDocument)
                        {
                            POCD_MT000040ExternalDocument externalDocument =
                                        (POCD_MT000040ExternalDocument)organizer.reference[0].Item;

                            //get eMeasure Title
                            string eMeasureTitle = "NA";
                            if (externalDocument.text != null && NORMETOArray.NotNullOrEmpty(externalDocument.text.Text) &&
                                !string.IsNullOrEmpty(externalDocument.text.Text[0]))
                            {
                                eMeasureTitle = externalDocument.text.Text[0];
                            }

                            //get versionSpecificIdentifier
                            string versionSpecificIdentifier = "NA";
                            if (NORMETOArray.NotNullOrEmpty(externalDocument.id) &&
                                !string.IsNullOrEmpty(externalDocument.id[0].extension))
                            {
                                versionSpecificIdentifier = externalDocument.id[0].extension;
                            }

                            trList.Add(createHTMLTableRow(new string[]{
                                eMeasureTitle, versionSpecificIdentifier
                            }, null));
                        }

                    }
                }

                section.text = createHtmlWithTable(thead, trList);
            }

            /// <summary>
            /// Chooses entries by singleStandard. With no single standard set, it walks every
            /// setting of every standard as the base init does, with the same non-null
            /// expectations. With AOAMore_2016 it emits one placeholder entry built from null
            /// settings. Any other single standard adds nothing, so entryList is still null when it
            /// is counted and passed to initSection.
            /// </summary>
            public override void init(Calculator_ValvaRel cqmCalc)
            {
                this.cqmCalc = cqmCalc;

                List<POCD_MT000040Entry> entryList = null;
                if (!cqmCalc.singleStandard.HasValue)
                {
                    foreach (var cqmStandard in cqmCalc.cqmStandardColl.list)
                    {
                        for (var i = 0; i < cqmStandard.measureSettingsColl.list.Count; i++)
                        {
                            ClinicalQualityMeasureSpec measureSettings = cqmStandard.measureSettingsColl.list[i];

                            ValneVo.Add(ref entryList, createMeasureEntry(measureSettings));
                        }
                    }
                }
                else if (cqmCalc.singleStandard.Equals(EnumTypes_CQM.CqmStandard.AOAMore_2016))
                {
                    ValneVo.Add(ref entryList, createMeasureEntry(null));
                }


                entryCount = ValneVo.getCount(entryList);
                initSection(entryList); 
            }

            /// <summary>
            /// The two base roots followed by a third identifier with a "2017-03-01" argument. 2018
            /// and later inherit this unchanged, including 2019, which drops the third id only from
            /// the section header.
            /// </summary>
            protected override II[] measureEntry_templateId()
            {
                List<II> templateIdList = null;
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.98", null, null));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.3.97", null, null));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.3.6167.1.3.1", null, "2017-03-01"));
                return ValneVo.ToArray(templateIdList);
            }

        }

        /// <summary>
        /// Adds no overrides, so it behaves exactly like the 2017 variant.
        /// </summary>
        public class measureSection_qrdaCat1_AOAMORE_2018 : measureSection_qrdaCat1_AOAMORE_2017
        {
            public measureSection_qrdaCat1_AOAMORE_2018() { }
            public measureSection_qrdaCat1_AOAMORE_2018(ccdWrapper parentCcdWrap) : base(parentCcdWrap)
            {
            }
        }

        /// <summary>
        /// Keeps the 2017 entry template ids, table and init, but returns to the two header
        /// template ids and changes the placeholder external document id.
        /// </summary>
        public class measureSection_qrdaCat1_AOAMORE_2019 : measureSection_qrdaCat1_AOAMORE_2018
        {
            public measureSection_qrdaCat1_AOAMORE_2019() { }
            public measureSection_qrdaCat1_AOAMORE_2019(ccdWrapper parentCcdWrap) : base(parentCcdWrap)
            {
            }

            protected override II[] generateSectionHeader_templateId()
            {
                List<II> templateIdList = new List<II>();
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.2.2"));
                ValneVo.Add(ref templateIdList, createIdentifier("2.16.840.1.113883.10.20.24.2.3"));
                return ValneVo.ToArray(templateIdList);
            }

            /// <summary>
            /// Matches the base version except that the placeholder id built from null settings
            /// gets extension "NA" with no nullFlavor set. The table still shows "NA" for it.
            /// </summary>
            protected override II[] createMeasureEntry_externalDoc_id(ClinicalQualityMeasureSpec measureSettings)
            {
                II doc_id = null;

                if (measureSettings != null)
                {
                    doc_id = createIdentifier("2.16.840.1.113883.4.738",
                    null, NORMETOString.ToUpper(measureSettings.versionSpecificIdentifier));
                }
                else
                {
                    doc_id = createIdentifier("2.16.840.1.113883.4.738");
                    doc_id.extension = "NA";
                }
                return new II[] { doc_id };
            }

        }

        /// <summary>
        /// Adds no overrides, so it behaves exactly like the 2019 variant.
        /// </summary>
        public class measureSection_qrdaCat1_AOAMORE_2020 : measureSection_qrdaCat1_AOAMORE_2019
        {
            public measureSection_qrdaCat1_AOAMORE_2020() { }
            public measureSection_qrdaCat1_AOAMORE_2020(ccdWrapper parentCcdWrap) : base(parentCcdWrap)
            {
            }
        }
    }

}
