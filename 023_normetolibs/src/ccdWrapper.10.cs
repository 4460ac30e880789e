/*
 * Builds the sections of a CCD document as CDA POCD_MT000040Section objects. A ccdSection subclass
 * collects data through its add methods, and these call initSection. On the first call,
 * initSection creates the section, fills its header, code and title, and appends it to the parent
 * wrapper's structured body; every call then merges new entries after the ones already there.
 * Later, set runs postDataLoad and then generateHtml, so the narrative table is rebuilt from
 * whatever the section holds at that point. The allergy section nests each allergy as observations
 * inside an act and reads reaction, status and severity back out of that structure for its table.
 */
using CCD_SDTC;
using VelteRix;
using static normeto.libs.IxdeLor;
using normeto.opti.utilities;
using normeto.opti.uts;
using BRIBERO;
using NORMETO.VSP;

using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using System.Reflection;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public abstract partial class ccdSection : I_ObjectReflection
        {
            #region virtual

            /// <summary>
            /// The default title is the section's title member wrapped as an ST; a subclass can
            /// override this to supply a different one.
            /// </summary>
            protected virtual ST generateSectionHeader_title()
            {
                return createString(title);
            }

            /// <summary>
            /// The base version supplies no template ids; a subclass that needs them overrides this
            /// and returns its own array.
            /// </summary>
            protected virtual II[] generateSectionHeader_templateId()
            {
                return null;
            }

            /// <summary>
            /// The section code is the LOINC code that SectionCode names.
            /// </summary>
            protected virtual CE generateSectionHeader_code()
            {
                // Only the code and the code system OID are passed; the remaining createCodeE
                // arguments are left null.
                return createCodeE(SectionCode, "2.16.840.1.113883.6.1", null, null, null);
            }

            // 
            // This is to deal with uninitialized sections
            // Sometimes a section won't have any entries but contain just a reason why there is nothing to see
            // like no allergies noted so set up here (note it should be set last after it's
            // populated, to override any prior section up)
            // see generateBlank (allergies only right now)
            // 
            public static void set(ccdSection sect)
            {
                // A null reference is ignored, so callers can pass a section object that was never
                // constructed.
                if (sect == null) return;
                sect.set();
            }

            public void set()
            {
                // Order matters: postDataLoad may mark an empty section with nullFlavor NI, and
                // generateHtml runs afterwards so an override that finds entries can clear that
                // flag again, as the base and allergy versions both do.
                postDataLoad();
                generateHtml();
            }

            /// <summary>
            /// Fallback narrative for subclasses that do not override it: a one-row table whose
            /// cells say the method needs overriding, plus clearing nullFlavor once entries exist.
            /// </summary>
            protected virtual void generateHtml()
            {
                // general template, we should just override all the ones 
                // we care about
                if (section == null) return;

                StrucDocThead header = createHTMLTableHeader(new String[] { "Date", "Description", "Status" });

                List<StrucDocTr> rows = new List<StrucDocTr>();
                rows.Add(createHTMLTableRow(new String[] { "Default", "Generic from ccdSection", "You need to override generateHTML" }, null));

                if (NORMETOArray.NotNullOrEmpty(section.entry)) // if not empty, shouldnt have this field when not empty
                {
                    section.nullFlavor = null;
                }
                // This table replaces any text that initSection or generateBlank stored earlier.
                section.text = createHtmlWithTable(header, rows);
            }

            // Note virtual
            protected virtual void postDataLoad()
            {
                // Check if section contains any atual content, throw out a nullFlavor if it doesnt
                // (just a convenient place to set a bunch of stuff after data load is compling)
                if (section != null && entryCount <= 0 && UseNullFlavorWhenEmpty)
                {
                    // Only a section that exists, has entryCount zero or below, and has
                    // UseNullFlavorWhenEmpty set is marked. entryCount is the counter the add
                    // methods raise, not the length of section.entry, so a section filled only by
                    // generateBlank still counts as empty here.
                    section.nullFlavor = "NI";
                }
            }


            /// <summary>
            /// Additive entry point for all section content. It creates and registers the section
            /// on first use, then appends entryList and then one wrapper entry per itemList object
            /// after the existing entries. It also stores the narrative text if one is given.
            /// </summary>
            protected void initSection(List<POCD_MT000040Entry> entryList, List<object> itemList = null, StrucDocText text = null, bool blank = false) { // blank add the blank section (like nullflavor for 1/nki)

                // Nothing happens unless blank is true or entryList or itemList holds at least one
                // element; for example, a call with both lists null and blank false returns here
                // without creating a section.
                if (!(blank || (ValneVo.NotNullOrEmpty(entryList) || ValneVo.NotNullOrEmpty(itemList)))) return;

                // if this section already exists but we are trying to set it to blank, dont bother
                if (blank && section != null && NORMETOArray.getLength(section.entry) > 0)
                {
                    // A blank request therefore only builds a section that is missing or still has
                    // no entries, and never overwrites real entries with the blank text.
                    return;
                }


                //if not already exists, create and add it
                if (section == null)
                {
                    // Creation happens once per ccdSection object; later calls skip this whole
                    // block and only append entries.
                    section = new POCD_MT000040Section();

                    // These stay at null for all sections
                    section.classCode = null;
                    section.moodCode = null;

                    // generateSectionHeader is a virtual call that writes into section, so it must
                    // come after the assignment above; subclasses set templateId there.
                    generateSectionHeader();
     
                    // The code comes from SectionCodeItem here, not from
                    // generateSectionHeader_code, and an optional translation is attached as a
                    // one-element CD array.
                    section.code = createCodeE(SectionCodeItem);

                    if (SectionTranslationCodeItem != null)
                    {
                        section.code.translation = new CD[] { createCodeE(SectionTranslationCodeItem) };
                    }

                    // The title is taken from SectionCodeItem.Text rather than from
                    // generateSectionHeader_title.
                    section.title = createString(SectionCodeItem.Text);

                    // Finally add it to the CCD Document

                    POCD_MT000040StructuredBody body = parentCcdWrap.getCCDBody();
                    // body.component is an array, so it is copied into a list, the new component
                    // is appended, and the array is replaced; this runs only inside the creation
                    // block, so each section is added to the body once.
                    List<POCD_MT000040Component3> componentList = new List<POCD_MT000040Component3>(body.component);
                    POCD_MT000040Component3 component = new POCD_MT000040Component3();
                    component.section = section;

                    componentList.Add(component);

                    body.component = componentList.ToArray();
                }

                // Rebuilds the entry array in order: existing section.entry, then entryList, then
                // the wrapped items. Repeated calls accumulate, so two addAllergy calls leave the
                // entries as [first] and then [first, second].
                List<CCD_SDTC.POCD_MT000040Entry> entryList_tmp = null;
                // The list is passed by ref because it starts as null and the helper may replace
                // it.
                ValneVo.AddRange<CCD_SDTC.POCD_MT000040Entry>(ref entryList_tmp, NORMETOArray.ToList(section.entry, false));
                ValneVo.AddReferences(ref entryList_tmp, entryList); // add contents of list, if not null
                if (ValneVo.NotNullOrEmpty(itemList))
                {
                    foreach (object item in itemList)
                    {
                        // Each raw item gets its own fresh POCD_MT000040Entry with Item pointing
                        // at it.
                        POCD_MT000040Entry entry= new POCD_MT000040Entry();
                        entry.Item = item;
                        ValneVo.Add<POCD_MT000040Entry>(ref entryList_tmp, entry);
                    }
                }

                // The merged list replaces section.entry, which is the only place entries are kept
                // between calls.
                section.entry = ValneVo.ToArray<POCD_MT000040Entry>(entryList_tmp);


                if (text != null) section.text = text; // if there is a text, use it, else set it here
                // After this, section.text is never null, which the allergy generateHtml depends
                // on when it writes section.text.Text directly.
                if (section.text == null) section.text = new StrucDocText();

                // so basically this is an additive function, you pump entries into section
                // and it adds them and continues re-adding old entries
                // Eg, call one function for one medication
                // you wallk the list and only call this function once when you are finished

                
            }
            #endregion

            /// <summary>
            /// True only when at least one entry has emptyEntry false. A missing section, no
            /// entries, or entries that are all marked emptyEntry all count as having no entries.
            /// </summary>
            public bool hasEntries()
            {
                if (section == null || !NORMETOArray.NotNullOrEmpty(section.entry))
                    return false;

                foreach (POCD_MT000040Entry entry in section.entry)
                {
                    if (!entry.emptyEntry)
                        return true;
                }

                return false;
            }
            #region  My Helpers

            /// <summary>
            /// Builds one medication substance administration entry. It has a template id, a fresh
            /// unique id, the medication code, effective times, completed status, route, dose and
            /// rate, the product as consumable, instructions as related acts, narrative text and an
            /// author from the parent wrapper.
            /// </summary>
            protected POCD_MT000040SubstanceAdministration createCCDMedication(CD medication,
                                    SXCM_TS frequency,
                                    IVL_TS duration,
                                    CE route,
                                    IVL_PQ dose,
                                    IVL_PQ rate,
                                    POCD_MT000040ManufacturedProduct med,
                                    List<POCD_MT000040Act> instructions,
                                    MedOrderSIG sig,
                                    int? count,
                                    DateTime authoredDate,
                                    int providerEmpid,
                                    int providerLocid)
            {
                POCD_MT000040SubstanceAdministration entry = new POCD_MT000040SubstanceAdministration();
            
                List<II> templateIdList_tmp = null;
                ValneVo.Add<II>(ref templateIdList_tmp, createIdentifier("2.16.840.1.113883.10.20.22.4.16"));
                // Version R2.1 documents carry the same template root twice, the second time with
                // a dated extension; other versions get only the plain root.
                if (parentCcdWrap.Version.Equals("R2.1"))   ValneVo.Add<II>(ref templateIdList_tmp, createIdentifier("2.16.840.1.113883.10.20.22.4.16", null, "2014-06-09"));

                entry.templateId = ValneVo.ToArray<II>(templateIdList_tmp);

                entry.id = new II[1] { createUniqueId() };
                entry.code = medication;

                List<SXCM_TS> effectiveTimeList_tmp = null;
                // effectiveTime keeps the interval first and the frequency second, in the order
                // they are added here.
                ValneVo.Add<SXCM_TS>(ref effectiveTimeList_tmp, duration);
                ValneVo.Add<SXCM_TS>(ref effectiveTimeList_tmp, frequency);
                entry.effectiveTime = ValneVo.ToArray<SXCM_TS>(effectiveTimeList_tmp); ;
                entry.statusCode = createStatusCode(entryStatus.Completed);

                if (route != null)
                    entry.routeCode = route;
                else
                {
                    // routeCode is never left null: a missing route becomes an empty CE carrying
                    // nullFlavor NI.
                    entry.routeCode = new CE();
                    entry.routeCode.nullFlavor = "NI";
                }
                
                entry.doseQuantity = dose;
                entry.rateQuantity = rate;

                POCD_MT000040Consumable consumable = new POCD_MT000040Consumable();
                consumable.manufacturedProduct = med;
                entry.consumable = consumable;

                List<POCD_MT000040EntryRelationship> relList_tmp = new List<POCD_MT000040EntryRelationship>();

                if (instructions != null)
                {
                    foreach (POCD_MT000040Act instr in instructions)
                    {
                        POCD_MT000040EntryRelationship rel = new POCD_MT000040EntryRelationship();
                        rel.Item = instr;
                        // Instructions link as SUBJ with inversionInd true; inversionIndSpecified
                        // must also be set, because the XmlSerializer convention for a Specified
                        // flag otherwise leaves the attribute out.
                        rel.typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                        rel.inversionIndSpecified = true;
                        rel.inversionInd = true;
                        relList_tmp.Add(rel);
                    }
                }

                // relList_tmp starts as a new list, so entryRelationship is an empty array rather
                // than null when there are no instructions.
                entry.entryRelationship = relList_tmp.ToArray();

                // Set the text
                if (count.HasValue)
                {
                    // With a count, the text references the narrative anchor "#Med" plus the
                    // count; for example, count 3 gives "#Med3", and the sig text is added when
                    // present.
                    entry.text = new ED();
                    entry.text.reference = new TEL();
                    entry.text.reference.value = "#Med" + count.Value.ToString();
                    if (sig != null)
                        entry.text.Text = new String[] { sig.ToLongString() };
                }
                else if (sig != null)
                {
                    // Without a count, only the sig text is set; with neither a count nor a sig,
                    // entry.text stays null.
                    entry.text = new ED();
                    entry.text.Text = new String[] { sig.ToLongString() };
                }

                // The single author is built by the parent wrapper from the authored date and the
                // provider ids.
                entry.author = new POCD_MT000040Author[] { parentCcdWrap.createAuthor(authoredDate, providerEmpid, providerLocid) };

                return entry;
            }
           #endregion

            /// <summary>
            /// Part of the I_ObjectReflection contract; it makes no change to the given reflection.
            /// </summary>
            public void correctObjectReflection(ObjectReflection objReflection)
            {
               
            }

            public bool dontGenerateSubForXmlField()
            {
                // This interface query is answered true unconditionally for every section.
                return true;
            }

            public List<string> getIgnoreFieldNameList()
            {
                // The returned list holds just one name, parentCcdWrap, the back-reference from a
                // section to its owning wrapper.
                List<string> ignoreFieldNameList_tmp = null;
                ValneVo.Add<string>(ref ignoreFieldNameList_tmp, "parentCcdWrap");
                return ignoreFieldNameList_tmp;
            }

            public static IComparer<ccdWrapper.ccdSection> CompareSectionCodeItem() 
            { 
                // The comparer is created lazily on the first call and the cached instance is
                // returned from then on.
                if(SectionCodeItemComparer == null)
                    SectionCodeItemComparer = new ComparerClasses.CompareSectionCodeItem(); 
                return SectionCodeItemComparer; 
            } 

            public class ComparerClasses
            {
						public class CompareSectionCodeItem : IComparer<ccdWrapper.ccdSection>
						{
							public int Compare(ccdSection a, ccdSection b)
							{
								// Sections compare by their SectionCodeItem using SelectableItem's
								// code comparer, so sorting a list of sections orders them by
								// section code.
								return SelectableItem.CompareCode().Compare(a.SectionCodeItem, b.SectionCodeItem);
							}
						}
            }
						

        }

        /// <summary>
        /// Chief complaint section: complaints are kept as plain objects in itemList, and the
        /// narrative table is built by reflecting over MedRecComplaint's public fields.
        /// </summary>
        public class chiefComplaintAndReasonForVisitSection : ccdSection
        {
            protected override string SectionCode { get { return "46239-0"; } }
            public chiefComplaintAndReasonForVisitSection() : base() { }
            public chiefComplaintAndReasonForVisitSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }

            protected override void generateHtml()
            {
                if (section == null) return;

                // Loop through all fields of MedRecComplaint to get the column header information
                List<string> fields = new List<string>();
                // The column headers are the public field names in the order GetFields returns
                // them, and each row walks the same field list so that cells follow the header
                // order.
                foreach (FieldInfo fInfo in typeof(MedRecComplaint).GetFields())
                    fields.Add(fInfo.Name);

                StrucDocThead header = createHTMLTableHeader(fields.ToArray());

                // go through complaint entries
                List<StrucDocTr> rows = new List<StrucDocTr>();
                if (ValneVo.NotNullOrEmpty(itemList))
                {
                    foreach (object obj in itemList)
                    {
                        // Items of any other type in itemList are skipped silently and produce no
                        // row.
                        if (!(obj is MedRecComplaint))
                            continue;

                        MedRecComplaint entry = (MedRecComplaint)obj;

                        // There is one slot per public field; a value that matches none of the
                        // type cases below writes nothing, and its slot receives no value of its
                        // own.
                        string[] row_data = new string[typeof(MedRecComplaint).GetFields().Length];
                        int index = 0;

                        foreach (FieldInfo fInfo in typeof(MedRecComplaint).GetFields())
                        {
                            object oVal = fInfo.GetValue(entry);
                            // A plain string value is copied into the cell as it is.
                            if (oVal is string)
                            {
                                row_data[index++] = oVal.ToString();
                                continue;
                            }

                            //if the field is a list of SelectableItem, as ReasonForVisit is
                            //add the text of the item
                            if (oVal is List<SelectableItem>)
                            {
                                // A List<SelectableItem> value becomes the Text values of its
                                // items joined by Utilities.toString, with square brackets removed
                                // from the result.
                                SelectableItem[] curList = ((List<SelectableItem>)oVal).ToArray();
                                string row_string = normeto.opti.utilities.Utilities.toString(Array.ConvertAll(curList, i => i.Text));
                                row_data[index++] = row_string.Replace("[", "").Replace("]", "");
                                continue;
                            }

                            if (oVal is Object[])
                            {
                                row_data[index++] = oVal.ToString();
                            }

                            if (oVal is Array)
                            {
                                row_data[index++] = oVal.ToString();
                                continue;
                            }

                            // A single SelectableItem is shown through its own ToString.
                            if (oVal is SelectableItem)
                            {
                                row_data[index++] = oVal.ToString();
                                continue;
                            }
                        }

                        rows.Add(createHTMLTableRow(row_data, null));
                    }
                }

                // The table replaces whatever text initSection stored for this section.
                section.text = createHtmlWithTable(header, rows);
            }

            protected override void generateSectionHeader()
            {
                //templateId
                List<II> idList_tmp = new List<II>();
                // Only the template id with its display name is set here; initSection fills in the
                // code and title right after this call.
                idList_tmp.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.13", "Chief Complaint and Reason for Visit"));
                section.templateId = idList_tmp.ToArray();
            }

            public void addComplaints(MedRecComplaint[] complaints)
            {
                // A null or empty array returns at once and leaves itemList unchanged.
                if (!NORMETOArray.NotNullOrEmpty(complaints))
                    return;

                // Complaints are appended to itemList as objects, so generateHtml later finds them
                // with the MedRecComplaint type check.
                ValneVo.AddRange(ref itemList,
                    ValneVo.CastListToBase<MedRecComplaint, object>(
                        NORMETOArray.ToList(complaints, false)
                   )
                );

                // initSection is called with no lists of its own, so its guard decides whether
                // anything is created.
                initSection(null, null, null, false);
            }
        }

        public partial class allergySection : ccdSection
        {
            public allergySection() : base() { }
            public allergySection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }

            protected override string SectionCode { get { return "48765-2"; } }
            protected override List<Reference> ReferenceList { get { return referenceList; } }

            /// <summary>
            /// Blank allergy content: a plain sentence and an empty entry list. blank is passed as
            /// true so initSection builds the section even without entries, but leaves a section
            /// that already has entries alone.
            /// </summary>
            protected override void generateBlank()
            {
                StrucDocText text = new StrucDocText();
                text.Text = new String[] { "Patient has no known allergies" };
                List<POCD_MT000040Entry> entryList = new List<POCD_MT000040Entry>(); // Empty list
                initSection(entryList, null, text, true);
            }

            protected override void generateSectionHeader()
            {
                //templateId
                List<II> idList_tmp = new List<II>();
                idList_tmp.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.6.1"));
                // As in the other builders, R2.1 adds the dated variant of the same template root.
                if (parentCcdWrap.Version.Equals("R2.1")) idList_tmp.Add(createIdentifier("2.16.840.1.113883.10.20.22.2.6.1", null, "2015-08-01"));
                section.templateId = idList_tmp.ToArray();
            }

            /// <summary>
            /// Builds the narrative by walking each entry's act, then each observation under it,
            /// then the nested reaction, status and severity observations. It writes one table row
            /// per observation.
            /// </summary>
            protected override void generateHtml()
            {
                if (section == null) return;

                int refCount = 0;
                StrucDocThead header = createHTMLTableHeader(new String[] { "Date", "Type", "Allergen", "Reaction", "Status", "Severity" });

                List<StrucDocTr> rows = new List<StrucDocTr>();
                // is_nonkka starts true and turns false only when an observation whose own code
                // gives no display name has a CD value other than 419199007. It decides between
                // the table and the fixed sentence at the end.
                bool is_nonkka = true;
                if (NORMETOArray.NotNullOrEmpty(section.entry))
                {
                    foreach (POCD_MT000040Entry entry in section.entry)
                    {
                        // Each entry's Item is read as the act that addAllergy and
                        // createCCDAllergyAct build.
                        POCD_MT000040Act aEntry = (POCD_MT000040Act)entry.Item;

                        String date = String.Empty;
                        // The date column is the short date of the act's effective time, or empty
                        // when no date can be extracted.
                        DateTime? time = parentCcdWrap.extractDateTime(aEntry.effectiveTime);
                        if (time.HasValue)
                            date = time.Value.ToShortDateString();

                        if (NORMETOArray.NotNullOrEmpty(aEntry.entryRelationship))
                        {
                            foreach (POCD_MT000040EntryRelationship rel in aEntry.entryRelationship)
                            {
                                POCD_MT000040Observation obs = (POCD_MT000040Observation)rel.Item;
                                if (obs == null)
                                    continue;

                                String resource = String.Empty;
                                // The type column is the observation code's displayName when the
                                // code is set. Otherwise it is the displayName of a qualifying CD
                                // value, and if there is none, "Allergy".
                                if ((obs.code != null) && (!String.IsNullOrEmpty(obs.code.code)))
                                    resource = obs.code.displayName;

                                if (String.IsNullOrEmpty(resource))
                                {
                                    if (NORMETOArray.NotNullOrEmpty(obs.value))
                                    {
                                        // When several CD values qualify, the last one in the
                                        // array sets the text.
                                        foreach (ANY val in obs.value)
                                        {
                                            if (val is CD)
                                            {
                                                // The generic code used in createCCDAllergyAct is
                                                // skipped, so it neither names the row nor clears
                                                // is_nonkka.
                                                if ("419199007".Equals(((CD)val).code))
                                                    continue;
                                                is_nonkka = false;
                                                resource = ((CD)val).displayName;
                                            }
                                        }
                                    }
                                }

                                if (String.IsNullOrEmpty(resource)) resource = "Allergy";

                                CD allergen = null;
                                // The allergen is the code of the first participant's playing
                                // entity; without a participant it stays null and is handed to
                                // displayText as null.
                                if ((obs != null) && (obs.participant != null) && (obs.participant.Length > 0) && (obs.participant[0] != null))
                                {
                                    POCD_MT000040Participant2 part = obs.participant[0];
                                    POCD_MT000040PlayingEntity playEnt = (POCD_MT000040PlayingEntity)part.participantRole.Item;
                                    allergen = playEnt.code;
                                }

                                String reaction = String.Empty;
                                String status = String.Empty;
                                String severity = String.Empty;

                                if (NORMETOArray.NotNullOrEmpty(obs.entryRelationship))
                                {
                                    foreach (POCD_MT000040EntryRelationship rel2 in obs.entryRelationship)
                                    {
                                        POCD_MT000040Observation obs2 = (POCD_MT000040Observation)rel2.Item;

                                        if (obs2 == null)
                                            continue;

                                        // The reaction observation is found by its template root.
                                        // Its first value gives the reaction text: displayName if
                                        // set, else the allergyreaction lookup by code, else the
                                        // raw code.
                                        if (hasRoot("2.16.840.1.113883.10.20.22.4.9", obs2.templateId) && obs2.value != null && obs2.value.Length > 0)
                                        {
                                            CD val = (CD)obs2.value[0];
                                            if ((val != null) && (!String.IsNullOrEmpty(val.code)))
                                            {
                                                reaction = val.displayName;
                                                if (String.IsNullOrEmpty(reaction))
                                                {
                                                    reaction = SelectableObject.ToString(SelectableItem.allergyreaction, val.code);
                                                }
                                                if (String.IsNullOrEmpty(reaction)) reaction = val.code;
                                            }
                                            // obs2 is then replaced by the last non-null
                                            // observation nested under the reaction, such as the
                                            // severity observation that
                                            // createCCDReactionObservation nests there. This lets
                                            // the checks below read severity from it.
                                            if (NORMETOArray.NotNullOrEmpty(obs2.entryRelationship))
                                            {
                                                foreach (POCD_MT000040EntryRelationship rel3 in obs2.entryRelationship)
                                                {
                                                    POCD_MT000040Observation obs3 = (POCD_MT000040Observation)rel3.Item;
                                                    if (obs3 == null)
                                                        continue;

                                                    obs2 = obs3;
                                                }
                                            }

                                        }
                                        // Status and severity are recognised by an exact code
                                        // displayName of "Status" or "Severity Observation"; the
                                        // second is the displayName that
                                        // createCCDSeverityObservation writes.
                                        if (obs2.code != null && !String.IsNullOrEmpty(obs2.code.displayName) && obs2.code.displayName.Equals("Status"))
                                        {
                                            if (obs2.value.Length > 0)
                                            {
                                                CD val = (CD)obs2.value[0];
                                                if ((val != null) && (!String.IsNullOrEmpty(val.code)))
                                                {
                                                    status = val.displayName;
                                                    if (String.IsNullOrEmpty(status))
                                                    {
                                                        // The status falls back to the problemStatus lookup
                                                        // by code and then to the raw code, in the same
                                                        // pattern as the reaction column.
                                                        status = SelectableObject.ToString(SelectableItem.problemStatus, val.code);
                                                    }
                                                    if (String.IsNullOrEmpty(status)) status = val.code;
                                                }
                                            }
                                        }
                                        else if (obs2.code != null && !String.IsNullOrEmpty(obs2.code.displayName) && obs2.code.displayName.Equals("Severity Observation"))
                                        {
                                            if (obs2.value.Length > 0)
                                            {
                                                CD val = (CD)obs2.value[0];
                                                if ((val != null) && (!String.IsNullOrEmpty(val.code)))
                                                {
                                                    severity = val.displayName;
                                                    if (String.IsNullOrEmpty(severity))
                                                    {
                                                        // The severity uses the problemseverity list for its
                                                        // fallback lookup before the raw code.
                                                        severity = SelectableObject.ToString(SelectableItem.problemseverity, val.code);
                                                    }
                                                    if (String.IsNullOrEmpty(severity)) severity = val.code;
                                                }
                                            }
                                        }

                                    }
                                }

                                // refCount numbers the rows from 0 across all entries. Each row
                                // gets a clone of ReferenceList, and Reference.SetIndexForAll is
                                // applied to that clone with the current count.
                                List<Reference> refList_tmp = VelteRix.BasicUtilities.cloneList<Reference>(ReferenceList, true, false);
                                Reference.SetIndexForAll(refList_tmp, refCount);
                                rows.Add(createHTMLTableRow(new String[] { date, resource, displayText(allergen), reaction, status, severity }, refList_tmp));
                                refCount++;
                            }
                        }
                    }

                    // The table is used only when is_nonkka was cleared. Otherwise, for example
                    // when every observation carries a named code or only the generic value, the
                    // rows are dropped and the fixed sentence is shown.
                    if (!is_nonkka)
                    {
                        // Both branches clear nullFlavor because this code runs only when the
                        // section has entries.
                        section.nullFlavor = null; // override any nullFlavor icons, since we have observations
                        section.text = createHtmlWithTable(header, rows);
                    }
                    else
                    {
                        section.nullFlavor = null; // override any nullFlavor icons, since we have observations
                        section.text.Text = new string[] { "Patient has no known allergies" };
                    }
                }
            }

            /// <summary>
            /// Turns one DrugAllergy into one entry. It looks up reaction, severity and status
            /// items, builds the time interval from the dates, wraps the observation in an act,
            /// raises entryCount, and appends the entry through initSection.
            /// </summary>
            public void addAllergy(DrugAllergy allergy, DateTime authoredDate, int providerEmpid, int providerLocid)
            {
                // A null allergy is dropped. When the parent is
                // summaryOfEpisodeNoteCcd_oneHealthPort, an allergy whose SnomedCode or
                // SnomedCode.CodeStr is missing is dropped as well.
                if (allergy == null || ((parentCcdWrap is summaryOfEpisodeNoteCcd_oneHealthPort) && (allergy.SnomedCode == null || String.IsNullOrEmpty(allergy.SnomedCode.CodeStr))))
                    return;

                // The reaction item is found by matching allergy.Reaction as a code against the
                // allergy reaction list sorted by code.
                SelectableItem react = ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(allergy.Reaction), SelectableItem.getAllergyreactionCodeSortedList(), SelectableItem.CompareCode());

                SelectableItem severity = null;

                // Two severity codes are matched by text instead of by code: 371923003 looks up
                // the item with text Moderate, and 371924009 the one with text Severe. Any other
                // value is looked up by code in the code-sorted list.
                switch (allergy.Severity)
                {
                    case "371923003":
                        severity = ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(null, "Moderate"), SelectableItem.getProblemseverityTextSortedList(), SelectableItem.CompareText());
                        break;

                    case "371924009":
                        severity = ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(null, "Severe"), SelectableItem.getProblemseverityTextSortedList(), SelectableItem.CompareText());
                        break;

                    default:
                        severity = ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(allergy.Severity), SelectableItem.getProblemseverityCodeSortedList(), SelectableItem.CompareCode());
                        break;
                }
                
                SelectableItem status = ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(allergy.Status), SelectableItem.getProblemStatusCodeSortedList(), SelectableItem.CompareCode());

                 DateTime? stime = null;
				 // When StartDateNotSet or EndDateNotSet is true, that end of the interval is left
				 // null instead of using the stored DateTime.
				 if(!allergy.StartDateNotSet)
				 	stime = allergy.StartDate;

                DateTime? etime = null;
				 if(!allergy.EndDateNotSet)
				 	etime = allergy.EndDate;

                 IVL_TS time = createTimeIntervalWithDateTime(stime, etime);

                // The allergy type is always the "Drug allergy" item. entryCount + 1 is computed
                // before the increment below, so the first allergy added passes 1 and the second
                // passes 2.
                POCD_MT000040Observation observation = createCCDAllergy(time, SelectableItem.allergytype[SelectableObject.getIndexFromData(SelectableItem.allergytype, "Drug allergy")],
                                allergy, react, severity, status, entryCount + 1, authoredDate, providerEmpid, providerLocid);

                List<POCD_MT000040Observation> observationList = new List<POCD_MT000040Observation>();
                observationList.Add(observation);

                List<POCD_MT000040Entry> entryList = new List<POCD_MT000040Entry>();
                POCD_MT000040Entry entry = new POCD_MT000040Entry();

                POCD_MT000040Act entryAct = null;

                // The act status is Aborted when an end date is set and Active otherwise. The act
                // receives exactly one observation, so its generic branch is not reached from
                // here.
                entryAct = createCCDAllergyAct(time, observationList, etime.HasValue ? entryStatus.Aborted : entryStatus.Active, entryCount + 1, false,  authoredDate, providerEmpid, providerLocid);

                entry.Item = entryAct;
                entryList.Add(entry);

                // entryCount is the counter that postDataLoad later reads to decide whether to
                // mark the section with nullFlavor NI.
                entryCount++;

                initSection(entryList, null, null, false);
            }

            /// <summary>
            ///  Use in place of createCCDPlanOfCare for allergies
            /// </summary>
            /// <param name="time">When allergy was noted</param>
            /// <param name="allergies">Allergy observations</param>
            /// <param name="status">Active / Aborted</param>
            /// <param name="referenceIndex"></param>
            /// <param name="negationInd"></param>
            /// <returns></returns>
            public virtual POCD_MT000040Act createCCDAllergyAct(
                                            IVL_TS time,
                                            List<POCD_MT000040Observation> allergies,
                                            entryStatus status, int? referenceIndex, bool negationInd, DateTime authoredDate, int providerEmpid, int providerLocid)
            {
                POCD_MT000040Act aAct = new POCD_MT000040Act();
                // The act code is fixed to the allergies section code, with the LOINC code system
                // OID and name, whatever observations it holds.
                aAct.code = createCodeE("48765-2", "2.16.840.1.113883.6.1", "LOINC", "Allergies, adverse reactions, alerts");

                List<II> templateIdList_tmp = new List<II>();
                templateIdList_tmp.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.30"));
                if (parentCcdWrap.Version.Equals("R2.1")) templateIdList_tmp.Add(createIdentifier("2.16.840.1.113883.10.20.22.4.30", null, "2015-08-01"));
                aAct.templateId = templateIdList_tmp.ToArray();

                aAct.classCode = x_ActClassDocumentEntryAct.ACT;
                aAct.moodCode = x_DocumentActMood.EVN;
                aAct.id = new II[1] { createUniqueId() };
                aAct.statusCode = createStatusCode(status);

                // effectiveTime stays unset when no interval is given.
                if (time != null) aAct.effectiveTime = time;

                List<POCD_MT000040EntryRelationship> entryList_tmp = new List<POCD_MT000040EntryRelationship>();
                // With no observations, one generic observation coded 419199007 is built, so the
                // act always gets at least one entryRelationship. generateHtml skips CD values
                // carrying that code.
                if (allergies == null || allergies.Count == 0)
                {
                    // Create a generic, unknown allergy observation
                    SelectableItem reaction = new SelectableItem("419199007", "Allergy to substance (disorder)", "2.16.840.1.113883.6.96");

                    CD reactionCode = createCode(reaction);

                    POCD_MT000040Observation fakeobservation = createAllergyObservation(time, reactionCode, null, null, null, null, null, referenceIndex, negationInd, 
                                authoredDate,
                                providerEmpid,
                                providerLocid);
                    
                    allergies = new List<POCD_MT000040Observation>();
                    allergies.Add(fakeobservation);
                }

                foreach (POCD_MT000040Observation allergy in allergies) 
                {
                    POCD_MT000040EntryRelationship rel = new POCD_MT000040EntryRelationship();
                    rel.Item = allergy;
                    // Each observation links as SUBJ with inversionInd explicitly false, unlike
                    // the instruction links in createCCDMedication, which set it true.
                    rel.typeCode = x_ActRelationshipEntryRelationship.SUBJ;
                    rel.inversionIndSpecified = true;
                    rel.inversionInd = false; // not sure about this
                    entryList_tmp.Add(rel);
                }

                aAct.entryRelationship = entryList_tmp.ToArray();

                return aAct;
            }

            /// <summary>
            /// Builds a reaction observation with the ASSERTION code, the given values and a fresh
            /// unique id. When a severity is given, it nests a severity observation that
            /// generateHtml reaches after matching this template root.
            /// </summary>
            public virtual POCD_MT000040Observation createCCDReactionObservation(
                                        List<ANY> value,
                                        SelectableItem severity)
            {
                //templateId
                //templateId
                List<II> templateIdList_tmp = null;
                ValneVo.Add<II>(ref templateIdList_tmp, createIdentifier("2.16.840.1.113883.10.20.22.4.9", "Allergy Reaction"));
                // R2.1 again adds the dated variant of the same reaction template root.
                if (parentCcdWrap.Version.Equals("R2.1"))     ValneVo.Add<II>(ref templateIdList_tmp, createIdentifier("2.16.840.1.113883.10.20.22.4.9", "Allergy Reaction", "2014-06-09"));
                        
                CD code = createCode("ASSERTION", "2.16.840.1.113883.5.4", null, null);

                POCD_MT000040Observation obs = createCCDObservation(templateIdList_tmp, code, value);

                obs.id = new II[1] { createUniqueId() };

                List<POCD_MT000040EntryRelationship> relList_tmp = null;
                // The severity link sets inversionInd true and leaves typeCode unset; with no
                // severity, no relationship is added.
                if (severity != null) // has a severity, so generate subobservation for that
                {
                    POCD_MT000040EntryRelationship rel = new POCD_MT000040EntryRelationship();
                    rel.inversionIndSpecified = true;
                    rel.inversionInd = true;
                    rel.Item = createCCDSeverityObservation(severity);
                    ValneVo.Add<POCD_MT000040EntryRelationship>(ref relList_tmp, rel);
                }
                obs.entryRelationship = ValneVo.ToArray<POCD_MT000040EntryRelationship>(relList_tmp);

                return obs;
            }

            /// <summary>
            /// Convenience overload: the single reaction item is coded and passed on as a
            /// one-element value list.
            /// </summary>
            public virtual POCD_MT000040Observation createCCDReactionObservation(
                                        SelectableItem reaction,
                                        SelectableItem severity)
            {
                //value 
                List<ANY> valueList_tmp = new List<ANY>();
                valueList_tmp.Add(createCode(reaction));

                return createCCDReactionObservation(valueList_tmp, severity);
            }

            /// <summary>
            /// Sub entry observation for severity
            /// </summary>
            /// <returns></returns>
            public virtual POCD_MT000040Observation createCCDSeverityObservation(
                                        List<ANY> value)
            {
                //templateId
                //templateId
                List<II> templateIdList_tmp = null;
                // The template root registered here is separate from the reaction root that
                // generateHtml matches first.
                ValneVo.Add<II>(ref templateIdList_tmp, createIdentifier("2.16.840.1.113883.10.20.22.4.8", "Allergy Severity"));
                if (parentCcdWrap.Version.Equals("R2.1"))     ValneVo.Add<II>(ref templateIdList_tmp, createIdentifier("2.16.840.1.113883.10.20.22.4.8", "Allergy Severity", "2014-06-09"));
                
                // Code SEV with displayName "Severity Observation" is exactly what generateHtml
                // compares against to fill the severity column.
                CD code = createCode("SEV", "2.16.840.1.113883.5.4", "ActCode", "Severity Observation");

				return createCCDObservation(templateIdList_tmp, code, value);
           }

            /// <summary>
            /// Sub entry observation for severity
            /// </summary>
            /// <returns></returns>
            public virtual POCD_MT000040Observation createCCDSeverityObservation(
                                        SelectableItem reaction)
            {
                //value 
                List<ANY> valueList_tmp = new List<ANY>();
                // The parameter named reaction carries the severity item here; it is coded and
                // wrapped as a one-element value list for the list overload.
                valueList_tmp.Add(createCode(reaction));

                return createCCDSeverityObservation(valueList_tmp);
            }
        }
    }
}
