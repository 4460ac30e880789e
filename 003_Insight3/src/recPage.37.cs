/*
 * Moves the record page to the place an HL7 prompt points at, either by focusing the prompted
 * field's control or by selecting a tab. A medical-record prompt is resolved to a field id and
 * looked up in the page's fid-sorted wrapper list; if that fails, the field container shared
 * through mcExpando gives the tabs the field sits on, and each is selected before the lookup is
 * repeated. Prompts without a direct fid either select the first drug tab from the medical-record
 * template or build a list of candidate chief-complaint fields that goes through the same lookup.
 * When a field was targeted but no control turns up, a warning box with the field info is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Linq;

using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.eyecarrot;
using normeto.opti.codesafe;

namespace Insight3
{
	public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage
	{
        /// <summary>
        /// Returns quietly for a null prompt, a page with no tabs, or any info type other than
        /// MedicalRecord.
        /// </summary>
        public void goToHl7PromptLocation(normeto.libs.HL7Prompt prompt)
        {
            if (prompt == null || tabControl1 == null || tabControl1.TabPages == null || tabControl1.TabPages.Count < 1)
                return;
            if (prompt.infoType.Equals(HL7Prompt.InfoType.MedicalRecord))
            {
                // controlByFid marks that a specific field was wanted, so a failed search ends in
                // the warning rather than silently.
                bool controlByFid = false;
                FieldWrapper fieldWrapSearchFid = null;
                FieldWrapper fieldWrap = null;
                // A non-null fid means the prompted field maps to exactly one known field id; null
                // sends the prompt to the subtype and chief-complaint handling below.
                int? fid = HL7Prompt.getFidForField(prompt.field);
                if(fid != null)
                {
                    controlByFid = true;
                    fieldWrapSearchFid = new FieldWrapper(new normeto.libs.Field(fid.Value));
                    // Looks up the wrapper whose fid compares equal under the fid comparer; the
                    // probe wrapper is reused below for the same search after tab switches.
                    fieldWrap = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(fieldWrapSearchFid, this.fieldWrapFidSortedList, FieldWrapper.GetFidComparer());
                    // No wrapper found, so the shared container is consulted for the tabs where
                    // this fid is placed.
                    if (fieldWrap == null && this.mcExpando != null && ((MedCompExpando)this.mcExpando).container != null)
                    {
                        FieldContainer fieldContainer = null;
                        // The container list is guarded by its LockObj; the lock is held only for
                        // the lookup and released before any tab is switched.
                        lock (((MedCompExpando)this.mcExpando).container.LockObj)
                        {
                            if (ValneVo.NotNullOrEmpty(((MedCompExpando)this.mcExpando).container.List))
                                fieldContainer = ((MedCompExpando)this.mcExpando).container.List.Where(c => c.fid == fid).FirstOrDefault();
                        }
                        if (fieldContainer != null && ValneVo.NotNullOrEmpty(fieldContainer.pages))
                        {
                            foreach (FieldPage fieldPage in fieldContainer.pages)
                            {
                                // Page numbers outside the current tab range are skipped, e.g.
                                // pages {5, 1} with three tabs tries only tab 1.
                                if (fieldPage.page < 0 || fieldPage.page >= this.tabControl1.TabPages.Count)
                                    continue;
                                // The selection is visible to the user, and if no page yields a
                                // control the last valid page tried stays selected.
                                this.tabControl1.SelectedIndex = fieldPage.page;
                                // The same fid search is repeated after each tab switch, and a
                                // wrapper without a control counts as not found.
                                FieldWrapper pageFieldWrap = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(fieldWrapSearchFid, this.fieldWrapFidSortedList, FieldWrapper.GetFidComparer());
                                if (pageFieldWrap == null || pageFieldWrap.ctrl == null)
                                    continue;
                                fieldWrap = pageFieldWrap;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    List<normeto.libs.Field> fields = null;
                    // Field-subtype prompts only select a tab and always return here, without
                    // focusing a control or showing the warning.
                    if(prompt.subInfoType.Equals(HL7Prompt.SubInfoType.Field))
                    {
                        if (this.tabControl1.TabPages == null || tabControl1.TabPages.Count < 1)
                            return;
                        normeto.libs.DataBean.MedRecSettings medRecSettings = normeto.libs.NORMETOAdmin.Admin.AppDataCont.getMedRecSettings(false, false);
                        if(medRecSettings == null || medRecSettings.medRecTemplate == null || !ValneVo.NotNullOrEmpty(medRecSettings.medRecTemplate.names))
                            return;
                        TabPage pageControl = null;
                        for (int p = 0; p < medRecSettings.medRecTemplate.names.Count; p++)
                        {
                            RecTabPage recPage = medRecSettings.medRecTemplate.names[p];
                            // Only template pages flagged as drug pages with a non-negative index
                            // are considered, in template order.
                            if (!recPage.drug || recPage.index < 0)
                                continue;
                            for (int i = 0; i < this.tabControl1.TabPages.Count; i++)
                            {
                                TabPage page = this.tabControl1.TabPages[i];
                                // A tab matches a template page by either its control Name or its
                                // displayed Text.
                                if (page.Name.Equals(recPage.name) || page.Text.Equals(recPage.name))
                                {
                                    pageControl = page;
                                    break;
                                }
                            }
                            // The first template page that has a matching tab wins, so later drug
                            // pages are never selected.
                            if (pageControl != null)
                                break;
                        }
                        if (pageControl != null)
                            this.tabControl1.SelectedTab = pageControl;
                        return;
                    }
                    if (prompt.field.Equals(HL7Prompt.Field.ChiefComplaint))
                    {
                        // A chief-complaint target counts as a required field even though no fid
                        // exists, so the warning omits the FID line.
                        controlByFid = true;
                        bool useChiefComplTBs = false;
                        if (ValneVo.NotNullOrEmpty(prompt.serviceWrapList))
                        {
                            foreach (HL7PromptServiceWrapper serviceWrap in prompt.serviceWrapList)
                            {
                                if (serviceWrap.hl7Service == null || String.IsNullOrEmpty(serviceWrap.hl7Service.xml))
                                    continue;
                                string xmlSaved = CNIcomponent.getStrFromXML(serviceWrap.hl7Service.xml, "Settings");
                                if (String.IsNullOrEmpty(xmlSaved))
                                    continue;
                                // The first service whose saved settings turn on
                                // UseChiefComplaintTBs ends the loop; services with empty xml or
                                // settings are skipped.
                                useChiefComplTBs = CNIcomponent.getBoolFromXML(xmlSaved, "UseChiefComplaintTBs");
                                if (useChiefComplTBs)
                                    break;
                            }
                        }

                        normeto.libs.DataBean.MedRecSettings medRecSettings = normeto.libs.NORMETOAdmin.Admin.AppDataCont.getMedRecSettings(false, false);
                        normeto.libs.Field fieldSearch = new normeto.libs.Field();
                        if (useChiefComplTBs)
                        {
                            List<string> searchedStrList = normeto.libs.Field.getChiefComplaintSearchTextList();
                            foreach (string searched in searchedStrList)
                            {
                                fieldSearch.text = searched;
                                // Fields whose text matches any search string are added to fields,
                                // ordered with the fid comparer.
                                ValneVo.InsertListIntoSortedList(ref fields, ValneVo.SearchList_GetAllMatching<normeto.libs.Field>(fieldSearch, medRecSettings.fieldListTextSorted, normeto.libs.Field.CompareText()), normeto.libs.Field.CompareFid());
                            }
                            foreach (string searched in searchedStrList)
                            {
                                // The same search strings are matched against field descriptions,
                                // so a field can be found by text or by description.
                                fieldSearch.desc = searched;
                                ValneVo.InsertListIntoSortedList(ref fields, ValneVo.SearchList_GetAllMatching<normeto.libs.Field>(fieldSearch, medRecSettings.fieldListDescSorted, normeto.libs.Field.CompareDesc()), normeto.libs.Field.CompareFid());
                            }
                            // The type search below runs against fields with the type comparer, so
                            // the list is reordered by type first.
                            ValneVo.Sort(ref fields, normeto.libs.Field.CompareType());
                            List<normeto.libs.Field> combinedFields = null;
                            // Keeps only candidates whose type is a text-box type, gathered back
                            // into fid order in combinedFields.
                            List<normeto.libs.Field.FieldType> fieldTypeValidList = normeto.libs.Field.getFieldTypeTextBoxList();
                            foreach (normeto.libs.Field.FieldType fieldType in fieldTypeValidList)
                            {
                                fieldSearch.type = fieldType;
                                ValneVo.InsertListIntoSortedList(ref combinedFields, ValneVo.SearchList_GetAllMatching<normeto.libs.Field>(fieldSearch, fields, normeto.libs.Field.CompareType()), normeto.libs.Field.CompareFid());
                            }
                            // If no candidate has a text-box type, combinedFields stays empty and
                            // the type-based fallback below runs.
                            fields = combinedFields;
                        }
                        // Fallback when text-box matching is off or found nothing: every field of
                        // a chief-complaint type from the type-sorted settings list becomes a
                        // candidate.
                        if (!ValneVo.NotNullOrEmpty(fields))
                        {
                            List<normeto.libs.Field.FieldType> fieldTypeValidList = normeto.libs.Field.getFieldTypeChiefComplaintList();
                            foreach (normeto.libs.Field.FieldType fieldType in fieldTypeValidList)
                            {
                                fieldSearch.type = fieldType;
                                ValneVo.InsertListIntoSortedList(ref fields, ValneVo.SearchList_GetAllMatching<normeto.libs.Field>(fieldSearch, medRecSettings.fieldListTypeSorted, normeto.libs.Field.CompareType()), normeto.libs.Field.CompareFid());
                            }
                        }
                    }
                    // Candidates are tried in list order, each using the same direct lookup and
                    // container tab search as the fid path above.
                    if (ValneVo.NotNullOrEmpty(fields))
                    {
                        foreach (normeto.libs.Field fieldVar in fields)
                        {
                            fieldWrapSearchFid = new FieldWrapper(new normeto.libs.Field(fieldVar.fid));
                            fieldWrap = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(fieldWrapSearchFid, this.fieldWrapFidSortedList, FieldWrapper.GetFidComparer());
                            if (fieldWrap == null && this.mcExpando != null && ((MedCompExpando)this.mcExpando).container != null)
                            {
                                FieldContainer fieldContainer = null;
                                lock (((MedCompExpando)this.mcExpando).container.LockObj)
                                {
                                    if (ValneVo.NotNullOrEmpty(((MedCompExpando)this.mcExpando).container.List))
                                        fieldContainer = ((MedCompExpando)this.mcExpando).container.List.Where(c => c.fid == fieldVar.fid).FirstOrDefault();
                                }
                                if (fieldContainer != null && ValneVo.NotNullOrEmpty(fieldContainer.pages))
                                {
                                    foreach (FieldPage fieldPage in fieldContainer.pages)
                                    {
                                        if (fieldPage.page < 0 || fieldPage.page >= this.tabControl1.TabPages.Count)
                                            continue;
                                        this.tabControl1.SelectedIndex = fieldPage.page;
                                        FieldWrapper pageFieldWrap = ValneVo.SearchList_GetFirstMatching<FieldWrapper>(fieldWrapSearchFid, this.fieldWrapFidSortedList, FieldWrapper.GetFidComparer());
                                        if (pageFieldWrap == null || pageFieldWrap.ctrl == null)
                                            continue;
                                        fieldWrap = pageFieldWrap;
                                        break;
                                    }
                                }
                            }
                            // Stops at the first candidate that produced a wrapper; otherwise
                            // fieldWrap stays null after the last one.
                            if (fieldWrap != null)
                                break;
                        }
                    }
                }
                // A found wrapper gets focus; when nothing was found and no specific field was
                // wanted, the method ends with no message.
                if (fieldWrap != null)
                    normeto.libs.NORMETOControl.focusOnControl(fieldWrap.ctrl);
                else if (controlByFid)
                {
                    // Builds the multi-line warning text naming the missing field for the user.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("The current medical record template is missing a required field.").Append(System.Environment.NewLine);
                    sb.Append("It is recommended that you contact GarteLix support to correct this issue.").Append(System.Environment.NewLine);
                    sb.Append("If you feel comfortable editing medical record templates, you can add the field yourself.").Append(System.Environment.NewLine);
                    sb.Append(System.Environment.NewLine);
                    sb.Append("--------Field Info--------").Append(System.Environment.NewLine);
                    // The FID line appears only on the direct-fid path; chief-complaint warnings
                    // carry just the field type description.
                    if (fid != null)
                        sb.Append("FID: ").Append(fid.Value.ToString()).Append(System.Environment.NewLine);
                    sb.Append("Field Type: ").Append(normeto.opti.utilities.MeldeVo.GetEnumDescription(prompt.field)).Append(System.Environment.NewLine);
                    normeto.opti.utilities.CustomMessageBox.ShowBox("Warning", sb.ToString());
                }
            }
        }
    }
}
