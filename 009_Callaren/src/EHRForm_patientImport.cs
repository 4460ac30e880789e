/*
 * Lets the user import a patient record read from a CDA file: match it against existing patients,
 * pick which of its problems, medications and allergies to keep, and save them to a new or
 * existing patient. The constructor reads the file and runs a first demographic match, then fills
 * four grids. After that, every change (ticking a patient, changing the match filters, or a search
 * result arriving) goes through reloadDgvs. reloadDgvs reads the patient objects and their tick
 * state back out of the matching grid, reruns the match, clears all grids and refills them through
 * loadDgvs. The allow* flags keep the grid event handlers from re-entering while code writes into
 * cells. saveInfo ends the flow by passing the single ticked patient and the ticked item rows to
 * importPatient.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;



using System.Xml.Serialization;
using normeto.libs;

using normeto.opti.utilities;
namespace Callaren
{
    public partial class EHRForm_patientImport : Form
    {
        

        /// <summary>
        /// Account id of the patient open when the form was created; 0 means none, and then no
        /// "current" row is added.
        /// </summary>
        private int acctid;
        NORMETOAdmin admin;

        EventHandler<DrugAllergyUpdatedEventArgs> drugAllergyAdded;
        EventHandler<OrderUpdatedEventArgs> medAdded;

        /// <summary>
        /// Raised by searchBw_RunWorkerCompleted with the background search result; the constructor
        /// subscribes searchedPatients_Invoked to it.
        /// </summary>
        EventHandler<PatientsSearchedEventArgs> patientsSearched;
        /// <summary>
        /// Supplied by the caller and invoked by button2_Click with findPat2 as its first argument,
        /// so the caller can hand a chosen account id back as a string.
        /// </summary>
        EventHandler findPat;

        private List<PatientWithInfo> matchingPats = new List<PatientWithInfo>();
        /// <summary>
        /// Patients added by the free-text search, findPat2 or loadPat; reloadDgvs appends them to
        /// every match result so they stay listed when the filters change.
        /// </summary>
        private List<Patient> searchedPats = new List<Patient>();

        /// <summary>
        /// Row of type "current" built from acctid; stays null when acctid is 0 or the lookup
        /// throws.
        /// </summary>
        PatientWithInfo patCurr;
        /// <summary>
        /// Patient built from the CDA file, of type "imported"; its diagList, medList and alrgList
        /// are the only item rows that can stay ticked.
        /// </summary>
        PatientWithInfo patImported;

        

        /// <summary>
        /// Re-entrancy guards: while false, dgv_CellValueChanged and dataGridView_CellStateChanged
        /// return at once, so code that writes cells does not trigger another full reload.
        /// </summary>
        bool allowMatchingDgvCellValueChanged = true;
        bool allowMatchingDgvCellStateChanged = true;
        /// <summary>
        /// Guard for subDgv_CellValueChanged, turned off during bulk tick changes and while that
        /// handler resets a cell itself.
        /// </summary>
        bool allowSubDgvCellValueChanged = true;

        
        /// <summary>
        /// Debounces the search box: the first keystroke starts a 5000 ms timer, and later
        /// keystrokes leave it running, so one search runs about 5 s after typing begins.
        /// </summary>
        System.Timers.Timer searchTimer;
        /// <summary>
        /// Set when a search is requested while searchBw is busy; the completion handler then
        /// starts another run.
        /// </summary>
        bool performRetry = false;
        string currentSearch = String.Empty;


        /// <summary>
        /// The grids are filled twice here. loadDgvs first lays out the initial rows, then
        /// reloadDgvs reads them back and applies the filter checkboxes, because reloadDgvs needs
        /// rows to exist before it can collect the patient list.
        /// </summary>
        public EHRForm_patientImport(
            NORMETOAdmin _admin,
            int _acctid,
            string filePath,
            EventHandler<DrugAllergyUpdatedEventArgs> _drugAllergyAdded,
            EventHandler<OrderUpdatedEventArgs> _medAdded,
            EventHandler _findPat)
        {
            InitializeComponent();
            try
            {
                findPat = _findPat;
                acctid = _acctid;
                admin = _admin;
                drugAllergyAdded = _drugAllergyAdded;
                medAdded = _medAdded;
            }
            catch (Exception)
            {
            }

            // The timer and the patientsSearched subscription must be in place before the search
            // box can fire, since the search flow depends on both.
            searchTimer = new System.Timers.Timer(5000);
            searchTimer.Elapsed += new System.Timers.ElapsedEventHandler(searchTimer_Elapsed);
            patientsSearched += new EventHandler<PatientsSearchedEventArgs>(searchedPatients_Invoked);

            // Everything below dereferences patImported.pat, so the file must yield a patient
            // here.
            patImported = CDAMessageReader.readFile(filePath);

            try
            {
                // Only a non-zero acctid gets a "current" row; on failure the user is told and
                // Close is called.
                if (acctid != 0)
                {

                    AuditLog_RecordAction.AddWrapper alAddWrap2 = null;
                    patCurr = new PatientWithInfo(admin.getPatient(acctid, out alAddWrap2), "current", false);
                }
            }
            catch (Exception)
            { 
                System.Windows.Forms.MessageBox.Show("Could not retrieve current patient.");
                Close();
            }

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // The first match uses all four demographic fields of the imported patient, the same
            // as reloadDgvs does when every filter checkbox is ticked.
            List<Patient> pats = admin.getPatsMatching(patImported.pat.patient_first_name, patImported.pat.patient_last_name, patImported.pat.patient_address1, patImported.pat.patient_home_phone, true, out alAddWrap);
            foreach (Patient pat in pats)
            {
                if (patCurr != null)
                {
                    // The current patient already has its own "current" row, so a match with the
                    // same acctid is not added again as "matching".
                    if (pat.acctid != patCurr.pat.acctid)
                        matchingPats.Add(new PatientWithInfo(pat, "matching", false));
                }
                else
                    matchingPats.Add(new PatientWithInfo(pat, "matching", false));
            }

            setupDgv(matchingDgv);
            setupDgv(probDgv);
            setupDgv(medDgv);
            setupDgv(allergDgv);


            // Row order in the matching grid is current, then imported, then matches; reloadDgvs
            // keeps that order because it rebuilds the list from the existing rows first.
            List<PatientWithInfo> patInfoList = new List<PatientWithInfo>();
            if (patCurr != null)
                patInfoList.Add(patCurr);
            
            
            patInfoList.Add(patImported);
            patInfoList.AddRange(matchingPats);
            loadDgvs(patInfoList);
            reloadDgvs();
        }


        #region Setup Demo Grids


        /// <summary>
        /// Applies shared runtime settings on top of the designer layout. Turning off
        /// AllowUserToAddRows matters, because the handlers assume every row holds a patient or an
        /// item object.
        /// </summary>
        private void setupDgv(DataGridView _dgv)
        {

            //DGV Settings
            _dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            _dgv.MultiSelect = false;
            _dgv.ColumnHeadersVisible = true;
            _dgv.RowHeadersVisible = false;
            _dgv.AutoGenerateColumns = false;
            _dgv.ScrollBars = ScrollBars.Both;
            _dgv.AllowUserToAddRows = false;
            _dgv.AllowUserToResizeRows = false;
            _dgv.AllowUserToResizeColumns = false;
        }

        #endregion

        #region Setup Matching Dgv Rows

        /// <summary>
        /// Rebuilds every grid from the matching grid's current rows plus a fresh match. Each
        /// PatientWithInfo object is reused, so its selected flag (and the sub-grid rows it causes)
        /// survives the rebuild.
        /// </summary>
        public void reloadDgvs()
        {
            List<PatientWithInfo> patInfoList = new List<PatientWithInfo>();
            PatientWithInfo patCbPInfo = null;
            // Each row has a text cell holding the PatientWithInfo, followed by a checkbox cell.
            // The first text cell whose right neighbour is a checkbox gives the pair, and the
            // break moves on to the next row.
            foreach (DataGridViewRow row in matchingDgv.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell is DataGridViewTextBoxCell)
                    {
                        // Stops before the last column so that ColumnIndex + 1 is always a valid
                        // cell index.
                        if (cell.ColumnIndex + 1 >= matchingDgv.ColumnCount) { break; }
                        if (cell.Value is PatientWithInfo)
                            patCbPInfo = (PatientWithInfo)cell.Value;

                        // patCbPInfo is not reset per row; it works because the object column
                        // comes first in every row and sets it before its checkbox is reached.
                        if (patCbPInfo != null && matchingDgv.Rows[row.Index].Cells[cell.ColumnIndex + 1] is DataGridViewCheckBoxCell)
                        {
                            DataGridViewCheckBoxCell patCb = (DataGridViewCheckBoxCell)matchingDgv.Rows[row.Index].Cells[cell.ColumnIndex + 1];
                            // Equals is called on the cell value, so every row's checkbox must
                            // hold a bool, which loadDgvs ensures by writing pat.selected.
                            if (patCb.Value.Equals(true))
                                patCbPInfo.selected = true;
                            else
                                patCbPInfo.selected = false;

                            patInfoList.Add(patCbPInfo);
                            break;
                        }
                    }
                }
            }

            // The patient list has been captured above, so the rows can now be dropped; all four
            // grids are cleared together because item rows refer to patients in the matching grid.
            clearAllDgvs();            
                        
            // Search Filters
            string patFirstName = string.Empty;
            string patLastName = string.Empty;
            string patAddress = string.Empty;
            string patHomePhone = string.Empty;

            // An unticked filter leaves its field empty. For example, with only First Name ticked,
            // getPatsMatching receives the imported first name and three empty strings.
            if (matchFirstCB.Checked)
                patFirstName = patImported.pat.patient_first_name;
            if (matchLastCB.Checked)
                patLastName = patImported.pat.patient_last_name;
            if (matchAddressCB.Checked)
                patAddress = patImported.pat.patient_address1;
            if (matchPhoneCB.Checked)
                patHomePhone = patImported.pat.patient_home_phone;

            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            // Search results are appended to the match so that patients found by free text or
            // findPat2 stay visible.
            List<Patient> pats = admin.getPatsMatching(patFirstName, patLastName, patAddress, patHomePhone, true, out alAddWrap);
            if (searchedPats != null)
                pats.AddRange(searchedPats);
            // A plain for loop is used because pats shrinks during the loop. Duplicates of pats[p]
            // that sat before p would already have removed this entry, so only entries after p are
            // removed and the index stays valid.
            for (int p = 0; p < pats.Count; p++)
            {
                Patient pat = pats[p];
                bool found = false;
                foreach (PatientWithInfo patInfo in patInfoList)
                {
                    if (pat.acctid.Equals(patInfo.acctid))
                        found = true;
                }

                // Keeps only one Patient per acctid. For example, a patient found by both the
                // match and a search appears once.
                pats.RemoveAll(searchedPat => !ReferenceEquals(pat, searchedPat) && pat.acctid == searchedPat.acctid);

                if (!found)
                { patInfoList.Add(new PatientWithInfo(pat, "matching", false)); }
            }

            //Removing missing patients, if check boxes were checked
            for (int i = patInfoList.Count - 1; i > -1; i--)
            {
                // Walks backwards so RemoveAt does not shift entries that have not been visited
                // yet.
                PatientWithInfo patInfo = patInfoList[i];
                // Only "matching" rows are pruned: a patient that no longer meets the ticked
                // filters drops out. "current" and "imported" rows always stay.
                if (patInfo.type.Equals("matching"))
                {
                    bool found = false;
                    foreach (Patient pat in pats)
                    {
                        if (patInfo.acctid.Equals(pat.acctid))
                            found = true;
                    }
                    if (!found)
                        patInfoList.RemoveAt(i);
                }
            }

            // The list now holds the old rows in their old order, followed by any new matches.
            loadDgvs(patInfoList);
        }

        /// <summary>
        /// Appends one matching-grid row per patient. Item rows are added only for the imported
        /// patient and for patients whose selected flag is true. It does not clear the grids, so
        /// callers clear them first when rebuilding.
        /// </summary>
        public void loadDgvs(List<PatientWithInfo> pats)
        {
            List<problemWrapper> diags = new List<problemWrapper>();
            List<orderWrapper> meds = new List<orderWrapper>();
            List<drugallergyWrapper> alrgs = new List<drugallergyWrapper>();

            // Read once per call, not per patient; when it is off, no demographic view is recorded
            // for the rows added below.
            bool auditLogIsOn = AuditLog_Status.auditLogIsEnabled();

            foreach (PatientWithInfo pat in pats)
            {
                AuditLog_RecordAction.AddWrapper alAddWrap = null;

                if (auditLogIsOn)
                {
                AuditLog_RecordAction al = new AuditLog_RecordAction(pat.pat.acctid, null, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.PatientPage, NORMETOAdmin.DataActionType.Copy);
                
                al.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                alAddWrap = new AuditLog_RecordAction.AddWrapper(al);
                    
                    
                AuditLog_RecordAction.convertAndAdd(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying Patient Demographics");
                }

                // Rows.Add returns the new row's index, which is then used to fill the row's cells
                // by column index.
                int count = matchingDgv.Rows.Add();
                DataGridViewRow row = matchingDgv.Rows[count];
                row.Cells[patientObject.Index].Value = pat;
                // Always a bool, which reloadDgvs and the checkbox handlers rely on.
                row.Cells[patientSelect.Index].Value = pat.selected;

                row.Cells[patientType.Index].Value = pat.type;
                row.Cells[patientFirstName.Index].Value = pat.pat.patient_first_name;
                row.Cells[patientLastName.Index].Value = pat.pat.patient_last_name;
                // Composed as address1, city, state and zip; for example "1 Main St",
                // "Springfield", "IL", "62701" gives "1 Main St, Springfield, IL 62701".
                row.Cells[patientAddress.Index].Value = pat.pat.patient_address1 + ", " + pat.pat.patient_city + ", " + pat.pat.patient_state + " " + pat.pat.patient_zip;
                row.Cells[patientHomePhone.Index].Value = pat.pat.patient_home_phone;

                // Reset per patient so that a patient which is neither imported nor selected adds
                // no item rows.
                diags = null;
                meds = null;
                alrgs = null;
                if (pat != null && (pat.type == "imported" || pat.selected))
                {
                    // The imported patient's items come from the parsed CDA file; the other
                    // patients' items are read from the database, and each read is logged as a
                    // grid view.
                    if (pat.type == "imported")
                    {
                        diags = pat.diagList;
                        meds = pat.medList;
                        alrgs = pat.alrgList;
                    }                   
                    else
                    {
                        diags = admin.getMedRecDiags(pat.acctid, true, true, null, out alAddWrap);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
                        meds = admin.getMedications(pat.acctid, true, true, true, true, false, out alAddWrap);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
                        alrgs = admin.getAllergies(pat.acctid, true, out alAddWrap);
                        AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
                    }


                    foreach (problemWrapper diag in diags)
                    {
                        count = probDgv.Rows.Add();
                        row = probDgv.Rows[count];
                        row.Cells[problemPatient.Index].Value = pat;
                        row.Cells[problemObject.Index].Value = diag;
                        row.Cells[problemSelect.Index].Value = false;
                        row.Cells[problemType.Index].Value = pat.type;
                        row.Cells[problemCode.Index].Value = diag.Problem.code.Code;
                        row.Cells[problemCodeSystem.Index].Value = diag.Problem.code.CodingSystem;
                        row.Cells[problemName.Index].Value = diag.Problem.code.Text;
                        row.Cells[problemStartDate.Index].Value = diag.Problem.startDate.ToString();
                        row.Cells[problemEndDate.Index].Value = diag.Problem.endDate.ToString();
                        row.Cells[problemStatus.Index].Value = diag.Problem.status != null ?
                            (SelectableItem.getText(SelectableItem.problemStatus, diag.Problem.status.Code))
                            : (string.Empty);
                    }

                    if (ValneVo.NotNullOrEmpty(meds))
                    {
                        foreach (orderWrapper med in meds)
                        {
                            // Only orders whose Item is a MedicationOrder become rows; other order
                            // kinds are skipped.
                            if (med.Order != null && med.Order.Item is MedicationOrder)
                            {
                                MedicationOrder mo = (MedicationOrder)med.Order.Item;
                                count = medDgv.Rows.Add();
                                row = medDgv.Rows[count];
                                row.Cells[medPatient.Index].Value = pat;
                                row.Cells[medObject.Index].Value = med;
                                row.Cells[medSelect.Index].Value = false;
                                row.Cells[medType.Index].Value = pat.type;
                                row.Cells[medCode.Index].Value = mo.Drug.RxCode;
                                // The code system column is the fixed text "RxNorm" because the
                                // code shown is the drug's RxCode; allergies below do the same.
                                row.Cells[medCodeSystem.Index].Value = "RxNorm";
                                row.Cells[medMedication.Index].Value = mo.Drug.ToString(Medication.DisplayText.BrandFirst);
                                row.Cells[medStartDate.Index].Value = med.Order.Date.ToString();
                                row.Cells[medDose.Index].Value = mo.directionString();
                                row.Cells[medStatus.Index].Value = SelectableItem.getText(SelectableItem.medstatus, med.Order.Status);
                            }
                        }
                    }
                     
                    

                    foreach (drugallergyWrapper alrg in alrgs)
                    {
                        count = allergDgv.Rows.Add();
                        row = allergDgv.Rows[count];
                        row.Cells[allergyPatient.Index].Value = pat;
                        row.Cells[allergyObject.Index].Value = alrg;
                        row.Cells[allergySelect.Index].Value = false;
                        row.Cells[allergyType.Index].Value = pat.type;
                        row.Cells[allergyCode.Index].Value = alrg.allergy.Drug != null ? alrg.allergy.Drug.RxCode : string.Empty;
                        row.Cells[allergyCodeSystem.Index].Value = "RxNorm";
                        row.Cells[allergySubstance.Index].Value = alrg.allergy.Drug != null ? alrg.allergy.Drug.ToString(Medication.DisplayText.BrandFirst) : string.Empty;
                        row.Cells[allergyReaction.Index].Value = SelectableObject.ToString(SelectableItem.allergyreaction, alrg.allergy.Reaction);
                        row.Cells[allergySeverity.Index].Value = SelectableObject.ToString(SelectableItem.problemseverity, alrg.allergy.Severity);
                        row.Cells[allergyStatus.Index].Value = SelectableObject.ToString(SelectableItem.medstatus, alrg.allergy.Status);
                    }
                }
            }
        }

        /// <summary>
        /// Unticks every checkbox in the grid except the one in exceptRowIndex and clears the
        /// matching patients' selected flags. This keeps at most one patient ticked.
        /// </summary>
        private void deselectAllInDgv(DataGridView dgv, int exceptRowIndex)
        {

            // Both guards are closed so the unticking writes below do not re-enter
            // dgv_CellValueChanged or the selection clearing.
            allowMatchingDgvCellValueChanged = false;
            allowMatchingDgvCellStateChanged = false;

            foreach (DataGridViewRow row in dgv.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell is DataGridViewCheckBoxCell)
                    {
                        if (row.Index == exceptRowIndex) { continue; }
                        DataGridViewCheckBoxCell checkBoxCell = (DataGridViewCheckBoxCell)cell;
                        checkBoxCell.Value = false;
                        // The patient object sits in the column just left of the checkbox, as laid
                        // out in the matching grid.
                        if (row.Cells[(checkBoxCell.ColumnIndex - 1)].Value is PatientWithInfo)
                        {
                            PatientWithInfo patWithInfo = (PatientWithInfo)row.Cells[(checkBoxCell.ColumnIndex - 1)].Value;
                            patWithInfo.selected = false;
                        }
                    }
                }
            }
            allowMatchingDgvCellStateChanged = true;
            allowMatchingDgvCellValueChanged = true;
        }

       

        /// <summary>
        /// Clears rows only; the PatientWithInfo objects survive in whatever list the caller
        /// captured.
        /// </summary>
        public void clearAllDgvs()
        {
            matchingDgv.Rows.Clear();
            probDgv.Rows.Clear();
            medDgv.Rows.Clear();
            allergDgv.Rows.Clear();
        }

        private void SetReadonlyCheckBoxes(DataGridView dgv)
        {
            foreach (DataGridViewRow row in dgv.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell is DataGridViewCheckBoxCell)
                    {
                        for (int i = (cell.ColumnIndex - 1); i >= 0; i--)
                        {
                            if (row.Cells[i].Value is PatientWithInfo)
                            {
                                PatientWithInfo pat = (PatientWithInfo)row.Cells[i].Value;
                                if (!pat.type.Equals("imported"))
                                    cell.ReadOnly = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a tick in the matching grid. Ticking a patient unticks all others and marks it
        /// selected; unticking clears the flag. In both cases every grid is rebuilt, so the
        /// sub-grids show the selected patient's items beside the imported ones.
        /// </summary>
        private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Also returns when reloadDgvs or deselectAllInDgv is writing cells, because both run
            // with this guard closed.
            if (allowMatchingDgvCellValueChanged.Equals(false)) { return; }
            allowMatchingDgvCellValueChanged = false;
            allowMatchingDgvCellStateChanged = false;

            if (sender is DataGridView)
            {
                DataGridView senderDgv = (DataGridView)sender;
                object cell = senderDgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
                // Reads the cell left of the changed one, which for the checkbox column is the
                // PatientWithInfo object.
                object data = senderDgv.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value;
                if (cell is DataGridViewCheckBoxCell)
                {
                    DataGridViewCheckBoxCell checkCell = (DataGridViewCheckBoxCell)cell;
                    bool cs = false;
                    // Only a bool value is handled; any other value leaves the method without
                    // reloading.
                    if (checkCell.Value is bool)
                        cs = (bool)checkCell.Value;
                    else
                        return;

                    if (data is PatientWithInfo)
                    {
                        PatientWithInfo patInfo = (PatientWithInfo)data;
                        if (cs)
                        {
                            // The row being ticked is passed as the exception, so its own new tick
                            // is kept.
                            deselectAllInDgv(matchingDgv, e.RowIndex);
                            patInfo.selected = true;
                        }
                        else
                        {
                            patInfo.selected = false;

                        }
                        // Runs with the guards still closed, so the many cell writes during the
                        // rebuild cause no nested reloads.
                        reloadDgvs();

                    }
                }

                allowMatchingDgvCellValueChanged = true;
                allowMatchingDgvCellStateChanged = true;
            }

        }

        /// <summary>
        /// Shared by the problem, medication and allergy grids. A tick is kept only on rows owned
        /// by the imported patient; on any other row the checkbox is forced back to false. This
        /// keeps existing patients' items read-only.
        /// </summary>
        private void subDgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!allowSubDgvCellValueChanged) { return; }
            // Closed before the reset below, because writing false would raise this event again.
            allowSubDgvCellValueChanged = false;

            if (sender is DataGridView)
            {
                DataGridView senderDgv = (DataGridView)sender;
                if (senderDgv.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewCheckBoxCell)
                {
                    DataGridViewCheckBoxCell checkCell = (DataGridViewCheckBoxCell)senderDgv.Rows[e.RowIndex].Cells[e.ColumnIndex];

                    // Scans leftwards from the checkbox to the nearest PatientWithInfo; in these
                    // grids that is the hidden Patient column at index 0.
                    for (int i = (checkCell.ColumnIndex - 1); i >= 0; i--)
                    {
                        if (senderDgv.Rows[e.RowIndex].Cells[i].Value is PatientWithInfo)
                        {
                            PatientWithInfo pat = (PatientWithInfo)senderDgv.Rows[e.RowIndex].Cells[i].Value;
                            // The edit is committed first so that the following write is not
                            // overwritten by the pending edited value.
                            if (!pat.type.Equals("imported"))
                            {
                                senderDgv.EndEdit(DataGridViewDataErrorContexts.Commit);
                                checkCell.Value = false;
                            }
                            break;
                        }
                    }
                }

            }
            allowSubDgvCellValueChanged = true;
        }

        /// <summary>
        /// A checkbox click normally stays uncommitted until the cell loses focus. Committing at
        /// once raises CellValueChanged straight away, so the tick handlers run on the click
        /// itself.
        /// </summary>
        private void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (sender is DataGridView)
            {
                DataGridView dgv = (DataGridView)sender;
                if (dgv.CurrentCell is DataGridViewCheckBoxCell)
                {
                    if (dgv.IsCurrentCellDirty)
                    {
                        dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    }
                }

            }
        }

        /// <summary>
        /// Clears the highlight of any cell whose state changes, so the grids never show a
        /// selection.
        /// </summary>
        private void dataGridView_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {

            if (!allowMatchingDgvCellStateChanged) { return; }
            allowMatchingDgvCellStateChanged = false;

            if (sender is DataGridView)
            {

                DataGridView senderDgv = (DataGridView)sender;

                // Setting Selected raises CellStateChanged again, which the guard above turns into
                // an immediate return.
                e.Cell.Selected = false;
            }
            allowMatchingDgvCellStateChanged = true;
        }

        /// <summary>
        /// Cancels editing of every text cell, leaving the checkbox columns as the only editable
        /// cells.
        /// </summary>
        private void dataGridView_CancelBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (sender is DataGridView)
            {
                DataGridView senderDgv = (DataGridView)sender;
                if (senderDgv.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewTextBoxCell)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void dgv_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
        }

        private void subDgv_ColumnHeaderDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (sender is DataGridView)
            {
                DataGridView senderDgv = (DataGridView)sender;

                // Index 2 is the Select column in each of the three item grids (after the hidden
                // Patient and object columns), so double-clicking its header toggles every tick in
                // that grid.
                if (e.ColumnIndex == 2)
                    DeselectAllCheckBoxesInDgv(senderDgv);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            selectAll();
        }

        /// <summary>
        /// Backs the "Select All" button by toggling the three item grids as one set, so one ticked
        /// row in any of them makes the button untick all three.
        /// </summary>
        public void selectAll()
        {
            List<DataGridView> dgvList = new List<DataGridView>();
            dgvList.Add(probDgv);
            dgvList.Add(medDgv);
            dgvList.Add(allergDgv);

            DeselectAllCheckBoxesInDgvs(dgvList);
        }

        #endregion

        /// <summary>
        /// Shared by the four filter checkboxes; reloadDgvs reads all four each time, so the order
        /// of changes does not matter.
        /// </summary>
        public void matchCheckBox_CheckChanged(object sender, EventArgs e)
        {
            reloadDgvs();
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void thisForm_OnLoad(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Starts the timer only if it is idle; for example, keystrokes at 0 s, 2 s and 4 s give
        /// one search at 5 s using the text as it is then.
        /// </summary>
        void searchTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!searchTimer.Enabled)
                searchTimer.Start();
        }

        public void searchTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            getSearchedPatientsAsync(searchTextBox.Text);
            // Stopping after the search makes the timer fire once per burst of typing, and the
            // next keystroke starts a new burst.
            searchTimer.Stop();
        }

        /// <summary>
        /// Takes the new search list and queues reloadDgvs onto the form's thread through
        /// BeginInvoke, so the grids are rebuilt by the thread that owns them.
        /// </summary>
        private void searchedPatients_Invoked(object sender, PatientsSearchedEventArgs e)
        {
            searchedPats = e.SearchedPatientList;
            this.BeginInvoke((MethodInvoker)delegate
            {
                reloadDgvs();
            });
        }

        #region Search BackgroundWorker

        /// <summary>
        /// Runs on the worker thread. It passes the search text given to RunWorkerAsync to
        /// getSearchedPatients and stores the wrapped list in e.Result for the completion handler.
        /// </summary>
        private void searchBw_DoWork(object sender, DoWorkEventArgs e)
        {
            string searchString = (string)e.Argument;
            AuditLog_RecordAction.AddWrapper alAddWrap = null;


            

            PatientsSearchedEventArgs result = new PatientsSearchedEventArgs(
                getSearchedPatients(searchString, out alAddWrap));

            e.Result = result;

            // Checked only after the query returns, so a cancel request does not stop a search
            // that is already running; it only marks this run as cancelled.
            if (searchBw.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void searchBw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void searchBw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A request that arrived while the worker was busy, or a cancelled run, starts another
            // search here. The worker is no longer busy at this point, so RunWorkerAsync is
            // accepted.
            if (performRetry || e.Cancelled)
                getSearchedPatientsAsync(null);

            // The result reaches searchedPatients_Invoked through the patientsSearched event, not
            // by a direct call.
            PatientsSearchedEventArgs args = (PatientsSearchedEventArgs)e.Result;
            if (patientsSearched != null)
                patientsSearched(this, args);
        }

        /// <summary>
        /// Starts a patient search in the background.
        /// </summary>
        /// <param name="searchText">Search string compared against first name, last name, address, and home phone.</param>
        private void getSearchedPatientsAsync(string searchText)
        {
            if (!String.IsNullOrEmpty(searchText))
                currentSearch = searchText;

            // RunWorkerAsync throws while the worker is busy, so a busy worker is asked to cancel
            // and the retry flag makes the completion handler start the next run.
            if (searchBw.IsBusy)
            {
                performRetry = true;
                searchBw.CancelAsync();
            }
            else
            {
                performRetry = false;
                searchBw.RunWorkerAsync(searchText);
            }
        }

        /// <summary>
        /// Gets patients matching a search term. Name, address, and phone number are unreliable data points
        /// to search from. Therefore a match that comes up on patient name may could also match the home phone in a different row.
        /// </summary>
        /// <param name="searchText">Search string compared against first name, last name, address, and home phone.</param>
        /// <returns>List of patients meeting search requirements.</returns>
        private List<Patient> getSearchedPatients(string searchText, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The same text is passed for all four fields, so one term is tried against name,
            // address and phone at once; the flag differs from the demographic match in
            // reloadDgvs.
            return admin.getPatsMatching(searchText, searchText, searchText, searchText, false, out alAddWrap);
        }

        #endregion

        /// <summary>
        /// Wraps a single grid so the toggle rule is shared with the "Select All" button.
        /// </summary>
        private void DeselectAllCheckBoxesInDgv(DataGridView dgv)
        {
            List<DataGridView> dgvs = new List<DataGridView>();
            dgvs.Add(dgv);
            DeselectAllCheckBoxesInDgvs(dgvs);
        }

        /// <summary>
        /// Toggles, not just clears: if any checkbox in any listed grid is ticked, all are set to
        /// false; if none is ticked, all are set to true. For example, one ticked allergy followed
        /// by Select All unticks everything, and a second Select All ticks every row.
        /// </summary>
        private void DeselectAllCheckBoxesInDgvs(List<DataGridView> dgvList)
        {
            allowSubDgvCellValueChanged = false;
            // The nested breaks stop scanning at the first ticked cell found, since one is enough
            // to decide the direction.
            bool check = false;
            foreach (DataGridView dgv in dgvList)
            {
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell is DataGridViewCheckBoxCell)
                        {
                            DataGridViewCheckBoxCell checkCell = (DataGridViewCheckBoxCell)cell;
                            if (checkCell.Value is bool)
                            {
                                bool cs = (bool)checkCell.Value;
                                if (cs)
                                {
                                    check = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (check)
                    {
                        break;
                    }
                }
                if (check)
                {
                    break;
                }
            }
            bool val = !check;

            foreach (DataGridView dgv in dgvList)
            {
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell is DataGridViewCheckBoxCell)
                        {
                            DataGridViewCheckBoxCell checkCell = (DataGridViewCheckBoxCell)cell;

                            // Only cells that already hold a bool are written, so cells with no
                            // value stay empty.
                            if (checkCell.Value is bool)
                                checkCell.Value = val;
                        }
                    }
                }
                // Makes a checkbox that is in edit mode show its new value instead of the edit
                // value.
                dgv.RefreshEdit();
            }

            allowSubDgvCellValueChanged = true;
        }

        private void importBtn_Click(object sender, EventArgs e)
        {
            saveInfo();
        }

        /// <summary>
        /// Finds the first ticked row in the matching grid, takes its patient object, gathers the
        /// ticked items from the three item grids, and hands them to importPatient. Without a
        /// ticked row it shows a prompt and saves nothing.
        /// </summary>
        public void saveInfo()
        {
            bool importing =false;
            // Check if a patient with info is selected
            foreach (DataGridViewRow row in matchingDgv.Rows)
            {
                // Stops after the first import, because importPatient closes the form.
                if (importing) { break; }
                bool _selected = false;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell is DataGridViewCheckBoxCell)
                    {

                        DataGridViewCheckBoxCell cbCell = (DataGridViewCheckBoxCell)cell;
                        if (cbCell.Value is bool)
                        {
                            if ((bool)cell.Value)
                            {
                                _selected = true;
                                break;
                            }
                        }
                    }
                }


                if (_selected)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                      if (cell is DataGridViewTextBoxCell)
                        {
                            DataGridViewTextBoxCell txtCell = (DataGridViewTextBoxCell)cell;
                            if (txtCell.Value is PatientWithInfo)
                            {
                                importing = true;
                                PatientWithInfo patW = (PatientWithInfo)cell.Value;
                                // Item rows are read by type, so each grid returns only objects of
                                // the wrapper type it holds.
                                List<problemWrapper> diags = getSelectedValuesInDgv<problemWrapper>(probDgv);
                                List<orderWrapper> meds = getSelectedValuesInDgv<orderWrapper>(medDgv);
                                List<drugallergyWrapper> algrs = getSelectedValuesInDgv<drugallergyWrapper>(allergDgv);
                                importPatient(patW, diags, meds, algrs);
                                break;
                            }
                        }
                    }
                }
            }
            if (!importing)
            {
                MessageBox.Show("Please select a patient to merge data with or select the imported patient to create a new patient");
            }
        }

        /// <summary>
        /// Saves the chosen items to the target patient. When the imported patient is the target, a
        /// new patient is created first and its new account id is stored on it before the items are
        /// saved.
        /// </summary>
        private void importPatient(PatientWithInfo selectedPat, List<problemWrapper> diags, List<orderWrapper> meds, List<drugallergyWrapper> algrs)
        {
            bool newPat = false;
            if (selectedPat.type.Equals("imported"))
            {
                PreparePatientForImport(selectedPat);
                // PreparePatientForImport runs first so that no string field of the new patient is
                // null when it is saved.
                int newAcctid = admin.createPatient(selectedPat.pat);
                selectedPat.pat.acctid = newAcctid;
                newPat = true;
            }

            foreach (problemWrapper diag in diags)
            {
                admin.saveDiagExternal(selectedPat.acctid, diag, true);
            }
                

            foreach (orderWrapper med in meds)
            {
                med.filenumber = 14;
                // Every saved medication gets this form's acctid, the patient open when the form
                // was created, while saveMedicationExternal receives the target's account id.
                med.acctid = acctid;
                admin.saveMedicationExternal(selectedPat.acctid, med, false);
            }
            foreach (drugallergyWrapper alrg in algrs)
                admin.saveAllergyExternal(selectedPat.acctid, alrg);

            // A new patient only gets a message; an existing patient opens the clinical
            // reconciliation dialog modally, and the form closes after it returns.
            if (newPat)
                MessageBox.Show("Successfully created new patient and added diags, meds, and allergies to patient.");
            else
                new recPage_clinicalRecon(admin, selectedPat.acctid, null, null).ShowDialog();
            Close();
        }


        /// <summary>
        /// For every row with a ticked checkbox, collects each text cell value of type T. The
        /// hidden Patient column holds a PatientWithInfo and is skipped by the type test, so
        /// normally only the row's item object is returned.
        /// </summary>
        private List<T> getSelectedValuesInDgv<T>(DataGridView dgv)
        {
            List<T> sList = new List<T>();

            foreach (DataGridViewRow row in dgv.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell is DataGridViewCheckBoxCell)
                    {
                        DataGridViewCheckBoxCell cbCell = (DataGridViewCheckBoxCell)cell;
                        if (cbCell.Value is bool)
                        {
                            bool _selected = (bool)cell.Value;
                            if (_selected)
                            {
                                foreach (DataGridViewCell cell2 in row.Cells)
                                {
                                    if (cell2 is DataGridViewTextBoxCell)
                                    {
                                        DataGridViewTextBoxCell txtCell = (DataGridViewTextBoxCell)cell2;
                                        // This type test is what selects the item column, since
                                        // the loop runs over every text cell in the row.
                                        if (txtCell.Value is T)
                                        {
                                            T obj = (T)txtCell.Value;
                                            sList.Add(obj);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return sList;
        }

        /// <summary>
        /// Replaces each null or empty string field of the imported patient with an empty string
        /// before createPatient.
        /// </summary>
        private void PreparePatientForImport(PatientWithInfo patW)
        {
            if (String.IsNullOrEmpty(patW.pat.patient_first_name))
                patW.pat.patient_first_name = "";
            if (String.IsNullOrEmpty(patW.pat.patient_middle_name))
                patW.pat.patient_middle_name = "";
            if (String.IsNullOrEmpty(patW.pat.patient_last_name))
                patW.pat.patient_last_name = "";
            if (String.IsNullOrEmpty(patW.pat.patient_nickname))
                patW.pat.patient_nickname = "";
            if (String.IsNullOrEmpty(patW.pat.patient_address1))
                patW.pat.patient_address1 = "";
            if (String.IsNullOrEmpty(patW.pat.patient_address2))
                patW.pat.patient_address2 = "";
            if (String.IsNullOrEmpty(patW.pat.patient_city))
                patW.pat.patient_city = "";
            if (String.IsNullOrEmpty(patW.pat.patient_state))
                patW.pat.patient_state = "";
            if (String.IsNullOrEmpty(patW.pat.patient_zip))
                patW.pat.patient_zip = "";
            if (String.IsNullOrEmpty(patW.pat.patient_suffix))
                patW.pat.patient_suffix = "";
            if (String.IsNullOrEmpty(patW.pat.patient_title))
                patW.pat.patient_title = "";
            if (String.IsNullOrEmpty(patW.pat.patient_home_phone))
                patW.pat.patient_home_phone = "";
            if (String.IsNullOrEmpty(patW.pat.patient_work_phone))
                patW.pat.patient_work_phone = "";
            if (String.IsNullOrEmpty(patW.pat.ssn))
                patW.pat.ssn = "";
            if (String.IsNullOrEmpty(patW.pat.xml))
                patW.pat.xml = "";
            // A whitespace or control character in nameType, including the default '\0' of an
            // unset char, is replaced with 'L'.
            if (Char.IsWhiteSpace(patW.pat.nameType) || Char.IsControl(patW.pat.nameType))
                patW.pat.nameType = 'L';
            if (String.IsNullOrEmpty(patW.pat.countyParishCode))
                patW.pat.countyParishCode = "";
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // findPat2 is passed as the sender argument; the receiving handler is expected to call
            // it back with the chosen account id.
            findPat(new EventHandler(findPat2), null);
        }

        /// <summary>
        /// Callback from the caller's patient finder: the sender carries the chosen account id as a
        /// string. The patient is added to the search list and shows up as a "matching" row after
        /// the reload, unless that acctid is already listed.
        /// </summary>
        public void findPat2(object sender, EventArgs e)
        {
            // The cast and Int32.Parse throw if the sender is not a numeric string. This local
            // acctid hides the field of the same name.
            int acctid = Int32.Parse((string)sender);
            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            Patient newSearchPatient = admin.getPatient(acctid, out alAddWrap);
            if (newSearchPatient != null)
            {
                // Added to searchedPats rather than to the rows, so later reloads keep the patient
                // after filter changes.
                searchedPats.Add(newSearchPatient);
            }
            reloadDgvs();
        }

        /// <summary>
        /// Adds the patient to the search list like findPat2, then ticks that patient's row so it
        /// becomes the merge target.
        /// </summary>
        public void loadPat(int acctid)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;

            Patient newSearchPatient = admin.getPatient(acctid, out alAddWrap);
            if (newSearchPatient != null)
            {
                
                searchedPats.Add(newSearchPatient);
            }
            reloadDgvs();

            //select new patients
            foreach (DataGridViewRow row in matchingDgv.Rows)
            {
                // Each row is checked for a PatientWithInfo whose acctid equals the one loaded;
                // the first such row gets the tick.
                bool correctPatient = false;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Value is PatientWithInfo)
                        if (acctid == ((PatientWithInfo)cell.Value).pat.acctid)
                        {
                            correctPatient = true;
                            break;
                        }
                }

                if (correctPatient)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell is DataGridViewCheckBoxCell)
                        {
                            DataGridViewCheckBoxCell cbCell = (DataGridViewCheckBoxCell)cell;
                            if (cbCell.Value is bool)
                            {
                                // Writing true raises CellValueChanged, and with the guards open
                                // dgv_CellValueChanged treats it like a user tick: it unticks
                                // other rows, marks this patient selected and rebuilds the grids.
                                cbCell.Value = true;
                                break;
                            }
                        }
                    }
                    break;
                }
            }
        }
    }
}
