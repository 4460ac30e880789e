/*
 * Shows a CareTeamGridField under a bold title label, with a size bar in the top right corner, and
 * passes the grid's text and data through the control. The child controls are built either by the
 * constructor or later by init(). Until one of them runs, titleLbl and careTeamGF are null. So the
 * FieldWrapper constructor needs initializeComponent true whenever the field has text, and Text
 * and setData need the grid to exist first.
 */
using normeto.libs;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;


namespace Callaren
{
    /// <summary>
    /// Hosts a titled care team grid. The grid supplies both the Text and the data.
    /// </summary>
    public class CareTeamCtrl : UserControl, ElteVel.IGridFieldContainerControl
    {
        #region member vars
        /// <summary>
        /// The wrapper given to the FieldWrapper constructor; it stays null for the other
        /// constructors.
        /// </summary>
        public FieldWrapper fieldWrap;
        /// <summary>
        /// Read by ProcessCmdKey on every command key, so a change takes effect on the next key
        /// press.
        /// </summary>
        public bool editMode;
        private Label titleLbl;
        private CareTeamGridField careTeamGF;
        private DORSAREN.ControlSizeBarUserCtrl controlSizeBarUserCtrl1;
        private System.ComponentModel.IContainer components = null;
        #endregion member vars

        #region properties
        /// <summary>
        /// Write-only. Marks every nested control read-only, then flips the enabled state of the
        /// same controls, with DataGridView passed in blackList. Nothing happens when no
        /// sub-controls are collected.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                List<Control> allControlList = null;
                // The helper fills allControlList through the ref argument; its false result skips
                // both steps below.
                if (NORMETOControl.getAllSubControls(this, ref allControlList))
                {
                    NORMETOControl.setReadOnly(value, allControlList);

                    List<Type> blackList = new List<Type>();
                    blackList.Add(typeof(DataGridView));
                    NORMETOControl.enable(!value, blackList, allControlList);
                }
            }
        }

        public CareTeamGridField CareTeamGF
        {
            get { return careTeamGF; }
            set { careTeamGF = value; }
        }

        /// <summary>
        /// Text belongs to the grid, not the title label, so the grid must exist before this is
        /// used.
        /// </summary>
        public override string Text
        {
            get { return CareTeamGF.Text; }
            set { CareTeamGF.Text = value; }
        }
        #endregion properties

        public CareTeamCtrl()
        {
            InitializeComponent();
        }

        public CareTeamCtrl(bool initializeComponent)
        {
            // With false, every child field stays null until init() is called.
            if (initializeComponent)
                InitializeComponent();
        }

        /// <summary>
        /// The title label keeps its "Title:" default unless the field has non-empty text.
        /// </summary>
        public CareTeamCtrl(FieldWrapper fieldWrap, bool initializeComponent = true) : this(initializeComponent)
        {
            this.fieldWrap = fieldWrap;
            // A null wrapper or field leaves the default title in place.
            if (fieldWrap != null && fieldWrap.field != null)
            {
                if (!string.IsNullOrEmpty(fieldWrap.field.text))
                    titleLbl.Text = fieldWrap.field.text;
            }
        }

        /// <summary>
        /// Builds the child controls for instances created with initializeComponent false.
        /// </summary>
        public void init()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Outside edit mode, keys follow normal processing. In edit mode every command key goes to
        /// OnKeyDown and is reported handled, so the default handling for that key is skipped.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!editMode)
                return false;

            // A protected method declared on Control is still found through the runtime type.
            // Invoke dispatches virtually, so a subclass override runs, and the base OnKeyDown
            // raises this control's KeyDown event.
            MethodInfo method = this.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(this, new object[] { new KeyEventArgs(keyData) });
            return true;
        }

        public void setData(string val)
        {
            // Passes the value straight to the grid; this throws if the grid has not been built
            // yet.
            CareTeamGF.setData(val);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and EndInit bracket the grid's setup so its properties are applied as one
        /// batch. AutoGenerateColumns is false, so binding data adds no columns of its own.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            this.titleLbl = new Label();
            this.careTeamGF = new CareTeamGridField();
            this.controlSizeBarUserCtrl1 = new DORSAREN.ControlSizeBarUserCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.careTeamGF)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLbl
            // 
            this.titleLbl.AutoSize = true;
            this.titleLbl.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.titleLbl.ForeColor = Color.Navy;
            this.titleLbl.Location = new Point(3, 3);
            this.titleLbl.Name = "titleLbl";
            this.titleLbl.Size = new Size(40, 16);
            this.titleLbl.TabIndex = 1;
            this.titleLbl.Text = "Title:";
            // 
            // careTeamGF
            // 
            this.careTeamGF.AllowUserToOrderColumns = true;
            this.careTeamGF.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.careTeamGF.AutoGenerateColumns = false;
            this.careTeamGF.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.careTeamGF.BackgroundColor = Color.FromArgb(192, 192, 255);
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = Color.FromArgb(0, 0, 192);
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.careTeamGF.ColumnHeadersDefaultCellStyle = headerStyle;
            this.careTeamGF.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.True;
            this.careTeamGF.DefaultCellStyle = cellStyle;
            this.careTeamGF.EditMode = DataGridViewEditMode.EditOnEnter;
            this.careTeamGF.GridColor = Color.Navy;
            this.careTeamGF.Location = new Point(3, 22);
            this.careTeamGF.MultiSelect = false;
            this.careTeamGF.Name = "careTeamGF";
            this.careTeamGF.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.careTeamGF.RowHeadersVisible = false;
            this.careTeamGF.Size = new Size(815, 116);
            this.careTeamGF.TabIndex = 2;
            // 
            // controlSizeBarUserCtrl1
            // 
            this.controlSizeBarUserCtrl1.Location = new Point(663, 0);
            this.controlSizeBarUserCtrl1.Name = "controlSizeBarUserCtrl1";
            this.controlSizeBarUserCtrl1.Size = new Size(156, 19);
            this.controlSizeBarUserCtrl1.TabIndex = 5;
            // 
            // CareTeamCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.controlSizeBarUserCtrl1);
            this.Controls.Add(this.careTeamGF);
            this.Controls.Add(this.titleLbl);
            this.Name = "CareTeamCtrl";
            this.Size = new Size(823, 143);
            ((System.ComponentModel.ISupportInitialize)(this.careTeamGF)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
