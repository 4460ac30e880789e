/*
 * Dialog that creates or edits a Market definition. The constructor copies the Market into the
 * controls through load. The user picks one of three control types with radio buttons, and save
 * checks the inputs, writes them into the same Market object and passes it to the caller's event
 * handler. Each radio handler writes ControlType straight into the Market and calls load again,
 * which shows the group box for that type. In ComboBox mode the names live in
 * market.MarketNameList: add, edit and remove (from the buttons or a right-click menu) change that
 * list or its items and then rebuild the list view from it, so the list, not the view, holds the
 * data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using normeto.opti.utilities;
using normeto.libs;

namespace Insight3 {
    public partial class adminPage_def_market : Form {
        public NORMETOAdmin admin;
        /// <summary>
        /// Raised by save only when validation passes, with the Market wrapped together with mode;
        /// a failed save raises nothing.
        /// </summary>
        public EventHandler<MarketEventArgs> eh;
        /// <summary>
        /// The Market being edited; the form writes into this object directly, so radio changes to
        /// ControlType and list edits to MarketNameList reach it even before save runs.
        /// </summary>
        public Market market;
        /// <summary>
        /// Passed on unchanged in the MarketWrapper that save sends; the form itself never branches
        /// on it.
        /// </summary>
        public Market.Mode mode;
        public int? selectedX;
        public int? selectedY;

        public adminPage_def_market(NORMETOAdmin admin, EventHandler<MarketEventArgs> eh,
                                    long nextId, Market market, Market.Mode mode) {
            this.admin = admin;
            this.eh = eh;
            this.market = market;
            this.mode = mode;

            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            // A null market means a new definition: it gets nextId, an empty name, DontShowName
            // false and CheckBox as its starting type, so load shows CheckBox mode.
            if (this.market == null) this.market = new Market(nextId, "", false, typeof(CheckBox).ToString());
            load(this.market);

            this.checkBoxModeGB.Text = this.textBoxModeGB.Text = this.comboBoxModeGB.Text = "";
            // The radio handlers are attached only after load, so the Checked change that load
            // makes for the starting type does not run a handler and load the form a second time.
            checkBoxRadBtn.CheckedChanged += new EventHandler(checkBoxRadBtn_CheckedChanged);
            textBoxRadBtn.CheckedChanged += new EventHandler(textBoxRadBtn_CheckedChanged);
            comboBoxRadBtn.CheckedChanged += new EventHandler(comboBoxRadBtn_CheckedChanged);

            /* ADD MARKETING NAME LISTVIEW MOUSE EVENT HANDLER */
            this.marketNameLV.MouseUp += new MouseEventHandler(marketNameListView_MouseUp);

            /* ADD MOUSE CONTEXT MENU EVENT HANDLERS */
            this.marketingShortContextMenu.Items["addMenuItem2"].Click += new EventHandler(this.addMenuItem_Click);
            // Menu items are found by the Name keys set in InitializeComponent; if an item were
            // renamed, the lookup would return null and this line would throw.
            this.marketingContextMenu.Items["addMenuItem"].Click += new EventHandler(this.addMenuItem_Click);
            this.marketingContextMenu.Items["editMenuItem"].Click += new EventHandler(this.editMenuItem_Click);
            this.marketingContextMenu.Items["removeMenuItem"].Click += new EventHandler(this.removeMenuItem_Click);

            // Pressing Enter in the name box runs the same save path as the Save and Close button.
            this.nameTB.KeyPress += new KeyPressEventHandler(this.nameTB_OnKeyPress);
            nameTB.Focus();
        }

        /* FORM LOAD/SAVE METHODS */
        private void load(Market market) {
            // An empty stored name leaves the name box as it is, so text already typed there
            // survives a reload triggered by a radio button.
            if (!String.IsNullOrEmpty(market.Name)) nameTB.Text = market.Name;
            dontShowNameCB.Checked = market.DontShowName;

            // With a null ControlType nothing below runs and the three group boxes keep their
            // current visibility; a type that matches none of the three branches has the same
            // effect.
            if (market.ControlType != null) {
                Type cType = NORMETOAdmin.GetType(market.ControlType);

                // Each branch makes one of the three group boxes visible and enabled and hides the
                // other two; they sit at the same spot in editPanel, so two visible boxes would
                // overlap.
                if (cType.Equals(typeof(System.Windows.Forms.CheckBox))) {
                    this.checkBoxRadBtn.Checked = true;
                    this.checkBoxModeGB.Visible = true;
                    this.checkBoxModeGB.Enabled = true;
                    this.textBoxModeGB.Visible = false;
                    this.textBoxModeGB.Enabled = false;
                    this.comboBoxModeGB.Visible = false;
                    this.comboBoxModeGB.Enabled = false;

                    // The box is written only when a name exists, so switching back to CheckBox
                    // mode keeps any text already in it.
                    if (market.MarketName != null && !String.IsNullOrEmpty(market.MarketName.Name)) {
                        this.checkBoxModeTB.Text = market.MarketName.Name;
                    }
                }
                else if (cType.Equals(typeof(System.Windows.Forms.TextBox))) {
                    this.textBoxRadBtn.Checked = true;
                    this.checkBoxModeGB.Visible = false;
                    this.checkBoxModeGB.Enabled = false;
                    this.textBoxModeGB.Visible = true;
                    this.textBoxModeGB.Enabled = true;
                    this.comboBoxModeGB.Visible = false;
                    this.comboBoxModeGB.Enabled = false;
                }
                else if (cType.Equals(typeof(System.Windows.Forms.ComboBox))) {
                    this.comboBoxRadBtn.Checked = true;
                    this.checkBoxModeGB.Visible = false;
                    this.checkBoxModeGB.Enabled = false;
                    this.textBoxModeGB.Visible = false;
                    this.textBoxModeGB.Enabled = false;
                    this.comboBoxModeGB.Visible = true;
                    this.comboBoxModeGB.Enabled = true;
                    
                    // ComboBox mode is the only one that shows the name list, so the list is
                    // rebuilt from MarketNameList here.
                    reloadMarketNameListView();
                }
            }
        }

        /// <summary>
        /// Collects every validation message before deciding, so the user sees all problems in one
        /// warning; for example, an empty name in CheckBox mode with an empty market name gives two
        /// lines. Returns true only after eh has been raised.
        /// </summary>
        private bool save(Market market) {
            StringBuilder sb = new StringBuilder();
            Boolean error = false;

            if (this.nameTB.Text.Equals("")) {
                sb.Append("Please enter a name for this Market control before saving." + Environment.NewLine);
                error = true;
            }

            // Name and DontShowName are copied into market before the error check, so the object
            // keeps them even when the method returns false.
            market.Name = this.nameTB.Text;
            market.DontShowName = dontShowNameCB.Checked;

            // The three branches exclude each other; with no radio button checked, ControlType is
            // left as it was and only the name check applies.
            if (this.checkBoxRadBtn.Checked) {
                market.ControlType = typeof(System.Windows.Forms.CheckBox).ToString();

                if (this.checkBoxModeTB.Text.Equals("")) {
                    sb.Append("Please enter a Market Name that will be placed next to the CheckBox." + Environment.NewLine);
                    error = true;
                }

                /* SETS UP MARKET NAME */
                if (market.MarketName == null) market.MarketName = new MarketName();
                // The single MarketName is created on demand and its Name overwritten, even when
                // the text is empty and the save fails.
                market.MarketName.Name = this.checkBoxModeTB.Text;
            }
            else if (this.textBoxRadBtn.Checked) {
                // TextBox mode has nothing further to validate.
                market.ControlType = typeof(System.Windows.Forms.TextBox).ToString();
            }
            else if (this.comboBoxRadBtn.Checked) {
                market.ControlType = typeof(System.Windows.Forms.ComboBox).ToString();

                /* SETS UP MARKET NAME LIST */
                if (market.MarketNameList == null) market.MarketNameList = new List<MarketName>();

                // Counts rows in the list view, which reloadMarketNameListView builds from
                // MarketNameList, so the count matches the number of names in that list.
                if (this.marketNameLV.Items.Count < 1) {
                    sb.Append("Please enter at least one Market Name for ComboBox mode." + Environment.NewLine);
                    error = true;
                }
            }

            if (error) {
                MessageBox.Show(sb.ToString(), "Warning");
                return false;
            }
            else {
                eh(this, new MarketEventArgs(new MarketWrapper(market, this.mode)));
                return true;
            }
        }

        /* METHODS THAT CHANGE THE OPTIONS FOR THE CONTROL MODE */
        private void checkBoxRadBtn_CheckedChanged(Object sender, EventArgs e) {
            // CheckedChanged fires both for the button being cleared and for the one being set;
            // the Checked test lets only the newly selected button act. The type is written before
            // load because load decides what to show from market.ControlType.
            if (checkBoxRadBtn.Checked) {
                market.ControlType = typeof(System.Windows.Forms.CheckBox).ToString();
                load(market);
            }
        }
        private void textBoxRadBtn_CheckedChanged(Object sender, EventArgs e) {
            if (textBoxRadBtn.Checked) {
                market.ControlType = typeof(System.Windows.Forms.TextBox).ToString();
                load(market);
            }
        }
        private void comboBoxRadBtn_CheckedChanged(Object sender, EventArgs e) {
            if (comboBoxRadBtn.Checked) {
                market.ControlType = typeof(System.Windows.Forms.ComboBox).ToString();
                load(market);
            }
        }

        /* METHODS THAT ARE PERFORMED ON BUTTON CLICKS */
        private void saveBtn_Click(object sender, EventArgs e) {
            // The form stays open when validation fails, so the user can correct the inputs.
            if (save(this.market)) this.Close();
        }

        private void closeBtn_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void nameTB_OnKeyPress(object sender, KeyPressEventArgs e) {
            // saveBtn_Click ignores its arguments, so passing nulls is enough.
            if (e.KeyChar.Equals((char)(Keys.Enter))) this.saveBtn_Click(null, null);
        }

        /**********************************/
        /* FUNCTIONS FOR MARKETNAMELISTVIEW
         * 
         * CAN ADD, REMOVE, EDIT
         * 
         * 
         * **/

        /**
    * Will reinitialize the List View from the market's name list.
    * This function will automatically remove any item already in the list
    *
    * @return    none
    **/
        public void reloadMarketNameListView() {
            ListViewItem li = null;
            MarketName m = null;
            // Clearing first means repeated calls never duplicate rows.
            this.marketNameLV.Items.Clear();

            // A Market with no list yet shows an empty view.
            if (this.market.MarketNameList == null) return;

            for (int i = 0; i < this.market.MarketNameList.Count; i++) {
                m = market.MarketNameList[i];
                li = new ListViewItem(m.Name);
                // The Tag holds the MarketName object itself, which getMarketNameFromListView
                // reads back to find the entry a row stands for.
                li.Tag = m;

                marketNameLV.Items.Add(li);
            }
        }

        /**
         * Will get the Market Name of the selected list view item
         *
         * @return    MarketName            a market name, or null
         **/
        public MarketName getMarketNameFromListView() {
            // Takes the Tag of the first selected row. If no row is selected, or its Tag is not a
            // MarketName, it falls back to a MarketName in the list view's own Tag, and otherwise
            // returns null, which edit and remove treat as nothing to do.
            MarketName t;
            if (this.marketNameLV.SelectedItems != null) {
                if (this.marketNameLV.SelectedItems.Count>0) {
                    ListViewItem li = this.marketNameLV.SelectedItems[0];
                    if (li != null) {
                        if (li.Tag != null) {
                            if (li.Tag is MarketName) {
                                t = (MarketName)li.Tag;
                                return t;
                            }
                        }
                    }
                }
            }
            if (this.marketNameLV.Tag != null) {
                if (this.marketNameLV.Tag is MarketName) {
                    t = (MarketName)this.marketNameLV.Tag;
                    return t;
                }
            }
            return null;
        }

        /**
         * This function will remove the given market name from the list
         * and reload the list view
         *
         * @return void
         **/
        public void removeMarketName(MarketName marketName) {
            // Removes the object from the Market's list and rebuilds the view; expects
            // MarketNameList to exist, which holds whenever the view has rows to pick from.
            this.market.MarketNameList.Remove(marketName);
            this.reloadMarketNameListView();
        }

        /* FUNCTIONS FOR MOUSE CONTEXT MENU EVENTS */

        /**
         * Handles mouse input from the Market Name List View for right-clicks
         * Will call the appropriate mouse interaction menu.
         *
         * @param    sender                An object
         * @param    e                    A Mouse Event
         *
         * @return    none
         **/
        private void marketNameListView_MouseUp(object sender, MouseEventArgs e) {
            // Right-clicking a row offers Remove, Edit and Add; right-clicking empty space offers
            // only Add, since there is no row to act on. Other mouse buttons do nothing here.
            ListViewHitTestInfo hits = this.marketNameLV.HitTest(e.Location);
            if (hits.Item != null) {
                if (e.Button == MouseButtons.Right)
                    this.marketingContextMenu.Show(this.marketNameLV, e.Location);
            }
            else {
                if (e.Button == MouseButtons.Right)
                    this.marketingShortContextMenu.Show(this.marketNameLV, e.Location);
            }
        }

        /**
         * This function handles mouse events for the remove menu item
         *
         * @return    void
         **/
        private void removeMenuItem_Click(object sender, EventArgs e) {
            MarketName marketName = getMarketNameFromListView();
            // With no selection nothing is removed; there is no confirmation step.
            if (marketName == null) return;

            removeMarketName(marketName);
        }

        private void editMenuItem_Click(object sender, EventArgs e) {
            MarketName marketName = getMarketNameFromListView();
            if (marketName == null) return;
            
            // The dialog receives the MarketName object itself and is shown modally;
            // editMarketName_Target only reloads, so the list shows whatever the dialog changed on
            // that shared object.
            Form frm = new marketNameEdit(MarketName.Mode.Edit, marketName, editMarketName_Target);
            frm.ShowDialog();
        }

        private void addMenuItem_Click(object sender, EventArgs e) {
            // Add mode starts with no MarketName; the new one arrives through
            // addMarketName_Target.
            Form frm = new marketNameEdit(MarketName.Mode.Add, null, addMarketName_Target);
            frm.ShowDialog();
        }

        /* FUNCTIONS RELATING TO ADD AND EDIT TARGETS */

        /**
         * A target called when editing a Market Name is completed
         *
         * @param    sender            Object
         * @param    e                An eventargs (will contain the market name)
         *
         * @return    none
         **/
        public void editMarketName_Target(Object sender, MarketNameAddEditArgs e) {
            // Ignores its arguments; redrawing from MarketNameList is enough because the edited
            // object is the one already in that list.
            reloadMarketNameListView();
        }

        public void addMarketName_Target(Object sender, MarketNameAddEditArgs e) {
            if (e != null) {
                // Only an Add-mode result with a non-empty name is added to the Market; any other
                // result just refreshes the view.
                if (e.mode.Equals(MarketName.Mode.Add) && e.marketName != null) {
                    if (!String.IsNullOrEmpty(e.marketName.Name)) market.addMarketName(e.marketName);
                }
            }
            reloadMarketNameListView();
        }

        /**
         * Buttons that perform the same actions as the context menu items
         *
         * @param    none
         * @return    none
         **/
        private void addBtn_Click(object sender, EventArgs e) {
            // The buttons reuse the menu handlers, so Edit and Delete act on the selected row the
            // same way the context menu does.
            addMenuItem_Click(this, e);
        }
        private void editBtn_Click(object sender, EventArgs e) {
            editMenuItem_Click(this, e);
        }
        private void deleteBtn_Click(object sender, EventArgs e) {
            removeMenuItem_Click(this, e);
        }
    }
}
