/*
 * Time-clock report page built on repPage_report. The static start sets up record-period layers
 * and returns a page whose constructor adds item list headers, binds the time-format combo box and
 * starts the report. The base class receives TimeClockRep_Task.run and Report_Task.taskCompleted,
 * and run() sends the admin, date range, locid and statTypeInfo to a TimeClockRep_Task.
 * getStatTypeInfo supplies column metadata from TimeClockStats, and populateItemLV turns the
 * returned record periods into one row per clock entry. Changing the time format rewrites value
 * formats in statTypeInfo and reloads the current list, while Refresh opens a fresh page and
 * closes this one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    public class repPage_timeClock : repPage_report
    {
        /// <summary>
        /// Enum table bound as the combo box's data source; its EnumDesc column is displayed and
        /// EnumObj is the selected value.
        /// </summary>
        private DataTable timeFormatDT;
        private System.Windows.Forms.ComboBox timeFormatCmbBx;
        private System.Windows.Forms.Label timeFormatLbl;

        private System.Windows.Forms.Button btnRefresh;

        /// <summary>
        /// Entry point for the report. The period layers go into ReportUISettings in the order
        /// Main, Year, Month, Month, Day, and the constructor that receives them builds and starts
        /// the page.
        /// </summary>
        public static repPage_timeClock start(NORMETOAdmin admin, DateTime startDT, DateTime endDT)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            // Create RecordPeriod layers
            List<RecordPeriod.Type> recPeriods = new List<RecordPeriod.Type>();
            recPeriods.Add(RecordPeriod.Type.Main);
            recPeriods.Add(RecordPeriod.Type.Year);
            recPeriods.Add(RecordPeriod.Type.Month);
            recPeriods.Add(RecordPeriod.Type.Month);
            recPeriods.Add(RecordPeriod.Type.Day);

            // Create reportSettings
            ReportUISettings repUISettings = new ReportUISettings(recPeriods);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));

            return new repPage_timeClock(admin, startDT, endDT, repUISettings);
        }

        /// <summary>
        /// Builds column metadata from the TimeClockStats arrays, each passed through
        /// NORMETOArray.getNew. Slots 2 to 4 of the value-format array are later overwritten by
        /// timeFormatCmbBx_SelectedIndexChanged. The four trailing arguments are passed as null.
        /// </summary>
        protected override normeto.libs.Stats.StatTypeInfo getStatTypeInfo(NORMETOAdmin admin, ReportUISettings repUISettings)
        {
            // Create columnHeader names
            string[] timeColumnNames = NORMETOArray.getNew(TimeClockStats.columnNames);

            // Create cell types
            string[] timeColumnTypes = NORMETOArray.getNew(TimeClockStats.columnTypes);

            // Create a DataValue Format for the sisoTime
            object[] timeColumnValueFormats = NORMETOArray.getNew((object[])TimeClockStats.columnValueFormats);

            // Create ListViewWidths
            int[] timeColumnLVWidths = NORMETOArray.getNew(TimeClockStats.columnLVWidths);

            // Create an array of Ignore Indexes
            int[] ignoreIndexes = NORMETOArray.getNew(TimeClockStats.ignoreIndexes);

            int[] checkEmptyIgnoreIndexes = NORMETOArray.getNew(TimeClockStats.checkEmptyIgnoreIndexes);

            return normeto.libs.Stats.StatTypeInfo.getStatTypeInfo(repUISettings, timeColumnNames, timeColumnTypes, timeColumnValueFormats,
                timeColumnLVWidths, ignoreIndexes, checkEmptyIgnoreIndexes, null, null, null, null);
        }

        /// <summary>
        /// Sealed and always true for this page, whose populateItemLV fills the item list.
        /// </summary>
        protected sealed override bool ShowItemLV { get { return true; } }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds only the controls through InitializeComponent2, with no admin, date range,
        /// settings or report start.
        /// </summary>
        public repPage_timeClock()
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            InitializeComponent2();

            // Set locations
            timeFormatLbl.Location = new Point(0, 0);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// The base receives the same task delegates that run() later passes to
        /// TimeClockRep_TaskData.
        /// </summary>
        public repPage_timeClock(NORMETOAdmin _admin, DateTime _sday, DateTime _eday, ReportUISettings repUISettings) 
            : base(_admin, _sday, _eday, repUISettings, TimeClockRep_Task.run, Report_Task.taskCompleted)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            admin = _admin;
            startDT = _sday;
            endDT = _eday;
            reportNameLbl.Text = "TimeClock Report";

            // Column Headers for LV
            ColumnHeader ch = new ColumnHeader();
            ch.Text = "Date";
            itemLV.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Text = "Clock-In Time";
            itemLV.Columns.Add(ch);
            ch = new ColumnHeader();
            ch.Text = "Clock-Out Time";
            itemLV.Columns.Add(ch);

            //
            // Set up timeFormatCmbBx
            //
            timeFormatCmbBx.SelectedIndexChanged -= timeFormatCmbBx_SelectedIndexChanged;

            timeFormatDT = MeldeVo.enumToDataTable(typeof(NORMETOTimeSpan.PrintFormat), false);

            timeFormatCmbBx.DisplayMember = "EnumDesc";
            timeFormatCmbBx.ValueMember = "EnumObj";

            timeFormatCmbBx.BindingContext = new BindingContext();
            timeFormatCmbBx.DataSource = timeFormatDT;
            // Selects the PrintFormat member whose value is 0 as the starting format.
            timeFormatCmbBx.SelectedValue = (NORMETOTimeSpan.PrintFormat)0;

            timeFormatCmbBx.SelectedIndexChanged += timeFormatCmbBx_SelectedIndexChanged;

            // start() runs last, after the headers and the time-format combo box are ready.
            start();

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Creates this page's combo box, label and refresh button before base.InitializeComponent2
        /// builds the inherited controls.
        /// </summary>
        public override void InitializeComponent2()
        {
            InitializeComponent();
            base.InitializeComponent2();
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Wraps the page's admin, date range, locid and statTypeInfo into TimeClockRep_TaskData,
        /// with this form as the only control, and hands it to runTask.
        /// </summary>
        protected sealed override void run()
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));

            TimeClockRep_Task task = new TimeClockRep_Task();

            // Set controls
            List<Control> controls = new List<Control>();
            controls.Add(this);

            TimeClockRep_TaskData td = new TimeClockRep_TaskData(TimeClockRep_Task.run, Report_Task.taskCompleted, admin,
                startDT, endDT, locid, controls, statTypeInfo);

            // Execute
            task.runTask(td);

            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        /// <summary>
        /// Rebuilds lv from scratch with one row per clock entry in each period. It skips periods
        /// with no records or no start time, records that are not EmpTimeClockWrapper or have no
        /// entries, and entries without a clock-in. lv must be a NORMETOListView, because it is
        /// cast to one for resizeColumns at the end, which runs even when no rows were added.
        /// </summary>
        protected sealed override void populateItemLV(ListView lv, List<RecordPeriod> recPeriodList)
        {
            lv.Items.Clear();

            if (ValneVo.NotNullOrEmpty(recPeriodList))
            {
                foreach (RecordPeriod recPeriodI in recPeriodList)
                {
                    // Check invalid
                    if (!ValneVo.NotNullOrEmpty(recPeriodI.RecList) || recPeriodI.startEndDate == null || recPeriodI.startEndDate.startTime == null)
                        continue;

                    foreach (Record rec in recPeriodI.RecList)
                    {
                        EmpTimeClockWrapper empClockWrap = rec as EmpTimeClockWrapper;

                        // Check invalid
                        if (empClockWrap == null || empClockWrap.empTimeClock == null || !ValneVo.NotNullOrEmpty(empClockWrap.empTimeClock.TimeClockList))
                            continue;
                            
                        foreach (TimeClock time in empClockWrap.empTimeClock.TimeClockList)
                        {
                            // Check invalid
                            if (time.ClockInTime == null)
                                continue;

                            // Set LV row
                            List<string> itemArr = null;
                            // The cells hold the period start as yyyy-MM-dd, the clock-in as h:mm
                            // tt, the clock-out or Not Set, and then approval. For example, an
                            // entry clocked in at 9:05 with no clock-out gives "9:05 AM", "Not
                            // Set" and an empty approval cell.
                            ValneVo.setStrValueAtIndex(ref itemArr, recPeriodI.startEndDate.startTime.Value.ToString("yyyy-MM-dd"), 0);
                            ValneVo.setStrValueAtIndex(ref itemArr, time.ClockInTime.Value.ToString("h:mm tt"), 1);
                            ValneVo.setStrValueAtIndex(ref itemArr, time.ClockOutTime != null ? time.ClockOutTime.Value.ToString("h:mm tt") : "Not Set",
                                2);
                            // Approval reads Yes or No only once a clock-out exists; otherwise the
                            // cell is empty.
                            ValneVo.setStrValueAtIndex(ref itemArr, time.ClockOutTime != null ? time.Approved ? "Yes" : "No" : string.Empty,
                                3);
                            ListViewItem item = new ListViewItem(itemArr.ToArray());
                            lv.Items.Add(item);
                        }
                    }
                }
            }

            ((NORMETOListView) lv).resizeColumns();
        }

        /// <summary>
        /// Slots 2, 3 and 4 of the value formats all take the chosen PrintFormat, and
        /// columnValueFormats must be an object[] for the casts. reloadCurrentLV then redraws the
        /// current list with the new formats.
        /// </summary>
        private void timeFormatCmbBx_SelectedIndexChanged(object sender, EventArgs e)
        {
            NORMETOTimeSpan.PrintFormat printFormat = (NORMETOTimeSpan.PrintFormat) timeFormatCmbBx.SelectedValue;

            ((object[]) statTypeInfo.columnValueFormats)[2] = printFormat;
            ((object[]) statTypeInfo.columnValueFormats)[3] = printFormat;
            ((object[]) statTypeInfo.columnValueFormats)[4] = printFormat;

            reloadCurrentLV();
        }

        /// <summary>
        /// Opens a new page through the static start for the same admin and date range, then closes
        /// this one, so the report is built and run again rather than refreshed in place.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            start(admin, startDT, endDT);
            Close();
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(repPage_timeClock));
            this.timeFormatCmbBx = new System.Windows.Forms.ComboBox();
            this.timeFormatLbl = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // timeFormatCmbBx
            // 
            this.timeFormatCmbBx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.timeFormatCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.timeFormatCmbBx.FormattingEnabled = true;
            this.timeFormatCmbBx.Location = new System.Drawing.Point(639, 63);
            this.timeFormatCmbBx.Name = "timeFormatCmbBx";
            this.timeFormatCmbBx.Size = new System.Drawing.Size(191, 21);
            this.timeFormatCmbBx.TabIndex = 539;
            this.timeFormatCmbBx.SelectedIndexChanged += new System.EventHandler(this.timeFormatCmbBx_SelectedIndexChanged);
            // 
            // timeFormatLbl
            // 
            this.timeFormatLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.timeFormatLbl.AutoSize = true;
            this.timeFormatLbl.Location = new System.Drawing.Point(565, 66);
            this.timeFormatLbl.Name = "timeFormatLbl";
            this.timeFormatLbl.Size = new System.Drawing.Size(68, 13);
            this.timeFormatLbl.TabIndex = 540;
            this.timeFormatLbl.Text = "Time Format:";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(12, 61);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 541;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // repPage_timeClock
            // 
            this.ClientSize = new System.Drawing.Size(975, 469);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.timeFormatLbl);
            this.Controls.Add(this.timeFormatCmbBx);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(991, 508);
            this.Name = "repPage_timeClock";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
