/*
 * Builds read-only tab pages that show a stored record laid out by an older template, merges
 * indexed XML value lists, adds history buttons to a panel and lays them out in a grid, opens the
 * formulary form for a medication order, pushes field info to list and numeric controls, and
 * writes a view entry to the audit log. The old-record path reads saved tab names from the record
 * XML and matches them against the template's tab pages. It then creates controls through
 * addField, fills their values and locks them for editing. The history buttons share the contM
 * menu array with panel3, so each button's menu sits at the same index as the button in the panel.
 * Field info reaches controls through the wrappers held in fieldWrapTypeSortedList, which must
 * already be filled by earlier field creation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using static normeto.word.ExportToWord;
using Google.Authenticator;
using normeto.libs;
using normeto.opti.utilities;
using NORMETO_Interface;
using Callaren;

namespace Insight3 {
    public partial class recPage : Callaren.mainPage_win, I_AuditLog_Control, IRecPage {
        #region Methods: Non-Public
        /// <summary>adds read-only tab pages showing <paramref name="mc"/> as laid out in <paramref name="template"/></summary>
        private void addOldFields(MedRecTemplate template, TabControl tabcontrol2, MedComp mc, List<RecTabPage> lrtp) {
            // The saved tab names come from the "sts" block of the record XML: "numst" gives the
            // count and the names sit under "st0", "st1" and so on; when the count is 0,
            // oldTabNames stays null.
            string strTabs = CNIcomponent.getStrFromXML(mc.xml, "sts");
            int numTabs = CNIcomponent.getIntFromXML(strTabs, "numst");
            List<string> oldTabNames = null;
            RecTabPage rtpNew = null;
            // InsertIntoSortedList takes the list by ref so it can create it on the first insert;
            // the result is a sorted list of the tab names the record was saved with.
            for (int n = 0; n < numTabs; n++) {
                // original template tab name
                ValneVo.InsertIntoSortedList(ref oldTabNames, CNIcomponent.getStrFromXML(strTabs, "st" + n), NORMETOString.CompareNormal());
            }
            // The lookup tables are fetched once here and handed to every addField call below
            // rather than being reloaded per field.
            string[][] diagCodeF9s = getDiagCodesF9s();
            string[][] billingF9s = getBillingF9s();
            object[][] drugF9s = getDrugF9s();
            string[][] allergyF9s = getAllergyF9s();
            TabPage tabTemp = null;
            FieldPage[] oldFp = template.FieldPageArray;
            Field[] oldF = template.FieldArray;
            F9s[] oldF9s = template.F9sArray;
            RecTabPage[] rtpArray = template.RecTabPageArray;
            List<string> newTabNames = null;
            // Each template tab page j becomes at most one read-only TabPage, and field placements
            // are matched to it by their page index j.
            for (int j = 0; j < rtpArray.Length; j++) {
                // come up with list of fields to show on this tab, and see if tab exists
                string oldTabName = ValneVo.SearchList_GetFirstMatching(rtpArray[j].name, oldTabNames, NORMETOString.CompareNormal());
                ValneVo.InsertIntoSortedList(ref newTabNames, oldTabName, NORMETOString.CompareNormal());
                // A pres tab is always skipped; any other non-summary tab is shown only when the
                // record has a saved tab of that name, while a summary tab is shown even without
                // one.
                if (rtpArray[j].pres || (!rtpArray[j].summaryTab && string.IsNullOrEmpty(oldTabName))) {
                    continue;
                }
                // The new RecTabPage is added to the caller's list with save set, so the caller
                // receives one entry per page actually built.
                rtpNew = new RecTabPage(false, false, false, rtpArray[j].drug, rtpArray[j].sc_name, rtpArray[j].name, rtpArray[j].backColor, false);
                rtpNew.save = true;
                lrtp.Add(rtpNew);
                tabTemp = new TabPage(rtpArray[j].sc_name);
                // The tab's Tag carries the record start date as MM/dd/yyyy text.
                tabTemp.Tag = NORMETOAdmin.displayDate(mc.startDateTime, "MM/dd/yyyy");
                tabTemp.AutoScroll = true;
                int tabIndex = 0;
                // A drug tab, when the company uses the new drug RX, gets a single drug RX list
                // control under fid -5 instead of its template fields; the template's fid -5 field
                // is used only if it has the drugrx type, otherwise a default "Drug RX" field is
                // made.
                if (rtpNew.drug && company.useNewDrugRX) {
                    Field tempField = getField(oldF, -5);
                    if (tempField == null || !tempField.type.Equals(Field.FieldType.drugrx)) {
                        tempField = new Field(-5, true, (int) Field.FieldType.drugrx, 0, 0, "Drug RX", false);
                    }
                    ++tabIndex;
                    // The returned control is cast to CNIMedList so the account id can be set on
                    // it; the read-only flag passed is readOnly && readOnlyNum == 0.
                    CNIMedList mlTemp = (CNIMedList) (Control) addField(admin, tempField, new FieldPage(j, -5, 0, 0, 0, 0, 750, 0, 0, 0, (Font) null, (Font) null, 0, 0),
                        tabTemp, false, null, tabIndex, true, false, BorderStyle.None, null, null, null, null, null, null, null, null, null, null, null, new EventHandler(updateProblemList), null, null,
                        null, null, readOnly && readOnlyNum == 0, ref fieldWrapFidSortedList, ref fieldWrapTypeSortedList, null, 0, true, null);
                    mlTemp.AcctID = acctid;
                } else {
                    // Otherwise every field placement whose page equals j is considered, in array
                    // order, which also sets the tab order.
                    for (int i = 0; i < oldFp.Length; i++) {
                        try {
                            FieldPage fp = oldFp[i];
                            if (fp.page == j) {
                                // if new page contains same tab
                                Field tempField = getField(oldF, fp.fid);
                                // if filter for filled fields only
                                if (loadonlyFilledFields && !(mc.xml.Contains("<" + fp.fid.ToString() + ">")
                                        || tempField.type == Field.FieldType.billCode || tempField.type == Field.FieldType.code || tempField.type == Field.FieldType.textBoxCustom))
                                    continue;
                                // Placements with no matching field definition, or with a hidden
                                // field, add no control.
                                if (tempField != null && tempField.visible) {
                                    BorderStyle theBorder = BorderStyle.Fixed3D;
                                    // The recPage_hidebox setting removes the 3D border from every
                                    // field control on the page.
                                    if (Utilities.recPage_hidebox) {
                                        theBorder = BorderStyle.None;
                                    }
                                    // tabIndex starts at 0 and is raised before each added
                                    // control, so the first control gets tab index 1.
                                    ++tabIndex;
                                    Control ctrTemp = addField(admin, tempField, fp, tabTemp,
                                        rtpNew.show_old, getF9s(oldF9s, fp.fid), tabIndex, true, false, theBorder, null, null, diagCodeF9s, null, billingF9s, null, drugF9s, allergyF9s, null,
                                        null, null, new EventHandler(updateProblemList), null, null, null, null, readOnly && readOnlyNum == 0, ref fieldWrapFidSortedList, ref fieldWrapTypeSortedList, null, 0, true, null);
                                }
                            }
                        } catch (Exception e) {
                            // A failure on one field is logged and the loop moves on to the next
                            // placement, so the rest of the tab is still built.
                            Logger.WriteError(e);
                        }
                    }
                }
                // The order matters: controls must exist before the record's text values are
                // written into them, z-order is then set from the placements, and the addendum is
                // appended before the page joins the form's tabControl2.
                addTextValuesToOldPage(mc, tabTemp, template.getFields().ToArray());
                SetZIndex(oldFp, tabTemp, j);
                addAddendum(tabTemp, rtpArray[j].name, mc);
                tabControl2.TabPages.Add(tabTemp);
                Control.ControlCollection controlArray = tabTemp.Controls;
                // Only direct children of the tab page are visited: group boxes go to the back,
                // buttons come to the front and are disabled, checkboxes are disabled, and text
                // boxes, grids and the custom record controls are switched to ReadOnly.
                for (int i = 0; i < controlArray.Count; i++) {
                    Control c = controlArray[i];
                    if (c is GroupBox) {
                        c.SendToBack();
                    } else if (c is Button) {
                        c.BringToFront();
                        c.Enabled = false;
                    } else if (c is TextBox) {
                        ((TextBox) c).ReadOnly = true;
                    } else if (c is DataGridView) {
                        ((DataGridView) c).ReadOnly = true;
                    } else if (c is BillingGridControl) {
                        BillingGridControl bgc = (BillingGridControl) c;
                        bgc.ReadOnly = true;
                    } else if (c is CodeUserCtrl) {
                        CodeUserCtrl dpc = (CodeUserCtrl) c;
                        dpc.ReadOnly = true;
                    } else if (c is ParticipantCtrl) {
                        ParticipantCtrl dpc = (ParticipantCtrl) c;
                        dpc.ReadOnly = true;
                    } else if (c is CareTeamCtrl) {
                        CareTeamCtrl dpc = (CareTeamCtrl) c;
                        dpc.ReadOnly = true;
                    } else if (c is System.Windows.Forms.CheckBox) {
                        c.Enabled = false;
                    } else if (c is ProcedureCtrl) {
                        ProcedureCtrl pc = (ProcedureCtrl) c;
                        pc.ReadOnly = true;
                    } else if (c is InterventionCtrl) {
                        InterventionCtrl ic = (InterventionCtrl) c;
                        ic.ReadOnly = true;
                    } else if (c is DiagnosticStudyCtrl) {
                        DiagnosticStudyCtrl tc = (DiagnosticStudyCtrl) c;
                        tc.ReadOnly = true;
                    } else if (c is VitalSignCtrl) {
                        VitalSignCtrl vc = (VitalSignCtrl) c;
                        vc.ReadOnly = true;
                    } else if (c is SmokingStatusCtrl) {
                        SmokingStatusCtrl ssc = (SmokingStatusCtrl) c;
                        ssc.ReadOnly = true;
                    } else if (c is ImplantableDeviceCtrl) {
                        ImplantableDeviceCtrl dc = (ImplantableDeviceCtrl) c;
                        dc.ReadOnly = true;
                    } else if (c is DeviceCtrl) {
                        DeviceCtrl dc = (DeviceCtrl) c;
                        dc.ReadOnly = true;
                    }
                }
            }
            // Each saved tab name that no template tab matched is logged as a warning with the
            // template id, since its contents were not shown.
            if (ValneVo.NotNullOrEmpty(oldTabNames)) {
                foreach (string otn in oldTabNames) {
                    if (ValneVo.SearchList_GetFirstMatching(otn, newTabNames, NORMETOString.CompareNormal()) == null) {
                        Logger.Write(LoggingLevel.warn, "Old tab " + otn + " not found in old template " + template.templateid, true, false);
                    }
                }
            }
        }

        /// <summary>adds <paramref name="add"/> to <paramref name="old"/></summary>
        /// <param name="old">original xml</param>
        /// <param name="add">xml to be added to <paramref name="old"/></param>
        /// <returns>xml combing</returns>
        private string addRslipVal(string old,
            string add) {
            // An empty or null old value returns add as is, even when add is also null or empty.
            if (old == null || string.Equals(old, "")) {
                return add;
            }
            if (add == null || string.Equals(add, "")) {
                return old;
            }
            // Both inputs are split into their values, and the result is the old values in order
            // followed by each added value not already in old. Duplicates within add itself are
            // not checked against each other. For example, old [a, b] plus add [b, c] gives [a, b,
            // c].
            string[] xmls = getDatFromXML(old);
            string[] xmls1 = getDatFromXML(add);
            List<string> all_xmls = new List<string>(xmls);
            for (int i = 0; i < xmls1.Length; i++) {
                bool foo = false;
                for (int j = 0; j < xmls.Length; j++) {
                    if (string.Equals(xmls1[i], xmls[j])) {
                        foo = true;
                        break;
                    }
                }
                if (!foo) {
                    all_xmls.Add(xmls1[i]);
                }
            }
            // Each value is wrapped again with its position as the tag, so the merged list is
            // re-indexed from 0 (for [a, b, c], tags 0, 1 and 2).
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < all_xmls.Count; i++) {
                sb.Append(CNIcomponent.makexml(all_xmls[i], i.ToString()));
            }
            return sb.ToString();
        }

        #endregion
        
        #region Event Handlers: New Patient
        /// <summary>adds a button with right click menu with option to see history</summary>
        /// <param name="buttonText">label for new button</param>
        private void addHistoryButton(string buttonText) {
            // 146798 - history buttons on the recpage
            ContextMenu temp = new ContextMenu();
            // The context menu's Tag holds the button text, which identifies the history entry;
            // the click goes to bottomCM_click.
            Button newButton = new Button();
            temp.Tag = buttonText;
            newButton.Text = buttonText;
            newButton.ContextMenu = temp;
            newButton.Font = new Font("Arial", 8.0f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
            newButton.Click += new EventHandler(bottomCM_click);
            panel3.Controls.Add(newButton);
            Control.ControlCollection panelArray = panel3.Controls;
            // count includes the button just added, so count - 1 is its index among panel3's
            // controls.
            int count = panelArray.Count;
            int height1 = 15;
            int height2 = 20;
            int width2 = 110;
            int width3 = 18;
            int locY = 5;
            // While count is within names.Length, only the new button is placed. Width is the
            // panel width divided by names.Length, capped at 110; below 18 it is forced to 18 with
            // height 15 and top 3. For example, a 440-wide panel with 8 names gives width 55, 8
            // per row, and the third button goes to x 110, y 5.
            if (count <= names.Length) {
                contM[count - 1] = temp;
                int width = ((panel3.Width / names.Length) <= width2) ? panel3.Width / names.Length : width2;
                int height = height2;
                if (width < width3) {
                    width = width3;
                    height = height1;
                    locY = 3;
                }
                // The division is done in integers before 0.5 is added, so the cast gives the
                // plain quotient: the number of buttons per row.
                int divide = (int) (panel3.Width / width + 0.5);
                newButton.Location = new Point(((count - 1)%divide)*width, height*((count - 1)/divide) + locY);
                newButton.Size = new Size(width, height);
            } else {
                // Past names.Length, contM is copied into an array one longer with the new menu at
                // the end, keeping menu index equal to button index.
                int numButton = contM.Length + 1;
                ContextMenu[] array = new ContextMenu[numButton];
                for (int i = 0; i < (contM.Length); i++) {
                    array[i] = contM[i];
                }
                array[contM.Length] = temp;
                contM = array;
                int width, height;
                // Width now comes from the total button count, and every button in the panel is
                // moved and resized; for a 440-wide panel and 10 buttons, width is 44.
                width = ((panel3.Width / count) <= width2) ? panel3.Width / count : width2;
                height = height2;
                if (width < width3) {
                    width = width3;
                    height = height1;
                    locY = 3;
                }
                // Buttons per row are computed from the 18-pixel minimum rather than the chosen
                // width; for a 440-wide panel that is 24 per row, so the ten 44-wide buttons share
                // one row.
                int divide = panel3.Width / width3;
                for (int n = 0; n < count; n++) {
                    Control ctr = panelArray[n];
                    ctr.Location = new Point((n%divide)*width, height*(n/divide) + locY);
                    ctr.Size = new Size(width, height);
                }
            }
        }

        private void addMedicationOrderToField(object o, EventArgs e) {
            // A Button sender supplies the drug number through its Tag, which must hold integer
            // text or int.Parse throws; any other sender, including null, uses drug 0.
            if (o == null || !(o is System.Windows.Forms.Button)) {
                drugnum = 0;
            } else {
                drugnum = int.Parse(((System.Windows.Forms.Button) o).Tag.ToString());
            }
            // When drug_med_xml holds an entry "drugf" plus the number, the formulary form opens
            // on that deserialized order; otherwise it opens a new order for editDate. Either way
            // updateMedication is called back with the same drugnum.
            string temp = CNIcomponent.getStrFromXML(drug_med_xml, "drugf" + drugnum.ToString());
            if (temp != null) {
                new recPage_formulary(medicationOrderWrappper.Deserialize<MedicationOrder>(temp), new EventHandler(updateMedication), drugnum);
            } else {
                new recPage_formulary(editDate, new EventHandler(updateMedication), drugnum);
            }
        }
        #endregion

        #region Event Handlers: MedComp, UpdateFields
        /// <summary>loads the values of <paramref name="mcFiColl"/> into the <see cref="cni.libs.NORMETOListTextBox"/> and <see cref="cni.libs.NORMETONumericUpDown"/> controls by matching their <see cref="cni.libs.MedComp_FieldInfo.fid"/> field</summary>
        /// <param name="mcFiColl">a <see cref="cni.libs.MedComp_FieldInfo_Collection"/> object to gather fid legal values</param>
        private void setMedCompFieldInfoToControls(MedComp_FieldInfo_Collection mcFiColl) {
            // A null collection leaves all controls untouched.
            if (mcFiColl == null) return;
            Field myField = null; // to hold temporary field
            FieldWrapper myFieldWrapper = null; // to hold temporary fieldWrapper
            List<FieldWrapper> fieldWrapResultList = null;
            List<FieldWrapper> fieldWrapTempList = null;
            // get all the fieldWrappers with ValneVo
            myField = new Field();
            myField.type = Field.FieldType.textBox1line;
            myFieldWrapper = new FieldWrapper(myField);
            fieldWrapTempList = ValneVo.SearchList_GetAllMatching(myFieldWrapper, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
            ValneVo.InsertListIntoSortedList(ref fieldWrapResultList, fieldWrapTempList, FieldWrapper.GetFidComparer(), true);
            // get all the fieldWrappers with CNIListSort
            myField = new Field();
            myField.type = Field.FieldType.dropdownlist;
            myFieldWrapper = new FieldWrapper(myField);
            fieldWrapTempList = ValneVo.SearchList_GetAllMatching(myFieldWrapper, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
            ValneVo.InsertListIntoSortedList(ref fieldWrapResultList, fieldWrapTempList, FieldWrapper.GetFidComparer(), true);
            // get all the fieldWrappers with CNINumeric
            myField = new Field();
            myField.type = Field.FieldType.numeric;
            myFieldWrapper = new FieldWrapper(myField);
            fieldWrapTempList = ValneVo.SearchList_GetAllMatching(myFieldWrapper, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
            ValneVo.InsertListIntoSortedList(ref fieldWrapResultList, fieldWrapTempList, FieldWrapper.GetFidComparer(), true);
            // get all the fieldWrappers with nav
            myField = new Field();
            myField.type = Field.FieldType.textBox2line;
            myFieldWrapper = new FieldWrapper(myField);
            fieldWrapTempList = ValneVo.SearchList_GetAllMatching(myFieldWrapper, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
            ValneVo.InsertListIntoSortedList(ref fieldWrapResultList, fieldWrapTempList, FieldWrapper.GetFidComparer(), true);
            // get all the fieldWrappers with DXF
            myField = new Field();
            myField.type = Field.FieldType.textBox4line;
            myFieldWrapper = new FieldWrapper(myField);
            fieldWrapTempList = ValneVo.SearchList_GetAllMatching(myFieldWrapper, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
            ValneVo.InsertListIntoSortedList(ref fieldWrapResultList, fieldWrapTempList, FieldWrapper.GetFidComparer(), true);
            // get all the fieldWrappers with cpc
            myField = new Field();
            myField.type = Field.FieldType.textBoxCustom;
            myFieldWrapper = new FieldWrapper(myField);
            fieldWrapTempList = ValneVo.SearchList_GetAllMatching(myFieldWrapper, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
            ValneVo.InsertListIntoSortedList(ref fieldWrapResultList, fieldWrapTempList, FieldWrapper.GetFidComparer(), true);
            // get all the fieldWrappers with device
            myField = new Field();
            myField.type = Field.FieldType.deviceGrid;
            myFieldWrapper = new FieldWrapper(myField);
            fieldWrapTempList = ValneVo.SearchList_GetAllMatching(myFieldWrapper, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
            ValneVo.InsertListIntoSortedList(ref fieldWrapResultList, fieldWrapTempList, FieldWrapper.GetFidComparer(), true);
            // get all the fieldWrappers with header
            myField = new Field();
            myField.type = Field.FieldType.label;
            myFieldWrapper = new FieldWrapper(myField);
            fieldWrapTempList = ValneVo.SearchList_GetAllMatching(myFieldWrapper, fieldWrapTypeSortedList, FieldWrapper.GetTypeComparer());
            ValneVo.InsertListIntoSortedList(ref fieldWrapResultList, fieldWrapTempList, FieldWrapper.GetFidComparer(), true);
            // Only NORMETOListTextBox and NORMETONumericUpDown controls take the field info, and other
            // controls gathered above are passed over. Wrappers with no control are skipped.
            if (ValneVo.NotNullOrEmpty(fieldWrapResultList)) {
                foreach (FieldWrapper fw in fieldWrapResultList) {
                    if (fw.ctrl == null) continue;
                    if (fw.ctrl is NORMETOListTextBox) {
                        NORMETOListTextBox clt = (NORMETOListTextBox) fw.ctrl;
                        // The control gets the field info whose fid matches the wrapper's field.
                        clt.setMcFi(MedComp_FieldInfo_Collection.getMcFiForFid(mcFiColl, fw.field.fid));
                    } else if (fw.ctrl is NORMETONumericUpDown) {
                        NORMETONumericUpDown nud = (NORMETONumericUpDown) fw.ctrl;
                        nud.setMcFi(MedComp_FieldInfo_Collection.getMcFiForFid(mcFiColl, fw.field.fid));
                    }
                }
            }
        }
        #endregion
        
        #region Methods: New Auditlog
        /// <summary>writes a display entry to the audit log for the fields of <paramref name="mc"/></summary>
        /// <param name="mc">the mc whose start time is logged</param>
        /// <param name="numArray">fids of the fields being displayed</param>
        /// <param name="medRecSettings">the medrecsettings is being used</param>
        public void addTextNewAuditLog(MedComp mc, int[] numArray, normeto.libs.DataBean.MedRecSettings medRecSettings) {
            // The fids are mapped to Field objects through the settings' fid-sorted field list.
            List<Field> w = MedComp.getFieldsForFids(NORMETOArray.ToList(numArray, false), medRecSettings.fieldListFidSorted);
            // The entry names the current account and the record start time, with the MedComp data
            // type.
            AuditLog_RecordAction ualog = new AuditLog_RecordAction(acctid, null, false, null, mc.startDateTime, "mcs", 0, NORMETOAdmin.DataType.MedComp);
            // The sub data types come from the fields and the !readOnly flag; the out argument
            // fills the entry's dataTypeList in the same call.
            ualog.subDataTypeList = MedComp.getSubDataTypeListForFids(!readOnly, w, null, out ualog.dataTypeList);
            AuditLog_RecordAction.AddWrapper addWrapper = new AuditLog_RecordAction.AddWrapper(ualog);
            // The entry is recorded as a View action with the text "Displaying".
            AuditLog_RecordAction.convertAndAdd2(addWrapper, NORMETOAdmin.DataActionType.View, "Displaying", null);
        }
        #endregion
    }
}
