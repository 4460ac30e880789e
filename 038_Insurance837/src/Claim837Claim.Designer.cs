namespace Insurance837
{
  using normeto.opti.utilities;
  using System;
  using System.Windows.Forms;
  using System.Drawing;
  partial class Claim837Claim
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if (disposing && components != null) {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources =
        (new System.ComponentModel.ComponentResourceManager(typeof(Claim837Claim)));
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.textBoxAccidentState = new System.Windows.Forms.TextBox();
      this.buttonContinue = new System.Windows.Forms.Button();
      this.lbFrames = new System.Windows.Forms.CheckedListBox();
      this.groupBoxServices = new System.Windows.Forms.GroupBox();
      this.claimPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.rbLenses = new System.Windows.Forms.RadioButton();
      this.rbContacts = new System.Windows.Forms.RadioButton();
      this.rbFrames = new System.Windows.Forms.RadioButton();
      this.groupBoxDates = new System.Windows.Forms.GroupBox();
      this.listOfDates1 = new normeto.opti.utilities.ListOfSelectableObjects();
      this.groupBoxIDs = new System.Windows.Forms.GroupBox();
      this.listOfSelectableItems1 = new normeto.opti.utilities.ListOfSelectableItems();
      this.textBoxNotes = new System.Windows.Forms.TextBox();
      this.groupBoxNotes = new System.Windows.Forms.GroupBox();
      this.listViewAccidentInfo = new System.Windows.Forms.ListView();
      this.labelClaimTotal = new System.Windows.Forms.Label();
      this.labelClaimPaid = new System.Windows.Forms.Label();
      this.groupBoxPaperwork = new System.Windows.Forms.GroupBox();
      this.buttonPaperwork = new System.Windows.Forms.Button();
      this.labelPaperwork = new System.Windows.Forms.Label();
      this.checkBoxEPSDT = new System.Windows.Forms.CheckBox();
      this.buttonRemovePriorPaymentInfo = new System.Windows.Forms.Button();
      this.groupBoxServices.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBoxDates.SuspendLayout();
      this.groupBoxIDs.SuspendLayout();
      this.groupBoxNotes.SuspendLayout();
      this.groupBoxPaperwork.SuspendLayout();
      this.SuspendLayout();
      // 
      // textBoxAccidentState
      // 
      this.textBoxAccidentState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxAccidentState.Location = new System.Drawing.Point(744, 157);
      this.textBoxAccidentState.Name = "textBoxAccidentState";
      this.textBoxAccidentState.Size = new System.Drawing.Size(79, 20);
      this.textBoxAccidentState.TabIndex = 52;
      this.toolTip.SetToolTip(this.textBoxAccidentState, "State or territory where accident occured");
      this.textBoxAccidentState.Visible = false;
      // 
      // buttonContinue
      // 
      this.buttonContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonContinue.BackColor = System.Drawing.Color.Navy;
      this.buttonContinue.ForeColor = System.Drawing.Color.White;
      this.buttonContinue.Location = new System.Drawing.Point(678, 393);
      this.buttonContinue.Margin = new System.Windows.Forms.Padding(2);
      this.buttonContinue.Name = "buttonContinue";
      this.buttonContinue.Size = new System.Drawing.Size(145, 28);
      this.buttonContinue.TabIndex = 70;
      this.buttonContinue.Text = "Save Claim";
      this.buttonContinue.UseVisualStyleBackColor = false;
      this.buttonContinue.Click += new System.EventHandler(this.buttonContinue_Click);
      // 
      // lbFrames
      // 
      this.lbFrames.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right)));
      this.lbFrames.BackColor = System.Drawing.Color.Gainsboro;
      this.lbFrames.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lbFrames.CheckOnClick = true;
      this.lbFrames.HorizontalScrollbar = true;
      this.lbFrames.Location = new System.Drawing.Point(4, 39);
      this.lbFrames.Margin = new System.Windows.Forms.Padding(2);
      this.lbFrames.Name = "lbFrames";
      this.lbFrames.Size = new System.Drawing.Size(414, 47);
      this.lbFrames.TabIndex = 15;
      // 
      // groupBoxServices
      // 
      this.groupBoxServices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxServices.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.groupBoxServices.Controls.Add(this.claimPanel);
      this.groupBoxServices.Location = new System.Drawing.Point(2, 93);
      this.groupBoxServices.Margin = new System.Windows.Forms.Padding(2);
      this.groupBoxServices.Name = "groupBoxServices";
      this.groupBoxServices.Padding = new System.Windows.Forms.Padding(2);
      this.groupBoxServices.Size = new System.Drawing.Size(545, 326);
      this.groupBoxServices.TabIndex = 2;
      this.groupBoxServices.TabStop = false;
      this.groupBoxServices.Text = "Services (Loop 2300)";
      // 
      // claimPanel
      // 
      this.claimPanel.AutoScroll = true;
      this.claimPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right)));
      this.claimPanel.Location = new System.Drawing.Point(2, 15);
      this.claimPanel.Margin = new System.Windows.Forms.Padding(2);
      this.claimPanel.Name = "claimPanel";
      this.claimPanel.Size = new System.Drawing.Size(541, 309);
      this.claimPanel.TabIndex = 20;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.rbLenses);
      this.groupBox2.Controls.Add(this.rbContacts);
      this.groupBox2.Controls.Add(this.rbFrames);
      this.groupBox2.Controls.Add(this.lbFrames);
      this.groupBox2.Location = new System.Drawing.Point(2, 0);
      this.groupBox2.Margin = new System.Windows.Forms.Padding(2);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Padding = new System.Windows.Forms.Padding(2);
      this.groupBox2.Size = new System.Drawing.Size(422, 89);
      this.groupBox2.TabIndex = 0;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Replacements";
      // 
      // rbLenses
      // 
      this.rbLenses.AutoSize = true;
      this.rbLenses.Location = new System.Drawing.Point(193, 15);
      this.rbLenses.Name = "rbLenses";
      this.rbLenses.Size = new System.Drawing.Size(84, 17);
      this.rbLenses.TabIndex = 8;
      this.rbLenses.TabStop = true;
      this.rbLenses.Text = "New Lenses";
      this.rbLenses.UseVisualStyleBackColor = true;
      this.rbLenses.CheckedChanged += new System.EventHandler(this.rbLenses_CheckedChanged);
      // 
      // rbContacts
      // 
      this.rbContacts.AutoSize = true;
      this.rbContacts.Location = new System.Drawing.Point(95, 15);
      this.rbContacts.Name = "rbContacts";
      this.rbContacts.Size = new System.Drawing.Size(92, 17);
      this.rbContacts.TabIndex = 7;
      this.rbContacts.TabStop = true;
      this.rbContacts.Text = "New Contacts";
      this.rbContacts.UseVisualStyleBackColor = true;
      this.rbContacts.CheckedChanged += new System.EventHandler(this.rbContacts_CheckedChanged);
      // 
      // rbFrames
      // 
      this.rbFrames.AutoSize = true;
      this.rbFrames.Location = new System.Drawing.Point(5, 15);
      this.rbFrames.Name = "rbFrames";
      this.rbFrames.Size = new System.Drawing.Size(84, 17);
      this.rbFrames.TabIndex = 6;
      this.rbFrames.TabStop = true;
      this.rbFrames.Text = "New Frames";
      this.rbFrames.UseVisualStyleBackColor = true;
      this.rbFrames.CheckedChanged += new System.EventHandler(this.rbFrames_CheckedChanged);
      // 
      // groupBoxDates
      // 
      this.groupBoxDates.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxDates.Controls.Add(this.listOfDates1);
      this.groupBoxDates.Location = new System.Drawing.Point(552, 91);
      this.groupBoxDates.Name = "groupBoxDates";
      this.groupBoxDates.Size = new System.Drawing.Size(270, 115);
      this.groupBoxDates.TabIndex = 4;
      this.groupBoxDates.TabStop = false;
      this.groupBoxDates.Text = "Dates (Loop 2400)";
      // 
      // listOfDates1
      // 
			this.listOfDates1.AutoSize = true;
      this.listOfDates1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listOfDates1.Location = new System.Drawing.Point(3, 16);
      this.listOfDates1.Margin = new System.Windows.Forms.Padding(2);
      this.listOfDates1.Name = "listOfDates1";
      this.listOfDates1.Size = new System.Drawing.Size(264, 96);
      this.listOfDates1.TabIndex = 40;
      this.listOfDates1.Value = new normeto.opti.utilities.SelectableObject[] {};
      this.listOfDates1.ObjectDateChanged += new normeto.opti.utilities.ListOfSelectableObjects.ObjectListChangedHandler(this.listOfDates1_DateChanged);
      this.listOfDates1.ListChanged += new normeto.opti.utilities.ListOfSelectableObjects.ObjectListChangedHandler(this.listOfDates1_ListChanged);
      // 
      // groupBoxIDs
      // 
      this.groupBoxIDs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxIDs.Controls.Add(this.listOfSelectableItems1);
      this.groupBoxIDs.Location = new System.Drawing.Point(552, 2);
      this.groupBoxIDs.Name = "groupBoxIDs";
      this.groupBoxIDs.Size = new System.Drawing.Size(270, 102);
      this.groupBoxIDs.TabIndex = 3;
      this.groupBoxIDs.TabStop = false;
      this.groupBoxIDs.Text = "Identifiers";
      // 
      // listOfSelectableItems1
      // 
			this.listOfSelectableItems1.AutoSize = true;
      this.listOfSelectableItems1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listOfSelectableItems1.Location = new System.Drawing.Point(3, 16);
      this.listOfSelectableItems1.Name = "listOfSelectableItems1";
      this.listOfSelectableItems1.Size = new System.Drawing.Size(264, 83);
      this.listOfSelectableItems1.TabIndex = 30;
      this.listOfSelectableItems1.Value = new normeto.opti.utilities.SelectableItem[] {};
      // 
      // textBoxNotes
      // 
      this.textBoxNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxNotes.Location = new System.Drawing.Point(5, 19);
      this.textBoxNotes.Multiline = true;
      this.textBoxNotes.Name = "textBoxNotes";
      this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textBoxNotes.Size = new System.Drawing.Size(259, 75);
      this.textBoxNotes.TabIndex = 60;
      // 
      // groupBoxNotes
      // 
      this.groupBoxNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxNotes.Controls.Add(this.textBoxNotes);
      this.groupBoxNotes.Location = new System.Drawing.Point(552, 287);
      this.groupBoxNotes.Name = "groupBoxNotes";
      this.groupBoxNotes.Size = new System.Drawing.Size(270, 100);
      this.groupBoxNotes.TabIndex = 5;
      this.groupBoxNotes.TabStop = false;
      this.groupBoxNotes.Text = "Notes";
      // 
      // listViewAccidentInfo
      // 
      this.listViewAccidentInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.listViewAccidentInfo.CheckBoxes = true;
      this.listViewAccidentInfo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.listViewAccidentInfo.HideSelection = false;
      this.listViewAccidentInfo.LabelWrap = false;
      this.listViewAccidentInfo.Location = new System.Drawing.Point(552, 156);
      this.listViewAccidentInfo.Name = "listViewAccidentInfo";
      this.listViewAccidentInfo.Size = new System.Drawing.Size(226, 37);
      this.listViewAccidentInfo.TabIndex = 51;
      this.listViewAccidentInfo.UseCompatibleStateImageBehavior = false;
      this.listViewAccidentInfo.View = System.Windows.Forms.View.SmallIcon;
      this.listViewAccidentInfo.Visible = false;
      // 
      // labelClaimTotal
      // 
      this.labelClaimTotal.AutoSize = true;
      this.labelClaimTotal.Location = new System.Drawing.Point(429, 29);
      this.labelClaimTotal.Name = "labelClaimTotal";
      this.labelClaimTotal.Size = new System.Drawing.Size(77, 13);
      this.labelClaimTotal.TabIndex = 53;
      this.labelClaimTotal.Text = "Total for Claim:";
      // 
      // labelClaimPaid
      // 
      this.labelClaimPaid.AutoSize = true;
      this.labelClaimPaid.Location = new System.Drawing.Point(433, 42);
      this.labelClaimPaid.Name = "labelClaimPaid";
      this.labelClaimPaid.Size = new System.Drawing.Size(62, 13);
      this.labelClaimPaid.TabIndex = 71;
      this.labelClaimPaid.Text = "Claim Paid: ";
      // 
      // groupBoxPaperwork
      // 
      this.groupBoxPaperwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxPaperwork.Controls.Add(this.buttonPaperwork);
      this.groupBoxPaperwork.Controls.Add(this.labelPaperwork);
      this.groupBoxPaperwork.Location = new System.Drawing.Point(551, 198);
      this.groupBoxPaperwork.Name = "groupBoxPaperwork";
      this.groupBoxPaperwork.Size = new System.Drawing.Size(268, 90);
      this.groupBoxPaperwork.TabIndex = 72;
      this.groupBoxPaperwork.TabStop = false;
      this.groupBoxPaperwork.Text = "Paperwork";
      // 
      // buttonPaperwork
      // 
      this.buttonPaperwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonPaperwork.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
      this.buttonPaperwork.CausesValidation = false;
      this.buttonPaperwork.Location = new System.Drawing.Point(3, 16);
      this.buttonPaperwork.Name = "buttonPaperwork";
      this.buttonPaperwork.Size = new System.Drawing.Size(75, 22);
      this.buttonPaperwork.TabIndex = 1;
      this.buttonPaperwork.Text = "Add";
      this.buttonPaperwork.UseVisualStyleBackColor = false;
      this.buttonPaperwork.Click += new System.EventHandler(this.buttonPaperwork_Click);
      // 
      // labelPaperwork
      // 
      this.labelPaperwork.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelPaperwork.Location = new System.Drawing.Point(80, 16);
      this.labelPaperwork.Name = "labelPaperwork";
      this.labelPaperwork.Size = new System.Drawing.Size(185, 70);
      this.labelPaperwork.TabIndex = 0;
      this.labelPaperwork.Text = "label1\r\nlabel1";
      // 
      // checkBoxEPSDT
      // 
      this.checkBoxEPSDT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.checkBoxEPSDT.AutoSize = true;
      this.checkBoxEPSDT.Location = new System.Drawing.Point(557, 394);
      this.checkBoxEPSDT.Name = "checkBoxEPSDT";
      this.checkBoxEPSDT.Size = new System.Drawing.Size(62, 17);
      this.checkBoxEPSDT.TabIndex = 73;
      this.checkBoxEPSDT.Text = "EPSDT";
      this.checkBoxEPSDT.UseVisualStyleBackColor = true;
      // 
      // buttonRemovePriorPaymentInfo
      // 
      this.buttonRemovePriorPaymentInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
      this.buttonRemovePriorPaymentInfo.Location = new System.Drawing.Point(431, 60);
      this.buttonRemovePriorPaymentInfo.Name = "buttonRemovePriorPaymentInfo";
      this.buttonRemovePriorPaymentInfo.Size = new System.Drawing.Size(92, 41);
      this.buttonRemovePriorPaymentInfo.TabIndex = 74;
      this.buttonRemovePriorPaymentInfo.Text = "Remove Payment Info";
      this.buttonRemovePriorPaymentInfo.UseVisualStyleBackColor = false;
      this.buttonRemovePriorPaymentInfo.Click += new System.EventHandler(this.buttonRemovePriorPaymentInfo_Click);
      // 
      // Claim837Claim
      // 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(834, 421);
      this.Controls.Add(this.buttonRemovePriorPaymentInfo);
      this.Controls.Add(this.checkBoxEPSDT);
      this.Controls.Add(this.groupBoxPaperwork);
      this.Controls.Add(this.groupBoxDates);
      this.Controls.Add(this.labelClaimPaid);
      this.Controls.Add(this.labelClaimTotal);
      this.Controls.Add(this.groupBoxNotes);
      this.Controls.Add(this.groupBoxIDs);
      this.Controls.Add(this.textBoxAccidentState);
      this.Controls.Add(this.listViewAccidentInfo);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBoxServices);
      this.Controls.Add(this.buttonContinue);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Margin = new System.Windows.Forms.Padding(2);
      this.MinimumSize = new System.Drawing.Size(850, 400);
      this.Name = "Claim837Claim";
      this.Text = "Clarification and extra information for 837 claim";
      this.Load += new System.EventHandler(Claim837Claim_Load);
      this.groupBoxServices.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBoxDates.ResumeLayout(false);
      this.groupBoxDates.PerformLayout();
      this.groupBoxIDs.ResumeLayout(false);
      this.groupBoxIDs.PerformLayout();
      this.groupBoxNotes.ResumeLayout(false);
      this.groupBoxNotes.PerformLayout();
      this.groupBoxPaperwork.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion

    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.Button buttonContinue;
    private System.Windows.Forms.CheckedListBox lbFrames;
    private System.Windows.Forms.GroupBox groupBoxServices;
    private System.Windows.Forms.FlowLayoutPanel claimPanel;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.GroupBox groupBoxDates;
    private System.Windows.Forms.GroupBox groupBoxIDs;
    private System.Windows.Forms.RadioButton rbLenses;
    private System.Windows.Forms.RadioButton rbContacts;
    private System.Windows.Forms.RadioButton rbFrames;
    private System.Windows.Forms.TextBox textBoxNotes;
    private System.Windows.Forms.GroupBox groupBoxNotes;
    private normeto.opti.utilities.ListOfSelectableObjects listOfDates1;
    private System.Windows.Forms.ListView listViewAccidentInfo;
    private System.Windows.Forms.TextBox textBoxAccidentState;
    private normeto.opti.utilities.ListOfSelectableItems listOfSelectableItems1;
    private System.Windows.Forms.Label labelClaimTotal;
    private System.Windows.Forms.Label labelClaimPaid;
    private System.Windows.Forms.GroupBox groupBoxPaperwork;
    private System.Windows.Forms.Button buttonPaperwork;
    private System.Windows.Forms.Label labelPaperwork;
    private System.Windows.Forms.CheckBox checkBoxEPSDT;
    private System.Windows.Forms.Button buttonRemovePriorPaymentInfo;
  }
}
