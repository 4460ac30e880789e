/*
 * Extends a shared grid base with behaviour for three layouts: contact lens grids (cltype1 and
 * cltype2), iop grids and custom grids. getGridType chooses the layout from an integer in the XML
 * of the first tagged button column. Contact lens grids take button captions from a catalog code
 * in that XML, lock most cells unless a row's first cell reads "X", and receive product data
 * through setCLProduct. Iop grids recompute the corrected pressure from the corneal thickness
 * table whenever a pressure or thickness cell changes, pass CD cell values through the linkcd
 * delegate, and graph readings by date or time. Combo box cells can take a value typed through an
 * "Other" choice, or a value from the bound table that was not in their list.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using normeto.opti.utilities;
using normeto.opti.allscript;
using normeto.libs;

namespace normeto.libs
{
    public class CLGridField : GridField
    {
		/// <summary>
		/// The numeric values are custom -1, cltype1 0, cltype2 1 and iop 2; getGridType casts the
		/// integer under key "c" to this type.
		/// </summary>
		public enum gridType
		{
			custom=-1,cltype1,cltype2,iop
		}
        /// <summary>
        /// Each pair is a corneal thickness threshold in microns and a correction added to the
        /// pressure, sorted by rising threshold. calcPachy uses the first pair whose threshold
        /// exceeds the measured thickness, and the EQN button prints the whole table. Example: a
        /// thickness of 500 first falls below 505, which gives +3.
        /// </summary>
        private int[][] cornealrange = 
        new int[][]{
        new int[]{445,7},
        new int[]{455,6},
        new int[]{475,5},
        new int[]{495,4},
        new int[]{505,3},
        new int[]{515,2},
        new int[]{525,1},
        new int[]{545,0},
        new int[]{555,-1},
        new int[]{575,-2},
        new int[]{585,-3},
        new int[]{595,-4},
        new int[]{615,-5},
        new int[]{625,-6},
        new int[]{645,-7}};

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Passes the cell click handler on to the base grid.
        /// </summary>
        public CLGridField(DataGridViewCellEventHandler _buttonEH)
            : base(_buttonEH)
        {
        }

        public override void removeRow(int row)
        {
            base.removeRow(row);
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            // When the newest row's first cell is empty and column 0 is a button column, this
            // gives the button a caption. Contact lens grids use the catalog name from column 0's
            // XML; other grids use the column's own name.
            if (this.Rows.Count > 0 && this.Rows[this.Rows.Count - 1].Cells.Count > 0 &&
                this.Rows[this.Rows.Count - 1].Cells[0].Value == null && this.Columns[0] is DataGridViewButtonColumn)
                if(this.isContactLensGrid()) 
                    this.Rows[this.Rows.Count - 1].Cells[0].Value = getCatalog(((serialDataGridViewColumn)this.Columns[0].Tag).Data).ToString();
                else this.Rows[this.Rows.Count - 1].Cells[0].Value = this.Columns[0].Name;
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            try
            {
                // Only the combo box "value is not valid" error is handled, matched by its exact
                // message text. It occurs when the bound table holds a value that is missing from
                // the cell's Items.
                if(string.Equals("DataGridViewComboBoxCell value is not valid.",e.Exception.Message.ToString()))
                {
                    string colname=this.Columns[e.ColumnIndex].Name;
                    // The table field is the column's DataPropertyName, or the grid column name
                    // when that is empty.
                    string DataField=this.Columns[colname].DataPropertyName;
                    if(string.IsNullOrEmpty(DataField)) DataField=colname;
                    // Adds the table's value to this cell's Items and displays it, so the row
                    // shows the stored value instead of raising the error again. The Contains
                    // check keeps duplicates out.
                    if(!((DataGridViewComboBoxCell)this.Rows[e.RowIndex].Cells[colname]).Items.Contains(this.myTable.Rows[e.RowIndex][DataField]))
                    {
                        ((DataGridViewComboBoxCell)this.Rows[e.RowIndex].Cells[colname]).Items.Add(this.myTable.Rows[e.RowIndex][DataField]);
                        ((DataGridViewComboBoxCell)this.Rows[e.RowIndex].Cells[colname]).Value=this.myTable.Rows[e.RowIndex][DataField].ToString();
                    }
                }
            }
            catch(Exception ex)
            {
                // Any other data error, and any failure here, ends in this method.
                // base.OnDataError is not called, so the grid's default error dialog never
                // appears.
                Console.WriteLine("CLGridField:OnDataError:Exception:"+ex.Message);
            }
        }

        public CLGridField() : base()
        {
        }

        public CLGridField(bool initializeComponent) : base (initializeComponent)
        {
        }

        /// <summary>
        /// True only for cltype1 and cltype2; custom and iop grids return false.
        /// </summary>
        public bool isContactLensGrid()
        {
            gridType gt=getGridType();
            return gt==gridType.cltype1||gt==gridType.cltype2;
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            if (this.Columns[this.CurrentCell.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                if (e.Control is ComboBox)
                {        
                    ComboBox cb = e.Control as ComboBox;
                    // The grid reuses one editing control across cells, so removing the handler
                    // before adding it keeps otherSelected subscribed only once.
                    cb.SelectedIndexChanged -= otherSelected; //Don't add twice to subscribe.  
                    cb.SelectedIndexChanged += otherSelected;
                }
            }
        }

        private void otherSelected(object sender, EventArgs e)
        {
            // when the user chooses other, allow them to enter value in ComboBox text box
            if(sender!=null&&sender is ComboBox)
            { 
                // Matches "other" in any letter case by lowering the selected text first.
                if (((ComboBox)sender).SelectedItem!=null&&string.Equals(((ComboBox)sender).SelectedItem.ToString().ToLower(), "other"))
                {
                    // The rest runs only when the dialog returns OK; the dialog is closed either
                    // way.
                    admin_pu ap = admin_pu.find_admin_pu(null, "Please Enter Other Value", "Enter Other Value:"
                    , false, null, false, true, "", true);
                    if (ap.DialogResult == DialogResult.OK)
                    {
                        // The typed text becomes a new item in the combo box and is selected.
                        string val=ap.textBox1.Text;
                        ((ComboBox)sender).Items.Add(val);
                        ((ComboBox)sender).SelectedItem = val;
                        ((ComboBox)sender).Text = val;
                        this.CurrentCell.Value = val;
                        // Writing the cell and then ending the current edit on myTable's binding
                        // manager commits the typed value to the bound row.
                        this.BindingContext[myTable,this.DataMember].EndCurrentEdit();
                    }
                    ap.Close();
                }
            }
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            // Edits in contact lens grids are cancelled except in column 0, in the Notes column,
            // or in a row other than the last whose first cell reads "X".
            if(this.isContactLensGrid())
                if(e.ColumnIndex<Columns.Count&&e.ColumnIndex>0&& Columns[e.ColumnIndex].Name != "Notes"
                    &&!(e.RowIndex!=Rows.Count-1&&Rows[e.RowIndex].Cells[0].Value!=null&&
                        Rows[e.RowIndex].Cells[0].Value.ToString().Equals("X")))
                {   e.Cancel=true; return; }
            // Grids of other types, and cells that may be edited, go through the base editing
            // logic.
            base.OnCellBeginEdit(e);
        }

        public static searchEventArgs.eyeType getEye(string xml)
        {
            // Reads key "b" from the column XML. A missing value or "OD" gives OD, "OS" gives OS,
            // and any other text gives BOTH.
            string eye= CNIcomponent.getStrFromXML(xml,"b");
            if(eye==null||eye.Equals("OD")) return searchEventArgs.eyeType.OD;
            else if(eye.Equals("OS")) return searchEventArgs.eyeType.OS;
            else return searchEventArgs.eyeType.BOTH;
        }
        /// <summary>
        /// Fills current_row from a product. The eye read from column 0's XML prefixes three of the
        /// column names, so for OD the manufacturer goes to "OD Manufacturer". The row gets Search
        /// "X", today's date and "Final". Any exception, such as a missing column, silently
        /// abandons the remaining fields.
        /// </summary>
        public void setCLProduct(CLProduct pro, DataGridViewRow current_row)
        {
            try
            {
                searchEventArgs.eyeType eye = getEye(((serialDataGridViewColumn)this.Columns[0].Tag).Data);

                setColumnVal(current_row, "Search", "X");
                setColumnVal(current_row, "Date", NORMETOAdmin.displayDate(DateTime.Today));
                setColumnVal(current_row, eye.ToString()+" Manufacturer", pro.man);
                setColumnVal(current_row, eye.ToString()+" Series", pro.series);
                setColumnVal(current_row, eye.ToString()+" Description", pro.descr);
                // if the product has a product id, use it instead of the manuf upc.
                if (pro.prodid != null && !pro.prodid.Equals(""))
                    setColumnVal(current_row, "UPC", pro.prodid);
                else
                    setColumnVal(current_row, "UPC", pro.upc);
                setColumnVal(current_row, "Finalize", "Final");
                setColumnVal(current_row, "Sph", pro.sph);
                setColumnVal(current_row, "Cyl", pro.cyl);
                setColumnVal(current_row, "Axis", pro.axis);
                setColumnVal(current_row, "BC", pro.bc);
                setColumnVal(current_row, "Diam", pro.diam);
                setColumnVal(current_row, "Add", pro.addi);
                setColumnVal(current_row, "Tint", pro.color);
                // Ending the edit on the DataSource's binding manager pushes the new values to the
                // bound data.
                this.BindingContext[this.DataSource].EndCurrentEdit();
            }
            catch (Exception){}
        }

        #region Contact Lens
        /// <summary>
        /// Adds "Final" to the row's notes and sets the Order cell's caption.
        /// </summary>
        public void setFinal(int index)
        {
            setData(index, "Final");
            Rows[index].Cells["Order"].Value = "Order";
        }

        public void setOrder(int index)
        {
            setData(index, "Order");
        }

        /// <summary>
        /// Appends txt to the Notes cell, comma separated, unless the notes already contain it as a
        /// substring. Example: notes "Final" plus "Order" become "Final, Order", and a second call
        /// changes nothing.
        /// </summary>
        private void setData(int index, string txt)
        {
            string val=this.Rows[index].Cells["Notes"].Value.ToString();
            if (val.Equals(""))
                this.Rows[index].Cells["Notes"].Value = txt;
            else if(!val.Contains(txt))
                this.Rows[index].Cells["Notes"].Value = val + ", "+txt;
        }
        
        #endregion
        #region IOP
        /// <summary>
        /// Dispatches on the header text of the clicked column. "Graph" plots readings by the Date
        /// column, "Time Graph" plots them by the Time column, and "EQN" shows the corneal
        /// correction table.
        /// </summary>
        public void IOPButton(Icon ico, DataGridViewCellEventArgs dgvcea)
        {
            string head = Columns[dgvcea.ColumnIndex].HeaderText;
            if (head.Equals("Graph")||head.Equals("Time Graph"))
            {

                // Four line series, each with a 0 to 50 range. They are in the same order as the
                // column names passed to getIOPGraphData, so series k plots column k.
                drawGraph.graphHelp[] gh ={
                           new drawGraph.graphHelp("IOP OD",0,new decimal(0),new decimal(50),drawGraph.graphType.line),
                           new drawGraph.graphHelp("IOP OS",0,new decimal(0),new decimal(50),drawGraph.graphType.line),
                           new drawGraph.graphHelp("Corrected OD",0,new decimal(0),new decimal(50),drawGraph.graphType.line),
                           new drawGraph.graphHelp("Corrected OS",0,new decimal(0),new decimal(50),drawGraph.graphType.line)
                                  };

                if (head.Equals("Graph"))
                    drawGraph.displayGraphs(gh, ico, 300, 300, getIOPGraphData(new string[]{"IOP OD", "IOP OS", "Corr OD", "Corr OS"
                    }, false));
                else
                    drawGraph.displayGraphs(gh, ico, 300, 300, getIOPGraphData(new string[]{"IOP OD", "IOP OS", "Corr OD", "Corr OS"
                    }, true), true);

            }
            else if(head.Equals("EQN"))
            {
                StringBuilder sb=new StringBuilder().AppendLine("CORNEAL THICKNESS (MICRONS) - CORRECTION FACTOR");
                // The first row is prefixed " < ", the last " > " and the others with spaces;
                // positive corrections get a "+". Example: {445,7} prints " < 445" and "+7".
                for(int i=0;i<this.cornealrange.Length;i++)
                    sb.AppendFormat("{0,20} {1,60}",(i==0?" < ":i==cornealrange.Length-1?" > ":"     ")+this.cornealrange[i][0].ToString(),
                                    (this.cornealrange[i][1]>0?"+":"  ")+this.cornealrange[i][1].ToString()).AppendLine();
                MessageBox.Show(sb.ToString(),"Corneal Adjustment");
            }
        }

        /// <summary>
        /// Returns one array per name in cols, in the same order. A row adds a point only when its
        /// Date cell (or Time cell, when time is true) is a string that readDate accepts, and the
        /// column's cell is a string that parses as a decimal. The Notes text is attached, or ""
        /// when Notes is not a string. Because rows are skipped independently per column, the
        /// arrays can differ in length.
        /// </summary>
        public DateVal[][] getIOPGraphData(string[] cols, bool time)
        {
            List<DateVal[]> ldate = new List<DateVal[]>();
            for (int c = 0; c < cols.Length; c++) // column in col
            {
                List<DateVal> ldate2 = new List<DateVal>();
                for (int i = 0; i < Rows.Count; i++) // row in the grid
                    if (!time)
                    {
                        if (Rows[i].Cells["Date"].Value is string &&
                              NORMETOAdmin.readDate((string)Rows[i].Cells["Date"].Value).HasValue)
                        {
                            // TryParse overwrites this start value, and a failed parse adds
                            // nothing, so the start value never reaches the list.
                            decimal val = new decimal(-1, -1, -1, true, 0);
                            if (Rows[i].Cells[cols[c]].Value is string && decimal.TryParse((string)Rows[i].Cells[cols[c]].Value, out val))
                                ldate2.Add(new DateVal(NORMETOAdmin.readDate((string)Rows[i].Cells["Date"].Value).Value, val, Rows[i].Cells["Notes"].Value is string ? (string)Rows[i].Cells["Notes"].Value : ""));
                        }
                    }
                    else
                        if (Rows[i].Cells["Time"].Value is string &&
                              NORMETOAdmin.readDate((string)Rows[i].Cells["Time"].Value).HasValue)
                        {
                            decimal val = new decimal(-1, -1, -1, true, 0);
                            if (Rows[i].Cells[cols[c]].Value is string && decimal.TryParse((string)Rows[i].Cells[cols[c]].Value, out val))
                                ldate2.Add(new DateVal(NORMETOAdmin.readDate((string)Rows[i].Cells["Time"].Value).Value, val, Rows[i].Cells["Notes"].Value is string ? (string)Rows[i].Cells["Notes"].Value : ""));
                        }
                ldate.Add(ldate2.ToArray());
            }
            return ldate.ToArray();
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
			// clean up cross links
            this.linkcd = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the grid's appearance: users can reorder columns, cells edit on enter, only one
        /// selection is allowed, row headers are hidden, and header text is left aligned and
        /// wrapped.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            ( (System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.AllowUserToOrderColumns = true;
            this.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnHeadersHeight = 25;
            this.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.GridColor = System.Drawing.Color.Navy;
            this.MultiSelect = false;
            this.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.RowHeadersVisible = false;
            ( (System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #region fields
        /// <summary>
        /// Receives the four CD cells of an iop row in the order H OD, V OD, H OS, V OS, each as a
        /// string or "" (see getStr).
        /// </summary>
        public delegate void linkCDratio(string cdhod, string cdvod, string cdhos, string odvos);
        /// <summary>
        /// Invoked from OnCellValueChanged only when it is not null; Dispose sets it to null.
        /// </summary>
        public linkCDratio linkcd;
        public enum IOPFields
        { Time, Instrument, OD_IOP, OS_IOP, OD_Pach, OS_Pach, OD_Cor, OS_Cor, OD_Target, OS_Target, CD_OD_H, CD_OD_V, CD_OS_H, CD_OS_V, IMAGE, GDX, Gonio, OCT, VF, Meds, Notes }
		#endregion
        #region statics
        /// <summary>
        /// Maps key "a" of the column XML to a product type. A missing value or "ABB" gives ABB,
        /// "WVA" and "Wis" give WIS, "OOGP" gives OGP, and "E-Dr" or any other text gives EDR.
        /// </summary>
        public static CLProduct.ProductType getCatalog(string xml) 
        {
            string cat=CNIcomponent.getStrFromXML(xml,"a");
            if(cat==null||cat.Equals("ABB"))
                return CLProduct.ProductType.ABB;
            else if(cat.Equals("WVA"))
                return CLProduct.ProductType.WIS;
            else if(cat.Equals("OOGP"))
                return CLProduct.ProductType.OGP;
            else if(cat.Equals("Wis"))
                return CLProduct.ProductType.WIS;
            else if(cat.Equals("E-Dr"))
                return CLProduct.ProductType.EDR;
            return CLProduct.ProductType.EDR;
        }

        /// <summary>
        /// Static handler for the binding complete event; the sender must be a CLGridField or the
        /// cast throws. Contact lens grids get their captions from setCLButtonText. Other grids get
        /// each empty button cell captioned with its column name.
        /// </summary>
        public static void dgv_DataBindingComplete(Object sender, DataGridViewBindingCompleteEventArgs e)
        {
            CLGridField dgv_cl = (CLGridField)sender;
            if (dgv_cl.isContactLensGrid())
                setCLButtonText(dgv_cl);
            else
            {
                for (int i = 0; i < dgv_cl.Rows.Count; i++)
                {
                    for (int j = 0; j < dgv_cl.Columns.Count; j++)
                    {
                        if (dgv_cl.Columns[j] is DataGridViewButtonColumn)
                        {
                            if (dgv_cl.Rows[i].Cells[dgv_cl.Columns[j].Name].Value == null)
                                dgv_cl.Rows[i].Cells[dgv_cl.Columns[j].Name].Value = dgv_cl.Columns[j].Name;
                        }
                    }
                }
            }
        }
        // set the contact lens button text
        private static void setCLButtonText(CLGridField dgv)
        {
            // Acts on every row whose Search cell is empty. A row with a non-empty Date gets "X",
            // "Final" and "Order". Any other row gets getCatalog's name in Search, using column
            // 0's XML when its tag is a serialDataGridViewColumn and null otherwise. Finalize and
            // Order columns must exist when Date is filled.
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                if ((dgv.Columns.Contains("Search"))&&dgv.Rows[i].Cells["Search"].Value == null)
                    if (dgv.Columns.Contains("Date") && !DBNull.Value.Equals(dgv.Rows[i].Cells["Date"].Value) && !string.IsNullOrEmpty((string)dgv.Rows[i].Cells["Date"].Value))
                    {
                        dgv.Rows[i].Cells["Search"].Value = "X";
                        dgv.Rows[i].Cells["Finalize"].Value = "Final";
                        dgv.Rows[i].Cells["Order"].Value = "Order";
                    }
                    else
                        dgv.Rows[i].Cells["Search"].Value = getCatalog(dgv.Columns[0].Tag is serialDataGridViewColumn ? ((serialDataGridViewColumn)dgv.Columns[0].Tag).Data : null).ToString();
            }
        }

		public gridType getGridType()
		{
			// Reads key "c" from the first button column that has a tag; that tag must be a
			// serialDataGridViewColumn. Returns custom when no such column exists. An integer
			// outside -1 to 2 yields an unnamed gridType that matches none of the named checks.
			for(int i=0;i<this.Columns.Count;i++)
				if(this.Columns[i] is DataGridViewButtonColumn&&Columns[i].Tag!=null)
                    return (gridType)CNIcomponent.getIntFromXML(((serialDataGridViewColumn)Columns[i].Tag).Data,"c");
			return gridType.custom;
		}
        #endregion
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            // In iop grids, a change to a pressure or thickness field (matched by
            // DataPropertyName) recomputes that eye's corrected value; the eye is OD when the name
            // contains "OD". Any other field whose name contains "CD" sends the four CD cells to
            // linkcd. Afterwards, an edit in the row just above the grid's last row, in a column
            // whose tag data is "*", becomes the default of the table column at the same index.
            if (gridType.iop == getGridType())
            {
                string df = Columns[e.ColumnIndex].DataPropertyName;
                DataGridViewRow dgvr = Rows[e.RowIndex];
                if (df.Equals("OD_IOP") || df.Equals("OS_IOP") || df.Equals("OD_Pach") || df.Equals("OS_Pach"))
                    calcPachy(df.IndexOf("OD") != -1, dgvr);
                else if (df.IndexOf("CD") != -1)
                    if (this.linkcd != null)
                        linkcd(getStr(dgvr.Cells["CD H OD"].Value), getStr(dgvr.Cells["CD V OD"].Value), getStr(dgvr.Cells["CD H OS"].Value), getStr(dgvr.Cells["CD V OS"].Value));
            }
            // to populate the fields automatically
            if (e.RowIndex == Rows.Count - 2 && Columns[e.ColumnIndex].Tag != null && ((serialDataGridViewColumn)Columns[e.ColumnIndex].Tag).Data != null && ((serialDataGridViewColumn)Columns[e.ColumnIndex].Tag).Data.Equals("*"))
                myTable.Columns[e.ColumnIndex].DefaultValue = Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            // Changes to button captions return here, so only edits in other columns raise
            // OnTextChanged.
            if (Columns[e.ColumnIndex] is DataGridViewButtonColumn)
            { return; }
            this.OnTextChanged(null);
        }
        /// <summary>
        /// Returns o when it is a non-null string, otherwise "", so DBNull and non-string values
        /// both become "".
        /// </summary>
        private string getStr(object o) { if (o != null && !DBNull.Value.Equals(o) && o is string) return (string)o; return ""; }
        // recalc corrected pressure based on pachymetry
        private void calcPachy(bool od, DataGridViewRow row)
        {
            try
            {
                // Both pressure and thickness must parse as integers. Otherwise the method returns
                // and the corrected cell keeps its old value.
                int pressure = 0;
                if (row.Cells["IOP " + (od ? "OD" : "OS")].Value == null || !int.TryParse(row.Cells["IOP " + (od ? "OD" : "OS")].Value.ToString(), out pressure))
                    return;
                int pach = 0;
                if (row.Cells["Pach " + (od ? "OD" : "OS")].Value == null || !int.TryParse(row.Cells["Pach " + (od ? "OD" : "OS")].Value.ToString(), out pach))
                    return;
                // Picks the first cornealrange pair whose threshold exceeds the thickness, or the
                // last pair when none does. Example: pressure 16 with thickness 500 stops at
                // {505,3} and writes "19". Thickness 700 falls through to {645,-7}, giving "9".
                // Thickness 400 stops at {445,7}, giving "23".
                for (int i = 0; i < this.cornealrange.Length; i++)
                    if (this.cornealrange[i][0] > pach || i == this.cornealrange.Length - 1)
                    {
                        row.Cells["Corr " + (od ? "OD" : "OS")].Value = (pressure + this.cornealrange[i][1]).ToString();
                        // Invalidating the cell makes the grid repaint the new corrected value.
                        InvalidateCell(row.Cells["Corr " + (od ? "OD" : "OS")]);
                        break;
                    }
            }
            catch (Exception ) { }
        }

    }
}
