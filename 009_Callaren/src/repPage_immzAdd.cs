/*
 * Backs a form that adds or edits one immunization record. The constructor fills the pick lists
 * from code sets and, for an existing record, loads it into the controls through loadExisting.
 * btnVacAddUpdate_Click then reads the controls back into the same Immunization object and
 * collects a warning for each missing field. It saves the record, optionally adds it to the CCD
 * wrapper, raises the immzAdded callback and closes the form. Observations and the linked
 * designators, providers, organization and location are edited in child dialogs, whose callbacks
 * write into immz and the shared immzObs list. In read-only mode the same buttons open audit-log
 * viewers through ctrlWrap instead of editable dialogs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using static normeto.libs.CodeSets;

using RepPageProviderAdd_ALC = Callaren.AbeoLibsExtend.RepPageProviderAdd_ALC;

namespace Callaren
{
    public partial class repPage_immzAdd : Form, I_AuditLog_Control
    {
        #region ATTRIBUTES
        /// <summary>
        /// Service that stores the serialized record and writes the user log entries in
        /// saveImmunization.
        /// </summary>
        NORMETOAdmin admin;
        /// <summary>
        /// Account id passed to every save, user log entry and child dialog, and recorded in the
        /// view audit entry.
        /// </summary>
        int acctid;
        /// <summary>
        /// Optional CCD wrapper. When it is null the save skips the CCD step, and it is passed back
        /// in the Added event args either way.
        /// </summary>
        ccrWrapper ccrwrap;
        /// <summary>
        /// The record being edited. It is null only until the end of the constructor, which then
        /// creates a new Immunization, so handlers and the save can always write into it.
        /// </summary>
        Immunization immz;
        /// <summary>
        /// Caller's callback, raised at the end of btnVacAddUpdate_Click with the saved record,
        /// just before the form closes.
        /// </summary>
        EventHandler<Immunization.AddedEventArgs> immzAdded;
        /// <summary>
        /// Observations shown in obsListView. When the record arrives with RelatedObs, this is that
        /// same list object, so adding or removing entries here changes immz.RelatedObs at once,
        /// before any save.
        /// </summary>
        List<Observation> immzObs;
        /// <summary>
        /// Handler given to the observation dialog when a row is double-clicked in editable mode;
        /// it routes the edited observation back into obsAdded_Target.
        /// </summary>
        EventHandler<ObsCodeAddedEventArgs> codeAdded;
        /// <summary>
        /// CVX items sorted by display text, from which immzHistSiDt is built.
        /// </summary>
        List<SelectableItem> immzHistSiList;
        /// <summary>
        /// Table behind immzHistCodeCmbBx. The save handler looks up the selected code in it to
        /// recover the SelectableItem.
        /// </summary>
        DataTable immzHistSiDt;
        /// <summary>
        /// Binding source between the CVX table and its combo box. Its Sort property is what the
        /// two historical sort buttons change.
        /// </summary>
        BindingSource immzHistSiBs;
        /// <summary>
        /// NDC code table behind immzAdminCodeCmbBx, searched by the save handler for the chosen
        /// Code object.
        /// </summary>
        DataTable immzAdminSiDt;
        /// <summary>
        /// Binding source for the NDC combo box. Its Sort is switched between Code and
        /// CodeDescription by the administered sort buttons.
        /// </summary>
        BindingSource immzAdminSiBs;
        /// <summary>
        /// Route items merged from two code sets and sorted by text before being put into
        /// routeCodeComboBox.
        /// </summary>
        List<SelectableItem> adminRouteSIList;
        /// <summary>
        /// When true the form only displays. No view audit entry is written, the remove-row menu is
        /// not wired, and the link buttons open audit viewers instead of edit dialogs.
        /// </summary>
        bool readOnly;
        /// <summary>
        /// Audit-log context used only in read-only mode. When it is null in that mode, the link
        /// buttons do nothing.
        /// </summary>
        NORMETOControl.ControlWrapper ctrlWrap;
        #endregion


        #region PROPERTIES
        /// <summary>
        /// These button getters let the read-only branches of the link handlers pass the clicked
        /// button to RepPageProviderAdd_ALC.setAndInit.
        /// </summary>
        public Button PlacerOrderNumberHdSetBtn { get { return placerOrderNumberHdSetBtn; } }
        public Button FillerOrderNumberHdSetBtn { get { return fillerOrderNumberHdSetBtn; } }
        public Button EnteredByBtn { get { return enteredByBtn; } }
        public Button OrderingProviderBtn { get { return orderingProviderBtn; } }
        public Button AdminProviderBtn { get { return adminProviderBtn; } }
        public Button EnteringOrgSetBtn { get { return enteringOrgSetBtn; } }
        public Button AdminLocationBtn { get { return adminLocationBtn; } }
        /// <summary>
        /// Gives outside access to the observation list view, whose rows carry their Observation in
        /// Tag.
        /// </summary>
        public ListView ObsListView { get { return obsListView; } }

        #endregion

        #region CONSTRUCTOR, INITIALIZATION
        /// <summary>
        /// Editable-mode constructor. It forwards to the full one with readOnly false and no
        /// ctrlWrap.
        /// </summary>
        public repPage_immzAdd(Immunization _immz, NORMETOAdmin _admin, int _acctid, ccrWrapper _ccrwrap, EventHandler<Immunization.AddedEventArgs> _immzAdded) 
            : this(_immz, _admin, _acctid, _ccrwrap, _immzAdded, false, null)
        {

        }
        /// <summary>
        /// The order of steps matters here. Fields are stored first, then InitializeComponent
        /// creates the controls, then the combo boxes get their items and data sources. Only after
        /// that does loadExisting select values, because selecting by code or value needs the items
        /// to be present already.
        /// </summary>
        public repPage_immzAdd(Immunization _immz, NORMETOAdmin _admin, int _acctid, ccrWrapper _ccrwrap, EventHandler<Immunization.AddedEventArgs> _immzAdded,
            bool readOnly, NORMETOControl.ControlWrapper ctrlWrap)
        {
            // Start and end markers are written to TempLog around the constructor body.
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            admin = _admin;
            acctid = _acctid;
            immz = _immz;
            ccrwrap = _ccrwrap;
            immzAdded = _immzAdded;
            this.readOnly = readOnly;
            this.ctrlWrap = ctrlWrap;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            if(readOnly)
                NORMETOControl.setDateTimePickerValuesToMin(this); 
            bool immzObsLoaded = false;
            if (immz != null)
            {
                // Opening an existing record for editing writes a View audit entry keyed by the
                // record's fid. Read-only display and new records write none.
                if (!readOnly && AuditLog_Status.auditLogIsEnabled())
                {
                    AuditLog_RecordAction rc = new AuditLog_RecordAction(acctid, null, false, immz.fid, null, "ehr_file", 
                        0, NORMETOAdmin.DataType.Immunization, NORMETOAdmin.DataActionType.View);
                    rc.description = $"Displaying Immunization";
                    AuditLog_RecordAction.add(rc);
                }
                // The record's own observation list is reused rather than copied, so immzObs and
                // immz.RelatedObs stay the same object.
                if (immz.RelatedObs != null)
                {
                    immzObs = immz.RelatedObs;
                    immzObsLoaded = true;
                }
            }
            // A new record, or one without observations, starts with an empty list.
            if (!immzObsLoaded)
                immzObs = new List<Observation>();
            //VACCINE type
            ValneVo.AddRange(ref immzHistSiList, SelectableItem.cvx.ToList());
            // CVX items are sorted by text and turned into a DataTable. ValueMember Code makes
            // SelectedValue the plain code string, which loadExisting sets and the save handler
            // looks up. The initial display sort is Description.
            ValneVo.Sort(ref immzHistSiList, SelectableItem.CompareText());
            immzHistSiDt = SelectableItemExtension.getDT("ImmzHistSiTable", immzHistSiList, false);
            immzHistSiBs = new BindingSource();
            immzHistSiBs.DataSource = immzHistSiDt;
            immzHistCodeCmbBx.DataSource = immzHistSiBs;
            immzHistCodeCmbBx.ValueMember = "Code";
            immzHistCodeCmbBx.DisplayMember = "Display";
            immzHistSiBs.Sort = "Description";

            //ADMIN type
            immzAdminSiDt = Ndc.CodeDt();
            // The NDC table comes from Ndc.CodeDt. Its starting sort, CodeDescription, is the same
            // column the Description sort button sets.
            immzAdminSiBs = new BindingSource();
            immzAdminSiBs.DataSource = immzAdminSiDt;
            immzAdminCodeCmbBx.DataSource = immzAdminSiBs;
            immzAdminCodeCmbBx.ValueMember = "Code";
            immzAdminCodeCmbBx.DisplayMember = "Display";
            immzAdminSiBs.Sort = "CodeDescription";

            // The RxNorm alternative for the administered code. The save handler reads this
            // control only while the RxNorm radio button is checked.
            immzAdminCodeUserCtrl.TitleLblText = "Code:";
            immzAdminCodeUserCtrl.searchType = CodeUserCtrlVertical.SearchType.RxNormCodeFinder;
            //Fill in the boxes with selectable items///////////////////////////
            vacManufacturer.Items.AddRange(SelectableItem.VaccineManufacturers);
            // The designer put placeholder items into several of these combo boxes, so each one is
            // cleared before its real code set is added.
            completionStatusComboBox.Items.Clear();
            completionStatusComboBox.Items.AddRange(SelectableItem.completionStatus);
            actionCodeComboBox.Items.Clear();
            actionCodeComboBox.Items.AddRange(SelectableItem.actionStatus);
            noteTypeComboBox.Items.Clear();
            noteTypeComboBox.Items.AddRange(SelectableItem.immzInfSource);
            refusalReasonComboBox.Items.Clear();
            refusalReasonComboBox.Items.AddRange(SelectableItem.refusal);
            // An empty item is appended so that a refusal reason can be put back to blank after
            // one has been chosen.
            refusalReasonComboBox.Items.Add(new SelectableItem("", ""));
            refusalReason2ComboBox.Items.Clear();
            refusalReason2ComboBox.Items.AddRange(SelectableItem.refusal2);
            refusalReason2ComboBox.Items.Add(new SelectableItem("", ""));
            routeCodeComboBox.Items.Clear();

            // Two route code sets are merged into one list and sorted by text before filling the
            // route combo box.
            ValneVo.AddRange(ref adminRouteSIList, SelectableItem.medroutesccd.ToList());
            ValneVo.AddRange(ref adminRouteSIList, SelectableItem.routeOfAdministrationNcit.ToList());
            ValneVo.Sort(ref adminRouteSIList, SelectableItem.CompareText());

            routeCodeComboBox.Items.AddRange(ValneVo.ToArray<SelectableItem>(adminRouteSIList));
            adminSiteComboBox.Items.Clear();
            adminSiteComboBox.Items.AddRange(SelectableItem.adminSite);
            //////////////////////////////////////////////////////////////////

            HierarchicalDesignator.SetStatusLabel(false, null, placerOrderNumberHdStatusLbl, null);
            // Every link status label is first reset to the unset state. The block below then
            // overwrites only the labels for links the record actually holds.
            HierarchicalDesignator.SetStatusLabel(false, null, fillerOrderNumberHdStatusLbl, null);
            Provider.SetStatusLabel(false, null, enteredByStatusLabel, null);
            Provider.SetStatusLabel(false, null, orderingProviderStatusLabel, null);
            Provider.SetStatusLabel(false, null, adminProviderStatusLabel, null);
            Provider.SetStatusLabel(false, null, enteringOrgStatusLbl, null);
            Facility.SetStatusLabel(false, null, adminLocationStatusLabel, null);

            // Each link present on the record sets its label from that link's own complete flag.
            if (immz != null)
            {
                if (immz.PlacerOrderNumberHD != null)
                    HierarchicalDesignator.SetStatusLabel(immz.PlacerOrderNumberHD.complete, immz.PlacerOrderNumberHD, placerOrderNumberHdStatusLbl, null);
                if (immz.FillerOrderNumberHD != null)
                    HierarchicalDesignator.SetStatusLabel(immz.FillerOrderNumberHD.complete, immz.FillerOrderNumberHD, fillerOrderNumberHdStatusLbl, null);
                if (immz.EnteredBy != null)
                    Provider.SetStatusLabel(immz.EnteredBy.complete, immz.EnteredBy, enteredByStatusLabel, null);
                if (immz.OrderingProvider != null)
                    Provider.SetStatusLabel(immz.OrderingProvider.complete, immz.OrderingProvider, orderingProviderStatusLabel, null);
                if (immz.AdministeringProvider != null)
                    Provider.SetStatusLabel(immz.AdministeringProvider.complete, immz.AdministeringProvider, adminProviderStatusLabel, null);
                // The entering organization is an HL7_CE rather than a Provider, so it uses the
                // HL7_CE status helper.
                if (immz.EnteringOrganization != null)
                    HL7_CE.SetStatusLabel(immz.EnteringOrganization.complete, immz.EnteringOrganization, enteringOrgStatusLbl, null);
                if (immz.AdministeringLocation != null)
                    Facility.SetStatusLabel(immz.AdministeringLocation.complete, immz.AdministeringLocation, adminLocationStatusLabel, null);

            }
            // Created once and reused for every double-click edit of an observation.
            codeAdded = new EventHandler<ObsCodeAddedEventArgs>(obsAdded_Target);
            // Double-click opens an observation in both modes. Right-click removal is wired only
            // when the form is editable.
            obsListView.DoubleClick += obsListView_DoubleClick;
            if (!readOnly)
            {
                obsListView.MouseClick += obsListView_MouseClick;
                removeRowMenuItem.Click += removeObs;
            }

            // A new record gets the Add title and button text, and the action code is preselected
            // as "Add-Insert".
            if (immz == null)
            {
                this.Text = "Add Immunization";
                btnVacAddUpdate.Text = "Add";
                SelectableItem.setCode(actionCodeComboBox, "Add-Insert");
            }
            else
            {
                this.Text = "Edit Immunization";
                btnVacAddUpdate.Text = "Update";
                // The existing record is loaded into the controls only after all lists have been
                // filled above.
                loadExisting(immz);
            }
            // The empty record is created after loadExisting, so later handlers and the save can
            // write into immz without null checks. Its Existing flag then decides in
            // saveImmunization whether to insert or update.
            if (immz == null)
                immz = new Immunization();
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the row context menu, when
        /// managed resources are being released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }
        /// <summary>
        /// Copies each field that is set on the record into its control. Null or empty fields leave
        /// the control at its default, so each date checkbox is checked only when the record holds
        /// that date. It ends by listing the observations, showing the index and setting the
        /// integrity label.
        /// </summary>
        public void loadExisting(Immunization immz)
        {
            if (immz.FillerOrderNumber != null)
            {
                if (!string.IsNullOrEmpty(immz.FillerOrderNumber.Code))
                    fillerOrderNumberTextBox.Text = immz.FillerOrderNumber.Code;
            }
            if (immz.PlaceOrderNumber != null)
            {
                if (!string.IsNullOrEmpty(immz.PlaceOrderNumber.Code))
                    placerOrderNumberTextBox.Text = immz.PlaceOrderNumber.Code;
            }
            // Setting the checkbox along with the picker matters, because the save handler reads
            // the date only while the checkbox is checked.
            if (immz.StartTime != null)
            {
                administrationStartTimePicker.Value = immz.StartTime.Value;
                adminStartTimeCB.Checked = true;
            }
            if (immz.EndTime != null)
            {
                administrationEndTimePicker.Value = immz.EndTime.Value;
                adminEndTimeCB.Checked = true;
            }
            // Selection by value works because immzHistCodeCmbBx uses Code as its ValueMember.
            if (immz.ID != null && !string.IsNullOrEmpty(immz.ID.Code))
                immzHistCodeCmbBx.SelectedValue = immz.ID.Code;
            if (immz.AdministeredId != null && !string.IsNullOrEmpty(immz.AdministeredId.Code))
            {
                // An administered code counts as NDC only if it is found in Ndc.CodeList by code
                // comparison. It then selects the NDC radio and combo. Any other code goes into
                // the RxNorm control with its stored name and coding system.
                Code testCode = new Code();
                testCode.CodeStr = immz.AdministeredId.Code;
                //If ndc search list for code to determine whether or not the adminCode is an NDC code.
                var selectableItem = ValneVo.SearchList_GetFirstMatching<Code>(testCode, Ndc.CodeList(), Code.CompareCode());
                if (selectableItem != null)
                {
                    immzAdminCodeNdcRadBtn.Checked = true;
                    immzAdminCodeCmbBx.SelectedValue = immz.AdministeredId.Code;
                }
                else
                {
                    //If not NDC treat the code as RxNorm
                    immzAdminCodeRxNormRadBtn.Checked = true;
                    Code code = new Code(immz.AdministeredId.Code, immz.AdministeredId.Name, null, immz.AdministeredId.CodingSystem);
                    immzAdminCodeUserCtrl.setCode(code);
                }
            }
            if (!string.IsNullOrEmpty(immz.Amount))
                vacAmount.Text = immz.Amount;
            if (immz.Units != null)
            {
                if (!string.IsNullOrEmpty(immz.Units.Code))
                    unitTypeTextBox.Text = immz.Units.Code;
            }
            if (!string.IsNullOrEmpty(immz.Notes))
                notesRichTextBox.Text = immz.Notes;
            if (immz.NotesCode != null)
            {
                if (!string.IsNullOrEmpty(immz.NotesCode.Code))
                    SelectableItem.setCode(noteTypeComboBox, immz.NotesCode.Code);
            }
            if (!string.IsNullOrEmpty(immz.Lot))
                vacLot.Text = immz.Lot;
            if (immz.SubstanceExpirationDate != null)
            {
                // A stored DateTime.MinValue counts as no date, so the picker keeps its value and
                // the checkbox stays clear.
                if (!DateTime.MinValue.Equals(immz.SubstanceExpirationDate))
                {
                    substanceExpirationDatePicker.Value = immz.SubstanceExpirationDate.Value;
                    subExpDateCB.Checked = true;
                }
            }
            if (immz.Manufacturer != null)
            {
                if (!string.IsNullOrEmpty(immz.Manufacturer.Code))
                    SelectableItem.setCode(vacManufacturer, immz.Manufacturer.Code);
            }
            if (immz.RefusalCode != null)
            {
                if (!string.IsNullOrEmpty(immz.RefusalCode.Code))
                    SelectableItem.setCode(refusalReasonComboBox, immz.RefusalCode.Code);
            }
            if (immz.Refusal2Code != null)
            {
                if (!string.IsNullOrEmpty(immz.Refusal2Code.Code))
                    SelectableItem.setCode(refusalReason2ComboBox, immz.Refusal2Code.Code);
            }
            if (!string.IsNullOrEmpty(immz.CompletionStatus))
                SelectableItem.setCode(completionStatusComboBox, immz.CompletionStatus);
            if (!string.IsNullOrEmpty(immz.ActionCode))
                SelectableItem.setCode(actionCodeComboBox, immz.ActionCode);
            if (immz.RouteCode != null) 
            {
                if (!string.IsNullOrEmpty(immz.RouteCode.Code))
                    SelectableItem.setCode(routeCodeComboBox, immz.RouteCode.Code);
            }
            if (immz.SiteCode != null)
            {
                if (!string.IsNullOrEmpty(immz.SiteCode.Code))
                    SelectableItem.setCode(adminSiteComboBox, immz.SiteCode.Code);
            }
            // Each stored observation is appended at the end (index -1), so rows follow the list
            // order.
            if (immz.RelatedObs != null)
            {
                foreach (Observation smz in immz.RelatedObs)
                {
                    AddObsToListView(smz, -1);
                }
            }

            // The index is shown as a plain number. The save handler parses it back from this box.
            indexTextBox.Text = immz.Index.ToString();
            updateRecordIntegrity(immz);
        }
        /// <summary>
        /// Shows the record's ContainsErrors flag as red "Contains errors" or green "OK". It is
        /// called after loading and after each save.
        /// </summary>
        private void updateRecordIntegrity(Immunization i)
        {
            if (i.ContainsErrors)
            {
                recordIntegrityLabel.Text = "Contains errors";
                recordIntegrityLabel.ForeColor = Color.Red;
            }
            else
            {
                recordIntegrityLabel.Text = "OK";
                recordIntegrityLabel.ForeColor = Color.Green;
            }
        }
        /// <summary>
        /// Serializes the whole record. If i.Existing is false it inserts a new ehr file; otherwise
        /// it replaces the file named by i.Fid. Either way it then writes a user log entry for the
        /// add or the edit.
        /// </summary>
        private void saveImmunization(int acctid, Immunization i)
        {
            string output = NORMETOAdmin.Serialize(i);
            if (!i.Existing)
            {
                admin.saveEhrFile(acctid, 2, Wrapper.StrToByteArray(output),
                    NORMETOAdmin.DataViewType.Immunization);
                admin.addUserLog(38, 1, "Immunization added", 1, acctid);
            }
            else
            {
                admin.updateEhrFile(i.Fid, Wrapper.StrToByteArray(output), 2, 
                    NORMETOAdmin.DataViewType.Immunization, acctid);
                admin.addUserLog(38, 2, "Immunization edited", 2, acctid);
            }
        }
        /// <summary>
        /// Empties the text boxes and clears the combo box selections. immzObs gets a fresh list,
        /// which detaches it from immz.RelatedObs. Date pickers, checkboxes and list view rows are
        /// left as they are.
        /// </summary>
        private void clearImmunizationTab()
        {
            placerOrderNumberTextBox.Text = "";
            fillerOrderNumberTextBox.Text = "";
            immzHistCodeCmbBx.SelectedIndex = -1;
            immzAdminCodeCmbBx.SelectedIndex = -1;
            vacAmount.Text = "";
            unitTypeTextBox.Text = "";
            notesRichTextBox.Text = "";
            noteTypeComboBox.SelectedIndex = -1;
            vacLot.Text = "";
            vacManufacturer.SelectedIndex = -1;
            refusalReasonComboBox.SelectedIndex = -1;
            refusalReason2ComboBox.SelectedIndex = -1;
            routeCodeComboBox.SelectedIndex = -1;
            adminSiteComboBox.SelectedIndex = -1;
            immzObs = new List<Observation>();
        }
        #endregion
        
        #region GENERAL EVENT HANDLERS
        /// <summary>
        /// Callback from the observation dialog. For an edited observation, the matching row is
        /// removed and the new row goes in at the same position. A new observation is added to
        /// immzObs and appended. If no row matches, the index stays -1 and the row is appended.
        /// </summary>
        private void obsAdded_Target(object sender, ObsCodeAddedEventArgs e)
        {
            int index = -1;
            if (e.existing)
                index = RemoveMatchingObsFromListView(e.observation);
            else
                immzObs.Add(e.observation);
            AddObsToListView(e.observation, index);
        }
        /// <summary>
        /// Opens the observation dialog modally with no existing observation. Its result arrives
        /// through obsAdded_Target.
        /// </summary>
        private void saveObsBtn_Click(object sender, EventArgs e)
        {
            repPage_obsAdd.Settings s = new repPage_obsAdd.Settings();
            s.parentType = Observation.ParentType.ObservationRequest;
            EventHandler<ObsCodeAddedEventArgs> onObsCodeAdded = new EventHandler<ObsCodeAddedEventArgs>(obsAdded_Target);
            repPage_obsAdd f = new repPage_obsAdd(s, onObsCodeAdded, null, acctid);
            f.ShowDialog();
        }
        /// <summary>
        /// Reads every control back into immz. Each missing required field becomes a warning
        /// instead of stopping the save. The record is then saved, the warnings are shown, the
        /// integrity label is updated, the CCD is updated if a wrapper exists, immzAdded is raised
        /// and the form closes.
        /// </summary>
        private void btnVacAddUpdate_Click(object sender, EventArgs e)
        {
            SelectableItem adminSi = null;
            // The historical code is looked up through Rows.Find, which searches by the table's
            // primary key. The SelectableItem stored in that row's SelectableItemObj column is
            // taken.
            if (immzHistCodeCmbBx.SelectedValue != null && immzHistCodeCmbBx.SelectedValue is string)
            {
                DataRow row = immzHistSiDt.Rows.Find(immzHistCodeCmbBx.SelectedValue);
                adminSi = row.getValueForColumn<SelectableItem>("SelectableItemObj");
            }
            Code adminCode = null;
            // The administered code comes from whichever radio button is checked: the NDC combo
            // (ignoring the value "None") or the RxNorm control. The code system id and name set
            // below are carried into AdministeredId.
            if (immzAdminCodeNdcRadBtn.Checked)
            {
                if (immzAdminCodeCmbBx.SelectedValue != null && immzAdminCodeCmbBx.SelectedValue is string && (string)immzAdminCodeCmbBx.SelectedValue != "None")
                {
                    DataRow row = immzAdminSiDt.Rows.Find(immzAdminCodeCmbBx.SelectedValue);
                    adminCode = row.getValueForColumn<Code>("CodeObj");
                    if (adminCode != null)
                    {
                        adminCode.CodeSystem = "2.16.840.1.113883.6.69";
                        adminCode.codeSystemName = "NDC";
                    }
                }
            }
            else if (immzAdminCodeRxNormRadBtn.Checked) 
            {
                adminCode = immzAdminCodeUserCtrl.getCode();
                if (adminCode != null)
                {
                    adminCode.CodeSystem = "2.16.840.1.113883.6.88";
                    adminCode.codeSystemName = "RxNORM";
                }
            }
            SelectableItem mnfctr = vacManufacturer.SelectedItem as SelectableItem;
            
            Immunization i = immz;
            // Warnings from any earlier save are cleared first, so ContainsErrors reflects only
            // this pass.
            i.clearErrors();
            // The placer order number is optional, and an empty box clears it. An empty filler box
            // keeps the old filler value and adds a warning.
            if (!string.IsNullOrEmpty(placerOrderNumberTextBox.Text))
            {
                i.PlaceOrderNumber = new ICodeType();
                i.PlaceOrderNumber.Code = placerOrderNumberTextBox.Text;
            }
            else
                i.PlaceOrderNumber = null;
            if (!string.IsNullOrEmpty(fillerOrderNumberTextBox.Text))
            {
                i.FillerOrderNumber = new ICodeType();
                i.FillerOrderNumber.Code = fillerOrderNumberTextBox.Text;
            }
            else
                i.addError("Missing filler order number");
            //Administration start time/end time return null if checkboxes are not checked.
            if (adminStartTimeCB.Checked)
                i.StartTime = administrationStartTimePicker.Value;
            else
                i.StartTime = null;

            // An unchecked box stores no end time, even if the picker shows a date.
            if (adminEndTimeCB.Checked)
                i.EndTime = administrationEndTimePicker.Value;
            else
                i.EndTime = null;

            // With no historical code chosen, ID keeps its earlier value and a warning is added. A
            // missing administered code below just sets AdministeredId to null, with no warning.
            if (adminSi != null && !string.IsNullOrEmpty(adminSi.Code))
            {
                i.ID = new ICodeType();
                i.ID.Code = adminSi.Code;
                i.ID.Name = adminSi.Text;
                i.ID.CodingSystem = adminSi.CodingSystem;
            }
            else
                i.addError("Missing vaccine code (historical)");
            // The name and coding system are taken from the Code object, so the NDC or RxNorm
            // system set above is the one stored.
            if (adminCode != null && !string.IsNullOrEmpty(adminCode.CodeStr))
            {
                i.AdministeredId = new ICodeType();
                i.AdministeredId.Code = adminCode.CodeStr;
                i.AdministeredId.Name = adminCode.Description;
                i.AdministeredId.CodingSystem = adminCode.CodeSystem;
            }
            else
                i.AdministeredId = null;
            // Unit rules, traced. Amount "0.5" with an empty unit box adds "Missing unit of
            // measurement". Amount "999" sets hasUnits and needs no unit. If i.Amount is null at
            // this point, hasUnits is also true.
            bool hasUnits = false;
            if (!string.IsNullOrEmpty(vacAmount.Text))
                i.Amount = vacAmount.Text;
            else
                i.addError("Missing administered amount");
            if (i.Amount != null)
            {
                if (!i.Amount.Equals("999"))
                {
                    if (string.IsNullOrEmpty(unitTypeTextBox.Text))
                        i.addError("Missing unit of measurement");
                }
                else
                    hasUnits = true;
            }
            else
                hasUnits = true;
            // Units is set only when the unit box holds a code found in the UCUM array. An
            // unrecognized code adds the warning unless hasUnits is true.
            if (!string.IsNullOrEmpty(SelectableItem.getText(SelectableItem.getUcumArr(), unitTypeTextBox.Text)))
            {
                i.Units = new ICodeType();
                i.Units.Code = unitTypeTextBox.Text;
                i.Units.Name = SelectableItem.getText(SelectableItem.getUcumArr(), i.Units.Code);
                i.Units.CodingSystem = SelectableItem.ucumSystem;
            }
            else if (!hasUnits)
                i.addError("Missing unit of measurement");
            // The action code is required. With nothing selected, the old value stays and a
            // warning is added.
            if (actionCodeComboBox.SelectedItem != null)
                i.ActionCode = SelectableItem.getCode(actionCodeComboBox);
            else
                i.addError("Missing action code");
            if (!string.IsNullOrEmpty(notesRichTextBox.Text))
                i.Notes = notesRichTextBox.Text;
            else
                i.Notes = null;
            // NotesCode is written only when a note type is chosen. Choosing none leaves any
            // earlier NotesCode, and note text without a type adds a warning.
            if (noteTypeComboBox.SelectedItem is SelectableItem)
            {
                i.NotesCode = new ICodeType();
                i.NotesCode.Code = SelectableItem.getCode(noteTypeComboBox);
                i.NotesCode.Name = SelectableItem.getText(SelectableItem.immzInfSource, i.NotesCode.Code);
                i.NotesCode.CodingSystem = SelectableItem.immzInfSourceSystem;
            }
            if (!string.IsNullOrEmpty(i.Notes) && !(noteTypeComboBox.SelectedItem is SelectableItem))
                i.addError("Missing notes code when notes is filled");
            // A note type whose code is the literal "00" requires a lot number.
            if (noteTypeComboBox.SelectedItem != null)
            {
                if (SelectableItem.getCode(noteTypeComboBox) == "00" && string.IsNullOrEmpty(vacLot.Text))
                    i.addError("Missing lot number when notes code is filled");
            }
            // The lot is written only when the box is not empty, so clearing the box keeps the
            // earlier lot.
            if (!string.IsNullOrEmpty(vacLot.Text))
                i.Lot = vacLot.Text;
            // The expiration date and manufacturer change only when a manufacturer with both a
            // code and text is chosen. Otherwise both keep their earlier values, whatever the date
            // checkbox shows.
            if (mnfctr != null && !string.IsNullOrEmpty(mnfctr.Code) && !string.IsNullOrEmpty(mnfctr.Text))
            {
                if (subExpDateCB.Checked)
                    i.SubstanceExpirationDate = substanceExpirationDatePicker.Value;
                else
                    i.SubstanceExpirationDate = null;
                i.Manufacturer = new ICodeType();
                i.Manufacturer.Code = mnfctr.Code;
                i.Manufacturer.Name = mnfctr.Text;
            }

            //REFUSAL REASON
            i.RefusalCode = new ICodeType();
            // RefusalCode is replaced by a new, empty ICodeType on every save. It is filled only
            // when a reason is chosen and the completion status code is "RE". With any other
            // status the stored reason is therefore empty, not null.
            if (refusalReasonComboBox.SelectedItem != null && SelectableItem.getCode(completionStatusComboBox).Equals("RE"))
            {
                i.RefusalCode.Code = SelectableItem.getCode(refusalReasonComboBox);
                i.RefusalCode.Name = SelectableItem.getText(SelectableItem.refusal, i.RefusalCode.Code);
                i.RefusalCode.CodingSystem = SelectableItem.refusalSystem;
            }
            //REFUSAL REASON (2)
            i.Refusal2Code = new ICodeType();
            // Same rule for the second reason, except that its coding system is looked up per item
            // in the refusal2 set.
            if (refusalReason2ComboBox.SelectedItem != null && SelectableItem.getCode(completionStatusComboBox).Equals("RE"))
            {
                i.Refusal2Code.Code = SelectableItem.getCode(refusalReason2ComboBox);
                i.Refusal2Code.Name = SelectableItem.getText(SelectableItem.refusal2, i.Refusal2Code.Code);
                i.Refusal2Code.CodingSystem = SelectableItem.getCodeSystem(SelectableItem.refusal2, i.Refusal2Code.Code);
            }
            //COMPLETION STATUS
            if (completionStatusComboBox.SelectedItem != null)
                i.CompletionStatus = SelectableItem.getCode(completionStatusComboBox);
            // The route is stored only when getSelectable returns an item, and it keeps that
            // item's own coding system.
            if (routeCodeComboBox.SelectedItem != null)
            {
                SelectableItem routeSI = SelectableItem.getSelectable(routeCodeComboBox);
                if (routeSI != null)
                {
                    i.RouteCode = new ICodeType();
                    i.RouteCode.Code = routeSI.Code;
                    i.RouteCode.Name = routeSI.Text;
                    i.RouteCode.CodingSystem = routeSI.CodingSystem;
                }
            }
            // The site name is found in the adminSite set, and its coding system is fixed to
            // adminSiteSystem.
            if (adminSiteComboBox.SelectedItem != null)
            {
                i.SiteCode = new ICodeType();
                i.SiteCode.Code = SelectableItem.getCode(adminSiteComboBox);
                i.SiteCode.Name = SelectableItem.getText(SelectableItem.adminSite, i.SiteCode.Code);
                i.SiteCode.CodingSystem = SelectableItem.adminSiteSystem;
            }
            if (!string.IsNullOrEmpty(indexTextBox.Text))
            {
                try
                {
                    // The index is parsed as Int16. "12" gives 12, while "40000" or "abc" throws,
                    // is caught, and leaves the previous Index.
                    i.Index = (int)Convert.ToInt16(indexTextBox.Text);
                }
                catch (Exception)
                {
                    //do nothing
                }
            }

            //CUSTOM
            i.RelatedObs = immzObs;
            // RelatedObs is assigned before serializing, so the observations are saved with the
            // record.
            saveImmunization(acctid, i);
            
            // Warnings are only shown to the user; the save has already happened.
            if (i.ContainsErrors)
                MessageBox.Show(i.ErrorMessage + "\r\n\r\nThis Immunization contains warnings. It will still be stored in the database, and placed in the CCD, but it can not be sent to the immunization registry until it is completed.");
            updateRecordIntegrity(i);

            //ADD IMMUNIZATION TO CCD
            try
            {
                // The CCD entry uses the historical code, the amount, the start picker, the lot
                // and the manufacturer. Any exception in this block is swallowed, so the callback
                // and Close still run.
                if (ccrwrap != null)
                {
                    ccrwrap.addCCRImmunization(adminSi.Code, adminSi.Text,
                         vacAmount.Text, SelectableItem.getText(SelectableItem.getUcumArr(), SelectableItem.getCode(unitTypeTextBox)),
                         administrationStartTimePicker.Value, vacLot.Text, mnfctr != null ? mnfctr.Text : "",
                         mnfctr != null ? mnfctr.Code : "");
                }
            }
            catch (Exception)
            {
                //do nothing
            }
            // The event args carry both the saved record and the CCD wrapper.
            Immunization.AddedEventArgs newEventArgs = new Immunization.AddedEventArgs(i, ccrwrap);
            immzAdded(this, newEventArgs);
            
            this.Close();
        }
        private void closeBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Reached only from the row context menu, which obsListView_MouseClick shows after a
        /// right-click on the focused row. It removes the selected row's Observation from immzObs
        /// (and so from a shared immz.RelatedObs) and then removes its row.
        /// </summary>
        private void removeObs(object sender, EventArgs e)
        {
            Observation obs = (Observation)obsListView.SelectedItems[0].Tag;
            immzObs.Remove(obs);
            RemoveMatchingObsFromListView(obs);
        }
        /// <summary>
        /// Builds nine cells in the order of the designer's column headers, from Sub-ID to Result
        /// Status. Each cell is filled inside its own try block, so an exception from a null part
        /// of the observation blanks only that cell. A negative index appends the row; otherwise
        /// the row is inserted there. Tag keeps the Observation for later removal and editing.
        /// </summary>
        public void AddObsToListView(Observation obs, int index)
        {
            string[] stringValArray = new string[9];
            for (int i = 0; i < 9; i++)
            {
                try
                {
                    switch (i)
                    {
                        case 0:
                            stringValArray[i] = obs.SubId.ToString();
                            break;
                        case 1:
                            if (!string.IsNullOrEmpty(obs.Identifier.Identifier))
                                stringValArray[i] = obs.Identifier.Identifier;
                            else
                                stringValArray[i] = "";
                            break;
                        case 2:
                            if (!string.IsNullOrEmpty(obs.Identifier.NameOfCodingSystem))
                                stringValArray[i] = obs.Identifier.NameOfCodingSystem;
                            else
                                stringValArray[i] = "";
                            break;
                        case 3:
                            if (!string.IsNullOrEmpty(obs.Identifier.Text))
                                stringValArray[i] = obs.Identifier.Text;
                            else
                                stringValArray[i] = "";
                            break;
                        case 4:
                            // The Date cell uses the yyyy/MM/dd format.
                            if (obs.DateTime != null)
                                stringValArray[i] = obs.DateTime.Value.ToString("yyyy/MM/dd");
                            else
                                stringValArray[i] = "";
                            break;
                        case 5:
                            if (!string.IsNullOrEmpty(obs.Identifier.OriginalText))
                                stringValArray[i] = obs.Identifier.OriginalText;
                            else
                                stringValArray[i] = "";
                            break;
                        case 6:
                            // The numeric cell is written only when the observation has an Nm
                            // value.
                            if (obs.ObservationValue.Nm != null)
                                if (!string.IsNullOrEmpty(obs.ObservationValue.Nm.NumericValue.ToString()))
                                    stringValArray[i] = obs.ObservationValue.Nm.NumericValue.ToString();
                            break;
                        case 7:
                            if (obs != null && obs.Units != null && !string.IsNullOrEmpty(obs.Units.Text))
                                stringValArray[i] = obs.Units.Text;
                            else
                                stringValArray[i] = "";
                            break;
                        case 8:
                            if (!string.IsNullOrEmpty(obs.ResultStatus.ToString()))
                                stringValArray[i] = obs.ResultStatus.ToString();
                            else
                                stringValArray[i] = "";
                            break;
                        default:
                            stringValArray[i] = "";
                            break;
                    }
                }
                catch (Exception)
                {
                    stringValArray[i] = "";
                }
            }

            ListViewItem view = new ListViewItem(stringValArray);
            view.Tag = obs;
            if(index < 0)
                obsListView.Items.Add(view);
            else
                obsListView.Items.Insert(index, view);
        }
        /// <summary>
        /// Finds the first row whose Tag equals obs, removes it and returns its former index for
        /// reinsertion, or -1 if no row matches. Returning right after Remove keeps the foreach
        /// from continuing over Items once they have changed.
        /// </summary>
        private int RemoveMatchingObsFromListView(Observation obs)
        {
            foreach (ListViewItem i in this.obsListView.Items)
            {
                if (i.Tag is Observation)
                {
                    Observation currentObs = (Observation)i.Tag;
                    if (currentObs.Equals(obs))
                    {
                        int index = i.Index;
                        i.Remove();
                        return index;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Expects a selected row. In editable mode it opens the observation dialog modally with
        /// codeAdded. In read-only mode the dialog gets no handler and is handed to
        /// AuditLog_Base.getAndAddSub together with ctrlWrap.
        /// </summary>
        private void obsListView_DoubleClick(object sender, EventArgs e)
        {
            if (sender is ListView)
            {
                ListView receivedLV = (ListView)sender;
                Observation obs = (Observation)receivedLV.SelectedItems[0].Tag;
                repPage_obsAdd.Settings s = new repPage_obsAdd.Settings();
                s.parentType = Observation.ParentType.ObservationRequest;
                repPage_obsAdd f = new repPage_obsAdd(s, (!readOnly ? codeAdded : null), obs, acctid);
                if (!readOnly)
                    f.ShowDialog ();
                else
                    AuditLog_Base.getAndAddSub(obs, f, ctrlWrap);
            }
        }
        /// <summary>
        /// The menu opens at the cursor only when the right-click falls inside the focused row's
        /// bounds.
        /// </summary>
        private void obsListView_MouseClick(object sender, MouseEventArgs e)
        {
            //If the right mouse button is clicked, show the context menu if an item is selected.
            if(e.Button == MouseButtons.Right && obsListView.FocusedItem.Bounds.Contains(e.Location))
            {
                obsListViewRowContextMenu.Show(Cursor.Position);
            }
        }
        /// <summary>
        /// In editable mode this opens the provider dialog as type HD with the current placer
        /// designator and the set callback. In read-only mode with ctrlWrap, it opens the audit
        /// viewer and passes this button. In read-only mode without ctrlWrap it does nothing. The
        /// link handlers below follow the same pattern.
        /// </summary>
        private void placerOrderNumberHdSetBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings s = new repPage_providerAdd.Settings();
            s.type = Provider.Type.HD;
            
            if(!readOnly)
            {
                EventHandler<Provider.AddArgs> onAdd = !readOnly ? placerOrderNumberHd_Set : null;
                repPage_providerAdd f = new repPage_providerAdd(s, immz.PlacerOrderNumberHD, onAdd);
                f.ShowDialog();
            }
            else if(readOnly && ctrlWrap != null)
            {
                RepPageProviderAdd_ALC rpPaAdd = new RepPageProviderAdd_ALC(s);
                rpPaAdd.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap, PlacerOrderNumberHdSetBtn, null, immz.PlacerOrderNumberHD, null, readOnly);
            }
        }
        /// <summary>
        /// Same pattern as the placer designator, for FillerOrderNumberHD.
        /// </summary>
        private void fillerOrderNumberHdSetBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings s = new repPage_providerAdd.Settings();
            s.type = Provider.Type.HD;
            if(!readOnly)
            {
                EventHandler<Provider.AddArgs> onAdd = !readOnly ? fillerOrderNumberHd_Set : null;
                repPage_providerAdd f = new repPage_providerAdd(s, immz.FillerOrderNumberHD, onAdd);
                f.ShowDialog();
            }
            else if(readOnly && ctrlWrap != null)
            {
                RepPageProviderAdd_ALC rpPaAdd = new RepPageProviderAdd_ALC(s);
                rpPaAdd.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap, FillerOrderNumberHdSetBtn, null, immz.FillerOrderNumberHD, null, readOnly);
            }
        }
        /// <summary>
        /// Provider type with dataType EnteredBy, editing immz.EnteredBy.
        /// </summary>
        private void enteredByBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings s = new repPage_providerAdd.Settings();
            s.type = Provider.Type.Provider;
            s.dataType = Provider.DataType.EnteredBy;
            if(!readOnly)
            {
                EventHandler<Provider.AddArgs> onAdd = !readOnly ? enteredBy_Set : null;
                repPage_providerAdd f = new repPage_providerAdd(s, immz.EnteredBy, onAdd);
                f.ShowDialog();
            }
            else if(readOnly && ctrlWrap != null)
            {
                RepPageProviderAdd_ALC rpPaAdd = new RepPageProviderAdd_ALC(s);
                rpPaAdd.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap, EnteredByBtn, null, immz.EnteredBy, null, readOnly);
            }
        }
        /// <summary>
        /// Provider type with dataType OrderingProvider, editing immz.OrderingProvider.
        /// </summary>
        private void orderingProviderBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings s = new repPage_providerAdd.Settings();
            s.type = Provider.Type.Provider;
            s.dataType = Provider.DataType.OrderingProvider;
            if(!readOnly)
            {
                EventHandler<Provider.AddArgs> onAdd = !readOnly ? orderingProvider_Set : null;
                repPage_providerAdd f = new repPage_providerAdd(s, immz.OrderingProvider, onAdd);
                f.ShowDialog();
            }
            else if(readOnly && ctrlWrap != null)
            {
                RepPageProviderAdd_ALC rpPaAdd = new RepPageProviderAdd_ALC(s);
                rpPaAdd.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap, OrderingProviderBtn, null, immz.OrderingProvider, null, readOnly);
            }
        }
        /// <summary>
        /// Provider type with dataType AdminProvider, editing immz.AdministeringProvider.
        /// </summary>
        private void adminProviderBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings s = new repPage_providerAdd.Settings();
            s.type = Provider.Type.Provider;
            s.dataType = Provider.DataType.AdminProvider;
            if(!readOnly)
            {
                EventHandler<Provider.AddArgs> onAdd = !readOnly ? adminProvider_Set : null;
                repPage_providerAdd f = new repPage_providerAdd(s, immz.AdministeringProvider, onAdd);
                f.ShowDialog();
            }
            else if(readOnly && ctrlWrap != null)
            {
                RepPageProviderAdd_ALC rpPaAdd = new RepPageProviderAdd_ALC(s);
                rpPaAdd.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap, AdminProviderBtn, null, immz.AdministeringProvider, null, readOnly);
            }
        }
        /// <summary>
        /// CE type with dataType ENTERING_ORG. The dialog's result is cast to HL7_CE in
        /// enteringOrg_Set.
        /// </summary>
        private void enteringOrgSetBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings s = new repPage_providerAdd.Settings();
            s.type = Provider.Type.CE;
            s.dataType = Provider.DataType.ENTERING_ORG;
            if(!readOnly)
            {
                EventHandler<Provider.AddArgs> onAdd = !readOnly ? enteringOrg_Set : null;
                repPage_providerAdd f = new repPage_providerAdd(s, immz.EnteringOrganization, onAdd);
                f.ShowDialog();
            }
            else if(readOnly && ctrlWrap != null)
            {
                RepPageProviderAdd_ALC rpPaAdd = new RepPageProviderAdd_ALC(s);
                rpPaAdd.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap, EnteringOrgSetBtn, null, immz.EnteringOrganization, null, readOnly);
            }
        }
        /// <summary>
        /// Location type with dataType AdminLocation. The result is cast to Facility in
        /// adminLocation_Set.
        /// </summary>
        private void adminLocationBtn_Click(object sender, EventArgs e)
        {
            repPage_providerAdd.Settings s = new repPage_providerAdd.Settings();
            s.type = Provider.Type.Location;
            s.dataType = Provider.DataType.AdminLocation;
            if(!readOnly)
            {
                EventHandler<Provider.AddArgs> onAdd = !readOnly ? adminLocation_Set : null;
                repPage_providerAdd f = new repPage_providerAdd(s, immz.AdministeringLocation, onAdd);
                f.ShowDialog();
            }
            else if(readOnly && ctrlWrap != null)
            {
                RepPageProviderAdd_ALC rpPaAdd = new RepPageProviderAdd_ALC(s);
                rpPaAdd.setAndInit(null, null, null, this, ctrlWrap.parentColl.dataVersionType, ctrlWrap.parentColl, ctrlWrap, AdminLocationBtn, null, immz.AdministeringLocation, null, readOnly);
            }
        }

        /// <summary>
        /// The label is always updated from what came back, but the designator is stored only when
        /// it is complete. An incomplete entry therefore leaves immz's earlier value while the
        /// label shows the incomplete state. The setters below work the same way.
        /// </summary>
        private void placerOrderNumberHd_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrap = e.wrap;
            HierarchicalDesignator hd = (HierarchicalDesignator)e.wrap.item;
            HierarchicalDesignator.SetStatusLabel(hd.complete, hd, placerOrderNumberHdStatusLbl, null);
            if (hd.complete)
                immz.PlacerOrderNumberHD = hd;
        }
        /// <summary>
        /// Same as the placer setter, for the filler designator label and field.
        /// </summary>
        private void fillerOrderNumberHd_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrap = e.wrap;
            HierarchicalDesignator hd = (HierarchicalDesignator)e.wrap.item;
            HierarchicalDesignator.SetStatusLabel(hd.complete, hd, fillerOrderNumberHdStatusLbl, null);
            if (hd.complete)
                immz.FillerOrderNumberHD = hd;
        }
        /// <summary>
        /// The returned item is cast to Provider and stored as EnteredBy only when complete.
        /// </summary>
        private void enteredBy_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrap = e.wrap;
            Provider provider = (Provider)e.wrap.item;
            Provider.SetStatusLabel(provider.complete, provider, enteredByStatusLabel, null);
            if (provider.complete)
                immz.EnteredBy = provider;
        }
        /// <summary>
        /// Stored as OrderingProvider only when complete.
        /// </summary>
        private void orderingProvider_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrap = e.wrap;
            Provider provider = (Provider)e.wrap.item;
            Provider.SetStatusLabel(provider.complete, provider, orderingProviderStatusLabel, null);
            if (provider.complete)
                immz.OrderingProvider = provider;
        }
        /// <summary>
        /// Stored as AdministeringProvider only when complete.
        /// </summary>
        private void adminProvider_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrap = e.wrap;
            Provider provider = (Provider)e.wrap.item;
            Provider.SetStatusLabel(provider.complete, provider, adminProviderStatusLabel, null);
            if (provider.complete)
                immz.AdministeringProvider = provider;
        }
        /// <summary>
        /// The item is cast to HL7_CE, and the organization is stored only when complete.
        /// </summary>
        private void enteringOrg_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrap = e.wrap;
            HL7_CE ce = (HL7_CE)e.wrap.item;
            HL7_CE.SetStatusLabel(ce.complete, ce, enteringOrgStatusLbl, null);
            if (ce.complete)
                immz.EnteringOrganization = ce;
        }
        /// <summary>
        /// The item is cast to Facility, and the location is stored only when complete.
        /// </summary>
        private void adminLocation_Set(object sender, Provider.AddArgs e)
        {
            Provider.AddWrapper wrap = e.wrap;
            Facility loc = (Facility)e.wrap.item;
            Facility.SetStatusLabel(loc.complete, loc, adminLocationStatusLabel, null);
            if (loc.complete)
                immz.AdministeringLocation = loc;
        }
        #endregion

        #region UNIT CONTROL
        /// <summary>
        /// Opens a unit picker over the UCUM array with loadUnits as its callback. The chosen code
        /// is checked against that same array at save time.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < SelectableItem.getUcumArr().Length; i++)
                sb.Append(SelectableItem.getUcumArr()[i].Code).Append(':').Append(SelectableItem.getUcumArr()[i].Text).AppendLine();
            admin_pu_cb.find_admin_pu_cb("Select Units", "Select Units", loadUnits, SelectableItem.getUcumArr());
        }
        /// <summary>
        /// The sender is a control on the admin_pu_cb picker. Its comboBox1 selection's code goes
        /// into the unit box, or the box is cleared when nothing is chosen, and then the picker is
        /// closed.
        /// </summary>
        private void loadUnits(object sender, EventArgs e)
        {
            if (((admin_pu_cb)((Control)sender).Parent).comboBox1.SelectedItem is SelectableItem)
                unitTypeTextBox.Text = ((SelectableItem)((admin_pu_cb)((Control)sender).Parent).comboBox1.SelectedItem).Code;
            else
                unitTypeTextBox.Text = "";
            ((Form)((Control)sender).Parent).Close();
        }
        #endregion

        #region IMMUNIZATION SELECTION SORTING
        /// <summary>
        /// Changing BindingSource.Sort reorders the rows and can move the selection. The selected
        /// code is therefore saved first and reselected by value afterwards; with nothing selected,
        /// the selection is cleared.
        /// </summary>
        private void immzHistCodeSortCodeBtn_Click(object sender, EventArgs e)
        {
            string selText = null;
            if (immzHistCodeCmbBx.SelectedValue != null && immzHistCodeCmbBx.SelectedValue is string)
                selText = ((string)immzHistCodeCmbBx.SelectedValue);
            immzHistSiBs.Sort = "Code";
            if (selText == null)
                immzHistCodeCmbBx.SelectedIndex = -1;
            else
                immzHistCodeCmbBx.SelectedValue = selText;
        }
        /// <summary>
        /// Same as above, sorting the historical list by Description.
        /// </summary>
        private void immzHistCodeSortDescBtn_Click(object sender, EventArgs e)
        {
            string selText = null;
            if (immzHistCodeCmbBx.SelectedValue != null && immzHistCodeCmbBx.SelectedValue is string)
                selText = ((string)immzHistCodeCmbBx.SelectedValue);
            immzHistSiBs.Sort = "Description";
            if (selText == null)
                immzHistCodeCmbBx.SelectedIndex = -1;
            else
                immzHistCodeCmbBx.SelectedValue = selText;
        }
        /// <summary>
        /// Same pattern for the NDC list, sorted by Code.
        /// </summary>
        private void immzAdminCodeSortCodeBtn_Click(object sender, EventArgs e)
        {
            string selText = null;
            if (immzAdminCodeCmbBx.SelectedValue != null && immzAdminCodeCmbBx.SelectedValue is string)
                selText = ((string)immzAdminCodeCmbBx.SelectedValue);
            immzAdminSiBs.Sort = "Code";
            if (selText == null)
                immzAdminCodeCmbBx.SelectedIndex = -1;
            else
                immzAdminCodeCmbBx.SelectedValue = selText;
        }
        /// <summary>
        /// Same pattern for the NDC list, sorted by CodeDescription.
        /// </summary>
        private void immzAdminCodeSortDescBtn_Click(object sender, EventArgs e)
        {
            string selText = null;
            if (immzAdminCodeCmbBx.SelectedValue != null && immzAdminCodeCmbBx.SelectedValue is string)
                selText = ((string)immzAdminCodeCmbBx.SelectedValue);
            immzAdminSiBs.Sort = "CodeDescription";
            if (selText == null)
                immzAdminCodeCmbBx.SelectedIndex = -1;
            else
                immzAdminCodeCmbBx.SelectedValue = selText;
        }

        private void codeSet_Target(object sender, CodeSetEventArgs e)
        {
        }
        #endregion
        #region CorrectControls
        /// <summary>
        /// Part of I_AuditLog_Control; this form needs no step before processing.
        /// </summary>
        public void correctControlsPreProc()
        {
            return;
        }

        public void correctControlsPostProc()
        {
            // Each data control gets a ControlTag holding a readable field name.
            placerOrderNumberTextBox.Tag = new NORMETOControl.ControlTag("Placer Order Number");
            fillerOrderNumberTextBox.Tag = new NORMETOControl.ControlTag("Filler Order Number");
            adminStartTimeCB.Tag = new NORMETOControl.ControlTag("Administration Start DateTime Set");
            administrationStartTimePicker.Tag = new NORMETOControl.ControlTag("Administration Start DateTime");
            adminEndTimeCB.Tag = new NORMETOControl.ControlTag("Administration End DateTime Set");
            administrationEndTimePicker.Tag = new NORMETOControl.ControlTag("Administration End DateTime");
            immzHistCodeCmbBx.Tag = new NORMETOControl.ControlTag("Vaccine Code (Historical - CVX)");
            immzAdminCodeCmbBx.Tag = new NORMETOControl.ControlTag("Vaccine Code (Administered - NDC)");
            immzAdminCodeUserCtrl.Tag = new NORMETOControl.ControlTag("Vaccine Code (Administered - RxNorm)");
            vacAmount.Tag = new NORMETOControl.ControlTag("Amount");
            unitTypeTextBox.Tag = new NORMETOControl.ControlTag("Unit of Measurement");
            notesRichTextBox.Tag = new NORMETOControl.ControlTag("Notes");
            noteTypeComboBox.Tag = new NORMETOControl.ControlTag("Notes Type");
            vacLot.Tag = new NORMETOControl.ControlTag("Lot Number");
            subExpDateCB.Tag = new NORMETOControl.ControlTag("Substance Expiration DateTime Set");
            substanceExpirationDatePicker.Tag = new NORMETOControl.ControlTag("Substance Expiration DateTime");
            vacManufacturer.Tag = new NORMETOControl.ControlTag("Substance Manufacturer");
            routeCodeComboBox.Tag = new NORMETOControl.ControlTag("Route");
            adminSiteComboBox.Tag = new NORMETOControl.ControlTag("Administration Site");
            refusalReasonComboBox.Tag = new NORMETOControl.ControlTag("Refusal Reason");
            refusalReason2ComboBox.Tag = new NORMETOControl.ControlTag("Refusal Reason (2)");
            completionStatusComboBox.Tag = new NORMETOControl.ControlTag("Completion Status");
            actionCodeComboBox.Tag = new NORMETOControl.ControlTag("Action Code");
            obsListView.Tag = new NORMETOControl.ControlTag("Observations");
            indexTextBox.Tag = new NORMETOControl.ControlTag("Index");

            // The seven link buttons are enabled after tagging, so their read-only branches can
            // still open the audit viewers.
            fillerOrderNumberHdSetBtn.Enabled = true;
            placerOrderNumberHdSetBtn.Enabled = true;
            enteredByBtn.Enabled = true;
            orderingProviderBtn.Enabled = true;
            adminProviderBtn.Enabled = true;
            enteringOrgSetBtn.Enabled = true;
            adminLocationBtn.Enabled = true;
        }
        #endregion
    }
}
