/*
 * Builds the on-screen control for each placement of one field container and wires it into the
 * record page's editing, linking and calculation logic. For every FieldPage entry it picks the
 * target tab, resolves the field definition, creates the control through addField, then attaches
 * handlers chosen by control class, field type, field id and description text. Shared page state
 * such as the billing and modifier caches, the old-prescription text box lists and controlsToAdd
 * is filled along the way. The finished control is registered in the container only if its page
 * has none yet. Each entry runs in its own try block, so a failure skips only that entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Callaren;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.codesafe;
using normeto.opti.cooldoc;

namespace Insight3 {
    public partial class recPage : Callaren.mainPage_win, normeto.libs.I_AuditLog_Control, NORMETO_Interface.IRecPage {
        // main fieldpage creation function
        private void createField(FieldContainer fc, TabPage tabPage, Boolean editMode, normeto.libs.Employee[] emps, System.Text.StringBuilder dupSB) {
            // Add the field
            for (int i = 0; i < fc.pages.Count; i++) {
                // The try block covers one entry, so an exception in any step below is reported by
                // the catch at the end and the loop moves on to the next placement.
                try {
                    normeto.libs.FieldPage fp = fc.pages[i];
                    // In edit mode only entries already present in the page's pages collection are
                    // handled; every other entry of the container is skipped without creating a
                    // control.
                    if (editMode && !pages.Contains(fp)) // add new fields.
                        continue;

                    // The incoming tabPage is reused while it matches the entry's page index, and
                    // is looked up again otherwise. An index past the last tab skips the entry;
                    // for example, fp.page 5 with four tabs creates nothing.
                    if (tabPage == null || fp.page >= TabControl1.TabCount || tabPage != tabControl1.TabPages[fp.page]) {
                        if (fp.page >= TabControl1.TabPages.Count)
                            continue;
                        // Assigning to the parameter lets the next entry on the same page reuse
                        // this tab page without another lookup.
                        tabPage = tabControl1.TabPages[fp.page];
                    }
                    normeto.libs.Field field = null;
                    Control c = null;
                    if (fc != null) {
                        field = fc.field;
                    }
                    // The container's own field takes precedence; only when it has none is the
                    // definition looked up by fp.fid in the page's field list.
                    if (field == null)
                        field = getField(fields, fp.fid);
                    // A field that cannot be resolved or is not visible gets no control, no
                    // handlers and no registration in the container.
                    if (field != null && field.visible) {
                        // The bounds check guards the names lookup. Presentation pages are built
                        // in view mode. Because editMode is the method parameter, it stays false
                        // for every later entry in this loop, which changes the grid wiring and
                        // the duplicate report below.
                        if (fp.page < names.Length && names[fp.page].pres) {
                            editMode = false; // show presentation data in view mode
                        }
                        BorderStyle bs = BorderStyle.Fixed3D;
                        // The hidebox setting drops the border on created controls; in layout edit
                        // mode the second addField call always uses Fixed3D instead.
                        if (Utilities.recPage_hidebox) {
                            bs = BorderStyle.None;
                        }
                        // The normal path passes the container's F9 values (null when the
                        // container or its f9s is null), the full set of handlers, the tab's index
                        // and controlsToAdd. The layout-edit path passes an empty value array,
                        // nulls for most handlers, index 0 and no controlsToAdd. Both pass a
                        // read-only flag that is true only when readOnly is set and readOnlyNum is
                        // zero.
                        if (!Utilities.recPage_edit_mode)
                        {
                        	c = addField(admin, 
                        	             field, 
                        	             fp, 
                        	             tabPage, 
                        	             names[fp.page].show_old,
                        	             fc != null ? fc.f9s != null ? fc.f9s.vals : null : null, 
                        	             fp.index, 
                        	             true, 
                        	             Utilities.recPage_edit_mode, 
                        	             bs, 
                        	             pictureBoxClick, 
                        	             btnClick, 
                        	             diagc, 
                        	             diag_changedEH, 
                        	             billingF9, 
                        	             bill_changedEH, 
                        	             this.objArray, 
                        	             allergyF9s,
                        	             linkCheckFieldEH, 
                        	             new EventHandler(diag_leave), 
                        	             billLeave, 
                        	             updateProbList, 
                        	             updateBillGrid, 
                        	             diagEnterEH, 
                        	             diagLeaveEH, 
                        	             billEnterEH, 
                        	             (readOnly && readOnlyNum == 0), 
                        	             ref fieldWrapFidSortedList, 
                        	             ref fieldWrapTypeSortedList,
                        	             fc, 
                        	             TabControl1.TabPages.IndexOf(tabPage),
                        	             true, 
                        	             this.controlsToAdd);
                        }
                        else
                            c = addField(admin, 
                             field, 
                             fp, 
                             tabPage, 
                             names[fp.page].show_old, 
                             new string[0][],
                             fp.index, 
                             true, 
                             Utilities.recPage_edit_mode, 
                             BorderStyle.Fixed3D, 
                             pictureBoxClick, 
                             btnClick, 
                             diagc, 
                             diag_changedEH, 
                             billingF9, 
                             bill_changedEH, 
                             null, allergyF9s, linkCheckFieldEH, null, null, updateProbList, null, null, null, null, 
                             (readOnly && readOnlyNum == 0),
                             ref fieldWrapFidSortedList, 
                             ref fieldWrapTypeSortedList,
                             null, 0, true, null);
                        // addField may return null, in which case all handler wiring and
                        // registration below is skipped for this entry.
                        if (c != null) {
                            // Add Control specific events
                            if (!Utilities.recPage_edit_mode) {
	                            // The pick list is replaced even when read-only, while the Leave
	                            // and KeyDown handlers are attached only when the record can be
	                            // edited. The cast assumes every text-field-type control is a
	                            // NORMETOListTextBox.
	                            if (field.hasTextFieldType()) {
	                                // Leave and KeyDown handlers for text-field-type entries are
	                                // attached only when the record can be edited.
	                                if (!readOnly) {
	                                    c.Leave += leaveRXEH;
	                                    c.KeyDown += keyDownRXEH;
	                                }
	                                ((NORMETOListTextBox)c).f9s = MedComp.getTextFieldTypeF9s((object[][])((NORMETOListTextBox)c).f9s, field.getTextFieldType(), emps);
	                            }
	                            // This is a first-match chain, so order matters. CLGridField is
	                            // tested before GridField because the code treats it as a
	                            // GridField and it would otherwise fall into the plainer GridField
	                            // branch. The field-type branches at the end are reached only by
	                            // controls that match none of the classes listed here.
	                            if (c is TextBox) {
	                                // Four-line text boxes get no change tracking and no link
	                                // handlers here.
	                                if (!field.type.Equals(Field.FieldType.textBox4line)) {
	                                    if (!readOnly)
	                                        ((TextBox)c).TextChanged += fieldTextChangedEH;
	                                    // Linked fields push data on Leave and pick it up on
	                                    // Enter; a link value of zero means no link.
	                                    if (field.link != 0) {
	                                        c.Leave += fieldLinkDataEH;
	                                        c.Enter += fieldLinkDataEnterEH;
	                                    }
	                                }
	                            }
	                            else if (c is CheckBox) {
	                                if (!readOnly)
	                                    ((CheckBox)c).CheckedChanged += fieldTextChangedEH;
	                            }
	                            else if (c is PictureBox) {
	                                if (!readOnly)
	                                    ((PictureBox)c).TextChanged += fieldTextChangedEH;
	                            }
	                            else if (c is CLGridField) {
	                                if (!readOnly) {
	                                    ((DataGridView)c).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)c).CellValueChanged += dgvhandler;
	                                }
	                                // Grid button and ratio delegates are set only for editable
	                                // records, but the link getter and setter delegates are always
	                                // set so linked grid rows can still be read and updated. This
	                                // whole block is skipped in edit mode, including for
	                                // presentation pages after editMode was cleared.
	                                if (!editMode) {
	                                    if (!readOnly) {
	                                        ((GridField)(CLGridField)c).buttonEH = new DataGridViewCellEventHandler(gridButtonsEH);
	                                        ((CLGridField)c).linkcd = new CLGridField.linkCDratio(linkCDratio);
	                                    }
	                                    ((GridField)(CLGridField)c).setGridLinkFielddel = new GridField.setGridLinkField(updateGridRow);
	                                    ((GridField)(CLGridField)c).getGridLinkFielddel = new GridField.getGridLinkField(getGridRow);
	                                    //add gridField specific controls to page.
	                                    Control[] addtl = ((GridField)(CLGridField)c).gridFieldControls();
	                                    // Extra controls supplied by the grid field are queued in
	                                    // controlsToAdd under the entry's page index rather than
	                                    // added to the tab directly; without a controlsToAdd list
	                                    // they are dropped.
	                                    if (addtl != null) {
	                                        for (int a = 0; a < addtl.Length; a++) {
	                                            if(controlsToAdd != null)
	                                                controlsToAdd[fp.page].Add(addtl[a]);
	                                        }
	                                    }
	                                }
	                            }
	                            else if (c is DrivingGrid) {
	                                // The billing list is loaded once and kept in the billing
	                                // field for later grids. A read-only page with UI settings
	                                // takes the bill code list from those settings; any other case
	                                // asks admin.getBills().
	                                if (readOnly && uiSettings != null) {
	                                    if (billing == null)
	                                        billing = ValneVo.ToArray<normeto.libs.Billing>(uiSettings.billCodeList);
	                                } else {
	                                    if (billing == null)
	                                        billing = admin.getBills();
	                                }
	                                ((DrivingGrid)c).loadData(acctid, billing, allemps);
	                            }
	                            else if (c is ProblemGridField) {
	                                // The problem grid gets the account id before any handler is
	                                // attached. When editable, ProblemListChanged is routed to
	                                // updateProblemList.
	                                ProblemGridField prob = (ProblemGridField)c;
	                                prob.acctid = acctid;
	                                if (!readOnly) {
	                                    ((DataGridView)prob).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)prob).CellValueChanged += dgvhandler;
	                                    prob.ProblemListChanged += new EventHandler<EventArgs>(updateProblemList);
	                                }
	                                if (!editMode) {
	                                    // The Tag is expected to hold a list of buttons; its first
	                                    // button opens the full problem list, and only when the
	                                    // record is editable.
	                                    List<Button> pl = c.Tag as List<Button>;
	                                    if (!readOnly && pl != null) {
	                                        pl[0].Click += new EventHandler(btnShowAllProblemList_Click);
	                                    }
	                                }
	                            }
	                            else if (c is GridField) {
	                                // Only GridField controls that none of the earlier grid
	                                // branches matched reach this branch.
	                                if (!readOnly) {
	                                    ((DataGridView)c).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)c).CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is CarePlan) {
	                                CarePlan v = (CarePlan)c;
	                                if (!readOnly) {
	                                    ((UserControl)v).TextChanged += fieldTextChangedEH;
	                                    v.CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is BillingGridControl) {
	                                BillingGridControl billingGC = (BillingGridControl)c;
	                                if (!readOnly) {
	                                    ((DataGridView)billingGC.BillGF).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)billingGC.BillGF).CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is CodeUserCtrl) {
	                                CodeUserCtrl ioData = (CodeUserCtrl)c;

	                                if (!readOnly) ((UserControl)ioData).TextChanged += fieldTextChangedEH;
	                            }
	                            else if (c is ParticipantCtrl) {
	                                ParticipantCtrl _patc = (ParticipantCtrl)c;
	                                if (!readOnly) {
	                                    ((DataGridView)_patc.ParticipantGF).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)_patc.ParticipantGF).CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is CareTeamCtrl) {
	                                CareTeamCtrl _patc = (CareTeamCtrl)c;
	                                if (!readOnly) {
	                                    ((DataGridView)_patc.CareTeamGF).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)_patc.CareTeamGF).CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is ProcedureCtrl) {
	                                ProcedureCtrl pctrl = (ProcedureCtrl)c;
	                                // The account id is assigned before reload so the reload reads
	                                // that account's data. Read-only records skip the reload and
	                                // the change handlers.
	                                pctrl.ProcedureGF.Acctid = acctid;
	                                if (!readOnly) {
	                                    pctrl.ProcedureGF.reload();
	                                    ((DataGridView)pctrl.ProcedureGF).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)pctrl.ProcedureGF).CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is InterventionCtrl) {
	                                InterventionCtrl pctrl = (InterventionCtrl)c;
	                                pctrl.InterventionGF.Acctid = acctid;
	                                if (!readOnly) {
	                                    pctrl.InterventionGF.reload();
	                                    ((DataGridView)pctrl.InterventionGF).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)pctrl.InterventionGF).CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is DiagnosticStudyCtrl) {
	                                DiagnosticStudyCtrl ds = (DiagnosticStudyCtrl)c;
	                                ds.DiagnosticStudyGF.Acctid = acctid;
	                                if (!readOnly) {
	                                    ds.DiagnosticStudyGF.reload();
	                                    ((DataGridView)ds.DiagnosticStudyGF).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)ds.DiagnosticStudyGF).CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is VitalSignCtrl) {
	                                VitalSignCtrl vc = (VitalSignCtrl)c;
	                                if (!readOnly) {
	                                    ((DataGridView)vc.VitalSignGF).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)vc.VitalSignGF).CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is SmokingStatusCtrl) {
	                                SmokingStatusCtrl vc = (SmokingStatusCtrl)c;
	                                vc.SmokingStatusGF.Acctid = acctid;
	                                if (!readOnly) {
	                                    vc.SmokingStatusGF.reload();
	                                    ((DataGridView)vc.SmokingStatusGF).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)vc.SmokingStatusGF).CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is ImplantableDeviceCtrl) {
	                                ImplantableDeviceCtrl idc = (ImplantableDeviceCtrl)c;
	                                idc.ImplantableDeviceGF.Acctid = acctid;
	                                if (!readOnly) {
	                                    // Unlike the sibling controls, this grid is reloaded with
	                                    // a false argument.
	                                    idc.ImplantableDeviceGF.reload(false);
	                                    ((DataGridView)idc.ImplantableDeviceGF).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)idc.ImplantableDeviceGF).CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is DeviceCtrl) {
	                                DeviceCtrl idc = (DeviceCtrl)c;
	                                idc.DeviceGF.Acctid = acctid;
	                                if (!readOnly) {
	                                    idc.DeviceGF.reload();
	                                    ((DataGridView)idc.DeviceGF).TextChanged += fieldTextChangedEH;
	                                    ((DataGridView)idc.DeviceGF).CellValueChanged += dgvhandler;
	                                }
	                            }
	                            else if (c is NumericUpDown) {
	                                NumericUpDown tb = (NumericUpDown)c;
	                                if (!readOnly) {
	                                    tb.TextChanged += numTextChangedEH;
	                                    tb.KeyDown += numKeyDownEH;
	                                }
	                                // A link takes precedence over the fid cases below. For
	                                // example, a field with fid -14 and a nonzero link gets only
	                                // the link handlers and no BMI recalculation.
	                                if (field.link != 0) {
	                                    c.Leave += fieldLinkDataEH;
	                                    c.Enter += fieldLinkDataEnterEH;
	                                } else if (field.fid == -14 || field.fid == -15 || field.fid == -16) {
	                                    // Fields -14, -15 and -16 trigger calcBmiEH on every text
	                                    // change, even on read-only records.
	                                    c.TextChanged += calcBmiEH;
	                                } else if (!readOnly && (field.fid == -19 || field.fid == -20)) {
	                                    // Fields -19 and -20 get focus handlers only when the
	                                    // record is editable.
	                                    c.GotFocus += new EventHandler(vitalSigns_GotFocus);
	                                    c.LostFocus += new EventHandler(vitalSigns_LostFocus);
	                                }
	                            }
	                            else if (field.type.Equals(Field.FieldType.drugallergy)) {
	                                // The field-type branches from here on apply only to controls
	                                // that matched none of the classes above.
	                                if (!readOnly)
	                                    c.DoubleClick += new EventHandler(allergyLV_DoubleClick);
	                            }
	                            else if (field.type.Equals(Field.FieldType.drugrx)) {
	                                if (!readOnly) {
	                                    c.DoubleClick += new EventHandler(medLV_DoubleClick);
	                                    // When the Tag holds a button list, the first button
	                                    // repeats the double-click action and the second opens the
	                                    // full drug list, so the list must have at least two
	                                    // entries.
	                                    List<Button> l = c.Tag as List<Button>;
	                                    if (l != null) {
	                                        l[0].Click += new EventHandler(medLV_DoubleClick);
	                                        l[1].Click += new EventHandler(btnShowAllDrugList_Click);
	                                    }
	                                }
	                            }
	                            else if (field.type.Equals(Field.FieldType.problemlist)) {
	                                if (!readOnly) {
	                                    c.DoubleClick += new EventHandler(problemLV_DoubleClick);
	                                    // For a problem-list field the Tag is a single Button, not
	                                    // the button list that ProblemGridField uses.
	                                    Button b = c.Tag as Button;
	                                    if (b != null)
	                                        b.Click += new EventHandler(btnShowAllProblemList_Click);
	                                }
	                            }
	                            else if (field.type.Equals(Field.FieldType.familyHistory)) {
	                                if (!readOnly)
	                                    c.DoubleClick += new EventHandler(familyLV_DoubleClick);
	                            }
	                            else if (field.type == Field.FieldType.picturelist) {
	                                ((NORMETOPicPanel)c).Init(acctid);
	                            }
	                        }
	                        // This second block runs in both normal and layout edit mode and
	                        // applies to every TextBox, whatever branch it took above. Only the
	                        // first matching fid or text case in the next chain is attached.
	                        if (c != null && c is TextBox) {
	                            TextBox tb = (TextBox)c;
	                            if (field.fid == 34) {
	                                tb.TextChanged += new EventHandler(mr_od_changed);
	                            } else if (field.fid == 36) {
	                                tb.TextChanged += new EventHandler(mr_os_changed);
	                            } else if (field.fid == 161) {
	                                tb.TextChanged += new EventHandler(mr_add_changed);
	                            } else if (string.Equals(field.text, "OD PD")) {
	                                tb.TextChanged += new EventHandler(mr_odpd_changed);
	                            } else if (string.Equals(field.text, "OS PD")) {
	                                tb.TextChanged += new EventHandler(mr_ospd_changed);
	                            } else if (string.Equals(field.text, "DPD")) {
	                                tb.TextChanged += new EventHandler(mr_dpd_changed);
	                            } else if (string.Equals(field.text, "NPD")) {
	                                tb.TextChanged += new EventHandler(mr_npd_changed);
	                            } else if (field.fid == 23) {
	                                // Fields 23 and 24 are forced read-only and collected into
	                                // lists that are created on first use, so the lists stay null
	                                // on pages without such fields.
	                                tb.ReadOnly = true; // old_cl_expdate_od
	                                if (clod == null) {
	                                    clod = new List<TextBox>();
	                                }
	                                clod.Add(tb);
	                            } else if (field.fid == 24) {
	                                tb.ReadOnly = true; // old_cl_expdate_odten
	                                if (clos == null) {
	                                    clos = new List<TextBox>();
	                                }
	                                clos.Add(tb);
	                            } else if ((names[fp.page].drug && (field.fid == 43 || field.fid == 48 || field.fid == 53 || field.fid == 58))) {
	                                tb.TextChanged += showDEAEH;
	                            } else if (field.fid == -153) tb.TextChanged += new EventHandler(processRaceGranular);
	                            else if (field.fid == -168) tb.TextChanged += new EventHandler(processEthnicityGranular);
	                            // This check is separate from the fid chain above, so a defaults
	                            // list is added on top of any handler already attached. The cast
	                            // assumes the control is a NORMETOListTextBox.
	                            if (field.hasDefaultsF9()) {
	                                ((NORMETOListTextBox)tb).f9s = getDefaultsF9(field.getDefaultF9Type());
	                                // The defaults list is installed whenever the field declares
	                                // one; the external-contact link on Leave is added only when
	                                // the admin object provides an external contacts supplier.
	                                if (admin.getExternalContactsSupplier() != null)
	                                    c.Leave += linkCLExternalEH;
	                            }
	                            // Descriptions are matched case-insensitively by uppercasing. The
	                            // first four cases are substring tests tried in order: a
	                            // description such as cl_od_base becomes CL_OD_BASE and gets
	                            // linkCLRX2, but one containing both CLRX and CL_OD_ gets only
	                            // linkCLRX.
	                            String upText = field.desc.ToUpper();
	                            if (upText.IndexOf("SPRX") != -1) { //Spectacle Rx
	                                tb.TextChanged += linkSPEH;
	                            } else if (upText.IndexOf("CLRX") != -1) {// Contact Rx
	                                tb.TextChanged += linkCLRX;
	                            } else if ((upText.IndexOf("CL_OD_") != -1)) {// Contact Rx
	                                tb.TextChanged += linkCLRX2;
	                            } else if ((upText.IndexOf("CL_OS_") != -1)) {// Contact Rx
	                                tb.TextChanged += linkCLRX2;
	                            } else if (upText.Equals("OLD_SP_OD")) {
	                                // OLD_SP_OD and OLD_SP_OS need an exact match of the whole
	                                // description. Their boxes are made read-only and collected
	                                // into lists created on first use.
	                                tb.ReadOnly = true; // old_rx_od
	                                if (spod == null) {
	                                    spod = new List<TextBox>();
	                                }
	                                spod.Add(tb);
	                            } else if (upText.Equals("OLD_SP_OS")) {
	                                tb.ReadOnly = true; // old_rx_os
	                                if (spos == null) {
	                                    spos = new List<TextBox>();
	                                }
	                                spos.Add(tb);
	                            }
	                            // Because && binds tighter than ||, link_row 4 qualifies on any
	                            // field type, while link_row 3 qualifies only on billCode fields.
	                            // Row 3 gets the modifier list and row 4 the description list.
	                            if ((field.type == normeto.libs.Field.FieldType.billCode && field.link_row == 3) || field.link_row == 4) {
	                                // billing modifier
	                                tb.TextChanged += billModEH;
	                                // Billing modifiers are fetched once and cached in billmods
	                                // for every later modifier field on the page.
	                                if (billmods == null)
	                                    billmods = admin.getBillMods();
	                                ((NORMETOListTextBox)tb).f9s = normeto.libs.Billing_Mod.getF9s(billmods, field.link_row == 3 ? normeto.libs.Billing_Mod.modType.modifier : normeto.libs.Billing_Mod.modType.description);
	                            }
	                        }
	                        // Add to Controls
	                        if (fc != null && c != null) {
	                            // Only the first control on each page is registered in the
	                            // container. Later Buttons, Labels, Panels and GroupBoxes on that
	                            // page are skipped silently; any other control is skipped after
	                            // being reported.
	                            if (fc.fieldControls.ContainsKey(fp.page)) {
	                                if ((c is Button || c is Label || c is Panel || c is GroupBox)) { //exception for 
	                                    // reducing redundant error messages.
	                                    continue;
	                                }
	                                // In edit mode, each extra control adds a block to dupSB:
	                                // field id, field type description and the tab caption,
	                                // followed by a blank line. For example, a second text box on
	                                // page 2 adds its fid, type and the caption of tab 2.
	                                if (editMode && dupSB != null) {
	                                    dupSB.Append("Field: " + field.fid.ToString());
	                                    dupSB.AppendLine();
	                                    dupSB.Append("Field Type: " + MeldeVo.GetEnumDescription(field.type));
	                                    dupSB.AppendLine();
	                                    dupSB.Append("Page: " + tabControl1.TabPages[fp.page].Text);
	                                    dupSB.AppendLine();
	                                    dupSB.AppendLine();
	                                }
	                                // continue skips AddControl, so the extra control stays on the
	                                // tab but is not registered in the container.
	                                continue;
	                            }
	                            // This is reached only for the first control of a page, which
	                            // becomes the container's control for that page index.
	                            fc.AddControl(fp.page, c);
	                        }
                        }
                    }
	            } catch(Exception ex) {
	               	// Any exception from one entry is shown through the logger's message box, and
	               	// the loop goes on with the next placement.
	               	normeto.opti.utilities.Logger.MessageBoxShow(ex);
	            }
            }
        }
    }
}
