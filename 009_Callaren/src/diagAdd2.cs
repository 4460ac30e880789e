/*
 * Shows a small form for picking a diagnosis by code or by description, with two combo boxes
 * filled from DiagCollection.DiagColl and kept in step with each other. It runs in two modes. The
 * modeless mode reuses one static form, hides it instead of closing it, and reports the pick
 * through an event handler. The modal mode builds a new form, blocks in ShowDialog and returns the
 * form so the caller can read Diag. load fills the boxes from the given diagnosis,
 * addCmbBx_ValueChanged copies edits from one box to the other, and the Add button looks up the
 * typed code in the stored list before reporting the result or closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElteVel;
using VelteRix;


using normeto.libs;
using normeto.opti.utilities;


namespace Callaren
{
    public class DiagAdd : Form
    {
        #region variables

        /// <summary>
        /// Only the modeless path stores a form here. Because closing only hides it, once created
        /// it is reused for every later modeless call.
        /// </summary>
        private static DiagAdd diagAdd = null;

        NORMETOAdmin admin;
        DiagCode diag;
        EventHandler<DiagAddEventArgs> eh;
        bool showDialog;

        #endregion variables

        #region show

        
        #region show_consultDiag

        /// <summary>
        /// Modeless entry point: it returns nothing, and the chosen diagnosis arrives through eh
        /// when Add succeeds.
        /// </summary>
        public static void show(DiagCode existingDiag, System.EventHandler<DiagAddEventArgs> eh)
        {            
            show(existingDiag, eh, false);
        }

        #endregion

        #region show_diagAdd

        /// <summary>
        /// Modal entry point: it blocks until the dialog closes and returns the form. Check
        /// DialogResult before reading Diag, because the Close button leaves Diag as it was passed
        /// in.
        /// </summary>
        public static DiagAdd show(DiagCode existingDiag)
        {
            return show(existingDiag, null, true);
        }

        #endregion

        

        #region show_combined

        /// <summary>
        /// Both public overloads lead here. In modeless mode the static form is created and shown
        /// on the first call; on later calls it is made visible and brought to the front. Its diag,
        /// eh and mode are then replaced before load, so the boxes show the new request, and null
        /// is returned. In modal mode a new form takes the arguments through its constructor, and
        /// load runs before ShowDialog so the boxes are filled when the form appears.
        /// </summary>
        private static DiagAdd show(DiagCode existingDiag, EventHandler<DiagAddEventArgs> eh, bool showDialog)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (!showDialog)
            {
                if (diagAdd == null)
                {
                    diagAdd = new DiagAdd(false);
                    diagAdd.Show();
                }
                else
                {
                    diagAdd.Visible = true;
                    diagAdd.BringToFront();
                }

                diagAdd.diag = existingDiag;
                diagAdd.eh = eh;
                diagAdd.showDialog = showDialog;
                diagAdd.load();

                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(1)"));
                return null;
            }
            else
            {
                DiagAdd diagAdd2 = new DiagAdd(true, existingDiag, eh);
                diagAdd2.load();

                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "diagAdd2.ShowDialog();"));
                diagAdd2.ShowDialog();

                TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end(2)"));
                return diagAdd2;
            }
        }

        #endregion combined

        #endregion

        #region properties

        #region public

        public DiagCode Diag
        {
            get { return diag; }
        }

        #endregion public

        #endregion properties

        #region constructor

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The order matters: InitializeComponent creates the combo boxes that init and setup then
        /// configure and fill.
        /// </summary>
        DiagAdd(bool showDialog)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            admin = NORMETOAdmin.Admin;
            this.showDialog = showDialog;

            InitializeComponent();
            init();

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Chains to the first constructor, so setup has already run before diag and eh are stored.
        /// load must be called afterwards to show diag.
        /// </summary>
        DiagAdd(bool showDialog, DiagCode existingDiag, EventHandler<DiagAddEventArgs> eh)
            : this(showDialog)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            this.diag = existingDiag;
            this.eh = eh;

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "start"));

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        #endregion constructor

        #region init

        /// <summary>
        /// Only the modeless form intercepts closing and deactivation. The modal form closes
        /// normally so that ShowDialog can return.
        /// </summary>
        void init()
        {
            if (!showDialog)
            {
                FormClosing += new FormClosingEventHandler(this_FormClosing);
                Deactivate += new EventHandler(this_Deactivate);
            }

            setup();            
        }

        void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the shared static form alive. It is only hidden, and show
            // can display it again.
            e.Cancel = true;
            this.Visible = false;
        }

        void this_Deactivate(object sender, EventArgs e)
        {
            // Hides the modeless form as soon as another window takes focus.
            this.Visible = false;
        }

        void setup()
        {
            codeCmbBx.AutoCompleteMode = AutoCompleteMode.Suggest;
            descCmbBx.AutoCompleteMode = AutoCompleteMode.Suggest;

            codeCmbBx.AutoCompleteSource = AutoCompleteSource.ListItems;
            descCmbBx.AutoCompleteSource = AutoCompleteSource.ListItems;

            // The items are read from the shared collection once, at construction. A reused
            // modeless form keeps these items even after DiagColl reloads.
            codeCmbBx.Items.AddRange(ValneVo.ToArray<string>(DiagCollection.DiagColl.DiagCodeStrList));
            descCmbBx.Items.AddRange(ValneVo.ToArray<string>(DiagCollection.DiagColl.DiagDescStrList));

            setAddCmbBxEventHandlers(true);            
        }

        /// <summary>
        /// One handler serves both boxes and both events. Removing it with a new delegate works
        /// because delegates compare equal by target and method.
        /// </summary>
        void setAddCmbBxEventHandlers(bool add)
        {
            if (add)
            {
                codeCmbBx.SelectedIndexChanged += new EventHandler(addCmbBx_ValueChanged);
                descCmbBx.SelectedIndexChanged += new EventHandler(addCmbBx_ValueChanged);

                codeCmbBx.TextChanged += new EventHandler(addCmbBx_ValueChanged);
                descCmbBx.TextChanged += new EventHandler(addCmbBx_ValueChanged);
            }
            else
            {
                codeCmbBx.SelectedIndexChanged -= new EventHandler(addCmbBx_ValueChanged);
                descCmbBx.SelectedIndexChanged -= new EventHandler(addCmbBx_ValueChanged);

                codeCmbBx.TextChanged -= new EventHandler(addCmbBx_ValueChanged);
                descCmbBx.TextChanged -= new EventHandler(addCmbBx_ValueChanged);                
            }
        }
        #endregion init

        #region load

        /// <summary>
        /// Both boxes are cleared first. With no diag the method returns at once, with the handlers
        /// still attached. Otherwise the handlers are detached so that filling one box does not
        /// start a lookup that overwrites the other. The description comes from the stored entry
        /// whose code matches, not from diag itself.
        /// </summary>
        void load()
        {
            codeCmbBx.Text = string.Empty;
            descCmbBx.Text = string.Empty;

            if (diag == null)
                return;

            setAddCmbBxEventHandlers(false);
            if (!string.IsNullOrEmpty(diag.code))
            {
                List<DiagCode> diagLst = DiagCollection.DiagColl.DiagList;
                // Sorted with the same comparer that the search below uses.
                ValneVo.Sort<DiagCode>(ref diagLst, DiagCode.CompareCode());

                DiagCode searchDiag = new DiagCode();
                searchDiag.code = diag.code;

                DiagCode existingDiag = ValneVo.SearchList_GetFirstMatching<DiagCode>(searchDiag, diagLst, DiagCode.CompareCode());

                if (existingDiag != null)
                {
                    codeCmbBx.Text = existingDiag.code;
                    descCmbBx.Text = existingDiag.diag;
                }
                else
                {
                    codeCmbBx.Text = string.Empty;
                    descCmbBx.Text = string.Empty;
                }
            }            
            setAddCmbBxEventHandlers(true);
        }
        #endregion load

        #region event handlers

        /// <summary>
        /// Copies an edit in one box into the other. The handlers are detached while the other box
        /// is written, because its TextChanged would otherwise call back here and search again in
        /// the opposite direction. Example: typing a code that matches a stored entry fills in its
        /// description, and typing one that matches nothing clears the description. Each call
        /// fetches a fresh list from DiagCollection.DiagColl and sorts it by the field being
        /// searched.
        /// </summary>
        void addCmbBx_ValueChanged(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            if (!(sender is ComboBox))
                return;

            setAddCmbBxEventHandlers(false);

            ComboBox cmbBx = ((ComboBox)sender);
            DiagCode searchDiag = null;
            DiagCode existingDiag = null;

            if (cmbBx == codeCmbBx)
            {
                List<DiagCode> diagLst1 = DiagCollection.DiagColl.DiagList;
                ValneVo.Sort<DiagCode>(ref diagLst1, DiagCode.CompareCode());

                searchDiag = new DiagCode();
                searchDiag.code = codeCmbBx.Text != null ? codeCmbBx.Text : string.Empty;

                existingDiag = ValneVo.SearchList_GetFirstMatching<DiagCode>(searchDiag, diagLst1, DiagCode.CompareCode());

                if (existingDiag != null)
                    descCmbBx.Text = existingDiag.diag;
                else
                    descCmbBx.Text = string.Empty;
            }
            else if (cmbBx == descCmbBx)
            {
                List<DiagCode> diagLst2 = DiagCollection.DiagColl.DiagList;
                ValneVo.Sort<DiagCode>(ref diagLst2, DiagCode.CompareDesc());

                searchDiag = new DiagCode();
                searchDiag.diag = descCmbBx.Text != null ? descCmbBx.Text : string.Empty;

                existingDiag = ValneVo.SearchList_GetFirstMatching<DiagCode>(searchDiag, diagLst2, DiagCode.CompareDesc());

                if (existingDiag != null)
                    codeCmbBx.Text = existingDiag.code;
                else
                    codeCmbBx.Text = string.Empty;
            }

            setAddCmbBxEventHandlers(true);            
        }

        /// <summary>
        /// Looks up the typed code in the stored diagnoses and copies the match into diag. Empty
        /// text returns false and leaves diag untouched. A code with no match also returns false,
        /// but by then a null diag has already been replaced with a new empty DiagCode.
        /// </summary>
        bool getDiagFromAdd(ref DiagCode diag)
        {
            if (string.IsNullOrEmpty(codeCmbBx.Text))
                return false;

            if (diag == null)
                diag = new DiagCode();

            List<DiagCode> diagLst = DiagCollection.DiagColl.DiagList;
            ValneVo.Sort<DiagCode>(ref diagLst, DiagCode.CompareCode());

            DiagCode searchDiag = new DiagCode();
            searchDiag.code = codeCmbBx.Text;

            DiagCode existingDiag = ValneVo.SearchList_GetFirstMatching<DiagCode>(searchDiag, diagLst, DiagCode.CompareCode());

            if (existingDiag == null)
                return false;
            
            DiagCode.copy(ref diag, existingDiag);
            return true;
        }

        #region buttons

        void addBtn_Click(object sender, EventArgs e)
        {
            // Nothing happens when the code finds no match, so the form stays open.
            if(!getDiagFromAdd(ref diag))
                return;


            // The event fires only in modeless mode. Modal callers read Diag after ShowDialog
            // returns.
            if (eh != null && !showDialog)
                eh(this, new DiagAddEventArgs(diag));
            
            this.DialogResult = DialogResult.OK;
            // For the modeless form, this_FormClosing cancels the close and the form is only
            // hidden.
            this.Close();
        }

        void closeBtn_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion buttons

        #endregion event handlers

        #region designer

        private NORMETOGroupBox addGB;
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox descCmbBx;
        private System.Windows.Forms.ComboBox codeCmbBx;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button addBtn;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagAdd));
            this.addGB = new NORMETOGroupBox();
            this.closeBtn = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.descCmbBx = new System.Windows.Forms.ComboBox();
            this.codeCmbBx = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.addBtn = new System.Windows.Forms.Button();
            this.addGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // addGB
            // 
            this.addGB.Controls.Add(this.closeBtn);
            this.addGB.Controls.Add(this.label4);
            this.addGB.Controls.Add(this.descCmbBx);
            this.addGB.Controls.Add(this.codeCmbBx);
            this.addGB.Controls.Add(this.label3);
            this.addGB.Controls.Add(this.label2);
            this.addGB.Controls.Add(this.addBtn);
            this.addGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addGB.ForeColor = System.Drawing.Color.Navy;
            this.addGB.Location = new System.Drawing.Point(2, -4);
            this.addGB.Name = "addGB";
            this.addGB.Size = new System.Drawing.Size(399, 137);
            this.addGB.TabIndex = 3;
            this.addGB.TabStop = false;
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(319, 102);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(62, 26);
            this.closeBtn.TabIndex = 19;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 16);
            this.label4.TabIndex = 13;
            this.label4.Text = "Diag:";
            // 
            // descCmbBx
            // 
            this.descCmbBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descCmbBx.FormattingEnabled = true;
            this.descCmbBx.Location = new System.Drawing.Point(181, 62);
            this.descCmbBx.Name = "descCmbBx";
            this.descCmbBx.Size = new System.Drawing.Size(200, 24);
            this.descCmbBx.TabIndex = 12;
            // 
            // codeCmbBx
            // 
            this.codeCmbBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codeCmbBx.FormattingEnabled = true;
            this.codeCmbBx.Location = new System.Drawing.Point(9, 63);
            this.codeCmbBx.Name = "codeCmbBx";
            this.codeCmbBx.Size = new System.Drawing.Size(163, 24);
            this.codeCmbBx.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(178, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 16);
            this.label3.TabIndex = 9;
            this.label3.Text = "Description:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 16);
            this.label2.TabIndex = 8;
            this.label2.Text = "Code:";
            // 
            // addBtn
            // 
            this.addBtn.BackColor = System.Drawing.Color.Navy;
            this.addBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addBtn.ForeColor = System.Drawing.Color.White;
            this.addBtn.Location = new System.Drawing.Point(257, 102);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(57, 26);
            this.addBtn.TabIndex = 3;
            this.addBtn.Text = "Add";
            this.addBtn.UseVisualStyleBackColor = false;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // DiagAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 134);
            this.Controls.Add(this.addGB);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DiagAdd";
            this.Text = "Add Diag";
            this.addGB.ResumeLayout(false);
            this.addGB.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion designer
    }

    #region DiagAddEventArgs

    /// <summary>
    /// Carries the chosen DiagCode to the modeless caller's handler.
    /// </summary>
    public class DiagAddEventArgs : EventArgs
    {
        public DiagCode diag;
        public DiagAddEventArgs(DiagCode diag)
        {
            this.diag = diag;
        }
    }

    #endregion DiagAddEventArgs
}
