/*
 * Lets the user pick an optional start and end date, with a flag to ignore the year, and passes
 * the result to a handler supplied by the caller. The constructor stores the incoming
 * DateTimeStartEnd, the handler and a point, then load copies the stored values into the pickers
 * and check boxes. Save and Close calls save, which widens the dates to whole days, checks the
 * combination, builds a new DateTimeStartEnd and raises the handler with it and the stored point;
 * the form closes only when save succeeds.
 */
using System;
using System.Windows.Forms;
using System.Text;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
  public partial class dateTimeForm : Form
  {
    private DateTimeStartEnd dateTimeStartEnd;
    private EventHandler<DateTimeStartEndEventArgs> eh;
    private System.Drawing.Point point;

    public dateTimeForm(DateTimeStartEnd dateTimeStartEnd, EventHandler<DateTimeStartEndEventArgs> eh, System.Drawing.Point point)
    {
      TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "start"));
      InitializeComponent();
      CrystalGUI.updateGUIcolors(this);
      this.dateTimeStartEnd = dateTimeStartEnd;
      this.eh = eh;
      this.point = point;
      // load must run after InitializeComponent, because it writes into the pickers and check
      // boxes that InitializeComponent creates.
      load();
      TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(), "end"));
    }

    private void load()
    {
      if (dateTimeStartEnd != null)
      {
        // A missing start defaults to now and a missing end to one day later, so an empty range
        // opens as today to tomorrow.
        if (dateTimeStartEnd.startTime != null)
          startDateTimePicker.Value = (DateTime)dateTimeStartEnd.startTime;
        else
          startDateTimePicker.Value = DateTime.Now;
        if (dateTimeStartEnd.endTime != null)
          endDateTimePicker.Value = (DateTime)dateTimeStartEnd.endTime;
        else
          endDateTimePicker.Value = DateTime.Now.AddDays(1);
      }
      else
      {
        // A null input is replaced by a default object so that the three flag reads below always
        // have an instance.
        this.dateTimeStartEnd = new DateTimeStartEnd();
        startDateTimePicker.Value = DateTime.Now;
        endDateTimePicker.Value = DateTime.Now.AddDays(1);
      }
      // CheckedChanged fires only when a value differs from the designer default (both enable
      // boxes checked, ignore-year unchecked). That is how a loaded value disables a picker or
      // switches both pickers to the no-year format.
      this.startDateTimeEnabledCB.Checked = this.dateTimeStartEnd.startTimeEnabled;
      this.endDateTimeEnabledCB.Checked = this.dateTimeStartEnd.endTimeEnabled;
      this.ignoreYearCB.Checked = this.dateTimeStartEnd.ignoreYear;
    }

    private bool save()
    {
      bool error = false;
      StringBuilder sbError = new StringBuilder();
      DateTime sdt = this.startDateTimePicker.Value;
      DateTime edt = this.endDateTimePicker.Value;
      // Start is trimmed to midnight and end is pushed to 23:59:59, so the range covers both whole
      // days. For example, 3 Mar 14:20 to 5 Mar 09:00 becomes 3 Mar 00:00:00 to 5 Mar 23:59:59.
      sdt = new DateTime(sdt.Year, sdt.Month, sdt.Day, 0, 0, 0);
      edt = new DateTime(edt.Year, edt.Month, edt.Day, 23, 59, 59);
      this.startDateTimePicker.Value = sdt;
      this.endDateTimePicker.Value = edt;
      // Start after end is rejected only when both dates are enabled and the year counts. With the
      // year ignored, a range such as 1 Dec to 31 Jan is allowed to wrap.
      if(this.startDateTimeEnabledCB.Checked && this.endDateTimeEnabledCB.Checked && !this.ignoreYearCB.Checked && this.startDateTimePicker.Value > this.endDateTimePicker.Value)
      {
        error = true;
        sbError.Append("The chosen start date is greater than the end date. If the year is ignored, this does not matter.");
      }
      else if( (!this.startDateTimeEnabledCB.Checked && this.endDateTimeEnabledCB.Checked || this.startDateTimeEnabledCB.Checked && !this.endDateTimeEnabledCB.Checked) && this.ignoreYearCB.Checked)
      {
        // This is reached when exactly one date is enabled while the year is ignored; both enabled
        // or both disabled passes.
        error = true;
        sbError.Append("The start date and end date must be set and enabled if the year is ignored.");
      }
      if(error)
        MessageBox.Show(sbError.ToString(), "Error");
      else
      {
        // A new object replaces the stored one, and the stored point travels with it to the
        // handler.
        this.dateTimeStartEnd = new DateTimeStartEnd(this.startDateTimePicker.Value, this.endDateTimePicker.Value, 
                                                      this.startDateTimeEnabledCB.Checked, this.endDateTimeEnabledCB.Checked, this.ignoreYearCB.Checked);
        eh(null, new DateTimeStartEndEventArgs(this.dateTimeStartEnd, this.point));
      }
      return !error;
    }

    private void startDateTimeEnabledCB_CheckedChanged(object sender, EventArgs e)
    {
      this.startDateTimePicker.Enabled = this.startDateTimeEnabledCB.Checked;
    }

    private void endDateTimeEnabledCB_CheckedChanged(object sender, EventArgs e)
    {
      this.endDateTimePicker.Enabled = this.endDateTimeEnabledCB.Checked;
    }

    private void ignoreYearCB_CheckedChanged(object sender, EventArgs e)
    {
      this.startDateTimePicker.CustomFormat = this.endDateTimePicker.CustomFormat = this.ignoreYearCB.Checked ? DateTimeStartEnd.dateFormatNoYear : DateTimeStartEnd.dateFormat;
    }

    private void closeBtn_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void saveAndCloseBtn_Click(object sender, EventArgs e)
    {
      // On a validation failure the form stays open so the user can correct the input.
      if (save())
        Close();
    }
  }
}
