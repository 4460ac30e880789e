/*
 * Builds several clinical-document sections as nested subclasses of ccdSection: instructions,
 * implantable devices, hospital discharge instructions, clinical notes, care teams and measures.
 * Each subclass supplies its section code, template ids, title and, in most cases, a blank form
 * and a generateHtml narrative. The add methods build CDA entry objects, advance entryCount and
 * pass the new entries to initSection. Some of them also append the source objects to itemList.
 * generateHtml reads either itemList (devices, notes, care teams) or the built section.entry array
 * (instructions, measures) back into tables, so it only reflects what the add methods have already
 * recorded, and it does nothing while section is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using CCD_SDTC;

using normeto.libs.CQM;

using normeto.opti.utilities;



namespace normeto.libs {

    public partial class ccdWrapper : Wrapper
    {

        public partial class instructionSection : ccdSection
        {

            /// <summary>
            /// Wraps all of the content added so far into
            /// human-readable html text.
            /// </summary>
            protected override void generateHtml()
            {
                // Without a section object there is nowhere to put the narrative, so the method
                // exits without building a table.
                if (section == null)
                    return;

                // The three header labels fix the column order; every row array built below must
                // list date, type and notes in that same order.
                StrucDocThead header_instruct = createHTMLTableHeader(
                    new string[] { "Date", "Type", "Notes" });
                List<StrucDocTr> bodyRows_instruct = new List<StrucDocTr>();

                // instructions
                if (NORMETOArray.NotNullOrEmpty(section.entry))
                {
                    // An index loop is used instead of foreach because the position i is passed
                    // into each row's Reference.
                    for (int i = 0;
                            i < section.entry.Length;
                            i++)
                    {
                        POCD_MT000040Entry entry = section.entry[i];

                        // A null Item passes the cast and is skipped below, but an Item of any
                        // other type makes this cast throw InvalidCastException.
                        POCD_MT000040Act obs = (POCD_MT000040Act)entry.Item;
                        if (obs == null)
                            continue;

                        // read the entry content
                        DateTime? obsDate
                            = parentCcdWrap.extractDateTime(obs.effectiveTime);
                        string date = string.Empty;
                        // The Date cell stays empty when extractDateTime finds no value; otherwise
                        // it shows the short date in the current culture's format.
                        if (obsDate.HasValue)
                            date = obsDate.GetValueOrDefault().ToShortDateString();

                        string type = string.Empty;
                        // The Type cell falls back to an empty string when the act has no code or
                        // the code has no display name.
                        if (obs.code != null
                                && !string.IsNullOrEmpty(obs.code.displayName))
                            type = obs.code.displayName;

                        string notes = string.Empty;
                        if (obs.text != null
                                && obs.text.Text != null
                                && obs.text.Text.Length > 0)
                        {
                            // Text pieces are joined with no separator, and null or empty pieces
                            // are dropped; for example, "Take" and " daily" give "Take daily".
                            foreach (string field in obs.text.Text)
                                if (!string.IsNullOrEmpty(field))
                                    notes += field;
                        }

                        // Each row carries a Reference built from the prefix "instruct" and the
                        // loop index, the same prefix addInstruction uses in each act's text
                        // reference link.
                        bodyRows_instruct.Add(createHTMLTableRow(
                            new string[] { date, type, notes },
                            new List<Reference>
                            {
                                new Reference(2, "instruct", i)
                            }));
                    }
                }

                // construct the html
                section.text = createHtmlWithTable(
                    header_instruct, bodyRows_instruct);
            }

            /// <summary>
            /// Creates the section header, with all the required information in it.
            /// </summary>
            protected override void generateSectionHeader()
            {
                // Only one template id, labelled Instruction Section, is set, and it replaces any
                // template id array already on the section.
                List<II> idList = new List<II>();
                idList.Add(createIdentifier(
                    "2.16.840.1.113883.10.20.22.2.45",
                    "Instruction Section"));

                section.templateId = idList.ToArray();
            }

            /// <summary>
            /// Add instruction with specified date, type, and note to the instruction section.
            /// </summary>
            /// 
            /// <param name="date">
            /// Date of instruction entry
            /// </param>
            /// 
            /// <param name="type">
            /// Type of instruction (e.g., Labs, Medications, Vaccines, etc.)
            /// </param>
            /// 
            /// <param name="instruction">
            /// Actual instruction note
            /// </param>
            public void addInstruction(DateTime date, SelectableItem type, string instruction)
            {
                // Forwards with empty set to false, so the entry is not flagged as an empty entry.
                addInstruction(date, type, instruction, false);
            }
            /// <summary>
            /// Builds one patient-instruction act, wraps it in a single entry and hands that
            /// one-entry list to initSection; the empty flag is copied onto the entry unchanged.
            /// </summary>
            public void addInstruction(DateTime date, SelectableItem type, string instruction, bool empty)
            {
                // entry identifier
                List<II> idList = new List<II>();
                // This entry-level template id is separate from the section-level id set in
                // generateSectionHeader.
                idList.Add(createIdentifier(
                    "2.16.840.1.113883.10.20.22.4.20",
                    "Patient Instructions"));

                // create new instruction
                POCD_MT000040Act instructActivity = createCCDAct(
                    idList, convertDateTime(date),
                    new List<POCD_MT000040Observation>(),
                    ccdWrapper.entryStatus.Completed);

                instructActivity.moodCode = x_DocumentActMood.INT;
                // The code comes from the SelectableItem; generateHtml later reads its displayName
                // to fill the Type column.
                instructActivity.code = createCodeE(type);
                instructActivity.text = createCCDText(
                    string.Empty, instruction);
                instructActivity.text.reference = new TEL();
                // The link number is entryCount + 1, read before the increment further down, so
                // the first instruction gets "#instruct1" and the second "#instruct2"; moving the
                // increment above this line would shift every link by one.
                instructActivity.text.reference.value = "#instruct"
                    + Convert.ToString(entryCount + 1);

                // generateHtml reads this effectiveTime back through extractDateTime to fill the
                // Date column.
                instructActivity.effectiveTime = convertDateTime(date);

                // include the instruction as an entry
                List<POCD_MT000040Entry> entryList = new List<POCD_MT000040Entry>();
                POCD_MT000040Entry entry = new POCD_MT000040Entry();

                entry.emptyEntry = empty;
                entry.Item = instructActivity;

                entryList.Add(entry);
                // Advancing the counter after the link is built keeps the next instruction's link
                // number one higher.
                entryCount++;

                initSection(entryList, null, null, false);
            }
        }

        /// <summary>
        /// The implantable-device section: addDevice turns each device into a procedure entry with
        /// a device participant and also keeps the device object in itemList, which generateHtml
        /// reads to build its device table.
        /// </summary>
        public class ImplantableDeviceSection : ccdSection
        {
            /// <summary>
            /// Medical Equipment Section
            /// LOINC code of: 46264-8
            /// </summary>
            protected override string SectionCode
            {
                get
                {
                    return "46264-8";
                }
            }

            /// <summary>
            /// Creates the section header
            /// </summary>
            protected override void generateSectionHeader()
            {
                // Sets a single template id, labelled Medical Equipment Section, replacing any
                // existing template ids.
                List<II> idList = new List<II>();
                idList.Add(createIdentifier(
                    "2.16.840.1.113883.10.20.22.2.23",
                    "Medical Equipment Section"));

                section.templateId = idList.ToArray();
            }

            protected override void generateBlank()
            {
                // Passes no entries and true as the last argument; unlike
                // measureSection.generateBlank, no placeholder text is supplied.
                initSection(null, null, null, true);
            }

            /// <summary>
            /// Wraps all of the content added so far into
            /// human-readable html text.
            /// </summary>
            protected override void generateHtml()
            {
                if (section == null)
                    return;

                // devices stays null when itemList is empty, which leaves the table with a header
                // and no rows.
                List<MedRecImplantableDevice> devices = null;
                if (ValneVo.NotNullOrEmpty(itemList))
                    devices = itemList.Cast<MedRecImplantableDevice>().ToList();

                // Seven columns; the row array below must keep this exact order.
                StrucDocThead headerList = createHTMLTableHeader(
                    new string[] { "Date", "Implanted", "Authority", "Manufacturer",
                        "Device Identifier", "Model", "Serial" });
                List<StrucDocTr> bodyRowsList = new List<StrucDocTr>();

                if (ValneVo.NotNullOrEmpty(devices))
                {
                    foreach (MedRecImplantableDevice device in devices)
                    {
                        // Devices whose lookup result has no GMDN terms get no row, although their
                        // entry is still in the section. The Implanted column uses only the first
                        // term's name.
                        if (device.implantableDevice.lookupResult.gmdnTerms != null)
                        {
                            bodyRowsList.Add(createHTMLTableRow(
                                new string[]
                                {
                                device.startDateTime.HasValue ? device.startDateTime.Value.ToString("MM/dd/yyyy") : "",
                                device.implantableDevice.lookupResult.gmdnTerms[0].gmdnPTName,
                                device.implantableDevice.getAssignedAuthority(),
                                device.implantableDevice.lookupResult.companyName,
                                device.implantableDevice.deviceIdentifier,
                                device.implantableDevice.lookupResult.deviceDescription,
                                device.implantableDevice.serialNumber
                                }, null));
                        }
                    }
                }

                section.text = createHtmlWithTable(headerList, bodyRowsList);
            }


            public ImplantableDeviceSection()
            {

            }
            public ImplantableDeviceSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }

            /// <summary>
            /// Entry building runs first, then initSection, then the counter and itemList update,
            /// so the device table lists devices in the order this method was called.
            /// </summary>
            public void addDevice(MedRecImplantableDevice device)
            {
                POCD_MT000040Entry entry = new POCD_MT000040Entry();

                POCD_MT000040Procedure procedurePart = new POCD_MT000040Procedure();
                // The procedure is an event (EVN) of class PROC.
                procedurePart.classCode = "PROC";
                procedurePart.moodCode = x_DocumentProcedureMood.EVN;

                List<II> templateIdList = new List<II>();

                // Two template ids share the same root: the first also carries an extension and
                // the second carries none.
                II templateId1 = new II();
                templateId1.root = "2.16.840.1.113883.10.20.22.4.14";
                templateId1.extension = "2014-06-09";

                II templateId2 = new II();
                templateId2.root = "2.16.840.1.113883.10.20.22.4.14";

                templateIdList.Add(templateId1);
                templateIdList.Add(templateId2);

                procedurePart.templateId = templateIdList.ToArray<II>();

                // Every device procedure gets this same fixed id; nothing in it is derived from
                // the device.
                II id_des = new II();
                id_des.extension = "2744";
                id_des.root = "1.2.840.114350.1.13.5552.1.7.2.737780";

                procedurePart.id = new II[] { id_des };

                // The procedure code is only a null flavor, UNK; targetSiteCode below is set the
                // same way.
                CD code = new CD();
                code.nullFlavor = "UNK";
                procedurePart.code = code;

                CS statusCode = new CS();
                statusCode.code = "completed";
                procedurePart.statusCode = statusCode;

                // The procedure's time interval spans the device's start and end times.
                procedurePart.effectiveTime = createTimeIntervalWithDateTime(device.startDateTime, device.endDateTime);

                CD targetSiteCode = new CD();
                targetSiteCode.nullFlavor = "UNK";
                procedurePart.targetSiteCode = new CD[] { targetSiteCode };

                POCD_MT000040Participant2 participant2 = new POCD_MT000040Participant2();

                // The participant is of type DEV, and its role is of class MANU.
                participant2.typeCode = "DEV";
                POCD_MT000040ParticipantRole participantRole = new POCD_MT000040ParticipantRole();
                participantRole.classCode = "MANU";

                II templateId3 = new II();
                templateId3.root = "2.16.840.1.113883.10.20.22.4.37";
                participantRole.templateId = new II[]{templateId3};

                // The assigning authority here is the same getAssignedAuthority string that
                // generateHtml shows in the Authority column, and the extension holds the device's
                // udi unchanged.
                II id_udi = new II();
                id_udi.assigningAuthorityName = device.implantableDevice.getAssignedAuthority();
                id_udi.extension = device.implantableDevice.udi;
                id_udi.root = "2.16.840.1.113883.3.3719";
                participantRole.id = new II[] { id_udi };

                // The device's own code is UNK; all identifying data sits in the role's id
                // instead.
                POCD_MT000040Device T_device = new POCD_MT000040Device();
                CE ce_device = new CE();
                ce_device.nullFlavor = "UNK";
                T_device.code = ce_device;

                participantRole.Item = T_device;

                // The scoping entity reuses the UDI id's root but has no extension.
                POCD_MT000040Entity scopingEntity = new POCD_MT000040Entity();

                II scoping_id = new II();
                scoping_id.root = "2.16.840.1.113883.3.3719";

                scopingEntity.id = new II[] { scoping_id };
                participantRole.scopingEntity = scopingEntity;

                participant2.participantRole = participantRole;

                procedurePart.participant = new POCD_MT000040Participant2[] { participant2 };

                entry.Item = procedurePart;

                List<POCD_MT000040Entry> entryList = new List<POCD_MT000040Entry>();
                entryList.Add(entry);

                initSection(entryList, null, null, false);

                // Unlike addInstruction, the counter is advanced after initSection has received
                // the entry.
                entryCount++;

                List<MedRecImplantableDevice> deviceList = new List<MedRecImplantableDevice>();
                deviceList.Add(device);

                // The cast to object matches the element type of itemList, so the device can go
                // into the shared item list.
                List<object> tempItemsList = deviceList.Cast<object>().ToList();
                ValneVo.AddRange<object>(ref itemList, tempItemsList);
            }
        }

        /// <summary>
        /// Supplies only the section code, constructors and template id; it defines no add method
        /// or generateHtml, so any content and narrative come from ccdSection.
        /// </summary>
        public class hospitalDischargeInstructionSection : ccdSection
        {
            /// <summary>
            /// Hospital Discharge Instructions Section
            /// LOINC code of: 8653-8
            /// </summary>
            protected override string SectionCode
            {
                get
                {
                    return "8653-8";
                }
            }

            public hospitalDischargeInstructionSection()
            {

            }

            public hospitalDischargeInstructionSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }

            /// <summary>
            /// Creates the section header, with all the required information in it.
            /// </summary>
            protected override void generateSectionHeader()
            {
                // Sets a single template id, labelled Hospital Discharge Section.
                List<II> idList = new List<II>();
                idList.Add(createIdentifier(
                    "2.16.840.1.113883.10.20.22.2.41",
                    "Hospital Discharge Section"));

                section.templateId = idList.ToArray();
            }
        }

        /// <summary>
        /// Creates notes section according to the CCD standard.
        /// </summary>
        public class notesSection : ccdSection
        {
            /// <summary>
            /// Starts null and is passed by ref to createNoteActivityEntry, which may create or
            /// extend it as notes are added.
            /// </summary>
            private List<Reference> referenceList;

            public notesSection()
            {

            }
            /// <summary>
            /// Requires a SelectableItem with a non-empty Code and otherwise throws a plain
            /// Exception. Code becomes sectionCode and Text becomes title, and the header methods
            /// later read both values.
            /// </summary>
            public notesSection(ccdWrapper parentCcdWrap, SelectableItem sectionCodeItem)
            {
                if (sectionCodeItem == null
                        || string.IsNullOrEmpty(sectionCodeItem.Code))
                {
                    throw new Exception();
                }

                // This constructor sets parentCcdWrap directly instead of calling the base
                // constructor that takes the wrapper.
                this.parentCcdWrap = parentCcdWrap;
                this.sectionCode = sectionCodeItem.Code;
                title = sectionCodeItem.Text;
                this.sectionCodeItem = sectionCodeItem;
            }
            public notesSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }

            /// <summary>
            /// The header is built from three overridable parts, so a subclass can change one part
            /// without rewriting the others.
            /// </summary>
            protected override void generateSectionHeader()
            {
                section.templateId = generateSectionHeader_templateId();
                section.code = generateSectionHeader_code();
                section.title = generateSectionHeader_title();
            }
            protected override II[] generateSectionHeader_templateId()
            {
                List<II> templateIdList = new List<II>();

                // A single template id is built with a null second argument and an extension
                // string.
                II templateId = createIdentifier(
                    "2.16.840.1.113883.10.20.22.2.65",
                    null,
                    "2016-11-01");
                templateIdList.Add(templateId);

                return templateIdList.ToArray();
            }
            protected override CE generateSectionHeader_code()
            {
                // sectionCodeItem is assigned only by the two-argument constructor; the other
                // constructors leave it at its default.
                return createCodeE(sectionCodeItem);
            }
            protected override ST generateSectionHeader_title()
            {
                // The title is likewise set only by the two-argument constructor, from the item's
                // Text.
                return createString(title);
            }

            protected override void generateBlank()
            {
                initSection(null, null, null, true);
            }

            /// <summary>
            /// Builds a two-column table from the ClinicalNote objects in itemList; items of any
            /// other type are ignored.
            /// </summary>
            protected override void generateHtml()
            {
                if (section == null)
                    return;

                List<StrucDocTr> trList = new List<StrucDocTr>();

                if (ValneVo.NotNullOrEmpty(itemList))
                {
                    for (int i = 0;
                            i < itemList.Count;
                            i++)
                    {
                        object item = itemList[i];
                        if (item is ClinicalNote)
                        {
                            ClinicalNote clinicalNote = (ClinicalNote)item;

                            // Notes with no text produce no row at all rather than an empty one.
                            if (string.IsNullOrEmpty(clinicalNote.note))
                                continue;

                            string[] row = new string[2];
                            string temp = clinicalNote.note;
                            if (!(string.IsNullOrEmpty(temp)))
                            {
                                // Carriage returns and line feeds are removed without inserting a
                                // space, so "line1\r\nline2" becomes "line1line2".
                                temp = temp.Replace("\r", string.Empty);
                                temp = temp.Replace("\n", string.Empty);
                            }
                            // A note without a date shows "N/A" in the Date column.
                            row[0] = clinicalNote.date.HasValue ? clinicalNote.date.Value.ToString("MM/dd/yyyy") : "N/A";
                            row[1] = temp;
                            trList.Add(createHTMLTableRow(row, null));
                        }
                    }
                }

                // Unlike the other sections, the text object is created here first and the table
                // is then added to it through addHtmlTableToText.
                section.text = new StrucDocText();
                List<string> titleRow = new List<string>(new string[] { "Date", "Note" });
                StrucDocThead tHead = createHTMLTableHeader(titleRow.ToArray());

                ccdWrapper.addHtmlTableToText(section.text, tHead, trList);
            }

            /// <summary>
            /// For each note, asks the parent wrapper to build an act. Notes that produce no act
            /// are skipped, so they are neither counted nor added to itemList. A null
            /// clinicalNoteList throws when Count is read.
            /// </summary>
            public void addClinicalNotes(List<ClinicalNote> clinicalNoteList)
            {
                // add to entryList
                List<POCD_MT000040Entry> entryList = new List<POCD_MT000040Entry>();

                List<ClinicalNote> addedClinicalNoteList = null;

                // add to referenceList if not already in there
                for (int i = 0;
                        i < clinicalNoteList.Count;
                        i++)
                {
                    ClinicalNote note = clinicalNoteList[i];

                    // The parent is cast to ccdWrapper_R21, so any other wrapper type throws
                    // InvalidCastException. entryCount is passed in so that numbering continues
                    // across separate calls.
                    POCD_MT000040Act noteActivity = ((ccdWrapper_R21)(object)parentCcdWrap).createNoteActivityEntry(
                        note, entryCount, ref referenceList);
                    if (noteActivity == null)
                        continue;

                    POCD_MT000040Entry entry = new POCD_MT000040Entry();
                    entry.Item = noteActivity;
                    ValneVo.Add(ref entryList, entry);
                    entryCount++;

                    ValneVo.Add(ref addedClinicalNoteList, note);
                }

                // initSection is called even when every note was rejected, in which case it gets
                // an empty list.
                initSection(entryList, null, null, false);

                // add all the added notes to the list of items.
                ValneVo.AddRange<object>(ref itemList,
                    addedClinicalNoteList?.Cast<object>().ToList());
            }
        }

        /// <summary>
        /// Creates Patient Care Teams Section according to the CCD v1.1 standard.
        /// </summary>
        public class careTeamsSection : ccdSection
        {
            /// <summary>
            /// Filled by createCareTeamOrganizerEntry when a team is added, and read by
            /// generateHtml to label each team by its position in itemList.
            /// </summary>
            private List<Reference> referenceList;

            /// <summary>
            /// LOINC code for CareTeams: 85847-2
            /// </summary>
            protected override string SectionCode
            {
                get
                {
                    return "85847-2";
                }
            }

            public careTeamsSection()
            {

            }
            public careTeamsSection(ccdWrapper parentCcdWrap, SelectableItem sectionCodeItem)
            {
                if (sectionCodeItem == null
                        || string.IsNullOrEmpty(sectionCodeItem.Code))
                {
                    throw new Exception();
                }

                this.parentCcdWrap = parentCcdWrap;
                // Both sectionCode and title receive the item's Code; the header title is not read
                // from title but is fixed in generateSectionHeader_title.
                this.sectionCode = title = sectionCodeItem.Code;
                this.sectionCodeItem = sectionCodeItem;
            }
            public careTeamsSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }

            protected override void generateSectionHeader()
            {
                section.templateId = generateSectionHeader_templateId();
                section.code = generateSectionHeader_code();
                section.title = generateSectionHeader_title();
            }
            protected override II[] generateSectionHeader_templateId()
            {
                List<II> templateIdList = new List<II>();

                // A single template id is built with a null second argument and an extension
                // string.
                II templateId = createIdentifier(
                    "2.16.840.1.113883.10.20.22.2.500",
                    null,
                    "2019-07-01");
                templateIdList.Add(templateId);

                return templateIdList.ToArray();
            }
            protected override CE generateSectionHeader_code()
            {
                // The code comes from the SectionCode constant, not from sectionCodeItem.
                return createCodeE(
                    SectionCode, "2.16.840.1.113883.6.1", null, null);
            }
            protected override ST generateSectionHeader_title()
            {
                // The title is always the fixed text "Patient Care Teams", whatever the
                // constructor received.
                return createString("Patient Care Teams");
            }

            protected override void generateBlank()
            {
                initSection(null, null, null, true);
            }

            /// <summary>
            /// Renders a list with one item per care team. Each item holds a label, a time frame
            /// and a member table, in that order.
            /// </summary>
            protected override void generateHtml()
            {
                if (section == null)
                    return;

                List<StrucDocItem> sectionItemList = null;

                if (ValneVo.NotNullOrEmpty(itemList))
                {
                    for (int i = 0;
                            i < itemList.Count;
                            i++)
                    {
                        object item = itemList[i];
                        // Non-team items are skipped, but i still counts them, so the reference
                        // lookup uses each team's position in the whole itemList.
                        if (!(item is DataGroupWrapper))
                            continue;

                        DataGroupWrapper dataGroup = (DataGroupWrapper)item;

                        Reference reference = Reference.GetForLinkIndex(referenceList, i);

                        // initiate a new StrucDocItem for this Careteam
                        StrucDocItem sectionItem = new StrucDocItem();
                        ValneVo.Add(ref sectionItemList, sectionItem);

                        // build the item now
                        List<object> sectionItemElementList = null;

                        // --- first
                        StrucDocContent sectionItemTitle = new StrucDocContent();
                        // The label is the reference's name, a space, and its linkIndex.
                        sectionItemTitle.Text = new string[] { reference.name + " " + reference.linkIndex };
                        ValneVo.Add(ref sectionItemElementList, sectionItemTitle);

                        // --- second
                        sectionItemTitle = new StrucDocContent();
                        StringBuilder timeFrame = new StringBuilder();
                        // Uses the "MM/dd/yyyy h:mm tt" pattern: the hour has no leading zero and
                        // is followed by AM or PM.
                        timeFrame.Append(dataGroup.medcomp.StartDateTime.ToString("MM/dd/yyyy h:mm tt"));
                        // The end time is appended after " - " only when present, so an open-ended
                        // team shows only its start.
                        if (dataGroup.medcomp.endDateTime != null)
                            timeFrame.Append(" - ").Append(dataGroup.medcomp.endDateTime.Value.ToString("MM/dd/yyyy h:mm tt"));
                        sectionItemTitle.Text = new string[] { timeFrame.ToString() };
                        ValneVo.Add(ref sectionItemElementList, sectionItemTitle);

                        // --- third
                        StrucDocThead header_careTeam = createHTMLTableHeader(
                            new string[] { "Member", "Role" });

                        List<StrucDocTr> bodyRows_careTeam = new List<StrucDocTr>();
                        if (ValneVo.NotNullOrEmpty(dataGroup.careTeamMemberList))
                        {
                            for (int j = 0;
                                    j < dataGroup.careTeamMemberList.Count;
                                    j++)
                            {
                                CareTeam.CareTeamMember careTeamMember = dataGroup.careTeamMemberList[j];

                                string[] dataRow = new string[2];
                                dataRow[0] = careTeamMember.getNameString();
                                // The Role column shows the participation function's Text, or an
                                // empty string when it is missing or blank.
                                dataRow[1] = (careTeamMember.participationFunctionSI != null
                                        && !string.IsNullOrEmpty(careTeamMember.participationFunctionSI.Text))
                                    ? careTeamMember.participationFunctionSI.Text : string.Empty;

                                bodyRows_careTeam.Add(createHTMLTableRow(dataRow, null));
                            }
                        }

                        // The member table is the third element of the item; it still gets a
                        // header when the member list is empty.
                        ValneVo.Add(ref sectionItemElementList,
                            createHtmlTable(header_careTeam, bodyRows_careTeam));

                        // --- set the contents
                        sectionItem.Items = ValneVo.ToArray(sectionItemElementList);
                    }
                }

                // Any previous narrative is replaced by a text holding a single list.
                section.text = new StrucDocText();
                StrucDocList sectionList = new StrucDocList();
                section.text.Items = new object[] { sectionList };

                sectionList.item = ValneVo.ToArray(sectionItemList);
            }

            /// <summary>
            /// Returns without adding anything when the member list is null or empty, or when the
            /// parent builds no organizer. entryCount and itemList change only when an organizer
            /// was actually built.
            /// </summary>
            public void addCareTeamOrganizer(List<CareTeam.CareTeamMember> careTeamMemberList, MedComp medcomp)
            {
                if (!ValneVo.NotNullOrEmpty(careTeamMemberList))
                    return;

                List<POCD_MT000040Entry> entryList = new List<POCD_MT000040Entry>();

                // add to referenceList if not already in there
                POCD_MT000040Organizer careTeamOrganizer
                    = ((ccdWrapper_R21)(object)parentCcdWrap).createCareTeamOrganizerEntry(
                        careTeamMemberList, medcomp, entryCount, ref referenceList);
                if (careTeamOrganizer == null)
                    return;

                POCD_MT000040Entry careTeamEntry = new POCD_MT000040Entry();
                careTeamEntry.Item = careTeamOrganizer;
                ValneVo.Add(ref entryList, careTeamEntry);

                entryCount++;

                // finish initiating this section
                initSection(entryList, null, null, false);

                // add the care team to the list of items.
                ValneVo.Add<object>(ref itemList, new DataGroupWrapper(medcomp, careTeamMemberList));
            }

            /// <summary>
            /// Stores the list instance it is given, not a copy, so later changes to that list show
            /// up when the HTML is generated.
            /// </summary>
            public class DataGroupWrapper
            {
                public MedComp medcomp;
                public List<CareTeam.CareTeamMember> careTeamMemberList;

                public DataGroupWrapper(MedComp medcomp, List<CareTeam.CareTeamMember> careTeamMemberList)
                {
                    this.medcomp = medcomp;
                    this.careTeamMemberList = careTeamMemberList;
                }
            }
        }

        /// <summary>
        /// Measure Section
        /// </summary>
        /// <seealso cref="http://www.hl7.org/implement/standards/product_brief.cfm?product_id=258"/>
        public abstract partial class measureSection : ccdSection
        {
            /// LOINC code of: 55186-1
            protected override string SectionCode
            {
                get
                {
                    return "55186-1";
                }
            }

            public measureSection()
            {

            }
            public measureSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }

            /// <summary>
            /// By default measure entries get no template ids; createMeasureEntry assigns whatever
            /// an override returns.
            /// </summary>
            protected virtual II[] measureEntry_templateId()
            {
                return null;
            }

            // --------
            #region section header generation

            /// <summary>
            /// Creates the section header, with all the required information in it.
            /// </summary>
            protected override void generateSectionHeader()
            {
                section.templateId = generateSectionHeader_templateId();
                section.code = generateSectionHeader_code();
                section.title = generateSectionHeader_title();
            }

            protected override CE generateSectionHeader_code()
            {
                // The code is fixed to "55186-1" with a display name, independent of
                // sectionCodeItem.
                return createCodeE("55186-1", "2.16.840.1.113883.6.1", null,
                    "measure section");
            }

            protected override ST generateSectionHeader_title()
            {
                return createString("Measure Section");
            }

            protected override void generateBlank()
            {
                // entry - required
                StrucDocText text = new StrucDocText();
                // A blank measure section carries placeholder narrative text, which is passed to
                // initSection as the third argument.
                text.Text = new string[] { "No matching measures" };

                initSection(null, null, text, true);
            }

            #endregion
            // --------


            /// <summary>
            /// Wraps all of the content added so far into
            /// human-readable html text.
            /// </summary>
            protected override void generateHtml()
            {
                // Builds a two-column table from the entries already in the section rather than
                // from itemList.
                if (section == null)
                    return;

                // create table header and body
                StrucDocThead header = createHTMLTableHeader(
                    new string[] { "eMeasure Title", "Version specific identifier", });

                List<StrucDocTr> bodyRows = new List<StrucDocTr>();

                // entries information
                if (NORMETOArray.NotNullOrEmpty(section.entry))
                {
                    foreach (POCD_MT000040Entry entry in section.entry)
                    {
                        // Only entries whose Item is an organizer can become rows.
                        if (entry.Item == null
                                || !(entry.Item is POCD_MT000040Organizer))
                        {
                            continue;
                        }

                        POCD_MT000040Organizer organizer = (POCD_MT000040Organizer)entry.Item;
                        // The organizer must have exactly one reference, and that reference's Item
                        // must be an external document; otherwise no row is produced.
                        if (!NORMETOArray.NotNullOrEmpty(organizer.reference)
                                || NORMETOArray.getLength(organizer.reference, false) > 1
                                || organizer.reference[0].Item == null
                                || !(organizer.reference[0].Item is POCD_MT000040ExternalDocument))
                        {
                            continue;
                        }

                        POCD_MT000040ExternalDocument externalDoc = (POCD_MT000040ExternalDocument)
                            organizer.reference[0].Item;

                        // The title is the external document's first text string, or "NA" when
                        // that string is missing or empty.
                        string measurename = "NA";
                        if (externalDoc.text != null
                                && NORMETOArray.NotNullOrEmpty(externalDoc.text.Text)
                                && !string.IsNullOrEmpty(externalDoc.text.Text[0]))
                        {
                            measurename = externalDoc.text.Text[0];
                        }

                        string measureVersion = "NA";
                        // The version cell is the extension of the external document's first id,
                        // or "NA" when absent.
                        if (NORMETOArray.NotNullOrEmpty(externalDoc.id)
                                && !string.IsNullOrEmpty(externalDoc.id[0].extension))
                        {
                            measureVersion = externalDoc.id[0].extension;
                        }

                        bodyRows.Add(createHTMLTableRow(
                            new string[] { measurename, measureVersion }, null));
                    }
                }

                // create the text part of this section - the html
                section.text = createHtmlWithTable(header, bodyRows);
            }

            /// <summary>
            /// Add single measure entry.
            /// </summary>
            /// 
            /// <param name="measureSettings"></param>
            /// <returns></returns>
            protected virtual POCD_MT000040Entry createMeasureEntry(ClinicalQualityMeasureSpec measureSettings)
            {
                // Builds a CLUSTER organizer holding one REFR reference to an external document. A
                // null measureSettings leaves that document without text, setId or versionNumber.
                POCD_MT000040Entry entry = new POCD_MT000040Entry();

                POCD_MT000040Organizer organizer = new POCD_MT000040Organizer();
                entry.Item = organizer;

                organizer.classCode = x_ActClassDocumentEntryOrganizer.CLUSTER;
                organizer.moodCode = "EVN";
                organizer.templateId = new II[3];

                // The template ids come from measureEntry_templateId, which is null unless a
                // subclass overrides it.
                organizer.templateId = measureEntry_templateId();
                // The organizer id is a new unique id.
                organizer.id = new II[] { createUniqueId() };
                organizer.statusCode = createCodeS("completed");
                organizer.reference = new POCD_MT000040Reference[1];
                organizer.reference[0] = new POCD_MT000040Reference();
                organizer.reference[0].typeCode = x_ActRelationshipExternalReference.REFR;
                POCD_MT000040ExternalDocument refExtDoc = new POCD_MT000040ExternalDocument();
                organizer.reference[0].Item = refExtDoc;
                refExtDoc.classCode = "DOC";
                refExtDoc.moodCode = "EVN";
                // The external document id carries nullFlavor NA, a fixed root and the extension
                // "NA".
                II refExtId = new II();
                refExtId.nullFlavor = "NA";
                refExtId.root = "2.16.840.1.113883.4.738";
                refExtId.extension = "NA";
                refExtDoc.id = new II[] { refExtId };

                if (measureSettings != null)
                {
                    refExtDoc.text = new ED();
                    // The text is the measure title from EnumTypes_CQM; generateHtml reads this
                    // first string as the row title.
                    refExtDoc.text.Text = new string[]
                        { EnumTypes_CQM.getTitleForMeasure(measureSettings.measure.Value) };
                    refExtDoc.setId = createUniqueId();
                    refExtDoc.versionNumber = new INT();
                    // The version number is the text of measureSettings.version.
                    refExtDoc.versionNumber.value = measureSettings.version.Value.ToString();
                }

                return entry;
            }
        }

        /// <summary>
        /// Section V5 - QRDA Cat 3
        /// </summary>
        public abstract partial class measureSection_qrdaCat3 : measureSection
        {
            /// <summary>
            /// Holds the calculation result given to init for overriding classes to use; it is null
            /// until init runs.
            /// </summary>
            protected Calculator_Task.CalculationResult calcResult = null;

            public measureSection_qrdaCat3()
            {

            }
            public measureSection_qrdaCat3(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }


            /// <summary>
            /// Stores the calculation result, then resets entryCount from entryList and passes
            /// entryList to initSection. In this base version entryList stays null, so no measure
            /// entries are passed.
            /// </summary>
            public virtual void init(Calculator_Task.CalculationResult calcResult)
            {
                this.calcResult = calcResult;

                List<POCD_MT000040Entry> entryList = null;

                // save for later usage
                entryCount = ValneVo.getCount(entryList);

                // done
                initSection(entryList, null, null, false);
            }

        }
    }
}
