/*
 * Lets a user reconcile one patient account's internal and external allergy, medication and
 * problem records in a single window. The constructor loads six record lists through
 * reloadPatientInfo and builds the static column layouts. Choosing a tab binds the internal and
 * external grids to that type's two lists. Consolidate gathers the checked rows from both grids,
 * drops any row that refers to the same record as one already kept, and shows the rest in the
 * results grid on a second layout. Finalize deletes the account's stored EHR files of that type,
 * saves the consolidated rows, writes MeaningfulUse records and reloads everything. Each grid's
 * Tag and each row's Tag hold a DataGridViewWrapper, and the methods pass state through these.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelteRix;
using normeto.libs;
using normeto.libs.MU;
using normeto.opti.utilities;
using System.Text;
using System.Linq;

namespace Callaren
{
    /// <summary>
    /// The form has two layouts, consolidateGroupBox and finalizeGroupBox, placed at the same
    /// point. setupConsLayout and setupFinLayout switch between them, so only one is visible and
    /// enabled at a time.
    /// </summary>
    public class recPage_clinicalRecon : Form
    {
        /// <summary>
        /// The account id is passed to PatientWithInfo, getEHRFiles, saveEhrFile and every
        /// MeaningfulUse_Record written on finalize.
        /// </summary>
        private int acctid;
        private NORMETOAdmin admin;
        /// <summary>
        /// This value is not used in the grids. It goes only into each MeaningfulUse_Record created
        /// by finalizeConsolidation.
        /// </summary>
        private string msgId;
        /// <summary>
        /// This object is rebuilt on every reloadPatientInfo. Its audit wrapper lists are logged as
        /// viewed right after the record lists are read from it.
        /// </summary>
        private PatientWithInfo patW;

        /// <summary>
        /// The six lists are built by AddRecObjsToRecWrapList and bound by reference to the grid
        /// Tags when a tab is chosen. checkComplete reads the Count of the three external lists, so
        /// they must not be null by the time a Close button is pressed.
        /// </summary>
        private List<RecordWrapper> probIntList;
        private List<RecordWrapper> probExtList;
        private List<RecordWrapper> medIntList;
        private List<RecordWrapper> medExtList;
        private List<RecordWrapper> alrgIntList;
        private List<RecordWrapper> alrgExtList;

        /// <summary>
        /// This callback is invoked once when the form closes. A null value is allowed because of
        /// the ?. call.
        /// </summary>
        private EventHandler refreshPage;
        private NORMETODataGridView internalDgv;
        private NORMETODataGridView externalDgv;
        private NORMETODataGridView consDgv;
        private Label internalLabel;
        private Label externalLabel;
        private Button closeBtn;
        private Button consolidateBtn;
        private Button close2Btn;
        private Button finalizeBtn;
        private Label label1;
        private Label label2;
        private GroupBox consolidateGroupBox;
        private GroupBox finalizeGroupBox;
        private Button backBtn;
        private TableLayoutPanel consTableLayoutPanel;
        private TableLayoutPanel tableLayoutPanel1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private CheckBox chkAuto;
        /// <summary>
        /// The order is internal, external, then consolidated. consolidateDgvRecords takes the
        /// first two grids that are not consDgv, so internal rows are read before external rows.
        /// </summary>
        private List<NORMETODataGridView> dgvList = new List<NORMETODataGridView>();
        private IContainer components = null;

        /// <summary>
        /// These column lists are static, so every instance of the form shares them and the wrapper
        /// objects inside them.
        /// </summary>
        public static List<DataGridViewWrapper> baseStartSelectableDgvColumns = new List<DataGridViewWrapper> { new DataGridViewWrapper(DataGridViewWrapper.ColumnSpec.checkDisplay, DataGridViewWrapper.ColumnType.CheckBox) };
        public static List<DataGridViewWrapper> baseStartResultsDgvColumns = new List<DataGridViewWrapper> { new DataGridViewWrapper("Status", DataGridViewWrapper.ColumnType.Text) };
        /// <summary>
        /// These four columns follow the leading checkbox or Status column in every grid.
        /// getFieldsForMR emits its values in the same order.
        /// </summary>
        public static List<DataGridViewWrapper> baseStartDgvColumns = new List<DataGridViewWrapper> { new DataGridViewWrapper("Name", DataGridViewWrapper.ColumnType.Text),
            new DataGridViewWrapper("Code", DataGridViewWrapper.ColumnType.Text),
            new DataGridViewWrapper("Code Type", DataGridViewWrapper.ColumnType.Text),
            new DataGridViewWrapper("Status", DataGridViewWrapper.ColumnType.Text)};
        public static List<DataGridViewWrapper> probDgvColumns = new List<DataGridViewWrapper> { new DataGridViewWrapper("Start Date", DataGridViewWrapper.ColumnType.Text),
            new DataGridViewWrapper("End Date", DataGridViewWrapper.ColumnType.Text) };
        public static List<DataGridViewWrapper> medDgvColumns = new List<DataGridViewWrapper> { new DataGridViewWrapper("Dosage", DataGridViewWrapper.ColumnType.Text) };
        public static List<DataGridViewWrapper> alrgDgvColumns = new List<DataGridViewWrapper> { new DataGridViewWrapper("Reaction", DataGridViewWrapper.ColumnType.Text),
            new DataGridViewWrapper("Severity", DataGridViewWrapper.ColumnType.Text) };
        public static List<DataGridViewWrapper> baseEndDgvColumns = new List<DataGridViewWrapper> { new DataGridViewWrapper("Last Modification", DataGridViewWrapper.ColumnType.Text) };

        /// <summary>
        /// These start empty and are filled once by prepareColumnInfo. Because they are static, a
        /// later form instance finds them already filled and reuses them unchanged.
        /// </summary>
        public static List<DataGridViewWrapper> probDgvColumnsComplete = new List<DataGridViewWrapper>();
        public static List<DataGridViewWrapper> medDgvColumnsComplete = new List<DataGridViewWrapper>();
        public static List<DataGridViewWrapper> alrgDgvColumnsComplete = new List<DataGridViewWrapper>();
        public static List<DataGridViewWrapper> probDgvColumnsResultsComplete = new List<DataGridViewWrapper>();
        public static List<DataGridViewWrapper> medDgvColumnsResultsComplete = new List<DataGridViewWrapper>();
        public static List<DataGridViewWrapper> alrgDgvColumnsResultsComplete = new List<DataGridViewWrapper>();

        /// <summary>
        /// The setup order matters. The record lists are loaded before the grids exist in dgvList,
        /// and the column lists are built before the tab handler assigns them to grid Tags.
        /// </summary>
        public recPage_clinicalRecon(NORMETOAdmin _admin, int _acctid, string msgId, EventHandler _refreshPage)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // If this is not here it wont run the page load properly
            InitializeComponent();
            // The colours are applied after InitializeComponent so that every control already
            // exists.
            CrystalGUI.updateGUIcolors(this);
            admin = _admin;
            acctid = _acctid;
            this.msgId = msgId;
            refreshPage = _refreshPage;

            admin = _admin;
            acctid = _acctid;

            // This must run before the first tabControl1_SelectedIndexChanged call, which binds
            // the six lists it fills to the grid Tags.
            reloadPatientInfo();

            // Setup GridViews

            dgvList = new List<NORMETODataGridView>();
            // The insertion order sets which grid consolidation reads first. Internal rows win
            // over matching external rows because they come first.
            dgvList.Add(internalDgv);
            dgvList.Add(externalDgv);
            dgvList.Add(consDgv);

            // prepareColumnInfo only fills an empty list. On the first form instance these six
            // calls build the column sets, and on later instances they do nothing.
            prepareColumnInfo(ref probDgvColumnsComplete, RecordWrapper.DisplayType.Selectable, RecordWrapper.DataType.Problem);
            prepareColumnInfo(ref probDgvColumnsResultsComplete, RecordWrapper.DisplayType.Results, RecordWrapper.DataType.Problem);
            prepareColumnInfo(ref medDgvColumnsComplete, RecordWrapper.DisplayType.Selectable, RecordWrapper.DataType.Medication);
            prepareColumnInfo(ref medDgvColumnsResultsComplete, RecordWrapper.DisplayType.Results, RecordWrapper.DataType.Medication);
            prepareColumnInfo(ref alrgDgvColumnsComplete, RecordWrapper.DisplayType.Selectable, RecordWrapper.DataType.Allergy);
            prepareColumnInfo(ref alrgDgvColumnsResultsComplete, RecordWrapper.DisplayType.Results, RecordWrapper.DataType.Allergy);

            // The form starts on the consolidation layout with the finalize group hidden.
            setupConsLayout();

            // From here on each grid's Tag is read as a DataGridViewWrapper. The source grids are
            // marked Selectable, which gives them the checkbox column set. consDgv is marked
            // Results, which gives it the Status column set.
            foreach (NORMETODataGridView gridView in dgvList)
                NORMETODataGridView.DefaultSettings(gridView);
            ((DataGridViewWrapper)internalDgv.Tag).displayType = RecordWrapper.DisplayType.Selectable;
            ((DataGridViewWrapper)externalDgv.Tag).displayType = RecordWrapper.DisplayType.Selectable;
            ((DataGridViewWrapper)consDgv.Tag).displayType = RecordWrapper.DisplayType.Results;

            // This direct call binds the grids for the tab selected at start, index 0, which is
            // Allergies. The handler does not read its sender or e arguments, so nulls are passed.
            tabControl1_SelectedIndexChanged(null, null);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Rebinds all three grids to the chosen record type. It first resets auto-consolidate and
        /// the layout. Then it gives each grid the column set for its display type, points the
        /// internal and external grids at that type's lists and cross-links them through altDgv,
        /// and reloads every grid.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting this to true fires checkBox1_CheckedChanged only when the box was unchecked.
            // The rows rebuilt below are then checked again by dgv_RowsAdded.
            chkAuto.Checked = true;
            consolidateBtn.Text = "Consolidate " + tabControl1.SelectedTab.Text;
            finalizeBtn.Text = "Finalize " + tabControl1.SelectedTab.Text;
            setupConsLayout();

            // Problem List or Med List
            RecordWrapper.DataType dataType = getDataTypeFromTypeComboBox();

            ((DataGridViewWrapper)(consDgv.Tag)).RemoveAllData();
            // In each branch, a grid marked Results gets the results column set and the other
            // grids get the selectable set. Only the internal and external grids receive row
            // lists, and each names the other as its altDgv.
            if (dataType.Equals(RecordWrapper.DataType.Problem))
            {
                foreach (NORMETODataGridView dgv in dgvList)
                {
                    if (((DataGridViewWrapper)dgv.Tag).displayType.Equals(RecordWrapper.DisplayType.Results))
                    {
                        ((DataGridViewWrapper)dgv.Tag).columns = probDgvColumnsResultsComplete;
                    }
                    else
                    {
                        ((DataGridViewWrapper)dgv.Tag).columns = probDgvColumnsComplete;
                    }
                    ((DataGridViewWrapper)dgv.Tag).dataType = RecordWrapper.DataType.Problem;
                }
                ((DataGridViewWrapper)internalDgv.Tag).rowObjs = probIntList;
                ((DataGridViewWrapper)internalDgv.Tag).altDgv = externalDgv;
                ((DataGridViewWrapper)externalDgv.Tag).rowObjs = probExtList;
                ((DataGridViewWrapper)externalDgv.Tag).altDgv = internalDgv;
            }
            else if (dataType.Equals(RecordWrapper.DataType.Medication))
            {
                foreach (NORMETODataGridView dgv in dgvList)
                {
                    if (((DataGridViewWrapper)dgv.Tag).displayType.Equals(RecordWrapper.DisplayType.Results))
                    {
                        ((DataGridViewWrapper)dgv.Tag).columns = medDgvColumnsResultsComplete;
                    }
                    else
                    {
                        ((DataGridViewWrapper)dgv.Tag).columns = medDgvColumnsComplete;
                    }
                    ((DataGridViewWrapper)dgv.Tag).dataType = RecordWrapper.DataType.Medication;
                }
                ((DataGridViewWrapper)internalDgv.Tag).rowObjs = medIntList;
                ((DataGridViewWrapper)internalDgv.Tag).altDgv = externalDgv;
                ((DataGridViewWrapper)externalDgv.Tag).rowObjs = medExtList;
                ((DataGridViewWrapper)externalDgv.Tag).altDgv = internalDgv;
            }
            else if (dataType.Equals(RecordWrapper.DataType.Allergy))
            {
                foreach (NORMETODataGridView dgv in dgvList)
                {
                    if (((DataGridViewWrapper)dgv.Tag).displayType.Equals(RecordWrapper.DisplayType.Results))
                    {
                        ((DataGridViewWrapper)dgv.Tag).columns = alrgDgvColumnsResultsComplete;
                    }
                    else
                    {
                        ((DataGridViewWrapper)dgv.Tag).columns = alrgDgvColumnsComplete;
                    }
                    ((DataGridViewWrapper)dgv.Tag).dataType = RecordWrapper.DataType.Allergy;
                }
                ((DataGridViewWrapper)internalDgv.Tag).rowObjs = alrgIntList;
                ((DataGridViewWrapper)internalDgv.Tag).altDgv = externalDgv;
                ((DataGridViewWrapper)externalDgv.Tag).rowObjs = alrgExtList;
                ((DataGridViewWrapper)externalDgv.Tag).altDgv = internalDgv;
            }

            // consDgv is reloaded as well. loadDgv leaves a grid with columns but no rows when its
            // rowObjs is null.
            foreach (NORMETODataGridView dgv in dgvList)
                reloadDgv(dgv);
        }

        /// <summary>
        /// The start and end of disposal are logged around the standard disposal of the designer
        /// components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #region Getting DataGridView
        /// <summary>
        /// Rebuilds patW with six cache keys, inserted in sorted order with a normal string
        /// comparison. It then wraps each pair of internal and external lists into the six
        /// RecordWrapper lists. Each list is built with its counterpart list as the alternates.
        /// </summary>
        private void reloadPatientInfo()
        {
            List<string> cacheList = null;
            ValneVo.InsertIntoSortedList(ref cacheList, "Problems-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref cacheList, "Problems-External", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref cacheList, "Medications-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref cacheList, "Medications-External", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref cacheList, "Allergies-All", NORMETOString.CompareNormal());
            ValneVo.InsertIntoSortedList(ref cacheList, "Allergies-External", NORMETOString.CompareNormal());
            patW = new PatientWithInfo(acctid, true, cacheList);

            // Each getter returns one side of one record type. Problems and allergies use their
            // own wrapper types, and medications come back as orderWrapper objects.
            List<problemWrapper> probCurrentList = patW.getProblemList_clinicalRec();
            List<problemWrapper> probExtCurrList = patW.getProblemExtList_clinicalRec();
            List<orderWrapper> medCurrentList = patW.getMedicationList_clinicalRec();
            List<orderWrapper> medExtCurrList = patW.getMedicationExtList_clinicalRec();
            List<drugallergyWrapper> alrgCurrentList = patW.getAllergyList_clinicalRec();
            List<drugallergyWrapper> alrgExtCurrList = patW.getAllergyExtList_clinicalRec();

            // The list after the source list only sets how many order-number choices each wrapper
            // gets. For example, the internal problem rows get one choice per external problem
            // after the first, and the external rows get one per internal problem after the first.
            AddRecObjsToRecWrapList<problemWrapper, problemWrapper>(ref probIntList, probCurrentList, probExtCurrList, RecordWrapper.DataSource.Internal, RecordWrapper.DataType.Problem, RecordWrapper.DisplayType.Selectable);
            AddRecObjsToRecWrapList<problemWrapper, problemWrapper>(ref probExtList, probExtCurrList, probCurrentList, RecordWrapper.DataSource.External, RecordWrapper.DataType.Problem, RecordWrapper.DisplayType.Selectable);
            AddRecObjsToRecWrapList<orderWrapper, orderWrapper>(ref medIntList, medCurrentList, medExtCurrList, RecordWrapper.DataSource.Internal, RecordWrapper.DataType.Medication, RecordWrapper.DisplayType.Selectable);
            AddRecObjsToRecWrapList<orderWrapper, orderWrapper>(ref medExtList, medExtCurrList, medCurrentList, RecordWrapper.DataSource.External, RecordWrapper.DataType.Medication, RecordWrapper.DisplayType.Selectable);
            AddRecObjsToRecWrapList<drugallergyWrapper, drugallergyWrapper>(ref alrgIntList, alrgCurrentList, alrgExtCurrList, RecordWrapper.DataSource.Internal, RecordWrapper.DataType.Allergy, RecordWrapper.DisplayType.Selectable);
            AddRecObjsToRecWrapList<drugallergyWrapper, drugallergyWrapper>(ref alrgExtList, alrgExtCurrList, alrgCurrentList, RecordWrapper.DataSource.External, RecordWrapper.DataType.Allergy, RecordWrapper.DisplayType.Selectable);

            // Each of the six audit wrapper lists on patW is logged as a View action with the same
            // "Displaying" and "in Grid" text.
            AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapProbListCont, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
            AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapProbFileExtListCont, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
            AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapMedList, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
            AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapMedExtList, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
            AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapAlrgList, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
            AuditLog_RecordAction.convertAndAdd2(patW.alAddWrapAlrgExtList, NORMETOAdmin.DataActionType.View, "Displaying", "in Grid");
        }

        /// <summary>
        /// The form title is changed and the consolidation group is shown. Layout is suspended
        /// around the four visibility changes and resumed once at the end.
        /// </summary>
        public void setupConsLayout()
        {
            this.SuspendLayout();
            this.Text = "Consolidate Medical Record";
            consolidateGroupBox.Enabled = true;
            consolidateGroupBox.Visible = true;
            finalizeGroupBox.Enabled = false;
            finalizeGroupBox.Visible = false;
            this.ResumeLayout();
        }
        /// <summary>
        /// This is the mirror of setupConsLayout. consolidateBtn_Click reaches it only after a
        /// successful consolidation.
        /// </summary>
        public void setupFinLayout()
        {
            this.SuspendLayout();
            this.Text = "Finalize Consolidation";
            finalizeGroupBox.Enabled = true;
            finalizeGroupBox.Visible = true;
            consolidateGroupBox.Enabled = false;
            consolidateGroupBox.Visible = false;
            this.ResumeLayout();
        }
        /// <summary>
        /// Allergy is 0, Medication is 1, Problem is 2
        /// </summary>
        /// <returns></returns>
        public RecordWrapper.DataType getDataTypeFromTypeComboBox()
        {
            if (tabControl1.SelectedIndex == 2)
                return RecordWrapper.DataType.Problem;
            else if (tabControl1.SelectedIndex == 1)
                return RecordWrapper.DataType.Medication;
            else if (tabControl1.SelectedIndex == 0)
                return RecordWrapper.DataType.Allergy;
            else
                return RecordWrapper.DataType.Problem;
        }

        /// <summary>
        /// The layout switches to the finalize view only when consolidation reports success.
        /// Otherwise the form stays on the consolidation grids.
        /// </summary>
        public void consolidateBtn_Click(object sender, EventArgs e)
        {
            bool hasConsolidationOccured = consolidateDgvRecords(dgvList,consDgv);
            if (hasConsolidationOccured)
                setupFinLayout();
        }

        /// <summary>
        /// The steps must run in this order. Saving reads consDgv and the current tab. The reload
        /// then reads the newly saved files back into the six lists. The tab handler then rebinds
        /// the grids to those fresh lists and clears the consolidated grid.
        /// </summary>
        public void finalizeBtn_Click(object sender, EventArgs e)
        {
            finalizeConsolidation();
            reloadPatientInfo();
            setupConsLayout();
            tabControl1_SelectedIndexChanged(null, null);
        }
        public void backBtn_Click(object sender, EventArgs e)
        {
            setupConsLayout();
        }
        /// <summary>
        /// Both Close buttons are wired here. If any external list still has rows, a Yes/No prompt
        /// appears with No as the default, and any answer other than Yes keeps the window open.
        /// </summary>
        public void closeBtn_Click(object sender, EventArgs e)
        {
            string isComplete = checkComplete();
            if (isComplete != null)
                if (DialogResult.Yes != MessageBox.Show(this, isComplete + "\r\n Yes to close window, No to leave window open", "Is Consolidation Complete?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
                    return;
            // The form is hidden before the refresh callback runs and closed after it returns.
            this.Visible = false;
            refreshPage?.Invoke(null, null);
            this.Close();
        }
        #endregion

        #region Populating DataGridView

        /// <summary>
        /// Builds a column set only when the given list is empty. The leading column depends on the
        /// display type, then come the shared columns, the type's own columns and Last
        /// Modification. For example, Selectable Problem gives checkbox, Name, Code, Code Type,
        /// Status, Start Date, End Date and Last Modification, which is 8 columns. Results
        /// Medication gives Status, Name, Code, Code Type, Status, Dosage and Last Modification,
        /// which is 7 columns.
        /// </summary>
        private void prepareColumnInfo(ref List<DataGridViewWrapper> dgvColumnWrappers, RecordWrapper.DisplayType displayType, RecordWrapper.DataType dataType)
        {
            if (dgvColumnWrappers.Count < 1)
            {
                if (displayType.Equals(RecordWrapper.DisplayType.Selectable))
                    dgvColumnWrappers.AddRange(baseStartSelectableDgvColumns);
                else if (displayType.Equals(RecordWrapper.DisplayType.Results))
                    dgvColumnWrappers.AddRange(baseStartResultsDgvColumns);

                // AddRange copies references, so the same DataGridViewWrapper column objects
                // appear in several of the complete lists.
                dgvColumnWrappers.AddRange(baseStartDgvColumns);
                if (dataType.Equals(RecordWrapper.DataType.Problem))
                    dgvColumnWrappers.AddRange(probDgvColumns);
                else if (dataType.Equals(RecordWrapper.DataType.Medication))
                    dgvColumnWrappers.AddRange(medDgvColumns);
                else if (dataType.Equals(RecordWrapper.DataType.Allergy))
                    dgvColumnWrappers.AddRange(alrgDgvColumns);
                dgvColumnWrappers.AddRange(baseEndDgvColumns);
            }
        }

        /// <summary>
        /// Refills recWrapList in place, or creates it if it is null. Each source object gets a
        /// RecordWrapper with its 1-based position and a list of order choices: "None" plus the
        /// numbers from 1 up to one less than the alternate count. For example, 2 objects with 3
        /// alternates give positions 1 and 2, and each offers None, 1 and 2. A null or empty
        /// objList leaves the list empty.
        /// </summary>
        private void AddRecObjsToRecWrapList<T1,T2>(ref List<RecordWrapper> recWrapList, List<T1> objList, List<T2> altObjList, RecordWrapper.DataSource? dataSource, RecordWrapper.DataType? dataType, RecordWrapper.DisplayType? displayType)
        {
            if (recWrapList == null)
                recWrapList = new List<RecordWrapper>();
            else
                recWrapList.Clear();
            int? orderedNumber = 1;
            if (ValneVo.NotNullOrEmpty(objList))
            {
                foreach (T1 obj in objList)
                {
                    List<string> orderNums = new List<string>();
                    orderNums.Add("None");
                    // With no alternates, each wrapper offers only "None".
                    if (ValneVo.NotNullOrEmpty(altObjList))
                    {
                        for (int i = 1; i < altObjList.Count; i++)
                            orderNums.Add(i.ToString());
                    }
                    recWrapList.Add(new RecordWrapper(obj, dataSource, dataType, displayType, orderedNumber, orderNums));
                    // orderedNumber starts at 1 and counts up by one for each object added.
                    orderedNumber = orderedNumber == null ? orderedNumber : orderedNumber + 1;
                }
            }
        }

        /// <summary>
        /// Rebuilds a grid completely from its Tag: the old rows and columns are cleared, columns
        /// are created again, and rows are filled from rowObjs.
        /// </summary>
        private void reloadDgv(NORMETODataGridView dgv)
        {
            dgv.Clear();
            dgv.CreateColumns();
            loadDgv(dgv);
        }
        /// <summary>
        /// All rows of the grid go into one inner list, which becomes the single element of
        /// valueRows handed to PopulateFields. A null rowObjs leaves the grid without rows.
        /// </summary>
        protected virtual void loadDgv(NORMETODataGridView dgv)
        {
            // Setup for all Files
            List<List<object>> valueRows = new List<List<object>>();
            if (((DataGridViewWrapper)dgv.Tag).rowObjs != null)
            {
                valueRows.Add(getFields(((DataGridViewWrapper)dgv.Tag).rowObjs, dgv));
                dgv.PopulateFields(valueRows);
            }
        }
        /// <summary>
        /// Builds one field list per record. Each list starts with a DataGridViewWrapper that
        /// carries the grid's source, type and display settings plus the RecordWrapper. Next comes
        /// the checkbox or status value, then the record's own fields, matching the column order
        /// from prepareColumnInfo.
        /// </summary>
        private List<object> getFields(List<RecordWrapper> objectList, NORMETODataGridView dgv)
        {
            DataGridViewWrapper dgvWrapTag = (DataGridViewWrapper)dgv.Tag;
            RecordWrapper.DisplayType? _displayType = dgvWrapTag.displayType;
            RecordWrapper.DataSource? _dataSource = dgvWrapTag.dataSource;
            RecordWrapper.DataType? _dataType = dgvWrapTag.dataType;

            List<object> objectDataList = new List<object>();
            int indexCount = 1;
            foreach (RecordWrapper recordWrap in objectList)
            {
                List<object> fieldList = new List<object>() { new DataGridViewWrapper(_dataSource, _dataType, _displayType, recordWrap) };
                object record = recordWrap.recordObject;

                getFieldsForSelectable(ref fieldList, dgv, recordWrap, indexCount);
                getFieldsForMR(ref fieldList, record, dgv);

                objectDataList.Add(fieldList);
                indexCount++;
            }
            return objectDataList;
        }
        /// <summary>
        /// Emits the record's visible values in column order: Name, Code, Code Type, Status, the
        /// type's own columns, then Last Modification. The count matches the columns for problems
        /// and plain allergies. When a wrapped order or allergy has no modification date, one value
        /// fewer is added.
        /// </summary>
        private static void getFieldsForMR(ref List<object> fieldList, object record, DataGridView dgv)
        {
            DataGridViewWrapper dgvTag = (DataGridViewWrapper)dgv.Tag;
            RecordWrapper.DisplayType? _displayType = dgvTag.displayType;
            RecordWrapper.DataSource? _dataSource = dgvTag.dataSource;
            RecordWrapper.DataType? _dataType = dgvTag.dataType;

            // This test stands apart from the else-if chain below, so that chain is still checked
            // for a problemWrapper.
            if (record is problemWrapper)
            {
                MedRecProblem problem = ((problemWrapper)record).Problem;
                fieldList.Add(problem.code.Text);
                fieldList.Add(problem.code.Code);
                fieldList.Add(SelectableItem.convertNameOfCodingSystemForDisplay(problem.code.CodingSystem));
                // A problem without a status shows an empty Status cell instead of a looked-up
                // text.
                fieldList.Add(problem.status != null ? SelectableItem.getText(SelectableItem.problemStatus, problem.status.Code) : "");
                fieldList.Add(problem.startDate.ToString());
                fieldList.Add(problem.endDate.ToString());
                fieldList.Add(problem.lastModifiedDate.ToString());
            }
            if (record is MedRecProblem)
            {
                MedRecProblem problem = (MedRecProblem)record;
                fieldList.Add(problem.code.Text);
                fieldList.Add(problem.code.Code);
                fieldList.Add(SelectableItem.convertNameOfCodingSystemForDisplay(problem.code.CodingSystem));
                fieldList.Add(problem.status != null ? SelectableItem.getText(SelectableItem.problemStatus, problem.status.Code) : "");
                fieldList.Add(problem.startDate.ToString());
                fieldList.Add(problem.endDate.ToString());
                fieldList.Add(problem.lastModifiedDate.ToString());
            }
            else if (record is Medication)
            {
                Medication med = (Medication)record;
                // A bare Medication fills Name, Code and a fixed "RxNorm", then leaves Status,
                // Dosage and Last Modification empty, which gives six values for the six
                // medication columns.
                fieldList.Add(med.ToString(Medication.DisplayText.FullInfo));
                fieldList.Add(med.RxCode);
                fieldList.Add("RxNorm");
                fieldList.Add(""); // Can't find Statuses on Med/Order List... BasicOrder.Status
                fieldList.Add("");
                fieldList.Add("");
            }
            else if (record is BasicOrder)
            {
                BasicOrder order = (BasicOrder)record;
                // The item is cast directly, so a BasicOrder whose Item is not a MedicationOrder
                // throws InvalidCastException here.
                MedicationOrder medOrder = (MedicationOrder)order.Item;
                Medication med = medOrder.Drug;
                fieldList.Add(med.ToString(Medication.DisplayText.FullInfo));
                fieldList.Add(med.RxCode);
                fieldList.Add("RxNorm");
                fieldList.Add(SelectableObject.ToString(SelectableItem.medstatus, order.Status));
                fieldList.Add(medOrder.directionString());
                fieldList.Add(""); // Can't find Dates on Med/Order List...
            }
            else if (record is orderWrapper)
            {
                orderWrapper order = (orderWrapper)record;
                // An orderWrapper holding any order other than a MedicationOrder adds no fields,
                // so its row has only the wrapper and the checkbox or status value.
                if (order.Order.Item is MedicationOrder)
                {
                    BasicOrder basicOrder = order.Order;
                    MedicationOrder medOrder = (MedicationOrder)order.Order.Item;
                    Medication med = medOrder.Drug;
                    fieldList.Add(med.ToString(Medication.DisplayText.FullInfo));
                    fieldList.Add(med.RxCode);
                    fieldList.Add("RxNorm");
                    fieldList.Add(SelectableObject.ToString(SelectableItem.medstatus, order.Order.Status));
                    fieldList.Add(medOrder.directionString());
                    // DateTime.MinValue stands for no date, and in that case the Last Modification
                    // value is left out.
                    if (basicOrder.LastModifiedDate != DateTime.MinValue)
                        fieldList.Add(basicOrder.LastModifiedDate.ToString());
                }
            }
            else if (record is DrugAllergy)
            {
                DrugAllergy drugA = (DrugAllergy)record;
                string drug = string.Empty;
                string code = string.Empty;
                // The name is the full drug text when a brand or generic name exists, otherwise
                // the free text. With no drug, both Name and Code stay empty while Code Type is
                // still "RxNorm".
                if (drugA.Drug != null)
                {
                    if (!string.IsNullOrEmpty(drugA.Drug.BrandName) || !string.IsNullOrEmpty(drugA.Drug.Generic))
                        drug = drugA.Drug.ToString(Medication.DisplayText.FullInfo);
                    else if (!string.IsNullOrEmpty(drugA.Drug.FreeText))
                        drug = drugA.Drug.FreeText;
                    code = drugA.Drug.RxCode;
                }
                fieldList.Add(drug);
                fieldList.Add(code);
                fieldList.Add("RxNorm");
                fieldList.Add(SelectableObject.ToString(SelectableItem.medstatus, drugA.Status));
                fieldList.Add(SelectableObject.ToString(SelectableItem.allergyreaction, drugA.Reaction));
                fieldList.Add(SelectableObject.ToString(SelectableItem.problemseverity, drugA.Severity));
                fieldList.Add("");
            }
            else if (record is drugallergyWrapper)
            {
                drugallergyWrapper drugAWrap = (drugallergyWrapper)record;
                DrugAllergy drugA = drugAWrap.allergy;
                string drug = string.Empty;
                string code = string.Empty;
                string codeSys = string.Empty;
                if (drugA.Drug != null)
                {
                    if (!string.IsNullOrEmpty(drugA.Drug.BrandName) || !string.IsNullOrEmpty(drugA.Drug.Generic))
                        drug = drugA.Drug.ToString(Medication.DisplayText.FullInfo);
                    else if (!string.IsNullOrEmpty(drugA.Drug.FreeText))
                        drug = drugA.Drug.FreeText;
                    code = drugA.Drug.RxCode;
                    codeSys = "RxNorm";
                }
                // A SNOMED code with text replaces the RxNorm code and code system. For example,
                // an allergy with both an RxCode and a SNOMED CodeStr shows the SNOMED code
                // together with its own CodeSystem.
                if (drugA.SnomedCode != null && !string.IsNullOrEmpty(drugA.SnomedCode.CodeStr))
                {
                    code = drugA.SnomedCode.CodeStr;
                    codeSys = drugA.SnomedCode.CodeSystem;
                }
                fieldList.Add(drug);
                fieldList.Add(code);
                fieldList.Add(codeSys);
                fieldList.Add(SelectableObject.ToString(SelectableItem.medstatus, drugA.Status));
                fieldList.Add(SelectableObject.ToString(SelectableItem.allergyreaction, drugA.Reaction));
                fieldList.Add(SelectableObject.ToString(SelectableItem.problemseverity, drugA.Severity));
                if (drugA.LastModifiedDate != DateTime.MinValue)
                    fieldList.Add(drugA.LastModifiedDate.ToString());
            }
            else if(record is MedRecAllergy)
            {
                // A MedRecAllergy has no code here, so Code is empty. Severity and Last
                // Modification are empty as well, which keeps the seven allergy columns filled.
                MedRecAllergy drugA = (MedRecAllergy)record;
                fieldList.Add(drugA.drug);
                fieldList.Add("");
                fieldList.Add("RxNorm");
                fieldList.Add(drugA.status);
                fieldList.Add(drugA.reaction);
                fieldList.Add("");
                fieldList.Add("");
            }
        }
        /// <summary>
        /// Adds the first column's value. For a Results grid it is the action text: Consolidate,
        /// "Keep" for Merge, or Remove. Any other action adds nothing. For a Selectable grid it is
        /// true for internal records and false otherwise. A display type that is neither adds
        /// nothing.
        /// </summary>
        private void getFieldsForSelectable(ref List<object> fieldList, NORMETODataGridView dgv, object record, int indexCount)
        {
            DataGridViewWrapper dgvWrapTag = (DataGridViewWrapper)dgv.Tag;
            RecordWrapper.DisplayType? _displayType = dgvWrapTag.displayType;
            if (_displayType.Equals(RecordWrapper.DisplayType.Results))
            {
                if (record is RecordWrapper)
                {
                    RecordWrapper _recWrap = (RecordWrapper)record;
                    RecordWrapper.Action? _recAction = _recWrap.action;
                    if (_recAction.Equals(RecordWrapper.Action.Consolidate))
                        fieldList.Add("Consolidate");
                    else if (_recAction.Equals(RecordWrapper.Action.Merge))
                        fieldList.Add("Keep");
                    else if (_recAction.Equals(RecordWrapper.Action.Remove))
                        fieldList.Add("Remove");
                }
            }
            else if (_displayType.Equals(RecordWrapper.DisplayType.Selectable))
            {
                if (record is RecordWrapper)
                {
                    RecordWrapper recWrap = (RecordWrapper)record;
                    fieldList.Add(recWrap.sourceType.Equals(RecordWrapper.DataSource.Internal));
                }
                else
                {
                    fieldList.Add(false);
                }
            }
        }
        #endregion

        #region Saving to EHR
        /// <summary>
        /// Returns false if the grids cannot be consolidated; the form then stays on the consolidation layout.
        /// </summary>
        public bool consolidateDgvRecords(List<NORMETODataGridView> allDgvs, NORMETODataGridView consDgv)
        {
            if(allDgvs.Count > 3 || allDgvs.Count < 2)
            {
                return false;
            }
            else
            {
                NORMETODataGridView dgv1 = null;
                NORMETODataGridView dgv2 = null;
                foreach (NORMETODataGridView dgv in allDgvs)
                {
                    // With dgvList in its usual order, dgv1 is internalDgv and dgv2 is
                    // externalDgv.
                    if (!dgv.Equals(consDgv))
                    {
                        if (dgv1 == null)
                            dgv1 = dgv;
                        else if (dgv2 == null)
                            dgv2 = dgv;
                    }
                }
                DataGridViewWrapper wrap1 = (DataGridViewWrapper)dgv1.Tag;
                DataGridViewWrapper wrap2 = (DataGridViewWrapper)dgv2.Tag;
                DataGridViewWrapper wrapConsDgv = (DataGridViewWrapper)consDgv.Tag;

                // Get the list of RecordWrapper from the dgv.
                List<RecordWrapper> recordWrapFinList = consolidateDgvRecords(dgv1, dgv2);
                if (recordWrapFinList == null)
                    return false;

                // Assigning rowObjs and reloading is what fills the results grid. The tab handler
                // clears this data again on any tab change.
                wrapConsDgv.rowObjs = recordWrapFinList;
                reloadDgv(consDgv);
                return true;
            }
        }

        private List<RecordWrapper> consolidateDgvRecords(NORMETODataGridView dgv1, NORMETODataGridView dgv2)
        {
            return getConsolidatedRecords(dgv1, dgv2);
        }

        /// <summary>
        /// Walks the rows of the first grid, then the second. Only checked rows are kept, each as a
        /// clone marked Merge, which the results grid shows as "Keep". A row is skipped if an
        /// earlier kept record refers to the same thing. For example, if internal problem A and
        /// external problem A both refer to the same problem and both are checked, only the
        /// internal clone is kept, because internal rows come first.
        /// </summary>
        private List<RecordWrapper> getConsolidatedRecords(NORMETODataGridView dgv, NORMETODataGridView otherDgv)
        {
            List<RecordWrapper> recWrapFinList = new List<RecordWrapper>();

            List<DataGridViewRow> dgvRows = new List<DataGridViewRow>();
            foreach (DataGridViewRow dgvRow in dgv.Rows)
                dgvRows.Add(dgvRow);
            foreach (DataGridViewRow otherDgvRow in otherDgv.Rows)
                dgvRows.Add(otherDgvRow);

            foreach (DataGridViewRow row in dgvRows)
            {
                // Grab RecordWrapper
                DataGridViewWrapper dgvWrap = (DataGridViewWrapper)row.Tag;
                RecordWrapper recWrap = dgvWrap.rowObject;

                // The clone keeps the source grid's RecordWrapper untouched, so going back and
                // consolidating again starts from the original state.
                RecordWrapper finalizedState = recWrap.Clone();
                finalizedState.displayType = RecordWrapper.DisplayType.Selectable; // change the displayType

                DataGridViewCheckBoxCell chkBox = (DataGridViewCheckBoxCell)NORMETODataGridView.getCellFromColumnSpec(row, DataGridViewWrapper.ColumnSpec.checkDisplay);
                // An unchecked row is left out entirely. It is neither kept nor marked for
                // removal.
                bool isConsolidated = (bool)chkBox.Value;
                bool isContained = false;
                if (isConsolidated)
                {
                    finalizedState.action = RecordWrapper.Action.Merge;
                    foreach (var rec in recWrapFinList)
                    {
                        // The duplicate test matches on the type of the record already kept.
                        // Problems and allergies use RefersToSameAs on the unwrapped record.
                        if (rec.recordObject is problemWrapper)
                        {
                            if (((problemWrapper)rec.recordObject).Problem.RefersToSameAs(((problemWrapper)finalizedState.recordObject).Problem))
                            {
                                isContained = true;
                                break;
                            }
                        }
                        else if (rec.recordObject is drugallergyWrapper)
                        {
                            if (((drugallergyWrapper)rec.recordObject).allergy.RefersToSameAs(((drugallergyWrapper)finalizedState.recordObject).allergy))
                            {
                                isContained = true;
                                break;
                            }
                        }
                        else if (rec.recordObject is orderWrapper)
                        {
                            BasicOrder basic1 = ((orderWrapper)rec.recordObject).Order;
                            BasicOrder basic2 = ((orderWrapper)finalizedState.recordObject).Order;
                            MedicationOrder medOrder1 = basic1.Item as MedicationOrder;
                            MedicationOrder medOrder2 = basic2.Item as MedicationOrder;
                            // Orders are compared through their MedicationOrder items. A kept
                            // order whose item is not a MedicationOrder never counts as a match.
                            if (medOrder1 != null)
                            {
                                if (medOrder1.RefersToSameAs(medOrder2))
                                {
                                    isContained = true;
                                    break;
                                }
                            }
                        }
                    }
                    if(!isContained)
                        recWrapFinList.Add(finalizedState);
                }
            }

            return recWrapFinList;
        }
        
        /// <summary>
        /// Works in three phases for the selected tab's type. First it deletes all the account's
        /// stored files of that type and its consolidation files. Then it saves each consolidated
        /// row as a new XML file. Finally it writes MeaningfulUse records. Changing tabs resets the
        /// layout and clears consDgv, so the tab read here is the one whose rows are in consDgv.
        /// </summary>
        private void finalizeConsolidation()
        {
            AuditLog_RecordAction.AddWrapper alWrapOther = null;
            // The switch below always sets exactly one flag, because getDataTypeFromTypeComboBox
            // only returns one of its three cases. So the MeaningfulUse records are written even
            // when consDgv has no rows.
            bool isOrder = false;
            bool isAllergy = false;
            bool isProblem = false;
            switch (getDataTypeFromTypeComboBox())
            {
                case RecordWrapper.DataType.Problem:
                    // The problem and problem-consolidation files are removed before the new ones
                    // are saved, so the saved rows replace the account's whole problem list.
                    foreach (File file in admin.getEHRFiles(acctid, (int)EHRAdmin.FILE_TYPE.PROBLEM, out alWrapOther))
                        admin.removeEHRFile(file.fid, NORMETOAdmin.DataViewType.Problem);
                    foreach (File file in admin.getEHRFiles(acctid, (int)EHRAdmin.FILE_TYPE.PROBLEM_CONSOLIDATION, out alWrapOther))
                        admin.removeEHRFile(file.fid, NORMETOAdmin.DataViewType.RecordsPage);
                    isProblem = true;
                    break;
                case RecordWrapper.DataType.Medication:
                    foreach (File file in admin.getEHRFiles(acctid, (int)EHRAdmin.FILE_TYPE.ORDER, out alWrapOther))
                    {
                        // Each stored order is deserialized so that only medication orders are
                        // deleted. Orders holding any other item are kept.
                        BasicOrder basOrd = NORMETOAdmin.Deserialize<BasicOrder>(Wrapper.ByteArrayToStr(file.data), true);
                        if (basOrd != null && basOrd.Item != null && basOrd.Item is MedicationOrder)
                            admin.removeEHRFile(file.fid, NORMETOAdmin.DataViewType.OrderGroup);
                    }
                    foreach (File file in admin.getEHRFiles(acctid, (int)EHRAdmin.FILE_TYPE.ORDER_RECON_EXTERNAL, out alWrapOther))
                        admin.removeEHRFile(file.fid, NORMETOAdmin.DataViewType.OrderGroup);
                    foreach (File file in admin.getEHRFiles(acctid, (int)EHRAdmin.FILE_TYPE.ORDER_CONSOLIDATION, out alWrapOther))
                        admin.removeEHRFile(file.fid, NORMETOAdmin.DataViewType.RecordsPage);
                    isOrder = true;
                    break;
                case RecordWrapper.DataType.Allergy:
                    foreach (File file in admin.getEHRFiles(acctid, (int)EHRAdmin.FILE_TYPE.ALLERGY, out alWrapOther))
                        admin.removeEHRFile(file.fid, NORMETOAdmin.DataViewType.DrugAllergyHistory);
                    foreach (File file in admin.getEHRFiles(acctid, (int)EHRAdmin.FILE_TYPE.ALLERGY_CONSOLIDATION, out alWrapOther))
                        admin.removeEHRFile(file.fid, NORMETOAdmin.DataViewType.RecordsPage);
                    isAllergy = true;
                    break;
            }
            // Each consolidated row's record is serialized to XML and saved as a new EHR file with
            // the current time as its modification date. Medication orders are saved under
            // ORDER_RECON_EXTERNAL rather than ORDER.
            foreach (DataGridViewRow row in consDgv.Rows)
            {
                DataGridViewWrapper dgvWrap = (DataGridViewWrapper)row.Tag;
                RecordWrapper recWrap = dgvWrap.rowObject;
                object recordToSave = recWrap.recordObject;
                if (recordToSave is problemWrapper)
                {
                    MedRecProblem problem = ((problemWrapper)recordToSave).Problem;
                    // Defaults are filled before saving: type "Problem" and status "Active" when
                    // missing. A status that has a code but no text is replaced by the list entry
                    // for that code.
                    if (problem.type == null)
                        problem.type = SelectableItem.problemType[SelectableObject.getIndexFromData(SelectableItem.problemType, "Problem")];
                    if (problem.status == null)
                        problem.status = SelectableItem.problemStatus[SelectableObject.getIndexFromData(SelectableItem.problemStatus, "Active")];
                    if(String.IsNullOrEmpty(problem.status.Text) && !String.IsNullOrEmpty(problem.status.Code))
                        problem.status = SelectableItem.problemStatus[SelectableObject.getIndex(SelectableItem.problemStatus, problem.status.Code)];
                    problem.lastModifiedDate = DateTime.Now;
                    // EHRFiles
                    string xmlString = NORMETOAdmin.XmlSerializeToString(problem);
                    admin.saveEhrFile(acctid, (int)EHRAdmin.FILE_TYPE.PROBLEM, Wrapper.StrToByteArray(xmlString), NORMETOAdmin.DataViewType.RecordsPage);
                    isProblem = true;
                }
                else if (recordToSave is drugallergyWrapper)
                {
                    drugallergyWrapper allergyDgvWrap = (drugallergyWrapper)recordToSave;
                    allergyDgvWrap.allergy.LastModifiedDate = DateTime.Now;
                    string xmlString = NORMETOAdmin.XmlSerializeToString(allergyDgvWrap.allergy);
                    admin.saveEhrFile(acctid, (int)EHRAdmin.FILE_TYPE.ALLERGY, Wrapper.StrToByteArray(xmlString), NORMETOAdmin.DataViewType.RecordsPage);
                    isAllergy = true;
                }
                else if (recordToSave is orderWrapper)
                {
                    orderWrapper orderDgvWrap = (orderWrapper)recordToSave;
                    orderDgvWrap.Order.LastModifiedDate = DateTime.Now;
                    string xmlString = NORMETOAdmin.XmlSerializeToString(orderDgvWrap.Order);
                    admin.saveEhrFile(acctid, (int)EHRAdmin.FILE_TYPE.ORDER_RECON_EXTERNAL, Wrapper.StrToByteArray(xmlString), NORMETOAdmin.DataViewType.RecordsPage);
                    isOrder = true;
                }
            }
            // These start null and are filled by attempt. The .Value reads below throw
            // InvalidOperationException if either is still null.
            int? mrdAcectId = null;
            int? festivalRole = null;
            DateTime mrdModifyDate = NORMETOClock.getNow();
            // One general SummaryOfCareIncorporated record is written, plus one record for each data
            // type saved.
            if (isOrder || isAllergy || isProblem)
            {
                // The modify date is passed by ref, so attempt can replace the clock value that
                // every record below shares.
                doctorOwnershipAssignment.attempt(acctid, out mrdAcectId, out festivalRole, ref mrdModifyDate);
                MeaningfulUse_Record mrd = new MeaningfulUse_Record(mrdAcectId.Value, festivalRole.Value, acctid, mrdModifyDate, MeaningfulUse_Record.DataType.SummaryOfCareIncorporated, msgId);
                mrd.sqlInsert<MeaningfulUse_Record>(true);
            }
            // Only one of these flags is set per call, so each finalize writes two rows: the
            // general record and the record for the current type.
            if (isOrder)
            {
                MeaningfulUse_Record mrd = new MeaningfulUse_Record(mrdAcectId.Value, festivalRole.Value, acctid, mrdModifyDate, MeaningfulUse_Record.DataType.MedicationReconciliation, msgId);
                mrd.sqlInsert<MeaningfulUse_Record>(true);
            }
            if (isAllergy)
            {
                MeaningfulUse_Record mrd = new MeaningfulUse_Record(mrdAcectId.Value, festivalRole.Value, acctid, mrdModifyDate, MeaningfulUse_Record.DataType.MedicationAllergyReconciliation, msgId);
                mrd.sqlInsert<MeaningfulUse_Record>(true);
            }
            if (isProblem)
            {
                MeaningfulUse_Record mrd = new MeaningfulUse_Record(mrdAcectId.Value, festivalRole.Value, acctid, mrdModifyDate, MeaningfulUse_Record.DataType.ProblemListReconciliation, msgId);
                mrd.sqlInsert<MeaningfulUse_Record>(true);
            }
        }
        #endregion

        #region Operational Events

        /// <summary>
        /// Runs for each row added. It first commits any pending edit. Then, in Selectable grids,
        /// it locks the selectDisplay combo cell and forces the checkDisplay checkbox to checked
        /// and read-only. Any exception from the cell lookup or the casts is swallowed, and the row
        /// stays as populated.
        /// </summary>
        private void dgv_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            NORMETODataGridView dgv = (NORMETODataGridView)sender;
            DataGridViewWrapper wrap = (DataGridViewWrapper)dgv.Tag;
            if (dgv.IsCurrentRowDirty)
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);  // HACK - Setting Combobox Dirty(or rather lose everything when it does dirty - pretty sure like a SaveChanges);// new void

            if (wrap.displayType.Equals(RecordWrapper.DisplayType.Selectable))
            {
                DataGridViewRow row = dgv.Rows[e.RowIndex];
                try
                {
                    DataGridViewComboBoxCell empCell = (DataGridViewComboBoxCell)NORMETODataGridView.getCellFromColumnSpec(row, DataGridViewWrapper.ColumnSpec.selectDisplay);
                    NORMETODataGridView.enableDisableSelectableCell(empCell, false);
                    DataGridViewCheckBoxCell chkCell = (DataGridViewCheckBoxCell)NORMETODataGridView.getCellFromColumnSpec(row, DataGridViewWrapper.ColumnSpec.checkDisplay);
                    chkCell.Value = true;
                    chkCell.ReadOnly = true;
                }
                catch (Exception) { }
            }
        }
        private void dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Clears every cell selection as it happens. The handler detaches itself while setting
        /// Selected to false so that this change does not call it again, then reattaches.
        /// </summary>
        private void dgv_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            if (sender is NORMETODataGridView)
            {
                NORMETODataGridView dgv = (NORMETODataGridView)sender;
                dgv.CellStateChanged -= dgv_CellStateChanged; // Hack
                e.Cell.Selected = false;
                dgv.CellStateChanged += dgv_CellStateChanged;
            }
        }
        private void dgv_CurrCellDirtyStateChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Editing is refused for text cells, so only checkbox and combo cells can change.
        /// </summary>
        private void dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (sender is NORMETODataGridView)
            {
                NORMETODataGridView dgv = (NORMETODataGridView)sender;
                if ((dgv.Rows[e.RowIndex].Cells[e.ColumnIndex]) is DataGridViewTextBoxCell)
                {
                    e.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Sets every checkbox cell in all grids to the auto-consolidate state.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            foreach (NORMETODataGridView dgv in dgvList)
            {
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // Grids without a checkDisplay column, such as the Results grid, land in
                        // the catch for that row's lookup.
                        if (cell is DataGridViewCheckBoxCell)
                            cell.Value = chkAuto.Checked;
                        try
                        {
                            // This lookup runs once per cell in the row and sets the same checkbox
                            // each time.
                            DataGridViewCheckBoxCell checkBox = (DataGridViewCheckBoxCell)NORMETODataGridView.getCellFromColumnSpec(row, DataGridViewWrapper.ColumnSpec.checkDisplay);
                            if (checkBox != null)
                            {
                                checkBox.ReadOnly = chkAuto.Checked;
                                checkBox.Value = chkAuto.Checked;
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
        }
        /// <summary>
        /// Returns one warning line for each external list that still has records, or null when all
        /// three are empty. After a finalize, the counts come from the freshly reloaded lists.
        /// </summary>
        private string checkComplete()
        {
            StringBuilder strBuid = new StringBuilder();
            if(alrgExtList.Count > 0)
                strBuid.Append("There are still ALLERGIES in the external list.").AppendLine();
            if(probExtList.Count > 0)
                strBuid.Append("There are still PROBLEMS in the external list.").AppendLine();
            if(medExtList.Count > 0)
                strBuid.Append("There are still MEDICATIONS in the external list.").AppendLine();
            if(strBuid.Length == 0)
                return null;
            return strBuid.ToString();
        }
        #endregion

        /// <summary>
        /// Builds the controls. Both group boxes sit at (3, -3). The Allergies, Medications and
        /// Problems tab pages set the index mapping used by getDataTypeFromTypeComboBox. ControlBox
        /// is false, so the form is closed only through the two Close buttons, and both are wired
        /// to closeBtn_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(recPage_clinicalRecon));
            this.internalLabel = new Label();
            this.externalLabel = new Label();
            this.closeBtn = new Button();
            this.consolidateBtn = new Button();
            this.close2Btn = new Button();
            this.finalizeBtn = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.consolidateGroupBox = new GroupBox();
            this.chkAuto = new CheckBox();
            this.consTableLayoutPanel = new TableLayoutPanel();
            this.externalDgv = new NORMETODataGridView(this.components);
            this.internalDgv = new NORMETODataGridView(this.components);
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.finalizeGroupBox = new GroupBox();
            this.backBtn = new Button();
            this.consDgv = new NORMETODataGridView(this.components);
            this.consolidateGroupBox.SuspendLayout();
            this.consTableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.externalDgv)).BeginInit();
            ((ISupportInitialize)(this.internalDgv)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.finalizeGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.consDgv)).BeginInit();
            this.SuspendLayout();
            // 
            // internalLabel
            // 
            this.internalLabel.AutoSize = true;
            this.internalLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.internalLabel.ForeColor = Color.Navy;
            this.internalLabel.Location = new Point(3, 0);
            this.internalLabel.Name = "internalLabel";
            this.internalLabel.Size = new Size(63, 16);
            this.internalLabel.TabIndex = 11;
            this.internalLabel.Text = "Internal:";
            // 
            // externalLabel
            // 
            this.externalLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.externalLabel.AutoSize = true;
            this.externalLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.externalLabel.ForeColor = Color.Navy;
            this.externalLabel.Location = new Point(506, 0);
            this.externalLabel.Name = "externalLabel";
            this.externalLabel.Size = new Size(483, 16);
            this.externalLabel.TabIndex = 12;
            this.externalLabel.Text = "External:";
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.closeBtn.BackColor = Color.Navy;
            this.closeBtn.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = Color.White;
            this.closeBtn.Location = new Point(910, 12);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new Size(77, 29);
            this.closeBtn.TabIndex = 15;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new EventHandler(this.closeBtn_Click);
            // 
            // consolidateBtn
            // 
            this.consolidateBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.consolidateBtn.BackColor = Color.Navy;
            this.consolidateBtn.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.consolidateBtn.ForeColor = Color.White;
            this.consolidateBtn.Location = new Point(636, 12);
            this.consolidateBtn.Name = "consolidateBtn";
            this.consolidateBtn.Size = new Size(268, 29);
            this.consolidateBtn.TabIndex = 14;
            this.consolidateBtn.Text = "Consolidate";
            this.consolidateBtn.UseVisualStyleBackColor = false;
            this.consolidateBtn.Click += new EventHandler(this.consolidateBtn_Click);
            // 
            // close2Btn
            // 
            this.close2Btn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.close2Btn.BackColor = Color.Navy;
            this.close2Btn.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.close2Btn.ForeColor = Color.White;
            this.close2Btn.Location = new Point(910, 12);
            this.close2Btn.Name = "close2Btn";
            this.close2Btn.Size = new Size(77, 29);
            this.close2Btn.TabIndex = 17;
            this.close2Btn.Text = "Close";
            this.close2Btn.UseVisualStyleBackColor = false;
            this.close2Btn.Click += new EventHandler(this.closeBtn_Click);
            // 
            // finalizeBtn
            // 
            this.finalizeBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.finalizeBtn.BackColor = Color.Navy;
            this.finalizeBtn.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.finalizeBtn.ForeColor = Color.White;
            this.finalizeBtn.Location = new Point(636, 12);
            this.finalizeBtn.Name = "finalizeBtn";
            this.finalizeBtn.Size = new Size(268, 29);
            this.finalizeBtn.TabIndex = 16;
            this.finalizeBtn.Text = "Finalize";
            this.finalizeBtn.UseVisualStyleBackColor = false;
            this.finalizeBtn.Click += new EventHandler(this.finalizeBtn_Click);
            // 
            // label1
            // 
            this.label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.Navy;
            this.label1.Location = new Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(49, 19);
            this.label1.TabIndex = 19;
            this.label1.Text = "Type:";
            // 
            // label2
            // 
            this.label2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.Navy;
            this.label2.Location = new Point(6, 41);
            this.label2.Name = "label2";
            this.label2.Size = new Size(124, 22);
            this.label2.TabIndex = 20;
            this.label2.Text = "Consolidated:";
            // 
            // consolidateGroupBox
            // 
            this.consolidateGroupBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.consolidateGroupBox.Controls.Add(this.chkAuto);
            this.consolidateGroupBox.Controls.Add(this.consTableLayoutPanel);
            this.consolidateGroupBox.Controls.Add(this.tableLayoutPanel1);
            this.consolidateGroupBox.Controls.Add(this.closeBtn);
            this.consolidateGroupBox.Controls.Add(this.consolidateBtn);
            this.consolidateGroupBox.Location = new Point(3, -3);
            this.consolidateGroupBox.Name = "consolidateGroupBox";
            this.consolidateGroupBox.Size = new Size(1001, 526);
            this.consolidateGroupBox.TabIndex = 21;
            this.consolidateGroupBox.TabStop = false;
            // 
            // chkAuto
            // 
            this.chkAuto.AutoSize = true;
            this.chkAuto.Checked = true;
            this.chkAuto.CheckState = CheckState.Checked;
            this.chkAuto.Location = new Point(299, 14);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new Size(271, 17);
            this.chkAuto.TabIndex = 26;
            this.chkAuto.Text = "Auto-Consolidate (uncheck to manually select items)";
            this.chkAuto.UseVisualStyleBackColor = true;
            this.chkAuto.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            // 
            // consTableLayoutPanel
            // 
            this.consTableLayoutPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.consTableLayoutPanel.ColumnCount = 2;
            this.consTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.82267F));
            this.consTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 49.17733F));
            this.consTableLayoutPanel.Controls.Add(this.externalDgv, 1, 0);
            this.consTableLayoutPanel.Controls.Add(this.internalDgv, 0, 0);
            this.consTableLayoutPanel.Location = new Point(6, 63);
            this.consTableLayoutPanel.Name = "consTableLayoutPanel";
            this.consTableLayoutPanel.RowCount = 1;
            this.consTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 4.381444F));
            this.consTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 95.61855F));
            this.consTableLayoutPanel.Size = new Size(992, 457);
            this.consTableLayoutPanel.TabIndex = 23;
            // 
            // externalDgv
            // 
            this.externalDgv.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.externalDgv.BackgroundColor = Color.White;
            this.externalDgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.externalDgv.Location = new Point(504, 0);
            this.externalDgv.Margin = new Padding(0);
            this.externalDgv.Name = "externalDgv";
            this.externalDgv.RowHeadersVisible = false;
            this.externalDgv.Size = new Size(488, 457);
            this.externalDgv.TabIndex = 3;
            this.externalDgv.CellValueChanged += new DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            this.externalDgv.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.externalDgv.CellStateChanged += new DataGridViewCellStateChangedEventHandler(this.dgv_CellStateChanged);
            this.externalDgv.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dgv_RowsAdded);
            this.externalDgv.CurrentCellDirtyStateChanged += new EventHandler(this.dgv_CurrCellDirtyStateChanged);
            // 
            // internalDgv
            // 
            this.internalDgv.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.internalDgv.BackgroundColor = Color.White;
            this.internalDgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.internalDgv.Location = new Point(0, 0);
            this.internalDgv.Margin = new Padding(0);
            this.internalDgv.Name = "internalDgv";
            this.internalDgv.RowHeadersVisible = false;
            this.internalDgv.Size = new Size(504, 457);
            this.internalDgv.TabIndex = 2;
            this.internalDgv.CellValueChanged += new DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            this.internalDgv.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.internalDgv.CellStateChanged += new DataGridViewCellStateChangedEventHandler(this.dgv_CellStateChanged);
            this.internalDgv.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dgv_RowsAdded);
            this.internalDgv.CurrentCellDirtyStateChanged += new EventHandler(this.dgv_CurrCellDirtyStateChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.76508F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 49.23492F));
            this.tableLayoutPanel1.Controls.Add(this.internalLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.externalLabel, 1, 0);
            this.tableLayoutPanel1.Location = new Point(6, 41);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(992, 19);
            this.tableLayoutPanel1.TabIndex = 23;
            // 
            // tabControl1
            // 
            this.tabControl1.Appearance = TabAppearance.Buttons;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new Point(64, 9);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(232, 20);
            this.tabControl1.TabIndex = 25;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(224, 0);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Allergies";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(224, 0);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Medications";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new Point(4, 25);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new Size(224, 0);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Problems";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // finalizeGroupBox
            // 
            this.finalizeGroupBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.finalizeGroupBox.Controls.Add(this.backBtn);
            this.finalizeGroupBox.Controls.Add(this.label2);
            this.finalizeGroupBox.Controls.Add(this.close2Btn);
            this.finalizeGroupBox.Controls.Add(this.finalizeBtn);
            this.finalizeGroupBox.Controls.Add(this.consDgv);
            this.finalizeGroupBox.Location = new Point(3, -3);
            this.finalizeGroupBox.Name = "finalizeGroupBox";
            this.finalizeGroupBox.Size = new Size(998, 526);
            this.finalizeGroupBox.TabIndex = 22;
            this.finalizeGroupBox.TabStop = false;
            // 
            // backBtn
            // 
            this.backBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.backBtn.BackColor = Color.Navy;
            this.backBtn.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.backBtn.ForeColor = Color.White;
            this.backBtn.Location = new Point(561, 12);
            this.backBtn.Name = "backBtn";
            this.backBtn.Size = new Size(68, 29);
            this.backBtn.TabIndex = 20;
            this.backBtn.Text = "Back";
            this.backBtn.UseVisualStyleBackColor = false;
            this.backBtn.Click += new EventHandler(this.backBtn_Click);
            // 
            // consDgv
            // 
            this.consDgv.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.consDgv.BackgroundColor = Color.White;
            this.consDgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.consDgv.Location = new Point(6, 63);
            this.consDgv.Name = "consDgv";
            this.consDgv.RowHeadersVisible = false;
            this.consDgv.Size = new Size(992, 458);
            this.consDgv.TabIndex = 4;
            this.consDgv.CellValueChanged += new DataGridViewCellEventHandler(this.dgv_CellValueChanged);
            this.consDgv.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.consDgv.CellStateChanged += new DataGridViewCellStateChangedEventHandler(this.dgv_CellStateChanged);
            this.consDgv.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dgv_RowsAdded);
            this.consDgv.CurrentCellDirtyStateChanged += new EventHandler(this.dgv_CurrCellDirtyStateChanged);
            // 
            // recPage_clinicalRecon
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1008, 535);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.consolidateGroupBox);
            this.Controls.Add(this.finalizeGroupBox);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "recPage_clinicalRecon";
            this.Text = "Clinical Reconciliation";
            this.consolidateGroupBox.ResumeLayout(false);
            this.consolidateGroupBox.PerformLayout();
            this.consTableLayoutPanel.ResumeLayout(false);
            ((ISupportInitialize)(this.externalDgv)).EndInit();
            ((ISupportInitialize)(this.internalDgv)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.finalizeGroupBox.ResumeLayout(false);
            ((ISupportInitialize)(this.consDgv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
