/*
 * Builds HL7 CDA allergy and medication section content from application data such as drug
 * allergies and medication orders. In allergySection, createCCDAllergy maps an allergy with its
 * reaction, severity and status into arguments for createAllergyObservation, which assembles the
 * observation and its entry relationships. setBlank produces a negated observation inside an
 * allergy act. medicationSection adds one substance administration entry per medication direction
 * and renders those entries as an HTML table. Narrative anchors such as "#product3" link entries
 * to text, and parentCcdWrap.Version "R2.1" adds versioned template ids.
 */
using CCD_SDTC;
using VelteRix;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Text;
using static normeto.libs.ccdWrapper;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        
        public partial class allergySection : ccdSection
        {
            /// <summary>
            /// Wraps the allergen code as a consumable participant (typeCode CSM, role MANU, entity
            /// MMAT). The passed CE is used directly and must be non-null, because its originalText
            /// is assigned in place, so the caller's code object is changed too.
            /// </summary>
            private static POCD_MT000040Participant2 createCCDAllergyDrug(CE code, int? referenceIndex)
            {
                POCD_MT000040Participant2 participant = new POCD_MT000040Participant2();
                participant.typeCode = "CSM";
                POCD_MT000040ParticipantRole participantRole = new POCD_MT000040ParticipantRole();
                participantRole.classCode = "MANU";
                POCD_MT000040PlayingEntity playingEntity = new POCD_MT000040PlayingEntity();
                playingEntity.classCode = "MMAT";
                playingEntity.code = code;
                playingEntity.code.originalText = new ED();
                playingEntity.code.originalText.reference = new TEL();
                // Links the code text to the narrative anchor: referenceIndex 3 gives "#product3".
                // Without an index, both originalText and its reference carry null flavor NI
                // instead of a value.
                if (referenceIndex != null)
                    playingEntity.code.originalText.reference.value = "#product" + referenceIndex;
                else
                {
                    playingEntity.code.originalText.nullFlavor = "NI";
                    playingEntity.code.originalText.reference.nullFlavor = "NI";
                }
                participantRole.Item = playingEntity;
                participant.participantRole = participantRole;

                return participant;
            }

            /// <summary>
            /// Puts the selected status in as the single coded value and tags it with the Allergy
            /// Status Observation template, then leaves the rest of the observation to
            /// createCCDStatus.
            /// </summary>
            private static POCD_MT000040Observation createCCDAllergyStatus(SelectableItem status)
            {
                List<ANY> values = new List<ANY>();
                values.Add(createCodeE(status));

                List<II> templateIds = new List<II>();
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.28", "Allergy Status Observation"));

                return createCCDStatus(templateIds, values);
            }

            /// <summary>
            /// Assembles one allergy observation and attaches its parts as entry relationships.
            /// negationInd switches it to the negated form. In that form the value is a fixed
            /// SNOMED CT code and the passed code is ignored. No product text reference,
            /// placeholder reaction or author is added. referenceIndex supplies the anchor number
            /// shared by the product, reaction and severity text references.
            /// </summary>
            public virtual POCD_MT000040Observation createAllergyObservation(IVL_TS time, CD code, List<POCD_MT000040Participant2> medications,
                List<POCD_MT000040Observation> reactionObsList, List<POCD_MT000040Observation> severityObsList, List<POCD_MT000040Observation> statuses,
                List<POCD_MT000040Act> comments, int? referenceIndex, bool negationInd, DateTime authoredDate, int providerEmpid, int providerLocid)
            {
                POCD_MT000040Observation observation = new POCD_MT000040Observation();

                // Sets both the Specified flag and the value only when negated. A non-negated
                // observation leaves the flag unset.
                if (negationInd)
                {
                    observation.negationIndSpecified = true;
                    observation.negationInd = true;
                }
                //templateId - Allergy Observation
                List<II> templateIds = null;
                // templateIds starts null and is passed by ref, so the helper can replace it with
                // the list it adds to.
                ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.22.4.7", "Allergy Observation"));
                // In the R2.1 version, a second copy of the same template root is added with a
                // version extension. Other versions carry only the plain root.
                if (parentCcdWrap.Version.Equals("R2.1"))
                    ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.22.4.7", "Allergy Observation", "2014-06-09"));
                observation.templateId = ValneVo.ToArray(templateIds);

                observation.classCode = "OBS";
                observation.moodCode = x_ActMoodDocumentObservation.EVN; //"Event"; type Observation

                // The observation code is always ASSERTION in the ActCode system, and the actual
                // allergy type goes in value below.
                observation.code = createCode("ASSERTION", "2.16.840.1.113883.5.4");
                
                // An empty or null list leaves participant unset. It may still be replaced further
                // down for negated R2.1 output.
                if (medications != null && medications.Count > 0)
                    observation.participant = medications.ToArray();

                // Chooses the value. If non-negated with a code, the caller's code is used. If
                // non-negated with a null code, notApplicable() is used. If negated, the fixed
                // SNOMED code at the next step is used regardless of code.
                CD csdcode = null;
                if (code != null && !negationInd)
                    csdcode = code;
                else if (!negationInd)
                    csdcode = notApplicable();

                if (negationInd)
                    csdcode = createCode("419199007", "2.16.840.1.113883.6.96", "SNOMED CT", "Allergy to substance (disorder)");
                if (!negationInd)
                {
                    // This runs only in the non-negated case. The value's text points to the same
                    // "#productN" anchor as the drug participant, so both resolve to one narrative
                    // cell. The code object passed in is modified here.
                    csdcode.originalText = new ED();
                    csdcode.originalText.reference = new TEL();
                    if (referenceIndex != null)
                        csdcode.originalText.reference.value = "#product" + referenceIndex;
                    else
                    {
                        csdcode.originalText.nullFlavor = "NI";
                        csdcode.originalText.reference.nullFlavor = "NI";
                    }
                }
                observation.value = new ANY[] { csdcode };

                // Each call mints a new id, so repeated calls for the same allergy produce
                // distinct observations.
                observation.id = new II[] { createUniqueId() }; // "id"
                observation.effectiveTime = time;

                observation.statusCode = createStatusCode(entryStatus.Completed);

                List<POCD_MT000040EntryRelationship> entries = new List<POCD_MT000040EntryRelationship>();

                // Each standalone severity becomes a SUBJ relationship with inversion set. Any
                // existing text on it is replaced by "#severityN". This loop must run before the
                // reaction loop, which searches these severities by that anchor.
                if (ValneVo.NotNullOrEmpty(severityObsList))
                {
                    foreach (POCD_MT000040Observation severityObs in severityObsList)
                    {
                        //entryRelationship - Allergy Severity Observation
                        severityObs.text = new ED();
                        severityObs.text.reference = new TEL();
                        if (referenceIndex != null)
                            severityObs.text.reference.value = "#severity" + referenceIndex;
                        else
                        {
                            severityObs.text.nullFlavor = "NI";
                            severityObs.text.reference.nullFlavor = "NI";
                        }
                        POCD_MT000040EntryRelationship severityEntryRelationship = new POCD_MT000040EntryRelationship();
                        severityEntryRelationship.typeCode = x_ActRelationshipEntryRelationship.SUBJ; //"Has Subject"?
                        severityEntryRelationship.inversionIndSpecified = true;
                        severityEntryRelationship.inversionInd = true;
                        severityEntryRelationship.Item = severityObs;
                        entries.Add(severityEntryRelationship);
                    }
                }

                // Each reaction becomes an MFST relationship, and its text is overwritten with
                // "#reactionN" or null flavor NI.
                if (ValneVo.NotNullOrEmpty(reactionObsList))
                {
                    foreach (POCD_MT000040Observation manifestationObs in reactionObsList)
                    {
                        //entryRelationship - Reaction Observation
                        manifestationObs.text = new ED();
                        manifestationObs.text.reference = new TEL();
                        if (referenceIndex != null)
                            manifestationObs.text.reference.value = "#reaction" + referenceIndex;
                        else
                        {
                            manifestationObs.text.nullFlavor = "NI";
                            manifestationObs.text.reference.nullFlavor = "NI";
                        }
                        // Aligns severities nested inside a reaction with the standalone
                        // severities. This happens only when the reaction has relationships, a
                        // standalone list exists and an index is known. For example, a nested SEV
                        // observation with CD code "X" and a standalone SEV carrying "X" and
                        // "#severity4" leave the nested text pointing at "#severity4".
                        if (NORMETOArray.NotNullOrEmpty(manifestationObs.entryRelationship) && ValneVo.NotNullOrEmpty(severityObsList)
                            && referenceIndex.HasValue)
                        {
                            for (int jj=0;jj<manifestationObs.entryRelationship.Length; jj++)
                            {
                                POCD_MT000040EntryRelationship mer = manifestationObs.entryRelationship[jj];
                                // Only observations can hold a SEV code and value, so acts and
                                // other items are skipped.
                                if (mer.Item == null || !(mer.Item is POCD_MT000040Observation))
                                    continue;
                                POCD_MT000040Observation merObs = (POCD_MT000040Observation)mer.Item;
                                if (merObs.code == null || !string.Equals(merObs.code.code, "SEV") ||
                                    !NORMETOArray.NotNullOrEmpty(merObs.value))
                                    continue;
                                CD merCd = null;
                                // Only the first CD among the nested values is compared, and any
                                // later CDs are ignored.
                                for (int k=0;k<merObs.value.Length; k++)
                                {
                                    if (!(merObs.value[k] is CD))
                                        continue;
                                    merCd = (CD)merObs.value[k];
                                    break;
                                }
                                if (merCd == null)
                                    continue;
                                POCD_MT000040Observation severity = null;
                                for (int k=0;k<severityObsList.Count; k++)
                                {
                                    POCD_MT000040Observation sev = severityObsList[k];
                                    // A candidate must have code SEV, at least one value and a
                                    // text reference containing "#severity". The earlier severity
                                    // loop guarantees that reference whenever referenceIndex is
                                    // set.
                                    if (sev.code == null || !string.Equals(sev.code.code, "SEV") ||
                                        !NORMETOArray.NotNullOrEmpty(sev.value) || sev.text == null ||
                                        sev.text.reference == null || string.IsNullOrEmpty(sev.text.reference.value) ||
                                        !sev.text.reference.value.Contains("#severity"))
                                        continue;
                                    CD sevCd = null;
                                    for (int l = 0; l < sev.value.Length; l++)
                                    {
                                        if (!(sev.value[l] is CD))
                                            continue;
                                        CD sevC = (CD)sev.value[l];
                                        // string.Equals treats two null codes as equal, so a CD
                                        // without a code matches another CD without a code.
                                        if (!string.Equals(sevC.code, merCd.code))
                                            continue;
                                        sevCd = (CD)sev.value[l];
                                        break;
                                    }
                                    if (sevCd == null)
                                        continue;
                                    severity = sev;
                                    break;
                                }
                                // If no standalone severity has the same code, the nested
                                // observation keeps whatever text it had.
                                if (severity == null)
                                    continue;
                                if (merObs.text == null)
                                    merObs.text = new ED();
                                // The TEL instance is shared rather than rebuilt, so both
                                // observations hold the same reference object.
                                merObs.text.reference = severity.text.reference;
                            }
                        }
                        POCD_MT000040EntryRelationship manifestationEntryRelationship = new POCD_MT000040EntryRelationship();
                        manifestationEntryRelationship.inversionIndSpecified = true;
                        manifestationEntryRelationship.inversionInd = true;
                        manifestationEntryRelationship.typeCode = x_ActRelationshipEntryRelationship.MFST;
                        manifestationEntryRelationship.Item = manifestationObs;

                        entries.Add(manifestationEntryRelationship);
                    }
                }
                else
                {
                    // If no reactions are given, a non-negated observation still gets a reaction
                    // placeholder. The placeholder and its fields carry NI, and it holds a nested
                    // severity placeholder. A negated observation gets nothing here.
                    if (!negationInd)
                    {
                        POCD_MT000040EntryRelationship er = new POCD_MT000040EntryRelationship();
                        er.nullFlavor = "NI";
                        er.inversionIndSpecified = true;
                        er.inversionInd = true;
                        er.typeCode = x_ActRelationshipEntryRelationship.MFST;
                        POCD_MT000040Observation o = new POCD_MT000040Observation();
                        o.nullFlavor = "NI";
                        o.templateId = new II[1] { new II() };
                        o.templateId[0].root = "2.16.840.1.113883.10.20.22.4.9";
                        o.classCode = "OBS";
                        o.moodCode = x_ActMoodDocumentObservation.EVN;
                        o.id = new II[] { createUniqueId() };
                        o.code = new CD();
                        o.code.nullFlavor = "NI";
                        o.statusCode = new CS();
                        o.statusCode.code = "completed";
                        o.value = new ANY[1] { new CD() };
                        o.value[0].nullFlavor = "NI";
                        o.text = new ED();
                        o.text.reference = new TEL();
                        if (referenceIndex != null)
                            o.text.reference.value = "#reaction" + referenceIndex;
                        else
                        {
                            o.text.nullFlavor = "NI";
                            o.text.reference.nullFlavor = "NI";
                        }
                        o.effectiveTime = new IVL_TS();
                        o.effectiveTime.nullFlavor = "NI";
                        // ItemsElementName and Items are parallel arrays, so index 0 is low and
                        // index 1 is high. Both are set to NI.
                        o.effectiveTime.ItemsElementName = new ItemsChoiceType2[] { ItemsChoiceType2.low, ItemsChoiceType2.high };
                        o.effectiveTime.Items = new QTY[2] { new IVXB_TS(), new IVXB_TS() };
                        o.effectiveTime.Items[0].nullFlavor = "NI";
                        o.effectiveTime.Items[1].nullFlavor = "NI";
                        o.entryRelationship = new POCD_MT000040EntryRelationship[1] { new POCD_MT000040EntryRelationship() };
                        o.entryRelationship[0].nullFlavor = "NI";
                        o.entryRelationship[0].inversionIndSpecified = true;
                        o.entryRelationship[0].inversionInd = true;
                        o.entryRelationship[0].typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                        POCD_MT000040Observation severity = new POCD_MT000040Observation();
                        severity.nullFlavor = "NI";
                        severity.templateId = new II[1] { new II() };
                        severity.templateId[0].root = "2.16.840.1.113883.10.20.22.4.8";
                        severity.classCode = "OBS";
                        severity.moodCode = x_ActMoodDocumentObservation.EVN;
                        severity.id = new II[] { createUniqueId() };
                        severity.code = new CE();
                        // The code keeps the SEV value and its ActCode system alongside null
                        // flavor NI on the same element.
                        severity.code.code = "SEV"; //"SEV" must
                        severity.code.displayName = "Severity Observation";
                        severity.code.codeSystem = "2.16.840.1.113883.5.4";
                        severity.code.codeSystemName = "ActCode";
                        severity.code.nullFlavor = "NI";
                        severity.statusCode = new CS();
                        severity.statusCode.code = "completed";
                        severity.value = new ANY[1] { new CD() };
                        severity.value[0].nullFlavor = "NI";
                        severity.text = new ED();
                        severity.text.reference = new TEL();
                        // The placeholder severity uses the same "#severityN" anchor format as
                        // real severities, so the narrative link is the same for either.
                        if (referenceIndex != null)
                            severity.text.reference.value = "#severity" + referenceIndex;
                        else
                        {
                            severity.text.nullFlavor = "NI";
                            severity.text.reference.nullFlavor = "NI";
                        }
                        o.entryRelationship[0].Item = severity;
                        er.Item = o;
                        entries.Add(er);
                    }
                    
                }

                // Each status is attached as a REFR relationship with inversion set.
                if (ValneVo.NotNullOrEmpty(statuses))
                {
                    foreach (POCD_MT000040Observation status in statuses)
                    {
                        //entryRelationship - Allergy Status Observation
                        POCD_MT000040EntryRelationship statusEntryRelationship = new POCD_MT000040EntryRelationship();
                        statusEntryRelationship.typeCode = x_ActRelationshipEntryRelationship.REFR;
                        statusEntryRelationship.inversionIndSpecified = true;
                        statusEntryRelationship.inversionInd = true;
                        statusEntryRelationship.Item = status;

                        entries.Add(statusEntryRelationship);
                    }
                }

                // Comment acts are attached as SUBJ relationships, like severities.
                if (ValneVo.NotNullOrEmpty(comments))
                {
                    foreach (POCD_MT000040Act comment in comments)
                    {
                        //entryRelationship - Comment Activity
                        POCD_MT000040EntryRelationship commentEntryRelationship = new POCD_MT000040EntryRelationship();
                        commentEntryRelationship.typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                        commentEntryRelationship.inversionIndSpecified = true;
                        commentEntryRelationship.inversionInd = true;
                        commentEntryRelationship.Item = comment;

                        entries.Add(commentEntryRelationship);
                    }
                }

                // The relationship order is severities, then reactions or the placeholder, then
                // statuses, then comments. When nothing was added, the result is an empty array
                // rather than null.
                observation.entryRelationship = entries.ToArray();

                // For negated R2.1 output, any medication participants set earlier are replaced by
                // a single consumable whose code carries null flavor NA. Both conditions must
                // hold.
                if (parentCcdWrap.Version.Equals("R2.1")&negationInd)
                {
                    POCD_MT000040Participant2 manuallyEnteredParticipant = new POCD_MT000040Participant2();
                    observation.participant = new POCD_MT000040Participant2[]{ manuallyEnteredParticipant };
                    manuallyEnteredParticipant.typeCode = "CSM";
                    manuallyEnteredParticipant.participantRole = new POCD_MT000040ParticipantRole();
                    manuallyEnteredParticipant.participantRole.classCode = "MANU";
                    POCD_MT000040PlayingEntity playingEntity = new POCD_MT000040PlayingEntity();
                    manuallyEnteredParticipant.participantRole.Item = playingEntity;
                    playingEntity.classCode = "MMAT";
                    playingEntity.code = new CE();
                    playingEntity.code.nullFlavor = "NA";
                }

                // The author is added only for non-negated observations, so the date and provider
                // ids passed with a negated call are not used.
                if (!negationInd)
                    observation.author = new POCD_MT000040Author[] { parentCcdWrap.createAuthor(authoredDate, providerEmpid, providerLocid) };

                return observation;
            }

            /// <summary>
            /// Converts one application allergy into the arguments for createAllergyObservation.
            /// The output is always non-negated, with no standalone severity list and no comments.
            /// Any severity reaches the output only inside the reaction observation built by
            /// createCCDReactionObservation.
            /// </summary>
            public virtual POCD_MT000040Observation createCCDAllergy(IVL_TS time, SelectableItem type,
                DrugAllergy allergy, SelectableItem reaction, SelectableItem severity, SelectableItem status,
                int? referenceIndex, DateTime authoredDate, int providerEmpid, int providerLocid)
            {
                //Type - SNOMED
                CD code = createCode(type);

                //Agent - RxNorm
                List<POCD_MT000040Participant2> medications = new List<POCD_MT000040Participant2>();
                CE drugcode = null;
                // A non-empty SNOMED code takes precedence over the drug's RxNorm code. Its system
                // name and OID are overwritten after createCodeE.
                if (allergy.SnomedCode != null && !string.IsNullOrEmpty(allergy.SnomedCode.CodeStr))
                {
                    drugcode = (CE)createCodeE(allergy.SnomedCode);
                    drugcode.codeSystemName = "SNOMED_CT";
                    drugcode.codeSystem = "2.16.840.1.113883.6.96";
                }
                else if (allergy != null && allergy.Drug != null)
                    drugcode = (CE)createCodeE(allergy.Drug.RxCode, "2.16.840.1.113883.6.88", "RxNorm", allergy.Drug.ToString(Medication.DisplayText.BrandFirst));
                // The drug participant is always added, using referenceIndex for its "#product"
                // anchor.
                medications.Add(createCCDAllergyDrug(drugcode, referenceIndex));

                //Reaction observation with its severity
                List<POCD_MT000040Observation> reactions = new List<POCD_MT000040Observation>();
                // A null reaction leaves the list empty. createAllergyObservation then inserts the
                // NI reaction placeholder.
                if (reaction != null)
                    reactions.Add(createCCDReactionObservation(reaction, severity));

                //Status code - SNOMED
                List<POCD_MT000040Observation> statuses = new List<POCD_MT000040Observation>();
                if (status != null)
                    statuses.Add(createCCDAllergyStatus(status));

                List<POCD_MT000040Act> comments = new List<POCD_MT000040Act>();

                return createAllergyObservation(time, code, medications, reactions, null, statuses, comments, referenceIndex, false, authoredDate, providerEmpid, providerLocid);
            }

            /// <summary>
            /// Fills the section with a single negated allergy entry wrapped in an active allergy
            /// act, with entry typeCode DRIV. Because negationInd is true, the ASSERTION value and
            /// the index 0 are never used for text references. No reaction placeholder or author is
            /// produced.
            /// </summary>
            public void setBlank(IVL_TS time)
            {
                POCD_MT000040Entry blankEntry = new POCD_MT000040Entry();
                blankEntry.typeCode = x_ActRelationshipEntry.DRIV;
                POCD_MT000040Observation allergyObservation = createAllergyObservation(time, createCode("ASSERTION", "2.16.840.1.113883.5.4"),
                    null, null, null, null, null, 0, true, DateTime.MinValue, 0, 0);
                POCD_MT000040Act act = createCCDAllergyAct(time, new List<POCD_MT000040Observation>(new POCD_MT000040Observation[] { allergyObservation }), entryStatus.Active, 0, true, DateTime.MinValue, 0, 0);
                blankEntry.Item = act;

                List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();
                entries.Add(blankEntry);

                initSection(entries, null, null, false);
            }
            /// <summary>
            /// Pairs the numbers 2, 3 and 5 with the anchor prefixes product, reaction and severity
            /// used by the text references above.
            /// </summary>
            private static List<Reference> referenceList = new List<Reference>(new Reference[] {
            new Reference(2, "product"),
            new Reference(3, "reaction"),
            new Reference(5, "severity") });
        }

        /// <summary>
        /// Holds medication entries and draws their HTML table. It also serves as the base for
        /// medicationAdministeredSection, which overrides the section code, references, blank
        /// output and header.
        /// </summary>
        public class medicationSection : ccdSection
        {
            protected override string SectionCode { get { return "10160-0"; } }
            protected override List<Reference> ReferenceList { get { return referenceList; } }
            public medicationSection() : base() { }
            public medicationSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }

            /// <summary>
            /// The single "Med" prefix matches the anchor name passed to createCCDdrug in
            /// addMedication.
            /// </summary>
            private static List<Reference> referenceList = new List<Reference>(new Reference[] {
            new Reference(1, "Med") });

            /// <summary>
            /// The blank section gets a narrative of just "No medications", an empty object list
            /// and the final flag set to true.
            /// </summary>
            protected override void generateBlank()
            {
                StrucDocText text = new StrucDocText();
                text.Text = new string[] { "No medications" };
                initSection(null, new List<object>(), text, true);
            }

            /// <summary>
            /// Renders one table row per entry, with columns Date, Medication, Route, Dose and SIG.
            /// Every entry's Item is cast directly to a substance administration, so any other
            /// entry type throws InvalidCastException.
            /// </summary>
            protected override void generateHtml()
            {
                if (section == null)
                    return;
                StrucDocThead header = createHTMLTableHeader(new string[] { "Date", "Medication", "Route", "Dose", "SIG" });
                List<StrucDocTr> list = new List<StrucDocTr>();
                if (NORMETOArray.NotNullOrEmpty(section.entry)) 
                {
                    for (int ii = 0; ii < section.entry.Length; ii++)
                    {
                        POCD_MT000040Entry entry = section.entry[ii];
                        POCD_MT000040SubstanceAdministration medSubstAdmin = (POCD_MT000040SubstanceAdministration)entry.Item;
                        
                        string drugstrength = string.Empty;
                        
                        PQ drugstrengthpq = null;
                        // Only the first dose quantity is shown. For example, value 5 with a unit
                        // found in unitsRxNorm becomes "5 " followed by that unit's display text.
                        if (medSubstAdmin.doseQuantity != null && medSubstAdmin.doseQuantity.Items != null && medSubstAdmin.doseQuantity.Items.Length > 0)
                        {
                            drugstrengthpq = medSubstAdmin.doseQuantity.Items[0];
                            drugstrength = drugstrengthpq.value + " " + SelectableItem.ToString(SelectableItem.unitsRxNorm, drugstrengthpq.unit);
                        }
                        //frequency
                        //explicit med signature in text - SIG
                        string frqsig = string.Empty;
                        if (medSubstAdmin.rateQuantity != null && medSubstAdmin.rateQuantity.Items != null && medSubstAdmin.rateQuantity.Items.Length > 0)
                        {
                            PQ freq = medSubstAdmin.rateQuantity.Items[0];
                            // For example, a rate of value 2 gives "take 2" followed by the unit
                            // text, and the period text is appended to this later.
                            frqsig = "take " + freq.value;
                            frqsig = frqsig + " " + SelectableItem.ToString(SelectableItem.unitsRxNorm, freq.unit);
                        }

                        //time period between doses
                        //start time
                        DateTime? starttime = null;
                        string txtPeriod = string.Empty;
                        if (medSubstAdmin.effectiveTime != null && medSubstAdmin.effectiveTime.Length > 0)
                        {
                            // All effectiveTime elements are scanned. A later interval overwrites
                            // the start time, and a later periodic or event-based element
                            // overwrites the period text.
                            foreach (SXCM_TS ts in medSubstAdmin.effectiveTime)
                            {
                                if (ts != null && ts is IVL_TS)
                                {
                                    TimePeriod tp = parentCcdWrap.extractTimePeriod((IVL_TS)ts);
                                    starttime = parentCcdWrap.extractDateTime((IVL_TS)ts);
                                }
                                else if (ts != null && ts is PIVL_TS)
                                {
                                    // The PIVL_TS and EIVL_TS overloads are called statically,
                                    // while the IVL_TS extraction goes through the parent wrapper
                                    // instance.
                                    TimePeriod txtPeriodTime = ccdWrapper.extractTimePeriod((PIVL_TS)ts);
                                    txtPeriod = txtPeriodTime.medRateString();
                                }
                                else if (ts != null && ts is EIVL_TS)
                                {
                                    TimePeriod txtPeriodTime = ccdWrapper.extractTimePeriod((EIVL_TS)ts);
                                    txtPeriod = txtPeriodTime.medRateString();
                                }
                            }
                        }

                        //combined sig string
                        string sig = frqsig + " " + txtPeriod;
                        // A non-empty narrative text replaces the built SIG entirely. Its
                        // fragments are joined with no separator.
                        if (medSubstAdmin.text != null && medSubstAdmin.text.Text != null)
                        {
                            if (medSubstAdmin.text.Text.Length > 0)
                            {
                                sig = string.Join<string>(string.Empty, medSubstAdmin.text.Text);
                            }
                        }

                        //make string from start time
                        string datetime = string.Empty;
                        if (starttime != null)
                        {
                            // ToShortDateString follows the current thread culture, so the date
                            // format depends on the host settings.
                            datetime = ((DateTime)starttime).ToShortDateString();
                        }

                        StringBuilder textCell = new StringBuilder();
                        // manufacturedProduct must exist for this cast. A null Item only leaves
                        // the medication cell empty.
                        POCD_MT000040Material mat = (POCD_MT000040Material)medSubstAdmin.consumable.manufacturedProduct.Item;
                        if (mat != null && mat.code != null)
                            textCell.Append(displayText(mat.code));

                        // The reference list is cloned and indexed with the row position ii, so
                        // each row's anchors are tied to its entry.
                        List<Reference> references = BasicUtilities.cloneList(ReferenceList, true, false, true);
                        Reference.SetIndexForAll(references, ii);
                        string strRoute = string.Empty;
                        if (medSubstAdmin.routeCode != null && !string.IsNullOrEmpty(medSubstAdmin.routeCode.displayName))
                            strRoute = medSubstAdmin.routeCode.displayName;
                        list.Add(createHTMLTableRow(new string[] { datetime, textCell.ToString(), strRoute, drugstrength, sig }, references));
                    }
                }
                section.text = createHtmlWithTable(header, list);
            }
            /// <summary>
            /// Uses the Medications Section template root, adding a version-extended copy for R2.1.
            /// </summary>
            protected override void generateSectionHeader()
            {
                //templateId - Medications Section (Entries Optional) - name all the medications
                List<II> templateIds = null;
                ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.22.2.1.1"));
                if (parentCcdWrap.Version.Equals("R2.1"))
                    ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.22.2.1.1", null, "2014-06-09"));
                section.templateId = ValneVo.ToArray(templateIds);
            }

            /// <summary>
            /// Adapts an order to the string-based overload. A missing strength becomes empty value
            /// and unit strings, and the end date comes from MedicationOrder.getEndDate(null, bo).
            /// </summary>
            public void addMedication(BasicOrder bo, MedicationOrder order, DateTime time, DateTime authoredDate, int providerEmpid, int providerLocid)
            {
                Medication drug = order.Drug;
                Amount strength = drug.Strength;
                DateTime? enddate = MedicationOrder.getEndDate(null, bo);
                addMedication(drug.RxCode, drug.ToString(Medication.DisplayText.BrandFirst), order.Directions, 
                    strength != null ? strength.Value.ToString() : "", strength != null ? strength.Units : "", 
                    order.FreeText,
                    time, enddate, authoredDate, providerEmpid, providerLocid);
            }
            /// <summary>
            /// Adds one substance administration entry per direction. directions must be non-null,
            /// and an empty list gains a blank direction, which changes the caller's list. Every
            /// entry shares the same drug code, strength and fill instructions.
            /// </summary>
            public void addMedication(string rxnormcode, string drugname, List<MedOrderSIG> directions,
                string drugstrength, string drugstrengthunits, string freetext, DateTime startDate, DateTime? endDate, DateTime authoredDate, int providerEmpid, int providerLocid)
            {
                //medication
                CD drugcode = createCode(rxnormcode, "2.16.840.1.113883.6.96", "SNOMed", drugname);
                //drugstrength from med order amount
                IVL_PQ drugstrengthq = parentCcdWrap.createCCDquantity(drugstrength, drugstrengthunits);

                List<POCD_MT000040Act> list = new List<POCD_MT000040Act>();
                // Free text becomes one fill-instruction act. That same list is passed to every
                // entry built in the loop.
                if (!string.IsNullOrEmpty(freetext))
                {
                    POCD_MT000040Act item = createCCDMedFillIntructions(freetext);
                    list.Add(item);
                }

                if (directions.Count == 0)
                    directions.Add(MedOrderSIG.createBlank());

                List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();    

                foreach (MedOrderSIG dir in directions)
                {
                    //route - RouteOfAdministration FDA SPL subset
                    CE route_code = null;
                    // Route2 is preferred. It is looked up by code in the sorted route list, and
                    // its coding system OID 2.16.840.1.113883.6.88 is replaced with
                    // 2.16.840.1.113883.3.26.1.1. If no match is found, route_code stays null.
                    if (!string.IsNullOrEmpty(dir.Route2))
                    {
                        SelectableItem value = ValneVo.SearchList_GetFirstMatching<SelectableItem>(
                            new SelectableItem(dir.Route2), SelectableItem.getRouteOfAdministrationNcitCodeSortedList(), SelectableItem.CompareCode());
                        if (value != null)
                        {
                            string codingsystem = value.CodingSystem;
                            if (string.Equals(codingsystem, "2.16.840.1.113883.6.88"))
                                codingsystem = "2.16.840.1.113883.3.26.1.1";
                            route_code = (CE)createCodeE(value.Code, codingsystem, string.Empty, value.Text);
                        }
                    } 
                    else if (!string.IsNullOrEmpty(dir.Route))
                    {
                        // With only Route, the raw value is used as a code with empty system and
                        // names. It is then replaced by the matching medroutesccd item when
                        // getIndex finds one.
                        route_code = (CE)createCodeE(dir.Route, string.Empty, string.Empty, string.Empty);
                        int index = SelectableItem.getIndex(SelectableItem.medroutesccd, dir.Route);
                        if (index > -1)
                            route_code = (CE)createCodeE(SelectableItem.medroutesccd[index]);
                    }
                    //freq
                    IVL_PQ periodic = null;
                    // Without a periodic amount, a quantity of "0" with an empty unit is sent
                    // instead.
                    if (dir.PeriodicAmount != null)
                        periodic = parentCcdWrap.createCCDquantity(dir.PeriodicAmount.Value.ToString(), dir.PeriodicAmount.Units);
                    else
                        periodic = parentCcdWrap.createCCDquantity("0", "");
                    IVL_TS medatestime = parentCcdWrap.createTimeIntervalWithLowHigh(startDate, endDate, true, 1, true, true);
                    if (parentCcdWrap.Version=="R2.1")
                        parentCcdWrap.createTimeIntervalWithLowHigh(startDate, endDate, true, 1, true, false);
                    SXCM_TS freqq = createCCDMedicationFrequency(dir.Rate);
                    // The product is coded in RxNorm under the "Med" anchor. Its index is
                    // entryCount + 1, so the first entry ever added uses index 1.
                    POCD_MT000040ManufacturedProduct medMaterial = parentCcdWrap.createCCDdrug(createCodeE(rxnormcode, "2.16.840.1.113883.6.88", "RxNorm", drugname), drugname, "Med", entryCount + 1);


                    POCD_MT000040SubstanceAdministration medSubstAdmin = createCCDMedication(null, freqq, medatestime,
                        route_code, drugstrengthq, periodic,
                        medMaterial,
                        list, dir, entryCount + 1, authoredDate, providerEmpid, providerLocid);
                    POCD_MT000040Entry entry = new POCD_MT000040Entry();
                    entry.Item = medSubstAdmin;
                    entries.Add(entry);
                    // entryCount persists across calls and advances once per direction. A first
                    // call with two directions uses indices 1 and 2, and the next call starts at
                    // 3.
                    entryCount += 1;
                }
                
                // initSection receives only the entries built in this call.
                initSection(entries, null, null, false);
            }
        }

        public partial class medicationAdministeredSection : medicationSection
        {
            /// <summary>
            /// Reuses all of medicationSection's entry building and HTML output with its own
            /// section code. ReferenceList is null, generateBlank adds nothing, and the header has
            /// one template id with no R2.1 variant.
            /// </summary>
            protected override string SectionCode { get { return "29549-3"; } }
            protected override List<Reference> ReferenceList { get { return null; } }
            public medicationAdministeredSection() : base() { }
            public medicationAdministeredSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }
            protected override void generateBlank()
            {
                
            }
            protected override void generateSectionHeader()
            {
                //templateId - Medications Administered Section
                List<II> templateIds = new List<II>();
                templateIds.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.38", "Medications Administered"));
                section.templateId = templateIds.ToArray();
            }
        }
    }
    
}
