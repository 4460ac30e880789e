/*
 * Edits one MedComp_FieldInfo record in a dialog. The constructor binds the nullflavor and UCUM
 * unit tables to their combo boxes, resets every control with clear, and then load copies the
 * record into them. The Codes list is filled from referencedCtrl, and the translation codes come
 * from the record. Save writes the dates, nullflavor and unit back into the same mcFi object,
 * calls its save and closes the form. The two sort buttons re-sort unitUcumBs and keep the current
 * unit selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using normeto.opti.utilities;
using static normeto.libs.DataBean;

namespace normeto.libs {
    public partial class MedComp_FieldInfo_edit : System.Windows.Forms.Form {
        #region Variables
        /// <summary>
        /// Table behind the nullflavor combo, bound with Code as the value and Text as the display.
        /// </summary>
        DataTable nullflavorDt = null;
        DataTable unitUcumDt = null;
        /// <summary>
        /// The unit combo binds through this BindingSource rather than straight to unitUcumDt, so
        /// the sort buttons can reorder it by changing Sort.
        /// </summary>
        BindingSource unitUcumBs = null;

        /// <summary>
        /// The record being edited; load reads it, and saveBtn_Click writes into it and calls its
        /// save.
        /// </summary>
        MedComp_FieldInfo mcFi = null;
        /// <summary>
        /// Optional control whose Text holds chosen item texts joined by " | " and whose Tag holds
        /// a SelectableItem[]; load reads both to fill codeLV.
        /// </summary>
        Control referencedCtrl = null;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Builds the controls only; nothing is bound and mcFi stays null.
        /// </summary>
        public MedComp_FieldInfo_edit() {
            InitializeComponent();
        }

        /// <summary>
        /// success is false only when mcFi is null, and then no data is bound; the caller reads
        /// success to learn whether the form is usable.
        /// </summary>
        public MedComp_FieldInfo_edit(MedComp_FieldInfo mcFi, Control referencedCtrl, out bool success) : this() {
            success = true;
            if (mcFi == null) {
                success = false;
            }
            else {
                this.mcFi = mcFi;
                this.referencedCtrl = referencedCtrl;
                nullflavorDt = SelectableItem.getNullflavorDt();
                nullflavorCmbBx.DataSource = nullflavorDt;
                nullflavorCmbBx.ValueMember = "Code";
                nullflavorCmbBx.DisplayMember = "Text";
                unitUcumDt = SelectableItem.getUcumDt();
                unitUcumBs = new BindingSource();
                unitUcumBs.DataSource = unitUcumDt;
                unitCmbBx.DataSource = unitUcumBs;
                unitCmbBx.ValueMember = "Code";
                unitCmbBx.DisplayMember = "CodeAndText";
                // The unit list opens sorted by Text, the same order unitSortByDescBtn_Click sets.
                unitUcumBs.Sort = "Text";
                // clear must run before load, because load only checks pickers and picks combo
                // items for values the record has; anything missing keeps the cleared state.
                clear();
                load(this.mcFi);
            }
        }
        #endregion

        #region Functions/Events/Methods
        void clear() {
            DateTime tempDTime = DateTime.Now;

            // Both pickers get the same current time and are then unchecked, so they show a time
            // but saveBtn_Click reads them as empty and stores null.
            startDateTimeDTP.Checked = true;
            startDateTimeDTP.Value = tempDTime;
            startDateTimeDTP.Checked = false;
            endDateTimeDTP.Checked = true;
            endDateTimeDTP.Value = tempDTime;
            endDateTimeDTP.Checked = false;
            // Whatever this selects, saveBtn_Click keeps a code only if it is found in the
            // nullflavor list and otherwise stores null.
            nullflavorCmbBx.SelectedValue = "-1";
            unitCmbBx.SelectedValue = "-1";
            codeLV.Items.Clear();
            translationCodeLV.Items.Clear();
        }

        void load(MedComp_FieldInfo mcFi) {
            if (mcFi == null) return;
            if (mcFi.StartDate.HasValue) {
                startDateTimeDTP.Checked = true;
                startDateTimeDTP.Value = mcFi.StartDate.Value;
            }
            if (mcFi.EndDate.HasValue) {
                endDateTimeDTP.Checked = true;
                endDateTimeDTP.Value = mcFi.EndDate.Value;
            }
            // The stored code is selected only if it exists in the code-sorted nullflavor list; an
            // unknown code leaves the selection that clear made.
            if (!string.IsNullOrEmpty(mcFi.NullflavorCode)) {
                SelectableItem targetItem = new SelectableItem(mcFi.NullflavorCode, null);
                SelectableItem foundItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(targetItem, SelectableItem.getNullflavorCodeSortedList(), SelectableItem.CompareCode());
                if (foundItem != null) nullflavorCmbBx.SelectedValue = mcFi.NullflavorCode;
            }
            if (!string.IsNullOrEmpty(mcFi.UnitUcumCode)) {
                SelectableItem targetItem = new SelectableItem(mcFi.UnitUcumCode, null);
                SelectableItem foundItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(targetItem, SelectableItem.getUcumListCodeSorted(), SelectableItem.CompareCode());
                if (foundItem != null) unitCmbBx.SelectedValue = mcFi.UnitUcumCode;
            }
            // codeLV is filled only when the control exists, its Text is not empty, and its Tag is
            // a non-empty SelectableItem array.
            if(referencedCtrl != null && !referencedCtrl.Text.Equals(string.Empty) && referencedCtrl.Tag != null && referencedCtrl.Tag is SelectableItem[] && ((SelectableItem[])referencedCtrl.Tag).Length > 0) {
                    DataBean.MedRecSettings mrSettings = NORMETOAdmin.Admin.AppDataCont.getMedRecSettings(false, false);
                    // The record's Fid is looked up in the Fid-sorted field list, and only fields
                    // of type dropdownlist go on.
                    if (mrSettings != null && ValneVo.NotNullOrEmpty<Field>(mrSettings.fieldListFidSorted)) {
                        Field targetField = new Field(mcFi.Fid);
                        Field foundField = ValneVo.SearchList_GetFirstMatching<Field>(targetField, mrSettings.fieldListFidSorted, Field.CompareFid());
                        if (foundField != null && foundField.type.Equals(Field.FieldType.dropdownlist)) {
                            List<SelectableItem> items = NORMETOArray.ToList<SelectableItem>((SelectableItem[])referencedCtrl.Tag, false);
                            // The items are sorted by text so that the lookup below, which uses
                            // the same CompareText comparer, can match the display texts.
                            ValneVo.Sort<SelectableItem>(ref items, SelectableItem.CompareText());
                            // For example, Text "A | B" splits into "A" and "B"; each part is
                            // searched by text, and the matches are collected in order.
                            List<string> chosenItemTextStrList = NORMETOString.Split(referencedCtrl.Text, new string[] { " | " }, StringSplitOptions.RemoveEmptyEntries);
                            if (ValneVo.NotNullOrEmpty<string>(chosenItemTextStrList)) {
                                List<SelectableItem> chosenItemList = null;
                                foreach (string currChosenItemTextStr in chosenItemTextStrList) {
                                    SelectableItem targetSItem = new SelectableItem(null, currChosenItemTextStr);
                                    SelectableItem foundSItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(targetSItem, items, SelectableItem.CompareText());
                                    ValneVo.Add(ref chosenItemList, foundSItem);
                                }
                                if (ValneVo.NotNullOrEmpty<SelectableItem>(chosenItemList)) {
                                    foreach (SelectableItem chosenItem in chosenItemList) {
                                        bool codeSystemFound = false;
                                        // The four cells follow codeLV's columns: code, text, code
                                        // system name and code system. Both lookups start from the
                                        // item's CodingSystem.
                                        string[] itemToAddStrArray = new string[] { 
                                        chosenItem.Code != null ? chosenItem.Code : string.Empty, 
                                        chosenItem.Text != null ? chosenItem.Text : string.Empty, 
                                        Code.getCodeSystemNameForCodeSystem(chosenItem.CodingSystem, out codeSystemFound), 
                                        Code.getCodeSystemForCodeSystemName(chosenItem.CodingSystem, out codeSystemFound) 
                                    };
                                        ListViewItem itemToAdd = new ListViewItem(itemToAddStrArray);
                                        // The Tag keeps the SelectableItem itself, not only its
                                        // strings.
                                        itemToAdd.Tag = chosenItem;
                                        codeLV.Items.Add(itemToAdd);
                                    }
                                }
                            }
                        }
                    }
                }
            if (ValneVo.NotNullOrEmpty<Code>(mcFi.TranslationCodeList)) {
                foreach (Code currCode in mcFi.TranslationCodeList) {
                    // Null fields of a translation code show as empty cells, and the Code object
                    // is kept in the Tag.
                    string[] itemToAddStrArray = new string[] { currCode.CodeStr != null ? currCode.CodeStr : string.Empty, currCode.Description != null ? currCode.Description : string.Empty, currCode.codeSystemName != null ? currCode.codeSystemName : string.Empty, currCode.CodeSystem != null ? currCode.CodeSystem : string.Empty };
                    ListViewItem itemToAdd = new ListViewItem(itemToAddStrArray);
                    itemToAdd.Tag = currCode;
                    translationCodeLV.Items.Add(itemToAdd);
                }
            }
        }
        #endregion

        #region UI Element Event Handlers
        /// <summary>
        /// Resets only the controls; mcFi is unchanged until Save is clicked.
        /// </summary>
        private void clearBtn_Click(object sender, EventArgs e) {
            clear();
        }

        private void saveBtn_Click(object sender, EventArgs e) {
            // Rebuilding the value from its parts drops the milliseconds, so 10:15:30.250 is
            // stored as 10:15:30. An unchecked picker stores null.
            if (startDateTimeDTP.Checked) mcFi.StartDate = new DateTime(startDateTimeDTP.Value.Year, startDateTimeDTP.Value.Month, startDateTimeDTP.Value.Day, startDateTimeDTP.Value.Hour, startDateTimeDTP.Value.Minute, startDateTimeDTP.Value.Second);
            else mcFi.StartDate = null;

            if (endDateTimeDTP.Checked) mcFi.EndDate = new DateTime(endDateTimeDTP.Value.Year, endDateTimeDTP.Value.Month, endDateTimeDTP.Value.Day, endDateTimeDTP.Value.Hour, endDateTimeDTP.Value.Minute, endDateTimeDTP.Value.Second);
            else mcFi.EndDate = null;

            string nullflavorCodeStr = null;
            // The selected value is kept only if it is a string found in the code-sorted
            // nullflavor list; otherwise NullflavorCode becomes null.
            if (nullflavorCmbBx.SelectedValue != null && nullflavorCmbBx.SelectedValue is string) {
                string scannedCodeStr = (string)nullflavorCmbBx.SelectedValue;
                SelectableItem targetItem = new SelectableItem(scannedCodeStr, null);
                SelectableItem foundItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(targetItem, SelectableItem.getNullflavorCodeSortedList(), SelectableItem.CompareCode());
                if (foundItem != null) nullflavorCodeStr = scannedCodeStr;
            }
            mcFi.NullflavorCode = nullflavorCodeStr;

            string unitUcumCodeStr = null;
            // Same check against the code-sorted UCUM list; any other value stores null.
            if (unitCmbBx.SelectedValue != null && unitCmbBx.SelectedValue is string) {
                string scannedCodeStr = (string)unitCmbBx.SelectedValue;
                SelectableItem targetItem = new SelectableItem(scannedCodeStr, null);
                SelectableItem foundItem = ValneVo.SearchList_GetFirstMatching<SelectableItem>(targetItem, SelectableItem.getUcumListCodeSorted(), SelectableItem.CompareCode());
                if (foundItem != null) unitUcumCodeStr = scannedCodeStr;
            }
            mcFi.UnitUcumCode = unitUcumCodeStr;

            // The record is saved and the dialog closes right away, with no confirmation.
            mcFi.save();
            this.Close();
        }
        #endregion

        /// <summary>
        /// Changing Sort reorders the rows and can move the selection, so the code is read first
        /// and selected again by value; with no prior selection the index becomes -1.
        /// </summary>
        private void unitSortByCodeBtn_Click(object sender, EventArgs e) {
            string selectedCodeStr = null;
            if (unitCmbBx.SelectedValue != null && unitCmbBx.SelectedValue is string) selectedCodeStr = (string)unitCmbBx.SelectedValue;
            unitUcumBs.Sort = "Code";
            if (selectedCodeStr == null) unitCmbBx.SelectedIndex = -1;
            else unitCmbBx.SelectedValue = selectedCodeStr;
        }

        /// <summary>
        /// Same as the code sort, but ordered by Text.
        /// </summary>
        private void unitSortByDescBtn_Click(object sender, EventArgs e) {
            string selectedCodeStr = null;
            if (unitCmbBx.SelectedValue != null && unitCmbBx.SelectedValue is string) selectedCodeStr = (string)unitCmbBx.SelectedValue;
            unitUcumBs.Sort = "Text";
            if (selectedCodeStr == null) unitCmbBx.SelectedIndex = -1;
            else unitCmbBx.SelectedValue = selectedCodeStr;
        }
    }
}
