/*
 * Shows one reused window where the user picks a billing entry, and optionally a modifier, from
 * the lists held by BillingCollection.BillColl, and hands the choice to a handler the caller
 * supplies. The static show methods create the form once. On each call they store the existing
 * wrapper, the showMod flag and the handler on it, then call setUI to size the layout and load to
 * pre-fill the combo boxes. Editing a combo box runs addCmbBx_ValueChanged, which looks up the
 * matching record and copies its other fields into the sibling boxes. Pressing Add rebuilds a
 * BillingWrapper from the entered id and modifier code and passes the new and old wrappers to the
 * handler; closing only hides the window, so the same instance serves the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using normeto.libs;
using normeto.opti.utilities;

namespace Callaren
{
    /// <summary>
    /// Carries the result of the form to the handler: billWrap is the selection built when Add was
    /// pressed, and oldBillWrap is the wrapper the form was opened with, which is null when it was
    /// opened through the one-argument show.
    /// </summary>
    public class BillingAddEventArgs : EventArgs
    {
        public BillingWrapper billWrap;
        public BillingWrapper oldBillWrap;

        public BillingAddEventArgs(BillingWrapper billWrap, BillingWrapper oldBillWrap)
        {
            this.billWrap = billWrap;
            this.oldBillWrap = oldBillWrap;
        }
    }

    public class BillingAdd : Form
    {
        /// <summary>
        /// The single shared instance; it stays non-null after the first show because closing is
        /// turned into hiding rather than disposal.
        /// </summary>
        private static BillingAdd billAdd = null;
        private normeto.libs.NORMETOAdmin admin;
        /// <summary>
        /// Wrapper whose bill id and modifier are used to pre-fill the boxes; null means the form
        /// opens empty.
        /// </summary>
        private normeto.libs.BillingWrapper existingBillWrap;
        /// <summary>
        /// Controls whether the modifier row is shown, enabled and included in the layout height.
        /// </summary>
        private bool showMod;
        /// <summary>
        /// Handler raised by addBtn_Click; it is replaced on every show call, so only the most
        /// recent caller is notified.
        /// </summary>
        private EventHandler<BillingAddEventArgs> eh;

        /// <summary>
        /// Opens the form for a new entry: no existing wrapper, and with the modifier row shown.
        /// </summary>
        public static void show(EventHandler<BillingAddEventArgs> eh)
        {
            BillingAdd.show(null, true, eh);
        }

        /// <summary>
        /// The first call constructs and shows the form; later calls make the hidden instance
        /// visible again and bring it to the front. The fields must be assigned before setUI and
        /// load run, because both read showMod and load reads existingBillWrap.
        /// </summary>
        public static void show(BillingWrapper existingBillWrap, bool showMod, EventHandler<BillingAddEventArgs> eh)
        {
            TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (BillingAdd.billAdd == null)
            {
                BillingAdd.billAdd = new BillingAdd();
                BillingAdd.billAdd.Show();
            }
            else
            {
                BillingAdd.billAdd.Visible = true;
                BillingAdd.billAdd.BringToFront();
            }
            BillingAdd.billAdd.existingBillWrap = existingBillWrap;
            BillingAdd.billAdd.showMod = showMod;
            BillingAdd.billAdd.eh = eh;
            BillingAdd.billAdd.setUI();
            BillingAdd.billAdd.load();
            TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Private so that instances are only created through show; it hooks the close and
        /// deactivate events and fills the combo box item lists once for the life of the instance.
        /// </summary>
        private BillingAdd()
        {
            TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            this.admin = normeto.libs.NORMETOAdmin.Admin;
            InitializeComponent();
            this.FormClosing += this_FormClosing;
            this.Deactivate += this_Deactivate;
            this.setup();
            TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new normeto.libs.TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Cancelling the close and hiding instead keeps the singleton alive, so both the Close
        /// button and the window's close box lead back to the same instance on the next show.
        /// </summary>
        private void this_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
        }

        /// <summary>
        /// The window hides as soon as it loses activation, for example when the user clicks
        /// another window.
        /// </summary>
        private void this_Deactivate(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        /// <summary>
        /// Switches between two fixed layouts. With the modifier row, the group box and the form
        /// are 29 pixels taller (156 against 127, and 193 against 164) and the buttons move down
        /// from y 90 to y 118.
        /// </summary>
        private void setUI()
        {
            if (showMod)
            {
                this.addGB.Size = new System.Drawing.Size(620, 156);
                this.Size = new System.Drawing.Size(641, 193);
                this.addBtn.Location = new System.Drawing.Point(490, 118);
                this.closeBtn.Location = new System.Drawing.Point(552, 118);
            }
            else
            {
                this.addGB.Size = new System.Drawing.Size(620, 127);
                this.Size = new System.Drawing.Size(641, 164);
                this.addBtn.Location = new System.Drawing.Point(490, 90);
                this.closeBtn.Location = new System.Drawing.Point(552, 90);
            }
            // Setting the minimum and maximum to the current size stops the user from resizing the
            // window.
            this.MaximumSize = this.Size;
            this.MinimumSize = this.Size;
            // A chained assignment: all five modifier controls get Visible equal to showMod, and
            // the two modifier combo boxes also get Enabled equal to showMod.
            this.modLbl.Visible = this.modCodeLbl.Visible = this.modCodeCmbBx.Visible = this.modDescLbl.Visible = this.modDescCmbBx.Visible =
                this.modCodeCmbBx.Enabled = this.modDescCmbBx.Enabled = showMod;
        }

        /// <summary>
        /// Turns on suggest-style autocompletion drawn from each box's own items, and loads the
        /// item lists from BillColl. The modifier boxes are configured only when showMod is true at
        /// the time of the call.
        /// </summary>
        private void setup()
        {
            this.idCmbBx.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.codeCmbBx.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.descCmbBx.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.idCmbBx.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.codeCmbBx.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.descCmbBx.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.idCmbBx.Items.AddRange(ValneVo.ToArray<string>(BillingCollection.BillColl.BillIdStrList));
            this.codeCmbBx.Items.AddRange(ValneVo.ToArray<string>(BillingCollection.BillColl.BillProcIdStrList));
            this.descCmbBx.Items.AddRange(ValneVo.ToArray<string>(BillingCollection.BillColl.BillDescStrList));
            if (showMod)
            {
                this.modCodeCmbBx.AutoCompleteMode = AutoCompleteMode.Suggest;
                this.modDescCmbBx.AutoCompleteMode = AutoCompleteMode.Suggest;
                this.modCodeCmbBx.AutoCompleteSource = AutoCompleteSource.ListItems;
                this.modDescCmbBx.AutoCompleteSource = AutoCompleteSource.ListItems;
                this.modCodeCmbBx.Items.AddRange(ValneVo.ToArray<string>(BillingCollection.BillColl.ModCodeStrList));
                this.modDescCmbBx.Items.AddRange(ValneVo.ToArray<string>(BillingCollection.BillColl.ModDescStrList));
            }
            // Attaches the change handler last, so loading the items above does not trigger
            // lookups.
            setAddCmbBxEventHandlers(true);
        }

        /// <summary>
        /// Adds or removes addCmbBx_ValueChanged on both the SelectedIndexChanged and TextChanged
        /// events of every combo box. The modifier boxes are included only when showMod is true at
        /// the time of the call. Callers remove the handler before setting Text in code and add it
        /// back afterwards, so their own writes do not start another round of lookups.
        /// </summary>
        private void setAddCmbBxEventHandlers(bool add)
        {
            if (add)
            {
                this.idCmbBx.SelectedIndexChanged += addCmbBx_ValueChanged;
                this.codeCmbBx.SelectedIndexChanged += addCmbBx_ValueChanged;
                this.descCmbBx.SelectedIndexChanged += addCmbBx_ValueChanged;
                this.idCmbBx.TextChanged += addCmbBx_ValueChanged;
                this.codeCmbBx.TextChanged += addCmbBx_ValueChanged;
                this.descCmbBx.TextChanged += addCmbBx_ValueChanged;
                if (this.showMod)
                {
                    this.modCodeCmbBx.SelectedIndexChanged += addCmbBx_ValueChanged;
                    this.modDescCmbBx.SelectedIndexChanged += addCmbBx_ValueChanged;
                    this.modCodeCmbBx.TextChanged += addCmbBx_ValueChanged;
                    this.modDescCmbBx.TextChanged += addCmbBx_ValueChanged;
                }
            }
            else
            {
                this.idCmbBx.SelectedIndexChanged -= addCmbBx_ValueChanged;
                this.codeCmbBx.SelectedIndexChanged -= addCmbBx_ValueChanged;
                this.descCmbBx.SelectedIndexChanged -= addCmbBx_ValueChanged;
                this.idCmbBx.TextChanged -= addCmbBx_ValueChanged;
                this.codeCmbBx.TextChanged -= addCmbBx_ValueChanged;
                this.descCmbBx.TextChanged -= addCmbBx_ValueChanged;
                if (this.showMod)
                {
                    this.modCodeCmbBx.SelectedIndexChanged -= addCmbBx_ValueChanged;
                    this.modDescCmbBx.SelectedIndexChanged -= addCmbBx_ValueChanged;
                    this.modCodeCmbBx.TextChanged -= addCmbBx_ValueChanged;
                    this.modDescCmbBx.TextChanged -= addCmbBx_ValueChanged;
                }
            }
        }

        /// <summary>
        /// Clears all five boxes, then, when an existing wrapper is set, fills the bill boxes by
        /// looking up its bill id and the modifier boxes by looking up its modifier code. A lookup
        /// that finds nothing leaves that group empty, and a null or empty id or modifier is
        /// skipped.
        /// </summary>
        private void load()
        {
            this.idCmbBx.Text = String.Empty;
            this.codeCmbBx.Text = String.Empty;
            this.descCmbBx.Text = String.Empty;
            this.modCodeCmbBx.Text = String.Empty;
            this.modDescCmbBx.Text = String.Empty;
            if (this.existingBillWrap == null)
            {
                return;
            }
            // Handlers are detached while the boxes are filled, so filling the id box does not run
            // the id lookup that would fill the other boxes a second time.
            this.setAddCmbBxEventHandlers(false);
            if (this.existingBillWrap.bill != null)
            {
                if (!String.IsNullOrEmpty(this.existingBillWrap.bill.billid))
                {
                    // The list is put in bill id order with the same comparer that the search
                    // below uses; the search key is a blank Billing that holds only the bill id.
                    List<Billing> sortedList = BillingCollection.BillColl.BillIdSortedList;
                    ValneVo.Sort<Billing>(ref sortedList, Billing.Billing_CompareBillid());
                    Billing b = new Billing();
                    b.billid = this.existingBillWrap.bill.billid;
                    Billing result = ValneVo.SearchList_GetFirstMatching(b, sortedList, Billing.Billing_CompareBillid());
                    if (result != null)
                    {
                        this.idCmbBx.Text = result.billid;
                        this.codeCmbBx.Text = result.procid;
                        this.descCmbBx.Text = result.Description;
                    }
                    else
                    {
                        this.idCmbBx.Text = String.Empty;
                        this.codeCmbBx.Text = String.Empty;
                        this.descCmbBx.Text = String.Empty;
                    }
                }
            }
            if (this.existingBillWrap.mod != null)
            {
                if (!String.IsNullOrEmpty(this.existingBillWrap.mod.modifier))
                {
                    List<Billing_Mod> sortedList = BillingCollection.BillColl.ModList;
                    ValneVo.Sort<Billing_Mod>(ref sortedList, Billing_Mod.ModCodeCompare());
                    Billing_Mod b = new Billing_Mod();
                    b.modifier = this.existingBillWrap.mod.modifier;
                    Billing_Mod result = ValneVo.SearchList_GetFirstMatching(b, sortedList, Billing_Mod.ModCodeCompare());
                    if (result != null)
                    {
                        this.modCodeCmbBx.Text = result.modifier;
                        this.modDescCmbBx.Text = result.description;
                    }
                    else
                    {
                        this.modCodeCmbBx.Text = String.Empty;
                        this.modDescCmbBx.Text = String.Empty;
                    }
                }
            }
            this.setAddCmbBxEventHandlers(true);
        }

        /// <summary>
        /// Keeps the boxes of each group consistent: the box that changed is used as the search
        /// key, and the other boxes of its group get the found record's fields, or are cleared when
        /// nothing matches. For example, typing a bill id that exists fills the code and
        /// description boxes from that bill, while an unknown id empties both. Only boxes of the
        /// group that changed are written, so bill edits never touch the modifier boxes.
        /// </summary>
        private void addCmbBx_ValueChanged(object sender, EventArgs e)
        {
            if (sender != null)
                if (sender is ComboBox)
                {
                    // Detaching first stops the Text writes below from re-entering this method
                    // through TextChanged on the sibling boxes; the handler is attached again at
                    // the end.
                    this.setAddCmbBxEventHandlers(false);
                    ComboBox cmb = (ComboBox)sender;
                    Billing b = null;
                    Billing_Mod bm = null;

                    Billing billWithID = null;
                    Billing_Mod modWithCode = null;

                    if (cmb == this.idCmbBx)
                    {
                        List<Billing> sortedList = BillingCollection.BillColl.BillIdSortedList;
                        ValneVo.Sort<Billing>(ref sortedList, Billing.Billing_CompareBillid());
                        b = new Billing();
                        // A null Text becomes an empty string so the search key always holds a
                        // string.
                        b.billid = this.idCmbBx.Text == null ? String.Empty : this.idCmbBx.Text;
                        billWithID = ValneVo.SearchList_GetFirstMatching(b, sortedList, Billing.Billing_CompareBillid());
                        if (billWithID != null)
                        {
                            this.codeCmbBx.Text = billWithID.procid;
                            this.descCmbBx.Text = billWithID.Description;
                        }
                        else
                        {
                            this.codeCmbBx.Text = String.Empty;
                            this.descCmbBx.Text = String.Empty;
                        }
                    }
                    else if (cmb == this.codeCmbBx)
                    {
                        // The same shared list is sorted again, this time by procedure id, so that
                        // its order matches the comparer passed to the search.
                        List<Billing> sortedList = BillingCollection.BillColl.BillIdSortedList;
                        ValneVo.Sort<Billing>(ref sortedList, Billing.Billing_CompareProcId());
                        b = new Billing();
                        b.procid = this.codeCmbBx.Text == null ? String.Empty : this.codeCmbBx.Text;
                        billWithID = ValneVo.SearchList_GetFirstMatching(b, sortedList, Billing.Billing_CompareProcId());
                        if (billWithID != null)
                        {
                            this.idCmbBx.Text = billWithID.billid;
                            this.descCmbBx.Text = billWithID.description;
                        }
                        else
                        {
                            this.idCmbBx.Text = String.Empty;
                            this.descCmbBx.Text = String.Empty;
                        }
                    }
                    else if (cmb == this.descCmbBx)
                    {
                        // Sorted and searched by description, so a typed description fills the id
                        // and code boxes.
                        List<Billing> sortedList = BillingCollection.BillColl.BillIdSortedList;
                        ValneVo.Sort<Billing>(ref sortedList, Billing.Billing_CompareDesc());
                        b = new Billing();
                        b.description = this.descCmbBx.Text == null ? String.Empty : this.descCmbBx.Text;
                        billWithID = ValneVo.SearchList_GetFirstMatching(b, sortedList, Billing.Billing_CompareDesc());
                        if (billWithID != null)
                        {
                            this.idCmbBx.Text = billWithID.billid;
                            this.codeCmbBx.Text = billWithID.procid;
                        }
                        else
                        {
                            this.idCmbBx.Text = String.Empty;
                            this.codeCmbBx.Text = String.Empty;
                        }
                    }
                    else if (cmb == this.modCodeCmbBx)
                    {
                        // Looks up the modifier by its code and fills in its description.
                        List<Billing_Mod> sortedModList = BillingCollection.BillColl.ModList;
                        ValneVo.Sort<Billing_Mod>(ref sortedModList, Billing_Mod.ModCodeCompare());
                        bm = new Billing_Mod();
                        bm.modifier = this.modCodeCmbBx.Text == null ? String.Empty : this.modCodeCmbBx.Text;
                        modWithCode = ValneVo.SearchList_GetFirstMatching(bm, sortedModList, Billing_Mod.ModCodeCompare());
                        if (modWithCode != null)
                            this.modDescCmbBx.Text = modWithCode.description;
                        else
                            this.modDescCmbBx.Text = String.Empty;
                    }
                    else if (cmb == this.modDescCmbBx)
                    {
                        // The reverse lookup: sorted and searched by modifier description, it
                        // fills in the code.
                        List<Billing_Mod> sortedModList = BillingCollection.BillColl.ModList;
                        ValneVo.Sort<Billing_Mod>(ref sortedModList, Billing_Mod.ModDescCompare());
                        bm = new Billing_Mod();
                        bm.description = this.modDescCmbBx.Text == null ? String.Empty : this.modDescCmbBx.Text;
                        modWithCode = ValneVo.SearchList_GetFirstMatching(bm, sortedModList, Billing_Mod.ModDescCompare());
                        if (modWithCode != null)
                            this.modCodeCmbBx.Text = modWithCode.modifier;
                        else
                            this.modCodeCmbBx.Text = String.Empty;
                    }
                    this.setAddCmbBxEventHandlers(true);
                }
        }

        /// <summary>
        /// Builds the result from the current text of the boxes. It returns false when the id box
        /// is empty or the id matches no bill; otherwise it returns true with the found bill. The
        /// modifier is attached only when the modifier code box has text that matches a modifier,
        /// so an empty or unknown code still gives true, with no modifier set.
        /// </summary>
        private bool getBillWrapFromAdd(out BillingWrapper billWrap)
        {
            billWrap = null;
            if (String.IsNullOrEmpty(this.idCmbBx.Text))
                return false;
            billWrap = new BillingWrapper();
            List<Billing> billsSortedById = BillingCollection.BillColl.BillIdSortedList;
            ValneVo.Sort<Billing>(ref billsSortedById, Billing.Billing_CompareBillid());
            // Only the id box decides the bill; the code and description boxes are not read here.
            Billing addBill = new Billing();
            addBill.billid = this.idCmbBx.Text;
            Billing resultBill = ValneVo.SearchList_GetFirstMatching(addBill, billsSortedById, Billing.Billing_CompareBillid());
            if (resultBill == null)
                return false;
            billWrap.bill = resultBill;
            if (!String.IsNullOrEmpty(this.modCodeCmbBx.Text))
            {
                List<Billing_Mod> modsSortedByCode = BillingCollection.BillColl.ModList;
                ValneVo.Sort<Billing_Mod>(ref modsSortedByCode, Billing_Mod.ModCodeCompare());
                Billing_Mod addMod = new Billing_Mod();
                addMod.modifier = this.modCodeCmbBx.Text;
                Billing_Mod resultMod = ValneVo.SearchList_GetFirstMatching(addMod, modsSortedByCode, Billing_Mod.ModCodeCompare());
                if (resultMod != null)
                    billWrap.mod = resultMod;
            }
            return true;
        }

        /// <summary>
        /// Does nothing when no valid bill is entered, which keeps the window open; otherwise it
        /// passes the new wrapper and the wrapper the form was opened with to the handler, then
        /// hides the window through the FormClosing handler.
        /// </summary>
        private void addBtn_Click(object sender, EventArgs e)
        {
            BillingWrapper billAdd = null;
            if (!getBillWrapFromAdd(out billAdd))
                return;
            this.eh(this, new BillingAddEventArgs(billAdd, this.existingBillWrap));
            this.Close();
        }

        /// <summary>
        /// Close is cancelled and the window is only hidden, so it keeps its state until the next
        /// show calls load.
        /// </summary>
        private void closeBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Creates and places the controls. The positions match the layout with the modifier row;
        /// setUI then resizes the form and moves the buttons on every show.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BillingAdd));
            this.addGB = new normeto.libs.NORMETOGroupBox();
            this.closeBtn = new System.Windows.Forms.Button();
            this.modDescCmbBx = new System.Windows.Forms.ComboBox();
            this.modCodeCmbBx = new System.Windows.Forms.ComboBox();
            this.modDescLbl = new System.Windows.Forms.Label();
            this.modCodeLbl = new System.Windows.Forms.Label();
            this.modLbl = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.descCmbBx = new System.Windows.Forms.ComboBox();
            this.codeCmbBx = new System.Windows.Forms.ComboBox();
            this.idCmbBx = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.addBtn = new System.Windows.Forms.Button();
            this.addGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // addGB
            // 
            this.addGB.Controls.Add(this.closeBtn);
            this.addGB.Controls.Add(this.modDescCmbBx);
            this.addGB.Controls.Add(this.modCodeCmbBx);
            this.addGB.Controls.Add(this.modDescLbl);
            this.addGB.Controls.Add(this.modCodeLbl);
            this.addGB.Controls.Add(this.modLbl);
            this.addGB.Controls.Add(this.label4);
            this.addGB.Controls.Add(this.descCmbBx);
            this.addGB.Controls.Add(this.codeCmbBx);
            this.addGB.Controls.Add(this.idCmbBx);
            this.addGB.Controls.Add(this.label3);
            this.addGB.Controls.Add(this.label2);
            this.addGB.Controls.Add(this.label1);
            this.addGB.Controls.Add(this.addBtn);
            this.addGB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addGB.ForeColor = System.Drawing.Color.Navy;
            this.addGB.Location = new System.Drawing.Point(2, -4);
            this.addGB.Name = "addGB";
            this.addGB.Size = new System.Drawing.Size(620, 156);
            this.addGB.TabIndex = 3;
            this.addGB.TabStop = false;
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = System.Drawing.Color.Navy;
            this.closeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.ForeColor = System.Drawing.Color.White;
            this.closeBtn.Location = new System.Drawing.Point(552, 118);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(62, 26);
            this.closeBtn.TabIndex = 19;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // modDescCmbBx
            // 
            this.modDescCmbBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.modDescCmbBx.FormattingEnabled = true;
            this.modDescCmbBx.Location = new System.Drawing.Point(181, 120);
            this.modDescCmbBx.Name = "modDescCmbBx";
            this.modDescCmbBx.Size = new System.Drawing.Size(200, 24);
            this.modDescCmbBx.TabIndex = 18;
            // 
            // modCodeCmbBx
            // 
            this.modCodeCmbBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.modCodeCmbBx.FormattingEnabled = true;
            this.modCodeCmbBx.Location = new System.Drawing.Point(6, 120);
            this.modCodeCmbBx.Name = "modCodeCmbBx";
            this.modCodeCmbBx.Size = new System.Drawing.Size(163, 24);
            this.modCodeCmbBx.TabIndex = 17;
            // 
            // modDescLbl
            // 
            this.modDescLbl.AutoSize = true;
            this.modDescLbl.Location = new System.Drawing.Point(178, 101);
            this.modDescLbl.Name = "modDescLbl";
            this.modDescLbl.Size = new System.Drawing.Size(91, 16);
            this.modDescLbl.TabIndex = 16;
            this.modDescLbl.Text = "Description:";
            // 
            // modCodeLbl
            // 
            this.modCodeLbl.AutoSize = true;
            this.modCodeLbl.Location = new System.Drawing.Point(6, 101);
            this.modCodeLbl.Name = "modCodeLbl";
            this.modCodeLbl.Size = new System.Drawing.Size(49, 16);
            this.modCodeLbl.TabIndex = 15;
            this.modCodeLbl.Text = "Code:";
            // 
            // modLbl
            // 
            this.modLbl.AutoSize = true;
            this.modLbl.Location = new System.Drawing.Point(6, 85);
            this.modLbl.Name = "modLbl";
            this.modLbl.Size = new System.Drawing.Size(42, 16);
            this.modLbl.TabIndex = 14;
            this.modLbl.Text = "Mod:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 16);
            this.label4.TabIndex = 13;
            this.label4.Text = "Bill:";
            // 
            // descCmbBx
            // 
            this.descCmbBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descCmbBx.FormattingEnabled = true;
            this.descCmbBx.Location = new System.Drawing.Point(347, 53);
            this.descCmbBx.Name = "descCmbBx";
            this.descCmbBx.Size = new System.Drawing.Size(200, 24);
            this.descCmbBx.TabIndex = 12;
            // 
            // codeCmbBx
            // 
            this.codeCmbBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codeCmbBx.FormattingEnabled = true;
            this.codeCmbBx.Location = new System.Drawing.Point(175, 54);
            this.codeCmbBx.Name = "codeCmbBx";
            this.codeCmbBx.Size = new System.Drawing.Size(163, 24);
            this.codeCmbBx.TabIndex = 11;
            // 
            // idCmbBx
            // 
            this.idCmbBx.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.idCmbBx.FormattingEnabled = true;
            this.idCmbBx.Location = new System.Drawing.Point(6, 54);
            this.idCmbBx.Name = "idCmbBx";
            this.idCmbBx.Size = new System.Drawing.Size(163, 24);
            this.idCmbBx.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(344, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 16);
            this.label3.TabIndex = 9;
            this.label3.Text = "Description:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(172, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 16);
            this.label2.TabIndex = 8;
            this.label2.Text = "Code:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "ID:";
            // 
            // addBtn
            // 
            this.addBtn.BackColor = System.Drawing.Color.Navy;
            this.addBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addBtn.ForeColor = System.Drawing.Color.White;
            this.addBtn.Location = new System.Drawing.Point(490, 118);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(57, 26);
            this.addBtn.TabIndex = 3;
            this.addBtn.Text = "Add";
            this.addBtn.UseVisualStyleBackColor = false;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // BillingAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(625, 154);
            this.Controls.Add(this.addGB);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BillingAdd";
            this.Text = "Add Billing";
            this.addGB.ResumeLayout(false);
            this.addGB.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Group box holding every control of the form; setUI changes its height.
        /// </summary>
        private normeto.libs.NORMETOGroupBox addGB;
        private System.Windows.Forms.Button closeBtn;
        /// <summary>
        /// The modifier boxes are in the modifier group of addCmbBx_ValueChanged: the code box is
        /// searched by code and fills the description, and the description box does the reverse.
        /// </summary>
        private System.Windows.Forms.ComboBox modDescCmbBx;
        private System.Windows.Forms.ComboBox modCodeCmbBx;
        private System.Windows.Forms.Label modDescLbl;
        private System.Windows.Forms.Label modCodeLbl;
        private System.Windows.Forms.Label modLbl;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// The three bill boxes form one group: the box the user edits is the search key, and the
        /// other two show the found bill's fields.
        /// </summary>
        private System.Windows.Forms.ComboBox descCmbBx;
        private System.Windows.Forms.ComboBox codeCmbBx;
        private System.Windows.Forms.ComboBox idCmbBx;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button addBtn;
    }
}
