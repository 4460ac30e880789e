/*
 * Collects card details in a form and submits them through a USAePay API object as a sale, an
 * authorization or a refund. The default constructor fills the expiry month and year lists, hides
 * the Auth Only and Refund buttons, and removes the Recurring and ACH tabs; the other constructor
 * also sets the order ID, cardholder name and amount. Each button handler calls getProcessor,
 * which validates the expiry choice and copies the form fields onto the one shared processor. The
 * handler then runs the transaction and shows the outcome in the read-only status box through
 * showResult. Constructors and Dispose write start and end entries to TempLog.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace Callaren {
    public class creditcard : Form {
        private string orderID;
        private TextBox textBoxStatus;
        private TextBox nameTextbox;
        private TextBox numberTextbox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxExpirMonth;
        private System.Windows.Forms.ComboBox comboBoxExpirYear;
        private System.Windows.Forms.Button buttonSale;
        private System.Windows.Forms.TextBox textBoxAmt;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panelCC;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Panel panelRecur;
        private System.Windows.Forms.Panel panelACH;
        private Button buttonAuth;
        private Button buttonRefund;
        private System.Windows.Forms.TextBox textBoxCVV;
        private System.Windows.Forms.Label label5;

        /// <summary>
        /// Chains to the default constructor first so the controls exist before the name and amount
        /// boxes are set. The amount text comes from decimal.ToString under the current culture,
        /// which the Currency parse in getProcessor reads back.
        /// </summary>
        public creditcard(string orderID, string name, decimal amount)
            : this() {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.orderID = orderID;
            nameTextbox.Text = name;
            textBoxAmt.Text = amount.ToString();
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// One processor instance per form; each getProcessor call overwrites its fields, so values
        /// from an earlier transaction on this form are replaced, not cleared.
        /// </summary>
        private USAePayAPI.USAePay p = new USAePayAPI.USAePay();
        private System.ComponentModel.IContainer components = null;

        public creditcard() {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            InitializeComponent();

            comboBoxExpirMonth.Items.Add("01-Jan");
            comboBoxExpirMonth.Items.Add("02-Feb");
            comboBoxExpirMonth.Items.Add("03-Mar");
            comboBoxExpirMonth.Items.Add("04-Apr");
            comboBoxExpirMonth.Items.Add("05-May");
            comboBoxExpirMonth.Items.Add("06-Jun");
            comboBoxExpirMonth.Items.Add("07-Jul");
            comboBoxExpirMonth.Items.Add("08-Aug");
            comboBoxExpirMonth.Items.Add("09-Sep");
            comboBoxExpirMonth.Items.Add("10-Oct");
            comboBoxExpirMonth.Items.Add("11-Nov");
            comboBoxExpirMonth.Items.Add("12-Dec");

            // Offers the current year and the following nine, ten entries in all.
            int MAX_YEAR = 10;
            string[] items = new string[MAX_YEAR];

            int startYear = DateTime.Today.Year;
            for (int i = 0; i < items.Length; i++)
                items[i] = (startYear + i).ToString();

            comboBoxExpirYear.Items.AddRange(items);

            // Hide these buttons
            buttonRefund.Visible = false;
            buttonAuth.Visible = false;            

            // Hide the recurring and ACH tab pages
            tabControl1.TabPages.Remove(tabPage2);
            tabControl1.TabPages.Remove(tabPage3);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// components is disposed only when disposing is true; base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing) {
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
            normeto.libs.TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private USAePayAPI.USAePay getProcessor() {
            // Runs before any field is copied, so a missing month or year throws
            // ApplicationException and leaves the processor untouched.
            checkForErrors();

            p.CardNumber = numberTextbox.Text;
            // SelectedIndex is 0-based, so the third item gives "03". Joined with the last two
            // digits of the year text, a year ending in 27 yields CardExp "0327".
            string expMonth = string.Format("{0:00}", comboBoxExpirMonth.SelectedIndex + 1);
            string expYear = comboBoxExpirYear.Text.Substring(2, 2);
            p.CardExp = new StringBuilder().Append(expMonth).Append(expYear).ToString();
            p.CardHolder = nameTextbox.Text;
            p.Cvv2 = textBoxCVV.Text;
            p.OrderID = orderID;

            // The card fields are already set on p when this parse runs, so a bad amount leaves
            // them in place but never reaches a transaction.
            decimal amount = new decimal();
            try {
                // NumberStyles.Currency accepts the current culture's currency symbol, thousands
                // separators and parentheses; any parse failure becomes an ApplicationException
                // with a fixed message.
                amount = decimal.Parse(textBoxAmt.Text, System.Globalization.NumberStyles.Currency);
            } catch (Exception) {
                throw new ApplicationException("Amount must be a valid number.");
            }

            p.Amount = amount;
            return p;
        }

        /// <summary>
        /// A false result from Sale replaces the status text, while any exception is appended to
        /// whatever text is already shown.
        /// </summary>
        private void buttonSale_Click(object sender, EventArgs e) {
            try {
                USAePayAPI.USAePay usaepay = getProcessor();
                usaepay.Description = "Put Description here";
                try {
                    if (usaepay.Sale()) showResult(usaepay);
                    else textBoxStatus.Text = "Transaction Failed" + Environment.NewLine;
                } catch (Exception ex) {
                    textBoxStatus.Text += "ERROR: " + ex.Message + Environment.NewLine;
                }
            } catch (ApplicationException ex) {
                // Validation and amount errors raised by getProcessor arrive here.
                textBoxStatus.Text += "ERROR: " + ex.Message + Environment.NewLine;
            } catch (Exception ex) {
                textBoxStatus.Text += "ERROR: " + ex.Message + Environment.NewLine;
            }
        }

        private void buttonAuth_Click(object sender, EventArgs e) {
            try {
                USAePayAPI.USAePay usaepay = getProcessor();
                usaepay.Description = "Put Description here";
                try {
                    if (usaepay.AuthOnly()) {
                        showResult(usaepay);
                    } else {
                        textBoxStatus.Text = "Transaction Failed" + Environment.NewLine;
                    }
                } catch (System.Exception ex) {
                    textBoxStatus.Text += "ERROR: " + ex.Message + Environment.NewLine;
                }
            } catch (Exception ex) {
                textBoxStatus.Text += "ERROR: " + ex.Message + Environment.NewLine;
            }
        }

        /// <summary>
        /// getProcessor runs before the popup, so invalid form input is reported without asking for
        /// a reference number.
        /// </summary>
        private void buttonRefund_Click(object sender, EventArgs e) {
            try {
                USAePayAPI.USAePay usaepay = getProcessor();
                usaepay.Description = "Put Description here";
                try {
                    // ShowDialog blocks until the popup closes; refNum is taken from it after
                    // closing and before it is disposed.
                    creditcardRefundPopup popup = new creditcardRefundPopup();
                    popup.ShowDialog();
                    string refNum = popup.refNum;
                    popup.Dispose();
                    try {
                        if (usaepay.Refund(refNum)) {
                            showResult(usaepay);
                        } else {
                            textBoxStatus.Text = "Transaction Failed" + Environment.NewLine;
                        }
                    } catch (Exception ex) {
                        textBoxStatus.Text += "ERROR: " + ex.Message + Environment.NewLine;
                    }
                } catch (Exception ex) {
                    textBoxStatus.Text += "ERROR: " + ex.Message + Environment.NewLine;
                }
            } catch (Exception ex) {
                textBoxStatus.Text += "ERROR: " + ex.Message + Environment.NewLine;
            }
        }

        /// <summary>
        /// Replaces the status text. Code "A" lists the authorization, reference, AVS and CVV
        /// results, while "D" and every other code list the reference, error message and error
        /// code.
        /// </summary>
        private void showResult(USAePayAPI.USAePay usaepay) {
            StringBuilder sb = new StringBuilder("Transaction ")
                .AppendLine(usaepay.Result);

            switch (usaepay.ResultCode) {
                case "A": //Approved
                    sb.Append("Auth Code: ").AppendLine(usaepay.AuthCode);
                    sb.Append("Ref Num: ").AppendLine(usaepay.ResultRefNum);
                    sb.Append("AVS: ").AppendLine(usaepay.AvsResult);
                    sb.Append("CVV: ").AppendLine(usaepay.Cvv2Result);
                    textBoxStatus.Text = sb.ToString();
                    break;
                case "D": //Declined
                    sb.Append("Ref Num: ").AppendLine(usaepay.ResultRefNum);
                    sb.Append("Error: ").AppendLine(usaepay.ErrorMesg);
                    sb.Append("Error Code: ").AppendLine(usaepay.ErrorCode);
                    textBoxStatus.Text = sb.ToString();
                    break;
                default: //Error
                    sb.Append("Ref Num: ").AppendLine(usaepay.ResultRefNum);
                    sb.Append("Error: ").AppendLine(usaepay.ErrorMesg);
                    sb.Append("Error Code: ").AppendLine(usaepay.ErrorCode);
                    textBoxStatus.Text = sb.ToString();
                    break;
            }
        }

        /// <summary>
        /// Both combos use DropDownList, so their Text stays empty until the user picks an item; no
        /// other field is checked here.
        /// </summary>
        private void checkForErrors() {
            if (String.IsNullOrEmpty(comboBoxExpirMonth.Text))
                throw new ApplicationException("Expiration Date requires a month to be valued.");
            if (String.IsNullOrEmpty(comboBoxExpirYear.Text))
                throw new ApplicationException("Expiration Date requires a year to be valued.");
        }

        /// <summary>
        /// Designer layout: the status box docks to the right of the tab control, and the Click
        /// events of the three buttons are wired to their handlers here.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(creditcard));
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.nameTextbox = new System.Windows.Forms.TextBox();
            this.numberTextbox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxExpirMonth = new System.Windows.Forms.ComboBox();
            this.comboBoxExpirYear = new System.Windows.Forms.ComboBox();
            this.buttonSale = new System.Windows.Forms.Button();
            this.textBoxAmt = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panelCC = new System.Windows.Forms.Panel();
            this.textBoxCVV = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonRefund = new System.Windows.Forms.Button();
            this.buttonAuth = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panelRecur = new System.Windows.Forms.Panel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panelACH = new System.Windows.Forms.Panel();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panelCC.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.textBoxStatus.Location = new System.Drawing.Point(368, 0);
            this.textBoxStatus.Multiline = true;
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxStatus.Size = new System.Drawing.Size(222, 312);
            this.textBoxStatus.TabIndex = 0;
            // 
            // nameTextbox
            // 
            this.nameTextbox.Location = new System.Drawing.Point(29, 25);
            this.nameTextbox.Name = "nameTextbox";
            this.nameTextbox.Size = new System.Drawing.Size(224, 20);
            this.nameTextbox.TabIndex = 1;
            // 
            // numberTextbox
            // 
            this.numberTextbox.Location = new System.Drawing.Point(29, 64);
            this.numberTextbox.Name = "numberTextbox";
            this.numberTextbox.Size = new System.Drawing.Size(224, 20);
            this.numberTextbox.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Card Holder Name";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Card Number";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Expiration Date";
            // 
            // comboBoxExpirMonth
            // 
            this.comboBoxExpirMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExpirMonth.DropDownWidth = 100;
            this.comboBoxExpirMonth.FormattingEnabled = true;
            this.comboBoxExpirMonth.Location = new System.Drawing.Point(29, 103);
            this.comboBoxExpirMonth.Name = "comboBoxExpirMonth";
            this.comboBoxExpirMonth.Size = new System.Drawing.Size(65, 21);
            this.comboBoxExpirMonth.TabIndex = 7;
            // 
            // comboBoxExpirYear
            // 
            this.comboBoxExpirYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExpirYear.DropDownWidth = 100;
            this.comboBoxExpirYear.FormattingEnabled = true;
            this.comboBoxExpirYear.Location = new System.Drawing.Point(100, 103);
            this.comboBoxExpirYear.Name = "comboBoxExpirYear";
            this.comboBoxExpirYear.Size = new System.Drawing.Size(60, 21);
            this.comboBoxExpirYear.TabIndex = 8;
            // 
            // buttonSale
            // 
            this.buttonSale.Location = new System.Drawing.Point(29, 169);
            this.buttonSale.Name = "buttonSale";
            this.buttonSale.Size = new System.Drawing.Size(80, 23);
            this.buttonSale.TabIndex = 9;
            this.buttonSale.Text = "Make Sale";
            this.buttonSale.UseVisualStyleBackColor = true;
            this.buttonSale.Click += new System.EventHandler(this.buttonSale_Click);
            // 
            // textBoxAmt
            // 
            this.textBoxAmt.Location = new System.Drawing.Point(29, 143);
            this.textBoxAmt.Name = "textBoxAmt";
            this.textBoxAmt.Size = new System.Drawing.Size(100, 20);
            this.textBoxAmt.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(26, 127);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Amount";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(350, 288);
            this.tabControl1.TabIndex = 13;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panelCC);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(342, 262);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Credit Card";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panelCC
            // 
            this.panelCC.AutoSize = true;
            this.panelCC.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelCC.Controls.Add(this.textBoxCVV);
            this.panelCC.Controls.Add(this.label5);
            this.panelCC.Controls.Add(this.textBoxAmt);
            this.panelCC.Controls.Add(this.comboBoxExpirYear);
            this.panelCC.Controls.Add(this.comboBoxExpirMonth);
            this.panelCC.Controls.Add(this.numberTextbox);
            this.panelCC.Controls.Add(this.nameTextbox);
            this.panelCC.Controls.Add(this.buttonRefund);
            this.panelCC.Controls.Add(this.buttonAuth);
            this.panelCC.Controls.Add(this.label1);
            this.panelCC.Controls.Add(this.label4);
            this.panelCC.Controls.Add(this.label2);
            this.panelCC.Controls.Add(this.buttonSale);
            this.panelCC.Controls.Add(this.label3);
            this.panelCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCC.Location = new System.Drawing.Point(3, 3);
            this.panelCC.Name = "panelCC";
            this.panelCC.Size = new System.Drawing.Size(336, 256);
            this.panelCC.TabIndex = 0;
            // 
            // textBoxCVV
            // 
            this.textBoxCVV.Location = new System.Drawing.Point(181, 103);
            this.textBoxCVV.Name = "textBoxCVV";
            this.textBoxCVV.Size = new System.Drawing.Size(72, 20);
            this.textBoxCVV.TabIndex = 15;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(178, 87);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "CVV";
            // 
            // buttonRefund
            // 
            this.buttonRefund.Location = new System.Drawing.Point(201, 169);
            this.buttonRefund.Name = "buttonRefund";
            this.buttonRefund.Size = new System.Drawing.Size(80, 23);
            this.buttonRefund.TabIndex = 13;
            this.buttonRefund.Text = "Refund Credit";
            this.buttonRefund.UseVisualStyleBackColor = true;
            this.buttonRefund.Click += new System.EventHandler(this.buttonRefund_Click);
            // 
            // buttonAuth
            // 
            this.buttonAuth.Location = new System.Drawing.Point(115, 169);
            this.buttonAuth.Name = "buttonAuth";
            this.buttonAuth.Size = new System.Drawing.Size(80, 23);
            this.buttonAuth.TabIndex = 12;
            this.buttonAuth.Text = "Auth Only";
            this.buttonAuth.UseVisualStyleBackColor = true;
            this.buttonAuth.Click += new System.EventHandler(this.buttonAuth_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panelRecur);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(342, 262);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Recurring";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panelRecur
            // 
            this.panelRecur.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRecur.Location = new System.Drawing.Point(3, 3);
            this.panelRecur.Name = "panelRecur";
            this.panelRecur.Size = new System.Drawing.Size(336, 256);
            this.panelRecur.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panelACH);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(342, 262);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "ACH";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panelACH
            // 
            this.panelACH.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelACH.Location = new System.Drawing.Point(0, 0);
            this.panelACH.Name = "panelACH";
            this.panelACH.Size = new System.Drawing.Size(342, 262);
            this.panelACH.TabIndex = 0;
            // 
            // creditcard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(590, 312);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.textBoxStatus);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "creditcard";
            this.Text = "Credit Card";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panelCC.ResumeLayout(false);
            this.panelCC.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
