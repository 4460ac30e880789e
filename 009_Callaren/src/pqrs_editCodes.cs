/*
 * Presents a dialog for editing a collection of code ranges in a CodeGridField, then hands the
 * edited collection back to the caller through an event handler when the user saves. The four
 * shorter constructors all forward to the full one, which stores every argument in fields, builds
 * the designer controls, creates the grid from those fields and then sizes the form by mode and
 * code type. An All Codes check box is shown only when allowAll is true. While it is checked, the
 * grid and Clear button are disabled, and its state is written onto the saved collection. Codes
 * can also be entered in bulk through a parser dialog, which builds a new collection and loads it
 * into the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti;
using normeto.opti.allscript;
using normeto.opti.gateway;
using normeto.opti.medlineplus;
using normeto.opti.printing;
using normeto.opti.utilities;
using static normeto.word.ExportToWord;
using sharpPDF;
using ZenviBex;
using DORSAREN;
using ElteVel;
using BRIBERO;
using normeto.opti.codesafe;
using System.Web;
using EasyAppt = normeto.opti.easyappt;
using WelneVex;

namespace Callaren
{
    public class pqrs_editCodes : Form
    {
        private NORMETOAdmin admin;

        /// <summary>
        /// Selects the layout: Normal shows a Clear button and a width that depends on codeType,
        /// Condition hides Clear and always uses the wider size, and any other mode keeps the grid
        /// size set in setupCodeGridField.
        /// </summary>
        private CodeGridField.Mode mode;

        /// <summary>
        /// When false the All Codes check box is both disabled and hidden; the third and fourth
        /// constructors always pass false here.
        /// </summary>
        private bool allowAll;

        private bool range;

        private CodeType.Type? codeType;

        private CodeType.SubType? subCodeType;

        private CodeRangeCollection codeColl;

        /// <summary>
        /// sendingCodeRange, assocCodeType and assocCodeColl are only passed on to the
        /// CodeGridField constructor; this form does not read them otherwise.
        /// </summary>
        private CodeRange sendingCodeRange;

        private CodeType.Type? assocCodeType;

        private CodeRangeCollection assocCodeColl;

        /// <summary>
        /// Invoked on each save with the collection read back from the grid and gridLocation; the
        /// form closes right after, so the caller gets the result only through this handler.
        /// </summary>
        private EventHandler<CodeRangeCollEventArgs> eh;

        /// <summary>
        /// Places nothing on this form; it is only handed back to the caller inside
        /// CodeRangeCollEventArgs on save.
        /// </summary>
        private Point gridLocation;

        private CodeGridField codeGridField;

        public bool modified = false;

        private System.Windows.Forms.Button saveBtn;

        private System.Windows.Forms.Button clearBtn;

        private normeto.libs.NORMETOCheckBox allCodesCB;

        private System.Windows.Forms.Button parseCodesFromTxtBtn;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Forwards with no sub type, sending range or associated codes.
        /// </summary>
        public pqrs_editCodes(NORMETOAdmin admin, CodeGridField.Mode mode, bool allowAll, bool range,
                                    CodeType.Type? codeType, CodeRangeCollection codeColl,
                                    EventHandler<CodeRangeCollEventArgs> eh, Point gridLocation)
            : this(admin, mode, allowAll, range, codeType, null, codeColl, null, null, null, eh, gridLocation) { }

        /// <summary>
        /// Same as the first overload but keeps the given subCodeType.
        /// </summary>
        public pqrs_editCodes(NORMETOAdmin admin, CodeGridField.Mode mode, bool allowAll, bool range,
                                    CodeType.Type? codeType, CodeType.SubType? subCodeType,
                                    CodeRangeCollection codeColl,
                                    EventHandler<CodeRangeCollEventArgs> eh, Point gridLocation)
            : this(admin, mode, allowAll, range, codeType, subCodeType, codeColl, null, null, null, eh, gridLocation) { }

        /// <summary>
        /// Forwards with allowAll forced to false and a sendingCodeRange, leaving the sub type and
        /// associated codes null.
        /// </summary>
        public pqrs_editCodes(NORMETOAdmin admin, CodeGridField.Mode mode, bool range, CodeRange sendingCodeRange,
                                    CodeType.Type? codeType, CodeRangeCollection codeColl,
                                    EventHandler<CodeRangeCollEventArgs> eh, Point gridLocation)
            : this(admin, mode, false, range, codeType, null, codeColl, sendingCodeRange, null, null, eh, gridLocation) { }

        /// <summary>
        /// Forwards with allowAll false and an associated code type and collection for the grid.
        /// </summary>
        public pqrs_editCodes(NORMETOAdmin admin, CodeGridField.Mode mode, bool range, CodeType.Type? codeType,
                                    CodeRangeCollection codeColl, CodeType.Type? assocCodeType,
                                    CodeRangeCollection assocCodeColl,
                                    EventHandler<CodeRangeCollEventArgs> eh, Point gridLocation)
            : this(admin, mode, false, range, codeType, null, codeColl, null, assocCodeType, assocCodeColl, eh, gridLocation) { }

        public pqrs_editCodes(NORMETOAdmin admin, CodeGridField.Mode mode, bool allowAll, bool range, CodeType.Type? codeType,
                                CodeType.SubType? subCodeType, CodeRangeCollection codeColl,
                                CodeRange sendingCodeRange, CodeType.Type? assocCodeType, CodeRangeCollection assocCodeColl,
                                EventHandler<CodeRangeCollEventArgs> eh, Point gridLocation)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.admin = admin;
            this.mode = mode;
            this.allowAll = allowAll;
            this.range = range;
            this.codeType = codeType;
            this.subCodeType = subCodeType;
            this.codeColl = codeColl;
            this.sendingCodeRange = sendingCodeRange;
            this.assocCodeType = assocCodeType;
            this.assocCodeColl = assocCodeColl;
            this.eh = eh;
            this.gridLocation = gridLocation;
            // InitializeComponent must run first: setupCodeGridField adds the grid to Controls,
            // and the lines below use allCodesCB and clearBtn, which exist only after the designer
            // code creates them.
            InitializeComponent();
            setupCodeGridField();

            this.allCodesCB.Enabled = this.allCodesCB.Visible = allowAll;

            if (this.mode.Equals(CodeGridField.Mode.Normal))
            {
                // Only Name changes here; the title bar text stays as InitializeComponent set it.
                this.Name = "Edit Codes";
                this.clearBtn.Enabled = this.clearBtn.Visible = true;
                bool isLongCode = false;
                // Example: Normal mode with Longitudinal_Code_Title gives a 770x448 form and a
                // 730x349 grid; any other or missing code type gives 694x448 and 653x349.
                if ((this.codeType.HasValue && this.codeType.Value.Equals(CodeType.Type.Longitudinal_Code_Title)))
                {
                    this.Size = new Size(770, 448);
                    this.codeGridField.Size = new Size(730, 349);
                    isLongCode = true;
                }
                if (!isLongCode)
                {
                    this.Size = new Size(694, 448);
                    this.codeGridField.Size = new Size(653, 349);
                }
            }
            else if (this.mode.Equals(CodeGridField.Mode.Condition))
            {
                this.Name = "Edit Code Conditions";
                this.clearBtn.Enabled = this.clearBtn.Visible = false;
                this.Size = new Size(770, 448);
                this.codeGridField.Size = new Size(730, 349);
            }

            // The handler is detached while Checked is copied from the collection, so the
            // assignment raises no CheckedChanged. It is then called directly once with null
            // arguments, so the grid and Clear button match the loaded state either way.
            if (codeColl != null)
            {
                allCodesCB.CheckedChanged -= allCodesCB_CheckedChanged;
                this.allCodesCB.Checked = codeColl.allCodes;
                allCodesCB.CheckedChanged += allCodesCB_CheckedChanged;
                allCodesCB_CheckedChanged(null, null);
            }
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            // Only the designer container is disposed here; the grid and buttons are child
            // controls and are released by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        } // Dispose

        /// <summary>
        /// Builds the grid from the stored fields, so it must run after the constructor has
        /// assigned them; each call creates and adds a new grid and replaces the codeGridField
        /// reference.
        /// </summary>
        public void setupCodeGridField()
        {
            DataGridViewCellStyle codeGridField_ColumnHeadersDefaultCellStyleNormal = new DataGridViewCellStyle();

            codeGridField = new CodeGridField(admin, mode, range, codeType, subCodeType, codeColl,
                                    sendingCodeRange, assocCodeType, assocCodeColl);
            codeGridField.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.codeGridField.AutoGenerateColumns = false;
            this.codeGridField.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            codeGridField_ColumnHeadersDefaultCellStyleNormal.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            codeGridField_ColumnHeadersDefaultCellStyleNormal.BackColor = System.Drawing.SystemColors.Control;
            codeGridField_ColumnHeadersDefaultCellStyleNormal.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            codeGridField_ColumnHeadersDefaultCellStyleNormal.ForeColor = System.Drawing.SystemColors.WindowText;
            codeGridField_ColumnHeadersDefaultCellStyleNormal.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            codeGridField_ColumnHeadersDefaultCellStyleNormal.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            codeGridField_ColumnHeadersDefaultCellStyleNormal.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.codeGridField.ColumnHeadersDefaultCellStyle = codeGridField_ColumnHeadersDefaultCellStyleNormal;
            this.codeGridField.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.codeGridField.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.codeGridField.GridColor = System.Drawing.Color.Navy;
            this.codeGridField.Location = new System.Drawing.Point(13, 48);
            this.codeGridField.MultiSelect = false;
            this.codeGridField.Name = "codeGridField";
            this.codeGridField.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.codeGridField.RowHeadersVisible = false;
            // Default size; the constructor overrides it for Normal and Condition modes.
            this.codeGridField.Size = new System.Drawing.Size(653, 349);
            this.codeGridField.TabIndex = 1036;
            this.Controls.Add(codeGridField);
            CrystalGUI.updateGUIcolors(this);
        }

        private void clearBtn_Click(object sender, EventArgs e)
        {
            // Empties the grid only; nothing reaches the caller until Save is pressed.
            codeGridField.removeAllRows();
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // The designer click passes the button as sender, so close stays true; a boxed bool
            // passed as sender sets the value that is handed to savePreset.
            bool close = true;
            if (sender != null)
            {
                if (sender is bool)
                    close = (bool)sender;
            }
            // The local collection shadows the codeColl field, which is not reassigned here.
            CodeRangeCollection codeColl = codeGridField.savePreset(close, false);
            // allCodes comes from the check box, not from the grid, so a checked box is reported
            // even when rows remain in the grid.
            codeColl.allCodes = this.allCodesCB.Checked;
            eh.Invoke(this, new CodeRangeCollEventArgs(codeColl, this.gridLocation));
            // Close runs after every save, whatever value close held.
            this.Close();
        }

        private void allCodesCB_CheckedChanged(object sender, EventArgs e)
        {
            // Checked disables both grid and Clear, and unchecked enables them; the handler is
            // detached around the update, so any CheckedChanged raised meanwhile does not run it
            // again.
            allCodesCB.CheckedChanged -= allCodesCB_CheckedChanged;
            this.codeGridField.Enabled = this.clearBtn.Enabled = !this.allCodesCB.Checked;
            allCodesCB.CheckedChanged += allCodesCB_CheckedChanged;
        }

        private void parseCodesFromTxtBtn_Click(object sender, EventArgs e)
        {
            // Without a code type the parsed codes cannot be tagged, so the button does nothing.
            if (!codeType.HasValue) return;
            pqrs_codeParser parser = new pqrs_codeParser();
            // Cancel, a null list or an empty list leaves the grid untouched.
            if (parser.ShowDialog(this).Equals(DialogResult.OK) && ValneVo.NotNullOrEmpty(parser.CodeStrList))
            {
                List<string> codeStrList = parser.CodeStrList;
                CodeRangeCollection codeColl = new CodeRangeCollection();
                List<Code> codes = null;
                foreach (string codeStr in codeStrList)
                {
                    Code code = new Code(codeStr, null);
                    // ICD10_Code_Title maps to 1, Longitudinal_Code_Title maps to 2 and every
                    // other type maps to 0; the enum name and value are stored alongside this
                    // number.
                    int codeTypeResult = 0;
                    if (codeType.Value.Equals(CodeType.Type.ICD10_Code_Title))
                    {
                        codeTypeResult = 1;
                    }
                    else if (codeType.Value.Equals(CodeType.Type.Longitudinal_Code_Title))
                    {
                        codeTypeResult = 2;
                    }
                    code.codeType = new CodeType(codeTypeResult, codeType.Value.ToString(), codeType);
                    // codes starts as null and is passed by reference to ValneVo.Add for each
                    // parsed code.
                    ValneVo.Add(ref codes, code);
                }
                codeColl.addCodes(codes);
                // The parsed codes go into the grid only; the caller receives them once Save is
                // pressed.
                codeGridField.loadCodeRangeColl(codeColl);
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pqrs_editCodes));
            this.saveBtn = new System.Windows.Forms.Button();
            this.clearBtn = new System.Windows.Forms.Button();
            this.allCodesCB = new normeto.libs.NORMETOCheckBox();
            this.parseCodesFromTxtBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.saveBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.saveBtn.ForeColor = System.Drawing.Color.White;
            this.saveBtn.Location = new System.Drawing.Point(514, 10);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(152, 32);
            this.saveBtn.TabIndex = 3;
            this.saveBtn.Text = "Save and Close";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // clearBtn
            // 
            this.clearBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.clearBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.clearBtn.ForeColor = System.Drawing.Color.White;
            this.clearBtn.Location = new System.Drawing.Point(13, 10);
            this.clearBtn.Name = "clearBtn";
            this.clearBtn.Size = new System.Drawing.Size(112, 32);
            this.clearBtn.TabIndex = 4;
            this.clearBtn.Text = "Clear";
            this.clearBtn.UseVisualStyleBackColor = false;
            this.clearBtn.Click += new System.EventHandler(this.clearBtn_Click);
            // 
            // allCodesCB
            // 
            this.allCodesCB.AutoSize = true;
            this.allCodesCB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.allCodesCB.ForeColor = System.Drawing.Color.Navy;
            this.allCodesCB.Location = new System.Drawing.Point(329, 17);
            this.allCodesCB.Name = "allCodesCB";
            this.allCodesCB.Size = new System.Drawing.Size(94, 20);
            this.allCodesCB.TabIndex = 5;
            this.allCodesCB.Text = "All Codes";
            this.allCodesCB.UseVisualStyleBackColor = true;
            this.allCodesCB.CheckedChanged += new System.EventHandler(this.allCodesCB_CheckedChanged);
            // 
            // parseCodesFromTxtBtn
            // 
            this.parseCodesFromTxtBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.parseCodesFromTxtBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.parseCodesFromTxtBtn.ForeColor = System.Drawing.Color.White;
            this.parseCodesFromTxtBtn.Location = new System.Drawing.Point(131, 10);
            this.parseCodesFromTxtBtn.Name = "parseCodesFromTxtBtn";
            this.parseCodesFromTxtBtn.Size = new System.Drawing.Size(179, 32);
            this.parseCodesFromTxtBtn.TabIndex = 6;
            this.parseCodesFromTxtBtn.Text = "Parse Codes from Text";
            this.parseCodesFromTxtBtn.UseVisualStyleBackColor = false;
            this.parseCodesFromTxtBtn.Click += new System.EventHandler(this.parseCodesFromTxtBtn_Click);
            // 
            // pqrs_editCodes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 409);
            this.Controls.Add(this.parseCodesFromTxtBtn);
            this.Controls.Add(this.allCodesCB);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.clearBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(694, 448);
            this.Name = "pqrs_editCodes";
            this.Text = "Edit Codes";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
