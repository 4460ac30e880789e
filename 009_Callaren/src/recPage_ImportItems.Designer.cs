using System;
using normeto.libs;
namespace Callaren
{
	public class recPage_ImportItems : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ListView.CheckedIndexCollection CheckedIndices
		{
			get
			{
				return importList.CheckedIndices;
			}
		}

		public System.Windows.Forms.ListView.CheckedListViewItemCollection CheckedItems
		{
			get
			{
				return importList.CheckedItems;
			}
		}

		private System.Windows.Forms.Button btnSelectAll;
		private NORMETOListView importList;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnClearAll;
		private System.Windows.Forms.Button btnCancel;

		private string getInfo(BasicOrder bo)
		{
			return NORMETOAdmin.displayDate(bo.Date) + ": " + ((MedicationOrder)bo.Item).Drug.BrandName + " [" + ((MedicationOrder)bo.Item).Drug.RxCode + "]";
		}
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public recPage_ImportItems(object obj, string title)
		{
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			InitializeComponent();
			normeto.opti.utilities.CrystalGUI.updateGUIcolors(this);
			if (title != null) { this.Text = title; }
			if (obj != null)
			{
				if (obj is string[])
				{
					string[] objs = (string[])obj;
					for (int i = 0; i < objs.Length; i++)
					{
						importList.Items.Add(new System.Windows.Forms.ListViewItem(objs[i]));
					}
					CheckAll();
				}
				else if (obj is BasicOrder[])
				{
					BasicOrder[] temp = (BasicOrder[])obj;
					foreach (var bo in temp)
					{
						var item = new System.Windows.Forms.ListViewItem(getInfo(bo));
						item.Checked = DateTime.Compare(DateTime.Today.AddYears(-1), bo.Date) == -1 && !string.IsNullOrEmpty(((MedicationOrder)bo.Item).Drug.RxCode);
						importList.Items.Add(item);
					}
				}
			}
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
		}

		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			CheckAll();
		}

		private void btnClearAll_Click(object sender, EventArgs e)
		{
			UncheckAll();
		}

		private void CheckAll()
		{
			for (int i = 0; i < importList.Items.Count; i++)
			{
				importList.Items[i].Checked = true;
			}
		}

		private void UncheckAll()
		{
			for (int i = 0; i < importList.Items.Count; i++)
			{
				importList.Items[i].Checked = false;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_ImportItems));
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.importList = new normeto.libs.NORMETOListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectAll.BackColor = System.Drawing.Color.Navy;
            this.btnSelectAll.ForeColor = System.Drawing.Color.White;
            this.btnSelectAll.Location = new System.Drawing.Point(145, 231);
            this.btnSelectAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(83, 30);
            this.btnSelectAll.TabIndex = 3;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = false;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // importList
            // 
            this.importList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.importList.AutoArrange = false;
            this.importList.CheckBoxes = true;
            this.importList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.importList.Font = new System.Drawing.Font("Arial", 9.75F);
            this.importList.FullRowSelect = true;
            this.importList.GridLines = true;
            this.importList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.importList.HideSelection = false;
            this.importList.Location = new System.Drawing.Point(14, 15);
            this.importList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.importList.MultiSelect = false;
            this.importList.Name = "importList";
            this.importList.Size = new System.Drawing.Size(568, 208);
            this.importList.TabIndex = 1;
            this.importList.UseCompatibleStateImageBehavior = false;
            this.importList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Medication";
            this.columnHeader1.Width = 534;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.BackColor = System.Drawing.Color.Navy;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Location = new System.Drawing.Point(14, 231);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(124, 30);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Import Selected";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearAll.BackColor = System.Drawing.Color.Navy;
            this.btnClearAll.ForeColor = System.Drawing.Color.White;
            this.btnClearAll.Location = new System.Drawing.Point(234, 231);
            this.btnClearAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(83, 30);
            this.btnClearAll.TabIndex = 4;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.UseVisualStyleBackColor = false;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.BackColor = System.Drawing.Color.Navy;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(324, 231);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 30);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // recPage_ImportItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(597, 275);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.importList);
            this.Controls.Add(this.btnSelectAll);
            this.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "recPage_ImportItems";
            this.Text = "Import";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
