/*
 * Shows a titled vital sign grid with a size bar above its right end, and hands Text and setData
 * straight to the grid. Construction has two paths: the usual constructors build the child
 * controls at once, while the bool constructor with false leaves them null until init is called.
 * The wrapper constructor also sets the grid's account id and may replace the title text. ReadOnly
 * walks every sub-control, and ProcessCmdKey sends command keys to OnKeyDown whenever editMode is
 * set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using normeto.libs;
using DORSAREN;
using ElteVel;

namespace Callaren
{
    /// <summary>
    /// Hosts a titled vital sign grid of a medical record; the grid supplies both the Text and the data.
    /// </summary>
    public class VitalSignCtrl : UserControl, IGridFieldContainerControl
    {
        /// <summary>
        /// Stored by the wrapper constructor, which also uses its field text for the title.
        /// </summary>
        public FieldWrapper fieldWrap;
        /// <summary>
        /// Public switch read by ProcessCmdKey; while true, command keys are taken over instead of
        /// going on to normal handling.
        /// </summary>
        public bool editMode;

        private Label titleLbl;
        private VitalSignGridField vitalSignGF;
        private ControlSizeBarUserCtrl controlSizeBarUserCtrl1;

        public bool ReadOnly
        {
            set
            {
                // Passed by ref so the helper can supply the list that both calls below act on.
                List<Control> controls = null;
                // If the sub-controls cannot be collected, nothing is changed.
                if (!NORMETOControl.getAllSubControls(this, ref controls))
                    return;

                NORMETOControl.setReadOnly(value, controls);

                // Grids are also disabled while read-only and enabled again when it is cleared.
                var forTypes = new List<Type>();
                forTypes.Add(typeof(DataGridView));

                NORMETOControl.enable(!value, forTypes, controls);
            }
        }

        public VitalSignGridField VitalSignGF
        {
            get { return vitalSignGF; }
            set { vitalSignGF = value; }
        }

        /// <summary>
        /// Text belongs to the grid, not to the title label, so it needs the components built;
        /// before that vitalSignGF is null and both accessors throw.
        /// </summary>
        public override string Text
        {
            get
            {
                return vitalSignGF.Text;
            }
            set
            {
                vitalSignGF.Text = value;
            }
        }
        
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose; it stays null for an instance
        /// built with false until init runs.
        /// </summary>
        private IContainer components = null;

        public VitalSignCtrl()
        {
            InitializeComponent();
        }

        public VitalSignCtrl(bool initializeComponent)
        {
            if (initializeComponent) InitializeComponent();
        }

        /// <summary>
        /// The grid must exist before Acctid is set, so this overload needs initializeComponent
        /// true. The title keeps its designer "Title:" when the field text is missing or empty.
        /// </summary>
        public VitalSignCtrl(FieldWrapper fieldWrap, int acctid, bool initializeComponent = true) : this(initializeComponent)
        {
            this.fieldWrap = fieldWrap;
            vitalSignGF.Acctid = acctid;
            if (fieldWrap != null && fieldWrap.field != null && !String.IsNullOrEmpty(fieldWrap.field.text))
                titleLbl.Text = fieldWrap.field.text;
        }

        /// <summary>
        /// Builds the components for instances created with initializeComponent false.
        /// </summary>
        public void init()
        {
            InitializeComponent();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Outside edit mode, returning false lets the key go on to normal handling.
            if (!editMode)
                return false;

            // Raises this control's own protected OnKeyDown with the key while editing. Returning
            // true marks the key as handled, so it gets no further command-key processing.
            MethodInfo mi = GetType().GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            // Invoke on a virtual method dispatches to the runtime type, so a subclass override of
            // OnKeyDown gets the KeyEventArgs built from keyData, modifier bits included.
            mi.Invoke(this, new object[] { new KeyEventArgs(keyData) });

            return true;
        }

        public void setData(string val)
        {
            vitalSignGF.setData(val);
        }


        protected override void Dispose(bool disposing)
        {
            // The null check covers an instance created with initializeComponent false whose init
            // was never called.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The grid is anchored on all four sides, so it stretches with the control. Its setup sits
        /// between BeginInit and EndInit, so its properties are applied as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle SecondaryHeaderCellFormatDataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle PrimaryCellFormatDataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();

            this.components = new System.ComponentModel.Container();
            this.titleLbl = new System.Windows.Forms.Label();
            this.vitalSignGF = new VitalSignGridField();
            this.controlSizeBarUserCtrl1 = new DORSAREN.ControlSizeBarUserCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.vitalSignGF)).BeginInit();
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
            // vitalSignGF
            // 
            this.vitalSignGF.Acctid = 0;
            this.vitalSignGF.AllowUserToOrderColumns = true;
            this.vitalSignGF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vitalSignGF.AutoGenerateColumns = false;
            this.vitalSignGF.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.vitalSignGF.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            SecondaryHeaderCellFormatDataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            SecondaryHeaderCellFormatDataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Control;
            SecondaryHeaderCellFormatDataGridViewCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            SecondaryHeaderCellFormatDataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            SecondaryHeaderCellFormatDataGridViewCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            SecondaryHeaderCellFormatDataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            SecondaryHeaderCellFormatDataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.vitalSignGF.ColumnHeadersDefaultCellStyle = SecondaryHeaderCellFormatDataGridViewCellStyle;
            this.vitalSignGF.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            PrimaryCellFormatDataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            PrimaryCellFormatDataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Window;
            PrimaryCellFormatDataGridViewCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PrimaryCellFormatDataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            PrimaryCellFormatDataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            PrimaryCellFormatDataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            PrimaryCellFormatDataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.vitalSignGF.DefaultCellStyle = PrimaryCellFormatDataGridViewCellStyle;
            this.vitalSignGF.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.vitalSignGF.GridColor = System.Drawing.Color.Navy;
            this.vitalSignGF.Location = new System.Drawing.Point(3, 22);
            this.vitalSignGF.MultiSelect = false;
            this.vitalSignGF.Name = "vitalSignGF";
            this.vitalSignGF.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.vitalSignGF.RowHeadersVisible = false;
            this.vitalSignGF.Size = new System.Drawing.Size(815, 116);
            this.vitalSignGF.TabIndex = 2;
            // 
            // controlSizeBarUserCtrl1
            // 
            this.controlSizeBarUserCtrl1.Location = new System.Drawing.Point(663, 0);
            this.controlSizeBarUserCtrl1.Name = "controlSizeBarUserCtrl1";
            this.controlSizeBarUserCtrl1.Size = new System.Drawing.Size(156, 19);
            this.controlSizeBarUserCtrl1.TabIndex = 5;
            // 
            // VitalSignCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlSizeBarUserCtrl1);
            this.Controls.Add(this.vitalSignGF);
            this.Controls.Add(this.titleLbl);
            this.Name = "VitalSignCtrl";
            this.Size = new System.Drawing.Size(823, 143);
            ((System.ComponentModel.ISupportInitialize)(this.vitalSignGF)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
