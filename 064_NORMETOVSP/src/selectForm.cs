/*
 * A modal picker that shows either a drop-down of strings or a list of members, depending on which
 * constructor is used. Every constructor chains to the title/instructions one, which sets the
 * labels, resets selectedIndex to -1 and creates an empty memberList. Select copies the choice
 * into selectedMember or selectedOption plus selectedIndex and sets DialogResult to OK, while
 * Cancel closes with DialogResult.Cancel. Callers read the public fields after the dialog returns.
 */
using normeto.opti.utilities;
using normeto.libs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORMETO.VSP
{
    public class selectForm : Form
    {
        /// <summary>
        /// Set only when a list-view row is chosen; holds the Member or VSP_Member object for that
        /// row.
        /// </summary>
        public object selectedMember;

        protected List<object> memberList;
        protected List<string> options;
        public string selectedOption;
        public int selectedIndex;
        private Button btnCancel;
        private Button btnSelect;
        private Label label1;
        private Label label2;
        private NORMETOListView listView1;
        private ComboBox comboBox1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;

        private IContainer components = null;

        public selectForm(string title, string instructions)
        {
            InitializeComponent();
            this.label1.Text = title;
            this.label2.Text = instructions;
            // -1 means nothing was chosen, and it stays -1 when the dialog is cancelled.
            this.selectedIndex = -1;
            this.memberList = new List<object>();
        }

        public selectForm(List<string> _options, string title, string instructions)
            : this(title, instructions)
        {
            this.options = _options;
            // The list view and combo box share one location, so each constructor hides whichever
            // control it does not use. The 200 height shrinks the form to fit a single drop-down.
            this.listView1.Visible = false;
            this.comboBox1.Items.AddRange(options.ToArray());
            this.Height = 200;

            Utilities.AdjustComboWidthToText(comboBox1);
        }
        public selectForm(List<Member> _memberList, string title, string instructions)
            : this(title, instructions)
        {
            // Each row's text is the id and name and, when there is at least one group, the first
            // group's id and name, joined with spaces.
            for (int i = 0; i < _memberList.Count; i++)
            {
                this.memberList.Add(_memberList[i]);
                if (memberList[i] != null)
                {
                    string member_data = _memberList[i].MemberId + "   ";
                    member_data = member_data + _memberList[i].MemberName + "   ";
                    if (_memberList[i].Groups != null)
                    {
                        if (_memberList[i].Groups.Count > 0)
                        {
                            member_data = member_data + _memberList[i].Groups[0].GroupId + "    ";
                            member_data += (_memberList[i].Groups[0].GroupName);
                        }
                    }
                    this.listView1.Items.Add(member_data);
                }
            }
            this.comboBox1.Visible = false;
        }

        public selectForm(List<VSP_Member> _memberList, string title, string instructions)
            : this(title, instructions)
        {
            for (int i = 0; i < _memberList.Count; i++)
            {
                this.memberList.Add(_memberList[i]);
                if (memberList[i] != null)
                {
                    ListViewItem lvi = new ListViewItem();
                    lvi.Tag = memberList[i];
                    lvi.SubItems.Clear();
                    lvi.SubItems.Add(_memberList[i].getEffectiveDateText());
                    lvi.SubItems.Add(_memberList[i].clientName);

                    // Subscriber name and home city are added only when memberships exist and
                    // getSubscriber returns an entry. Each address typed "HM" adds its own "city,
                    // state" sub item.
                    if (_memberList[i].memberships != null && _memberList[i].memberships.Length > 0)
                    {
                        VSP_Membership owner = _memberList[i].getSubscriber();

                        if (owner != null)
                        {
                            lvi.SubItems.Add(owner.name.ToString());
                            if (owner.addresses != null)
                            {
                                foreach (VSP_Address address in owner.addresses)
                                    if (!string.IsNullOrEmpty(address.addressType) && address.addressType.Equals("HM"))
                                        lvi.SubItems.Add(address.city + ", " + address.stateCode);
                            }
                        }
                    }

                    while (lvi.SubItems.Count < 4) lvi.SubItems.Add(string.Empty);

                    // The padding loop just above guarantees at least four sub items exist before
                    // the leading one is dropped.
                    lvi.SubItems.RemoveAt(0);// Remove Eligibility Data

                    this.listView1.Items.Add(lvi);
                }
            }
            listView1.resizeColumns();
            this.comboBox1.Visible = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {

            // memberList is never null after construction, so this branch runs whenever it has
            // entries and then requires a row selection. The options branch below applies only to
            // the drop-down constructor.
            if (memberList != null && memberList.Count > 0)
            {
                if (listView1.SelectedIndices.Count < 1)
                {
                    MessageBox.Show("Please choose an option.");
                    return;
                }
                // The selected row index is used directly as an index into memberList.
                selectedMember = memberList[listView1.SelectedIndices[0]];
                selectedIndex = listView1.SelectedIndices[0];
            }
            if (options != null)
            {
                if (comboBox1.SelectedIndex == -1)
                {
                    MessageBox.Show("Please choose an option.");
                    return;
                }
                this.selectedOption = this.options[comboBox1.SelectedIndex];
                this.selectedIndex = comboBox1.SelectedIndex;
            }
            // Setting DialogResult on a modal form closes it and returns OK from ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Disposes designer components when disposing is true, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: both buttons anchor to the bottom and both sides so they stretch with
        /// the form. The list view's four column headers match the date, client, member and home
        /// sub items built for each member row.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(selectForm));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.listView1 = new NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(339, 259);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(241, 29);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelect.BackColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.btnSelect.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnSelect.ForeColor = System.Drawing.Color.White;
            this.btnSelect.Location = new System.Drawing.Point(57, 259);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(234, 29);
            this.btnSelect.TabIndex = 20;
            this.btnSelect.Text = "Select";
            this.btnSelect.UseVisualStyleBackColor = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(50, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(250, 18);
            this.label1.TabIndex = 22;
            this.label1.Text = "Query returned multiple members.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(50, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(165, 16);
            this.label2.TabIndex = 24;
            this.label2.Text = "Please select a member:";
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(50, 84);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(546, 148);
            this.listView1.TabIndex = 25;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Client";
            this.columnHeader2.Width = 250;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Member";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Home";
            this.columnHeader4.Width = 100;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(50, 84);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(546, 24);
            this.comboBox1.TabIndex = 26;
            // 
            // selectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(637, 300);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "selectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose an Option";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
