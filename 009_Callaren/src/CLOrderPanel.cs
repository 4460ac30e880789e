/*
 * A WinForms user control for an order entry: a checkbox, an expiry date picker and two quantity
 * combo boxes. setCLOrderXML loads the controls from an XML string and getCLOrderXML writes them
 * back through CNIcomponent helpers. Both use the checkbox caption and the names "expDt", "qntod"
 * and "qntos" as keys. setCB fills both combo boxes. Checking the box shows the other controls and
 * tints the background.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    public class CLOrderPanel : UserControl
    {
        private System.Windows.Forms.CheckBox chkOrder;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        public System.Windows.Forms.DateTimePicker expDate;
        private System.Windows.Forms.ComboBox qntod;
        private System.Windows.Forms.ComboBox qntos;
        private System.ComponentModel.IContainer components = null;

        public CLOrderPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When unchecked, only the date and quantity names are passed to removeXML, and the
        /// checkbox key is not touched. When checked, the caption key is written as true. Quantity
        /// text goes through getInt, so "abc" is written as "0".
        /// </summary>
        public string getCLOrderXML( string xml)
        {
            if (!chkOrder.Checked)
            {
                xml = CNIcomponent.removeXML(xml, "expDt");
                xml = CNIcomponent.removeXML(xml, "qntod");
                xml = CNIcomponent.removeXML(xml, "qntos");
            }
            else
            {
                xml = CNIcomponent.updateXML(xml, chkOrder.Text, true);
                xml = CNIcomponent.updateXML(xml, "expDt", (DateTime?)expDate.Value);
                xml = CNIcomponent.updateXML(xml, "qntod", getInt(qntod.Text).ToString());
                xml = CNIcomponent.updateXML(xml, "qntos", getInt(qntos.Text).ToString());
            }
            return xml;
        }

        public void setCB( string[] defs)
        {
            setCB(qntod, defs,true);
            setCB(qntos, defs,true);
        }

        /// <summary>
        /// A leading "*" is stripped before the entry is added. If defaul is true, the stripped
        /// entry also becomes the shown text, so with several starred entries the last one wins.
        /// For example, {"1","*2"} adds "1" and "2" and shows "2".
        /// </summary>
        private void setCB ( ComboBox cb, string[] values, bool defaul)
        {
            for( int i =0; i< values.Length; i++)
            {
                bool Default = false;
                string s = values[i];
                if (values[i].StartsWith("*"))
                {
                    if (defaul)
                    {
                        Default = true;
                    }
                    s = values[i].Substring(1);
                }
                cb.Items.Add(s);
                if (Default)
                {
                    cb.Text = s;
                }
            }
        }

        /// <summary>
        /// Returns 0 for null, empty or non-numeric text, because TryParse sets its out value to 0
        /// when it fails.
        /// </summary>
        private int getInt(string text)
        {
            int i = 0;
            int.TryParse(text, out i);
            return i;
        }

        /// <summary>
        /// If the flag under the caption key is false, both quantities reset to "1". Otherwise the
        /// picker keeps its current date when getDateFromXML gives no value. The method returns
        /// true on both paths.
        /// </summary>
        public bool setCLOrderXML(string xml )
        {
            bool v = CNIcomponent.getBoolFromXML(xml, chkOrder.Text);
            if (!v)
            {
                chkOrder.Checked = false;
                qntod.Text = "1";
                qntos.Text = "1";
            }
            else
            {
                chkOrder.Checked = true;
                DateTime? d = CNIcomponent.getDateFromXML(xml, "expDt");
                if (d.HasValue) expDate.Value = d.Value;
                qntod.Text = CNIcomponent.getStrFromXML(xml, "qntod");
                qntos.Text = CNIcomponent.getStrFromXML(xml, "qntos");
            }
            return true;
        }

        /// <summary>
        /// Every child except the checkbox follows the checked state, which is why the designer
        /// starts them hidden.
        /// </summary>
        private void chkOrder_CheckedChanged(object sender, EventArgs e)
        {
            if (chkOrder.Checked)
                this.BackColor = Color.LightSteelBlue;
            else
                this.BackColor = SystemColors.Control;
            for (int i = 0; i < this.Controls.Count; i++)
                if (this.Controls[i] != chkOrder )
                    this.Controls[i].Visible = chkOrder.Checked;
        }
        /// <summary>
        /// ExpDate is null while unchecked, but the quantity properties still parse the combo text
        /// either way.
        /// </summary>
        public DateTime? ExpDate { get { if (chkOrder.Checked) return expDate.Value; else return null; } }
        public bool Active { get { return chkOrder.Checked; } }
        public int QuantOD { get {return getInt(qntod.Text);  } }
        public int QuantOS { get { return getInt(qntos.Text); } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.expDate = new System.Windows.Forms.DateTimePicker();
            this.chkOrder = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.qntod = new System.Windows.Forms.ComboBox();
            this.qntos = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // expDate
            // 
            this.expDate.CustomFormat = "MM/dd/yyyy";
            this.expDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.expDate.Location = new System.Drawing.Point(102, 3);
            this.expDate.Name = "expDate";
            this.expDate.Size = new System.Drawing.Size(78, 20);
            this.expDate.TabIndex = 510;
            this.expDate.Visible = false;
            // 
            // chkOrder
            // 
            this.chkOrder.AutoSize = true;
            this.chkOrder.Location = new System.Drawing.Point(4, 5);
            this.chkOrder.Name = "chkOrder";
            this.chkOrder.Size = new System.Drawing.Size(72, 17);
            this.chkOrder.TabIndex = 509;
            this.chkOrder.Text = "LensFerry";
            this.chkOrder.UseVisualStyleBackColor = true;
            this.chkOrder.CheckedChanged += new System.EventHandler(this.chkOrder_CheckedChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(77, 6);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(28, 13);
            this.label14.TabIndex = 512;
            this.label14.Text = "Exp:";
            this.label14.Visible = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(184, 6);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(26, 13);
            this.label15.TabIndex = 513;
            this.label15.Text = "OD:";
            this.label15.Visible = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(249, 6);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(25, 13);
            this.label16.TabIndex = 514;
            this.label16.Text = "OS:";
            this.label16.Visible = false;
            // 
            // qntod
            // 
            this.qntod.FormatString = "N0";
            this.qntod.Location = new System.Drawing.Point(208, 2);
            this.qntod.Name = "qntod";
            this.qntod.Size = new System.Drawing.Size(42, 21);
            this.qntod.TabIndex = 517;
            this.qntod.Text = "1";
            this.qntod.Visible = false;
            // 
            // qntos
            // 
            this.qntos.FormatString = "N0";
            this.qntos.Location = new System.Drawing.Point(270, 2);
            this.qntos.Name = "qntos";
            this.qntos.Size = new System.Drawing.Size(42, 21);
            this.qntos.TabIndex = 518;
            this.qntos.Text = "1";
            this.qntos.Visible = false;
            // 
            // CLOrderPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.qntos);
            this.Controls.Add(this.qntod);
            this.Controls.Add(this.expDate);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.chkOrder);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.ForeColor = System.Drawing.Color.Navy;
            this.Name = "CLOrderPanel";
            this.Size = new System.Drawing.Size(315, 26);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    }
}
