/*
 * Hosts the implantable device grid under a title label, next to a Show Inactive checkbox and a
 * size bar. Checking or unchecking the box reloads the grid with that state. Text and setData pass
 * straight through to the grid. ReadOnly switches all subcontrols at once.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DORSAREN;


namespace Callaren
{
    public class ImplantableDeviceCtrl : UserControl, ElteVel.IGridFieldContainerControl
    {
        public FieldWrapper fieldWrap;
        public bool editMode;

        private Label titleLbl;
        private ImplantableDeviceGridField implantableDeviceGF;
        private CheckBox showInactiveCB;
        private DORSAREN.ControlSizeBarUserCtrl controlSizeBarUserCtrl1;

        /// <summary>
        /// Applies the read-only flag to every subcontrol, then enables or disables them, with
        /// DataGridView listed as a type to skip. If collecting the subcontrols fails, nothing
        /// changes.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                List<Control> controls = null;
                if (!NORMETOControl.getAllSubControls(this, ref controls))
                    return;

                NORMETOControl.setReadOnly(value, controls);

                List<Type> skip = new List<Type>();
                skip.Add(typeof(DataGridView));

                NORMETOControl.enable(!value, skip, controls);
            }
        }

        public ImplantableDeviceGridField ImplantableDeviceGF
        {
            get { return this.implantableDeviceGF; }
            set { implantableDeviceGF = value; }
        }

        public override string Text
        {
            get { return this.implantableDeviceGF.Text; }
            set { this.implantableDeviceGF.Text = value; }
        }

        private System.ComponentModel.IContainer components = null;

        public ImplantableDeviceCtrl()
        {
            InitializeComponent();
        }

        public ImplantableDeviceCtrl(bool initializeComponent)
        {
            if (initializeComponent)
                InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent creates the grid with Acctid 0, so the account id is pushed in
        /// afterwards. The title keeps "Title:" unless the field has non-empty text.
        /// </summary>
        public ImplantableDeviceCtrl(FieldWrapper fieldWrap, int acctid, bool initializeComponent = true) : this(initializeComponent)
        {
            this.fieldWrap = fieldWrap;
            this.implantableDeviceGF.Acctid = acctid;

            if (fieldWrap != null && fieldWrap.field != null && !string.IsNullOrEmpty(fieldWrap.field.text))
                this.titleLbl.Text = fieldWrap.field.text;
        }

        public void init()
        {
            this.InitializeComponent();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Outside edit mode the key is reported as not handled.
            if (!editMode)
                return false;

            // In edit mode every command key goes to OnKeyDown through reflection and is reported
            // as handled.
            System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod("OnKeyDown", System.
                Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            methodInfo.Invoke(this, new object[] { new KeyEventArgs(keyData) });

            return true;
        }

        public void setData(string val)
        {
            this.implantableDeviceGF.setData(val);
        }

        private void showInactiveCB_CheckedChanged(object sender, EventArgs e)
        {
            this.implantableDeviceGF.reload(this.showInactiveCB.Checked);
        }

        /// <summary>
        /// components exists only after InitializeComponent has run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.titleLbl = new System.Windows.Forms.Label();
            this.implantableDeviceGF = new Callaren.ImplantableDeviceGridField();
            this.showInactiveCB = new System.Windows.Forms.CheckBox();
            this.controlSizeBarUserCtrl1 = new DORSAREN.ControlSizeBarUserCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.implantableDeviceGF)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLbl
            // 
            this.titleLbl.AutoSize = true;
            this.titleLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLbl.ForeColor = System.Drawing.Color.Navy;
            this.titleLbl.Location = new System.Drawing.Point(3, 3);
            this.titleLbl.Name = "titleLbl";
            this.titleLbl.Size = new System.Drawing.Size(40, 16);
            this.titleLbl.TabIndex = 1;
            this.titleLbl.Text = "Title:";
            // 
            // implantableDeviceGF
            // 
            this.implantableDeviceGF.Acctid = 0;
            this.implantableDeviceGF.AllowUserToOrderColumns = true;
            this.implantableDeviceGF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.implantableDeviceGF.AutoGenerateColumns = false;
            this.implantableDeviceGF.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.implantableDeviceGF.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.implantableDeviceGF.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.implantableDeviceGF.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.implantableDeviceGF.DefaultCellStyle = dataGridViewCellStyle2;
            this.implantableDeviceGF.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.implantableDeviceGF.GridColor = System.Drawing.Color.Navy;
            this.implantableDeviceGF.Location = new System.Drawing.Point(3, 22);
            this.implantableDeviceGF.MultiSelect = false;
            this.implantableDeviceGF.Name = "implantableDeviceGF";
            this.implantableDeviceGF.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.implantableDeviceGF.RowHeadersVisible = false;
            this.implantableDeviceGF.Size = new System.Drawing.Size(815, 116);
            this.implantableDeviceGF.TabIndex = 2;
            // 
            // showInactiveCB
            // 
            this.showInactiveCB.AutoSize = true;
            this.showInactiveCB.Location = new System.Drawing.Point(559, 2);
            this.showInactiveCB.Name = "showInactiveCB";
            this.showInactiveCB.Size = new System.Drawing.Size(94, 17);
            this.showInactiveCB.TabIndex = 3;
            this.showInactiveCB.Text = "Show Inactive";
            this.showInactiveCB.UseVisualStyleBackColor = true;
            this.showInactiveCB.CheckedChanged += new System.EventHandler(this.showInactiveCB_CheckedChanged);
            // 
            // controlSizeBarUserCtrl1
            // 
            this.controlSizeBarUserCtrl1.Location = new System.Drawing.Point(663, 1);
            this.controlSizeBarUserCtrl1.Name = "controlSizeBarUserCtrl1";
            this.controlSizeBarUserCtrl1.Size = new System.Drawing.Size(156, 19);
            this.controlSizeBarUserCtrl1.TabIndex = 4;
            // 
            // ImplantableDeviceCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlSizeBarUserCtrl1);
            this.Controls.Add(this.showInactiveCB);
            this.Controls.Add(this.implantableDeviceGF);
            this.Controls.Add(this.titleLbl);
            this.Name = "ImplantableDeviceCtrl";
            this.Size = new System.Drawing.Size(823, 143);
            ((System.ComponentModel.ISupportInitialize)(this.implantableDeviceGF)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
