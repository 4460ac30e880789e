/*
 * Keeps shared, periodically refreshed caches of billing codes and modifiers, and a user control
 * that hosts a billing grid field. BillingCollection exposes two lazily created shared instances,
 * one of them including inactive codes; on access, each is reloaded from NORMETOAdmin.Admin once
 * it is more than five minutes old. Each reload rebuilds sorted object lists and sorted string
 * lists under the instance lock. The getters hand back results of ValneVo.getNewList, except
 * ModCodeStrSortedList, which returns its field. BillingGridControl forwards data calls to its
 * BillingGridField and, while editMode is set, routes command keys to OnKeyDown.
 */
using System;
using System.Windows.Forms;
using DORSAREN;
using System.Reflection;
using System.Collections.Generic;
using ICSharpCode;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using normeto.opti.utilities;


namespace normeto.libs
{
    public class BillingCollection
    {

        /// <summary>
        /// Taken by every instance getter and by reloadCodes, so a getter reads either before or
        /// after a rebuild, never partway through one.
        /// </summary>
        public readonly object instLockObj = new object();
        public BillingCollection(bool getInactive)
        {
            this.getInactive = getInactive;
        }
        /// <summary>
        /// Static lock shared by both singleton properties, so creation and the age check for
        /// either instance run one caller at a time.
        /// </summary>
        private static readonly object lockObj = new object();

        private static BillingCollection billColl;
        private static BillingCollection billCollWithInactive;
        public static BillingCollection BillColl
        {
            get
            {
                lock (lockObj)
                {
                    setup(ref billColl, false);
                    return billColl;
                }
            }
        }
        public static BillingCollection BillCollWithInactive
        {
            get
            {
                lock (lockObj)
                {
                    setup(ref billCollWithInactive, true);
                    return billCollWithInactive;
                }
            }
        }
        /// <summary>
        /// First access: billColl is null, so a new instance is made and reloadCodes stays true
        /// because no date is set yet; it loads and is stamped. Later access three minutes on gives
        /// false and no reload; six minutes on gives true. The reload runs while lockObj is held,
        /// so callers of either property wait for it.
        /// </summary>
        private static void setup(ref BillingCollection billColl, bool getInactive)
        {
            bool reloadCodes = false;
            if (billColl == null)
            {
                billColl = new BillingCollection(getInactive);
                reloadCodes = true;
            }
            // Only an instance that has already been stamped can cancel the reload; a fresh one
            // keeps the true set just above.
            if (billColl.lastReloadDate.HasValue)
            {
                reloadCodes = (DateTime.Now - billColl.lastReloadDate.Value).TotalMinutes > 5.0;
            }
            if (reloadCodes)
            {
                billColl.reloadCodes();
                billColl.lastReloadDate = DateTime.Now;
            }
        }

        /// <summary>
        /// Set only by setup; calling reloadCodes directly leaves it unchanged.
        /// </summary>
        DateTime? lastReloadDate = null;
        /// <summary>
        /// Passed to getBills to choose whether inactive codes are fetched.
        /// </summary>
        bool getInactive = false;

        /// <summary>
        /// Public fields, so code that reads them directly bypasses instLockObj.
        /// </summary>
        public List<Billing> billIdSortedList;
        public List<Billing> billProcidSortedList;
        private List<string> billIdStrList, billProcIdStrList, billDescStrList;
        private List<Billing_Mod> modList;
        private List<string> modCodeStrList, modCodeStrSortedList, modDescStrList;

        public List<Billing> BillIdSortedList
        {
            get
            {
                lock (instLockObj)
                {
                    return ValneVo.getNewList<Billing>(billIdSortedList);
                }
            }
        }
        public List<Billing> BillProcidSortedList
        {
            get
            {
                lock (instLockObj)
                {
                    return ValneVo.getNewList<Billing>(billProcidSortedList);
                }
            }
        }
        public List<string> BillIdStrList
        {
            get
            {
                lock (instLockObj)
                {
                    return ValneVo.getNewList<string>(billIdStrList);
                }
            }
        }
        public List<string> BillProcIdStrList
        {
            get
            {
                lock (instLockObj)
                {
                    return ValneVo.getNewList<string>(billProcIdStrList);
                }
            }
        }
        public List<string> BillDescStrList
        {
            get
            {
                lock (instLockObj)
                {
                    return ValneVo.getNewList<string>(billDescStrList);
                }
            }
        }
        public List<Billing_Mod> ModList
        {
            get
            {
                lock (instLockObj)
                {
                    return ValneVo.getNewList<Billing_Mod>(modList);
                }
            }
        }
        public List<string> ModCodeStrList
        {
            get
            {
                lock (instLockObj)
                {
                    return ValneVo.getNewList<string>(modCodeStrList);
                }
            }
        }
        /// <summary>
        /// Returns the field itself rather than a getNewList result, unlike the other getters.
        /// </summary>
        public List<string> ModCodeStrSortedList
        {
            get
            {
                lock (instLockObj)
                {
                    return modCodeStrSortedList;
                }
            }
        }
        public List<string> ModDescStrList
        {
            get
            {
                lock (instLockObj)
                {
                    return ValneVo.getNewList<string>(modDescStrList);
                }
            }
        }
        public void reloadCodes()
        {
            reloadCodes(true);
        }
        /// <summary>
        /// With db false, or with no Admin, nothing is fetched and the existing lists are only
        /// re-sorted and their string lists rebuilt. The single &amp; evaluates both operands
        /// before testing.
        /// </summary>
        public void reloadCodes(bool db)
        {

            lock (instLockObj)
            {

                if (NORMETOAdmin.Admin != null & db)
                {
                    billIdSortedList = new List<Billing>(NORMETOAdmin.Admin.getBills(getInactive));
                    modList = new List<Billing_Mod>(NORMETOAdmin.Admin.getBillMods());
                }
                ValneVo.Sort<Billing>(ref billIdSortedList, Billing.Billing_CompareBillid());
                // Derived from the bill-id list after its sort, then re-sorted by procedure id.
                billProcidSortedList = ValneVo.getNewList<Billing>(billIdSortedList);
                ValneVo.Sort<Billing>(ref billProcidSortedList, Billing.Billing_CompareProcId());

                Billing.getStrings(ValneVo.ToArray<Billing>(billIdSortedList), out billIdStrList, out billProcIdStrList, out billDescStrList);
                Billing_Mod.getStrings(ValneVo.ToArray<Billing_Mod>(modList), out modCodeStrList, out modDescStrList);

                modCodeStrSortedList = ValneVo.getNewList<string>(modCodeStrList);
                ValneVo.Sort<string>(ref modCodeStrSortedList, NORMETOString.CompareNormal());

                ValneVo.Sort<string>(ref billIdStrList, NORMETOString.CompareNormal());
                ValneVo.Sort<string>(ref billProcIdStrList, NORMETOString.CompareNormal());
                ValneVo.Sort<string>(ref billDescStrList, NORMETOString.CompareNormal());
                ValneVo.Sort<string>(ref modCodeStrList, NORMETOString.CompareNormal());
                ValneVo.Sort<string>(ref modDescStrList, NORMETOString.CompareNormal());

            }

        }


    }
    public class BillingGridControl : UserControl, IDisposable, ElteVel.IGridFieldContainerControl
    {
        public FieldWrapper fieldWrap;
        public EventHandler<BillingGridControlEventArgs> eh;
        public bool editMode = false;
        /// <summary>
        /// If gathering the sub-controls fails, nothing changes. Otherwise every sub-control gets
        /// the read-only value, and combo boxes, buttons and grids are also enabled only when the
        /// value is false.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                List<Control> ctrls = null;
                if (!NORMETOControl.getAllSubControls(this, ref ctrls)) return;
                NORMETOControl.setReadOnly(value, ctrls);
                List<Type> types = new List<System.Type>();
                types.Add(typeof(System.Windows.Forms.ComboBox));
                types.Add(typeof(System.Windows.Forms.Button));
                types.Add(typeof(DataGridView));
                NORMETOControl.enable(!value, types, ctrls);
            }
        }
        public BillingGridField BillGF
        {
            get { return billGF; }
            set { billGF = value; }
        }
        private BillingGridField billGF;
        private DORSAREN.ControlSizeBarUserCtrl controlSizeBarUserCtrl1;

        /// <summary>
        /// Reads and writes go to BillGF. A write runs ErrorCheckAndCorrectCodes straight after
        /// storing, so the stored text can differ from the value assigned.
        /// </summary>
        public override string Text
        {
            get { return BillGF.Text; }
            set
            {
                BillGF.Text = value;
                BillGF.ErrorCheckAndCorrectCodes();
            }
        }
        /// <summary>
        /// Chains with no field wrapper and no handler, but still builds the layout.
        /// </summary>
        public BillingGridControl() : this(null, null, true)
        {
        }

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.billGF = new normeto.libs.BillingGridField();
            this.controlSizeBarUserCtrl1 = new DORSAREN.ControlSizeBarUserCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.billGF)).BeginInit();
            this.SuspendLayout();
            // 
            // billGF
            // 
            this.billGF.AllowUserToOrderColumns = true;
            this.billGF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.billGF.AutoGenerateColumns = false;
            this.billGF.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.billGF.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.billGF.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.billGF.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.billGF.DefaultCellStyle = dataGridViewCellStyle4;
            this.billGF.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.billGF.GridColor = System.Drawing.Color.Navy;
            this.billGF.Location = new System.Drawing.Point(4, 22);
            this.billGF.MultiSelect = false;
            this.billGF.Name = "billGF";
            this.billGF.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.billGF.RowHeadersVisible = false;
            this.billGF.Size = new System.Drawing.Size(815, 98);
            this.billGF.TabIndex = 3;
            // 
            // controlSizeBarUserCtrl1
            // 
            this.controlSizeBarUserCtrl1.Location = new System.Drawing.Point(664, 0);
            this.controlSizeBarUserCtrl1.Name = "controlSizeBarUserCtrl1";
            this.controlSizeBarUserCtrl1.Size = new System.Drawing.Size(156, 19);
            this.controlSizeBarUserCtrl1.TabIndex = 5;
            // 
            // BillingGridControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.controlSizeBarUserCtrl1);
            this.Controls.Add(this.billGF);
            this.MinimumSize = new System.Drawing.Size(823, 125);
            this.Name = "BillingGridControl";
            this.Size = new System.Drawing.Size(823, 125);
            ((System.ComponentModel.ISupportInitialize)(this.billGF)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// When initializeComponent is false, billGF stays null, and Text, setData and the other
        /// instance forwarders depend on it.
        /// </summary>
        public BillingGridControl(FieldWrapper fieldWrap, EventHandler<BillingGridControlEventArgs> eh, bool initializeComponent = true)
        {

            this.fieldWrap = fieldWrap;
            this.eh = eh;
            if (initializeComponent) InitializeComponent();
            return;
        }
        /// <summary>
        /// Drops the handler reference before the base disposal.
        /// </summary>
        public new void Dispose()
        {
            this.eh = null;
            base.Dispose();
        }

        /// <summary>
        /// Outside edit mode it returns false, so the key follows normal processing. In edit mode
        /// every command key is passed to the nonpublic OnKeyDown inherited from Control, through
        /// reflection, and reported as handled, so base command handling for it does not run.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!editMode) return false;
            MethodInfo mi = this.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
            mi.Invoke(this, new[] { new KeyEventArgs(keyData) });
            return true;  // signal that we've processed this key 
        }

        public void setData(string val)
        {
            billGF.setData(val);
        }
        public void addBillWrapList(List<BillingWrapper> billWrapList)
        {
            billGF.addBillWrapList(billWrapList);
        }
        /// <summary>
        /// The out value is reset first, and the grid field's result decides both it and the return
        /// value.
        /// </summary>
        public bool getBillWrapList(out List<BillingWrapper> billWrapList)
        {
            billWrapList = null;
            return billGF.getBillWrapList(out billWrapList);

        }
        /// <summary>
        /// Static overloads parse xml against a wrapper or a Field through BillingGridField,
        /// without needing a control instance.
        /// </summary>
        public static bool getBillWrapList(FieldWrapper fieldWrap, string xml, out List<BillingWrapper> billWrapList)
        {
            billWrapList = null;
            return BillingGridField.getBillWrapList(fieldWrap, xml, out billWrapList);
        }
        public static bool getBillWrapList(Field field, string xml, out List<BillingWrapper> billWrapList)
        {
            billWrapList = null;
            return BillingGridField.getBillWrapList(field, xml, out billWrapList);
        }
    }

    /// <summary>
    /// Payload for the eh handler type held by BillingGridControl; its one flag is fixed at
    /// construction.
    /// </summary>
    public class BillingGridControlEventArgs : EventArgs
    {
        public bool importFromLast;
        public BillingGridControlEventArgs(bool importFromLast)
        {
            this.importFromLast = importFromLast;
        }
    }
}
