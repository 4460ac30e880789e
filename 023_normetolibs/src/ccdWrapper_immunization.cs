/*
 * Builds the immunizations section of a CCD document as a subclass of medicationSection. Each call
 * to the public addImmunization turns one Immunization into a substance-administration entry and
 * hands it to initSection. The running entryCount numbers each entry's narrative reference, and a
 * refusal code marks the entry as negated with a reason observation attached. generateHtml later
 * reads those entries back out of the section to render a five-column table, while generateBlank
 * supplies a narrative-only section when there is nothing to list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper
    {    
        /// <summary>
        /// Immunization variant of medicationSection that overrides the section code, the reference
        /// list, the blank and header builders and the HTML table; every instance shares the one
        /// static referenceList declared at the bottom of the class.
        /// </summary>
        public class immunizationSection : medicationSection
        {    
            /// <summary>
            /// Getter for this section's code
            /// </summary>
            protected override String SectionCode { get { return "11369-6"; } }
            /// <summary>
            /// Getter for this section's reference list
            /// </summary>
            protected override List<ccdWrapper.Reference> ReferenceList { get { return referenceList; } }
            
            public immunizationSection() { }
            public immunizationSection(ccdWrapper parentCcdWrap) : base(parentCcdWrap) { }

            /// <summary>
            /// This function sets the narrative and entries to none.
            /// </summary>
            protected override void generateBlank()
            {
                // The blank section carries only this narrative sentence, with null passed for
                // both the entry list and the template id argument.
                CCD_SDTC.StrucDocText noImmunization = new CCD_SDTC.StrucDocText();
                noImmunization.Text = new String[] { "No immunizations administered or ordered" };
                //Initialize versioned CCD section given a list of CCD entries, the templateID, and if null flavor initialize or not
                this.initSection(null, null, noImmunization, true);
            }
            /// <summary>
            /// Generates a CCD II for this wrapper's Version.
            /// </summary>
            protected override void generateSectionHeader()
            {
                List<CCD_SDTC.II> iiList = new List<CCD_SDTC.II>();
                // Unlike the entry-level template ids built below, the section header has a single
                // template id whatever the parent's Version is.
                iiList.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.2.2.1", "Immunizations Section"));
                section.templateId = iiList.ToArray();
            }

            /// <summary>
            /// Null input is ignored, so nothing is added and entryCount does not change; the
            /// current entryCount is passed as the reference index, and the administered flag only
            /// decides whether AdministeredId is attached as a translation code.
            /// </summary>
            public void addImmunization(Immunization i, bool administered)
            {
                if(i == null) return;
                CCD_SDTC.POCD_MT000040SubstanceAdministration sa = this.createCCDImmunization(i, entryCount, administered);
                // The private overload wraps the built substance administration in an entry and
                // returns early if building it gave null.
                this.addImmunization(i, sa);              
            }

            private void addImmunization(Immunization immz, CCD_SDTC.POCD_MT000040SubstanceAdministration sa)
            {
                if (sa == null) return;
                //Create section entry list and 1 entry
                List<CCD_SDTC.POCD_MT000040Entry> entryList = new List<CCD_SDTC.POCD_MT000040Entry>();
                CCD_SDTC.POCD_MT000040Entry entry = new CCD_SDTC.POCD_MT000040Entry();
                // This is the same refusal test that sets negationInd in the helper below, so a
                // refused immunization gets typeCode COMP on its entry and negationInd true on its
                // substance administration, while all others get DRIV.
                if (immz != null && immz.Refusal2Code != null && !String.IsNullOrEmpty(immz.Refusal2Code.Code))
                    entry.typeCode = CCD_SDTC.x_ActRelationshipEntry.COMP;
                else
                    entry.typeCode = CCD_SDTC.x_ActRelationshipEntry.DRIV;
                entry.Item = sa;
                entryList.Add(entry);
                // entryCount is raised only after createCCDImmunization has read it, so the first
                // entry is built with index 0 and the next one with 1.
                entryCount++;

                //Finish the section
                this.initSection(entryList, null, null, false);               
            }

            //This function creates a Substance Administration object from the Immunization data.
            private CCD_SDTC.POCD_MT000040SubstanceAdministration createCCDImmunization(Immunization i, Nullable<int> referenceIndex, Boolean administered)
            {
                //if this is the "no immunization administered" medication value
                if (i == null || i.ID == null)
                {
                    // Reached from addImmunization only when i.ID is null, because that method has
                    // already returned on a null i; the effective time gets nullFlavor NI instead
                    // of a date.
                    CCD_SDTC.SXCM_TS tsForNoMed = new CCD_SDTC.SXCM_TS();
                    tsForNoMed.nullFlavor = "NI";
                    // The product code is the fixed item 998 from the code system given here,
                    // labelled as no immunization administered.
                    CCD_SDTC.CE medCode = ccdWrapper.createCodeE(new SelectableItem("998", "No Immunization administered", "2.16.840.1.113883.12.292"));
                    CCD_SDTC.POCD_MT000040ManufacturedProduct noMedProd = new CCD_SDTC.POCD_MT000040ManufacturedProduct();
                    List<CCD_SDTC.II> templateIdList = new List<CCD_SDTC.II>();
                    templateIdList.Add(ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.54", "Immunization Medication Information"));
                    noMedProd.templateId = templateIdList.ToArray();
                    noMedProd.classCode = CCD_SDTC.RoleClassManufacturedProduct.MANU;
                    noMedProd.classCodeSpecified = true;
                    CCD_SDTC.POCD_MT000040Material noMedMaterial = new CCD_SDTC.POCD_MT000040Material();
                    noMedMaterial.code = medCode;
                    noMedProd.Item = noMedMaterial;
                    // Route, dose and entry relationships are passed as null, so the helper fills
                    // doseQuantity with nullFlavor UNK and leaves routeCode unset.
                    return createCCDImmunization(i, tsForNoMed, null, null, noMedProd, null, referenceIndex);
                }
                else
                {
                    // A missing StartTime is passed as DateTime.MinValue rather than null, while
                    // EndTime goes through unchanged as a nullable value.
                    CCD_SDTC.SXCM_TS time = ccdWrapper.createCCDMedicationFrequency(i.StartTime.HasValue ? i.StartTime.Value : DateTime.MinValue, i.EndTime); //medication frequency

                    // Route stays null on this path, so the helper never sets routeCode for an
                    // immunization built here.
                    CCD_SDTC.CE route = null;// medication route 
                    SelectableItem unit;
                    unit = ccrWrapper.extractCode(i.Units);
                    // The amount is paired with the code taken from i.Units by
                    // ccrWrapper.extractCode.
                    CCD_SDTC.IVL_PQ dose = parentCcdWrap.createCCDquantity(i.Amount, unit.Code); //medication dosage

                    //create manufactured product
                    CCD_SDTC.POCD_MT000040ManufacturedProduct med = new CCD_SDTC.POCD_MT000040ManufacturedProduct(); //containing the medication code 
                    List<CCD_SDTC.II> templateIdList = null; 
                    // templateIdList starts as null and is passed by ref to ValneVo.Add, which the
                    // code relies on to create the list, since ToArray is called on it a few lines
                    // later.
                    ValneVo.Add(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.54"));
                    // For Version R2.1 the same root is added a second time with an extension, so
                    // the product carries two template ids instead of one.
                    if (parentCcdWrap.Version.Equals("R2.1"))
                        ValneVo.Add(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.54",null,"2014-06-09"));
                    med.templateId = templateIdList.ToArray();
                    med.classCode = CCD_SDTC.RoleClassManufacturedProduct.MANU;
                    med.classCodeSpecified = true;
                    //The lot number is a text string
                    CCD_SDTC.POCD_MT000040Material material = new CCD_SDTC.POCD_MT000040Material();
                    // The lot number is set only when i.Lot is non-empty; otherwise lotNumberText
                    // stays unset.
                    if (!String.IsNullOrEmpty(i.Lot)) { material.lotNumberText = new CCD_SDTC.ST(); material.lotNumberText.Text = new String[] { i.Lot }; }
                    bool isSnomed = false;
                    CCD_SDTC.CE medCode = ccdWrapper.createCodeE(i.ID.Code, i.ID.CodingSystem, Code.getCodeSystemNameForCodeSystem(i.ID.CodingSystem, out isSnomed), i.ID.Name);
                    // The translation needs administered to be true and AdministeredId to have
                    // both a code and a coding system; if any of these fails, the CE holds only
                    // the i.ID code.
                    if (administered && i.AdministeredId != null && !string.IsNullOrEmpty(i.AdministeredId.Code) && !string.IsNullOrEmpty(i.AdministeredId.CodingSystem))
                    {
                        CCD_SDTC.CD transMedCode = ccdWrapper.createCode(i.AdministeredId.Code, i.AdministeredId.CodingSystem, Code.getCodeSystemNameForCodeSystem(i.AdministeredId.CodingSystem, out isSnomed), i.AdministeredId.Name);
                        medCode.translation = new CCD_SDTC.CD[] { transMedCode };
                    }
                    material.code = medCode;
                    med.Item = material;
                    if (i.Manufacturer != null)
                    {
                        CCD_SDTC.POCD_MT000040Organization o = new CCD_SDTC.POCD_MT000040Organization();
                        CCD_SDTC.ON on = new CCD_SDTC.ON();
                        // The organization name is one ON holding two text parts, the
                        // manufacturer's Name followed by its Code.
                        on.Text = new String[] { i.Manufacturer.Name, i.Manufacturer.Code };
                        o.name = new CCD_SDTC.ON[] { on };
                        med.manufacturerOrganization = o;
                    }

                    //create the acts entry relationship object if there will be no immunization
                    List<CCD_SDTC.POCD_MT000040EntryRelationship> entryRelationshipList = null;
                    // A refusal code with non-empty Code adds one RSON relationship holding a
                    // completed observation whose code is the refusal code, sent with an empty
                    // code system name.
                    if (i.Refusal2Code != null && !String.IsNullOrEmpty(i.Refusal2Code.Code))
                    {
                        CCD_SDTC.POCD_MT000040EntryRelationship er3 = new CCD_SDTC.POCD_MT000040EntryRelationship();
                        er3.typeCode = CCD_SDTC.x_ActRelationshipEntryRelationship.RSON;
                        //Add observation object for reason medication was not administered
                        CCD_SDTC.POCD_MT000040Observation noMedObs = new CCD_SDTC.POCD_MT000040Observation();
                        er3.Item = noMedObs;
                        noMedObs.classCode = "OBS";
                        noMedObs.moodCode = CCD_SDTC.x_ActMoodDocumentObservation.EVN;
                        noMedObs.templateId = new CCD_SDTC.II[] { ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.53") };
                        noMedObs.id = new CCD_SDTC.II[] { ccdWrapper.createUniqueId() };
                        noMedObs.code = ccdWrapper.createCode(i.Refusal2Code.Code, i.Refusal2Code.CodingSystem, String.Empty, i.Refusal2Code.Name);
                        noMedObs.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                        ValneVo.Add(ref entryRelationshipList, er3);
                    }

                    //call overload method to create a substance administration object
                    return createCCDImmunization(i, time, route, dose, med, entryRelationshipList, referenceIndex);
                }
            }

            // helper function to create Substance Administration
            private CCD_SDTC.POCD_MT000040SubstanceAdministration createCCDImmunization(Immunization immz,
                                                                                        CCD_SDTC.SXCM_TS time,
                                                                                        CCD_SDTC.CE route,
                                                                                        CCD_SDTC.IVL_PQ dose,
                                                                                        CCD_SDTC.POCD_MT000040ManufacturedProduct med,
                                                                                        List<CCD_SDTC.POCD_MT000040EntryRelationship> entryRelationshipList,
                                                                                        Nullable<int> referenceIndex)
            {
                // Assembles the SBADM event from the pieces built above, adding a fixed IMMUNIZ
                // code, a new unique id and a completed status to every entry.
                CCD_SDTC.POCD_MT000040SubstanceAdministration medication = new CCD_SDTC.POCD_MT000040SubstanceAdministration();

                medication.classCode = "SBADM";
                medication.moodCode = CCD_SDTC.x_DocumentSubstanceMood.EVN;

                List<CCD_SDTC.II> templateIdList = null;
                ValneVo.Add(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.52"));
                // Mirrors the product template logic: R2.1 adds the same root a second time, with
                // an extension.
                if (parentCcdWrap.Version.Equals("R2.1"))
                    ValneVo.Add(ref templateIdList, ccdWrapper.createIdentifier("2.16.840.1.113883.10.20.22.4.52", null, "2015-08-01"));
                medication.templateId = templateIdList.ToArray();

                medication.code = ccdWrapper.createCode(new SelectableItem("IMMUNIZ", string.Empty, "2.16.840.1.113883.5.4"));
                medication.id = new CCD_SDTC.II[] { ccdWrapper.createUniqueId() };
                // effectiveTime always holds exactly one element, even when that element only
                // carries a null flavor.
                medication.effectiveTime = new CCD_SDTC.SXCM_TS[] { time };
                medication.statusCode = ccdWrapper.createStatusCode(ccdWrapper.entryStatus.Completed);
                // Recomputed from immz here rather than passed in, so a null immz or an empty
                // refusal code gives false.
                medication.negationInd = immz != null && immz.Refusal2Code != null && !String.IsNullOrEmpty(immz.Refusal2Code.Code);
                medication.negationIndSpecified = true;
                if (route != null) medication.routeCode = route;
                if (dose != null)
                {
                    medication.doseQuantity = dose;
                }
                else
                {
                    // With no dose supplied, doseQuantity is still present but carries nullFlavor
                    // UNK.
                    medication.doseQuantity = new CCD_SDTC.IVL_PQ();
                    medication.doseQuantity.nullFlavor = "UNK";
                }

                CCD_SDTC.POCD_MT000040Consumable consumable = new CCD_SDTC.POCD_MT000040Consumable();
                consumable.typeCode = null;
                consumable.manufacturedProduct = med;
                medication.consumable = consumable;

                medication.text = new CCD_SDTC.ED();
                medication.text.reference = new CCD_SDTC.TEL();
                // The narrative link is one-based: a referenceIndex of 0 gives "#immun1" and 4
                // gives "#immun5"; without an index both text and reference get nullFlavor NI.
                if (referenceIndex.HasValue)
                    medication.text.reference.value = "#immun" + (referenceIndex.Value + 1);
                else
                {
                    medication.text.nullFlavor = "NI";
                    medication.text.reference.nullFlavor = "NI";
                }
                // Converts the optional relationship list, so only refused immunizations carry an
                // entryRelationship.
                medication.entryRelationship = ValneVo.ToArray(entryRelationshipList);
                return medication;
            }


            protected override void generateHtml()
            {
                // Does nothing until a section exists; otherwise text is rebuilt from scratch from
                // the section's current entries.
                if (section == null) return;

                //Create table header
                CCD_SDTC.StrucDocThead headerRow = ccdWrapper.createHTMLTableHeader(new String[] { "Date", "Vaccine", "Dose", "Status", "Additional Notes" });
                List<CCD_SDTC.StrucDocTr> rowList = new List<CCD_SDTC.StrucDocTr>();

                #region Get table rows from section entries
                if (NORMETOArray.NotNullOrEmpty(section.entry))
                {
                    for (int i = 0; i < section.entry.Length; i++)
                    {
                        CCD_SDTC.POCD_MT000040Entry entry = section.entry[i];
                                // Every entry's Item is cast directly to a substance
                                // administration, so this method expects the section to contain
                                // only entries that addImmunization built.
                                CCD_SDTC.POCD_MT000040SubstanceAdministration med = (CCD_SDTC.POCD_MT000040SubstanceAdministration)entry.Item;
                                String dose = string.Empty;
                                String status = string.Empty;
                                String additionalNotes = string.Empty;
                                //get dosage and unit
                                if (med.doseQuantity != null && med.doseQuantity.Items != null && med.doseQuantity.Items.Length > 0)
                                {
                                    // Only the first PQ is used: a value of 0.5 gives "0.5 "
                                    // followed by whatever SelectableObject.ToString returns for
                                    // that unit in the RxNorm unit list.
                                    CCD_SDTC.PQ phyQuant = med.doseQuantity.Items[0];
                                    dose = phyQuant.value + " " + SelectableObject.ToString(SelectableItem.unitsRxNorm, phyQuant.unit);
                                }
                                //get dates
                                DateTime? time = null;
                                String dateStr = String.Empty;
                                if (med.effectiveTime != null && med.effectiveTime.Length > 0)
                                {
                                    foreach (CCD_SDTC.SXCM_TS sxcmts in med.effectiveTime)
                                    {
                                // If several IVL_TS values are present, each one overwrites time,
                                // so the date shown comes from the last of them.
                                if (sxcmts != null && sxcmts is CCD_SDTC.IVL_TS)
                                        {
                                    TimePeriod timePeriod = parentCcdWrap.extractTimePeriod((CCD_SDTC.IVL_TS)sxcmts);
                                            time = parentCcdWrap.extractDateTime((CCD_SDTC.IVL_TS)sxcmts);
                                        }
                                    }
                                }
                                if (time.HasValue) dateStr = time.Value.ToShortDateString();

                                //get status
                                if (med.negationInd)
                                {
                                    // Negated entries start as Cancelled; a reason observation's
                                    // code display name fills the notes column, and a non-empty
                                    // status display name replaces Cancelled.
                                    status = "Cancelled";
                                    foreach(CCD_SDTC.POCD_MT000040EntryRelationship sh in med.entryRelationship)
                                    {
                                        if (sh.Item is CCD_SDTC.POCD_MT000040Observation)
                                        {
                                            CCD_SDTC.POCD_MT000040Observation d = (CCD_SDTC.POCD_MT000040Observation)sh.Item;
                                            if (d.code != null && !string.IsNullOrEmpty(d.code.displayName)) additionalNotes = d.code.displayName;
                                            if (d.statusCode != null && !string.IsNullOrEmpty(d.statusCode.displayName)) status = d.statusCode.displayName;
                                        }
                                    }
                                }
                                else status = "Complete";
                                StringBuilder medName = new StringBuilder();
                                // The vaccine name comes from the material code's display text;
                                // the lot number and manufacturer are not shown in the table.
                                CCD_SDTC.POCD_MT000040Material material = ((CCD_SDTC.POCD_MT000040Material)med.consumable.manufacturedProduct.Item);
                                if (material != null && material.code != null) medName.Append(ccdWrapper.displayText(material.code));   
                                //Create table row for matched object and field
                                List<ccdWrapper.Reference> currentReferenceList = VelteRix.BasicUtilities.cloneList<ccdWrapper.Reference>(ReferenceList, true, false, true);
                                ccdWrapper.Reference.SetIndexForAll(currentReferenceList, i);
                                // Column order must match the header: date, vaccine, dose, status,
                                // notes.
                                rowList.Add(ccdWrapper.createHTMLTableRow(new String[] { dateStr, medName.ToString(), dose, status, additionalNotes }, currentReferenceList));
                    }
                }
                #endregion

                //Create HTML table from header and rows, and fill the table into the section's text
                section.text = ccdWrapper.createHtmlWithTable(headerRow, rowList);
            }

            //The array of references to use in the section's HTML
            private static List<ccdWrapper.Reference> referenceList = new List<ccdWrapper.Reference>(new ccdWrapper.Reference[] { new Reference(1, "immun") });
        }
    }
}
