/*
 * Runs a modal dialog that records one inventory transaction for a frame, contact or misc item,
 * picked by UPC. A static factory builds the form, looks up the item, fills in quantity, invoice
 * and cost, and loads inventory settings that decide whether individual items can be listed. The
 * user picks a type, looks up a UPC and optionally fills per-item rows (RFID, shelf date,
 * warranty) that are built on demand in panelItems. On save, getInvTrans gathers the fields and
 * the item list into an InventoryTrans, which is stored and can also update the stored stock
 * count. Print Label builds the same transaction and passes it to a caller-supplied delegate
 * instead of saving it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;
using Frame = ImportZenvedexUPCCD.Frame;

namespace Callaren
{
    public class invPage_trans : Form
    {
        /// <summary>
        /// Mirrors numericUpDown1 and sets how many item rows loadItems builds; getInvTrans
        /// overwrites it and negates it for removal types.
        /// </summary>
        private int quantity;
        /// <summary>
        /// Item currently matched to the UPC box; it becomes null when the text is not a number or
        /// the lookup finds nothing.
        /// </summary>
        private InventoryClass classItem;
        private int empid;
        private NORMETOAdmin admin;
        private InventoryItemType itemType;
        private int invoiceid;
        private int transid;
        /// <summary>
        /// Optional search filters that the caller sets before pictureBox1_Click opens a search
        /// dialog.
        /// </summary>
        public String manufacturer;
        public String frameColl;
        public String name;
        public String contactSeries;

        private InventorySettings invSettings;
        public bool storeQuantity;

        /// <summary>
        /// Set once displayItems has shown items chosen from stock, so those items are not asked
        /// for again.
        /// </summary>
        private bool itemsSelected;
        private int numSelected;

        /// <summary>
        /// Parallel to warrantyLength: the label at index i means warrantyLength[i] months, so "1
        /// year" at index 3 adds 12 months.
        /// </summary>
        private string[] warranyTypes = { "30 days", "90 days", "6 months", "1 year", "2 years", "5 years" };
        private int[] warrantyLength = { 1, 3, 6, 12, 24, 60 };

        /// <summary>
        /// Type chosen before the current change; comboType_SelectedIndexChanged reads it before
        /// storing the new one.
        /// </summary>
        private InventoryTransType type;
        public delegate void labelPrintEvent(InventoryTrans it);
        /// <summary>
        /// Receives a built but unsaved transaction from btnPrintLabel_Click; it may be null.
        /// </summary>
        private labelPrintEvent labelPrint;

        #region Form Builder
        /// <summary>
        /// Builds the dialog for a frame; the title and UPC label keep their designer text, which
        /// already says Frame.
        /// </summary>
        public static invPage_trans frameTrans(NORMETOAdmin admin, Frame frame, int quantity, int empid, DateTime date, int invoiceid, int transid, string purchasedInvoice, long purchasedCost, labelPrintEvent _labelPrint)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            invPage_trans form = new invPage_trans(admin, frame, quantity, empid, date, invoiceid, transid, purchasedInvoice, purchasedCost);
            form.itemType = InventoryItemType.Frame;
            form.labelPrint = _labelPrint;
            form.checkItems.Text += "Frames:";
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));

            return form;
        }

        /// <summary>
        /// Same as frameTrans, but for contacts, and it relabels the title and the UPC prompt.
        /// </summary>
        public static invPage_trans contactTrans(NORMETOAdmin admin, Contact contact, int quantity, int empid, DateTime date, int invoiceid, int transid, string purchasedInvoice, long purchasedCost, labelPrintEvent _labelPrint)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            invPage_trans form = new invPage_trans(admin, contact, quantity, empid, date, invoiceid, transid, purchasedInvoice, purchasedCost);

            form.itemType = InventoryItemType.Contact;
            form.checkItems.Text += "Contacts:";
            form.Text = "Contact Transaction";
            form.labelPrint = _labelPrint;
            form.label4.Text = "Contact UPC:";

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
            return form;
        }

        /// <summary>
        /// Same as frameTrans for misc inventory classes, with misc labels; a null classItem leaves
        /// Print Label disabled until a UPC is found.
        /// </summary>
        public static invPage_trans miscTrans(NORMETOAdmin admin, InventoryClass classItem, int quantity, int empid, DateTime date, int invoiceid, int transid, string purchasedInvoice, long purchasedCost, labelPrintEvent _labelPrint)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            invPage_trans form = new invPage_trans(admin, classItem, quantity, empid, date, invoiceid, transid, purchasedInvoice, purchasedCost);

            form.itemType = InventoryItemType.Misc;
            form.checkItems.Text += "Items:";
            form.Text = "Misc Item Transaction";
            form.label4.Text = "Misc Item UPC:";
            form.labelPrint = _labelPrint;

            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
            return form;
        }

        /// <summary>
        /// Shows or hides Cancel so a caller can force the user to finish the transaction.
        /// </summary>
        public bool AllowCancel
        {
            get { return btnCancel.Visible; }
            set { btnCancel.Visible = value; }
        }

        /// <summary>
        /// Private so that callers go through a factory, which sets itemType and the label delegate
        /// after this runs.
        /// </summary>
        private invPage_trans(NORMETOAdmin admin, InventoryClass classItem, int _quantity, int _empid, DateTime _date, int _invoiceid, int _transid, string _purchasedInvoice, long _purchasedCost)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            // Compact height with the item panel hidden; checkItems_CheckedChanged grows the form
            // to 590 when rows are shown.
            Height = 250;
            quantity = _quantity;
            this.classItem = classItem;
            empid = _empid;
            this.admin = admin;
            invoiceid = _invoiceid;
            transid = _transid;

            numSelected = 0;

            invSettings = admin.readInventorySettings();

            // The first entry of InventoryTrans.types is dropped, so combo index i stands for type
            // value i + 1, as getType and setTransType assume.
            comboType.Items.AddRange(InventoryTrans.types);
            comboType.Items.RemoveAt(0);
            // A positive quantity selects type value 1 and a negative one selects type value 3;
            // zero leaves no type selected. Setting the index fires
            // comboType_SelectedIndexChanged.
            if (quantity > 0)
                comboType.SelectedIndex = 0;
            else if (quantity < 0)
                comboType.SelectedIndex = 2;

            // The spinner holds a magnitude, so -4 is shown as 4; the sign comes back from the
            // chosen type in getInvTrans.
            decimal a = Convert.ToDecimal(quantity);
            if (a < 0) a = -a;

            NORMETOAdmin.setNumericUpDownSafely(ref numericUpDown1, a);

            if (classItem != null)
                txtUPC.Text = classItem.UpcNum.ToString();
            else
                btnPrintLabel.Enabled = false;

            textBoxInvoice.Text = _purchasedInvoice;
            textBoxCost.Text = normeto.libs.NORMETOAdmin.displayMoney(_purchasedCost, false);

            // Item rows are offered only when tracking is on; with RFIDs in use the box starts
            // checked, which fires checkItems_CheckedChanged and builds the rows.
            checkItems.Enabled = (invSettings.trackItems);
            if (checkItems.Enabled && invSettings.useRFIDs)
                checkItems.Checked = true;

            // Single-location setups keep the location picker hidden, and getLocationID then falls
            // back to location 1.
            if (admin.multiLocation)
            {
                label7.Visible = true;
                cmbLocation.Visible = true;
                admin.setLocs(cmbLocation, true, false);
            }
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
        }

        #region Event Handlers

        /// <summary>
        /// Location whose stock count btnSave_Click adjusts: the picked location, or 1 when there
        /// is one location or none is picked.
        /// </summary>
        private int getLocationID()
        {
            if (!admin.multiLocation || cmbLocation.SelectedIndex == -1)
                return 1;
            else
                return ((NORMETOLocation)cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Turns the combo index back into the type value by undoing the removed first entry, so
        /// index 2 gives 3.
        /// </summary>
        private int getType()
        {
            return comboType.SelectedIndex + 1;
        }

        /// <summary>
        /// Builds an unsaved transaction from the form, or returns null with error set; an empty
        /// error means the user backed out of a prompt. It may open item selection and Yes/No
        /// dialogs, and it resets the quantity field: for a removal of 4, quantity becomes -4 and
        /// tmpQuant stays 4.
        /// </summary>
        private InventoryTrans getInvTrans(ref string error)
        {
            //set quantity to what it should be
            quantity = Convert.ToInt32(numericUpDown1.Value);
            int tmpQuant = quantity;
            if (tmpQuant < 0) tmpQuant = -tmpQuant;
            if (isRemoval()) quantity = -quantity;
            int typeInt = getType();

            //verify data is present
            if (classItem == null)
            {
                error = "Invalid UPC number.";
                return null;
            }
            // If the UPC text was edited after the last lookup, the lookup runs again, and a
            // failure nulls classItem, which the next check catches.
            if(classItem.UpcNum.ToString() != txtUPC.Text)
                textBox1_Lost_Focus(null, null);       //search the upc again
            if (classItem == null)
                return null;

            if (empid == 0)
            {
                error = "Invalid Employee.";
                return null;
            }

            //get items
            List<InventoryObject> items = null;
            // This path asks the user to pick Active items from stock for a removal. If some
            // were already selected, only the shortfall is requested: quantity 5 with 2 selected
            // asks for 3.
            if (isRemoval() && ((!checkItems.Checked && checkItems.Enabled) || (checkItems.Checked && !itemsSelected)))
            {
                // Asks for the shortfall only when fewer items were shown than the quantity; in
                // every other case it asks for the full count.
                if (itemsSelected && numSelected < tmpQuant)
                    items = invPage_edit_items.selectItems(admin, classItem, tmpQuant - numSelected, InventoryItemStatus.Active, true);
                else
                    items = invPage_edit_items.selectItems(admin, classItem, tmpQuant, InventoryItemStatus.Active, true);

                // A null list means the selection dialog was cancelled, which stops the build.
                if (items != null)
                {
                    foreach (InventoryObject i in items)
                    {
                        // Picked items become Inactive whichever removal type is chosen.
                        i.Status = InventoryItemStatus.Inactive;
                    }
                }
                else
                {
                    error = "Item selection cancelled.";
                    return null;
                }
            }
            else if (checkItems.Checked)
                items = getInvItems();

            // No items and the list box left unchecked: after a Yes, one placeholder item per unit
            // is made with the transaction date as both dates. Type value 5 skips this and the
            // count check below.
            if (items == null && checkItems.Enabled && !checkItems.Checked && !(comboType.SelectedIndex + 1 == 5))
            {
                if (MessageBox.Show("No items have been specified.  Would you like to continue?", "Item Warning",
                    MessageBoxButtons.YesNo) == DialogResult.No)
                    return null;

                items = new List<InventoryObject>();
                for (int i = 0; i < tmpQuant; i++)
                {
                    items.Add(new InventoryObject(classItem, dateTimePicker1.Value, dateTimePicker1.Value));
                }
            }

            // The record id is 0 and the entry time is now, while the transaction date comes from
            // the picker. The quantity keeps its sign, so removals are stored as negative.
            InventoryTrans invTrans = new InventoryTrans(0, quantity, classItem, (InventoryTransType)typeInt, DateTime.Now, dateTimePicker1.Value, empid, txtNotes.Text, invoiceid, transid);

            invTrans.PurchasedInvoice = textBoxInvoice.Text;
            invTrans.PurchasedCost = NORMETOAdmin.getMoneyValue(textBoxCost.Text);

            //items data
            if (items != null)
            {
                // A list whose size differs from the quantity is kept only after the user says
                // Yes; otherwise building stops with an error.
                if (items.Count != tmpQuant && !(comboType.SelectedIndex + 1 == 5))
                {
                    if (MessageBox.Show("Number of items specified does not equal the quantity.  Would you like to continue?", "Quantity Error",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                        invTrans.Items = items;
                    else
                    {
                        error = "Please specify all items before saving.";
                        return null;
                    }
                }
                else
                {
                    invTrans.Items = items;
                }
            }

            return invTrans;
        }

        /// <summary>
        /// Reads each numbered row into an item. A row whose RFID box carries an item id in Tag,
        /// set by displayItems, reloads that stored item. With RFIDs on, the typed RFID is looked
        /// up instead. New rows become fresh items, and removal rows that match nothing are
        /// dropped. Any exception shows a message and returns the rows read so far.
        /// </summary>
        private List<InventoryObject> getInvItems()
        {
            List<InventoryObject> items = new List<InventoryObject>();
            try
            {
                for (int i = 1; i <= quantity; i++)
                {
                    TextBox tRFID = (TextBox)MedComp.findItem("txtRFID" + i, panelItems);
                    String tmp = "0";
                    if (tRFID.Tag != null)
                        tmp = tRFID.Tag.ToString();

                    InventoryObject inv = null;
                    if (tmp != "0")
                        inv = admin.getInventoryItem(long.Parse(tmp));
                    else if (invSettings.useRFIDs)
                        inv = admin.getInventoryItem(classItem.cniframeid, classItem.UpcNum, tRFID.Text);

                    // Every item in this transaction gets the same status: Inactive for removal
                    // types and Active for all other types.
                    InventoryItemStatus status = (isRemoval()) ? InventoryItemStatus.Inactive : InventoryItemStatus.Active;
                    if (inv == null)
                    {
                        if (isRemoval()) continue; //skip, this item doesn't exist

                        DateTimePicker dtpShelf = (DateTimePicker)MedComp.findItem("dtpShelf" + i, panelItems);
                        ComboBox combWarr = (ComboBox)MedComp.findItem("combWarr" + i, panelItems);
                        // With no warranty picked, the warranty date equals the shelf date;
                        // picking "2 years" (index 4) makes it the shelf date plus 24 months.
                        DateTime DTtmp = combWarr.SelectedIndex == -1 ? dtpShelf.Value : dtpShelf.Value.AddMonths(warrantyLength[combWarr.SelectedIndex]);

                        inv = new InventoryObject(0, itemType, classItem.cniframeid, classItem.UpcNum, dtpShelf.Value, DTtmp,
                            tRFID.Text, status);
                    }
                    else
                    {
                        inv.Status = status;
                    }

                    items.Add(inv);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error saving items.");
                return items;
            }
            return items;
        }
        #endregion
        #region GUI Events
        /// <summary>
        /// Type value 5 lets the count go negative down to -10000 and turns off item rows; a count
        /// that was entered under a removal type is negated. For every other type the value is made
        /// positive before Minimum is raised to 0, so its size is kept rather than clamped to 0.
        /// </summary>
        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboType.SelectedIndex + 1 == 5)
            {
                numericUpDown1.Minimum = -10000;
                checkItems.Checked = false;

                if (type == InventoryTransType.RemoveItems || type == InventoryTransType.Sold || type == InventoryTransType.CorrectionOrFixError)
                    numericUpDown1.Value = -numericUpDown1.Value;
            }
            else
            {
                if (numericUpDown1.Value < 0) numericUpDown1.Value = -numericUpDown1.Value;
                numericUpDown1.Minimum = 0;
            }

            // Stored only after the check above, which must still see the previous type.
            type = (InventoryTransType)(comboType.SelectedIndex + 1);

            // Removal types disable item rows, so their items come from the selection dialog in
            // getInvTrans instead.
            checkItems.Enabled = !isRemoval();
        }

        /// <summary>
        /// Opens the search dialog for the current item type, each passing loadInventoryItem as its
        /// callback. The frame search gets any preset filters, and with none set it searches
        /// inventory.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (itemType == InventoryItemType.Frame)
            {
                findFrame ff = new findFrame(admin, loadInventoryItem, null, false, null);
                if (manufacturer != null)
                    ff.setManu(manufacturer);

                if (frameColl != null)
                    ff.setCollection(frameColl);

                if (name != null)
                    ff.setName(name);

                if (manufacturer == null && frameColl == null && name == null)
                    ff.lookInInventory();
            }
            else if (itemType == InventoryItemType.Contact)
            {
                patPage_searchCont psc = new patPage_searchCont(admin, loadInventoryItem, manufacturer, null, null);
                psc.ShowDialog();
            }
            else
            {
                invPage_searchMisc ism = new invPage_searchMisc(admin, loadInventoryItem);
                ism.ShowDialog();
            }
        }

        /// <summary>
        /// Callback from the search dialogs. The sender is either a control on a findFrame, whose
        /// UPC box is read before it is locked and closed, or the chosen InventoryClass itself.
        /// Both paths end in the normal UPC lookup.
        /// </summary>
        public void loadInventoryItem(object sender, EventArgs e)
        {
            if (sender is Control && ((Control)sender).Parent is findFrame)
            {
                findFrame ff = (findFrame)((Control)sender).Parent;
                ff.button1.Enabled = false;
                ff.button2.Enabled = false;
                ff.Refresh();

                txtUPC.Text = ff.textBox1.Text;
                textBox1_Lost_Focus(null, null);

                ff.Close();
            }
            else if (sender is InventoryClass)
            {
                InventoryClass ic = (InventoryClass)sender;
                txtUPC.Text = ic.UpcNum.ToString();
                textBox1_Lost_Focus(null, null);
            }
        }

        /// <summary>
        /// Resolves txtUPC into classItem by item type and enables Print Label only when an item is
        /// found. It is also called directly from getInvTrans, the key handler and the search
        /// callback.
        /// </summary>
        private void textBox1_Lost_Focus(object sender, EventArgs e)
        {
            if (txtUPC.ReadOnly || txtUPC.Text.Equals("")) return;

            long tmp = 0;
            try
            {
                tmp = long.Parse(txtUPC.Text);
            }
            catch (Exception)
            {
                // Text that does not parse as a long clears the match silently, with no message.
                classItem = null;
                btnPrintLabel.Enabled = false;
                return;
            }

            if (txtUPC.Text == "")
                classItem = null;
            else
            {
                String objName = "Inventory Item";

                if (itemType == InventoryItemType.Frame)
                {
                    //hold up, does this item exist in the database yet?
                    Frame f = admin.getFrame(tmp.ToString(), true);
                    // Frames come from the frame lookup using the UPC as text; contacts and misc
                    // items use the inventory class lookup by number.
                    classItem = f;
                    objName = "Frame";
                }
                else if (itemType == InventoryItemType.Contact)
                {
                    classItem = admin.getInventoryClass(tmp);
                    objName = "Contacts";
                }
                else if (itemType == InventoryItemType.Misc)
                    classItem = admin.getInventoryClass(tmp);

                if (classItem == null)
                {
                    // A lookup fired because focus moved to Cancel does not pop up a message.
                    if (!btnCancel.Focused)  //dont pop up when canceling
                    {
                        MessageBox.Show(objName + " not found in inventory.  Please enter a new UPC code", "UPC Error");
                        btnPrintLabel.Enabled = false;
                        txtUPC.Focus();
                    }
                }
                else
                    btnPrintLabel.Enabled = true;
            }
        }

        /// <summary>
        /// Saves the transaction and then optionally updates the stored stock count. Type values 2
        /// and 6 first ask for confirmation, pointing the user to the Billing page. The dialog
        /// closes with OK only after every step succeeds.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            string err = "";

            if (comboType.SelectedIndex + 1 == 2 || comboType.SelectedIndex + 1 == 6)
            {
                if (MessageBox.Show("It is recommended to record sales and returns from the Billing page.  Are you sure you wish to log this transaction?", "Warning",
                    MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
            }

            InventoryTrans invTrans = getInvTrans(ref err);

            if (invTrans == null)
            {
                if (err != "") MessageBox.Show(err, "Error");
            }
            else if (!admin.createInvTrans(invTrans))
            {
                MessageBox.Show("Could not save Inventory Transaction.\r\n\r\nPlease try again.", "Transaction Error");
            }
            else
            {
                if (storeQuantity)
                {
                    var locID = getLocationID();
                    // Adds the signed quantity to the chosen location's count, so a removal of 3
                    // against a stock of 10 leaves 7.
                    invTrans.InventoryClassItem.setQuant(locID, invTrans.InventoryClassItem.getQuant( locID) + invTrans.Quantity);

                    // The count is saved through the call that matches the item kind. On failure
                    // the form stays open, though the transaction was already stored above.
                    if (itemType == InventoryItemType.Frame)
                    {
                        if (!admin.createFrame((Frame)invTrans.InventoryClassItem))
                        {
                            MessageBox.Show("Could not update frame inventory.", "Frame Save Error");
                            return;
                        }
                    }
                    else
                    {
                        if (!admin.createInventoryItem(invTrans.InventoryClassItem))
                        {
                            MessageBox.Show("Could not update inventory.", "Inventory Item Save Error");
                            return;
                        }
                    }
                }

                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Matches the item rows in panelItems to quantity, with eight controls per row whose names
        /// end in the row number. When there are too many rows, controls numbered above quantity
        /// are removed. Otherwise rows are appended after the last one, so 24 controls (3 rows)
        /// with quantity 5 adds rows 4 and 5.
        /// </summary>
        private void loadItems()
        {
            int start = 1;
            panelItems.SuspendLayout();
            if ((panelItems.Controls.Count / 8) > quantity)
            {
                // Runs backwards so that RemoveAt does not shift controls not yet visited.
                for (int i = panelItems.Controls.Count - 1; i >= 0; i--)
                {
                    String tmp = panelItems.Controls[i].Name;
                    // These prefixes are 8 characters long and the ones below are 7, so Substring
                    // leaves only the row number.
                    if (tmp.Contains("lblTitle") || tmp.Contains("dtpShelf") || tmp.Contains("combWarr"))
                    {
                        if (int.Parse(tmp.Substring(8)) > quantity)
                            panelItems.Controls.RemoveAt(i);
                    }
                    else if (tmp.Contains("txtRFID") || tmp.Contains("lblDate") || tmp.Contains("lblWarr") || tmp.Contains("dtpWarr") || tmp.Contains("btnRFID"))
                    {
                        if (int.Parse(tmp.Substring(7)) > quantity)
                            panelItems.Controls.RemoveAt(i);
                    }
                }
            }
            else
            {
                if ((panelItems.Controls.Count / 8) < quantity && panelItems.Controls.Count != 0)
                {
                    start = (panelItems.Controls.Count / 8) + 1;
                }

                for (int i = start; i <= quantity; i++)
                {
                    String sy = i.ToString();
                    Label lblTitle = new Label();
                    lblTitle.Name = "lblTitle" + sy;
                    lblTitle.Text = "RFID " + sy;

                    TextBox txt = new TextBox();
                    txt.Name = "txtRFID" + sy;
                    txt.Width = 200;
                    txt.MaxLength = 100;
                    // The starting random text is set before the TextChanged handler is attached,
                    // so it does not disable the RAND button.
                    txt.Text = Frame.generate_random().ToString();
                    txt.TextChanged += new EventHandler(RFID_Changed);

                    //generate rfid
                    Button randbtn = new Button();
                    randbtn.Text = "RAND";
                    randbtn.Name = "btnRFID" + sy;
                    randbtn.Size = new Size(100, 20);
                    // The button carries its own text box in Tag so that RandomRFID needs no name
                    // lookup.
                    randbtn.Tag = txt;
                    randbtn.Click += new EventHandler(RandomRFID);

                    // Without RFIDs the row still exists for dates and warranty, but its RFID box
                    // is locked and RAND is hidden.
                    if (!invSettings.useRFIDs)
                    {
                        txt.Enabled = false;
                        randbtn.Visible = false;
                    }

                    Label lblDate = new Label();
                    lblDate.Name = "lblDate" + sy;
                    lblDate.Text = "Shelf Date " + sy;

                    DateTimePicker dtp = new DateTimePicker();
                    dtp.Name = "dtpShelf" + sy;
                    dtp.Value = dateTimePicker1.Value;
                    dtp.Format = DateTimePickerFormat.Short;
                    dtp.Width = 100;

                    #region warranty
                    Label lblWarr = new Label();
                    lblWarr.Name = "lblWarr" + sy;
                    lblWarr.Text = "Warranty " + sy;

                    ComboBox warrCombo = new ComboBox();
                    warrCombo.Name = "combWarr" + sy;
                    warrCombo.Items.AddRange(warranyTypes);
                    warrCombo.Width = 100;
                    warrCombo.DropDownStyle = ComboBoxStyle.DropDownList;
                    NORMETOAdmin.AdjustComboWidthToText(warrCombo);

                    warrCombo.SelectedIndexChanged += new EventHandler(warranty_Changed);

                    DateTimePicker dtpWarr = new DateTimePicker();
                    dtpWarr.Name = "dtpWarr" + sy;
                    dtpWarr.Value = dateTimePicker1.Value;
                    dtpWarr.Format = DateTimePickerFormat.Short;
                    dtpWarr.Width = 100;

                    //location
                    lblTitle.Location = new Point(5, 10 + (i - 1) * (lblTitle.Height + txt.Height + 20));
                    // Each row is placed one stride lower, the stride being the label height plus
                    // the box height plus 20 pixels; the label sits at the top and the box just
                    // below it.
                    txt.Location = new Point(5, 10 + lblTitle.Height + (i - 1) * (lblTitle.Height + txt.Height + 20));

                    lblDate.Location = new Point(220, 10 + (i - 1) * (lblDate.Height + dtp.Height + 20));
                    dtp.Location = new Point(220, 10 + lblDate.Height + (i - 1) * (lblDate.Height + dtp.Height + 20));

                    lblWarr.Location = new Point(385, lblDate.Location.Y);
                    dtpWarr.Location = new Point(335, dtp.Location.Y);
                    warrCombo.Location = new Point(dtpWarr.Bounds.Right + 5, dtp.Location.Y);
                    #endregion
                    //adding
                    panelItems.Controls.Add(lblTitle);
                    panelItems.Controls.Add(randbtn);
                    panelItems.Controls.Add(txt);
                    panelItems.Controls.Add(lblDate);
                    panelItems.Controls.Add(dtp);
                    panelItems.Controls.Add(lblWarr);
                    panelItems.Controls.Add(warrCombo);
                    panelItems.Controls.Add(dtpWarr);

                    // RAND is placed after the row is added, beside the title label and level with
                    // the date label.
                    randbtn.Location = new Point(lblTitle.Location.X + 10 + lblTitle.Width, lblDate.Location.Y);
                }
            }
            panelItems.ResumeLayout();
        }
        /// <summary>
        /// Enables the row's RAND button only while its RFID box is empty. The many disposal checks
        /// let this return quietly when it fires while the form or its rows are being torn down.
        /// </summary>
        private void RFID_Changed(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing || sender == null || !(sender is TextBox)) return;

            TextBox txt = (TextBox)sender;
            if (txt.IsDisposed || txt.Disposing || txt.Parent == null || txt.Parent.IsDisposed || txt.Parent.Disposing || txt.Parent.Controls == null || txt.Parent.Controls.Count < 1) return;

            string name = txt.Name;
            // we're naming our txt like so: txtRFID#
            // strippin' the 'txtRFID' header out of the name so we have our #
            // we're named txtRFID7 so take the number and apply it to btnRFID*
            string num = name.Substring(7);

            if (txt.Parent.Controls.ContainsKey("btnRFID" + num))
            {
                Control randButton = txt.Parent.Controls["btnRFID" + num];
                if (randButton.IsDisposed || randButton.Disposing) return;
                randButton.Enabled = (txt.TextLength == 0); // if they've entered something, disable this, otherwise ENABLE IT
            }
        }
        /// <summary>
        /// Fills the linked RFID box with a new random value, which through RFID_Changed then
        /// disables this button.
        /// </summary>
        private void RandomRFID(object sender, EventArgs e)
        {
            ((TextBox)((Button)sender).Tag).Text = Frame.generate_random().ToString();
        }

        /// <summary>
        /// Checking shows and enables the rows, rebuilding them if their count no longer matches
        /// the quantity. If an item is known and nothing was picked yet, it offers stock to choose
        /// from: Active items for removals and Inactive items for type value 6. Unchecking keeps
        /// the rows but disables them and shrinks the form.
        /// </summary>
        private void checkItems_CheckedChanged(object sender, EventArgs e)
        {
            if (checkItems.Checked)
            {
                panelItems.Enabled = true;

                quantity = Convert.ToInt32(numericUpDown1.Value); //in case quantity changed while not checked

                // Eight controls make one row, so 16 controls with quantity 2 keeps the rows as
                // they are.
                if (panelItems.Controls.Count == 0 || !(panelItems.Controls.Count / 8 == quantity))
                    loadItems();

                Height = 590;

                //Transaction selected, load previous items
                if (classItem != null && !itemsSelected) //if already selected, don't reload
                {
                    List<InventoryObject> items = null;
                    if (isRemoval())
                        items = invPage_edit_items.selectItems(admin, classItem, quantity, InventoryItemStatus.Active, true);
                    else if ((comboType.SelectedIndex + 1 == 6))
                        items = invPage_edit_items.selectItems(admin, classItem, quantity, InventoryItemStatus.Inactive, true);

                    if (items != null)
                        displayItems(items);
                }
            }
            else
            {
                panelItems.Enabled = false;

                Height = 250;
            }
        }

        /// <summary>
        /// True for the three types that take stock away; these decide the negative sign, the
        /// Inactive status and the item selection.
        /// </summary>
        private bool isRemoval()
        {
            return comboType.SelectedIndex + 1 == (int)InventoryTransType.Sold || comboType.SelectedIndex + 1 == (int)InventoryTransType.CorrectionOrFixError ||
                comboType.SelectedIndex + 1 == (int)InventoryTransType.RemoveItems;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Enter runs the lookup only when exactly 12 characters have been typed; leaving the box
        /// also runs it, through the Leave event.
        /// </summary>
        private void txtUPC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && txtUPC.Text.Length == 12)
            {
                this.Cursor = Cursors.WaitCursor;
                textBox1_Lost_Focus(null, null);
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Keeps quantity in step with the spinner and resizes the item rows at once while they are
        /// shown.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            quantity = Convert.ToInt32(numericUpDown1.Value); //in case quantity changed while checked
            if (checkItems.Checked)
                loadItems();
        }

        //public methods for parent to set items/tell it do something interesting
        public void setTransType(InventoryTransType type)
        {
            // Maps a type value back to its combo index and fires comboType_SelectedIndexChanged;
            // type value 1 selects index 0.
            comboType.SelectedIndex = (int)type - 1;
        }

        /// <summary>
        /// Lets the owner open the item search without a click.
        /// </summary>
        public void popupSearch()
        {
            pictureBox1_Click(null, null);
        }

        /// <summary>
        /// Sets the row's warranty date from its shelf date plus the months for the chosen entry,
        /// so "90 days" adds 3 months. Bad indexes return early, and any failure is swallowed.
        /// </summary>
        private void warranty_Changed(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing || warrantyLength.NotNullOrEmpty() == false) return;

            try
            {
                ComboBox warrCombo = (ComboBox)sender;
                if (warrCombo.SelectedIndex < 0 || warrCombo.SelectedIndex >= NORMETOArray.getLength(warrantyLength)) return;
                // The row number is whatever follows "combWarr" in the sender's name.
                String item = warrCombo.Name.Substring(warrCombo.Name.IndexOf("combWarr") + 8);

                DateTimePicker warrDate = (DateTimePicker)MedComp.findItem("dtpWarr" + item, panelItems);
                DateTimePicker shelfDate = (DateTimePicker)MedComp.findItem("dtpShelf" + item, panelItems);

                warrDate.Value = shelfDate.Value.AddMonths(warrantyLength[warrCombo.SelectedIndex]);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Writes the chosen items into rows 1 to items.Count, locks those rows, and keeps each
        /// item id in the RFID box's Tag for getInvItems. It expects loadItems to have built the
        /// rows first, as checkItems_CheckedChanged does.
        /// </summary>
        private void displayItems(List<InventoryObject> items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                InventoryObject item = items[i];
                String itemNum = (i + 1).ToString();
                DateTimePicker dtpShelf = (DateTimePicker)MedComp.findItem("dtpShelf" + itemNum, panelItems);
                DateTimePicker dtpWarr = (DateTimePicker)MedComp.findItem("dtpWarr" + itemNum, panelItems);
                TextBox txtRFID = (TextBox)MedComp.findItem("txtRFID" + itemNum, panelItems);
                ComboBox combWarr = (ComboBox)MedComp.findItem("combWarr" + itemNum, panelItems);

                txtRFID.Text = item.RFID;
                txtRFID.Tag = item.itemID;
                txtRFID.Enabled = false;

                dtpShelf.Value = item.ShelfDate;
                dtpShelf.Enabled = false;

                dtpWarr.Value = item.WarrantyDate;
                dtpWarr.Enabled = false;

                combWarr.Enabled = false;

                itemsSelected = true;
            }
            numSelected = items.Count;
        }

        /// <summary>
        /// Builds the transaction, with the same prompts and selections as Save, and hands it to
        /// the label delegate without storing it.
        /// </summary>
        private void btnPrintLabel_Click(object sender, EventArgs e)
        {
            string error = "";
            InventoryTrans it = getInvTrans(ref error);
            if (it == null || error != "" || labelPrint == null)
            {
                MessageBox.Show(error);
                return;
            }

            labelPrint(it);
        }

        #endregion

        /// <summary>
        /// Reapplies the checkbox state when its visibility changes, which sets the panel and the
        /// form height to match.
        /// </summary>
        private void checkItems_VisibleChanged(object sender, EventArgs e)
        {
            checkItems_CheckedChanged(null, null);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label label1;
        /// <summary>
        /// Designer range is 0 to 10000, starting at 1; comboType_SelectedIndexChanged lowers the
        /// minimum for type value 5.
        /// </summary>
        private NumericUpDown numericUpDown1;
        private Label label2;
        /// <summary>
        /// Holds the transaction types with the first one removed; see getType.
        /// </summary>
        private ComboBox comboType;
        private Label label3;
        private DateTimePicker dateTimePicker1;
        private Label label4;
        private TextBox txtUPC;
        private PictureBox pictureBox1;
        private Button btnSave;
        /// <summary>
        /// Container for the generated item rows, eight controls per row, named by row number.
        /// </summary>
        private Panel panelItems;
        /// <summary>
        /// Its Enabled state carries meaning: it is false when tracking is off or a removal type is
        /// chosen, and several checks in getInvTrans rely on that.
        /// </summary>
        private CheckBox checkItems;
        private Button btnCancel;
        private Label label5;
        private TextBox txtNotes;
        private Button btnPrintLabel;
        private ComboBox cmbLocation;
        private Label label7;
        private TextBox textBoxInvoice;
        private Label label6;
        private Label label8;
        private TextBox textBoxCost;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(invPage_trans));
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.comboType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.txtUPC = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.panelItems = new System.Windows.Forms.Panel();
            this.checkItems = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.btnPrintLabel = new System.Windows.Forms.Button();
            this.cmbLocation = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxInvoice = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxCost = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(231, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Quantity:";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(234, 43);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(55, 22);
            this.numericUpDown1.TabIndex = 1;
            this.numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Type:";
            // 
            // comboType
            // 
            this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboType.FormattingEnabled = true;
            this.comboType.Location = new System.Drawing.Point(15, 91);
            this.comboType.Name = "comboType";
            this.comboType.Size = new System.Drawing.Size(175, 24);
            this.comboType.TabIndex = 2;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(234, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "Date:";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(234, 93);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(99, 22);
            this.dateTimePicker1.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 16);
            this.label4.TabIndex = 6;
            this.label4.Text = "Frame UPC:";
            // 
            // txtUPC
            // 
            this.txtUPC.Location = new System.Drawing.Point(15, 43);
            this.txtUPC.MaxLength = 14;
            this.txtUPC.Name = "txtUPC";
            this.txtUPC.Size = new System.Drawing.Size(168, 22);
            this.txtUPC.TabIndex = 0;
            this.txtUPC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUPC_KeyDown);
            this.txtUPC.Leave += new System.EventHandler(this.textBox1_Lost_Focus);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.LightGray;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(189, 44);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 55;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnSave.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(382, 180);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(86, 31);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // panelItems
            // 
            this.panelItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelItems.AutoScroll = true;
            this.panelItems.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelItems.Location = new System.Drawing.Point(12, 217);
            this.panelItems.Name = "panelItems";
            this.panelItems.Size = new System.Drawing.Size(560, 329);
            this.panelItems.TabIndex = 8;
            // 
            // checkItems
            // 
            this.checkItems.AutoSize = true;
            this.checkItems.Location = new System.Drawing.Point(15, 191);
            this.checkItems.Name = "checkItems";
            this.checkItems.Size = new System.Drawing.Size(145, 20);
            this.checkItems.TabIndex = 7;
            this.checkItems.Text = "Specify Individual ";
            this.checkItems.UseVisualStyleBackColor = true;
            this.checkItems.CheckedChanged += new System.EventHandler(this.checkItems_CheckedChanged);
            this.checkItems.VisibleChanged += new System.EventHandler(this.checkItems_VisibleChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.btnCancel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(474, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 31);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(352, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 16);
            this.label5.TabIndex = 61;
            this.label5.Text = "Notes:";
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new System.Drawing.Point(352, 44);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new System.Drawing.Size(220, 71);
            this.txtNotes.TabIndex = 4;
            // 
            // btnPrintLabel
            // 
            this.btnPrintLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.btnPrintLabel.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintLabel.Location = new System.Drawing.Point(483, 142);
            this.btnPrintLabel.Name = "btnPrintLabel";
            this.btnPrintLabel.Size = new System.Drawing.Size(89, 21);
            this.btnPrintLabel.TabIndex = 62;
            this.btnPrintLabel.Text = "Print Label";
            this.btnPrintLabel.UseVisualStyleBackColor = false;
            this.btnPrintLabel.Click += new System.EventHandler(this.btnPrintLabel_Click);
            // 
            // cmbLocation
            // 
            this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocation.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.cmbLocation.Location = new System.Drawing.Point(15, 143);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new System.Drawing.Size(192, 24);
            this.cmbLocation.TabIndex = 63;
            this.cmbLocation.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 124);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(151, 16);
            this.label7.TabIndex = 64;
            this.label7.Text = "Inventory for Location:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label7.Visible = false;
            // 
            // textBoxInvoice
            // 
            this.textBoxInvoice.Location = new System.Drawing.Point(352, 142);
            this.textBoxInvoice.Name = "textBoxInvoice";
            this.textBoxInvoice.Size = new System.Drawing.Size(125, 22);
            this.textBoxInvoice.TabIndex = 65;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(351, 124);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(129, 16);
            this.label6.TabIndex = 66;
            this.label6.Text = "Purchased Invoice:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(235, 124);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(39, 16);
            this.label8.TabIndex = 68;
            this.label8.Text = "Cost:";
            // 
            // textBoxCost
            // 
            this.textBoxCost.Location = new System.Drawing.Point(234, 142);
            this.textBoxCost.Name = "textBoxCost";
            this.textBoxCost.Size = new System.Drawing.Size(100, 22);
            this.textBoxCost.TabIndex = 67;
            // 
            // invPage_trans
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 215);
            this.Controls.Add(this.textBoxCost);
            this.Controls.Add(this.textBoxInvoice);
            this.Controls.Add(this.cmbLocation);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.btnPrintLabel);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.checkItems);
            this.Controls.Add(this.panelItems);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtUPC);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label6);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Navy;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "invPage_trans";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Frame Transaction";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
