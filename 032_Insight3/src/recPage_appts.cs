/*
 * Shows one account's appointments in a sortable list and lets the user open either the schedule
 * or the appointment window for a chosen row. The constructor fetches the appointments once,
 * together with an audit wrapper, and then reads the schedule page definitions to resolve
 * appointment types. Draw rebuilds the list from that cached array each time a filter checkbox
 * changes, and it logs a View audit entry on each rebuild. Each row keeps its array index in a
 * hidden eighth subitem, so the double-click handler can find the right appointment even after the
 * columns have been sorted.
 */
namespace Insight3;

using normeto.libs;
using normeto.opti.utilities;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

/**
* A popup window which lists a patient's previous and future appointments
* and allows loading the schedule or the appointment window for one of them.
*/
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
public class recPage_appts : Form
{
  private NORMETOAdmin admin;
  /// <summary>
  /// Loaded once in the constructor and never refreshed; Draw only filters it.
  /// </summary>
  private Schedule[] appts;
  private AuditLog_RecordAction.AddWrapper alAddWrapGetScheds;
  private ScheduleApptType[] apptTypes;
  private string sDefs;
  /// <summary>
  /// Lazily filled by getEmp on its first call and passed on to schedPage_ma.
  /// </summary>
  private Employee[] drs;
  private ListView listView1;
  private ColumnHeader columnHeader1;
  private ColumnHeader columnHeader2;
  private ColumnHeader columnHeader3;
  private ColumnHeader columnHeader4;
  private ColumnHeader columnHeader5;
  private ColumnHeader columnHeader6;
  private ColumnHeader columnHeader7;
  private RadioButton radioButton1;
  private RadioButton radioButton2;
  private CheckBox displayPrevApptsCB;
  private CheckBox displayFutureApptsCB;
  private Button button1;

  /**
  * Constructor for the Window.
  * @param _admin @{ link cni.libs.NORMETOAdmin admin}
  * @param acctid Account ID for the patient whose schedules you are viewing.
  */
  public recPage_appts(NORMETOAdmin _admin, int acctid)
  {
    this.components = (IContainer) null;
    // Controls must exist before Draw fills listView1 and reads the checkboxes.
    this.InitializeComponent();
    this.admin = _admin;
    this.appts = this.admin.getScheds(acctid, out this.alAddWrapGetScheds);
    this.listView1.ColumnClick += new ColumnClickEventHandler(Utilities.columnClick);
    // The definitions string is needed first, because the appointment types are parsed from it and
    // it is also handed to schedPage_ma later.
    this.sDefs = this.admin.readSchedPageDefs();
    this.apptTypes = ScheduleApptType.getScheduleApptTypes(this.sDefs);
    this.Draw();
    this.Show();
  }

  private IContainer components;

  private void checkBox1_CheckedChanged(object sender, EventArgs e) => this.Draw();

  private void checkBox2_CheckedChanged(object sender, EventArgs e) => this.Draw();

  private void Draw()
  {
    this.listView1.Items.Clear();
    if (NORMETOArray.NotNullOrEmpty<Schedule>(this.appts))
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append("Displaying list of Appointments");
      // With both boxes checked the description reads "Displaying list of Appointments (previous
      // ,future)"; with neither checked, no parentheses are added.
      if (this.displayPrevApptsCB.Checked || this.displayFutureApptsCB.Checked)
      {
        bool flag = false;
        stringBuilder.Append(" (");
        if (this.displayPrevApptsCB.Checked)
        {
          stringBuilder.Append("previous");
          flag = true;
        }
        if (this.displayFutureApptsCB.Checked)
        {
          if (flag)
            stringBuilder.Append(" ,");
          stringBuilder.Append("future");
        }
        stringBuilder.Append(")");
      }
      AuditLog_RecordAction.convertAndAdd(this.alAddWrapGetScheds, NORMETOAdmin.DataActionType.View, stringBuilder.ToString());
      for (int index = 0; index < this.appts.Length; ++index)
      {
        // Compare returning 1 means the appointment date is before today, so it counts as
        // previous; an appointment dated today counts as future. With both boxes unchecked, every
        // appointment is filtered out.
        if ((this.displayPrevApptsCB.Checked || DateTime.Compare(DateTime.Today, this.appts[index].date.Value) != 1) && (this.displayFutureApptsCB.Checked || DateTime.Compare(DateTime.Today, this.appts[index].date.Value) == 1))
        {
          // Only seven columns exist, so the eighth value, the array index, stays hidden but
          // survives sorting.
          ListViewItem listViewItem = new ListViewItem(new string[8]{
            NORMETOAdmin.displayDate(this.appts[index].date),
            NORMETOAdmin.displayTime(this.appts[index].time),
            this.getEmp(this.appts[index].empid),
            this.appts[index].getSchedStatusStr(),
            Schedule.getSchedType(this.apptTypes, this.appts[index].Typec),
            this.appts[index].notes == null ? "" : this.appts[index].notes.Replace('\r', ' ').Replace('\n', ' '),
            this.appts[index].alerts == null ? "" : this.appts[index].alerts.Replace('\r', ' ').Replace('\n', ' '),
            index.ToString()
          });
          // Navy marks appointments that are still open; any deleted, cancelled or showed
          // appointment is drawn in red.
          if (!this.appts[index].deleted && !this.appts[index].cancelled && !this.appts[index].showed)
            listViewItem.ForeColor = Color.Navy;
          else
            listViewItem.ForeColor = Color.Red;
          this.listView1.Items.Add(listViewItem);
        }
      }
    }
    // This also covers a null or empty array, which leaves the list showing only the placeholder
    // row.
    if (this.listView1.Items.Count != 0)
      return;
    this.listView1.Items.Add(new ListViewItem(new string[1]
    {
      "NO Appointments"
    }));
  }

  /// <summary>
  /// Returns the matching employee's display text, or the raw id as text when no employee matches.
  /// </summary>
  private string getEmp(int empid)
  {
    if (this.drs == null)
      this.drs = this.admin.getAllEmps(false);
    for (int index = 0; index < this.drs.Length; ++index)
    {
      if (this.drs[index].empid == empid)
        return this.drs[index].ToString();
    }
    return empid.ToString();
  }

  /**
  * Method which determines which type of load when the user double clicks to load the patient's information to work with.
  * @param sender Does nothing
  * @param e Does nothing
  */
  private void listView1_DoubleClick(object sender, EventArgs e)
  {
    // The "NO Appointments" placeholder has a single subitem, so this check ignores double-clicks
    // on it.
    if (this.listView1.SelectedItems.Count <= 0 || this.listView1.SelectedItems[0].SubItems.Count <= 6)
      return;
    int index = int.Parse(this.listView1.SelectedItems[0].SubItems[7].Text);
    // "Load Schedule" jumps the main page to that account on the appointment's date; otherwise the
    // appointment window opens.
    if (this.radioButton1.Checked)
      this.admin.loadMainPage(new loadMainEventArgs(Utilities.mwtype.Schedule, this.appts[index].acctid, 0, this.appts[index].date));
    else
      new schedPage_ma(this.admin, this.appts[index], this.drs, this.sDefs);
  }

  private void button1_Click(object sender, EventArgs e) => this.Close();

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  private void InitializeComponent()
  {
    ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (recPage_appts));
    this.listView1 = new ListView();
    this.columnHeader1 = new ColumnHeader();
    this.columnHeader2 = new ColumnHeader();
    this.columnHeader3 = new ColumnHeader();
    this.columnHeader4 = new ColumnHeader();
    this.columnHeader5 = new ColumnHeader();
    this.columnHeader6 = new ColumnHeader();
    this.columnHeader7 = new ColumnHeader();
    this.radioButton1 = new RadioButton();
    this.radioButton2 = new RadioButton();
    this.displayPrevApptsCB = new CheckBox();
    this.displayFutureApptsCB = new CheckBox();
    this.button1 = new Button();
    ((Control) this).SuspendLayout();
    ((ListView) this.listView1).Columns.AddRange(new ColumnHeader[7]
    {
      this.columnHeader1,
      this.columnHeader2,
      this.columnHeader3,
      this.columnHeader4,
      this.columnHeader5,
      this.columnHeader6,
      this.columnHeader7
    });
    ((ListView) this.listView1).FullRowSelect = true;
    ((ListView) this.listView1).GridLines = true;
    ((Control) this.listView1).Location = new Point(12, 12);
    ((Control) this.listView1).Name = "listView1";
    ((Control) this.listView1).Size = new Size(971, 228);
    ((Control) this.listView1).TabIndex = 0;
    ((ListView) this.listView1).UseCompatibleStateImageBehavior = false;
    ((ListView) this.listView1).View = View.Details;
    ((Control) this.listView1).DoubleClick += new EventHandler(this.listView1_DoubleClick);
    this.columnHeader1.Text = "Date";
    this.columnHeader1.Width = 68;
    this.columnHeader2.Text = "Time";
    this.columnHeader2.Width = 98;
    this.columnHeader3.Text = "Doctor";
    this.columnHeader3.Width = 109;
    this.columnHeader4.Text = "Status";
    this.columnHeader4.Width = 122;
    this.columnHeader5.Text = "Type";
    this.columnHeader5.Width = 135;
    this.columnHeader6.Text = "Notes";
    this.columnHeader6.Width = 179;
    this.columnHeader7.Text = "Alerts";
    this.columnHeader7.Width = 233;
    ((ButtonBase) this.radioButton1).AutoSize = true;
    this.radioButton1.Checked = true;
    ((Control) this.radioButton1).Location = new Point(707, 251);
    ((Control) this.radioButton1).Name = "radioButton1";
    ((Control) this.radioButton1).Size = new Size(97, 17);
    ((Control) this.radioButton1).TabIndex = 1;
    this.radioButton1.TabStop = true;
    this.radioButton1.Text = "Load Schedule";
    this.radioButton1.UseVisualStyleBackColor = true;
    ((ButtonBase) this.radioButton2).AutoSize = true;
    ((Control) this.radioButton2).Location = new Point(840, 251);
    ((Control) this.radioButton2).Name = "radioButton2";
    ((Control) this.radioButton2).Size = new Size(116, 17);
    ((Control) this.radioButton2).TabIndex = 2;
    this.radioButton2.Text = "Load Appt Window";
    this.radioButton2.UseVisualStyleBackColor = true;
    ((ButtonBase) this.displayPrevApptsCB).AutoSize = true;
    this.displayPrevApptsCB.Checked = true;
    this.displayPrevApptsCB.CheckState = CheckState.Checked;
    ((Control) this.displayPrevApptsCB).Location = new Point(12, 252);
    ((Control) this.displayPrevApptsCB).Name = "displayPrevApptsCB";
    ((Control) this.displayPrevApptsCB).Size = new Size(134, 17);
    ((Control) this.displayPrevApptsCB).TabIndex = 3;
    this.displayPrevApptsCB.Text = "Display Previous Appts";
    this.displayPrevApptsCB.UseVisualStyleBackColor = true;
    this.displayPrevApptsCB.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
    ((ButtonBase) this.displayFutureApptsCB).AutoSize = true;
    this.displayFutureApptsCB.Checked = true;
    this.displayFutureApptsCB.CheckState = CheckState.Checked;
    ((Control) this.displayFutureApptsCB).Location = new Point(152, 252);
    ((Control) this.displayFutureApptsCB).Name = "displayFutureApptsCB";
    ((Control) this.displayFutureApptsCB).Size = new Size(123, 17);
    ((Control) this.displayFutureApptsCB).TabIndex = 4;
    this.displayFutureApptsCB.Text = "Display Future Appts";
    this.displayFutureApptsCB.UseVisualStyleBackColor = true;
    this.displayFutureApptsCB.CheckedChanged += new EventHandler(this.checkBox2_CheckedChanged);
    this.button1.BackColor = Color.FromArgb(0, 0, 192);
    this.button1.ForeColor = Color.White;
    ((Control) this.button1).Location = new Point(410, 253);
    ((Control) this.button1).Name = "button1";
    ((Control) this.button1).Size = new Size(75, 23);
    ((Control) this.button1).TabIndex = 5;
    ((Control) this.button1).Text = "Close";
    this.button1.UseVisualStyleBackColor = false;
    this.button1.Click += new EventHandler(this.button1_Click);
    ((Form) this).AutoScaleDimensions = new SizeF(6f, 13f);
    ((Form) this).AutoScaleMode = AutoScaleMode.Font;
    ((Control) this).ClientSize = new Size(995, 280);
    ((Control) this).Controls.Add((Control) this.button1);
    ((Control) this).Controls.Add((Control) this.displayFutureApptsCB);
    ((Control) this).Controls.Add((Control) this.displayPrevApptsCB);
    ((Control) this).Controls.Add((Control) this.radioButton2);
    ((Control) this).Controls.Add((Control) this.radioButton1);
    ((Control) this).Controls.Add((Control) this.listView1);
    ((Form) this).Icon = (Icon) componentResourceManager.GetObject("$this.Icon");
    ((Control) this).Name = "recPage_appts";
    ((Control) this).Text = "Appointments";
    ((Control) this).ResumeLayout(false);
    ((Control) this).PerformLayout();
  }
}
