/*
 * Checkable list dialog with two static entry points. getBillCodes lists the billing codes named
 * by the first element of each input row. It returns the checked rows' original arrays and hands
 * back the unchecked ones through notImported; on cancel it returns null and treats all input as
 * not imported. splitInvoice lists an invoice's transactions. Each checked, non-void one is copied
 * to a new invoice, voided on the original, and its balances are moved across; the new invoice is
 * then saved. Group names come from "id,name" strings in the admin bill group defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren {
	public class billPage_selectBillCodes:Form {
		private string[] bgroups;
		private Billing[] bills;
		private NORMETOListView cniListView1;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader3;
		private Button button1;
 private CheckBox checkBox1;
 private ColumnHeader columnHeader2;
 private ColumnHeader columnHeader4;
 private ColumnHeader columnHeader5;
 private ComboBox comboBox1;
 private Label label1;
 /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components=null;

		public billPage_selectBillCodes() {
			//
			// Required for Windows Form Designer support
			//
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(),"start"));
			InitializeComponent();
			// Entries look like "3,Exams"; the combo shows the text after the first comma
			// ("Exams"), or the whole entry when there is no comma.
			bgroups=NORMETOAdmin.Admin.readBillGroupDefaults();
			string[] groups=Billing.getBillGroups(bgroups);
			if(NORMETOArray.NotNullOrEmpty(groups)) {
				foreach(string s in bgroups) {
					var b=s;
					if(b!=null) {
						if(s.Contains(',')) {
							this.comboBox1.Items.Add(s.Substring(s.IndexOf(',')+1));
						}
						else {
							this.comboBox1.Items.Add(s);
						}
					}
				}

			}
			CrystalGUI.updateGUIcolors(this);
			this.TopMost=true;
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(),"end"));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(),"start"));
			if(disposing) {
				if(components!=null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
			TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(),"end"));
		}

		public string getGroupName(int groupid) {
			if(bgroups!=null) {
				foreach(string s in bgroups) {
					// The trailing comma stops groupid 3 from matching "30,Other". When there is
					// no match, or no groups at all, the result is "NONE".
					if(s!=null&&s.StartsWith(groupid.ToString()+",")) return s.Substring(s.IndexOf(',')+1);
				}
			}
			return "NONE";
		}

		public string getGroupNameBillID(string bc) {
			Billing b=getBilling(bc);
			// Unknown codes give an empty category rather than "NONE".
			if(b==null) return "";
			return getGroupName(b.group);
		}

		public static string[][] getBillCodes(string[][] billcodes,ref string[][] notImported) {
			billPage_selectBillCodes fm=new billPage_selectBillCodes();
			fm.loadData(billcodes);
			if(fm.ShowDialog()!=DialogResult.OK) {
				// On cancel the caller gets every input row back as not imported.
				notImported=billcodes;
				return null;
			}
			else {

				notImported=fm.getNotImported();
				return fm.getImported();
			}
		}

		public static Invoice splitInvoice(Invoice inv) {
			billPage_selectBillCodes fm=new billPage_selectBillCodes();
			fm.Text="Split Invoice";
			fm.button1.Text="Split Invoice";
			foreach(Trans t in inv.trans) {
				ListViewItem item=new ListViewItem(new string[] {
					t.bc,
					t.get_HCFACPT(),
					t.Description,
					fm.getGroupNameBillID(t.bc),
					NORMETOAdmin.displayMoney(t.Total,false)
				});
				item.Tag=t;
				// Void takes precedence over the type-based colours.
				if(t.isVoid()) item.ForeColor=Color.Red; else if(t.type==2) item.ForeColor=Color.Blue; else if(t.type==4) item.ForeColor=Color.Navy; else if(t.type==5) item.ForeColor=Color.Purple;
				fm.cniListView1.Items.Add(item);
			}
			if(fm.ShowDialog()!=DialogResult.OK) {
				return null;
			}
			else {
				// With nothing checked, null is returned and the original invoice is left
				// unchanged.
				if(fm.cniListView1.CheckedItems.Count==0) return null;
				// The new invoice copies the header fields with number 0 and zero balances; the
				// balances are added up below.
				var ret=new normeto.libs.Invoice(0,inv.acctid,inv.date,inv.void_date,0,0,inv.xml,inv.empid,inv.locid,inv.isQuote,inv.optid,inv.getCreateDate());
				foreach(ListViewItem i in fm.cniListView1.CheckedItems) {
					if(i.Tag is Trans) {
						var t=(Trans)i.Tag;
						// The clone is taken before Void, so the copy keeps the un-voided state.
						ret.trans.Add((Trans)t.Clone());
						// Transactions that are already void are copied but add nothing to either
						// balance.
						if(!t.isVoid()) {
							t.Void();
							inv.pat_balance-=t.pat_bal;
							inv.ins_balance-=t.ins_bal;
							ret.pat_balance+=t.pat_bal;
							ret.ins_balance+=t.ins_bal;
						}
					}
					else if(i.Tag is TransP) {
						var t=(TransP)i.Tag;
						ret.pays.Add((TransP)t.Clone());
						if(!t.isVoided()) {
							t.VoidPayment();
							inv.pat_balance-=t.pat_bal;
							inv.ins_balance-=t.ins_bal;
							ret.pat_balance+=t.pat_bal;
							ret.ins_balance+=t.ins_bal;
						}
					}
				}
				ret.setNotes("Split from "+inv.invoice.ToString()+".  "+inv.getNotes());
				// The number returned by createInvs becomes the new invoice's number.
				ret.invoice=NORMETOAdmin.Admin.createInvs(ret);
				return ret;
			}
		}
		private string[][] getImported() {
			return getChecked(true);
		}

		private string[][] getChecked(bool checkstatus) {
			List<string[]> ret=new List<string[]>();
			for(int i=0; i<this.cniListView1.Items.Count; i++) {
				// Tag holds the input row set in loadData, so this works only for the getBillCodes
				// path.
				if(this.cniListView1.Items[i].Checked==checkstatus) ret.Add((string[])this.cniListView1.Items[i].Tag);
			}
			return ret.ToArray();
		}

		private string[][] getNotImported() {
			return getChecked(false);
		}

		private void loadData(string[][] strArray) {
			for(int i=0; i<strArray.Length; i++) {
				string bc=strArray[i][0];
				Billing b=getBilling(bc);
				// Skipped codes never reach the list, so after OK they appear in neither the
				// imported nor the notImported result.
				if(b==null) continue;
				ListViewItem item=new ListViewItem(new string[] {
					b.billid,
					b.procid,
					b.description,
					this.getGroupName(b.group),
					NORMETOAdmin.displayMoney(b.get_default_price(),false)
				});
				item.Tag=strArray[i];
				this.cniListView1.Items.Add(item);
			}
		}

		private Billing getBilling(string billid) {
			// The billing list is loaded once per form and reused by later lookups.
			if(bills==null) bills=NORMETOAdmin.Admin.getBills();
			try {
				// Duplicate BillIDs make SingleOrDefault throw; the catch turns this into null, so
				// the code is treated as unknown.
				return bills.SingleOrDefault(item=>item.BillID==billid);
			}
			catch(Exception) {
			}
			return null;
		}

		private void button1_Click(object sender,EventArgs e) {
			// getBillCodes and splitInvoice act only on an OK result.
			this.DialogResult=DialogResult.OK;
			this.Close();
		}

		private void checkBox1_CheckedChanged(object sender,EventArgs e) {
			for(int i=0; i<this.cniListView1.Items.Count; i++) this.cniListView1.Items[i].Checked=checkBox1.Checked;
		}

		private void comboBox1_SelectedIndexChanged(object sender,EventArgs e) {
			var s=this.comboBox1.Text;
			if(!string.IsNullOrEmpty(s)) {
				foreach(ListViewItem l in this.cniListView1.Items) {
					// SubItems[3] is the Category column. Matching rows are checked, and rows are
					// never unchecked here.
					if(l.SubItems[3].Text==s) {
						l.Checked=true;
					}
				}
			}
			// Resetting lets the same category be picked again. The reset fires this handler again
			// with empty text, which the guard above skips.
			this.comboBox1.SelectedIndex=-1;
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(billPage_selectBillCodes));
			this.cniListView1=new normeto.libs.NORMETOListView();
			this.columnHeader1=new System.Windows.Forms.ColumnHeader();
			this.columnHeader3=new System.Windows.Forms.ColumnHeader();
			this.button1=new System.Windows.Forms.Button();
			this.checkBox1=new System.Windows.Forms.CheckBox();
			this.columnHeader2=new System.Windows.Forms.ColumnHeader();
			this.columnHeader4=new System.Windows.Forms.ColumnHeader();
			this.columnHeader5=new System.Windows.Forms.ColumnHeader();
			this.comboBox1=new System.Windows.Forms.ComboBox();
			this.label1=new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cniListView1
			// 
			this.cniListView1.Anchor=((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.cniListView1.CheckBoxes=true;
			this.cniListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader2,
            this.columnHeader4,
            this.columnHeader5});
			this.cniListView1.Font=new System.Drawing.Font("Arial",9.75F,System.Drawing.FontStyle.Regular,System.Drawing.GraphicsUnit.Point,((byte)(0)));
			this.cniListView1.FullRowSelect=true;
			this.cniListView1.GridLines=true;
			this.cniListView1.HeaderStyle=System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.cniListView1.HideSelection=false;
			this.cniListView1.Location=new System.Drawing.Point(12,12);
			this.cniListView1.Name="cniListView1";
			this.cniListView1.Size=new System.Drawing.Size(757,295);
			this.cniListView1.TabIndex=0;
			this.cniListView1.UseCompatibleStateImageBehavior=false;
			this.cniListView1.View=System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text="Bill ID";
			this.columnHeader1.Width=103;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text="Procedure Code";
			this.columnHeader3.Width=124;
			// 
			// button1
			// 
			this.button1.Anchor=((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left)));
			this.button1.BackColor=System.Drawing.Color.FromArgb(((int)(((byte)(0)))),((int)(((byte)(0)))),((int)(((byte)(192)))));
			this.button1.ForeColor=System.Drawing.Color.White;
			this.button1.Location=new System.Drawing.Point(109,313);
			this.button1.Name="button1";
			this.button1.Size=new System.Drawing.Size(128,23);
			this.button1.TabIndex=1;
			this.button1.Text="Import Checked";
			this.button1.UseVisualStyleBackColor=false;
			this.button1.Click+=new System.EventHandler(this.button1_Click);
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize=true;
			this.checkBox1.Location=new System.Drawing.Point(279,318);
			this.checkBox1.Name="checkBox1";
			this.checkBox1.Size=new System.Drawing.Size(71,17);
			this.checkBox1.TabIndex=2;
			this.checkBox1.Text="Check All";
			this.checkBox1.UseVisualStyleBackColor=true;
			this.checkBox1.CheckedChanged+=new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text="Description";
			this.columnHeader2.Width=274;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text="Category";
			this.columnHeader4.Width=167;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text="Fee";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled=true;
			this.comboBox1.Location=new System.Drawing.Point(528,314);
			this.comboBox1.Name="comboBox1";
			this.comboBox1.Size=new System.Drawing.Size(192,21);
			this.comboBox1.TabIndex=3;
			this.comboBox1.SelectedIndexChanged+=new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize=true;
			this.label1.Location=new System.Drawing.Point(427,318);
			this.label1.Name="label1";
			this.label1.Size=new System.Drawing.Size(95,13);
			this.label1.TabIndex=4;
			this.label1.Text="Category to Check";
			// 
			// billPage_selectBillCodes
			// 
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize=new System.Drawing.Size(781,341);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.cniListView1);
			this.ForeColor=System.Drawing.Color.Navy;
			this.Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name="billPage_selectBillCodes";
			this.Text="Select Billing Codes";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
