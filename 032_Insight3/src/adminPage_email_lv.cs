/*
 * Shows a topmost, non-modal window that lists placeholder fields beside their tag syntax, and
 * inserts the chosen tag into a target control when a row is double-clicked. Every constructor
 * chains to the last one. That constructor stores the target control, the replace flag and the
 * audit wrappers, and builds a default table when no rows are given. It then fills the list and
 * shows the form itself. A double-click either replaces the target's whole text with the tag or
 * types the tag at the caret through SendKeys.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using normeto.libs;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace Insight3
{
	public class adminPage_email_lv : System.Windows.Forms.Form
	{
		/// <summary>
		/// Control that receives the chosen tag; when null, double-clicking does nothing.
		/// </summary>
		private Control c;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private normeto.libs.NORMETOListView listView1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Used only when the default table is built, to record an audit entry through
		/// convertAndAdd2.
		/// </summary>
		private List<AuditLog_RecordAction.AddWrapper> alAddWrapList;
		/// <summary>
		/// When true, a double-click overwrites the target's text; when false, the tag is typed as
		/// keystrokes followed by a space.
		/// </summary>
		public bool replace;
		

		/// <summary>
		/// Passes no rows, no title, height zero and no wrapper, so the default table, the designer
		/// title and the designer height are used.
		/// </summary>
		public adminPage_email_lv(Control _c) : this(_c, null, null, 0, (AuditLog_RecordAction.AddWrapper)null) {
		}

		/// <summary>
		/// A single wrapper becomes a one-element list, and a null wrapper becomes a null list
		/// rather than a list holding null.
		/// </summary>
		public adminPage_email_lv(Control _c, string[][] temp, string title, int height,
				AuditLog_RecordAction.AddWrapper alAddWrap) : this(_c, temp, title, height, false, alAddWrap == null ? null : new List<AuditLog_RecordAction.AddWrapper>() { alAddWrap }) {
		}
		public adminPage_email_lv(Control _c, string[][] temp, string title, int height, 
				List<AuditLog_RecordAction.AddWrapper> alAddWrapList) : this(_c, temp, title, height, false, alAddWrapList) {
		}

		public adminPage_email_lv(Control _c, string[][] temp, string title, int height, bool _replace,
				AuditLog_RecordAction.AddWrapper alAddWrap) : this(_c, temp, title, height, _replace, alAddWrap == null ? null : new List<AuditLog_RecordAction.AddWrapper>() { alAddWrap }) {
		}
		/// <summary>
		/// Every other constructor ends here; the caller does not need to call Show afterwards.
		/// </summary>
		public adminPage_email_lv(Control _c, string[][] temp, string title, int height, bool _replace,
				List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {
			c = _c;
			replace = _replace;
			this.alAddWrapList = alAddWrapList;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent because the colours are applied to controls that must
			// already exist.
			CrystalGUI.updateGUIcolors(this);
			
            if (title != null)
            {
				Text = title;
			}
			// A height of zero keeps the height set by the designer.
			if (height != 0)
            {
				Height = height;
			}
			// With no rows supplied, the default table of 25 label and tag pairs is built, and
			// only in this case is the audit entry written.
			if (temp == null)
            {
				AuditLog_RecordAction.convertAndAdd2(alAddWrapList, NORMETOAdmin.DataActionType.Insert, "Displaying", "in list");

				List<string[]> temps = new List<string[]>();
				// Two strings per row match the Field and Syntax columns.
				int size = 2;
				string[] newStrs = new string[size];
				newStrs[0] = "Patient's Title";
				newStrs[1] = "<CourtesyTitle>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's First Name";
				newStrs[1] = "<FirstName>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Middle Initial";
				newStrs[1] = "<MiddleName>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Last Name";
				newStrs[1] = "<LastName>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Suffix";
				newStrs[1] = "<Suffix>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Nickname (First Name if NN is blank)";
				newStrs[1] = "<NickName>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Address Label (name/address/city/state/zip)";
				newStrs[1] = "<AddressBlock>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Address Line 1";
				newStrs[1] = "<Address1>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Address Line 2";
				newStrs[1] = "<Address2>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's City";
				newStrs[1] = "<City>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's State";
				newStrs[1] = "<State>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Zip Code";
				newStrs[1] = "<PostalCode>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Sex ('M', or 'F')";
				newStrs[1] = "<Sex>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Home Phone";
				newStrs[1] = "<HomePhone>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Business Phone";
				newStrs[1] = "<BusinessPhone>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Birthday";
				newStrs[1] = "<Birthday>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Balance";
				newStrs[1] = "<Balance>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Email Address";
				newStrs[1] = "<EmailAddress>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Patient's Primary Doctor";
				newStrs[1] = "<PrimaryDoc>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Last Full Exam Date";
				newStrs[1] = "<LastExamDate>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Next Appointment Full";
				newStrs[1] = "<NextApptBlock>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Next Appt Day (ex: Monday)";
				newStrs[1] = "<NextApptDay>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Next Appt Date";
				newStrs[1] = "<NextApptDate>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Next Appt Time";
				newStrs[1] = "<NextApptTime>";
				temps.Add(newStrs);
				newStrs = new string[size];
				newStrs[0] = "Today's Date";
				newStrs[1] = "<Today>";
				temps.Add(newStrs);

				temp = temps.ToArray();
			}
			// The first string of each row becomes the item text and the second its first subitem,
			// which is what the double-click handler reads as SubItems[1].
			for(int i=0;i<temp.Length;i++) {
				this.listView1.Items.Add(new ListViewItem(temp[i]));
			}

			// Displays the form non-modally, so the constructor returns while the window stays
			// open.
			Show();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Managed components are released only on an explicit dispose, not from the finalizer
			// path.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(adminPage_email_lv));
			this.listView1 = new normeto.libs.NORMETOListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.AllowRowDelete = false;
			this.listView1.AllowRowReorder = false;
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.AutoArrange = false;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.columnHeader1,
																					 this.columnHeader2});
			this.listView1.DragLineColor = System.Drawing.Color.Black;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.Location = new System.Drawing.Point(16, 8);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(320, 392);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Field";
			this.columnHeader1.Width = 172;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Syntax";
			this.columnHeader2.Width = 124;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.Location = new System.Drawing.Point(16, 408);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "**Double Click to Add Field to Text";
			// 
			// adminPage_email_lv
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.ClientSize = new System.Drawing.Size(352, 438);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listView1);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ForeColor = System.Drawing.SystemColors.InfoText;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "adminPage_email_lv";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Email List of Variables";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		private void listView1_DoubleClick(object sender, System.EventArgs e)
		{
			// If no row is selected, SelectedItems[0] throws and the empty catch below leaves the
			// target unchanged.
			if(c != null) {
				try {

					// Focus moves to the target first so that the keystrokes sent by SendKeys
					// arrive there and not in this form.
					c.Focus();
					if(replace) {
						c.Text = listView1.SelectedItems[0].SubItems[1].Text;
					}
					else {
						TextBox tb;
						if(c is TextBox) {
							tb = ((TextBox)c);
							// A selection length of zero makes the typed tag insert at the caret
							// instead of replacing selected text.
							tb.SelectionLength = 0;
						}
						// Sends the Syntax column plus a space, so choosing First Name types
						// "<FirstName> "; Flush processes the queued keystrokes before the handler
						// returns.
						SendKeys.Send(listView1.SelectedItems[0].SubItems[1].Text + " ");
						SendKeys.Flush();
					}

				}catch(Exception) {}
			}
		}
	}
}
