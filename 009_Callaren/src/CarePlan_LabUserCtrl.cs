/*
 * Edits a lab order held in a MedRecPlanProcedure: a narrative, a procedure code and an optional
 * date. The code comes from a drop-down of lab orders or from a searchable code control limited to
 * LOINC and CPT. Two radio buttons pick the live input, and save reads only the one whose button
 * is checked. load fills the controls and chooses the mode by whether the stored code is in the
 * lab order list, save builds a new record, and clear returns to list mode with today's date.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using normeto.libs;
using static normeto.libs.NORMETOControl;
using normeto.opti.utilities;
using normeto.opti.uts;

namespace Callaren
{
    public partial class CarePlan_LabUserCtrl : UserControl, I_AuditLog_Control
    {
        #region Components

        private MedRecPlanProcedure r;
        private bool readOnly;
        private ControlWrapper ctrlWrap;

        #endregion


        
        #region Constructors

        /// <summary>
        ///     Required for Windows.Forms Class Composition Designer support
        /// </summary>
        public CarePlan_LabUserCtrl()
            : this(null, false, null)
        {
        }

        /// <summary>
        /// The combo is filled before load so the list-mode path has the lab orders to select from;
        /// a null record, as from the designer constructor, skips load.
        /// </summary>
        public CarePlan_LabUserCtrl(MedRecPlanProcedure r, bool readOnly, ControlWrapper ctrlWrap)
        {
            this.r = r;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;

            InitializeComponent();

            labCodeCmbBx.Items.AddRange(SelectableItem.laborderlist);
            labCodeUserCtrl.TitleLblText = "Code:";
            labCodeUserCtrl.setUmlsCodeSystems(new List<UmlsCodeFinder.CodeSystems>() { UmlsCodeFinder.CodeSystems.LOINC, UmlsCodeFinder.CodeSystems.CPT });

            if (this.r != null)
                load(this.r);
        }

        #endregion
        #region Functions

        /// <summary>
        /// Checking the list radio button here runs its handler, enabling the combo and disabling
        /// the search control; the date ends checked at today.
        /// </summary>
        public void clear()
        {
            labNarrativeRTB.Text = string.Empty;
            labCodeSelectableRadBtn.Checked = true;
            labCodeCmbBx.SelectedIndex = -1;
            labCodeUserCtrl.clear();


            labDTP.Checked = true;
            labDTP.Value = DateTime.Today;
        }
        public void load(MedRecPlanProcedure r)
        {
            labNarrativeRTB.Text = r.narrative != null ? r.narrative : string.Empty;

            if (r.Procedure != null && !String.IsNullOrEmpty(r.Procedure.Code))
            {
                // A code found in the lab order list, sorted by code, opens list mode; any other
                // code goes to the searchable control with its text and coding system.
                SelectableItem temp = ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(r.Procedure.Code, null), SelectableItem.getLaborderlistCodeSortedList(), SelectableItem.CompareCode());
                if (temp != null)
                {
                    labCodeSelectableRadBtn.Checked = true;
                    SelectableItem.setCode(labCodeCmbBx, r.Procedure.Code);
                }
                else
                {
                    labCodeSearchRadBtn.Checked = true;
                    Code code = new Code(r.Procedure.Code, r.Procedure.Text, null, r.Procedure.CodingSystem);
                    labCodeUserCtrl.setCode(code);
                }
            }

            // Setting a value outside MinDate..MaxDate would make the picker throw, so a missing
            // or out-of-range date is shown as today with the box unchecked, and save then writes
            // no date.
            if (r.dateTime.HasValue && r.dateTime.Value >= DateTime.MinValue && r.dateTime.Value <= DateTime.MaxValue && r.dateTime.Value >= labDTP.MinDate && r.dateTime.Value <= labDTP.MaxDate)
            {
                labDTP.Checked = true;
                labDTP.Value = r.dateTime.Value;
            }
            else
            {
                labDTP.Checked = true;
                labDTP.Value = DateTime.Today;
                labDTP.Checked = false;
            }
        }
        /// <summary>
        /// In search mode, a null code or an empty CodeStr leaves Procedure unset, as does having
        /// neither radio button checked.
        /// </summary>
        public void save(out MedRecPlanProcedure inst)
        {
            inst = new MedRecPlanProcedure();
            inst.narrative = labNarrativeRTB.Text;
            if (labCodeSelectableRadBtn.Checked)
                inst.Procedure = SelectableItem.getSelectable(labCodeCmbBx);
            else if (labCodeSearchRadBtn.Checked)
            {
                Code code = labCodeUserCtrl.getCode();
                if (code != null && !String.IsNullOrEmpty(code.CodeStr))
                    inst.Procedure = new SelectableItem(code.CodeStr, code.Description, code.CodeSystem);
            }

            if (labDTP.Checked)
                inst.dateTime = labDTP.Value;
        }

        private void labCodeSelectableRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (labCodeSelectableRadBtn.Checked)
            {
                labCodeCmbBx.Enabled = true;
                labCodeUserCtrl.Enabled = false;
            }
        }

        /// <summary>
        /// Guarding on Checked means only the newly checked button switches the inputs.
        /// </summary>
        private void labCodeSearchRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (labCodeSearchRadBtn.Checked)
            {
                labCodeUserCtrl.Enabled = true;
                labCodeCmbBx.Enabled = false;
            }
        }

        public void correctControlsPreProc()
        {
        }
        /// <summary>
        /// Gives a ControlTag caption to each input and radio button, the date picker included.
        /// </summary>
        public void correctControlsPostProc()
        {
            labNarrativeRTB.Tag = new ControlTag("Narrative");
            labCodeSelectableRadBtn.Tag = new ControlTag("Code - from list - set");
            labCodeCmbBx.Tag = new ControlTag("Code - from list");
            labCodeSearchRadBtn.Tag = new ControlTag("Code - searchable - set");
            labCodeUserCtrl.Tag = new ControlTag("Code - searchable");
            labDTP.Tag = new ControlTag("Date");
        }              

        #endregion
    }
}
