/*
 * Edits one insurance service line in a WinForms control. The shared field s is loaded into the
 * text boxes, check boxes, date list, ICD9 checklist, facility combo and payment control by
 * Claim_Load. Reading Line writes the controls back into that same object. Setting DiagCodes
 * replaces the diagnosis list and reruns Claim_Load so saved codes are checked again. Medication
 * is picked in a separate window, which reports back through loadMedication.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insurance837
{
    public class ClaimLine : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Backing line object, null until the second constructor, the Line getter or
        /// loadMedication creates or sets it; Line returns this same instance after changing it.
        /// </summary>
        private normeto.libs.InsLineOfService s = null;
        private System.Windows.Forms.TextBox tbCPT;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox tbCPTModifiers;
        private System.Windows.Forms.TextBox tbQuantity;
        private System.Windows.Forms.TextBox tbAmount;
        private System.Windows.Forms.CheckBox cbEmergency;
        private System.Windows.Forms.CheckBox cbCopay;
        private System.Windows.Forms.ListView lvICD9;
        private normeto.opti.utilities.ListOfSelectableObjects listOfDates1;
        private System.Windows.Forms.TextBox textBoxNotes;
        private System.Windows.Forms.Label labelTotal;
        private PaymentControl paymentControl1;
        private System.Windows.Forms.ComboBox comboBoxLocation;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnMedications;
        private System.Windows.Forms.Label lbl_Med;			
        private System.ComponentModel.IContainer components = null;

        public ClaimLine()
        {
            InitializeComponent();
            List<SelectableItem> l = new List<SelectableItem>();
            // The date-type choices keep the order of Ins837_5010.dateTypeItems, minus the two
            // skipped codes.
            for(int i = 0; i < Ins837_5010.dateTypeItems.Length; ++i)
            {
                SelectableItem s = Ins837_5010.dateTypeItems[i];
                // Do not allow these to be set by user.
                if(s.Code.Equals("090") || s.Code.Equals("091")) continue;
                l.Add(s);
            }
            listOfDates1.CodeList = l.ToArray();
            comboBoxLocation.Items.AddRange(normeto.libs.Ins837.facilityItems);
        }

        /// <summary>
        /// Chaining to this() fills the facility combo before setCode runs. l and icd9 must be
        /// non-null. With showPayments false the payment array is emptied, so Claim_Load leaves the
        /// payment control unset.
        /// </summary>
        public ClaimLine(InsLineOfService l, string[] icd9, bool showPayments) : this()
        {
            s = l;
            List<ListViewItem> lst = new List<ListViewItem>();
            foreach(string ss in icd9) lst.Add(new ListViewItem(ss));			
            lvICD9.Items.AddRange(lst.ToArray());
            paymentControl1.Enabled = showPayments;
            if(!showPayments) s.Payment = new InsPayment[0];
            SelectableItem.setCode(comboBoxLocation, s.Facility);			
        }			

        /// <summary>
        /// True for an empty array or one holding only null or empty strings, e.g. {"", null};
        /// Claim_Load then leaves the modifier box blank.
        /// </summary>
        private bool isEmpty(string[] s)
        {
            foreach(string st in s)
                if(!string.IsNullOrEmpty(st)) return false;

            return true;
        }

        /// <summary>
        /// A bad quantity parses to 0, and the price is turned into cents and truncated by the long
        /// cast: "3" and "12.345" give 3 * 1234 = 3702.
        /// </summary>
        private long getTotalCost(string quantity, string price)
        {
            long l = 0;
            decimal d = decimal.Zero;
            long.TryParse(quantity, out l);
            decimal.TryParse(price, out d);
            return getTotalCost(l, (long)(d * 100));
        }
		
        private long getTotalCost(long quantity, long price)
        {
            return quantity * price;
        }

        /// <summary>
        /// DiagCodes also calls this with null arguments. When s is null no control is touched.
        /// </summary>
        private void Claim_Load(object sender, System.EventArgs e)
        {
            if(s != null)
            {					
                tbCPT.Text = s.CPTcode;
                if(!isEmpty(s.CPTcodeModifiers))
                    tbCPTModifiers.Text = string.Join(",", s.CPTcodeModifiers);
                tbQuantity.Text = s.Quantity;
                tbAmount.Text = s.UnitCost;
                cbCopay.Checked = s.CoPayWaived;
                cbEmergency.Checked  = s.Emergency;
                textBoxNotes.Text = s.Note;
                textBoxDescription.Text = s.CPTDescription;
                listOfDates1.Value = s.Dates;
                if(s.Payment != null && s.Payment.Length != 0)
                    paymentControl1.Value = s.Payment[0];
                // An item is checked when its text equals any stored ICD9 code; stored codes
                // missing from the list are ignored. s.ICD9codes must be non-null here.
                foreach(ListViewItem lvi in lvICD9.Items)
                {
                    foreach(string ss in s.ICD9codes)
                        if(ss.Equals(lvi.Text))
                        {
                            lvi.Checked = true;
                            break;
                        }						
                }
                labelTotal.Text = string.Empty;
                SelectableItem.setCode(comboBoxLocation, s.Facility);	
                if (s.Medication != null)
                    lbl_Med.Text = s.Medication.ToString(false);
            }
        }

        /// <summary>
        /// Reports only the payment control's error text, otherwise an empty string.
        /// </summary>
        public string errorString
        {
            get
            {
                // Only need to look for payment errors. Everything else
                // is handled by the caller, which knows about other fields.
                if(!string.IsNullOrEmpty(paymentControl1.errorString))
                    return paymentControl1.errorString.ToString();
                InsPayment p = paymentControl1.Value;                
                return string.Empty;
            }
        }

        public InsLineOfService Line
        {
            get
            {
                if(s == null) s = new InsLineOfService();
                s.CPTcode = tbCPT.Text;
                // Modifiers split on comma, colon, space, semicolon or hyphen with empty pieces
                // dropped: "25, 59;-GT" becomes {"25","59","GT"}, and blank text gives an empty
                // array.
                s.CPTcodeModifiers = tbCPTModifiers.Text.Split(new char[] { ',', ':', ' ', ';', '-' }, StringSplitOptions.RemoveEmptyEntries);
                s.Quantity = tbQuantity.Text;
                s.UnitCost = tbAmount.Text;
                s.CoPayWaived = this.cbCopay.Checked;
                s.Emergency = this.cbEmergency.Checked;
                s.Note = this.textBoxNotes.Text;
                s.CPTDescription = this.textBoxDescription.Text;
                s.Dates = listOfDates1.Value;					
                // The payment array always holds exactly one element, the payment control's
                // current value.
                s.Payment = new InsPayment[] {paymentControl1.Value};
                List<string> l = new List<string>();
                // Only checked items are saved, in list order.
                foreach(ListViewItem lvi in lvICD9.CheckedItems) l.Add(lvi.Text);
                s.ICD9codes = l.ToArray();				
                s.Facility = SelectableItem.getCode(comboBoxLocation);
                return s;
            }
        }

        /// <summary>
        /// value must be non-null. Claim_Load then copies every field of s back into the controls,
        /// so edits not yet read through Line are overwritten.
        /// </summary>
        public string[] DiagCodes
        {
            set
            {
                lvICD9.Items.Clear();				
                List<ListViewItem> lst = new List<ListViewItem>();
                foreach(string ss in value) lst.Add(new ListViewItem(ss));
                lvICD9.Items.AddRange(lst.ToArray());
                this.Claim_Load(null, null);
            }
        }

        /// <summary>
        /// Any change to amount or quantity clears the total label.
        /// </summary>
        private void tbAmount_TextChanged(object sender, System.EventArgs e)
        {
            labelTotal.Text = string.Empty;
        }

        private void tbQuantity_TextChanged(object sender, System.EventArgs e)
        {
            labelTotal.Text = string.Empty;
        }
        #region ANSI Medications

        /// <summary>
        /// Hands the window loadMedication as its callback and the current medication, or null when
        /// no line exists yet.
        /// </summary>
        private void btnMedications_Click(object sender, System.EventArgs e)
        {
            new ANSIMedicationWindow(
                        new EventHandler(loadMedication), s == null ? null : s.Medication);
        }

        /// <summary>
        /// The result arrives as sender. Null means cancel and only clears the label, keeping
        /// s.Medication. A valid InsMedication is stored and shown, an invalid one resets
        /// s.Medication to null, and any other sender is ignored.
        /// </summary>
        private void loadMedication(object sender, System.EventArgs e)
        {
            if (s == null)
                s = new InsLineOfService();
            if (sender == null)  // Signals cancel
            {
                lbl_Med.Text = "";
            }
            else if (sender is InsMedication)
            {
                s.Medication = (InsMedication)sender;
                if (s.Medication.isValid())
                    lbl_Med.Text = s.Medication.ToString(false);
                else
                    s.Medication = null;
            }
        }


        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components holds toolTip1, so disposing it releases the tooltip too.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClaimLine));
			this.tbCPT = new System.Windows.Forms.TextBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tbCPTModifiers = new System.Windows.Forms.TextBox();
			this.tbQuantity = new System.Windows.Forms.TextBox();
			this.tbAmount = new System.Windows.Forms.TextBox();
			this.cbEmergency = new System.Windows.Forms.CheckBox();
			this.cbCopay = new System.Windows.Forms.CheckBox();
			this.lvICD9 = new System.Windows.Forms.ListView();
			this.textBoxNotes = new System.Windows.Forms.TextBox();
			this.labelTotal = new System.Windows.Forms.Label();
			this.listOfDates1 = new normeto.opti.utilities.ListOfSelectableObjects();
			this.paymentControl1 = new Insurance837.PaymentControl();
			this.comboBoxLocation = new System.Windows.Forms.ComboBox();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnMedications = new System.Windows.Forms.Button();
			this.lbl_Med = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tbCPT
			// 
			this.tbCPT.Location = new System.Drawing.Point(2, 2);
			this.tbCPT.Margin = new System.Windows.Forms.Padding(2);
			this.tbCPT.Name = "tbCPT";
			this.tbCPT.Size = new System.Drawing.Size(76, 20);
			this.tbCPT.TabIndex = 0;
			// 
			// tbCPTModifiers
			// 
			this.tbCPTModifiers.Location = new System.Drawing.Point(82, 2);
			this.tbCPTModifiers.Margin = new System.Windows.Forms.Padding(2);
			this.tbCPTModifiers.Name = "tbCPTModifiers";
			this.tbCPTModifiers.Size = new System.Drawing.Size(76, 20);
			this.tbCPTModifiers.TabIndex = 1;
			this.toolTip1.SetToolTip(this.tbCPTModifiers, "CPT modifiers, seperated by comma");
			// 
			// tbQuantity
			// 
			this.tbQuantity.Location = new System.Drawing.Point(161, 2);
			this.tbQuantity.Margin = new System.Windows.Forms.Padding(2);
			this.tbQuantity.Name = "tbQuantity";
			this.tbQuantity.Size = new System.Drawing.Size(35, 20);
			this.tbQuantity.TabIndex = 2;
			this.tbQuantity.TextChanged += new System.EventHandler(this.tbQuantity_TextChanged);
			// 
			// tbAmount
			// 
			this.tbAmount.Location = new System.Drawing.Point(200, 2);
			this.tbAmount.Margin = new System.Windows.Forms.Padding(2);
			this.tbAmount.Name = "tbAmount";
			this.tbAmount.Size = new System.Drawing.Size(46, 20);
			this.tbAmount.TabIndex = 3;
			this.tbAmount.TextChanged += new System.EventHandler(this.tbAmount_TextChanged);
			// 
			// cbEmergency
			// 
			this.cbEmergency.AutoSize = true;
			this.cbEmergency.Location = new System.Drawing.Point(250, 23);
			this.cbEmergency.Margin = new System.Windows.Forms.Padding(2);
			this.cbEmergency.Name = "cbEmergency";
			this.cbEmergency.Size = new System.Drawing.Size(79, 17);
			this.cbEmergency.TabIndex = 5;
			this.cbEmergency.Text = "Emergency";
			this.cbEmergency.UseVisualStyleBackColor = true;
			// 
			// cbCopay
			// 
			this.cbCopay.AutoSize = true;
			this.cbCopay.Location = new System.Drawing.Point(250, 42);
			this.cbCopay.Margin = new System.Windows.Forms.Padding(2);
			this.cbCopay.Name = "cbCopay";
			this.cbCopay.Size = new System.Drawing.Size(96, 17);
			this.cbCopay.TabIndex = 6;
			this.cbCopay.Text = "Copay Waived";
			this.cbCopay.UseVisualStyleBackColor = true;
			// 
			// lvICD9
			// 
			this.lvICD9.CheckBoxes = true;
			this.lvICD9.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvICD9.HideSelection = false;
			this.lvICD9.LabelWrap = false;
			this.lvICD9.Location = new System.Drawing.Point(342, 2);
			this.lvICD9.Margin = new System.Windows.Forms.Padding(2);
			this.lvICD9.Name = "lvICD9";
			this.lvICD9.Size = new System.Drawing.Size(89, 114);
			this.lvICD9.TabIndex = 7;
			this.lvICD9.UseCompatibleStateImageBehavior = false;
			this.lvICD9.View = System.Windows.Forms.View.SmallIcon;
			// 
			// textBoxNotes
			// 
			this.textBoxNotes.Location = new System.Drawing.Point(436, 13);
			this.textBoxNotes.Multiline = true;
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxNotes.Size = new System.Drawing.Size(157, 102);
			this.textBoxNotes.TabIndex = 8;
			// 
			// labelTotal
			// 
			this.labelTotal.Location = new System.Drawing.Point(249, 2);
			this.labelTotal.Name = "labelTotal";
			this.labelTotal.Size = new System.Drawing.Size(88, 21);
			this.labelTotal.TabIndex = 9;
			this.labelTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listOfDates1
			// 
			this.listOfDates1.AutoSize = true;
			this.listOfDates1.Location = new System.Drawing.Point(2, 26);
			this.listOfDates1.Margin = new System.Windows.Forms.Padding(2);
			this.listOfDates1.Name = "listOfDates1";
			this.listOfDates1.Size = new System.Drawing.Size(244, 90);
			this.listOfDates1.TabIndex = 4;
			this.listOfDates1.Value = new normeto.opti.utilities.SelectableObject[0];
			// 
			// paymentControl1
			// 
			this.paymentControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.paymentControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.paymentControl1.ForeColor = System.Drawing.Color.Navy;
			this.paymentControl1.Location = new System.Drawing.Point(761, 3);
			this.paymentControl1.Name = "paymentControl1";
			this.paymentControl1.Size = new System.Drawing.Size(340, 113);
			this.paymentControl1.TabIndex = 10;
			// 
			// comboBoxLocation
			// 
			this.comboBoxLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLocation.DropDownWidth = 200;
			this.comboBoxLocation.FormattingEnabled = true;
			this.comboBoxLocation.Location = new System.Drawing.Point(250, 64);
			this.comboBoxLocation.Name = "comboBoxLocation";
			this.comboBoxLocation.Size = new System.Drawing.Size(87, 21);
			this.comboBoxLocation.TabIndex = 11;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(599, 12);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxDescription.Size = new System.Drawing.Size(157, 102);
			this.textBoxDescription.TabIndex = 12;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(436, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 13;
			this.label1.Text = "Notes";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(599, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 13);
			this.label2.TabIndex = 14;
			this.label2.Text = "Description";
			// 
			// btnMedications
			// 
			this.btnMedications.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
			this.btnMedications.CausesValidation = false;
			this.btnMedications.Location = new System.Drawing.Point(1105, 10);
			this.btnMedications.Name = "btnMedications";
			this.btnMedications.Size = new System.Drawing.Size(86, 22);
			this.btnMedications.TabIndex = 15;
			this.btnMedications.Text = "Add Med";
			this.btnMedications.UseVisualStyleBackColor = false;
			this.btnMedications.Click += new System.EventHandler(this.btnMedications_Click);
			// 
			// lbl_Med
			// 
			this.lbl_Med.AutoSize = true;
			this.lbl_Med.Location = new System.Drawing.Point(1112, 40);
			this.lbl_Med.Name = "lbl_Med";
			this.lbl_Med.Size = new System.Drawing.Size(0, 13);
			this.lbl_Med.TabIndex = 16;
			// 
			// ClaimLine
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.lbl_Med);
			this.Controls.Add(this.btnMedications);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBoxNotes);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBoxLocation);
			this.Controls.Add(this.paymentControl1);
			this.Controls.Add(this.labelTotal);
			this.Controls.Add(this.lvICD9);
			this.Controls.Add(this.cbCopay);
			this.Controls.Add(this.cbEmergency);
			this.Controls.Add(this.tbAmount);
			this.Controls.Add(this.tbQuantity);
			this.Controls.Add(this.tbCPTModifiers);
			this.Controls.Add(this.tbCPT);
			this.Controls.Add(this.listOfDates1);
			this.ForeColor = System.Drawing.Color.Navy;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "ClaimLine";
			this.Size = new System.Drawing.Size(1194, 119);
			this.Load += new System.EventHandler(this.Claim_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion
    }
}
