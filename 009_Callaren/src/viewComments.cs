/*
 * Shows one patient's comments in three list views: medical, personal and correspondence. The
 * constructor reads the notes defaults and calls refresh, which fetches all three comment arrays
 * from admin and fills each list. The add buttons and double-clicks open viewCom and pass refresh
 * as an EventHandler, so the lists can be reloaded after an edit. Full Screen enlarges one list
 * and hides the other two until Back restores the layout. Print to File exports the enlarged list,
 * or all three lists as a CSV when none is enlarged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using System.Text;

namespace Callaren
{
	//
	//	class to view all patient comments
	//
	public class viewComments : System.Windows.Forms.Form
	{
		private NORMETOAdmin admin = null;
		private int acctid;
		/// <summary>
		/// Kept in the same order as the rows of the matching list view, because viewComment maps a
		/// selected row index straight to an array index.
		/// </summary>
		private Comment[] mcoms = null;
		private Comment[] pcoms = null;
		private Comment[] xcoms = null;
		/// <summary>
		/// Entry 15 of the patient defaults; it stays null when the defaults have fewer than 16
		/// entries.
		/// </summary>
		private string[] notesDefaults;
		/// <summary>
		/// Audit wrapper from the most recent fetch; printToFile passes it along when it exports an
		/// enlarged list.
		/// </summary>
		private AuditLog_RecordAction.AddWrapper alAddWrapMedPerCorComs = null;

		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button printToFileBtn;
		private System.Windows.Forms.Button backBtn;
		private System.Windows.Forms.Button fullCorrespondNoteBtn;
		private System.Windows.Forms.Button fullMedNoteBtn;
		private System.Windows.Forms.Button fullPersonalNoteBtn;
		private NORMETOListView correspondNotesLV;
		private System.Windows.Forms.ColumnHeader columnHeader27;
		private System.Windows.Forms.ColumnHeader columnHeader28;
		private System.Windows.Forms.Button addCorrespondNoteBtn;
		private NORMETOListView medNotesLV;
		private System.Windows.Forms.Button addMedNoteBtn;
		private NORMETOListView personalNotesLV;
		private System.Windows.Forms.Button addPersonalNoteBtn;

		/// <summary>
		/// The enlarged list view, or null when the normal three-list layout is shown; notes_size
		/// and notes_point hold its original bounds so Back can restore them.
		/// </summary>
		private System.Windows.Forms.Control BigNotes;
		private System.Drawing.Size notes_size;
		private System.Drawing.Point notes_point;

		public viewComments(NORMETOAdmin _admin, int _acctid)
		{
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false),"start"));

			admin = _admin;
			acctid = _acctid;

			InitializeComponent();

			medNotesLV.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(normeto.opti.utilities.Utilities.columnClick);
			personalNotesLV.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(normeto.opti.utilities.Utilities.columnClick);
			correspondNotesLV.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(normeto.opti.utilities.Utilities.columnClick);
			
			string[][] def_info = admin.readPatientDefaults();
			// Reading index 15 needs at least 16 entries, so shorter defaults leave notesDefaults
			// null.
			if (def_info.Length > 15)
				notesDefaults = def_info[15];

			// refresh ignores its sender and args, so it can be called directly here to fill the
			// lists on the first show.
			this.refresh(null,null);
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false),"end"));
		}

		//
		//	clean up any resources being used.
		//
		protected override void Dispose( bool disposing )
		{
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false),"start"));
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false),"end"));
		}

		private void populateNotesListView(NORMETOListView listView, Comment[] comments)
		{
			listView.Items.Clear();

			ListViewItem[] items;

			Font font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// A null or empty array gets a single "No Comments" row with an empty date. That row
			// has no matching Comment, so viewComment's length check skips it.
			if ( comments == null || comments.Length == 0)
			{
				items = new ListViewItem[] {
											   new ListViewItem(new string[] {"", "No Comments"}, -1, SystemColors.WindowText, SystemColors.Window, font)};
			}
			else
			{
				int numComs = comments.Length;
				items = new ListViewItem[numComs];
				for(int i=0; i<numComs; i++)
				{
					string[] cols = new string[]{	NORMETOAdmin.displayDate(comments[i].day),
													comments[i].text.Replace("\r\n", new string(' ', 6))};
					Color foreColor = comments[i].ForeColor;
					Color backColor = comments[i].BackColor;
					items[i] = new ListViewItem(cols, -1, foreColor, backColor, font);
				}
			}
			listView.Items.Clear();	// clear existing ones, first...
			listView.Items.AddRange(items);
		}

		private void addMedNoteBtn_Click(object sender, System.EventArgs e)
		{
			// Opens an editor on a new, unsaved comment for this account. The letter selects the
			// category; the personal and correspondence buttons use N and X.
			new viewCom(admin, new Comment(0, acctid, DateTime.Now, "", 'M'), notesDefaults, true, false, new EventHandler(refresh));
		}

		private void refresh(object sender, System.EventArgs e)
		{
			// Replaces all three arrays and the audit wrapper in one call, then rebuilds every
			// list, so rows and arrays stay aligned after any edit.
			admin.getMedPerCorComs(acctid, out alAddWrapMedPerCorComs, out mcoms, out pcoms, out xcoms);

			populateNotesListView(medNotesLV, mcoms);
			populateNotesListView(personalNotesLV, pcoms);
			populateNotesListView(correspondNotesLV, xcoms);
		}

		private void fullMedNoteBtn_Click(object sender, System.EventArgs e)
		{
			makeNotesBig(medNotesLV);
		}

		private void addPersonalNoteBtn_Click(object sender, System.EventArgs e)
		{
			Comment com = new Comment(0, acctid, DateTime.Now, "", 'N');
			new viewCom(admin, com, notesDefaults, true, false, new EventHandler(refresh));
		}

		private void fullPersonalNoteBtn_Click(object sender, System.EventArgs e)
		{
			makeNotesBig(personalNotesLV);
		}

		private void addCorrespondNoteBtn_Click(object sender, System.EventArgs e)
		{
			Comment com = new Comment(0, acctid, DateTime.Now, "", 'X');
			new viewCom(admin, com, notesDefaults, true, false, new EventHandler(refresh));
		}

		private void fullCorrespondNoteBtn_Click(object sender, System.EventArgs e)
		{
			makeNotesBig(correspondNotesLV);
		}

		private void printToFileBtn_Click(object sender, System.EventArgs e)
		{
			AuditLog_RecordAction.AddWrapper alAddWrapPatient = null;
			Patient patient = admin.getPatient(acctid, out alAddWrapPatient);
			// The base file name is first_last; the CSV branch appends ".csv".
			StringBuilder fileName = new StringBuilder(patient.patient_first_name) .Append("_") .Append(patient.patient_last_name);

			// When a list is enlarged, only that list is exported, with both the patient and the
			// comments audit wrappers; otherwise all three lists are written together.
			if (BigNotes != null)
			{
				Utilities2.printToFile((ListView)BigNotes, fileName.ToString(),
										   alAddWrapPatient,
										   new System.Collections.Generic.List<AuditLog_RecordAction.AddWrapper>( new AuditLog_RecordAction.AddWrapper[]{alAddWrapMedPerCorComs}));
			}
			else
			{
				StringBuilder sb = new StringBuilder();

				// medNotesLV...
				for (int i = 0; i < medNotesLV.Items.Count; i++)
				{
					// The header is written only if the list has rows. Because an empty category
					// still holds its placeholder row, it exports a header plus a line with an
					// empty date and "No Comments".
					if (i == 0)
					{	// first line...
						sb.Append("Date,Medical Notes\r\n");
					}

					ListViewItem item = medNotesLV.Items[i];
					// Only the note text is wrapped in double quotes, so commas inside a note stay
					// within one CSV field.
					sb.Append(item.SubItems[0].Text) .Append(",\"") .Append(item.SubItems[1].Text) .Append("\"\r\n");
				}

				// personalNotesLV...
				for (int i = 0; i < personalNotesLV.Items.Count; i++)
				{
					if (i == 0)
					{	// first line...
						sb.Append("Date,Personal Notes\r\n");
					}

					ListViewItem item = personalNotesLV.Items[i];
					sb.Append(item.SubItems[0].Text) .Append(",\"") .Append(item.SubItems[1].Text) .Append("\"\r\n");
				}

				// correspondNotesLV...
				for (int i = 0; i < correspondNotesLV.Items.Count; i++)
				{
					if (i == 0)
					{	// first line...
						sb.Append("Date,Correspondence Notes\r\n");
					}

					ListViewItem item = correspondNotesLV.Items[i];
					sb.Append(item.SubItems[0].Text) .Append(",\"") .Append(item.SubItems[1].Text) .Append("\"\r\n");
				}

				normeto.opti.utilities.Utilities.printToFile(sb.ToString(), fileName.Append(".csv").ToString());
			}
		}

		private void backBtn_Click(object sender, System.EventArgs e)
		{
			// restore control...
			if (BigNotes != null)
			{
				// Puts the enlarged list back to the size and location saved by makeNotesBig.
				BigNotes.Size = notes_size;
				BigNotes.Location = notes_point;
			}
			BigNotes = null;

			backBtn.Visible = false;

			// BigNotes is null at this point, so no list is skipped and all three become visible
			// again.
			changeVisibleNotesLVs(BigNotes, true);
		}
		private void makeNotesBig(Control c)
		{
			BigNotes = c;
			// The bounds are saved before resizing; backBtn_Click relies on them to restore the
			// layout.
			notes_size = c.Size;
			notes_point = c.Location;

			// BringToFront keeps the enlarged list above the buttons it now overlaps.
			c.BringToFront();
			// Fills most of the 984x554 client area and leaves the bottom row free for the Print
			// and Back buttons.
			c.Location = new Point(24, 16);
			c.Size = new Size(965, 520);

			backBtn.Visible = true;

			changeVisibleNotesLVs(c, false);
		}
		private void changeVisibleNotesLVs(Control ignoreLV, bool visible)
		{
			// Compares references, so every list except ignoreLV is changed; when ignoreLV is
			// null, all three are changed.
			if (medNotesLV != ignoreLV)
				medNotesLV.Visible = visible;

			if (personalNotesLV != ignoreLV)
				personalNotesLV.Visible = visible;

			if (correspondNotesLV != ignoreLV)
				correspondNotesLV.Visible = visible;
		}

		private void medNotesLV_DoubleClick(object sender, System.EventArgs e)
		{
			this.viewComment(medNotesLV, this.mcoms);
		}

		private void personalNotesLV_DoubleClick(object sender, System.EventArgs e)
		{
			this.viewComment(personalNotesLV, this.pcoms);
		}

		private void correspondNotesLV_DoubleClick(object sender, System.EventArgs e)
		{
			this.viewComment(correspondNotesLV, this.xcoms);
		}

		private void viewComment(NORMETOListView listView, Comment[] comments)
		{
			try
			{
				// MultiSelect is false on each list, so the first selected index is the only one.
				if (listView.SelectedIndices != null && listView.SelectedIndices.Count > 0)
				{
					int index = listView.SelectedIndices[0];
					// The check that the array is longer than the index keeps a placeholder row,
					// or a stale array, from being opened.
					if (comments != null && comments.Length > index)
					{
						new viewCom(admin, comments[index], notesDefaults, true, false, new EventHandler(refresh));
					}
				}
			}
			catch (System.SystemException)
			{
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewComments));
			this.printToFileBtn = new System.Windows.Forms.Button();
			this.backBtn = new System.Windows.Forms.Button();
			this.fullCorrespondNoteBtn = new System.Windows.Forms.Button();
			this.fullMedNoteBtn = new System.Windows.Forms.Button();
			this.fullPersonalNoteBtn = new System.Windows.Forms.Button();
			this.correspondNotesLV = new normeto.libs.NORMETOListView();
			this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
			this.addCorrespondNoteBtn = new System.Windows.Forms.Button();
			this.medNotesLV = new normeto.libs.NORMETOListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.addMedNoteBtn = new System.Windows.Forms.Button();
			this.personalNotesLV = new normeto.libs.NORMETOListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.addPersonalNoteBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// printToFileBtn
			// 
			this.printToFileBtn.BackColor = System.Drawing.Color.Navy;
			this.printToFileBtn.ForeColor = System.Drawing.Color.White;
			this.printToFileBtn.Location = new System.Drawing.Point(741, 523);
			this.printToFileBtn.Name = "printToFileBtn";
			this.printToFileBtn.Size = new System.Drawing.Size(98, 23);
			this.printToFileBtn.TabIndex = 22;
			this.printToFileBtn.Text = "Print to File";
			this.printToFileBtn.UseVisualStyleBackColor = false;
			this.printToFileBtn.Click += new System.EventHandler(this.printToFileBtn_Click);
			// 
			// backBtn
			// 
			this.backBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.backBtn.Location = new System.Drawing.Point(855, 523);
			this.backBtn.Name = "backBtn";
			this.backBtn.Size = new System.Drawing.Size(75, 23);
			this.backBtn.TabIndex = 21;
			this.backBtn.Text = "Back";
			this.backBtn.UseVisualStyleBackColor = false;
			this.backBtn.Visible = false;
			this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
			// 
			// fullCorrespondNoteBtn
			// 
			this.fullCorrespondNoteBtn.BackColor = System.Drawing.Color.Navy;
			this.fullCorrespondNoteBtn.ForeColor = System.Drawing.Color.White;
			this.fullCorrespondNoteBtn.Location = new System.Drawing.Point(205, 483);
			this.fullCorrespondNoteBtn.Name = "fullCorrespondNoteBtn";
			this.fullCorrespondNoteBtn.Size = new System.Drawing.Size(88, 24);
			this.fullCorrespondNoteBtn.TabIndex = 20;
			this.fullCorrespondNoteBtn.Text = "Full Screen";
			this.fullCorrespondNoteBtn.UseVisualStyleBackColor = false;
			this.fullCorrespondNoteBtn.Click += new System.EventHandler(this.fullCorrespondNoteBtn_Click);
			// 
			// fullMedNoteBtn
			// 
			this.fullMedNoteBtn.BackColor = System.Drawing.Color.Navy;
			this.fullMedNoteBtn.ForeColor = System.Drawing.Color.White;
			this.fullMedNoteBtn.Location = new System.Drawing.Point(205, 148);
			this.fullMedNoteBtn.Name = "fullMedNoteBtn";
			this.fullMedNoteBtn.Size = new System.Drawing.Size(88, 24);
			this.fullMedNoteBtn.TabIndex = 14;
			this.fullMedNoteBtn.Text = "Full Screen";
			this.fullMedNoteBtn.UseVisualStyleBackColor = false;
			this.fullMedNoteBtn.Click += new System.EventHandler(this.fullMedNoteBtn_Click);
			// 
			// fullPersonalNoteBtn
			// 
			this.fullPersonalNoteBtn.BackColor = System.Drawing.Color.Navy;
			this.fullPersonalNoteBtn.ForeColor = System.Drawing.Color.White;
			this.fullPersonalNoteBtn.Location = new System.Drawing.Point(205, 316);
			this.fullPersonalNoteBtn.Name = "fullPersonalNoteBtn";
			this.fullPersonalNoteBtn.Size = new System.Drawing.Size(88, 24);
			this.fullPersonalNoteBtn.TabIndex = 17;
			this.fullPersonalNoteBtn.Text = "Full Screen";
			this.fullPersonalNoteBtn.UseVisualStyleBackColor = false;
			this.fullPersonalNoteBtn.Click += new System.EventHandler(this.fullPersonalNoteBtn_Click);
			// 
			// correspondNotesLV
			// 
			this.correspondNotesLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader27,
            this.columnHeader28});
			this.correspondNotesLV.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.correspondNotesLV.FullRowSelect = true;
			this.correspondNotesLV.GridLines = true;
			this.correspondNotesLV.Location = new System.Drawing.Point(7, 347);
			this.correspondNotesLV.MultiSelect = false;
			this.correspondNotesLV.Name = "correspondNotesLV";
			this.correspondNotesLV.Size = new System.Drawing.Size(965, 128);
			this.correspondNotesLV.TabIndex = 18;
			this.correspondNotesLV.UseCompatibleStateImageBehavior = false;
			this.correspondNotesLV.View = System.Windows.Forms.View.Details;
			this.correspondNotesLV.DoubleClick += new System.EventHandler(this.correspondNotesLV_DoubleClick);
			// 
			// columnHeader27
			// 
			this.columnHeader27.Text = "Date";
			this.columnHeader27.Width = 104;
			// 
			// columnHeader28
			// 
			this.columnHeader28.Text = "Correspondence Notes";
			this.columnHeader28.Width = 815;
			// 
			// addCorrespondNoteBtn
			// 
			this.addCorrespondNoteBtn.BackColor = System.Drawing.Color.Navy;
			this.addCorrespondNoteBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.addCorrespondNoteBtn.ForeColor = System.Drawing.Color.White;
			this.addCorrespondNoteBtn.Location = new System.Drawing.Point(7, 483);
			this.addCorrespondNoteBtn.Name = "addCorrespondNoteBtn";
			this.addCorrespondNoteBtn.Size = new System.Drawing.Size(187, 24);
			this.addCorrespondNoteBtn.TabIndex = 19;
			this.addCorrespondNoteBtn.Text = "Add Correspondence Note";
			this.addCorrespondNoteBtn.UseVisualStyleBackColor = false;
			this.addCorrespondNoteBtn.Click += new System.EventHandler(this.addCorrespondNoteBtn_Click);
			// 
			// medNotesLV
			// 
			this.medNotesLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.medNotesLV.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.medNotesLV.FullRowSelect = true;
			this.medNotesLV.GridLines = true;
			this.medNotesLV.Location = new System.Drawing.Point(7, 12);
			this.medNotesLV.MultiSelect = false;
			this.medNotesLV.Name = "medNotesLV";
			this.medNotesLV.Size = new System.Drawing.Size(965, 128);
			this.medNotesLV.TabIndex = 12;
			this.medNotesLV.UseCompatibleStateImageBehavior = false;
			this.medNotesLV.View = System.Windows.Forms.View.Details;
			this.medNotesLV.DoubleClick += new System.EventHandler(this.medNotesLV_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Date";
			this.columnHeader1.Width = 104;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Medical Notes";
			this.columnHeader2.Width = 815;
			// 
			// addMedNoteBtn
			// 
			this.addMedNoteBtn.BackColor = System.Drawing.Color.Navy;
			this.addMedNoteBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.addMedNoteBtn.ForeColor = System.Drawing.Color.White;
			this.addMedNoteBtn.Location = new System.Drawing.Point(7, 148);
			this.addMedNoteBtn.Name = "addMedNoteBtn";
			this.addMedNoteBtn.Size = new System.Drawing.Size(187, 24);
			this.addMedNoteBtn.TabIndex = 13;
			this.addMedNoteBtn.Text = "Add Medical Note";
			this.addMedNoteBtn.UseVisualStyleBackColor = false;
			this.addMedNoteBtn.Click += new System.EventHandler(this.addMedNoteBtn_Click);
			// 
			// personalNotesLV
			// 
			this.personalNotesLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
			this.personalNotesLV.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.personalNotesLV.FullRowSelect = true;
			this.personalNotesLV.GridLines = true;
			this.personalNotesLV.Location = new System.Drawing.Point(7, 180);
			this.personalNotesLV.MultiSelect = false;
			this.personalNotesLV.Name = "personalNotesLV";
			this.personalNotesLV.Size = new System.Drawing.Size(965, 128);
			this.personalNotesLV.TabIndex = 15;
			this.personalNotesLV.UseCompatibleStateImageBehavior = false;
			this.personalNotesLV.View = System.Windows.Forms.View.Details;
			this.personalNotesLV.DoubleClick += new System.EventHandler(this.personalNotesLV_DoubleClick);
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Date";
			this.columnHeader3.Width = 104;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Personal Notes";
			this.columnHeader4.Width = 815;
			// 
			// addPersonalNoteBtn
			// 
			this.addPersonalNoteBtn.BackColor = System.Drawing.Color.Navy;
			this.addPersonalNoteBtn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.addPersonalNoteBtn.ForeColor = System.Drawing.Color.White;
			this.addPersonalNoteBtn.Location = new System.Drawing.Point(7, 316);
			this.addPersonalNoteBtn.Name = "addPersonalNoteBtn";
			this.addPersonalNoteBtn.Size = new System.Drawing.Size(187, 24);
			this.addPersonalNoteBtn.TabIndex = 16;
			this.addPersonalNoteBtn.Text = "Add Personal Note";
			this.addPersonalNoteBtn.UseVisualStyleBackColor = false;
			this.addPersonalNoteBtn.Click += new System.EventHandler(this.addPersonalNoteBtn_Click);
			// 
			// viewComments
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(984, 554);
			this.Controls.Add(this.printToFileBtn);
			this.Controls.Add(this.backBtn);
			this.Controls.Add(this.fullCorrespondNoteBtn);
			this.Controls.Add(this.fullMedNoteBtn);
			this.Controls.Add(this.fullPersonalNoteBtn);
			this.Controls.Add(this.correspondNotesLV);
			this.Controls.Add(this.addCorrespondNoteBtn);
			this.Controls.Add(this.medNotesLV);
			this.Controls.Add(this.addMedNoteBtn);
			this.Controls.Add(this.personalNotesLV);
			this.Controls.Add(this.addPersonalNoteBtn);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "viewComments";
			this.Text = "View All Comments";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
