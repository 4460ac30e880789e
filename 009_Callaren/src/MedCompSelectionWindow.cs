/*
 * Modal picker that lists the MedComp records for one account and reports the start date and time
 * of the record the user chooses. The int constructor stores the account id and calls load. load
 * queries the records with a fixed set of eight columns, sorts them with
 * MedComp.CompareStartDateTimeDesc, and hands an array of them to the combo box. The Select button
 * copies the chosen record's startDateTime into a field that is exposed read-only, then closes the
 * window. The parameterless constructor loads nothing, so it leaves the list empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
	public class MedCompSelectionWindow : Form
	{
		/// <summary>
		/// Account id passed to medCompListCont.select in load; it is zero when the parameterless
		/// constructor is used.
		/// </summary>
		private int acctid;
		/// <summary>
		/// Container created on the first load and cleared on later ones before the new query, so
		/// an earlier result is not carried over.
		/// </summary>
		MedComp.ListContainer medCompListCont;

		/// <summary>
		/// Stays null unless Select is clicked with a MedComp chosen, in which case it takes that
		/// record's startDateTime.
		/// </summary>
		private System.Nullable<System.DateTime> selected_medComp_startDateTime;
		private System.Windows.Forms.Button select_btn;
		private System.Windows.Forms.ComboBox medComp_selection_cmbBx;
		/// <summary>Start date and time of the MedComp record selected.</summary>
		public System.Nullable<System.DateTime> Selected_medComp_startDateTime { get { return selected_medComp_startDateTime; } }

		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.IContainer components = null;

		// ====================================================================================================

		/// <summary>Select a MedComp record from a combo box.</summary>
		public MedCompSelectionWindow()
		{
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

			InitializeComponent();

			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>Select a MedComp record from a combo box.</summary>
		/// <param name="acctid">AccessionID to use for retrieving a list of MedComps.</param>
		public MedCompSelectionWindow(int acctid)
			: this()
		{
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

			// this() has already run InitializeComponent, so the combo box exists when load fills
			// it.
			this.acctid = acctid;
			load();

			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>Clean up any resources being used.</summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		/// <summary>Loads the list of MedComps and sets up the combo box.</summary>
		private void load()
		{
			if(medCompListCont == null)
				medCompListCont = new MedComp.ListContainer();
			else
				medCompListCont.clear();

			// The query is given only these eight columns, each taken by name from
			// MedComp.SqlColumnListStatic; a name must be added here to have that column loaded.
			SqlColumnCollection sql_sccol = new SqlColumnCollection();
			sql_sccol.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("id"), MedComp.SqlColumnListStatic, SqlColumn.CompareName()));
			sql_sccol.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("acctid"), MedComp.SqlColumnListStatic, SqlColumn.CompareName()));
			sql_sccol.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("empid"), MedComp.SqlColumnListStatic, SqlColumn.CompareName()));
			sql_sccol.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("locid"), MedComp.SqlColumnListStatic, SqlColumn.CompareName()));
			sql_sccol.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("medical_record_date"), MedComp.SqlColumnListStatic, SqlColumn.CompareName()));
			sql_sccol.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("mr_start_time"), MedComp.SqlColumnListStatic, SqlColumn.CompareName()));
			sql_sccol.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("created_datetime"), MedComp.SqlColumnListStatic, SqlColumn.CompareName()));
			sql_sccol.setColumn(ValneVo.SearchList_GetFirstMatching<SqlColumn>(new SqlColumn("last_updated"), MedComp.SqlColumnListStatic, SqlColumn.CompareName()));

			medCompListCont.select(acctid, (System.Nullable<System.DateTime>)null, (ThreadWrapper)null, sql_sccol);

			// Sorting happens before binding so the combo box lists records in
			// CompareStartDateTimeDesc order.
			medCompListCont.sort(MedComp.CompareStartDateTimeDesc(), false);

			// ToArray hands the combo box a copy, so later changes to medCompListCont.list are not
			// shown until load runs again.
			medComp_selection_cmbBx.DataSource = medCompListCont.list.ToArray();
		}

		/// <summary>Set the medComp date and time.</summary>
		/// <param name="sender">Ignored.</param>
		/// <param name="e">Ignored.</param>
		private void select_btn_Click(object sender, EventArgs e)
		{
			// Clicking Select with nothing chosen, or with an item that is not a MedComp, does
			// nothing and keeps the window open.
			if(medComp_selection_cmbBx.SelectedItem == null || (!(medComp_selection_cmbBx.SelectedItem is MedComp)))
				return;

			selected_medComp_startDateTime = ((MedComp)(medComp_selection_cmbBx.SelectedItem)).startDateTime;

			this.Close();
		}

		#region Component Designer generated code
		/// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MedCompSelectionWindow));
			this.select_btn = new System.Windows.Forms.Button();
			this.medComp_selection_cmbBx = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();

			// 
			// select_btn
			// 
			this.select_btn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.select_btn.BackColor = System.Drawing.Color.Navy;
			this.select_btn.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.select_btn.ForeColor = System.Drawing.Color.White;
			this.select_btn.Location = new System.Drawing.Point(375, 12);
			this.select_btn.Name = "select_btn";
			this.select_btn.Size = new System.Drawing.Size(62, 24);
			this.select_btn.TabIndex = 29;
			this.select_btn.Text = "Select";
			this.select_btn.UseVisualStyleBackColor = false;
			this.select_btn.Click += new System.EventHandler(this.select_btn_Click);

			// 
			// medComp_selection_cmbBx
			// 
			this.medComp_selection_cmbBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.medComp_selection_cmbBx.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.medComp_selection_cmbBx.FormattingEnabled = true;
			this.medComp_selection_cmbBx.Location = new System.Drawing.Point(12, 12);
			this.medComp_selection_cmbBx.Name = "medComp_selection_cmbBx";
			this.medComp_selection_cmbBx.Size = new System.Drawing.Size(359, 24);
			this.medComp_selection_cmbBx.TabIndex = 34;

			// 
			// MedCompSelectionWindow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(440, 46);
			this.Controls.Add(this.medComp_selection_cmbBx);
			this.Controls.Add(this.select_btn);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(456, 85);
			this.MinimumSize = new System.Drawing.Size(456, 85);
			this.Name = "MedCompSelectionWindow";
			this.Text = "Select Medical Record";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
