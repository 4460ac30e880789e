/*
 * Builds the on-screen controls for one field container of a record page. It places one control
 * per listed page and wires each to the page's handlers according to its control type, field type,
 * field id or description. createField resolves the Field, asks addField to build the control on
 * the right tab, and then attaches change, link, grid, billing and list handlers. Instance state
 * is shared and filled lazily across calls: the billing array, billmods, the clod/clos/spod/spos
 * text box lists, and the fieldWrap sorted lists passed to addField by reference. Two flags steer
 * the work: the editMode argument and the global Utilities.recPage_edit_mode.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel;

using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Ink;


using normeto.libs;
using normeto.opti.utilities;

using NORMETO_Interface;
using normeto.opti.allscript;

namespace Insight3 {
    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage {
        /// <summary>
        /// Bill list cached on the page instance for every DrivingGrid. The first DrivingGrid built
        /// fills it, and later ones reuse it whatever their readOnly state.
        /// </summary>
        Billing[] billing;

        /// <summary>
        /// Creates and wires the controls for fc on each page it lists. tabPage is only a starting
        /// hint and is replaced per page, and emps feeds the F9 lists of text-field-type fields.
        /// Errors for one page are reported and do not stop the remaining pages.
        /// </summary>
        private void createField(recPage.FieldContainer fc, System.Windows.Forms.TabPage tabPage, bool editMode, Employee[] emps) {
            // Each FieldPage in fc.pages names a page index, a field id and a position index, so
            // one field can produce several controls, one per page.
            for (int i = 0; i < fc.pages.Count; i++) { // only create fields if they are on the right pages.

                // The try covers a single page entry, so an exception is shown through Logger and
                // the loop moves on to the next page.
                try {
                    FieldPage fp = fc.pages[i];

                    if (editMode == true && Array.IndexOf(pages, fp) < 0) continue; // if in editMode only create the fields on this page.
                    
                    if (tabPage==null || fp.page >= this.TabControl1.TabCount || tabPage != this.tabControl1.TabPages[fp.page])
                        if (fp.page >= this.tabControl1.TabPages.Count )continue;
                        // The target tab is taken from the tab control by the FieldPage's page
                        // index.
                        tabPage = this.tabControl1.TabPages[fp.page];


                    // The Field comes from the container when it carries one; otherwise it is
                    // looked up by fid in the page's field list.
                    Field field = null;
                    Control control = null;

                    if (fc != null) {
                        field = fc.field;
                    }
                    if (field == null) field = getField(fields, fp.fid);

                    // An unresolved or hidden field produces no control and nothing is recorded
                    // for this page.
                    if (field != null && field.visible) {

                        control = null;

                        bool recPage_edit_mode = Utilities.recPage_edit_mode;
                        // When the names entry for this page has pres set, editMode is cleared.
                        // This changes the later edit-mode branches, such as grid companion
                        // controls and duplicate reporting.
                        if (fp.page < names.Length && names[fp.page].pres) editMode = false;
                        var borderStyle = BorderStyle.Fixed3D;
                        // The border style applies only to the normal build; the edit-mode build
                        // below always uses Fixed3D. That build also passes an empty F9 array, a
                        // null container, page 0 and null for several leave/enter handlers.
                        if (Utilities.recPage_hidebox) borderStyle = BorderStyle.None;

                        //this is where edit mode happens.
                        if (!Utilities.recPage_edit_mode)
                            control = addField(this.admin, field, fp, tabPage, names[fp.page].show_old,
                                fc != null ? fc.f9s != null ? fc.f9s.vals : null : null, fp.index, true,
                                Utilities.recPage_edit_mode, borderStyle, pictureBoxClick, btnClick, diagc, diag_changedEH, billingF9, bill_changedEH, objArray, allergyF9s, linkCheckFieldEH,
                                new EventHandler(diag_leave), billLeave, updateProbList, updateBillGrid, diagEnterEH, diagLeaveEH, billEnterEH,
                                readOnly, ref fieldWrapFidSortedList, ref fieldWrapTypeSortedList, fc, tabControl1.TabPages.IndexOf(tabPage), true);
                        else control = addField(this.admin, field, fp, tabPage, 
                            names[fp.page].show_old, new string[0][], fp.index, true, Utilities.recPage_edit_mode, 
                            BorderStyle.Fixed3D,  pictureBoxClick, btnClick, diagc, diag_changedEH, billingF9, bill_changedEH,
                            null, allergyF9s, linkCheckFieldEH,
                            null, null, updateProbList, null, null, null, null,
                            readOnly, ref fieldWrapFidSortedList, ref fieldWrapTypeSortedList, null,0, true);

                        // All event wiring in this block happens only outside the global edit
                        // mode. Most handlers that change data are attached only when the page is
                        // not readOnly.
                        if (control != null && !Utilities.recPage_edit_mode) {
                            // The lambda reads ClinicalHelpMC[fp.fid] each time Leave fires, not
                            // when it is attached.
                            if (ClinicalHelpMC != null && ClinicalHelpMC.ContainsKey(fp.fid)) {
                                EventHandler eh = (sender, e) => clinicalD_TextChanged(sender, e, ClinicalHelpMC[fp.fid]);
                                control.Leave -= eh;
                                control.Leave += eh;
                            }

                            // The cast assumes every field with a text field type is built as an
                            // NORMETOListTextBox. Its F9 list is then replaced by the list for
                            // that type and the given employees.
                            if (field.hasTextFieldType()) {
                                // leaveRXEH is only attached to editable pages, but the F9 list is
                                // replaced even on read-only pages so lookups still show.
                                if (!readOnly)
                                    control.Leave += leaveRXEH;
                                ((NORMETOListTextBox)control).f9s = MedComp.getTextFieldTypeF9s((object[][])((NORMETOListTextBox)control).f9s, field.getTextFieldType(), emps);
                            }

                            // The checks form one else-if chain, so each control gets only the
                            // first matching branch. The field-type branches further down are
                            // reached only when the control is none of the listed classes.
                            if (control is TextBox) {
                                // Memo text boxes get no change or link handlers here.
                                if (!field.type.Equals(Field.FieldType.MEMO)) {
                                    if (!readOnly)
                                        ((TextBox)control).TextChanged += fieldTextChangedEH;
                                    // A nonzero link marks a linked field. It gets both Enter and
                                    // Leave handlers so linked data can be handled on entry and on
                                    // exit.
                                    if (field.link != 0) {
                                        control.Leave += fieldLinkDataEH;
                                        control.Enter += fieldLinkDataEnterEH;
                                    }
                                }
                            }
                            else if (control is CheckBox) {
                                if (!readOnly)
                                    ((CheckBox)control).CheckedChanged += fieldTextChangedEH;
                            }
                            else if (control is PictureBox) {
                                if (!readOnly)
                                    ((PictureBox)control).TextChanged += fieldTextChangedEH;
                            }
                            else if (control is CLGridField) {
                                // CLGridField is tested before GridField. Since a CLGridField is
                                // also used as a GridField, moving the GridField test earlier
                                // would send it to that plainer branch and skip the setup below.
                                if (!readOnly) {
                                    ((DataGridView)control).TextChanged += fieldTextChangedEH;
                                    ((DataGridView)control).CellValueChanged += dgvhandler;
                                }
                                // The grid's row-link delegates are set even when read-only, but
                                // the button handler and linkcd delegate only on editable pages.
                                if (!editMode) { // created gridFieldControls
                                    if (!readOnly) {
                                        ((GridField)(CLGridField)control).buttonEH = new DataGridViewCellEventHandler(gridButtonsEH);
                                        ((CLGridField)control).linkcd = new CLGridField.linkCDratio(linkCDratio);
                                    }
                                    ((GridField)(CLGridField)control).setGridLinkFielddel = new GridField.setGridLinkField(updateGridRow);
                                    ((GridField)(CLGridField)control).getGridLinkFielddel = new GridField.getGridLinkField(getGridRow);
                                    // Extra controls the grid supplies are added to the grid's own
                                    // parent, so they sit beside it on the same tab.
                                    Control[] controlsForGrid = ((GridField)(CLGridField)control).gridFieldControls();
                                    if (controlsForGrid != null)
                                    {
                                        for (int j = 0; j < controlsForGrid.Length; j++)
                                            ((CLGridField)control).Parent.Controls.Add(controlsForGrid[j]);
                                    }
                                }


                            }
                            else if (control is Callaren.DrivingGrid) {
                                // Read-only pages fill the cache from uiSettings.billCodeList, and
                                // editable ones from admin.getBills().
                                if (readOnly)
                                {
                                    if (billing == null)
                                        billing = ValneVo.ToArray(uiSettings.billCodeList);
                                }
                                else
                                {
                                    if (billing == null)
                                        billing = admin.getBills();
                                }
                                ((Callaren.DrivingGrid)control).loadData(acctid, billing, allemps);
                            }
                            else if (control is Callaren.ProblemGridField)
                            {
                                // The account id is set on the problem grid before any handlers
                                // are wired.
                                Callaren.ProblemGridField pgControl = (Callaren.ProblemGridField)control;
                                pgControl.acctid = this.acctid;
                                if (!readOnly) {
                                    ((DataGridView)pgControl).TextChanged += fieldTextChangedEH;
                                    ((DataGridView)pgControl).CellValueChanged += dgvhandler;
                                    // ProblemListChanged is wired to updateProblemList so edits in
                                    // the grid reach the page's problem list.
                                    pgControl.ProblemListChanged += updateProblemList;
                                }
                                if (!editMode) {
                                    var tagbuttons = control.Tag as List<Button>;
                                    if (!readOnly && tagbuttons != null)  //Should not both be null, but draw a safety net.
                                    {
                                        // The Tag holds a button list for this control, and its
                                        // first button opens the full problem list.
                                        tagbuttons[0].Click += btnShowAllProblemList_Click;
                                    }
                                }
                            }
                            else if (control is GridField) {
                                if (!readOnly) {
                                    ((DataGridView)control).TextChanged += fieldTextChangedEH;
                                    ((DataGridView)control).CellValueChanged += dgvhandler;
                                }
                            }
                            else if (control is Callaren.CarePlan) {
                                Callaren.CarePlan cgControl = (Callaren.CarePlan)control;
                                if (!readOnly) {
                                    ((UserControl)cgControl).TextChanged += fieldTextChangedEH;
                                    cgControl.CellValueChanged += dgvhandler;
                                }
                            }
                            else if (control is BillingGridControl) {
                                BillingGridControl bgControl = (BillingGridControl)control;
                                if (!readOnly) {
                                    ((DataGridView)bgControl.BillGF).TextChanged += fieldTextChangedEH;
                                    ((DataGridView)bgControl.BillGF).CellValueChanged += dgvhandler;
                                }
                            }
                            else if (control is Callaren.CodeUserCtrl) {
                                Callaren.CodeUserCtrl cgControl = (Callaren.CodeUserCtrl)control;
                                if (!readOnly)
                                    ((UserControl)cgControl).TextChanged += fieldTextChangedEH;
                            }
                            else if (control is Callaren.ParticipantCtrl) {
                                Callaren.ParticipantCtrl pcControl = (Callaren.ParticipantCtrl)control;
                                if (!readOnly) {
                                    ((DataGridView)pcControl.ParticipantGF).TextChanged += fieldTextChangedEH;
                                    ((DataGridView)pcControl.ParticipantGF).CellValueChanged += dgvhandler;
                                }
                            }
                            else if (control is Callaren.CareTeamCtrl) {
                                Callaren.CareTeamCtrl ctControl = (Callaren.CareTeamCtrl)control;
                                if (!readOnly) {
                                    ((DataGridView)ctControl.CareTeamGF).TextChanged += fieldTextChangedEH;
                                    ((DataGridView)ctControl.CareTeamGF).CellValueChanged += dgvhandler;
                                }
                            }
                            else if (control is Callaren.ProcedureCtrl) {
                                Callaren.ProcedureCtrl procControl = (Callaren.ProcedureCtrl)control;
                                // Acctid is assigned before the reload, which runs only on
                                // editable pages. Read-only procedure grids are not reloaded here.
                                procControl.ProcedureGF.Acctid = this.acctid;
                                if (!readOnly) {
                                    procControl.ProcedureGF.reload();
                                    ((DataGridView)procControl.ProcedureGF).TextChanged += fieldTextChangedEH;
                                    ((DataGridView)procControl.ProcedureGF).CellValueChanged += dgvhandler;
                                }
                            }
                            else if (control is Callaren.InterventionCtrl) {
                                Callaren.InterventionCtrl i9rcNewControl = (Callaren.InterventionCtrl)control;
                                // Same order as the procedure grid: account first, then a reload
                                // only when editable.
                                i9rcNewControl.InterventionGF.Acctid = this.acctid;
                                if (!readOnly) {
                                    i9rcNewControl.InterventionGF.reload();
                                    ((DataGridView)i9rcNewControl.InterventionGF).TextChanged += fieldTextChangedEH;
                                    ((DataGridView)i9rcNewControl.InterventionGF).CellValueChanged += dgvhandler;
                                }
                            }
                            else if (control is Callaren.VitalSignCtrl) {
                                Callaren.VitalSignCtrl vsControl = (Callaren.VitalSignCtrl)control;
                                if (!readOnly) {
                                    ((DataGridView)vsControl.VitalSignGF).TextChanged += fieldTextChangedEH;
                                    ((DataGridView)vsControl.VitalSignGF).CellValueChanged += dgvhandler;
                                }
                            }
                            else if (control is Callaren.SmokingStatusCtrl)
                            {
                                Callaren.SmokingStatusCtrl sgControl = (Callaren.SmokingStatusCtrl)control;
                                // Smoking status follows the same account-then-reload order as the
                                // other clinical grids.
                                sgControl.SmokingStatusGF.Acctid = this.acctid;
                                if (!readOnly) {
                                    sgControl.SmokingStatusGF.reload();
                                    ((DataGridView)sgControl.SmokingStatusGF).TextChanged += fieldTextChangedEH;
                                    ((DataGridView)sgControl.SmokingStatusGF).CellValueChanged += dgvhandler;
                                }
                            }
                            else if (control is Callaren.ImplantableDeviceCtrl)
                            {
                                Callaren.ImplantableDeviceCtrl idNewControl = (Callaren.ImplantableDeviceCtrl)control;
                                idNewControl.ImplantableDeviceGF.Acctid = this.acctid;
                                if (!readOnly) {
                                    // Implantable devices reload with a false argument, unlike the
                                    // other grids, which reload without one.
                                    idNewControl.ImplantableDeviceGF.reload(false);
                                    ((DataGridView)idNewControl.ImplantableDeviceGF).TextChanged += fieldTextChangedEH;
                                    ((DataGridView)idNewControl.ImplantableDeviceGF).CellValueChanged += dgvhandler;
                                }
                            }
                            else if (control is NumericUpDown) {
                                if (!readOnly) {
                                    ((NumericUpDown)control).TextChanged += numTextChangedEH;
                                    ((NumericUpDown)control).KeyDown += numKeyDownEH;
                                }
                                // Numeric fields take exactly one of these roles. A linked field
                                // never gets the BMI handler, even when its fid is one of the BMI
                                // ids.
                                if (field.link != 0) {
                                    control.Leave += fieldLinkDataEH;
                                    control.Enter += fieldLinkDataEnterEH;
                                }
                                else if (field.fid == (int)Field.FIELDS.BMI_POUNDS || field.fid == (int)Field.FIELDS.BMI_INCHES || field.fid == (int)Field.FIELDS.BMI_PERCENTILE) {
                                    // calcBmiEH is attached regardless of readOnly, so BMI
                                    // recalculation also runs on read-only pages.
                                    control.TextChanged += calcBmiEH;
                                }
                                else if (!readOnly && (field.fid == (int)Field.FIELDS.BP_SYS || field.fid == (int)Field.FIELDS.BP_DIA)) {
                                    // Systolic and diastolic boxes get focus handlers only when
                                    // editable.
                                    control.GotFocus += vitalSigns_GotFocus;
                                    control.LostFocus += vitalSigns_LostFocus;
                                }
                            }
                            else if (field.type.Equals(Field.FieldType.ALLERGY1)) {
                                // Allergy lists open on double click only when editable.
                                if (!readOnly)
                                    control.DoubleClick += allergyLV_DoubleClick;
                            }
                            else if (field.type.Equals(Field.FieldType.MEDICATIONS)) {
                                if (!readOnly) {
                                    control.DoubleClick += medLV_DoubleClick;
                                    // For medication lists, the Tag carries at least two buttons.
                                    // Index 0 repeats the double-click action and index 1 opens
                                    // the full drug list.
                                    List<Button> tagbuttons = control.Tag as List<Button>;
                                    if (tagbuttons != null) {
                                        tagbuttons[0].Click += medLV_DoubleClick;
                                        tagbuttons[1].Click += btnShowAllDrugList_Click;
                                    }
                                }
                            }
                            else if (field.type.Equals(Field.FieldType.PROBLEMS)) {
                                if (!readOnly) {
                                    control.DoubleClick += problemLV_DoubleClick;
                                    // Problem list views keep a single Button in Tag, unlike the
                                    // ProblemGridField's button list.
                                    Button tagbtn = control.Tag as Button;
                                    if (tagbtn != null)
                                        tagbtn.Click += btnShowAllProblemList_Click;
                                }
                            }
                            else if (field.type.Equals(Field.FieldType.FAMILYHISTORY)) {
                                if (!readOnly)
                                    control.DoubleClick += familyLV_DoubleClick;
                            }
                            else if (field.type == Field.FieldType.PICTURE_PANEL) {  
                                ((NORMETOPicPanel)control).Init(acctid);
                            }
                        }
                       
                        // This block sits outside the edit-mode check, so these text box handlers
                        // are attached in edit mode too and regardless of readOnly. Matching goes
                        // by fid first and then by the exact field.text label, and the first match
                        // wins.
                        if (control != null && control is TextBox) {
                            TextBox textBox = (TextBox)control;
                            if (field.fid == (int)Field.FIELDS.RX_OD_SPH)
                                textBox.TextChanged += mr_od_changed;
                            else if (field.fid == (int)Field.FIELDS.RX_OS_SPH)
                                textBox.TextChanged += mr_os_changed;
                            else if (field.fid == (int)Field.FIELDS.RX_ADD)
                                textBox.TextChanged += mr_add_changed;
                            else if (string.Equals(field.text, "OD PD"))
                                textBox.TextChanged += mr_odpd_changed;
                            else if (string.Equals(field.text, "OS PD"))
                                textBox.TextChanged += mr_ospd_changed;
                            else if (string.Equals(field.text, "DPD"))
                                textBox.TextChanged += mr_dpd_changed;
                            else if (string.Equals(field.text, "NPD"))
                                textBox.TextChanged += mr_npd_changed;
                            else if (field.fid == (int)Field.FIELDS.MR_OD_SPH_SEPH) {
                                // Spherical equivalent boxes are made read-only and collected in
                                // clod. The list is created on first use and keeps growing across
                                // calls.
                                textBox.ReadOnly = true;
                                if (clod == null) { clod = new List<TextBox>(); }
                                clod.Add(textBox);
                            }
                            else if (field.fid == (int)Field.FIELDS.MR_OS_SPH_SEPH) {
                                // The OS counterpart is collected in clos the same way.
                                textBox.ReadOnly = true;
                                if (clos == null) { clos = new List<TextBox>(); }
                                clos.Add(textBox);
                            }
                            else if (names[fp.page].drug && (field.fid == (int)Field.FIELDS.MED_NAME_OTH || field.fid == (int)Field.FIELDS.MED_NAME_SP_OTH || field.fid == (int)Field.FIELDS.MED_NAME_CL_OTH || field.fid == (int)Field.FIELDS.MED_NAME_HZ)) {
                                // DEA display is hooked only for the other-medication name fields
                                // on pages flagged as drug pages.
                                textBox.TextChanged += showDEAEH;
                            }
                            else if (field.fid == (int)Field.FIELDS.RACE)
                                textBox.TextChanged += new EventHandler(this.processRaceGranular);
                            else if (field.fid == (int)Field.FIELDS.ETHNICITY)
                                textBox.TextChanged += new EventHandler(this.processEthnicityGranular);

                            // This check is separate from the chain above, so a matched field can
                            // still get the defaults F9 list. The cast assumes such fields are
                            // built as NORMETOListTextBox.
                            if (field.hasDefaultsF9()) {
                                ((NORMETOListTextBox)textBox).f9s = getDefaultsF9(field.getDefaultF9Type());
                                // The external contact link is attached only when admin supplies
                                // an external contacts source.
                                if (admin.getExternalContactsSupplier() != null)
                                    control.Leave += linkCLExternalEH;
                            }
                            // The description is upper-cased, so the substring and equality tests
                            // below ignore case. Only the first matching test applies; a
                            // description containing both SPRX and CLRX gets only linkSPEH.
                            string description = field.desc.ToUpper();
                            if (description.IndexOf(@"SPRX") != -1) {
                                textBox.TextChanged += linkSPEH;
                            }
                            else if (description.IndexOf(@"CLRX") != -1) {
                                textBox.TextChanged += linkCLRX;
                            }
                            else if (description.IndexOf(@"CL_OD_") != -1) {
                                // Both CL_OD_ and CL_OS_ descriptions share linkCLRX2.
                                textBox.TextChanged += linkCLRX2;
                            }
                            else if (description.IndexOf(@"CL_OS_") != -1) {
                                textBox.TextChanged += linkCLRX2;
                            }
                            else if (description.Equals(@"OLD_SP_OD")) {
                                // OLD_SP_OD must match the whole description, not a substring. Its
                                // boxes are made read-only and collected in spod.
                                textBox.ReadOnly = true;
                                if (spod == null) { spod = new List<TextBox>(); }
                                spod.Add(textBox);
                            }
                            else if (description.Equals(@"OLD_SP_OS")) {
                                textBox.ReadOnly = true;
                                if (spos == null) { spos = new List<TextBox>(); }
                                spos.Add(textBox);
                            }  
                            // The rule is a BILL_MOD field with link_row 3, or any field with
                            // link_row 4. For example, BILL_MOD with link_row 3 gets the Fee_Sched
                            // list, and any field with link_row 4 gets the CDT_Code list. A
                            // non-BILL_MOD field with link_row 3 gets neither.
                            if ((field.type == Field.FieldType.BILL_MOD && field.link_row == 3) || field.link_row == 4) {
                                textBox.TextChanged += billModEH;
                                // Bill modifiers are fetched from admin once and reused by later
                                // fields.
                                if (billmods == null) billmods = admin.getBillMods();
                                ((NORMETOListTextBox)textBox).f9s = Billing_Mod.getF9s(billmods, field.link_row == 3 ? Billing_Mod.modType.Fee_Sched : Billing_Mod.modType.CDT_Code);
                            }
                        }
                        // fieldControls keeps the first control built for each page. A second
                        // control on the same page is not stored.
                        if (fc != null && control != null) {
                            if (fc.fieldControls.ContainsKey(fp.page)) {
                                // Buttons, labels, panels and group boxes are skipped quietly,
                                // since they are not reported as duplicates.
                                if (control is Button || control is Label || control is Panel || control is GroupBox) continue;
                                // Other duplicates are only reported in edit mode. Outside it,
                                // they are dropped without notice.
                                if (editMode) {
                                    // The message names the field id, the type's enum description
                                    // and the tab title so the duplicate can be found.
                                    string desc = "Field: " + field.fid;
                                    desc += "\r\n Field Type: " + MeldeVo.GetEnumDescription(field.type);
                                    desc += "\r\n Page: " + tabControl1.TabPages[fp.page].Text;
                                    MessageBox.Show("There's a duplicate Field on tab " + fp.page + ". Please remove the duplicate Field before continuining. \r\n" + desc);
                                }
                            }
                            else fc.fieldControls.Add(fp.page, control);
                        }

                    }
                }
                catch (Exception ex) {
                    // The exception is shown to the user and the loop continues with the next
                    // page.
                    Logger.MessageBoxShow(ex);
                }
            }
        }
    }
    //end class RecPage
}
