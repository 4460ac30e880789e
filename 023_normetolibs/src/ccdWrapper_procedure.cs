/*
 * Builds the procedures section of a CCD document and renders it back as an HTML table. The
 * addProcedure overloads each add a single entry and call initSection. A billing transaction
 * becomes an observation coded in CPT-4, while a MedRecProcedure becomes a procedure that may
 * carry a performer and an implanted device read from a stored file. The device's scoping entity
 * and UDI are written into the procedure's text as comma-separated labelled pieces, and
 * generateHtml parses that same text back out, so the writer and the reader have to keep the same
 * labels and separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {
        public partial class procedureSection : ccdSection
        {
            /// <summary>
            /// This function creates the section's HTML table from its procedure entries.
            /// </summary>
            protected override void generateHtml()
            {
                // No-op when the section has not been created; otherwise the table is rebuilt from
                // every entry.
                if (section == null) return;

                //Create table header
                CCD_SDTC.StrucDocThead headerRow = ccdWrapper.createHTMLTableHeader(new String[] { "Date", "Type", "Value", "Units", "Status", "Implant Scoping Entity", "Implant UDI" });
                // Both entry kinds fill all seven header columns, using empty strings for the
                // columns that do not apply to their kind.
                List<CCD_SDTC.StrucDocTr> rowList = new List<CCD_SDTC.StrucDocTr>();

                #region Get table rows from section entries
                if (NORMETOArray.NotNullOrEmpty(section.entry))
                {
                    foreach (CCD_SDTC.POCD_MT000040Entry entry in section.entry)
                    {
                        // Entries whose Item is null produce no row, and neither does any item
                        // that is neither an observation nor a procedure.
                        if (entry.Item == null) continue;
                        // Observation rows come from the billing-transaction overload of
                        // addProcedure and leave the two implant columns empty.
                        if (entry.Item is CCD_SDTC.POCD_MT000040Observation)
                        {
                            CCD_SDTC.POCD_MT000040Observation observation = (CCD_SDTC.POCD_MT000040Observation)entry.Item;
                            if (observation == null) continue;
                            //get observation code
                            String code = String.Empty;
                            if (observation.code != null)
                            {
                                CCD_SDTC.CD tempCode = observation.code;
                                code = ccdWrapper.displayText(tempCode);
                            }

                            //get effective time
                            DateTime? time = parentCcdWrap.extractDateTime(observation.effectiveTime);
                            String timeStr = string.Empty;
                            if (time.HasValue) timeStr = time.Value.ToShortDateString();

                            //get status
                            String status = String.Empty;
                            if (observation.entryRelationship != null)
                            {
                                foreach (CCD_SDTC.POCD_MT000040EntryRelationship entryRel in observation.entryRelationship)
                                {
                                    CCD_SDTC.POCD_MT000040Observation entryRelObs = (CCD_SDTC.POCD_MT000040Observation)entryRel.Item;
                                    // Status is taken from any related observation whose code
                                    // display name is exactly "Status", using the first value's
                                    // display name or, if that is empty, its code; when several
                                    // match, the last one wins.
                                    if (entryRelObs.code.displayName.Equals("Status") && entryRelObs.value.Length > 0)
                                    {
                                        CCD_SDTC.CE entryRelObsStatus = (CCD_SDTC.CE)entryRelObs.value[0];
                                        if (entryRelObsStatus != null && !String.IsNullOrEmpty(entryRelObsStatus.code))
                                        {
                                            status = entryRelObsStatus.displayName;
                                            if (String.IsNullOrEmpty(status)) status = entryRelObsStatus.code;
                                        }
                                    }
                                }
                            }

                            //get the value and unit
                            String value = String.Empty;
                            String unit = String.Empty;
                            // A PQ value fills both the value and unit columns.
                            if (observation.value != null && observation.value.Length > 0 && observation.value[0] != null && observation.value[0] is CCD_SDTC.PQ)
                            {
                                CCD_SDTC.PQ phyQuant = (CCD_SDTC.PQ)observation.value[0];
                                value = phyQuant.value;
                                unit = phyQuant.unit;
                            }

                            //if the observation value is a code, get the display name for it
                            if (observation.value != null && observation.value.Length > 0 && observation.value[0] != null && observation.value[0] is CCD_SDTC.CD)
                            {
                                // A coded value shows its display text in the value column, and
                                // the unit column stays empty.
                                value = ccdWrapper.displayText((CCD_SDTC.CD)observation.value[0]);
                            }

                            //Create table row for matched object and field
                            rowList.Add(ccdWrapper.createHTMLTableRow(new String[] { timeStr, code, value, unit, status, string.Empty, string.Empty }));
                        }
                        else if (entry.Item is CCD_SDTC.POCD_MT000040Procedure)
                        {
                            // Procedure rows come from the MedRecProcedure overload; the value and
                            // unit columns stay empty, and the implant columns are parsed from the
                            // procedure's text.
                            CCD_SDTC.POCD_MT000040Procedure observation = (CCD_SDTC.POCD_MT000040Procedure)entry.Item;
                            if (observation == null) continue;
                            //First 3 common parts to get the first 3 columns like the original
                            //get procedure code
                            String code = String.Empty;
                            if (observation.code != null)
                            {
                                CCD_SDTC.CD tempCode = observation.code;
                                code = ccdWrapper.displayText(tempCode);
                            }

                            //get effective time
                            DateTime? time = parentCcdWrap.extractDateTime(observation.effectiveTime);
                            String timeStr = string.Empty;
                            if (time.HasValue) timeStr = time.Value.ToShortDateString();

                            //get status
                            String status = String.Empty;
                            if (observation.entryRelationship != null)
                            {
                                foreach (CCD_SDTC.POCD_MT000040EntryRelationship entryRel in observation.entryRelationship)
                                {
                                    CCD_SDTC.POCD_MT000040Observation entryRelObs = (CCD_SDTC.POCD_MT000040Observation)entryRel.Item;
                                    if (entryRelObs.code.displayName.Equals("Status") && entryRelObs.value.Length > 0)
                                    {
                                        CCD_SDTC.CE entryRelObsStatus = (CCD_SDTC.CE)entryRelObs.value[0];
                                        if (entryRelObsStatus != null && !String.IsNullOrEmpty(entryRelObsStatus.code))
                                        {
                                            status = entryRelObsStatus.displayName;
                                            if (String.IsNullOrEmpty(status)) status = entryRelObsStatus.code;
                                        }
                                    }
                                }
                            }
                            // Only when no Status relationship supplied a value does the row fall
                            // back to the procedure's own statusCode, trying displayName first and
                            // then code.
                            if(string.IsNullOrEmpty(status))
                            {
                                if(observation.statusCode != null)
                                {
                                    if (!string.IsNullOrEmpty(observation.statusCode.displayName)) status = observation.statusCode.displayName;
                                    else if(!string.IsNullOrEmpty(observation.statusCode.code))
                                    {
                                        status = observation.statusCode.code;
                                    }
                                }
                            }
                            //parse out the udi from the observation text
                            //Implant Scoping Entity: FDA, Implant UDI: 00813108010046
                            String scopingEntity = string.Empty;
                            String udi = string.Empty;
                            if (observation.text != null && NORMETOArray.NotNullOrEmpty(observation.text.Text))
                            {
                                foreach (String text in observation.text.Text)
                                {
                                    if (String.IsNullOrEmpty(text)) continue;
                                    // Each text string is split on commas, so "Implant Scoping
                                    // Entity: X,Implant UDI: Y" gives the pieces "Implant Scoping
                                    // Entity: X" and "Implant UDI: Y", which become X and Y below;
                                    // a comma inside either value would split it across two
                                    // pieces.
                                    List<String> pieces = NORMETOString.Split(text, new string[] { "," }, StringSplitOptions.None);
                                    foreach (String ha in pieces)
                                    {
                                        // Each piece is logged before it is parsed.
                                        Logger.Write("TEXT-" + ha);
                                    }
                                    if (!ValneVo.NotNullOrEmpty<String>(pieces)) continue;
                                    foreach (String piece in pieces)
                                    {
                                        // The match uses Contains, and Replace removes every
                                        // occurrence of the label, so a label anywhere in a piece
                                        // is recognised and whatever text surrounds it is kept.
                                        if (piece.Contains("Implant Scoping Entity: "))
                                        {
                                            scopingEntity = piece;
                                            scopingEntity = scopingEntity.Replace("Implant Scoping Entity: ", string.Empty);
                                        }
                                        else if (piece.Contains("Implant UDI: "))
                                        {
                                            udi = piece;
                                            udi = udi.Replace("Implant UDI: ", string.Empty);
                                        }
                                    }
                                }
                            }
                            //second 4 parts don't matter for procedure, but we have to add them in so that the last 2 columns are in the right place
                            String value = String.Empty;
                            // These two columns are always empty for procedures.
                            String unit = String.Empty;
                            //Create table row for matched object and field
                            rowList.Add(ccdWrapper.createHTMLTableRow(new String[] { timeStr, code, value, unit, status, scopingEntity, udi }));
                        }
                    }
                }
                #endregion

                //Create HTML table from header and rows, and fill the table into the section's text
                section.text = ccdWrapper.createHtmlWithTable(headerRow, rowList);
            }


            /// <summary>
            /// This function Generates a CCD II for this wrapper's Version.
            /// </summary>
            protected override void generateSectionHeader()
            {
                // The unextended 7.1 id is always first; the ids added after it depend on the
                // parent's Version.
                List<CCD_SDTC.II> iiList = new List<CCD_SDTC.II>();
                //First id
                iiList.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.2.7.1"));

                // R1.1 adds the older root without the .1 suffix; R2.1 adds the extended id and
                // then repeats the unextended 7.1 id; any other version keeps the single id.
                if (parentCcdWrap.Version.Equals("R1.1"))
                    iiList.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.2.7"));
                //If the version is R2.1, add the templateId with the extension "2014-06-09" and again without an extension
                else if (parentCcdWrap.Version.Equals("R2.1"))
                {
                    iiList.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.2.7.1", null, "2014-06-09"));
                    iiList.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.2.7.1"));
                }

                section.templateId = iiList.ToArray();
            }

            /// <summary>
            /// Turns a billing transaction into one observation entry dated d to d; bill.group is
            /// read into code, and the transaction's code and description become the CPT-4
            /// observation code.
            /// </summary>
            public void addProcedure(Trans t, DateTime d, Company comp, NORMETOLocation loc)
            {
                String code = String.Empty;
                CCD_SDTC.POCD_MT000040Observation obs = null;
                // With a null t, obs stays null but an entry is still added and entryCount raised,
                // and generateHtml then skips that entry because its Item is null.
                if (t != null)
                {
                    Billing bill = NORMETOAdmin.Admin.getBill(t.bc);
                    if (bill != null) code = bill.group.ToString();
                    //Template id
                    List<CCD_SDTC.II> templateIdList = new List<CCD_SDTC.II>();
                    templateIdList.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.13"));

                    CCD_SDTC.CD cptCode = ccdWrapper.createCodeE(t.Code, "2.16.840.1.113883.6.12", "CPT-4", t.Description);
                    // This SNOMED code is built from empty strings and becomes the observation's
                    // only value.
                    CCD_SDTC.CD snomedCode = ccdWrapper.createCode(String.Empty, String.Empty, String.Empty, String.Empty);

                    //SNOMED code
                    List<CCD_SDTC.ANY> valueList = new List<CCD_SDTC.ANY>();
                    valueList.Add(snomedCode);
                    //Create observation
                    obs = ccdWrapper.createCCDObservation(templateIdList, cptCode, valueList, null);
                    //add effective time
                    obs.effectiveTime = ccdWrapper.createTimeIntervalWithDateTime(d, d);
                    obs.id = new CCD_SDTC.II[] { ccdWrapper.createUniqueId() };
                    // A performer is attached only when comp is given, and it is passed together
                    // with loc.
                    if (comp != null) obs.performer = new CCD_SDTC.POCD_MT000040Performer2[] { parentCcdWrap.createPerformer2((Employee)null, comp, loc) };
                }
                List<CCD_SDTC.POCD_MT000040Entry> entryList = new List<CCD_SDTC.POCD_MT000040Entry>();
                CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();
                // Every entry made by either overload uses DRIV.
                entry.typeCode = CCD_SDTC.x_ActRelationshipEntry.DRIV;
                entry.Item = obs;
                entryList.Add(entry);
                // entryCount counts entries added through these methods, and initSection receives
                // just this one-entry list on each call.
                entryCount++;

                //Finish the section
                this.initSection(entryList, null, null, false);
            }
            /// <summary>
            /// Builds one procedure entry and returns without change unless proc has a code with
            /// non-empty Code; the target site, performer, device participant and text are each
            /// optional.
            /// </summary>
            public void addProcedure(MedRecProcedure proc, Company comp, NORMETOLocation loc)
            {
                //nothing to do if we have a null procedure or code
                if (proc == null || proc.code == null || String.IsNullOrEmpty(proc.code.Code)) return;

                //Template id
                List<CCD_SDTC.II> templateIdList = null;
                // As in the other sections, the list starts null and ValneVo.Add is relied on to
                // create it; R2.1 adds the same root again with an extension.
                ValneVo.Add(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.14"));
                if (parentCcdWrap.Version.Equals("R2.1"))
                    ValneVo.Add(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.14", null, "2014-06-09"));

                //Code
                CCD_SDTC.CD code = ccdWrapper.createCodeE(proc.code);
                //Target site
                CCD_SDTC.CD targetSite = null;
                // The target site code is built only when targetSiteCode exists, with its code
                // system mapped through getCodingSystem and an empty code system name.
                if (proc.targetSiteCode != null)
                    targetSite = ccdWrapper.createCode(proc.targetSiteCode.CodeStr, ccdWrapper.getCodingSystem(proc.targetSiteCode.CodeSystem), string.Empty, proc.targetSiteCode.Description);

                //Effective time
                CCD_SDTC.IVL_TS effectiveTime = ccdWrapper.createTimeIntervalWithDateTime(proc.effectiveStartDateTime, proc.effectiveEndDateTime);

                //create the procedure
                CCD_SDTC.POCD_MT000040Procedure procedure = ccdWrapper.createCCDProcedure(templateIdList, code, targetSite, effectiveTime);

                //add the performer
                List<String> textItems = null;
                OtherCompany otherComp = null;
                // Only an id above zero triggers the lookup, and a company whose loaded name is
                // empty is discarded.
                if (proc.performerCompanyId.HasValue && proc.performerCompanyId.Value > 0)
                {
                    otherComp = new OtherCompany();
                    otherComp.id = proc.performerCompanyId;
                    otherComp.sqlSelect<OtherCompany>();
                    if (String.IsNullOrEmpty(otherComp.name)) otherComp = null;
                }

                // A looked-up other company takes precedence over comp, and loc is passed only on
                // the comp path.
                if (otherComp != null)
                    procedure.performer = new CCD_SDTC.POCD_MT000040Performer2[] { parentCcdWrap.createPerformer2((Employee)null, otherComp) };
                else if (comp != null)
                    procedure.performer = new CCD_SDTC.POCD_MT000040Performer2[] { parentCcdWrap.createPerformer2((Employee)null, comp, loc) };
                //text array
                //implantable device participant
                List<CCD_SDTC.POCD_MT000040Participant2> participant2List = null;
                //get implant data from wherever it is saved
                MedRecImplantableDevice impDev = null;
                // The device is read from a stored EHR file whose bytes are turned into a string
                // and deserialized; if there is no file or no data, impDev stays null and no
                // device participant or text is added.
                if (proc.implantableDeviceFid.HasValue && proc.implantableDeviceFid.Value > 0)
                {
                    AuditLog_RecordAction.AddWrapper wrapper = null;
                    File file = NORMETOAdmin.Admin.getEHRFile(proc.implantableDeviceFid.Value, out wrapper);
                    if (file != null && file.data != null)
                        impDev = NORMETOAdmin.Deserialize<MedRecImplantableDevice>(NORMETOAdmin.ByteArrayToStr(file.data), true);
                }
                
                StringBuilder sb = new StringBuilder();
                if (impDev != null)
                {
                    // The scoping entity label is always written once a device exists, and this is
                    // the piece that generateHtml looks for.
                    sb.Append("Implant Scoping Entity: " + "FDA");

                    CCD_SDTC.POCD_MT000040Participant2 part = new CCD_SDTC.POCD_MT000040Participant2();
                    ValneVo.Add(ref participant2List, part);
                    part.typeCode = "DEV";
                    part.contextControlCode = null;
                    part.participantRole = new CCD_SDTC.POCD_MT000040ParticipantRole();
                    part.participantRole.classCode = "MANU";
                    part.participantRole.templateId = new CCD_SDTC.II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.37") };
                    // The participant id uses the UDI as its extension under a fixed root, and the
                    // same root without an extension becomes the scoping entity id.
                    part.participantRole.id = new CCD_SDTC.II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.3.3719", null, impDev.implantableDevice.udi) };
                    //if this participant has snomed details
                    if (impDev.implantableDevice.snomedResult != null && 
                        NORMETOArray.NotNullOrEmpty(impDev.implantableDevice.snomedResult.snomed1) && 
                        !String.IsNullOrEmpty(impDev.implantableDevice.snomedResult.snomed1[0].snomedCTName) && 
                        NORMETOArray.NotNullOrEmpty(impDev.implantableDevice.snomedResult.snomed1[0].snomedIdentifier) && 
                        !String.IsNullOrEmpty(impDev.implantableDevice.snomedResult.snomed1[0].snomedIdentifier[0].Value))
                    {
                        // The device code needs the first SNOMED result to have both a name and a
                        // first identifier value; only in that case, and only with a non-empty
                        // UDI, is the ",Implant UDI: " piece appended, so a device without SNOMED
                        // details shows its scoping entity but no UDI in the table.
                        CCD_SDTC.POCD_MT000040Device dev = new CCD_SDTC.POCD_MT000040Device();
                        part.participantRole.Item = dev;
                        dev.determinerCode = null;
                        String snomedCode = impDev.implantableDevice.snomedResult.snomed1[0].snomedIdentifier[0].Value;
                        String snomedDescription = impDev.implantableDevice.snomedResult.snomed1[0].snomedCTName;
                        dev.code = ccdWrapper.createCodeE(snomedCode, "2.16.840.1.113883.6.96", "SNOMED CT", snomedDescription, null);
                        //only add the udi to the text if it is set
                        if(!String.IsNullOrEmpty(impDev.implantableDevice.udi))
                            sb.Append(",Implant UDI: " + impDev.implantableDevice.udi);
                    }
                    part.participantRole.scopingEntity = new CCD_SDTC.POCD_MT000040Entity();
                    part.participantRole.scopingEntity.determinerCode = null;
                    part.participantRole.scopingEntity.id = new CCD_SDTC.II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.3.3719") };

                    ValneVo.Add(ref textItems, sb.ToString());
                }

                // Converts the optional participant list to the array set on the procedure.
                procedure.participant = ValneVo.ToArray(participant2List);
                // Text is set only when a device was found, since sb is written only inside that
                // branch.
                if (sb != null && sb.Length > 0)
                {
                    procedure.text = new CCD_SDTC.ED();
                    procedure.text.Text = new String[] { sb.ToString() };
                }



                //Create section entry list and 1 entry
                List<CCD_SDTC.POCD_MT000040Entry> entryList = new List<CCD_SDTC.POCD_MT000040Entry>();
                CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();
                entry.typeCode = CCD_SDTC.x_ActRelationshipEntry.DRIV;
                entry.Item = procedure;
                entryList.Add(entry);
                // As with the other overload, entryCount is raised once per call before
                // initSection receives this one-entry list.
                entryCount++;

                //Finish the section
                this.initSection(entryList, null, null, false);
            }
        }
    }
}
