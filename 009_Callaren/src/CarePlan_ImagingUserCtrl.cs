/*
 * Edits an imaging procedure held in a MedRecPlanProcedure: a narrative, a procedure code, a
 * target-site code and an optional date. The procedure code comes from a drop-down of imaging
 * procedures or from a searchable code control limited to LOINC and CPT. Two radio buttons pick
 * which of these inputs is live and which one save reads. load fills the controls and picks the
 * mode by whether the stored code is in the list, save builds a new record from them, and clear
 * returns to list mode with today's date.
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
    public partial class CarePlan_ImagingUserCtrl : UserControl, I_AuditLog_Control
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
        public CarePlan_ImagingUserCtrl()
            : this(null, false, null)
        {
        }

        /// <summary>
        /// The record is loaded only after InitializeComponent has built the controls and the combo
        /// has been filled, since load writes into both; the designer constructor passes null and
        /// so skips the load, leaving neither radio button checked.
        /// </summary>
        public CarePlan_ImagingUserCtrl(MedRecPlanProcedure r, bool readOnly, ControlWrapper ctrlWrap)
        {
            this.r = r;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;

            InitializeComponent();

            imgCodeCmbBx.Items.AddRange(SelectableItem.imagingProcedures);
            imgCodeUserCtrl.TitleLblText = "Code:";
            imgCodeUserCtrl.setUmlsCodeSystems(new List<UmlsCodeFinder.CodeSystems>() { UmlsCodeFinder.CodeSystems.LOINC, UmlsCodeFinder.CodeSystems.CPT });
            imgTargetSiteCodeUserCtrl.TitleLblText = "Target Site Code:";

            if (this.r != null)
                load(this.r);
        }

        #endregion
        #region Functions

        /// <summary>
        /// Checking the list radio button here runs its handler, which enables the combo and
        /// disables the search control; the date ends checked at today, so saving a cleared form
        /// records today's date.
        /// </summary>
        public void clear()
        {
            imgNarrativeRTB.Text = string.Empty;
            imgCodeSelectableRadBtn.Checked = true;
            imgCodeCmbBx.SelectedIndex = -1;
            imgCodeUserCtrl.clear();
            imgTargetSiteCodeUserCtrl.clear();


            imgDTP.Checked = true;
            imgDTP.Value = DateTime.Today;
        }
        public void load(MedRecPlanProcedure r)
        {
            imgNarrativeRTB.Text = r.narrative != null ? r.narrative : string.Empty;

            // A missing procedure or an empty code leaves the radio buttons and both code inputs
            // as they were.
            if (r.Procedure != null && !String.IsNullOrEmpty(r.Procedure.Code))
            {
                // Looks the code up among the imaging procedures sorted by code; a hit selects
                // list mode, and a miss sends the code to the searchable control with its text and
                // coding system.
                SelectableItem temp = ValneVo.SearchList_GetFirstMatching<SelectableItem>(new SelectableItem(r.Procedure.Code, null), SelectableItem.getImagingProceduresCodeSortedList(), SelectableItem.CompareCode());
                if (temp != null)
                {
                    imgCodeSelectableRadBtn.Checked = true;
                    SelectableItem.setCode(imgCodeCmbBx, r.Procedure.Code);
                }
                else
                {
                    imgCodeSearchRadBtn.Checked = true;
                    Code code = new Code(r.Procedure.Code, r.Procedure.Text, null, r.Procedure.CodingSystem);
                    imgCodeUserCtrl.setCode(code);
                }
            }



            // An absent target site leaves the target-site control holding whatever it had.
            if (r.targetSite != null && !String.IsNullOrEmpty(r.targetSite.Code))
            {
                Code code = new Code(r.targetSite.Code, r.targetSite.Text, null, r.targetSite.CodingSystem);
                imgTargetSiteCodeUserCtrl.setCode(code);
            }


            // DateTimePicker throws when Value is set outside MinDate..MaxDate, so only an
            // in-range stored date is shown; otherwise the picker shows today but ends unchecked,
            // and save then writes no date.
            if (r.dateTime.HasValue && r.dateTime.Value >= DateTime.MinValue && r.dateTime.Value <= DateTime.MaxValue && r.dateTime.Value >= imgDTP.MinDate && r.dateTime.Value <= imgDTP.MaxDate)
            {
                imgDTP.Checked = true;
                imgDTP.Value = r.dateTime.Value;
            }
            else
            {
                imgDTP.Checked = true;
                imgDTP.Value = DateTime.Today;
                imgDTP.Checked = false;
            }
        }
        public void save(out MedRecPlanProcedure inst)
        {
            // In search mode, a null code or an empty CodeStr leaves Procedure at the new record's
            // default, as does having neither radio button checked.
            inst = new MedRecPlanProcedure();
            inst.narrative = imgNarrativeRTB.Text;
            if (imgCodeSelectableRadBtn.Checked)
                inst.Procedure = SelectableItem.getSelectable(imgCodeCmbBx);
            else if (imgCodeSearchRadBtn.Checked)
            {
                Code code = imgCodeUserCtrl.getCode();
                if (code != null && !String.IsNullOrEmpty(code.CodeStr))
                    inst.Procedure = new SelectableItem(code.CodeStr, code.Description, code.CodeSystem);
            }

            Code targetSiteCode = imgTargetSiteCodeUserCtrl.getCode();
            if (targetSiteCode != null && !String.IsNullOrEmpty(targetSiteCode.CodeStr))
                inst.targetSite = new SelectableItem(targetSiteCode.CodeStr, targetSiteCode.Description, targetSiteCode.CodeSystem);

            if (imgDTP.Checked)
                inst.dateTime = imgDTP.Value;
        }

        /// <summary>
        /// Only the button that became checked acts; the other button's unchecking event fails its
        /// guard, so each switch toggles the two inputs once.
        /// </summary>
        private void imgCodeSelectableRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if(imgCodeSelectableRadBtn.Checked)
            {
                imgCodeCmbBx.Enabled = true;
                imgCodeUserCtrl.Enabled = false;
            }
        }

        private void imgCodeSearchRadBtn_CheckedChanged(object sender, EventArgs e)
        {
            if(imgCodeSearchRadBtn.Checked)
            {
                imgCodeUserCtrl.Enabled = true;
                imgCodeCmbBx.Enabled = false;
            }
        }

        public void correctControlsPreProc()
        {
        }
        /// <summary>
        /// Gives ControlTag captions to the narrative, both code inputs, their radio buttons and
        /// the target-site control.
        /// </summary>
        public void correctControlsPostProc()
        {
            imgNarrativeRTB.Tag = new ControlTag("Narrative");
            imgCodeSelectableRadBtn.Tag = new ControlTag("Code - from list - set");
            imgCodeCmbBx.Tag = new ControlTag("Code - from list");
            imgCodeSearchRadBtn.Tag = new ControlTag("Code - searchable - set");
            imgCodeUserCtrl.Tag = new ControlTag("Code - searchable");
            imgTargetSiteCodeUserCtrl.Tag = new ControlTag("Target Site Code");
        }              

        #endregion
    }
}
