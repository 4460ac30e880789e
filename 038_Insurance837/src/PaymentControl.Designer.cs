namespace Insurance837
{
    partial class PaymentControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.paymentDetailControl1 = new Insurance837.PaymentDetailControl();
            this.listOfDecimal1 = new normeto.opti.utilities.ListOfDecimal();
            this.paymentDetailControl2 = new Insurance837.PaymentDetailControl();
            this.paymentDetailControl3 = new Insurance837.PaymentDetailControl();
            this.labelPaid = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(237, 84);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(96, 20);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // paymentDetailControl1
            // 
            this.paymentDetailControl1.Location = new System.Drawing.Point(186, 3);
            this.paymentDetailControl1.Name = "paymentDetailControl1";
            this.paymentDetailControl1.Size = new System.Drawing.Size(149, 21);
            this.paymentDetailControl1.TabIndex = 5;
            // 
            // listOfDecimal1
            // 
            this.listOfDecimal1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listOfDecimal1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.listOfDecimal1.Location = new System.Drawing.Point(0, 3);
            this.listOfDecimal1.Name = "listOfDecimal1";
            this.listOfDecimal1.Size = new System.Drawing.Size(180, 172);
            this.listOfDecimal1.TabIndex = 8;
            // 
            // paymentDetailControl2
            // 
            this.paymentDetailControl2.Location = new System.Drawing.Point(186, 30);
            this.paymentDetailControl2.Name = "paymentDetailControl2";
            this.paymentDetailControl2.Size = new System.Drawing.Size(149, 21);
            this.paymentDetailControl2.TabIndex = 6;
            // 
            // paymentDetailControl3
            // 
            this.paymentDetailControl3.Location = new System.Drawing.Point(186, 57);
            this.paymentDetailControl3.Name = "paymentDetailControl3";
            this.paymentDetailControl3.Size = new System.Drawing.Size(149, 21);
            this.paymentDetailControl3.TabIndex = 7;
            // 
            // labelPaid
            // 
            this.labelPaid.AutoSize = true;
            this.labelPaid.Location = new System.Drawing.Point(188, 87);
            this.labelPaid.Name = "labelPaid";
            this.labelPaid.Size = new System.Drawing.Size(45, 13);
            this.labelPaid.TabIndex = 9;
            this.labelPaid.Text = "Paid On";
            // 
            // PaymentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.labelPaid);
            this.Controls.Add(this.paymentDetailControl1);
            this.Controls.Add(this.listOfDecimal1);
            this.Controls.Add(this.paymentDetailControl3);
            this.Controls.Add(this.paymentDetailControl2);
            this.Controls.Add(this.dateTimePicker1);
            this.Name = "PaymentControl";
            this.Size = new System.Drawing.Size(336, 159);
            this.Load += new System.EventHandler(this.PaymentControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private PaymentDetailControl paymentDetailControl1;
        private normeto.opti.utilities.ListOfDecimal listOfDecimal1;
        private PaymentDetailControl paymentDetailControl2;
        private PaymentDetailControl paymentDetailControl3;
        private System.Windows.Forms.Label labelPaid;
    }
}
