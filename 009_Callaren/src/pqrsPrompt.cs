/*
 * A Windows Forms dialog that works in one of two modes, chosen at construction. In list mode it
 * shows a Billing or DiagCode array as checkable rows, and the generic getResults hands back the
 * checked items. In grid mode, getPqrsMeasureCodes looks up PQRS presets for a patient's bill and
 * diagnosis codes and opens one modal prompt per preset, each holding a PqrsUserGridField. Saving
 * in grid mode passes the generated measure codes to the caller's event handler. The ignore button
 * sets a flag that ends the loop over the remaining presets and also notifies the same handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using VelteRix;

using normeto.libs;
using normeto.opti.utilities;
using CNI_Interface;

namespace Callaren
{
	public class pqrsPrompt : System.Windows.Forms.Form
	{
		private normeto.libs.NORMETOAdmin admin = null;
		/// <summary>
		/// Handler raised from the grid-mode buttons; it stays null in list mode.
		/// </summary>
		private EventHandler<CodeRangeCollection.MeasureCodesAddedEventArgs> eh = null;
		/// <summary>
		/// List-mode items; each row's hidden third subitem holds its index into this array.
		/// </summary>
		private object[] vals = null;
		private PqrsPresetCollection pqrsPresetColl = null;
		private PqrsPreset pqrsPreset = null;
		private Mode mode;

		public enum Mode { ListView, DataGridView};

		private PqrsUserGridField pqrsUserGridField = null;
		
		/// <summary>
		/// Set only by the ignore button and read through IgnoreFurtherPrompts after ShowDialog
		/// returns.
		/// </summary>
		private bool ignoreFurtherPrompts = false;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label label1;
		private NORMETOPanel cniPanel1;
		private NORMETOPanel cniPanel2;
		private Button saveCloseBtn;
		private Button ignoreThisAndFurtherBtn;

		/// <summary>
		/// Grid-mode constructor; the list-mode arguments are passed as null.
		/// </summary>
		public pqrsPrompt(NORMETOAdmin admin, 
			EventHandler<CodeRangeCollection.MeasureCodesAddedEventArgs> eh, 
			PqrsPresetCollection pqrsPresetColl, PqrsPreset pqrsPreset)
			: this(admin, eh, null, null, null,  pqrsPresetColl, pqrsPreset, Mode.DataGridView) { }
		/// <summary>
		/// List-mode constructor; admin, handler and presets are passed as null, since list mode
		/// never uses them.
		/// </summary>
		public pqrsPrompt(object[] _vals, string note, string title)
			: this(null, null, _vals, note, title, null, null,  Mode.ListView) { }
		
		

		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// InitializeComponent must run first, because the mode branches below write to label1 and
		/// the panels it creates.
		/// </summary>
		public pqrsPrompt(NORMETOAdmin admin, 
			EventHandler<CodeRangeCollection.MeasureCodesAddedEventArgs> eh, 
			object[] _vals, string note, string title, PqrsPresetCollection pqrsPresetColl, PqrsPreset pqrsPreset, Mode mode)
		{
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			ignoreFurtherPrompts = false;
			this.mode = mode;
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);

			if (mode == Mode.ListView)
			{
				this.vals = _vals;
				this.Text = title;
				this.label1.Text = note;
				
				this.setView(mode);

				this.Height = this.Height + label1.Height - 13;

				// Only Billing[] and DiagCode[] produce rows; any other array type leaves the list
				// empty. The third string is the array index, which getResults parses back to find
				// the item.
				if (vals is normeto.libs.Billing[])
				{
					normeto.libs.Billing[] b = (normeto.libs.Billing[])vals;

					for (int i = 0; i < vals.Length; i++)
						listView1.Items.Add(new ListViewItem(new string[] { b[i].billid, b[i].description, i.ToString() }));
				}
				else if (vals is normeto.libs.DiagCode[])
				{
					normeto.libs.DiagCode[] d = (normeto.libs.DiagCode[])vals;

					for (int i = 0; i < vals.Length; i++)
						listView1.Items.Add(new ListViewItem(new string[] { d[i].code, d[i].diag, i.ToString() }));
				}

			}
			else if (mode == Mode.DataGridView)
			{

				this.admin = admin;
				this.eh = eh;
				this.pqrsPresetColl = pqrsPresetColl;
				this.pqrsPreset = pqrsPreset;


				// setView must come before loadPreset, because setView creates pqrsUserGridField
				// and the field is null until then.
				this.label1.Text = getNotesForPQRSPreset(this.pqrsPreset);

				this.setView(mode);
				this.pqrsUserGridField.loadPreset(this.pqrsPreset);
			}
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		public void setView(Mode mode)
		{
			// List mode pins Size, MinimumSize and MaximumSize to one value, so that dialog cannot
			// be resized; grid mode sets only a minimum.
			this.AutoScroll = false;

			if (mode == Mode.ListView)
			{
				this.cniPanel1.Visible = true;
				this.cniPanel2.Visible = false;

				// Resize just listview
				this.Size = new System.Drawing.Size(657, 227);
				this.MinimumSize = new System.Drawing.Size(657, 227);
				this.MaximumSize = new System.Drawing.Size(657, 227);
				this.cniPanel1.Size = new System.Drawing.Size(636, 165);
				this.cniPanel1.Location = new System.Drawing.Point(2, 22);
			}
			else if (mode == Mode.DataGridView)
			{
				this.cniPanel1.Visible = false;
				this.cniPanel2.Visible = true;

				this.Size = new System.Drawing.Size(657, 305);
				this.MinimumSize = this.Size;
				this.cniPanel2.Size = new System.Drawing.Size(636, 244);
				this.cniPanel2.Location = new System.Drawing.Point(2, 22);

				// Builds the grid from the admin and preset fields, so the constructor has to
				// assign them before calling setView.
				setupPqrsUserGridField();
			}
		}

		public void setupPqrsUserGridField()
		{
			DataGridViewCellStyle tempStyle = new DataGridViewCellStyle();

			// A new grid is created and added to cniPanel2 on each call.
			this.pqrsUserGridField = new PqrsUserGridField(admin, pqrsPresetColl, pqrsPreset);

			this.pqrsUserGridField.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
				AnchorStyles.Left | AnchorStyles.Right;
			this.pqrsUserGridField.AutoGenerateColumns = false;
			this.pqrsUserGridField.BackgroundColor =
				Color.FromArgb(192, 192, 255);
			tempStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			tempStyle.BackColor = SystemColors.Control;
			tempStyle.Font = new Font("Arial", 12F, FontStyle.Regular,
				GraphicsUnit.Point, 0);
			tempStyle.ForeColor = SystemColors.WindowText;
			tempStyle.SelectionBackColor = Color.FromArgb(0, 0, 192);
			tempStyle.SelectionForeColor = SystemColors.HighlightText;
			tempStyle.WrapMode = DataGridViewTriState.True;
			this.pqrsUserGridField.ColumnHeadersDefaultCellStyle = tempStyle;
			this.pqrsUserGridField.ColumnHeadersHeightSizeMode =
				DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.pqrsUserGridField.EditMode = DataGridViewEditMode.EditOnEnter;
			this.pqrsUserGridField.GridColor = Color.Navy;
			this.pqrsUserGridField.Location = new Point(10, 32);
			this.pqrsUserGridField.MultiSelect = false;
			this.pqrsUserGridField.Name = "pqrsUserGridField";
			this.pqrsUserGridField.RowHeadersBorderStyle =
				DataGridViewHeaderBorderStyle.None;
			this.pqrsUserGridField.RowHeadersVisible = false;
			this.pqrsUserGridField.Size = new System.Drawing.Size(617, 174);
			this.pqrsUserGridField.TabIndex = 1036;

			// The grid goes into cniPanel2, the panel that grid mode shows and list mode hides.
			this.cniPanel2.Controls.Add(this.pqrsUserGridField);

			// Runs again here because the call in the constructor ran before this grid existed.
			normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);

		}

		/// <summary>
		/// Loads a prompt box, which opens in modal form, pausing the current thread while the user
		/// decides what to do.
		/// </summary>
		/// <param name="admin">Most prominent NORMETOAdmin instance in program running to avoid conflicts</param>
		/// <param name="eh">EventHandler to handle Codes being created for patient bill</param>
		/// <param name="pat">Patient for which these bills exist</param>
		/// <param name="patBills">Patient bills which are going to be entered</param>
		/// <param name="patDiags">Patient diagnosis lists which are going to be entered</param>
		public static void getPqrsMeasureCodes(NORMETOAdmin admin,
			EventHandler<CodeRangeCollection.MeasureCodesAddedEventArgs> eh,
			Patient pat, Billing[] patBills, DiagCode[] patDiags)
		{
			//check to make sure requirements are met before proceeding
			// ie: there are presets for the Patient's diagnosis codes and billing codes
			if (admin == null || eh == null || pat == null ||
				patBills == null || patDiags == null)
				return;

			// Each early return below ends quietly without showing any dialog: no collection, no
			// default list, or an empty one.
			PqrsPresetCollection pqrsPresetColl =
				PqrsPresetCollection.getPqrsForPat(admin, pat, patBills, patDiags);
			if (pqrsPresetColl == null)
				return;

			if (pqrsPresetColl.defaultList == null)
				return;

			if (pqrsPresetColl.defaultList.Count < 1)
				return;

			// Shows one modal dialog per preset, in defaultList order. Only the ignore button ends
			// the loop early; Save & Close or closing the window moves on to the next preset.
			foreach (PqrsPreset pqrsPreset in pqrsPresetColl.defaultList)
			{
				pqrsPrompt prompt = new pqrsPrompt(admin, eh, pqrsPresetColl, pqrsPreset);
				prompt.ShowDialog();
				if (prompt.IgnoreFurtherPrompts)
					break;
			}
		}

		/// <summary>
		/// Non-generic overload that only forwards to getPqrsMeasureCodes.
		/// </summary>
		public static void getResults(NORMETOAdmin admin,
			EventHandler<CodeRangeCollection.MeasureCodesAddedEventArgs> eh,
			Patient pat, Billing[] patBills, DiagCode[] patDiags)
		{
			getPqrsMeasureCodes(admin, eh, pat, patBills, patDiags);
		}
		//this will setup a prompt within a specific format: x OK button and a list of items
		//returns the checked items, null if the prompt was not confirmed
		public static T[] getResults<T>(T[] _vals, string note, string title)
			where T : class
		{
			// Because T is constrained to class, array covariance lets T[] be assigned to object[]
			// without copying.
			object[] vals = _vals;

			pqrsPrompt p = new pqrsPrompt(vals, note, title);

			DialogResult result = p.ShowDialog();

			// Cancel, the Esc key (button1 is the CancelButton) or closing the window all give
			// null. OK with nothing checked gives an empty array.
			if (result != DialogResult.OK) return null;

			List<T> ret = new List<T>(p.listView1.CheckedItems.Count);

			for (int i = 0; i < p.listView1.CheckedItems.Count; i++)
			{
				// Maps a checked row back to its source item. For example, the row built from
				// _vals[3] holds "3", so _vals[3] is added. The result follows CheckedItems order.
				int x = int.Parse(p.listView1.CheckedItems[i].SubItems[2].Text);
				ret.Add(_vals[x]);
			}

			return ret.ToArray();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{			
			// Setting DialogResult closes the modal dialog; button2 is also the AcceptButton, so
			// pressing Enter does the same.
			DialogResult = DialogResult.OK;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void saveCloseBtn_Click(object sender, EventArgs e)
		{
			// The argument true is passed straight to savePreset. A null result skips the handler,
			// but the form still closes.
			CodeRangeCollection measureCodes = pqrsUserGridField.savePreset(true);

			if (measureCodes != null)//if the measure codes were generated correctly/not null then they can be entered
				eh(this, new CodeRangeCollection.MeasureCodesAddedEventArgs(measureCodes, pqrsUserGridField.billCodesModified));
			//if they were null something went wrong and probably shouldn't be entered

			this.Close();
		}

		/// <summary>
		/// Returns "" when the preset is null or when neither list holds any codes. For bill codes
		/// A and B and diag code D, the result is "Suggested Billing Codes for  Bill Codes: A, B
		/// Diag Codes: D"; the doubled space comes from the two fixed strings.
		/// </summary>
		public string getNotesForPQRSPreset(PqrsPreset pqrsPreset)
		{
			if (pqrsPreset == null)
				return "";
			if (pqrsPreset.matchingBillCodes == null && pqrsPreset.matchingDiagCodes == null)
				return "";
			int billCount = (pqrsPreset.matchingBillCodes != null && pqrsPreset.matchingBillCodes.codeList != null) ? pqrsPreset.matchingBillCodes.codeList.Count : 0;
			int diagCount = (pqrsPreset.matchingDiagCodes != null && pqrsPreset.matchingDiagCodes.codeList != null) ? pqrsPreset.matchingDiagCodes.codeList.Count : 0;
			if (billCount < 1 && diagCount < 1)
				return "";

			StringBuilder sb = new StringBuilder();
			sb.Append("Suggested Billing Codes for ");

			if (pqrsPreset.matchingBillCodes != null)
				if (pqrsPreset.matchingBillCodes.codeList != null)
					if (pqrsPreset.matchingBillCodes.codeList.Count > 0)
					{
						sb.Append(" Bill Codes: ");
						for (int i = 0; i < pqrsPreset.matchingBillCodes.codeList.Count; i++)
						{
							Code code = pqrsPreset.matchingBillCodes.codeList[i];
							// Adds a comma before every code except the first, so no separator
							// trails at the end.
							if (i != 0)
								sb.Append(", ");
							sb.Append(code.CodeStr);
						}
					}

			if (pqrsPreset.matchingDiagCodes != null)
				if (pqrsPreset.matchingDiagCodes.codeList != null)
					if (pqrsPreset.matchingDiagCodes.codeList.Count > 0)
					{
						sb.Append(" Diag Codes: ");
						for (int i = 0; i < pqrsPreset.matchingDiagCodes.codeList.Count; i++)
						{
							Code code = pqrsPreset.matchingDiagCodes.codeList[i];
							if (i != 0)
								sb.Append(", ");
							sb.Append(code.CodeStr);
						}
					}

			return sb.ToString();
		}

		private void ignoreThisAndFurtherBtn_Click(object sender, EventArgs e)
		{
			// Must be set before Close, because getPqrsMeasureCodes reads the flag as soon as
			// ShowDialog returns.
			this.ignoreFurtherPrompts = true;

			// Uses the event-args constructor that takes a flag instead of codes, so the handler
			// is told about the ignore choice.
			this.eh(this, new CodeRangeCollection.MeasureCodesAddedEventArgs(true));//send message to calling class that further promps should not be posted

			this.Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pqrsPrompt));
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.cniPanel1 = new normeto.libs.NORMETOPanel();
			this.cniPanel2 = new normeto.libs.NORMETOPanel();
			this.ignoreThisAndFurtherBtn = new System.Windows.Forms.Button();
			this.saveCloseBtn = new System.Windows.Forms.Button();
			this.cniPanel1.SuspendLayout();
			this.cniPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.listView1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(10, 14);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(610, 117);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Code";
			this.columnHeader1.Width = 143;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Description";
			this.columnHeader2.Width = 437;
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.BackColor = System.Drawing.Color.Navy;
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(523, 137);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "Cancel";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button2.BackColor = System.Drawing.Color.Navy;
			this.button2.ForeColor = System.Drawing.Color.White;
			this.button2.Location = new System.Drawing.Point(20, 137);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = "Add Codes";
			this.button2.UseVisualStyleBackColor = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "label1";
			// 
			// cniPanel1
			// 
			this.cniPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cniPanel1.Controls.Add(this.listView1);
			this.cniPanel1.Controls.Add(this.button1);
			this.cniPanel1.Controls.Add(this.button2);
			this.cniPanel1.Location = new System.Drawing.Point(2, 22);
			this.cniPanel1.Name = "cniPanel1";
			this.cniPanel1.Size = new System.Drawing.Size(636, 165);
			this.cniPanel1.TabIndex = 4;
			// 
			// cniPanel2
			// 
			this.cniPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cniPanel2.Controls.Add(this.ignoreThisAndFurtherBtn);
			this.cniPanel2.Controls.Add(this.saveCloseBtn);
			this.cniPanel2.Location = new System.Drawing.Point(2, 193);
			this.cniPanel2.Name = "cniPanel2";
			this.cniPanel2.Size = new System.Drawing.Size(636, 244);
			this.cniPanel2.TabIndex = 5;
			// 
			// ignoreThisAndFurtherBtn
			// 
			this.ignoreThisAndFurtherBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ignoreThisAndFurtherBtn.BackColor = System.Drawing.Color.Navy;
			this.ignoreThisAndFurtherBtn.ForeColor = System.Drawing.Color.White;
			this.ignoreThisAndFurtherBtn.Location = new System.Drawing.Point(328, 3);
			this.ignoreThisAndFurtherBtn.Name = "ignoreThisAndFurtherBtn";
			this.ignoreThisAndFurtherBtn.Size = new System.Drawing.Size(305, 23);
			this.ignoreThisAndFurtherBtn.TabIndex = 7;
			this.ignoreThisAndFurtherBtn.Text = "Ignore this && future prompts until Diag or Bill codes change";
			this.ignoreThisAndFurtherBtn.UseVisualStyleBackColor = false;
			this.ignoreThisAndFurtherBtn.Click += new System.EventHandler(this.ignoreThisAndFurtherBtn_Click);
			// 
			// saveCloseBtn
			// 
			this.saveCloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.saveCloseBtn.BackColor = System.Drawing.Color.Navy;
			this.saveCloseBtn.ForeColor = System.Drawing.Color.White;
			this.saveCloseBtn.Location = new System.Drawing.Point(10, 218);
			this.saveCloseBtn.Name = "saveCloseBtn";
			this.saveCloseBtn.Size = new System.Drawing.Size(92, 23);
			this.saveCloseBtn.TabIndex = 3;
			this.saveCloseBtn.Text = "Save && Close";
			this.saveCloseBtn.UseVisualStyleBackColor = false;
			this.saveCloseBtn.Click += new System.EventHandler(this.saveCloseBtn_Click);
			// 
			// pqrsPrompt
			// 
			this.AcceptButton = this.button2;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button1;
			this.ClientSize = new System.Drawing.Size(641, 440);
			this.Controls.Add(this.cniPanel2);
			this.Controls.Add(this.cniPanel1);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "pqrsPrompt";
			this.Text = "Prompt PQRS";
			this.cniPanel1.ResumeLayout(false);
			this.cniPanel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Read-only view of the ignore flag, checked by the preset loop after each dialog closes.
		/// </summary>
		public bool IgnoreFurtherPrompts
		{
			get
			{
				return ignoreFurtherPrompts;
			}
		}
	}
}
