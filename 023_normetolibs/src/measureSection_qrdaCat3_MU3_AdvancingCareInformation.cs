/*
 * Builds measure entries for a single fixed measure. Each entry is an organizer that references an
 * external document with a literal id and the text "Provide Patient Access". The organizer also
 * holds a performance rate observation plus numerator and denominator observations whose counts
 * carry no value. createMeasureEntry assembles the organizer and appends the numerator and
 * denominator components through createMeasureEntry_MeasureResults, which nests an aggregate count
 * observation under each. generateHtml reads the built entries back from the section to list the
 * title and id extension.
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
        public partial class measureSection_qrdaCat3_MU3_AdvancingCareInformation : measureSection_qrdaCat3
        {
            /// <summary>
            /// Uses the same table logic as the AOAMORE measure sections. Rows come from
            /// section.entry, and only organizers with exactly one external document reference
            /// produce a row. Organizers with two or more references are left out. A missing title
            /// or id extension shows as "NA".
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
            /// Entry template ids for this measure: one root shared with the measure sections, plus
            /// a second with a "2016-09-01" argument. createMeasureEntry calls this for every
            /// organizer.
            /// </summary>
            protected override II[] measureEntry_templateId()
            {
                List<II> templateIdList = null;
                ValneVo.Add(ref templateIdList, createIdentifier(
                    "2.16.840.1.113883.10.20.24.3.98"));
                ValneVo.Add(ref templateIdList, createIdentifier(
                    "2.16.840.1.113883.10.20.27.3.28", null, "2016-09-01"));
                return ValneVo.ToArray(templateIdList);
            }


            /// <summary>
            /// The reference and components are built from literals only. Every call therefore
            /// yields the same structure, apart from the fresh organizer id from createUniqueId.
            /// </summary>
            protected override CCD_SDTC.POCD_MT000040Entry createMeasureEntry(ClinicalQualityMeasureSpec measureSettings)
            {
                CCD_SDTC.POCD_MT000040Entry mEntry = new CCD_SDTC.POCD_MT000040Entry();

                CCD_SDTC.POCD_MT000040Organizer organizer = new CCD_SDTC.POCD_MT000040Organizer();
                mEntry.Item = organizer;
                organizer.classCode = CCD_SDTC.x_ActClassDocumentEntryOrganizer.CLUSTER;
                organizer.moodCode = "EVN";

                organizer.templateId = measureEntry_templateId();

                organizer.id = new II[] { createUniqueId() };

                organizer.statusCode = createStatusCode(entryStatus.Completed);

                //reference
                List<POCD_MT000040Reference> references = null;
                // The reference is built in a list and converted with ValneVo.ToArray, but it
                // still ends up as a single reference, which generateHtml requires before it
                // produces a row.
                POCD_MT000040Reference reference1 = new POCD_MT000040Reference();
                ValneVo.Add(ref references, reference1);
                reference1.typeCode = x_ActRelationshipExternalReference.REFR;

                POCD_MT000040ExternalDocument exDoc = new POCD_MT000040ExternalDocument();
                reference1.Item = exDoc;
                exDoc.classCode = "DOC";
                exDoc.moodCode = "EVN";
                exDoc.id = new II[] { createIdentifier("2.16.840.1.113883.3.7031", null, "ACI_PEA_1") };
                exDoc.text = createCCDText(null, "Provide Patient Access");
                organizer.reference = ValneVo.ToArray(references);


                //components
                List<POCD_MT000040Component4> components = null;

                //performance rate
                POCD_MT000040Component4 mComp = new POCD_MT000040Component4();
                // Component order is fixed by the calls that follow: performance rate first, then
                // numerator, then denominator, each appended to this list by reference.
                ValneVo.Add(ref components, mComp);
                POCD_MT000040Observation perfRateObs = new POCD_MT000040Observation();
                mComp.Item = perfRateObs;

                //general
                perfRateObs.classCode = "OBS";
                perfRateObs.moodCode = x_ActMoodDocumentObservation.EVN;

                //template id
                {
                    List<II> templateIdList = null;
                    ValneVo.Add(ref templateIdList,
                        createIdentifier("2.16.840.1.113883.10.20.27.3.30", null, "2016-09-01"));
                    perfRateObs.templateId = ValneVo.ToArray(templateIdList);
                }

                //code
                perfRateObs.code = createCode("72510-1", "2.16.840.1.113883.6.1", "LOINC", "Performance Rate");

                perfRateObs.statusCode = createStatusCode(entryStatus.Completed);

                //value
                perfRateObs.value = new ANY[0];

                //numerator
                {
                    // An INT with a null value leaves the count unstated. It becomes the value of
                    // the nested aggregate observation, while the NUMER code becomes the value of
                    // the outer assertion observation.
                    var numerValue = new INT() { value = null };
                    createMeasureEntry_MeasureResults(ref components, new II[] { createIdentifier(
                        "2.16.840.1.113883.10.20.27.3.31", null, "2016-09-01") }, new ANY[] { createCode("NUMER", "2.16.840.1.113883.5.4", "ActCode") },
                        new ANY[] { numerValue });
                }

                //denominator
                {
                    // Same shape as the numerator block, with the DENOM code and its own template
                    // root.
                    var numerValue = new INT() { value = null };
                    createMeasureEntry_MeasureResults(ref components, new II[] { createIdentifier(
                        "2.16.840.1.113883.10.20.27.3.32", null, "2016-09-01") }, new ANY[] { createCode("DENOM", "2.16.840.1.113883.5.4", "ActCode") },
                        new ANY[] { numerValue });
                }

                // Converted only after all three components are appended, so the array holds them
                // in append order.
                organizer.component = ValneVo.ToArray(components);

                
                return mEntry;
            }

            /// <summary>
            /// Appends one component holding an ASSERTION observation to componentList, which is
            /// passed by reference so that the caller's list is the one extended. obsTemplateId and
            /// obsValue go on the outer observation. obsValue2 goes on a SUBJ-linked inner
            /// observation coded MSRAGG with method COUNT, so the outer value names the population
            /// and the inner value holds its count.
            /// </summary>
            protected virtual void createMeasureEntry_MeasureResults(ref List<POCD_MT000040Component4> componentList, II[] obsTemplateId, ANY[] obsValue, ANY[] obsValue2)
            {
                POCD_MT000040Component4 numerator = new POCD_MT000040Component4();
                ValneVo.Add(ref componentList, numerator);
                POCD_MT000040Observation numeratorOb = new POCD_MT000040Observation();
                numerator.Item = numeratorOb;

                //general
                numeratorOb.classCode = "OBS";
                numeratorOb.moodCode = x_ActMoodDocumentObservation.EVN;
                numeratorOb.templateId = obsTemplateId;
                numeratorOb.code = createCode("ASSERTION", "2.16.840.1.113883.5.4", "ActCode", "Assertion");
                numeratorOb.statusCode = createStatusCode(entryStatus.Completed);
                numeratorOb.value = obsValue;

                //entryRelationship
                List<POCD_MT000040EntryRelationship> eRels1 = null;
                POCD_MT000040EntryRelationship eRel1 = new POCD_MT000040EntryRelationship();
                ValneVo.Add(ref eRels1, eRel1);
                eRel1.typeCode = CCD_SDTC.x_ActRelationshipEntryRelationship.SUBJ;
                // XmlSerializer writes inversionInd only when its Specified flag is true, so both
                // must be set for the attribute to appear.
                eRel1.inversionIndSpecified = true;
                eRel1.inversionInd = true;

                //entryRelationship.observation
                POCD_MT000040Observation eObservation = new POCD_MT000040Observation();
                eRel1.Item = eObservation;
                eObservation.classCode = "OBS";
                eObservation.moodCode = x_ActMoodDocumentObservation.EVN;

                //templateId
                List<II> templateIdList3 = new List<II>();
                // These two template ids are fixed and are the same for numerator and denominator.
                // Only the outer observation's template id varies between calls.
                ValneVo.Add(ref templateIdList3, createIdentifier("2.16.840.1.113883.10.20.27.3.3"));
                ValneVo.Add(ref templateIdList3, createIdentifier("2.16.840.1.113883.10.20.27.3.24"));
                eObservation.templateId = ValneVo.ToArray(templateIdList3);

                //code
                eObservation.code = createCode("MSRAGG", "2.16.840.1.113883.5.4", "ActCode", "rate aggregation");

                //value
                eObservation.statusCode = createStatusCode(entryStatus.Completed);
                eObservation.value = obsValue2;
                eObservation.methodCode = new CE[] { createCodeE("COUNT", "2.16.840.1.113883.5.84", "ObservationMethod", "Count") };

                // Attached last, after the inner observation is fully built.
                numeratorOb.entryRelationship = ValneVo.ToArray(eRels1);
            }
        }

    }

}
