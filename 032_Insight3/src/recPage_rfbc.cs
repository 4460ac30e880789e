/*
 * Edits procedure records (RecForProc) in a Windows Forms window: each record has a name, bill
 * codes, diagnosis codes and categories, and each category is a list of (tab, field id) pairs
 * picked with a tab strip and a checkbox grid. Picking a record in comboBox1 runs displayProc,
 * which fills both code lists and the category grid, dataTable2, from current_rfbc. Add or Edit
 * Category opens groupBox1, where tabControl1_SelectedIndexChanged writes the checked fields of
 * the tab being left back into current_cat and then loads the fields of the new tab. Save Category
 * writes current_cat into current_rfbc.cats in memory, and only Save sends the record to admin. In
 * EyeCor mode the window edits the single record named "EyeCor", whose categories are lined up
 * with EyeCorHelp.eyecorhelps, and hides the controls for billing and for adding or removing
 * records and categories.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;
using normeto.libs;
using normeto.opti.utilities;


namespace Insight3
{
	/// <summary>
	/// Summary description for recPage_rfbc.
	/// </summary>
	public class recPage_rfbc : System.Windows.Forms.Form
	{
		private Button button1;
		private Button button10;
		private Button button11;
		private Button button12;
		private Button button2;
		private Button button3;
		private Button button4;
		private Button button5;
		private Button button6;
		private Button button7;
		private Button button8;
		private Button button9;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ComboBox comboBox1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Holds the categories taken by Copy Categories until the next button12 click pastes them
		/// into whatever record is current at that moment.
		/// </summary>
		private RFCat[] copyCats;
		private DataColumn dataColumn1;
		private DataColumn dataColumn2;
		private DataColumn dataColumn3;
		private DataColumn dataColumn4;
		private DataColumn dataColumn5;
		private DataColumn dataColumn6;
		private DataColumn dataColumn7;
		private DataGrid dataGrid1;
		private DataGrid dataGrid2;
		private DataGridBoolColumn dataGridBoolColumn1;
		private DataGridTableStyle dataGridTableStyle1;
		private DataGridTableStyle dataGridTableStyle2;
		private DataGridTextBoxColumn dataGridTextBoxColumn1;
		private DataGridTextBoxColumn dataGridTextBoxColumn2;
		private DataGridTextBoxColumnColor dataGridTextBoxColumn3;
		private DataGridTextBoxColumnColor dataGridTextBoxColumn4;
		private DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Data.DataTable dataTable1;
		private System.Data.DataTable dataTable2;
		private bool eyecor;
		private Field[] fields;
		private FieldPage[] fps;
		/// <summary>
		/// The category open in groupBox1; while it is null the tab handler does nothing.
		/// </summary>
		private RFCat current_cat;
		/// <summary>
		/// Index of the tab whose fields are loaded in dataTable1; -1 means the rows belong to no
		/// tab, so the tab handler writes no checkboxes back into current_cat.
		/// </summary>
		private int current_index;
		private RecForProc current_rfbc;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label5;
		private Label label6;
		private Label label7;
		private Label label8;
		private NORMETOListView listView1;
		private NORMETOListView listView2;
		private NORMETOAdmin admin;
		private RecTabPage[] names;
		private TabControl tabControl1;
		private TextBox textBox1;
		private TextBox textBox2;
		/// <summary>
		/// Position in current_rfbc.cats of the category being edited, or -1 when button8 must
		/// append a new one.
		/// </summary>
		private int which_cat;
		/// <summary>
		/// Opens in normal mode, with no EyeCor filtering.
		/// </summary>
		public recPage_rfbc(NORMETOAdmin _admin, Field[] _fields, FieldPage[] _fps, RecTabPage[] _rtp)  : this(_admin, _fields, _fps, _rtp, false)        // pass default values 
		{
            
		}
		/// <summary>
		/// Passes no preloaded records, so they come from admin, and no handler to run on close.
		/// </summary>
		public recPage_rfbc(NORMETOAdmin _admin, Field[] _fields, FieldPage[] _fps, RecTabPage[] _rtp, bool _eyecor) : this(_admin, _fields, _fps, _rtp, _eyecor, null, null)
		{
		}
		public recPage_rfbc(NORMETOAdmin _admin, Field[] _fields, FieldPage[] _fps, RecTabPage[] _rtp, bool _eyecor, RecForProc[] rfp, EventHandler reloadRecForProc)
		{
			components = null;
			eyecor = _eyecor;
			admin = _admin;
			fields = _fields;
			fps = _fps;
			names = _rtp;
			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);
			if (reloadRecForProc != null)
			{
				// Lets the caller reload its own records once this window has closed.
				this.Closed += reloadRecForProc;
			}
			current_index = -1;
			// Turning off AllowNew removes the empty append row from both grids, so rows only come
			// from code and dataTable2 stays index-aligned with cats.
			dataTable1.DefaultView.AllowNew = false;
			dataTable2.DefaultView.AllowNew = false;
			for (int i = 0; i < names.Length; i++ )
			{
				// One tab per RecTabPage, in order, so tab index i matches names[i] and the page
				// numbers in fps.
				tabControl1.TabPages.Add(new TabPage(names[i].name));
			}
			// current_cat is still null at this point, so this call leaves dataTable1 unchanged.
			tabControl1_SelectedIndexChanged(null,null);
			if (rfp == null)
			{
				rfp = admin.getRecForProcs();
			}
			// Records are split by the exact name "EyeCor": EyeCor mode lists only those and
			// normal mode lists all others.
			for (int i = 0; i < rfp.Length; i++) 
			{
				if (eyecor) 
				{
					if (rfp[i].name.Equals("EyeCor")) 
					{
						comboBox1.Items.Add(rfp[i]);
					}
				} 
				else 
				{
					if (!rfp[i].name.Equals("EyeCor")) 
					{
						comboBox1.Items.Add(rfp[i]);
					}
				}
			}
			if (eyecor) 
			{
				if (comboBox1.Items.Count == 0) 
				{
					// With no saved EyeCor record, one is built with rfid 0 from a markup string:
					// numCat holds the help count, then cat0, cat1 and so on each wrap an "a"
					// element holding that help's name. Two helps give numCat 2, cat0 and cat1.
					StringBuilder builder = new StringBuilder();
					builder.Append(CNIcomponent.makexml((long)EyeCorHelp.eyecorhelps.Length, "numCat"));
					for (int i = 0; i < EyeCorHelp.eyecorhelps.Length; i++) 
					{
						builder.Append(CNIcomponent.makexml(CNIcomponent.makexml(EyeCorHelp.eyecorhelps[i].name, "a"), "cat" + i));
					}
					comboBox1.Items.Add(new RecForProc(0, "EyeCor", "", "", builder.ToString()));
				} 
				else 
				{
					RecForProc addedRfp = (RecForProc)comboBox1.Items[0];
					// Only the count is compared; when the counts match, the stored categories are
					// kept as they are even if their names differ from the helps.
					if (addedRfp.cats.Length != EyeCorHelp.eyecorhelps.Length) 
					{
						// need to add or remove a record
						ArrayList newCats = new ArrayList();
						for (int i = 0; i < EyeCorHelp.eyecorhelps.Length; i++) 
						{
							bool found = false;
							for (int j = 0; j < addedRfp.cats.Length; j++) 
							{
								// Spaces are ignored, and a category matches a help by its name or
								// its label; the first match is reused. The result follows the
								// order of eyecorhelps, a help with no match gets an empty
								// category with required 1, and stored categories that match no
								// help are dropped.
								if (EyeCorHelp.eyecorhelps[i].name.Replace(" ", "").Equals(addedRfp.cats[j].name.Replace(" ", "")) ||
									EyeCorHelp.eyecorhelps[i].label.Replace(" ", "").Equals(addedRfp.cats[j].name.Replace(" ", ""))) 
								{
									found = true;
									newCats.Add(addedRfp.cats[j]);
									break;
								}
							}
							if (!found) 
							{
								newCats.Add(new RFCat(EyeCorHelp.eyecorhelps[i].name, new Pair[0], 1));
							}
						}
						addedRfp.cats = (RFCat[])newCats.ToArray(typeof(RFCat));
					}
				}
				// EyeCor mode hides record switching, billing and category add or remove, enlarges
				// the category box, and removes the Required column from the category grid.
				comboBox1.Visible = false;
				label1.Visible = false;
				button9.Visible = false;
                textBox2.ReadOnly = true;
				button11.Visible = false;
				groupBox3.Visible = false;
				groupBox2.Location = new Point(14, 68);
				groupBox2.Size = new Size(557, 512);
				button6.Visible = false;
				button5.Visible = false;
				label8.Text = "";
				dataGridTableStyle2.GridColumnStyles.Remove(dataGridTextBoxColumn5);
			} 
			tabControl1.DrawItem += new DrawItemEventHandler (DrawTopTabBox);
			if (comboBox1.Items.Count > 0) 
			{
				// Setting SelectedIndex fires comboBox1_SelectedIndexChanged, which displays the
				// first record.
				comboBox1.SelectedIndex = 0;
			} 
			else 
			{
				button1.Enabled = false;
				button2.Enabled = false;
				button3.Enabled = false;
				button4.Enabled = false;
				button5.Enabled = false;
				button6.Enabled = false;
				button7.Enabled = false;
				button8.Enabled = false;
				button10.Enabled = false;
				button11.Enabled = false;
			}
			dataGridTextBoxColumn3.set_Color(Color.LightBlue);
            dataGridTextBoxColumn4.set_Color(Color.LightBlue);
			// The window shows itself non-modally, so callers only need to construct it.
			this.Show();
		}
        private void button1_Click(object sender, EventArgs e)
        {
            // Hands listView1 to a schedPage_ma_bc window; whatever that list holds is read back
            // as bill codes on Save or Save Category.
            new schedPage_ma_bc(admin, listView1, null);
        }

        private void button10_Click(object sender, EventArgs e)
        {
            // Row i of dataTable2 is read as the Required value of cats[i]; this relies on
            // displayProc building the rows in cats order. A value that is not a number makes
            // int.Parse throw.
            current_rfbc.bill_codes = Rslip.getXMLforLV(listView1);
            current_rfbc.diag_codes = Rslip.getXMLforLV(listView2);
            current_rfbc.name = textBox2.Text;
            for (int i = 0; i < current_rfbc.cats.Length; i++)
            {
                int val = int.Parse(dataTable2.Rows[i][2].ToString());
                // Clamping: with 3 pairs, -2 becomes 0, 2 is stored, and 5 is ignored so the old
                // value stays.
                if (val < 0)
                {
                    val = 0;
                }
                if (val > current_rfbc.cats[i].pairs.Length)
                {
                    // do nothing
                }
                else
                {
                    current_rfbc.cats[i].required = val;
                }
            }
            admin.saveRecForProc(current_rfbc);
            int index = comboBox1.SelectedIndex;
            // Removing and reinserting at the same index refreshes the text the combo shows for
            // the record, and reselecting redisplays it through displayProc.
            comboBox1.Items.RemoveAt(index);
            comboBox1.Items.Insert(index, current_rfbc);
            comboBox1.SelectedIndex = index;
            label6.Text = "Saved";
        }
		private void button11_Click(object sender, EventArgs e)
		{
			if(current_rfbc != null)
			{
				int index = comboBox1.SelectedIndex;
				if(index != -1)
				{
				    // rfid 0 marks a record never saved, so it is only removed from the list; when
				    // admin's delete fails the item stays but the first record is still selected.
				    if (current_rfbc.rfid == 0 || admin.deleteRecForProc(current_rfbc))
				    {
					    comboBox1.Items.RemoveAt(index);
				    }
				    else
				    {
                        MessageBox.Show("Unable to Delete Record for Procedure", "Unable to Delete");
				    }
				    // set the current proc to the first one
				    if (comboBox1.Items.Count > 0) 
				    {
					    comboBox1.SelectedIndex = 0;
				    } 
				    else
				    {
					    displayProc(null);
				    }
                }
			}
		}
        private void button12_Click(object sender, EventArgs e)
        {
            if (current_rfbc == null)
            {
                return;
            }
            // The button's caption is the only record of whether a copy is pending.
            if (button12.Text.Equals("Copy Categories"))
            {
                button12.Text = "Paste Categories";
                int length = current_rfbc.cats.Length;
                copyCats = new RFCat[length];
                for (int x = 0; x < copyCats.Length; x++)
                {
                    copyCats[x] = current_rfbc.cats[x];
                }
            }
            else
            {
                button12.Text = "Copy Categories";
                // Pasting replaces the categories of the record current now, which can differ from
                // the one copied, and then redisplays it.
                current_rfbc.cats = copyCats;
                this.comboBox1_SelectedIndexChanged(null, null);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected and removed.
            if (listView1.SelectedIndices.Count > 0)
            {
                int index = (int)listView1.SelectedIndices[0];
                listView1.Items.RemoveAt(index);
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (listView2.SelectedIndices.Count > 0)
            {
                int index = (int)listView2.SelectedIndices[0];
                listView2.Items.RemoveAt(index);
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            new billPage_diag(admin, listView2, null);
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // CurrentRowIndex indexes cats directly because dataTable2 rows follow cats order.
            which_cat = dataGrid2.CurrentRowIndex;
            if (which_cat != -1)
            {
                current_cat = current_rfbc.cats[which_cat];
                int length = current_rfbc.cats.Length - 1;
                // Builds an array one shorter that skips the chosen index: removing index 1 from
                // four categories keeps old indices 0, 2 and 3.
                RFCat[] results = new RFCat[length];
                for (int i = 0; i < current_rfbc.cats.Length; i++)
                {
                    if (i < which_cat)
                    {
                        results[i] = current_rfbc.cats[i];
                    }
                    else if (i > which_cat)
                    {
                        results[i - 1] = current_rfbc.cats[i];
                    }
                }
                current_rfbc.cats = results;
                dataTable2.Rows.Clear();
                for (int i = 0; i < current_rfbc.cats.Length; i++)
                {
                    string[] results2 = new string[3];
                    results2[0] = current_rfbc.cats[i].name;
                    results2[1] = current_rfbc.cats[i].pairs.Length.ToString();
                    results2[2] = current_rfbc.cats[i].required.ToString();
                    dataTable2.Rows.Add(results2);
                }
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // current_index -1 stops the following tab call from writing the table's stale
            // checkboxes into the new category; it then only loads the current tab's fields
            // unticked.
            current_index = -1;
            which_cat = -1;
            // which_cat -1 tells button8 to append this category instead of replacing one.
            current_cat = new RFCat("Category", new Pair[0], 0);
            textBox1.Text = "Category";
            groupBox1.BringToFront();
            groupBox1.Visible = true;
            textBox1.Focus();
            this.tabControl1_SelectedIndexChanged(null, null);
        }

        private void button7_Click(object sender, EventArgs e)
        {
            which_cat = dataGrid2.CurrentRowIndex;
            if (which_cat != -1)
            {
                // Dropping the selection to -1 and then setting 0 makes the last change load tab 0
                // from the chosen category's pairs even when tab 0 was already selected; with
                // current_index at -1, nothing is written back into that category first.
                tabControl1.SelectedIndex = -1;
                this.current_cat = current_rfbc.cats[which_cat];
                this.textBox1.Text = this.current_cat.name;
                // In EyeCor mode category names are fixed, because they are matched against the
                // help names when the window opens.
                textBox1.ReadOnly = eyecor;
                groupBox1.BringToFront();
                groupBox1.Visible = true;
                textBox1.Focus();
                this.tabControl1_SelectedIndexChanged(null, null);
                tabControl1.SelectedIndex = 0;
            }
        }

        private void button8_Click(object sender, EventArgs e)
        {
            // Writes the current tab's checkboxes into current_cat before the category is stored.
            this.tabControl1_SelectedIndexChanged(null, null);
            current_cat.name = this.textBox1.Text;
            if (this.which_cat == -1)
            {
                // A new category starts by requiring every field it holds.
                current_cat.required = current_cat.pairs.Length;
                if (this.current_rfbc.cats.Length == 0)
                {
                    RFCat[] cats = new RFCat[1];
                    cats[0] = current_cat;
                    this.current_rfbc.cats = cats;
                }
                else
                {
                    ArrayList cats = new ArrayList();
                    for (int i = 0; i < this.current_rfbc.cats.Length; i++)
                    {
                        cats.Add(this.current_rfbc.cats[i]);
                    }
                    cats.Add(this.current_cat);
                    this.current_rfbc.cats = (RFCat[])cats.ToArray(typeof(RFCat));
                    cats = null;
                }
            }
            else
            {
                this.current_rfbc.cats[which_cat] = current_cat;
            }
            // The record is refreshed from the controls because the redisplay below rebuilds the
            // lists from the record, and without this step unsaved code and name edits would be
            // lost; nothing is persisted until Save.
            this.current_rfbc.bill_codes = Rslip.getXMLforLV(this.listView1);
            this.current_rfbc.diag_codes = Rslip.getXMLforLV(this.listView2);
            this.current_rfbc.name = this.textBox2.Text;
            this.groupBox1.Visible = false;
            this.comboBox1_SelectedIndexChanged(null, null);
        }

        private void button9_Click(object sender, EventArgs e)
        {
            this.button1.Enabled = true;
            this.button2.Enabled = true;
            this.button3.Enabled = true;
            this.button4.Enabled = true;
            this.button5.Enabled = true;
            this.button6.Enabled = true;
            this.button7.Enabled = true;
            this.button8.Enabled = true;
            this.button10.Enabled = true;
            this.button11.Enabled = true;
            label6.Text = "Created New";
            groupBox1.Enabled = true;
            // rfid 0 marks the record as unsaved; selecting it runs displayProc.
            RecForProc rfp = new RecForProc(0, "NEW PROCEDURE", "", "", "");
            this.comboBox1.Items.Add(rfp);
            this.comboBox1.SelectedItem = rfp;
            this.textBox2.Focus();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Anything that is not a RecForProc, including no selection, shows the empty state.
            if (comboBox1.SelectedItem is RecForProc)
            {
                RecForProc rfp = (RecForProc)comboBox1.SelectedItem;
                this.displayProc(rfp);
            }
            else
            {
                displayProc(null);
            }
        }

        private void dataTable1_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Keeps the Suggested (2) and Required (3) columns of a row from both being "TRUE":
            // setting one clears the other. The handler detaches from RowChanging while it writes,
            // so its own write does not call it again.
            int index = this.dataGrid1.CurrentCell.ColumnNumber;
            if (object.Equals("TRUE", e.Row[index]))
            {
                this.dataTable1.RowChanging -= new DataRowChangeEventHandler(this.dataTable1_RowChanged);
                if (index == 2)
                {
                    if (object.Equals("TRUE", e.Row[3]))
                    {
                        e.Row[3] = "FALSE";
                    }
                }
                else if ((index == 3) && object.Equals("TRUE", e.Row[2]))
                {
                    e.Row[2] = "FALSE";
                }
                this.dataTable1.RowChanging += new DataRowChangeEventHandler(this.dataTable1_RowChanged);
            }
        }

        private void displayProc(RecForProc rfp)
        {
            label6.Text = "";
            // Becomes the record that every button and the tab handler act on.
            current_rfbc = rfp;
            if (rfp == null)
            {
                button1.Enabled = false;
                button2.Enabled = false;
                button3.Enabled = false;
                button4.Enabled = false;
                button5.Enabled = false;
                button6.Enabled = false;
                button7.Enabled = false;
                button8.Enabled = false;
                button10.Enabled = false;
                button11.Enabled = false;
                textBox2.Text = "";
            }
            else
            {
                textBox2.Text = rfp.name;
            }
            // Repaints the tabs, since their colors depend on the current record.
            this.tabControl1.Invalidate();
            listView1.Items.Clear();
            listView2.Items.Clear();
            dataTable2.Rows.Clear();
            if (!eyecor)
            {
                button11.Visible = current_rfbc != null;
            }
            if (current_rfbc != null)
            {
                // Rslip.getVals returns one string array per code, and each array becomes a row
                // with subitems.
                string[][] vals = Rslip.getVals(current_rfbc.bill_codes);
                for (int i = 0; i < vals.Length; i++)
                {
                    this.listView1.Items.Add(new ListViewItem(vals[i]));
                }
                string[][] diags = Rslip.getVals(current_rfbc.diag_codes);
                for (int i = 0; i < diags.Length; i++)
                {
                    this.listView2.Items.Add(new ListViewItem(diags[i]));
                }
                // Rows are added in cats order; Save, Remove Category and Edit Category rely on
                // row i meaning cats[i].
                for (int i = 0; i < current_rfbc.cats.Length; i++)
                {
                    string[] results = new string[3];
                    results[0] = current_rfbc.cats[i].name;
                    results[1] = current_rfbc.cats[i].pairs.Length.ToString();
                    results[2] = current_rfbc.cats[i].required.ToString();
                    dataTable2.Rows.Add(results);
                }
            }
        }
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void DrawTopTabBox(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			Color color4 = System.Drawing.Color.Empty;
			// Status 1 uses the suggested color, 2 the required color, and anything else leaves
			// the tab unfilled unless it is selected, which gets yellow.
			switch (this.getTabStatus(e.Index))
			{
				case 1: // suggested tab
					color4 = RecForProc.suggestedColor;
					break;
				case 2: // required tab
					color4 = RecForProc.requiredColor;
					break;
			}
			if (!color4.Equals(Color.Empty))
			{
				e.Graphics.FillRectangle(new SolidBrush(color4), e.Bounds);
			}
			else if (color4.Equals(Color.Empty) && e.Index == tabControl1.SelectedIndex)
			{
				e.Graphics.FillRectangle(Brushes.Yellow, e.Bounds);
			}
            TabPage page = tabControl1.TabPages[e.Index];
			string name = page.Text;
			StringFormat format8 = new StringFormat();
			format8.Alignment = System.Drawing.StringAlignment.Center;
            e.Graphics.DrawString(name, new Font("Arial", 8f, FontStyle.Bold, GraphicsUnit.Point, 0), new SolidBrush(Color.Black), (float)(e.Bounds.X + (e.Bounds.Width / 2)), (float)e.Bounds.Y, format8);
            // A second line, "today", is drawn 11 points lower in blue for tabs whose RecTabPage
            // has show_old false.
            if (!names[e.Index].show_old)
            {
                e.Graphics.DrawString("today", new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0), new SolidBrush(Color.Blue), (float)(e.Bounds.X + (e.Bounds.Width / 2)), (float)(e.Bounds.Y + 11), format8);
            }
        }
		private RFCat getCat()
		{
			Pair[] pairs = null;
			return new RFCat(textBox1.Text, pairs, pairs.Length);
		}

		private Field getField(int fid)
		{
			// Linear search that returns the first field with a matching fid, or null if there is
			// none.
			for (int i = 0; i < fields.Length; i++)
			{
				if (fields[i].fid == fid)
				{
					return fields[i];
				}
			}
			return null;
		}

		private int getTabStatus(int tab)
		{
			// Both branches return 0 as written, so DrawTopTabBox only uses the yellow highlight
			// for the selected tab.
			if (current_rfbc == null)
			{
				return 0;
			}
			return 0;
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(recPage_rfbc));
            this.comboBox1 = new ComboBox();
            this.label1 = new Label();
            this.listView1 = new NORMETOListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.label2 = new Label();
            this.label3 = new Label();
            this.listView2 = new NORMETOListView();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.button4 = new Button();
            this.tabControl1 = new TabControl();
            this.dataGrid1 = new DataGrid();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataGridTableStyle1 = new DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new DataGridTextBoxColumn();
            this.dataGridBoolColumn1 = new DataGridBoolColumn();
            this.dataGrid2 = new DataGrid();
            this.dataTable2 = new System.Data.DataTable();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataGridTableStyle2 = new DataGridTableStyle();
            this.dataGridTextBoxColumn3 = new DataGridTextBoxColumnColor();
            this.dataGridTextBoxColumn4 = new DataGridTextBoxColumnColor();
            this.dataGridTextBoxColumn5 = new DataGridTextBoxColumn();
            this.groupBox1 = new GroupBox();
            this.button8 = new Button();
            this.label5 = new Label();
            this.textBox1 = new TextBox();
            this.button5 = new Button();
            this.button6 = new Button();
            this.button7 = new Button();
            this.button9 = new Button();
            this.button10 = new Button();
            this.label6 = new Label();
            this.textBox2 = new TextBox();
            this.label7 = new Label();
            this.button11 = new Button();
            this.label8 = new Label();
            this.groupBox2 = new GroupBox();
            this.button12 = new Button();
            this.groupBox3 = new GroupBox();
            this.dataGrid1.BeginInit();
            this.dataTable1.BeginInit();
            this.dataGrid2.BeginInit();
            this.dataTable2.BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            base.SuspendLayout();
            //
            // comboBox1
            //
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new System.Drawing.Point(72, 8);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(128, 21);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Procedure";
            //
            // listView1
            //
            this.listView1.AllowRowDelete = false;
            this.listView1.AllowRowReorder = false;
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
            this.listView1.DragLineColor = System.Drawing.Color.Black;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(82, 17);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(440, 80);
            this.listView1.TabIndex = 2;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "Bill Code";
            this.columnHeader1.Width = 73;
            //
            // columnHeader2
            //
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 344;
            //
            // label2
            //
            this.label2.Location = new System.Drawing.Point(18, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 3;
            this.label2.Text = "Bill Codes";
            //
            // label3
            //
            this.label3.Location = new System.Drawing.Point(18, 137);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 23);
            this.label3.TabIndex = 4;
            this.label3.Text = "Diag Codes";
            //
            // listView2
            //
            this.listView2.AllowRowDelete = false;
            this.listView2.AllowRowReorder = false;
            this.listView2.Columns.AddRange(new ColumnHeader[] { this.columnHeader3, this.columnHeader4 });
            this.listView2.DragLineColor = System.Drawing.Color.Black;
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView2.Location = new System.Drawing.Point(82, 129);
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(440, 80);
            this.listView2.TabIndex = 5;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = View.Details;
            //
            // columnHeader3
            //
            this.columnHeader3.Text = "Diag Code";
            this.columnHeader3.Width = 73;
            //
            // columnHeader4
            //
            this.columnHeader4.Text = "Description";
            this.columnHeader4.Width = 344;
            //
            // button1
            //
            this.button1.Location = new System.Drawing.Point(82, 97);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(96, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "Add Billing Code";
            this.button1.Click += new EventHandler(this.button1_Click);
            //
            // button2
            //
            this.button2.Location = new System.Drawing.Point(186, 97);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(120, 23);
            this.button2.TabIndex = 7;
            this.button2.Text = "Remove Billing Code";
            this.button2.Click += new EventHandler(this.button2_Click);
            //
            // button3
            //
            this.button3.Location = new System.Drawing.Point(210, 209);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(144, 23);
            this.button3.TabIndex = 9;
            this.button3.Text = "Remove Diagnosis Code";
            this.button3.Click += new EventHandler(this.button3_Click);
            //
            // button4
            //
            this.button4.Location = new System.Drawing.Point(82, 209);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(120, 23);
            this.button4.TabIndex = 8;
            this.button4.Text = "Add Diagnosis Code";
            this.button4.Click += new EventHandler(this.button4_Click);
            //
            // tabControl1
            //
            this.tabControl1.Appearance = TabAppearance.Buttons;
            this.tabControl1.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.tabControl1.ItemSize = new System.Drawing.Size(100, 30);
            this.tabControl1.Location = new System.Drawing.Point(16, 48);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(552, 38);
            this.tabControl1.TabIndex = 10;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            //
            // dataGrid1
            //
            this.dataGrid1.BackgroundColor = SystemColors.Control;
            this.dataGrid1.BorderStyle = BorderStyle.None;
            this.dataGrid1.CaptionBackColor = SystemColors.Control;
            this.dataGrid1.CaptionVisible = false;
            this.dataGrid1.DataMember = "";
            this.dataGrid1.DataSource = this.dataTable1;
            this.dataGrid1.GridLineColor = System.Drawing.Color.Black;
            this.dataGrid1.HeaderBackColor = System.Drawing.Color.FromArgb(0x80, 0x80, 0xff);
            this.dataGrid1.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dataGrid1.HeaderForeColor = SystemColors.ControlText;
            this.dataGrid1.Location = new System.Drawing.Point(16, 90);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.ParentRowsVisible = false;
            this.dataGrid1.PreferredColumnWidth = 100;
            this.dataGrid1.RowHeadersVisible = false;
            this.dataGrid1.RowHeaderWidth = 40;
            this.dataGrid1.Size = new System.Drawing.Size(494, 0x199);
            this.dataGrid1.TabIndex = 12;
            this.dataGrid1.TableStyles.AddRange(new DataGridTableStyle[] { this.dataGridTableStyle1 });
            //
            // dataTable1
            //
            this.dataTable1.Columns.AddRange(new DataColumn[] { this.dataColumn1, this.dataColumn2, this.dataColumn3, this.dataColumn4 });
            //
            // dataColumn1
            //
            this.dataColumn1.ColumnName = "Field ID";
            //
            // dataColumn2
            //
            this.dataColumn2.ColumnName = "Name";
            //
            // dataColumn3
            //
            this.dataColumn3.AllowDBNull = false;
            this.dataColumn3.ColumnName = "Suggested";
            this.dataColumn3.DataType = typeof(object);
            //
            // dataColumn4
            //
            this.dataColumn4.AllowDBNull = false;
            this.dataColumn4.ColumnName = "Required";
            this.dataColumn4.DataType = typeof(object);
            //
            // dataGridTableStyle1
            //
            this.dataGridTableStyle1.DataGrid = this.dataGrid1;
            this.dataGridTableStyle1.GridColumnStyles.AddRange(new DataGridColumnStyle[] { this.dataGridTextBoxColumn1, this.dataGridTextBoxColumn2, this.dataGridBoolColumn1 });
            this.dataGridTableStyle1.HeaderBackColor = System.Drawing.Color.FromArgb(0x80, 0x80, 0xff);
            this.dataGridTableStyle1.HeaderForeColor = SystemColors.ControlText;
            this.dataGridTableStyle1.RowHeadersVisible = false;
            this.dataGridTableStyle1.RowHeaderWidth = 40;
            //
            // dataGridTextBoxColumn1
            //
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            this.dataGridTextBoxColumn1.HeaderText = "Field ID";
            this.dataGridTextBoxColumn1.MappingName = "Field ID";
            this.dataGridTextBoxColumn1.ReadOnly = true;
            this.dataGridTextBoxColumn1.Width = 75;
            //
            // dataGridTextBoxColumn2
            //
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            this.dataGridTextBoxColumn2.HeaderText = "Name";
            this.dataGridTextBoxColumn2.MappingName = "Name";
            this.dataGridTextBoxColumn2.ReadOnly = true;
            this.dataGridTextBoxColumn2.Width = 200;
            //
            // dataGridBoolColumn1
            //
            this.dataGridBoolColumn1.AllowNull = false;
            this.dataGridBoolColumn1.FalseValue = "FALSE";
            this.dataGridBoolColumn1.HeaderText = "Include within Category";
            this.dataGridBoolColumn1.MappingName = "Required";
            this.dataGridBoolColumn1.NullValue = "";
            this.dataGridBoolColumn1.TrueValue = "TRUE";
            this.dataGridBoolColumn1.Width = 200;
            //
            // dataGrid2
            //
            this.dataGrid2.AllowSorting = false;
            this.dataGrid2.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left));
            this.dataGrid2.BackgroundColor = SystemColors.Control;
            this.dataGrid2.CaptionBackColor = SystemColors.Control;
            this.dataGrid2.CaptionVisible = false;
            this.dataGrid2.DataMember = "";
            this.dataGrid2.DataSource = this.dataTable2;
            this.dataGrid2.GridLineColor = System.Drawing.Color.Black;
            this.dataGrid2.HeaderBackColor = System.Drawing.Color.FromArgb(0x80, 0x80, 0xff);
            this.dataGrid2.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dataGrid2.HeaderForeColor = SystemColors.ControlText;
            this.dataGrid2.Location = new System.Drawing.Point(12, 19);
            this.dataGrid2.Name = "dataGrid2";
            this.dataGrid2.ParentRowsVisible = false;
            this.dataGrid2.PreferredColumnWidth = 100;
            this.dataGrid2.RowHeadersVisible = false;
            this.dataGrid2.RowHeaderWidth = 40;
            this.dataGrid2.Size = new System.Drawing.Size(488, 0xe0);
            this.dataGrid2.TabIndex = 18;
            this.dataGrid2.TableStyles.AddRange(new DataGridTableStyle[] { this.dataGridTableStyle2 });
            //
            // dataTable2
            //
            this.dataTable2.Columns.AddRange(new DataColumn[] { this.dataColumn5, this.dataColumn6, this.dataColumn7 });
            //
            // dataColumn5
            //
            this.dataColumn5.ColumnName = "Name";
            this.dataColumn5.ReadOnly = true;
            //
            // dataColumn6
            //
            this.dataColumn6.ColumnName = "Total";
            this.dataColumn6.ReadOnly = true;
            //
            // dataColumn7
            //
            this.dataColumn7.ColumnName = "Required";

            //
            // dataGridTableStyle2
            //
            this.dataGridTableStyle2.DataGrid = this.dataGrid2;
            this.dataGridTableStyle2.GridColumnStyles.AddRange(new DataGridColumnStyle[] { this.dataGridTextBoxColumn3, this.dataGridTextBoxColumn4, this.dataGridTextBoxColumn5 });
            this.dataGridTableStyle2.GridLineColor = System.Drawing.Color.Black;
            this.dataGridTableStyle2.HeaderBackColor = System.Drawing.Color.FromArgb(0x80, 0x80, 0xff);
            this.dataGridTableStyle2.HeaderFont = new System.Drawing.Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dataGridTableStyle2.HeaderForeColor = SystemColors.ControlText;
            this.dataGridTableStyle2.RowHeadersVisible = false;
            this.dataGridTableStyle2.RowHeaderWidth = 40;
            //
            // dataGridTextBoxColumn3
            //
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            this.dataGridTextBoxColumn3.HeaderText = "Name";
            this.dataGridTextBoxColumn3.MappingName = "Name";
            this.dataGridTextBoxColumn3.ReadOnly = true;
            this.dataGridTextBoxColumn3.Width = 300;
            //
            // dataGridTextBoxColumn4
            //
            this.dataGridTextBoxColumn4.Format = "";
            this.dataGridTextBoxColumn4.FormatInfo = null;
            this.dataGridTextBoxColumn4.HeaderText = "Total";
            this.dataGridTextBoxColumn4.MappingName = "Total";
            this.dataGridTextBoxColumn4.ReadOnly = true;
            this.dataGridTextBoxColumn4.Width = 75;
            //
            // dataGridTextBoxColumn5
            //
            this.dataGridTextBoxColumn5.Format = "";
            this.dataGridTextBoxColumn5.FormatInfo = null;
            this.dataGridTextBoxColumn5.HeaderText = "Required";
            this.dataGridTextBoxColumn5.MappingName = "Required";
            this.dataGridTextBoxColumn5.Width = 75;
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.button8);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.tabControl1);
            this.groupBox1.Controls.Add(this.dataGrid1);
            this.groupBox1.Location = new System.Drawing.Point(8, 59);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(576, 528);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Visible = false;
            //
            // button8
            //
            this.button8.BackColor = System.Drawing.Color.Navy;
            this.button8.ForeColor = System.Drawing.Color.White;
            this.button8.Location = new System.Drawing.Point(208, 498);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(96, 23);
            this.button8.TabIndex = 15;
            this.button8.Text = "Save Category";
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Click += new EventHandler(this.button8_Click);
            //
            // label5
            //
            this.label5.Location = new System.Drawing.Point(24, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0x60, 0x10);
            this.label5.TabIndex = 14;
            this.label5.Text = "Category Name:";
            //
            // textBox1
            //
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBox1.Location = new System.Drawing.Point(120, 16);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(304, 26);
            this.textBox1.TabIndex = 13;
            //
            // button5
            //
            this.button5.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            this.button5.Location = new System.Drawing.Point(273, 249);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(104, 23);
            this.button5.TabIndex = 17;
            this.button5.Text = "Remove Category";
            this.button5.Click += new EventHandler(this.button5_Click);
            //
            // button6
            //
            this.button6.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            this.button6.Location = new System.Drawing.Point(43, 249);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(88, 23);
            this.button6.TabIndex = 16;
            this.button6.Text = "Add Category";
            this.button6.Click += new EventHandler(this.button6_Click);
            //
            // button7
            //
            this.button7.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            this.button7.Location = new System.Drawing.Point(151, 249);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(104, 23);
            this.button7.TabIndex = 19;
            this.button7.Text = "Edit Category";
            this.button7.Click += new EventHandler(this.button7_Click);
            //
            // button9
            //
            this.button9.Location = new System.Drawing.Point(216, 8);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(80, 23);
            this.button9.TabIndex = 20;
            this.button9.Text = "New RFP";
            this.button9.Click += new EventHandler(this.button9_Click);
            //
            // button10
            //
            this.button10.Location = new System.Drawing.Point(298, 8);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(68, 23);
            this.button10.TabIndex = 21;
            this.button10.Text = "Save";
            this.button10.Click += new EventHandler(this.button10_Click);
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.ForeColor = Color.Blue;
            this.label6.Location = new System.Drawing.Point(372, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(0, 13);
            this.label6.TabIndex = 22;
            //
            // textBox2
            //
            this.textBox2.Location = new System.Drawing.Point(72, 35);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(112, 20);
            this.textBox2.TabIndex = 23;
            this.textBox2.TextChanged += new EventHandler(this.textBox2_TextChanged);
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 35);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(0x26, 13);
            this.label7.TabIndex = 24;
            this.label7.Text = "Name:";
            //
            // button11
            //
            this.button11.Location = new System.Drawing.Point(216, 39);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(80, 23);
            this.button11.TabIndex = 25;
            this.button11.Text = "Delete RFP";
			this.button11.Visible = false;					
            this.button11.Click += new EventHandler(this.button11_Click);
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label8.ForeColor = System.Drawing.Color.Red;
            this.label8.Location = new System.Drawing.Point(0x4c, 0x257);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(0x18c, 0x10);
            this.label8.TabIndex = 26;
            this.label8.Text = "Records page must be closed before changes can be displayed.";
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.button12);
            this.groupBox2.Controls.Add(this.dataGrid2);
            this.groupBox2.Controls.Add(this.button6);
            this.groupBox2.Controls.Add(this.button5);
            this.groupBox2.Controls.Add(this.button7);
            this.groupBox2.Location = new System.Drawing.Point(14, 0x12e);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(0x22d, 0x116);
            this.groupBox2.TabIndex = 0x10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Categories";
            //
            // button12
            //
            this.button12.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            this.button12.BackColor = System.Drawing.Color.FromArgb(0xc0, 0xc0, 0xff);
            this.button12.Location = new System.Drawing.Point(432, 249);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(119, 23);
            this.button12.TabIndex = 27;
            this.button12.Text = "Copy Categories";
            this.button12.UseVisualStyleBackColor = false;
            this.button12.Click += new EventHandler(this.button12_Click);
            //
            // groupBox3
            //
            this.groupBox3.Controls.Add(this.listView1);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.listView2);
            this.groupBox3.Controls.Add(this.button1);
            this.groupBox3.Controls.Add(this.button2);
            this.groupBox3.Controls.Add(this.button4);
            this.groupBox3.Controls.Add(this.button3);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(14, 0x43);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(0x22d, 0xec);
            this.groupBox3.TabIndex = 0x11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Billing Info";
            //
            // recPage_rfbc
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(0x250, 0x284);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "recPage_rfbc";
            this.Text = "Records for Procedure ";
            this.dataGrid1.EndInit();
            this.dataTable1.EndInit();
            this.dataGrid2.EndInit();
            this.dataTable2.EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();

		}

		private void setDTValues()
		{
			DataRow row;
			// Resets both checkbox columns of every loaded row to "FALSE".
			for (int i = 0; i < dataTable1.Rows.Count; i++)
			{
				row = dataTable1.Rows[i];
				row[2] = "FALSE";
				row[3] = "FALSE";
			}
			if (current_rfbc != null) 
			{
			}
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (current_cat != null)
			{
				// First phase: store the checkboxes of the tab being left, but only when the table
				// belongs to a real tab.
				if (current_index != -1)
				{
					ArrayList newpairs = new ArrayList();
					for (int i = 0; i < current_cat.pairs.Length; i++)
					{
						// Pairs from other tabs are kept, and pairs whose tab no longer exists are
						// dropped. With 3 tabs, pairs (0,5), (1,7) and (9,2), and only fid 8
						// checked when leaving tab 1, the result is (0,5) and (1,8).
						if (current_cat.pairs[i].tab != current_index)
						{
							if (current_cat.pairs[i].tab < tabControl1.TabCount)
							{
								// we only want it if the tabs still exist
								newpairs.Add(current_cat.pairs[i]);
							}
						}
					}
					string data = "TRUE";
					DataRow row;
					int fid;
					for (int i = 0; i < dataTable1.Rows.Count; i++)
					{
						row = dataTable1.Rows[i];
						if (object.Equals(data, row[3]))
						{
							// Cells hold strings because rows are added from string arrays.
							fid = int.Parse((string)row[0]);
							newpairs.Add(new Pair(current_index, fid));
						}
					}
					if (newpairs.Count == 0)
					{
						current_cat.pairs = new Pair[0];
					}
					else
					{
						current_cat.pairs = (Pair[])newpairs.ToArray(typeof(Pair));
					}
					newpairs.Clear();
					tabControl1.Invalidate();
				}
                // Second phase: load the fields of the newly selected tab; a selection of -1
                // matches no page and leaves the table empty.
                dataTable1.Rows.Clear();
				current_index = tabControl1.SelectedIndex;
				Field field;
				for (int i = 0; i < fps.Length; i++)
				{
					if (fps[i].page == current_index)
					{
						field = getField(fps[i].fid);
						if (field != null && 
							field.type != Field.FieldType.label) // don't include labels as an option
						{
							// Suggested is filled with "FALSE" but has no column style in
							// dataGrid1, so only Required appears, as the "Include within
							// Category" checkbox.
							string[] results = new string[4];
							results[0] = field.fid.ToString();
							results[1] = field.text;
							results[2] = "FALSE";
							results[3] = "FALSE";
							dataTable1.Rows.Add(results);
						}
					}
				}
				string fidText;
				// Ticks the first row whose Field ID text equals the pair's fid for every pair on
				// this tab.
				for (int i = 0; i < current_cat.pairs.Length; i++)
				{
					if (current_cat.pairs[i].tab == current_index)
					{
						fidText = current_cat.pairs[i].fid.ToString();
						for (int j = 0; j < dataTable1.Rows.Count; j++)
						{
							if (object.Equals(fidText, dataTable1.Rows[j][0]))
							{
								dataTable1.Rows[j][3] = "TRUE";
								break;
							}
						}
					}
				}

				dataGrid1.Invalidate();
			}
		}

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            // "EyeCor" is reserved for EyeCor mode, which selects records by that exact name;
            // setting the text fires this handler again, but "EyeCor2" does not match, so it stops
            // there.
            if (!eyecor && textBox2.Text.Equals("EyeCor"))
            {
                textBox2.Text = "EyeCor2";
            }
        }
    }
}
