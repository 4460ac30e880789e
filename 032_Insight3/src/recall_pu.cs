/*
 * Edits a patient's recall entries, each of which is a recall type plus a date. The first
 * constructor lists every recall for the account in groupBox14 and, when asked, pushes each date
 * forward from a given exam date. The second constructor is used with a callback: it hides the
 * list and opens directly on the edit fields, either for a new recall or for a given one. The edit
 * fields sit underneath groupBox14, so toggling its visibility switches between list mode and edit
 * mode. recid and oldRecall name the recall being edited, and Save passes both the new and old
 * versions to createRecall.
 */
namespace Insight3;

using normeto.libs;
using normeto.opti.utilities;
using VelteRix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

/**
* A popup window which allows for data entry and editing of recall dates and types.
*/
public class recall_pu : Form
{
  private int acctid;
  private Button button1;
  private Button button2;
  private Button button22;
  private Button button23;
  private Button button3;
  private Button button4;
  private ColumnHeader columnHeader34;
  private ColumnHeader columnHeader35;
  private ComboBox comboBox1;
  private IContainer components;
  private DateTimePicker dateTimePicker1;
  /// <summary>
  /// When this handler is set, Save reports the new recall through it and closes the window instead
  /// of returning to the list.
  /// </summary>
  private EventHandler eh;
  private GroupBox groupBox14;
  private Label label1;
  private Label label2;
  private Label label54;
  private NORMETOListView listView6;
  private NORMETOAdmin admin;
  /// <summary>
  /// Kept parallel to listView6, so row i is always prs[i]; every add or remove must touch both.
  /// </summary>
  public ArrayList prs;
  /// <summary>
  /// The id of the recall being edited; 0 means a new recall.
  /// </summary>
  private int recid;
  /// <summary>
  /// Clone of the recall taken before editing, passed to createRecall as the previous version.
  /// </summary>
  private PatRecall oldRecall;
  /// <summary>
  /// When set, displayPR writes no audit entry.
  /// </summary>
  private bool readOnly;

  /**
  * Constructor for the Window.
  * @param _admin @{ link cni.libs.NORMETOAdmin admin}
  * @param acctid Account ID for the patient you are adding recalls to.
  * @param update True if you want to update the date for the patient's recalls
  * @param updatedate possible date update value
  */
  public recall_pu(NORMETOAdmin _admin, int acctid, bool update, DateTime? updatedate = default(DateTime?))
  {
    // A missing date defaults to today; it is only used when update is true.
    if (updatedate == null) updatedate = DateTime.Today;

    this.components = (IContainer) null;
    this.prs = new ArrayList();
    this.admin = _admin;
    this.acctid = acctid;
    RecallType[] recallTypes = this.admin.getRecallTypes();
    this.InitializeComponent();
    CrystalGUI.updateGUIcolors((Control) this);
    this.comboBox1.Items.AddRange((object[]) recallTypes);
    // Without any recall types nothing can be saved, so the window closes immediately.
    if (this.comboBox1.Items.Count == 0)
    {
      int num = (int) MessageBox.Show("You must first create Recall Types", "Unable to Add Recall");
      this.Close();
    }
    else
    {
      try
      {
        // Row 8, column 0 of the patient defaults holds the default recall type id. Any parse or
        // index error is swallowed, leaving no type selected. Setting SelectedIndex also fires
        // comboBox1_SelectedIndexChanged, which sets the date picker.
        int int32 = int.Parse(this.admin.readPatientDefaults()[8][0]);
        if (int32 > 0)
        {
          for (int index = 0; index < recallTypes.Length; ++index)
          {
            if (recallTypes[index].rtid == int32)
              this.comboBox1.SelectedIndex = index;
          }
        }
        else if (this.comboBox1.Items.Count > 0)
          this.comboBox1.SelectedIndex = 0;
      }
      catch (Exception ex)
      {
      }
      AuditLog_RecordAction.AddWrapper wrapper1 = (AuditLog_RecordAction.AddWrapper) null;
      PatRecall[] recalls = this.admin.getRecalls(acctid, out wrapper1);
      AuditLog_RecordAction.convertAndAdd(wrapper1, NORMETOAdmin.DataActionType.View, "Displaying Patient Recalls in list");
      this.listView6.Items.Clear();
      for (int index = 0; index < recalls.Length; ++index)
      {
        // A recall whose type is not in the combo is still listed, but it is not updated.
        if (update)
        {
          RecallType recallType = this.getRecallType(recalls[index].rtid);
          if (recallType != null)
          {
            this.Text = "Updated Patient's Recall Dates";
            // The clone is taken before the date changes, so createRecall receives both the new
            // and the previous state.
            PatRecall p = BasicUtilities.clone<PatRecall>(recalls[index], true, true);
            if (!recallType.getNoRecallDateIncr())
              recalls[index].date = NORMETOAdmin.convertDTtoSQL(recallType.getDateAfterFullExam(updatedate.Value));
            this.admin.createRecall(recalls[index], p);
          }
        }
        string[] items = new string[3];
        items[0] = this.getRecallName(recalls[index].rtid);
        items[1] = NORMETOAdmin.displayDate(recalls[index].date);
        items[2] = recalls[index].recid.ToString();
        ListViewItem listViewItem = new ListViewItem(items);
        this.listView6.Items.Add(listViewItem);
        if (index == 0)
          listViewItem.Selected = true;
        this.prs.Add((object) recalls[index]);
      }
      // A single recall or none opens modally, which blocks this constructor until the window
      // closes; more than one opens modelessly.
      if (recalls.Length > 1)
        this.Show();
      else
        this.ShowDialog();
    }
  }

  /**
  * This constructor is used when we are in the schedule page and are
  * wanting to create or change a recall and display it immediately. If
  * the schedule page knows the patient already, it is used.
  * @param _admin @{ link cni.libs.NORMETOAdmin admin}
  * @param acctid Account ID for the patient you are adding recalls to.
  * @param recalls The Recalls that are possible.
  * @param eh Event handler for when the OK button is pressed.
  * @param pr The recall that has been selected in the schedule page.
  */
  public recall_pu(NORMETOAdmin _admin, int acctid, RecallType[] recalls, EventHandler eh, PatRecall pr) : this(_admin, acctid, recalls, eh, pr, true, false) {}
  /// <summary>
  /// When show is false, the window is built but not displayed.
  /// </summary>
  public recall_pu(NORMETOAdmin _admin, int acctid, RecallType[] recalls, EventHandler eh, PatRecall pr, bool show, bool readOnly)
  {
    this.components = (IContainer) null;
    this.admin = _admin;
    this.acctid = acctid;
    this.eh = eh;
    this.readOnly = readOnly;
    this.InitializeComponent();
    CrystalGUI.updateGUIcolors((Control) this);
    if (recalls == null)
      recalls = this.admin.getRecallTypes();
    this.comboBox1.Items.AddRange((object[]) recalls);
    // Hiding the list reveals the edit fields, so this constructor starts in edit mode.
    this.groupBox14.Visible = false;
    if (this.comboBox1.Items.Count == 0)
    {
      int num = (int) MessageBox.Show("You must first create Recall Types", "Unable to Add Recall");
      this.Close();
    }
    else if (pr == null)
    {
      try
      {
        int int32 = int.Parse(this.admin.readPatientDefaults()[8][0]);
        if (int32 > 0)
        {
          for (int index = 0; index < recalls.Length; ++index)
          {
            if (recalls[index].rtid == int32)
              this.comboBox1.SelectedIndex = index;
          }
        }
        else if (this.comboBox1.Items.Count > 0)
          this.comboBox1.SelectedIndex = 0;
      }
      catch (Exception ex)
      {
      }
      if (!show)
        return;
      this.Show();
    }
    else
    {
      this.displayPR(pr);
      if (!show)
        return;
      this.Show();
    }
  }

  private void button1_Click(object sender, EventArgs e)
  {
    // In callback mode, Cancel closes the window; otherwise it returns to the list without saving.
    if (this.eh != null)
      this.Close();
    else
      this.groupBox14.Visible = true;
  }

  private void button2_Click(object sender, EventArgs e)
  {
    // The recid is 0 for a new recall and the edited id when changing one.
    PatRecall pr = new PatRecall(this.acctid, this.recid, NORMETOAdmin.convertDTtoSQL(this.dateTimePicker1.Value), ((RecallType) this.comboBox1.SelectedItem).rtid);
    this.admin.createRecall(pr, this.oldRecall);
    if (this.eh != null)
    {
      this.eh((object) pr, (EventArgs) null);
      this.Close();
    }
    else
    {
      // When changing a recall, the old row and its prs entry are removed before the updated one
      // is appended at the end.
      if (this.recid != 0)
      {
        for (int index = 0; index < this.listView6.Items.Count; ++index)
        {
          if (int.Parse(this.listView6.Items[index].SubItems[2].Text) == this.recid)
          {
            this.listView6.Items.RemoveAt(index);
            this.prs.RemoveAt(index);
            break;
          }
        }
      }
      string[] items = new string[3];
      items[0] = this.getRecallName(pr.rtid);
      items[1] = NORMETOAdmin.displayDate(pr.date);
      items[2] = pr.recid.ToString();
      this.listView6.Items.Add(new ListViewItem(items));
      this.prs.Add((object) pr);
      this.groupBox14.Visible = true;
    }
  }

  private void button22_Click(object sender, EventArgs e)
  {
    try
    {
      // With no selection, the indexing throws, the catch swallows it, and nothing is deleted.
      int recid = int.Parse(((ListView) this.listView6).SelectedItems[0].SubItems[2].Text);
      int selectedIndex = ((ListView) this.listView6).SelectedIndices[0];
      this.listView6.Items.RemoveAt(selectedIndex);
      this.prs.RemoveAt(selectedIndex);
      this.admin.deleteRecall(this.acctid, recid);
    }
    catch (Exception ex)
    {
    }
  }

  /// <summary>
  /// Clears the edit target so Save creates a new recall; the type and date fields keep their last
  /// values.
  /// </summary>
  private void button23_Click(object sender, EventArgs e)
  {
    this.recid = 0;
    this.oldRecall = (PatRecall) null;
    this.groupBox14.Visible = false;
  }

  private void button3_Click(object sender, EventArgs e) => this.Close();

  private void button4_Click(object sender, EventArgs e)
  {
    if (((ListView) this.listView6).SelectedIndices.Count == 0)
    {
      int num = (int) MessageBox.Show("You must select a recall to change");
    }
    else
      this.listView6_DoubleClick((object) null, (EventArgs) null);
  }

  private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
  {
    RecallType selectedItem = (RecallType) this.comboBox1.SelectedItem;
    if (selectedItem.getNoRecallDateIncr())
      return;
    // The type's own rule derives the next date from today, unless it opts out of incrementing.
    this.dateTimePicker1.Value = selectedItem.getDateAfterFullExam(DateTime.Today);
  }

  private void displayPR(PatRecall pr)
  {
    if (!this.readOnly && pr != null && pr.acctid > 0 && pr.recid > 0)
    {
      AuditLog_RecordAction log = new AuditLog_RecordAction(pr.acctid, (List<int>) null, false, new long?((long) pr.recid), new DateTime?(), "recall", 0L, NORMETOAdmin.DataType.PatRecall, NORMETOAdmin.DataActionType.View);
      log.description = "Patient Recall";
      AuditLog_RecordAction.add(log);
    }
    // This dereferences pr even when the audit guard above skipped it, so callers must pass a
    // non-null recall.
    this.recid = pr.recid;
    this.oldRecall = BasicUtilities.clone<PatRecall>(pr, true, true);
    for (int index = 0; index < this.comboBox1.Items.Count; ++index)
    {
      if (((RecallType) this.comboBox1.Items[index]).rtid == pr.rtid)
      {
        this.comboBox1.SelectedIndex = index;
        break;
      }
    }
    // Falls back to the first type when the recall's type is not in the list.
    if (this.comboBox1.SelectedIndex == -1 && this.comboBox1.Items.Count > 0)
      this.comboBox1.SelectedIndex = 0;
    // The date is set after the type, because selecting the type fires SelectedIndexChanged, which
    // would overwrite the date.
    this.dateTimePicker1.Value = pr.date.GetValueOrDefault();
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && this.components != null)
      this.components.Dispose();
    base.Dispose(disposing);
  }

  private string getRecallName(int rtid)
  {
    RecallType recallType = this.getRecallType(rtid);
    return recallType != null ? recallType.ToString() : "Not Found";
  }

  /// <summary>
  /// A linear search over the combo items; returns null when no type matches rtid.
  /// </summary>
  private RecallType getRecallType(int rtid)
  {
    for (int index = 0; index < this.comboBox1.Items.Count; ++index)
    {
      if (((RecallType) this.comboBox1.Items[index]).rtid == rtid)
        return (RecallType) this.comboBox1.Items[index];
    }
    return (RecallType) null;
  }

  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  private void InitializeComponent()
  {
    ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (recall_pu));
    this.comboBox1 = new ComboBox();
    this.label1 = new Label();
    this.label2 = new Label();
    this.dateTimePicker1 = new DateTimePicker();
    this.button1 = new Button();
    this.button2 = new Button();
    this.groupBox14 = new GroupBox();
    this.button4 = new Button();
    this.button3 = new Button();
    this.button22 = new Button();
    this.button23 = new Button();
    this.listView6 = new NORMETOListView();
    this.columnHeader34 = new ColumnHeader();
    this.columnHeader35 = new ColumnHeader();
    this.label54 = new Label();
    this.groupBox14.SuspendLayout();
    ((Control) this).SuspendLayout();
    this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
    this.comboBox1.Location = new Point(8, 32);
    ((Control) this.comboBox1).Name = "comboBox1";
    ((Control) this.comboBox1).Size = new Size(256, 26);
    ((Control) this.comboBox1).TabIndex = 0;
    this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
    ((Control) this.label1).Location = new Point(8, 8);
    ((Control) this.label1).Name = "label1";
    ((Control) this.label1).Size = new Size(248, 23);
    this.label1.TabIndex = 1;
    this.label1.Text = "Type of Recall";
    ((Control) this.label2).Location = new Point(8, 80);
    ((Control) this.label2).Name = "label2";
    ((Control) this.label2).Size = new Size(248, 23);
    this.label2.TabIndex = 2;
    this.label2.Text = "Date for Next Recall";
    this.dateTimePicker1.CustomFormat = "M/dd/yyyy";
    this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
    ((Control) this.dateTimePicker1).Location = new Point(8, 104);
    ((Control) this.dateTimePicker1).Name = "dateTimePicker1";
    ((Control) this.dateTimePicker1).Size = new Size(128, 26);
    ((Control) this.dateTimePicker1).TabIndex = 3;
    ((Control) this.button1).Location = new Point(192, 152);
    ((Control) this.button1).Name = "button1";
    ((Control) this.button1).Size = new Size(75, 23);
    ((Control) this.button1).TabIndex = 4;
    ((Control) this.button1).Text = "Cancel";
    this.button1.Click += new EventHandler(this.button1_Click);
    ((Control) this.button2).Location = new Point(16, 152);
    ((Control) this.button2).Name = "button2";
    ((Control) this.button2).Size = new Size(75, 23);
    ((Control) this.button2).TabIndex = 5;
    ((Control) this.button2).Text = "Save";
    this.button2.Click += new EventHandler(this.button2_Click);
    this.groupBox14.Controls.Add((Control) this.button4);
    this.groupBox14.Controls.Add((Control) this.button3);
    this.groupBox14.Controls.Add((Control) this.button22);
    this.groupBox14.Controls.Add((Control) this.button23);
    this.groupBox14.Controls.Add((Control) this.listView6);
    this.groupBox14.Controls.Add((Control) this.label54);
    ((Control) this.groupBox14).Location = new Point(8, 8);
    ((Control) this.groupBox14).Name = "groupBox14";
    ((Control) this.groupBox14).Size = new Size(424, 168);
    ((Control) this.groupBox14).TabIndex = 142;
    this.groupBox14.TabStop = false;
    ((Control) this.groupBox14).Text = "Recalls";
    this.button4.BackColor = Color.FromArgb(128, 128, 255);
    this.button4.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.button4.ForeColor = Color.White;
    ((Control) this.button4).Location = new Point(8, 120);
    ((Control) this.button4).Name = "button4";
    ((Control) this.button4).Size = new Size(112, 23);
    ((Control) this.button4).TabIndex = 2;
    ((Control) this.button4).Text = "Change Recall";
    this.button4.UseVisualStyleBackColor = false;
    this.button4.Click += new EventHandler(this.button4_Click);
    this.button3.BackColor = Color.Navy;
    this.button3.DialogResult = DialogResult.Cancel;
    this.button3.ForeColor = Color.White;
    ((Control) this.button3).Location = new Point(352, 136);
    ((Control) this.button3).Name = "button3";
    ((Control) this.button3).Size = new Size(56, 23);
    ((Control) this.button3).TabIndex = 5;
    ((Control) this.button3).Text = "OK";
    this.button3.UseVisualStyleBackColor = false;
    this.button3.Click += new EventHandler(this.button3_Click);
    this.button22.BackColor = Color.FromArgb(128, 128, 255);
    this.button22.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.button22.ForeColor = Color.White;
    ((Control) this.button22).Location = new Point(232, 120);
    ((Control) this.button22).Name = "button22";
    ((Control) this.button22).Size = new Size(96, 23);
    ((Control) this.button22).TabIndex = 4;
    ((Control) this.button22).Text = "Delete Recall";
    this.button22.UseVisualStyleBackColor = false;
    this.button22.Click += new EventHandler(this.button22_Click);
    this.button23.BackColor = Color.FromArgb(128, 128, 255);
    this.button23.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.button23.ForeColor = Color.White;
    ((Control) this.button23).Location = new Point(136, 120);
    ((Control) this.button23).Name = "button23";
    ((Control) this.button23).Size = new Size(80, 23);
    ((Control) this.button23).TabIndex = 3;
    ((Control) this.button23).Text = "Add Recall";
    this.button23.UseVisualStyleBackColor = false;
    this.button23.Click += new EventHandler(this.button23_Click);
    ((ListView) this.listView6).Columns.AddRange(new ColumnHeader[2]
    {
      this.columnHeader34,
      this.columnHeader35
    });
    ((ListView) this.listView6).FullRowSelect = true;
    ((ListView) this.listView6).GridLines = true;
    ((ListView) this.listView6).HeaderStyle = ColumnHeaderStyle.Nonclickable;
    ((Control) this.listView6).Location = new Point(8, 16);
    ((ListView) this.listView6).MultiSelect = false;
    ((Control) this.listView6).Name = "listView6";
    ((Control) this.listView6).Size = new Size(408, 96);
    ((Control) this.listView6).TabIndex = 0;
    ((ListView) this.listView6).UseCompatibleStateImageBehavior = false;
    ((ListView) this.listView6).View = View.Details;
    ((Control) this.listView6).DoubleClick += new EventHandler(this.listView6_DoubleClick);
    this.columnHeader34.Text = "Type";
    this.columnHeader34.Width = 290;
    this.columnHeader35.Text = "Date";
    this.columnHeader35.Width = 97;
    this.label54.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    this.label54.ForeColor = Color.Blue;
    ((Control) this.label54).Location = new Point(8, 144);
    ((Control) this.label54).Name = "label54";
    ((Control) this.label54).Size = new Size(160, 16);
    this.label54.TabIndex = 6;
    this.label54.Text = "* Double click to change Date";
    ((Form) this).AutoScaleBaseSize = new Size(8, 19);
    ((Form) this).CancelButton = (IButtonControl) this.button3;
    this.ClientSize = new Size(438, 192);
    ((Control) this).Controls.Add((Control) this.groupBox14);
    ((Control) this).Controls.Add((Control) this.button2);
    ((Control) this).Controls.Add((Control) this.button1);
    ((Control) this).Controls.Add((Control) this.dateTimePicker1);
    ((Control) this).Controls.Add((Control) this.label2);
    ((Control) this).Controls.Add((Control) this.label1);
    ((Control) this).Controls.Add((Control) this.comboBox1);
    this.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    ((Form) this).Icon = (Icon) componentResourceManager.GetObject("$this.Icon");
    ((Form) this).MaximizeBox = false;
    ((Control) this).Name = "recall_pu";
    ((Form) this).StartPosition = FormStartPosition.CenterScreen;
    ((Control) this).Text = "Add Recall to Patient's File";
    ((Form) this).TopMost = true;
    this.groupBox14.ResumeLayout(false);
    ((Control) this).ResumeLayout(false);
  }

  private void listView6_DoubleClick(object sender, EventArgs e)
  {
    // The selected row index doubles as the prs index because the two lists stay parallel; this
    // expects a selected row.
    int index = ((ListView) this.listView6).SelectedIndices[0];
    PatRecall pr = (PatRecall) this.prs[index];
    this.displayPR(pr);
    this.groupBox14.Visible = false;
  }
}
