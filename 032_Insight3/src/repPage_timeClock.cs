/*
 * Time-clock report page built on repPage_report. The static start method lists the period types
 * offered and constructs the page. The constructor adds the item-list columns, binds a time-format
 * combo to NORMETOTimeSpan.PrintFormat and then starts the report. run launches TimeClockRep_Task
 * with this page's admin, date range, locid and statTypeInfo, and Report_Task.taskCompleted
 * handles completion. populateItemLV lists one row per clock-in across all periods. Changing the
 * format rewrites the value formats of stat columns 2 to 4 and reloads the current list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.opti.utilities;
using normeto.libs;

namespace Insight3
{
  public class repPage_timeClock : repPage_report
  {
    private EvvoNixTable timeFormatDT;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ComboBox timeFormatCmbBx;
    private System.Windows.Forms.Label timeFormatLbl;

    /// <summary>
    /// Offers DAY, WEEK, WORK_WEEK, TWO_WEEK and MONTH periods in that order.
    /// </summary>
    public static repPage_timeClock start(NORMETOAdmin admin, DateTime startDT, DateTime endDT)
    {
      List<RecordPeriod.Type> repperlist = new List<RecordPeriod.Type>();
      repperlist.Add(RecordPeriod.Type.DAY);
      repperlist.Add(RecordPeriod.Type.WEEK);
      repperlist.Add(RecordPeriod.Type.WORK_WEEK);
      repperlist.Add(RecordPeriod.Type.TWO_WEEK);
      repperlist.Add(RecordPeriod.Type.MONTH);
      ReportUISettings repUISettings = new ReportUISettings(repperlist);
      ReportUISettings reportUISettings = repUISettings;
      return new repPage_timeClock(admin, startDT, endDT, reportUISettings);
    }

    /// <summary>
    /// Column names, types, value formats, list widths and ignore indexes all come from
    /// TimeClockStats through CNIArray.getNew. The remaining arguments are null.
    /// </summary>
    protected override normeto.libs.Stats.StatTypeInfo getStatTypeInfo(NORMETOAdmin admin, ReportUISettings repUISettings)
    {
      string[] dest1 = CNIArray.getNew<string>(TimeClockStats.columnNames);
      string[] dest2 = CNIArray.getNew<string>(TimeClockStats.columnTypes);
      object[] dest3 = CNIArray.getNew<object>(TimeClockStats.columnValueFormats);
      int[] dest4 = CNIArray.getNew<int>(TimeClockStats.columnLVWidths);
      int[] dest5 = CNIArray.getNew<int>(TimeClockStats.ignoreIndexes);
      int[] dest6 = CNIArray.getNew<int>(TimeClockStats.checkEmptyIgnoreIndexes);
      return normeto.libs.Stats.StatTypeInfo.getStatTypeInfo(repUISettings, dest1, dest2, dest3, dest4, dest5, dest6, (string[]) null, (string[]) null, (List<normeto.libs.Stats.ValueLink>) null, (List<Record>) null);
    }

    /// <summary>
    /// Returning true makes the base page use the item list that populateItemLV fills.
    /// </summary>
    protected sealed override bool ShowItemLV
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Builds the controls only; no admin, dates or report task are set up.
    /// </summary>
    public repPage_timeClock()
    {
      this.InitializeComponent2();
      this.timeFormatLbl.Location = new System.Drawing.Point(0, 0);
    }

    /// <summary>
    /// sday and eday must both have values, since .Value throws InvalidOperationException on null.
    /// </summary>
    public repPage_timeClock(NORMETOAdmin admin, DateTime? sday, DateTime? eday, ReportUISettings repUISettings)
      : base(admin, sday.Value, eday.Value, repUISettings, new NORMETOTaskData.TaskAction(TimeClockRep_Task.run), new NORMETOTaskData.TaskCompleted(Report_Task.taskCompleted))
    {
      this.reportNameLbl.Text = "TimeClock Report";
      ColumnHeader columnHeader1 = new ColumnHeader();
      columnHeader1.Text = "Date";
      // Three headers are added, while populateItemLV writes a fourth value, the approval, at
      // index 3.
      this.itemLV.Columns.Add(columnHeader1);
      ColumnHeader columnHeader2 = new ColumnHeader();
      columnHeader2.Text = "Clock-In Time";
      this.itemLV.Columns.Add(columnHeader2);
      ColumnHeader columnHeader3 = new ColumnHeader();
      columnHeader3.Text = "Clock-Out Time";
      this.itemLV.Columns.Add(columnHeader3);
      // InitializeComponent already attached this handler. Detaching it here stops the DataSource
      // and SelectedValue changes from running it during setup, and reattaching it at the end
      // leaves exactly one subscription.
      this.timeFormatCmbBx.SelectedIndexChanged -= new System.EventHandler(this.timeFormatCmbBx_SelectedIndexChanged);
      this.timeFormatDT = MeldeVo.enumToDataTable(typeof (NORMETOTimeSpan.PrintFormat), false);
      this.timeFormatCmbBx.DisplayMember = "EnumDesc";
      this.timeFormatCmbBx.ValueMember = "EnumObj";
      // A separate BindingContext keeps the combo's current position in the table apart from other
      // controls on the form.
      this.timeFormatCmbBx.BindingContext = new BindingContext();
      this.timeFormatCmbBx.DataSource = (object) this.timeFormatDT;
      this.timeFormatCmbBx.SelectedValue = (object) NORMETOTimeSpan.PrintFormat.HOURS_MIN_DESCRIPTION;
      this.timeFormatCmbBx.SelectedIndexChanged += new System.EventHandler(this.timeFormatCmbBx_SelectedIndexChanged);
      // The base start runs last, once the columns and format combo are ready.
      this.start();
    }

    /// <summary>
    /// This class's controls are created before the base class's.
    /// </summary>
    public override void InitializeComponent2()
    {
      this.InitializeComponent();
      base.InitializeComponent2();
    }

    /// <summary>
    /// This page is the only control passed to the task, along with the current date range,
    /// location and statTypeInfo.
    /// </summary>
    protected sealed override void run()
    {
      new TimeClockRep_Task().runTask((NORMETOTaskData) new TimeClockRep_TaskData(new NORMETOTaskData.TaskAction(TimeClockRep_Task.run), new NORMETOTaskData.TaskCompleted(Report_Task.taskCompleted), this.admin, this.startDT, this.endDT, this.locid, new List<Control>() { (Control) this }, this.statTypeInfo));
    }

    /// <summary>
    /// lv must be a NORMETOListView; the cast for resizing runs even when no rows were added.
    /// </summary>
    protected sealed override void populateItemLV(ListView lv, List<RecordPeriod> recPeriodList)
    {
      // Clearing first means a null or empty period list leaves the list empty.
      lv.Items.Clear();
      if (ValneVo.NotNullOrEmpty<RecordPeriod>(recPeriodList))
      {
        foreach (RecordPeriod recordPeriod in recPeriodList)
        {
          if (ValneVo.NotNullOrEmpty<Record>(recordPeriod.RecList))
          {
            // Periods with no startTime are skipped. The Date column comes from the period start,
            // not from the clock-in itself.
            if (!(recordPeriod.startEndDate == null) && recordPeriod.startEndDate.startTime.HasValue)
            {
              foreach (Record record in (List<Record>) recordPeriod.RecList)
              {
                // Records that are not EmpTimeClockWrapper produce no rows.
                if (record is EmpTimeClockWrapper)
                {
                  EmpTimeClockWrapper empTimeClockWrapper = (EmpTimeClockWrapper) record;
                  if (!(empTimeClockWrapper.empTimeClock == null) && ValneVo.NotNullOrEmpty<TimeClock>(empTimeClockWrapper.empTimeClock.TimeClockList))
                  {
                    foreach (TimeClock timeClock in empTimeClockWrapper.empTimeClock.TimeClockList)
                    {
                      // Entries without a clock-in time produce no row.
                      if (timeClock.ClockInTime.HasValue)
                      {
                        List<string> source = (List<string>) null;
                        ValneVo.setStrValueAtIndex(ref source, recordPeriod.startEndDate.startTime.Value.ToString("yyyy-MM-dd"), 0);
                        // A 13:05 clock-in shows as "1:05 PM". With no clock-out, the row shows
                        // "Not Set" and an empty approval; otherwise approval is "Yes" or "No"
                        // from Approved.
                        ValneVo.setStrValueAtIndex(ref source, timeClock.ClockInTime.Value.ToString("h:mm tt"), 1);
                        ValneVo.setStrValueAtIndex(ref source, !timeClock.ClockOutTime.HasValue ? "Not Set" : timeClock.ClockOutTime.Value.ToString("h:mm tt"), 2);
                        ValneVo.setStrValueAtIndex(ref source, !timeClock.ClockOutTime.HasValue ? string.Empty : (!timeClock.Approved ? "No" : "Yes"), 3);
                        lv.Items.Add(new ListViewItem(source.ToArray()));
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      ((NORMETOListView) lv).resizeColumns();
    }

    /// <summary>
    /// The chosen format is written into value formats 2, 3 and 4 together, and reloadCurrentLV
    /// then redraws the current list with it.
    /// </summary>
    private void timeFormatCmbBx_SelectedIndexChanged(object sender, EventArgs e)
    {
      NORMETOTimeSpan.PrintFormat printFormat = (NORMETOTimeSpan.PrintFormat) this.timeFormatCmbBx.SelectedValue;
      this.statTypeInfo.columnValueFormats[2] = (object) printFormat;
      this.statTypeInfo.columnValueFormats[3] = (object) printFormat;
      this.statTypeInfo.columnValueFormats[4] = (object) printFormat;
      this.reloadCurrentLV();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (repPage_timeClock));
      this.timeFormatCmbBx = new System.Windows.Forms.ComboBox();
      this.timeFormatLbl = new System.Windows.Forms.Label();
      this.SuspendLayout();
      this.timeFormatCmbBx.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
      this.timeFormatCmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.timeFormatCmbBx.FormattingEnabled = true;
      this.timeFormatCmbBx.Location = new System.Drawing.Point(639, 63);
      this.timeFormatCmbBx.Name = "timeFormatCmbBx";
      this.timeFormatCmbBx.Size = new System.Drawing.Size(191, 21);
      this.timeFormatCmbBx.TabIndex = 539;
      this.timeFormatCmbBx.SelectedIndexChanged += new System.EventHandler(this.timeFormatCmbBx_SelectedIndexChanged);
      this.timeFormatLbl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
      this.timeFormatLbl.AutoSize = true;
      this.timeFormatLbl.Location = new System.Drawing.Point(565, 66);
      this.timeFormatLbl.Name = "timeFormatLbl";
      this.timeFormatLbl.Size = new System.Drawing.Size(68, 13);
      this.timeFormatLbl.TabIndex = 540;
      this.timeFormatLbl.Text = "Time Format:";
      this.ClientSize = new System.Drawing.Size(975, 469);
      this.Controls.Add((System.Windows.Forms.Control) this.timeFormatLbl);
      this.Controls.Add((System.Windows.Forms.Control) this.timeFormatCmbBx);
      this.ForeColor = System.Drawing.Color.Navy;
      this.Icon = (System.Drawing.Icon) componentResourceManager.GetObject("$this.Icon");
      this.MinimumSize = new System.Drawing.Size(991, 508);
      this.Name = "repPage_timeClock";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
