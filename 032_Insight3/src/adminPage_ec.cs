/*
 * Admin page for two batching jobs: insurance claims waiting to be sent, and contact lens orders
 * waiting to go to a supplier. run() in its initial mode loads the batched claims into listView1
 * and builds the per-supplier order settings. Claims moved to listView2 record their index into
 * batches in lv2. Setting currentType and calling run() again writes those claims through
 * runSaveFile, which logs each claim and removes it from the batch. For orders, the checked radio
 * button picks a product, RefreshCL fills listView3 from reqs, and button12 sends the rows moved
 * to listView4 through that product's batch method.
 */
namespace Insight3
{
    using normeto.libs;
    using normeto.opti.gateway;
    using normeto.opti.utilities;
    using Callaren;
    using Insurance837;
    using Renci.SshNet;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;
    using Tamir.Crystal.SharpSSH;
    using Tamir.Crystal.SharpSSH.jsch;

    public class adminPage_ec : AdminUserControl
    {
        /// <summary>
        /// Header texts that RefreshCL() copies into listView3's four columns whenever a product
        /// radio is checked. Its length must match listView3's column count, because the copy loop
        /// indexes this array by column number.
        /// </summary>
        public string[] abbColumns = new string[] { "Date", "Ship To", "Patient", "Items" };
        /// <summary>
        /// Per-supplier order settings, one per product radio. run() builds them for the starting
        /// location, and cmbLocation_SelectedIndexChanged rebuilds the one for the checked product
        /// when the location changes. Each one's active flag decides whether that product's radio
        /// is visible.
        /// </summary>
        public CLOrderSettings abbset;
        public CLOrderSettings divset;
        public CLOrderSettings edrset;
        public CLOrderSettings clxset;
        public CLOrderSettings ogpset;
        public CLOrderSettings wisset;
        /// <summary>
        /// Claims loaded by admin.getBatchHCFA. Rows in listView1 and listView2 store their index
        /// into this array as text in sub-item 7, so handlers that read a row look the claim up
        /// here by that index.
        /// </summary>
        public HCFA_data[] batches;
        private Button btnHlink;
        private Button button1;
        private Button button10;
        private Button button11;
        private Button button12;
        private Button button13;
        private Button button2;
        private Button button3;
        private Button button4;
        private Button button5;
        private Button button6;
        private Button button7;
        private Button button8;
        private Button button9;
        private ComboBox cmbLocation;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader17;
        private ColumnHeader columnHeader18;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private RichTextBox D;
        /// <summary>
        /// Target path read by run(): a suggested name for the save dialog in saveBatchToFile mode,
        /// or the exact output file in saveBatchToLoc mode.
        /// </summary>
        public string filename;
        /// <summary>
        /// Insurance list loaded once in run(). getInsName searches it to label each claim row.
        /// </summary>
        public Insurance[] ins;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label53;
        private NORMETOListView listView1;
        private NORMETOListView listView2;
        private NORMETOListView listView3;
        private NORMETOListView listView4;
        /// <summary>
        /// Indexes into batches, kept as strings, for the claims currently in listView2.
        /// processANSIfile and processPrintImage read this list to know which claims to write, and
        /// runSaveFile clears it after a non-empty batch.
        /// </summary>
        public ArrayList lv2;
        /// <summary>
        /// Index strings for orders moved into listView4, mirroring sub-item 4 of those rows. The
        /// batch methods read listView4 rows directly rather than this list.
        /// </summary>
        public ArrayList lv4;
        public NORMETOAdmin admin;
        private Panel panel1;
        private RadioButton radioABB;
        /// <summary>
        /// Contact lens requests for the checked product and current location, replaced on each
        /// RefreshCL call. listView3 and listView4 rows store their index into this array in
        /// sub-item 4.
        /// </summary>
        public CLRequest[] reqs;
        private Button apexButt;
        private Button apexFiles;
        /// <summary>
        /// Mode for the next run() call. A new instance starts at runtypes.init, the enum's first
        /// value, and the save and upload handlers set it before they call run().
        /// </summary>
        private runtypes currentType;
        /// <summary>
        /// Upload credentials copied from the company settings for the upload service that is
        /// enabled. apexButt_Click, button14_Click and buttonZimed_Click send them.
        /// </summary>
        private string ap_username;
        private string ap_password;
        private RadioButton radioOGP;
        private RadioButton useWIS;
        private RadioButton loadCMS;
        private RadioButton loadInv;
        private Button buttonZirmed;
        private Button button14;
        private NORMETOTextBox clearingHouseNameTB;
        private Label clearingHouseNameLbl;
        private Button btnTrizetto;
        private Company c;
        private RadioButton radioDiv;
        private RadioButton radioEdr;
        private LinkLabel linkLabel1;
        private Button button15;
        private NORMETOTextBox clearingHourURL;
        private Panel panel2;
        private Label label6;
        private ColumnHeader columnHeader20;
        private ColumnHeader columnHeader19;
        private CheckBox checkBox1;
        private Label label7;
        private ColumnHeader columnHeader21;
        private RadioButton radioCLX;
        private Label label8;
        /// <summary>
        /// Batch-entry records that the last processANSIfile or processPrintImage call saved
        /// successfully. btnTrizetto_Click re-logs them with the upload outcome.
        /// </summary>
        private List<HCFA_print> wroteToBatch;
        /// <summary>
        /// Snapshot of reqs indexes taken from listView4 on the UI thread, so Bw_DoWork can read
        /// them without touching a control from the worker thread.
        /// </summary>
        private List<int> clxIndexs;
        /// <summary>
        /// Error text and successful order ids that Bw_DoWork builds on the worker thread and
        /// Bw_RunWorkerCompleted reports once the worker finishes.
        /// </summary>
        private StringBuilder clxerrors, clxsb;
        private IContainer components = null;

        /// <summary>
        /// Builds the page, shows the upload button for the company's enabled service, and loads
        /// the stored clearing house name and URL. It then calls run() in its initial mode to load
        /// claims and order settings.
        /// </summary>
        public adminPage_ec(NORMETOAdmin _admin)
        {
            this.savable = true;
            // Rebuilds abbColumns with the same four headers as the field initializer.
            int num5 = 4;
            this.abbColumns = new string[num5];
            this.abbColumns[0] = "Date";
            this.abbColumns[1] = "Ship To";
            this.abbColumns[2] = "Patient";
            this.abbColumns[3] = "Items";
            this.admin = _admin;
            base.SuspendLayout();
            this.InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            this.Show();
            // The company settings are kept in c for later use by run(), btnTrizetto_Click and
            // processANSIfile.
            this.c = this.admin.getComp();
            // The checks are exclusive. A company with several flags set sees only the first
            // match, in the order useTriz, useApexEdi, useZirMed, and only the Apex and ZirMed
            // branches load ap_username and ap_password.
            if (this.c.useTriz)
            {
                this.btnTrizetto.Visible = true;
            }
            else if (this.c.useApexEdi)
            {
                this.apexButt.Visible = true;
                this.ap_username = this.c.apexUser;
                this.ap_password = this.c.apexPass;
                this.apexFiles.Visible = true;
            }
            else if (this.c.useZirMed)
            {
                this.buttonZirmed.Visible = true;
                this.ap_username = this.c.zirmedUser;
                this.ap_password = this.c.zirmedPass;
            }
            // Clearing house data is stored as XML in the INI store. A stored name replaces the
            // link text and hides panel2, the editor for the name and URL.
            string iniData = this.admin.getINIData(NORMETOAdmin.INI_FID_Types.CH_INFO);
            if (!string.IsNullOrEmpty(iniData))
            {
                string s = CNIcomponent.getStrFromXML(iniData, "clearinghousename");
                if (!string.IsNullOrEmpty(s))
                {
                    this.clearingHouseNameTB.Text = s;
                    this.linkLabel1.Text = s;
                    this.panel2.Visible = false;
                }
                string str3 = CNIcomponent.getStrFromXML(iniData, "ch_url");
                if (!string.IsNullOrEmpty(str3))
                {
                    // The URL is kept in linkLabel1.Tag, which linkLabel1_LinkClicked opens and
                    // save() writes back.
                    this.linkLabel1.Tag = str3;
                    this.clearingHourURL.Text = str3;
                }
            }
            // currentType is still runtypes.init at this point, so run() loads data instead of
            // saving. It returns with currentType set to saveBatchToFile.
            this.run();
            this.listView1.MouseUp += new MouseEventHandler(this.listView1_MouseUp);
            // When CrystalGUI.isVision() is false, the whole contact lens section is hidden: its
            // label, the product panel, both order lists and their six buttons.
            if (!CrystalGUI.isVision())
            {
                this.label2.Visible =   false;
                this.panel1.Visible = false;
                this.listView3.Visible = this.listView4.Visible = false;
                this.button8.Visible = this.button9.Visible = this.button10.Visible = this.button11.Visible = this.button12.Visible = this.button13.Visible = false;
            }
        }

        /// <summary>
        /// A right-click on a selected claim opens a popup with its claim notes and invoice notes.
        /// The title shows the invoice id, the insurer abbreviation, the patient name and the
        /// invoice balance owed by that claim's insurer.
        /// </summary>
        private void listView1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && this.listView1.SelectedItems.Count > 0)
            {
                // Sub-item 7 is the hidden index into batches written by refreshHCFA.
                int num = int.Parse(this.listView1.SelectedItems[0].SubItems[7].Text);
                int invoiceid = this.batches[num].invoiceid;
                AuditLog_RecordAction.AddWrapper wrapper = null;
                Invoice invoice = this.admin.getInvoice(invoiceid, out wrapper);
                if (invoice == null)
                {
                    CustomMessageBox.ShowBox("No Invoice Found", "Invoice Missing");
                }
                else
                {
                    string claimNotes = this.batches[num].getClaimNotes();
                    if (string.IsNullOrEmpty(claimNotes))
                    {
                        // A placeholder replaces an empty claim note, and the same is done for the
                        // invoice note below, so the combined "claim / invoice" text shows both
                        // halves.
                        claimNotes = "No Claim Notes";
                    }
                    string str = invoice.getNotes();
                    if (string.IsNullOrEmpty(str))
                    {
                        str = "No Inv Notes";
                    }
                    // The balance is fetched for this claim's insurer id only and formatted by
                    // Utilities.displayMoney for the title.
                    long insBal = invoice.getInsBal(this.batches[num].insid);
                    admin_pu.find_admin_pu(null, "Claim / Invoice Notes", string.Concat(new object[] { " Invoice ", this.batches[num].invoiceid, " - ", this.listView1.SelectedItems[0].SubItems[0].Text, " - ", this.listView1.SelectedItems[0].SubItems[3].Text, " [", Utilities.displayMoney(insBal), "]" }), false, null, true, true, string.Concat(new object[] { claimNotes, " / ", str }));
                }
            }
        }

        /// <summary>
        /// Clips a string for fields with a length limit. Null or empty input gives an empty
        /// string, text no longer than maxlength is returned unchanged, and longer text is
        /// shortened.
        /// </summary>
        private string getTextMaxLen(string text, int maxlength)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            if (text.Length > maxlength)
            {
                return text.Substring(0, maxlength - 1);
            }
            return text;
        }

        /// <summary>
        /// Sends the listView4 orders for the ABB product in two phases. First, requests with
        /// matching delivery address, shipping method and ship-to customer id are folded into one
        /// order with combined lines. Then each group is submitted. For a successful group, every
        /// request id gets a response record and leaves the batch.
        /// </summary>
        private void batchABBOrders()
        {
            // temparr and list3 are parallel lists: entry j is a merged order, and list3[j] holds
            // the request ids folded into it.
            List<ABBPORTAL> temparr = new List<ABBPORTAL>();
            List<List<int>> list3 = new List<List<int>>();
            for (int i = 0; i < this.listView4.Items.Count; i++)
            {
                // Sub-item 4 holds the request's index into reqs. The stored XML is turned back
                // into an order object so it can be edited and merged in memory.
                int num3 = int.Parse(this.listView4.Items[i].SubItems[4].Text);
                ABBPORTAL item = NORMETOAdmin.Deserialize<ABBPORTAL>(this.reqs[num3].xml);
                PURCHASE purchase = (PURCHASE)item.Item;
                // Settings are created here for the current location if run() has not built them
                // yet.
                if (this.abbset == null)
                {
                    this.abbset = new CLOrderSettings(this.admin.getINIData(NORMETOAdmin.INI_FID_Types.ABBSET), this.getLocationID());
                }
                // The customer id and buyer name are overwritten from the local settings, whatever
                // the stored request carried.
                purchase.CustomerID = this.abbset.customerid;
                purchase.CustomerBuyer = this.abbset.name;
                // The tracking id is forced to begin with the partner customer id. With customer
                // id C1, tracking id 77 becomes C177, a tracking id that already starts with C1 is
                // kept, and a null tracking id becomes just C1 because appending null adds
                // nothing.
                if ((purchase.PartnerTrackingID == null) || !purchase.PartnerTrackingID.StartsWith(purchase.PartnerCustomerID))
                {
                    string str = new StringBuilder().Append(purchase.PartnerCustomerID).Append(purchase.PartnerTrackingID).ToString();
                    purchase.PartnerTrackingID = str;
                }
                // Orders without a patient ship to the practice address from the settings. Each
                // part is clipped by getTextMaxLen to the limit passed beside it; AddressLine2 is
                // set only when the settings have one.
                if (purchase.PATIENT == null)
                {
                    purchase.DELIVERY = new DELIVERY();
                    purchase.DELIVERY.Addressee = this.getTextMaxLen(this.abbset.name, 35);
                    purchase.DELIVERY.ADDRESS = new PostalAddressType();
                    purchase.DELIVERY.ADDRESS.AddressLine1 = this.getTextMaxLen(this.abbset.address1, 36);
                    if (!string.IsNullOrEmpty(this.abbset.address2))
                    {
                        purchase.DELIVERY.ADDRESS.AddressLine2 = this.getTextMaxLen(this.abbset.address2, 36);
                    }
                    purchase.DELIVERY.ADDRESS.City = this.getTextMaxLen(this.abbset.city, 32);
                    purchase.DELIVERY.ADDRESS.StateCode = this.getTextMaxLen(this.abbset.state, 2);
                    purchase.DELIVERY.ADDRESS.PostalCode = this.getTextMaxLen(this.abbset.zip, 0x10);
                    purchase.DELIVERY.Telephone = this.getTextMaxLen(this.abbset.phone, 0x20);
                }
                int reqid = this.reqs[num3].reqid;
                bool flag = false;
                // The request is offered to each existing group. checkAddressAndAddItemsIfFound
                // appends its lines to a group whose address matches, and the request starts a new
                // group only when no group accepts it.
                for (int j = 0; j < temparr.Count; j++)
                {
                    if (this.checkAddressAndAddItemsIfFound(temparr[j], list3[j], item, reqid))
                    {
                        flag = true;
                    }
                }
                if (!flag)
                {
                    temparr.Add(item);
                    List<int> list2 = new List<int>();
                    list2.Add(reqid);
                    list3.Add(list2);
                }
            }
            // The ABBTEST INI flag selects the service's test mode and also the API key name
            // passed to SubmitOrder.
            AbbConciseOrderService service = new AbbConciseOrderService(NORMETOAdmin.getBoolIniVal("ABBTEST"));
            StringBuilder builder = new StringBuilder();
            for (int k = 0; k < temparr.Count; k++)
            {
                string str4 = "";
                try
                {
                    // The merged order is serialized and logged before sending, so a log entry
                    // exists even when the call throws.
                    string logdata = NORMETOAdmin.Serialize<ABBPORTAL>(temparr[k]);
                    admin.createCLOrderLog(MedComp.CatalogTypes.ABB, logdata);
                    string xmldata = NORMETOAdmin.getBoolIniVal("ABBTEST") ? service.SubmitOrder("ABB_TEST_API_KEY", "", logdata) : service.SubmitOrder("ABB_API_KEY", "", logdata);
                    ABBPORTAL abbportal2 = NORMETOAdmin.Deserialize<ABBPORTAL>(xmldata);
                    RESPONSE item = (RESPONSE)abbportal2.Item;
                    // A DATASET in the response counts as success. Its first ORDER supplies the
                    // order id and status, and the first invoice id when one is present; these are
                    // recorded for each grouped request before it is removed from the batch.
                    if (item.DATASET != null)
                    {
                        ORDER order = (ORDER)((RESPONSE)NORMETOAdmin.Deserialize<ABBPORTAL>(xmldata).Item).DATASET.Items[0];
                        builder.Append(NORMETOAdmin.XmlSerializeToString(order));
                        string invoiceid = "";
                        if ((order.INVOICES != null) && (order.INVOICES.Length > 0))
                        {
                            invoiceid = order.INVOICES[0].InvoiceID;
                        }
                        for (int m = 0; m < list3[k].Count; m++)
                        {
                            this.admin.createCLresp(list3[k][m], order.OrderID, invoiceid, order.OrderStatus.ToString(), xmldata, this.getLocationID(), CLProduct.ProductType.ABB);
                            this.admin.removeFromCLBatch(list3[k][m], CLProduct.ProductType.ABB);
                        }
                    }
                    else if (item.EVENTSET != null)
                    {
                        // An EVENTSET response is shown raw, and the grouped requests stay in the
                        // batch.
                        CustomMessageBox.ShowBox("Possible Error", xmldata);
                    }
                }
                catch (Exception exception)
                {
                    // A failure in one group is reported, and the loop goes on to the next group.
                    MessageBox.Show(new StringBuilder().Append("Error:").Append(exception).AppendLine().Append(str4).ToString());
                }
            }
            // The collected order XMLs are wrapped in one ORDERS root. The XML declarations and
            // namespace attributes that each serialized order carried are stripped, so the text
            // reads as a single document for the treeview.
            builder.Insert(0, "<ORDERS>");
            builder.Append("</ORDERS>");
            builder.Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", "");
            builder.Replace("<?xml version=\"1.0\" encoding=\"UTF-16\"?>", "");
            builder.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
            builder.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "");
            builder.Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "");
            new treeview(builder.ToString(), "ORDERS");
            // Reloads the order lists so that sent requests disappear.
            this.RefreshCL(null, null);
        }

        /// <summary>
        /// Follows the same group-then-send flow as batchABBOrders for the OOGP product. Here
        /// grouping stops at the first matching group, and the merged request XML itself is what
        /// gets sent.
        /// </summary>
        private void batchOGPOrders()
        {
            List<CLRequest> list = new List<CLRequest>();
            List<List<int>> list2 = new List<List<int>>();
            for (int i = 0; i < this.listView4.Items.Count; i++)
            {
                int num3 = int.Parse(this.listView4.Items[i].SubItems[4].Text);
                bool flag = false;
                CLRequest req = this.reqs[num3];
                for (int j = 0; j < list.Count; j++)
                {
                    // When shipping matches, OGPcheckAddressAndAddItemsIfFound rewrites the
                    // group's XML with the extra lines. The break keeps a request from joining
                    // more than one group.
                    if (this.OGPcheckAddressAndAddItemsIfFound(list[j], list2[j], req))
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    list.Add(req);
                    List<int> list3 = new List<int>();
                    list3.Add(req.reqid);
                    list2.Add(list3);
                }
            }
            StringBuilder builder = new StringBuilder();
            for (int k = 0; k < list.Count; k++)
            {
                try
                {
                    CLRequest req2 = list[k];
                    // Logged before sending, so a failed call still leaves a record.
                    admin.createCLOrderLog(MedComp.CatalogTypes.OOGP, req2.xml);

                    OGPRESPONSE response = OGPMESSAGE.sendMessage(req2, admin, false);

                    // Success is the literal string TRUE in the response. Each grouped request
                    // then gets a response record, has its stored XML replaced by the merged
                    // message, and leaves the batch, in that order.
                    if (response.SUCCESS == "TRUE")
                    {
                        MessageBox.Show("CREATED " + response.MESSAGE);
                        for (int m = 0; m < list2[k].Count; m++)
                        {
                            this.admin.createCLresp(list2[k][m], req2.ordernum, response.OOGP_ORDER_ID, "SUCCESS", NORMETOAdmin.XmlSerializeToString(response), this.getLocationID(), CLProduct.ProductType.OOGP);
                            this.admin.updateCLBatch(list2[k][m], req2.xml, CLProduct.ProductType.OOGP);
                            this.admin.removeFromCLBatch(list2[k][m], CLProduct.ProductType.OOGP);
                        }
                    }
                    else
                    {
                        // On failure the requests stay batched, and the sent message and the
                        // response are shown side by side.
                        MessageBox.Show("FAILED " + response.MESSAGE);
                        new treeview(new string[][] { new string[] { req2.xml, "MESSAGE" }, new string[] { NORMETOAdmin.XmlSerializeToString(response), "RESPONSE" } });
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(new StringBuilder().Append("Error:").Append(exception).ToString());
                }
            }
            this.RefreshCL(null, null);
        }

        private void btnHlink_Click(object sender, EventArgs e)
        {
            hLink_Summary.getSummaryForm(this.admin).Show();
        }

        /// <summary>
        /// Names the file "batch", then the current time formatted yy_MM_dd_HH_mm_ss, then ".txt".
        /// run() in saveBatchToFile mode offers it as the default name in a save dialog.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.currentType = runtypes.saveBatchToFile;
            this.filename = new StringBuilder().Append("batch").Append(DateTime.Now.ToString("yy_MM_dd_HH_mm_ss")).Append(".txt").ToString();
            this.run();
        }

        /// <summary>
        /// Moves every order row from listView4 back to listView3 and drops its index string from
        /// lv4.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            while (this.listView4.Items.Count > 0)
            {
                ListViewItem item = this.listView4.Items[0];
                this.listView4.Items.Remove(item);
                this.listView3.Items.Add(item);
                for (int i = 0; i < this.lv4.Count; i++)
                {
                    if (this.lv4[i].Equals(item.SubItems[4].Text))
                    {
                        this.lv4.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Does the same as button10_Click, but for the selected rows only.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            while (this.listView4.SelectedItems.Count > 0)
            {
                ListViewItem item = this.listView4.SelectedItems[0];
                this.listView4.Items.Remove(item);
                this.listView3.Items.Add(item);
                for (int i = 0; i < this.lv4.Count; i++)
                {
                    if (this.lv4[i].Equals(item.SubItems[4].Text))
                    {
                        this.lv4.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Disables the send button while the checked product's batch method runs, then re-enables
        /// it. batchCLXOrders returns as soon as its worker starts, so for CLX the button comes
        /// back before sending has finished.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            this.button12.Enabled = false;
            if (this.radioABB.Checked)
            {
                this.batchABBOrders();
            }
            else if (this.radioOGP.Checked)
            {
                this.batchOGPOrders();
            }
            else if (this.useWIS.Checked)
            {
                this.batchWISOrders();
            }
            else if (this.radioDiv.Checked)
            {
                this.batchDivOrders();
            }
            else if (this.radioEdr.Checked)
            {
                this.batchEDrOrders();
            }
            else if (this.radioCLX.Checked)
            {
                this.batchCLXOrders();
            }
            this.button12.Enabled = true;
        }

        /// <summary>
        /// Groups listView4 requests by equal shipping address and method, as batchOGPOrders does.
        /// It then posts each group's request XML and records the outcome.
        /// </summary>
        private void batchWISOrders()
        {
            List<CLRequest> list = new List<CLRequest>();
            List<List<int>> list2 = new List<List<int>>();
            for (int i = 0; i < this.listView4.Items.Count; i++)
            {
                int num3 = int.Parse(this.listView4.Items[i].SubItems[4].Text);
                bool flag = false;
                CLRequest req = this.reqs[num3];
                for (int j = 0; j < list.Count; j++)
                {
                    if (this.WIScheckAddressAndAddItemsIfFound(list[j], list2[j], req))
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    list.Add(req);
                    List<int> list3 = new List<int>();
                    list3.Add(req.reqid);
                    list2.Add(list3);
                }
            }
            StringBuilder builder = new StringBuilder();
            for (int k = 0; k < list.Count; k++)
            {
                try
                {
                    CLRequest req2 = list[k];
                    admin.createCLOrderLog(MedComp.CatalogTypes.WISVIS, list[k].xml);

                    // The endpoint depends on the configured security protocol setting. Both the
                    // URL and the raw reply are written to the log.
                    string strUrl = NORMETOAdmin.currentSecurity == NORMETOAdmin.securityProtcol.NORMETO ? "https://ws2.wisvis.com/aws/crystal/order.php" : "https://12.11.215.33/aws/crystal/order.php";
                    Logger.Write("url:" + strUrl);
                    string all = "";
                    // The body is URL-encoded form data with one field, order, that holds the
                    // merged XML.
                    all = Utilities.sendWebData(strUrl, "POST", Utilities.getPostData(new string[][] { new string[] { "order" }, new string[] { req2.xml } }, true), "application/x-www-form-urlencoded; charset=UTF-8", null, null, true);
                    Logger.Write("resp:" + all);
                    Response response = NORMETOAdmin.Deserialize<Response>(all);
                    // Any response type other than Error counts as success. The raw reply is
                    // stored as the response, and the merged request XML is saved back before each
                    // request is removed.
                    if (!string.Equals(response.type, "Error"))
                    {
                        for (int m = 0; m < list2[k].Count; m++)
                        {
                            this.admin.createCLresp(list2[k][m], req2.ordernum, "", "SUCCESS", all, this.getLocationID(), CLProduct.ProductType.WISVIS);
                            this.admin.updateCLBatch(list2[k][m], req2.xml, CLProduct.ProductType.WISVIS);
                            this.admin.removeFromCLBatch(list2[k][m], CLProduct.ProductType.WISVIS);
                        }
                        new treeview(new string[][] { new string[] { all, "Response" }, new string[] { req2.xml, "Request" } });
                    }
                    else
                    {
                        // On an Error type the requests stay batched, and the request and reply
                        // are shown for inspection.
                        MessageBox.Show("FAILED " + response.type);
                        new treeview(new string[][] { new string[] { req2.xml, "Request" }, new string[] { all, "Errors" } });
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(new StringBuilder().Append("Error:").Append(exception).ToString());
                }
            }
            this.RefreshCL(null, null);
        }

        /// <summary>
        /// Groups EDR requests by ship-to and ship method and writes one batch XML file per group
        /// under the temp folder. It then hands all the file paths to EDRBatch_static.upload, which
        /// reports the result through afterUpload.
        /// </summary>
        private void batchEDrOrders()
        {
            List<CLRequest> list = new List<CLRequest>();
            List<List<int>> list2 = new List<List<int>>();
            for (int i = 0; i < this.listView4.Items.Count; i++)
            {
                int num3 = int.Parse(this.listView4.Items[i].SubItems[4].Text);
                bool flag = false;
                CLRequest req = this.reqs[num3];
                for (int j = 0; j < list.Count; j++)
                {
                    if (this.EDrCheckAddressAndAddItemsIfFound(list[j], list2[j], req))
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    list.Add(req);
                    List<int> list3 = new List<int>();
                    list3.Add(req.reqid);
                    list2.Add(list3);
                }
            }
            string[] tempFilesArr = new string[list.Count];
            for (int i = 0; i < tempFilesArr.Length; i++)
            {
                edrBatch tempbatch = NORMETOAdmin.Deserialize<edrBatch>(list[i].xml);
                EDRBatch batch = new EDRBatch();
                batch.Items = new edrBatch[] { tempbatch };
                // The file name is O, then the id from getGarteLixID, an underscore, and the
                // group's batchId. For example, id 12 and batchId 345 give O12_345.XML.
                string path = NORMETOAdmin.rootDir + "/temp/O" + admin.getGarteLixID() + "_" + tempbatch.batchId + ".XML";
                tempFilesArr[i] = path;
                try
                {
                    File.WriteAllText(path, NORMETOAdmin.XmlSerializeToString(batch));
                }
                catch (Exception)
                {
                    // A single failed write stops the method before any upload. Files already
                    // written stay on disk.
                    CustomMessageBox.ShowBox("Unable to save file locally", "Unable to save file " + path);
                    return;
                }

            }
            // No response records are made here. Removal from the batch happens in afterUpload
            // once the upload reports its result.
            EDRBatch_static.upload(tempFilesArr, new EventHandler(afterUpload));
        }


        /// <summary>
        /// Groups requests with equal ShipTo and ShippingMethod, then creates each merged order
        /// through the SoftLensOrder service.
        /// </summary>
        private void batchDivOrders()
        {
            List<CLRequest> list = new List<CLRequest>();
            List<List<int>> list2 = new List<List<int>>();
            for (int i = 0; i < this.listView4.Items.Count; i++)
            {
                int num3 = int.Parse(this.listView4.Items[i].SubItems[4].Text);
                bool flag = false;
                CLRequest req = this.reqs[num3];
                for (int j = 0; j < list.Count; j++)
                {
                    if (this.DIVcheckAddressAndAddItemsIfFound(list[j], list2[j], req))
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    list.Add(req);
                    List<int> list3 = new List<int>();
                    list3.Add(req.reqid);
                    list2.Add(list3);
                }
            }

            StringBuilder builder = new StringBuilder();
            for (int k = 0; k < list.Count; k++)
            {
                try
                {
                    CLRequest req = list[k];
                    admin.createCLOrderLog(MedComp.CatalogTypes.Divinity, list[k].xml);
                    SoftLensOrder service = new SoftLensOrder();
                    CreateOrderRequest order = NORMETOAdmin.Deserialize<CreateOrderRequest>(req.xml);
                    // The order number is blanked before the create call. The number the service
                    // returns is written into the stored XML only on success.
                    order.SoftLensOrder.OrderNumber = "";
                        CreateOrderResponse resp = service.Create(order);
                    string response = Utilities.Serialize(resp);
                    string divid = null;
                    if ((resp.SoftLensOrder != null) && !string.IsNullOrEmpty(resp.SoftLensOrder.OrderNumber))
                        divid = resp.SoftLensOrder.OrderNumber;
                    // Success needs status 200 and a non-empty returned order number. Otherwise
                    // the status and message are shown, and the requests stay batched.
                    if ((resp.StatusCode == 200) && (divid != null))
                    {
                        order.SoftLensOrder.OrderNumber = divid;
                        req.xml = Utilities.Serialize(order);
                        for (int m = 0; m < list2[k].Count; m++)
                        {
                            this.admin.createCLresp(list2[k][m], divid, "", "SUCCESS", response, this.getLocationID(), CLProduct.ProductType.DivinityOptical);
                            this.admin.updateCLBatch(list2[k][m], req.xml, CLProduct.ProductType.DivinityOptical);
                            this.admin.removeFromCLBatch(list2[k][m], CLProduct.ProductType.DivinityOptical);
                        }
                    }
                    else
                        CustomMessageBox.ShowBox("Error sending data", "Error: " + resp.StatusCode.ToString() + ":" + resp.Message);
                    // The serialized response is shown in a treeview after each call that returns,
                    // whether it succeeded or not.
                    new treeview(new string[][]{
                    new string[]{response,"Message"},
                    new string[]{response,"SoftLensOrder"}
                });
                }
                catch (Exception exception)
                {
                    MessageBox.Show(new StringBuilder().Append("Error:").Append(exception).ToString());
                }
            }
            this.RefreshCL(null, null);
        }

        /// <summary>
        /// Moves the selected claims from listView1 to listView2 and records each row's batches
        /// index (sub-item 7) in lv2, which is created on first use.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            while (this.listView1.SelectedItems.Count > 0)
            {
                ListViewItem item = this.listView1.SelectedItems[0];
                this.listView1.Items.Remove(item);
                this.listView2.Items.Add(item);
                if (this.lv2 == null)
                {
                    this.lv2 = new ArrayList();
                }
                this.lv2.Add(item.SubItems[7].Text);
            }
        }

        /// <summary>
        /// Moves the selected claims back to listView1 and removes their index strings from lv2.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            while (this.listView2.SelectedItems.Count > 0)
            {
                ListViewItem item = this.listView2.SelectedItems[0];
                this.listView2.Items.Remove(item);
                this.listView1.Items.Add(item);
                for (int i = 0; i < this.lv2.Count; i++)
                {
                    if (this.lv2[i].Equals(item.SubItems[7].Text))
                    {
                        this.lv2.RemoveAt(i);
                    }
                }
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the batch to the path in the CMS_LOC INI value. When none is set, a popup asks for
        /// it, and saveFLOC stores the value and calls this handler again.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            string str = NORMETOAdmin.getIniValue("CMS_LOC");
            if ((str == null) || string.Equals(str, ""))
            {
                admin_pu.find_admin_pu(this.admin, "Enter Default Location", "This is the File Location and Filename of saved Batch File.", false, new EventHandler(this.saveFLOC), false);
            }
            else
            {
                this.currentType = runtypes.saveBatchToLoc;
                this.filename = str;
                this.run();
            }
        }

        /// <summary>
        /// Moves every claim row to listView2, recording each index in lv2.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            while (this.listView1.Items.Count > 0)
            {
                ListViewItem item = this.listView1.Items[0];
                this.listView1.Items.Remove(item);
                this.listView2.Items.Add(item);
                if (this.lv2 == null)
                {
                    this.lv2 = new ArrayList();
                }
                this.lv2.Add(item.SubItems[7].Text);
            }
        }

        /// <summary>
        /// Moves every claim row back to listView1, removing each index from lv2.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            while (this.listView2.Items.Count > 0)
            {
                ListViewItem item = this.listView2.Items[0];
                this.listView2.Items.Remove(item);
                this.listView1.Items.Add(item);
                for (int i = 0; i < this.lv2.Count; i++)
                {
                    if (this.lv2[i].Equals(item.SubItems[7].Text))
                    {
                        this.lv2.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Moves every row from listView3 to listView4 and records its reqs index in lv4.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            while (this.listView3.Items.Count > 0)
            {
                ListViewItem item = this.listView3.Items[0];
                this.listView3.Items.Remove(item);
                this.listView4.Items.Add(item);
                if (this.lv4 == null)
                {
                    this.lv4 = new ArrayList();
                }
                this.lv4.Add(item.SubItems[4].Text);
            }
        }

        /// <summary>
        /// Moves the selected rows from listView3 to listView4 and records their reqs indexes in
        /// lv4.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            while (this.listView3.SelectedItems.Count > 0)
            {
                ListViewItem item = this.listView3.SelectedItems[0];
                this.listView3.Items.Remove(item);
                this.listView4.Items.Add(item);
                if (this.lv4 == null)
                {
                    this.lv4 = new ArrayList();
                }
                this.lv4.Add(item.SubItems[4].Text);
            }
        }

        /// <summary>
        /// Compares two delivery blocks. Both null counts as equal; one null, or a missing ADDRESS
        /// on either, counts as different. Otherwise five address fields must match under
        /// CheckStrEqual, and any exception gives false.
        /// </summary>
        private bool CheckAddr(DELIVERY d, DELIVERY d2)
        {
            try
            {
                if ((d != null) || (d2 != null))
                {
                    if (d == null)
                    {
                        return false;
                    }
                    if (d2 == null)
                    {
                        return false;
                    }
                    if (d.ADDRESS == null)
                    {
                        return false;
                    }
                    if (d2.ADDRESS == null)
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.ADDRESS.AddressLine1, d2.ADDRESS.AddressLine1))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.ADDRESS.AddressLine2, d2.ADDRESS.AddressLine2))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.ADDRESS.City, d2.ADDRESS.City))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.ADDRESS.PostalCode, d2.ADDRESS.PostalCode))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.ADDRESS.StateCode, d2.ADDRESS.StateCode))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Applies the same rule to flat shipping addresses. Addressee is also compared, and there
        /// is no nested address object.
        /// </summary>
        private bool CheckAddr(RequestOrderShippingAddress d, RequestOrderShippingAddress d2)
        {
            try
            {
                if ((d != null) || (d2 != null))
                {
                    if (d == null)
                    {
                        return false;
                    }
                    if (d2 == null)
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.Addressee, d2.Addressee))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.AddressLine1, d2.AddressLine1))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.AddressLine2, d2.AddressLine2))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.City, d2.City))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.State, d2.State))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.Zip, d2.Zip))
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Both null is equal and one null is different. When both have DTP equal to N, the
        /// addresses are ignored and the blocks match.
        /// </summary>
        private bool CheckAddr(MESSAGEORDERSHIPPING d, MESSAGEORDERSHIPPING d2)
        {
            try
            {
                if ((d != null) || (d2 != null))
                {
                    if (d == null)
                    {
                        return false;
                    }
                    if (d2 == null)
                    {
                        return false;
                    }
                    // With DTP not N on both sides, the ship method and address lines, city and
                    // state must match under CheckStrEqual, and the ZIPs must be equal by ==.
                    if ((d.DTP == "N") && (d2.DTP == "N"))
                    {
                        return true;
                    }
                    if (!this.CheckStrEqual(d.SHIP_METH, d2.SHIP_METH))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.ADDRESS.ADDR_LINE1, d2.ADDRESS.ADDR_LINE1))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.ADDRESS.ADDR_LINE2, d2.ADDRESS.ADDR_LINE2))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.ADDRESS.CITY, d2.ADDRESS.CITY))
                    {
                        return false;
                    }
                    if (!this.CheckStrEqual(d.ADDRESS.STATE, d2.ADDRESS.STATE))
                    {
                        return false;
                    }
                    // A null ADDRESS on either side throws inside the try, and the catch turns
                    // that into false.
                    if (d.ADDRESS.ZIP != d2.ADDRESS.ZIP)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }


        /// <summary>
        /// Merges req into the group leader listr when their shipping blocks match. The leader's
        /// line items come first, then req's, and the result replaces listr.xml while req's id
        /// joins reqids.
        /// </summary>
        private bool OGPcheckAddressAndAddItemsIfFound(CLRequest listr, List<int> reqids, CLRequest req)
        {
            OGPMESSAGE reqitem = NORMETOAdmin.Deserialize<OGPMESSAGE>(req.xml);
            int reqid = req.reqid;
            OGPMESSAGE ogpMsg = NORMETOAdmin.Deserialize<OGPMESSAGE>(listr.xml);
            if (this.CheckAddr(ogpMsg.ORDER.SHIPPING, reqitem.ORDER.SHIPPING))
            {
                List<OGPITEM> temlinepts = new List<OGPITEM>();

                if (ogpMsg.ORDER.LINE_ITEMS != null)
                {
                    for (int l = 0; l < ogpMsg.ORDER.LINE_ITEMS.Length; l++)
                    {
                        // Lines are renumbered as they are collected. Two leader lines plus one
                        // new line give LINE_NO 1, 2 and 3.
                        ogpMsg.ORDER.LINE_ITEMS[l].LINE_NO = (sbyte)(temlinepts.Count + 1);
                        temlinepts.Add(ogpMsg.ORDER.LINE_ITEMS[l]);
                    }
                }
                if (reqitem.ORDER.LINE_ITEMS != null)
                {
                    for (int l = 0; l < reqitem.ORDER.LINE_ITEMS.Length; l++)
                    {
                        reqitem.ORDER.LINE_ITEMS[l].LINE_NO = (sbyte)(temlinepts.Count + 1);
                        temlinepts.Add(reqitem.ORDER.LINE_ITEMS[l]);
                    }
                }
                ogpMsg.ORDER.LINE_ITEMS = temlinepts.ToArray();
                listr.xml = NORMETOAdmin.Serialize<OGPMESSAGE>(ogpMsg);
                reqids.Add(reqid);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Merges req into listr when the first order's shipping address and method both match.
        /// Only Order[0] of each request is read or changed. Items are joined leader first, and the
        /// leader's XML is re-serialized.
        /// </summary>
        private bool WIScheckAddressAndAddItemsIfFound(CLRequest listr, List<int> reqids, CLRequest req)
        {
            Request reqitem = NORMETOAdmin.Deserialize<Request>(req.xml);
            int reqid = req.reqid;
            Request ogpMsg = NORMETOAdmin.Deserialize<Request>(listr.xml);
            if (this.CheckAddr(ogpMsg.Order[0].Shipping.Address, reqitem.Order[0].Shipping.Address) && (ogpMsg.Order[0].Shipping.Method == reqitem.Order[0].Shipping.Method))
            {
                List<RequestOrderItem> temlinepts = new List<RequestOrderItem>();

                if (ogpMsg.Order[0].Items != null)
                    temlinepts.AddRange(ogpMsg.Order[0].Items);
                if (reqitem.Order[0].Items != null)
                    temlinepts.AddRange(reqitem.Order[0].Items);
                ogpMsg.Order[0].Items = temlinepts.ToArray();
                listr.xml = NORMETOAdmin.Serialize<Request>(ogpMsg);
                reqids.Add(reqid);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Merges when ShipTo and ShippingMethod match. Items are joined leader first without
        /// renumbering, and the leader's XML is re-serialized.
        /// </summary>
        private bool DIVcheckAddressAndAddItemsIfFound(CLRequest listr, List<int> reqids, CLRequest req)
        {
            CreateOrderRequest reqitem = NORMETOAdmin.Deserialize<CreateOrderRequest>(req.xml);
            int reqid = req.reqid;
            CreateOrderRequest ogpMsg = NORMETOAdmin.Deserialize<CreateOrderRequest>(listr.xml);
            if (this.CheckAddr(ogpMsg.SoftLensOrder.ShipTo, reqitem.SoftLensOrder.ShipTo) && (ogpMsg.SoftLensOrder.ShippingMethod == reqitem.SoftLensOrder.ShippingMethod))
            {
                List<SoftLensOrderItem> temlinepts = new List<SoftLensOrderItem>();

                if (ogpMsg.SoftLensOrder.SoftLensOrderItems != null)
                {
                    temlinepts.AddRange(ogpMsg.SoftLensOrder.SoftLensOrderItems);
                }
                if (reqitem.SoftLensOrder.SoftLensOrderItems != null)
                {
                    temlinepts.AddRange(reqitem.SoftLensOrder.SoftLensOrderItems);
                }
                ogpMsg.SoftLensOrder.SoftLensOrderItems = temlinepts.ToArray();
                listr.xml = NORMETOAdmin.Serialize<CreateOrderRequest>(ogpMsg);
                reqids.Add(reqid);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Merges when the first order's package ship-to and requested ship method match. Lines are
        /// joined leader first before renumbering.
        /// </summary>
        private bool EDrCheckAddressAndAddItemsIfFound(CLRequest listr, List<int> reqids, CLRequest req)
        {
            edrBatch reqitem = NORMETOAdmin.Deserialize<edrBatch>(req.xml);
            int reqid = req.reqid;
            edrBatch ogpMsg = NORMETOAdmin.Deserialize<edrBatch>(listr.xml);
            if (this.CheckAddr(ogpMsg.order[0].package.shipTo, reqitem.order[0].package.shipTo) && (ogpMsg.order[0].package.requestedShipMethod == reqitem.order[0].package.requestedShipMethod))
            {
                List<edrBatchOrderPackageOrderLine> temlinepts = new List<edrBatchOrderPackageOrderLine>();

                if (ogpMsg.order[0].package.orderLine != null)
                {
                    temlinepts.AddRange(ogpMsg.order[0].package.orderLine);
                }
                if (reqitem.order[0].package.orderLine != null)
                {
                    temlinepts.AddRange(reqitem.order[0].package.orderLine);
                }
                ogpMsg.order[0].package.orderLine = temlinepts.ToArray();
                // poLineId is rewritten across the merged list as the strings 1, 2, 3 and so on,
                // replacing the numbers each request carried.
                for (int i = 0; i < ogpMsg.order[0].package.orderLine.Length; i++)
                    ogpMsg.order[0].package.orderLine[i].poLineId = (i + 1).ToString();
                listr.xml = NORMETOAdmin.Serialize<edrBatch>(ogpMsg);
                reqids.Add(reqid);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both null match and one null differs. Otherwise address lines, city, addressee, state
        /// and postal code must all be equal under CheckStrEqual.
        /// </summary>
        private bool CheckAddr(edrBatchOrderPackageShipTo st1, edrBatchOrderPackageShipTo st2)
        {
            if ((st1 == null) && (st2 == null))
                return true;
            if ((st1 == null) || (st2 == null))
                return false;

            if (!this.CheckStrEqual(st1.addressLine1, st2.addressLine1)) return false;
            if (!this.CheckStrEqual(st1.addressLine2, st2.addressLine2)) return false;
            if (!this.CheckStrEqual(st1.city, st2.city)) return false;
            if (!this.CheckStrEqual(st1.addressee, st2.addressee)) return false;
            if (!this.CheckStrEqual(st1.stateCode, st2.stateCode)) return false;
            if (!this.CheckStrEqual(st1.postalCode, st2.postalCode)) return false;
            return true;
        }

        /// <summary>
        /// Applies the same rule to the ShipTo type, comparing Name where the EDR version compares
        /// addressee.
        /// </summary>
        private bool CheckAddr(normeto.opti.divopt.ShipTo st1, normeto.opti.divopt.ShipTo st2)
        {
            if (st1 == null)
                if (st2 == null)
                    return true;
                else
                    return false;
            else if (st2 == null)
                return false;
            if (!this.CheckStrEqual(st1.Addr1, st2.Addr1)) return false;
            if (!this.CheckStrEqual(st1.Addr2, st2.Addr2)) return false;
            if (!this.CheckStrEqual(st1.City, st2.City)) return false;
            if (!this.CheckStrEqual(st1.Name, st2.Name)) return false;
            if (!this.CheckStrEqual(st1.State, st2.State)) return false;
            if (!this.CheckStrEqual(st1.Zip, st2.Zip)) return false;
            return true;
        }

        /// <summary>
        /// Works on ABB orders held as objects. It merges when delivery, requested shipping method
        /// and ship-to customer id all match, appending temp's order lines after the group's. The
        /// change is made on the list object rather than on stored XML.
        /// </summary>
        private bool checkAddressAndAddItemsIfFound(ABBPORTAL list, List<int> reqids, ABBPORTAL temp, int reqid)
        {
            PURCHASE purchase = (PURCHASE)list.Item;
            PURCHASE purchase2 = (PURCHASE)temp.Item;
            if (this.CheckAddr(purchase.DELIVERY, purchase2.DELIVERY) && (purchase.RequestedShippingMethod == purchase2.RequestedShippingMethod) && (purchase.CustomerIDShipTo == purchase2.CustomerIDShipTo))
            {
                List<PURCHASEOrderLine> list3 = new List<PURCHASEOrderLine>();
                if (purchase.OrderLine != null)
                {
                    for (int i = 0; i < purchase.OrderLine.Length; i++)
                    {
                        list3.Add(purchase.OrderLine[i]);
                    }
                }
                if (purchase2.OrderLine != null)
                {
                    for (int j = 0; j < purchase2.OrderLine.Length; j++)
                    {
                        list3.Add(purchase2.OrderLine[j]);
                    }
                }
                purchase.OrderLine = list3.ToArray();
                reqids.Add(reqid);
                return true;
            }
            return false;
        }

        /// <summary>
        /// String equality that treats null as empty and is case-sensitive. null and "" match, but
        /// "A" and "a" do not.
        /// </summary>
        private bool CheckStrEqual(string str1, string str2)
        {
            if (str1 == null)
            {
                str1 = "";
            }
            if (str2 == null)
            {
                str2 = "";
            }
            return str1.Equals(str2);
        }

        /// <summary>
        /// Handles a location change. It clears reqs, rebuilds the checked product's settings if
        /// they are missing or were built for another location, and reloads the order lists for the
        /// new location.
        /// </summary>
        private void cmbLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            int locid = this.getLocationID();
            this.reqs = null;
            if (this.radioABB.Checked)
            {
                if ((this.abbset == null) || (this.abbset.locid != locid))
                    this.abbset = new CLOrderSettings(this.admin.getINIData(NORMETOAdmin.INI_FID_Types.ABBSET), locid);
            }
            else if (this.radioOGP.Checked)
            {
                if ((this.ogpset == null) || (this.ogpset.locid != locid))
                {
                    this.ogpset = new CLOrderSettings(this.admin.getINIData(NORMETOAdmin.INI_FID_Types.OOGPSET), locid);
                }
            }
            else if (this.useWIS.Checked)
            {
                if ((this.wisset == null) || (this.wisset.locid != locid))
                {
                    this.wisset = new CLOrderSettings(this.admin.getINIData(NORMETOAdmin.INI_FID_Types.WISVISSET), locid);
                }
            }
            else if (this.radioDiv.Checked)
            {
                if ((this.divset == null) || (this.divset.locid != locid))
                {
                    this.divset = new CLOrderSettings(this.admin.getINIData(NORMETOAdmin.INI_FID_Types.DIVOPTSET), locid);
                }
            }
            else if (this.radioEdr.Checked)
            {
                if ((this.edrset == null) || (this.edrset.locid != locid))
                {
                    this.edrset = new CLOrderSettings(this.admin.getINIData(NORMETOAdmin.INI_FID_Types.EDR), locid);
                }
            }
            else if (this.radioCLX.Checked)
            {
                if ((this.clxset == null) || (this.clxset.locid != locid))
                {
                    this.clxset = new CLOrderSettings(this.admin.getINIData(NORMETOAdmin.INI_FID_Types.CLX), locid);
                }
            }
            this.RefreshCL(null, null);
        }

        /// <summary>
        /// Disposes the designer's component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Maps true to 'Y' and false to 'N'.
        /// </summary>
        public virtual char getBool(bool test)
        {
            if (test)
            {
                return 'Y';
            }
            return 'N';
        }

        /// <summary>
        /// Builds the listView3 row for reqs[i]: date, ship-to text, patient name, items text, and
        /// i in the hidden fifth column.
        /// </summary>
        private ListViewItem getCLListViewItem(int i)
        {
            int num4 = 5;
            string[] items = new string[num4];
            items[0] = NORMETOAdmin.displayDate(this.reqs[i].day);
            items[1] = this.reqs[i].getShipToString();
            // Account ids of 1 or less show as STOCK, and no patient-read audit entry is made for
            // them.
            if (this.reqs[i].acctid > 1)
            {
                AuditLog_RecordAction.AddWrapper wrapper = null;
                items[2] = this.admin.getPatientName(this.reqs[i].acctid, out wrapper);
                AuditLog_RecordAction.convertAndAdd2(wrapper, NORMETOAdmin.DataActionType.READ, "Displaying", "in list");
            }
            else
            {
                items[2] = "STOCK";
            }
            items[3] = this.reqs[i].getItemsStr();
            items[4] = i.ToString();
            return new ListViewItem(items);
        }

        /// <summary>
        /// Searches ins linearly by id. An id that is not found yields text such as "Unknown (57)".
        /// </summary>
        public virtual string getInsName(int insid)
        {
            for (int i = 0; i < this.ins.Length; i++)
            {
                if (insid == this.ins[i].insid)
                {
                    return this.ins[i].Abbreviation;
                }
            }
            return new StringBuilder().Append("Unknown (").Append(insid).Append(")").ToString();
        }

        /// <summary>
        /// A single-location setup and an empty selection both map to location 1.
        /// </summary>
        private int getLocationID()
        {
            if (!this.admin.multiLocation || (this.cmbLocation.SelectedIndex == -1))
            {
                return 1;
            }
            return ((NORMETOLocation)this.cmbLocation.SelectedItem).locid;
        }

        /// <summary>
        /// Builds the designer layout. All four lists share one column-click sorter, and several
        /// columns start at width 0 so they are hidden. apexFiles' Click goes to button14_Click
        /// while button14's goes to button14_Click_1. The upload buttons start hidden until the
        /// constructor shows one.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(adminPage_ec));
            this.D = new RichTextBox();
            this.label3 = new Label();
            this.button2 = new Button();
            this.button1 = new Button();
            this.button3 = new Button();
            this.button4 = new Button();
            this.label1 = new Label();
            this.button5 = new Button();
            this.button6 = new Button();
            this.button7 = new Button();
            this.btnHlink = new Button();
            this.label2 = new Label();
            this.button8 = new Button();
            this.button9 = new Button();
            this.button10 = new Button();
            this.button11 = new Button();
            this.button12 = new Button();
            this.panel1 = new Panel();
            this.radioCLX = new RadioButton();
            this.radioDiv = new RadioButton();
            this.radioEdr = new RadioButton();
            this.useWIS = new RadioButton();
            this.radioOGP = new RadioButton();
            this.cmbLocation = new ComboBox();
            this.radioABB = new RadioButton();
            this.label53 = new Label();
            this.button13 = new Button();
            this.label4 = new Label();
            this.label5 = new Label();
            this.apexButt = new Button();
            this.apexFiles = new Button();
            this.loadCMS = new RadioButton();
            this.loadInv = new RadioButton();
            this.buttonZirmed = new Button();
            this.listView4 = new NORMETOListView();
            this.columnHeader13 = new ColumnHeader();
            this.columnHeader14 = new ColumnHeader();
            this.columnHeader15 = new ColumnHeader();
            this.columnHeader16 = new ColumnHeader();
            this.listView3 = new NORMETOListView();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader11 = new ColumnHeader();
            this.columnHeader12 = new ColumnHeader();
            this.listView2 = new NORMETOListView();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader10 = new ColumnHeader();
            this.columnHeader18 = new ColumnHeader();
            this.columnHeader20 = new ColumnHeader();
            this.listView1 = new NORMETOListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader9 = new ColumnHeader();
            this.columnHeader17 = new ColumnHeader();
            this.columnHeader19 = new ColumnHeader();
            this.columnHeader21 = new ColumnHeader();
            this.button14 = new Button();
            this.clearingHouseNameTB = new NORMETOTextBox();
            this.clearingHouseNameLbl = new Label();
            this.btnTrizetto = new Button();
            this.linkLabel1 = new LinkLabel();
            this.button15 = new Button();
            this.clearingHourURL = new NORMETOTextBox();
            this.panel2 = new Panel();
            this.label6 = new Label();
            this.checkBox1 = new CheckBox();
            this.label7 = new Label();
            this.label8 = new Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            this.D.Location = new Point(0, 0);
            this.D.Name = "D";
            this.D.Size = new Size(100, 0x60);
            this.D.TabIndex = 0;
            this.D.Text = "";
            this.label3.AutoSize = true;
            this.label3.ForeColor = Color.FromArgb(0, 0, 0xc0);
            this.label3.Location = new Point(7, 12);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x81, 0x10);
            this.label3.TabIndex = 4;
            this.label3.Text = "Electronic Claims";
            this.button2.BackColor = Color.Navy;
            this.button2.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button2.ForeColor = Color.White;
            this.button2.Location = new Point(0x229, 0x63);
            this.button2.Name = "button2";
            this.button2.Size = new Size(0x23, 0x17);
            this.button2.TabIndex = 8;
            this.button2.Text = ">";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button1.BackColor = Color.Navy;
            this.button1.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button1.ForeColor = Color.White;
            this.button1.Location = new Point(0x1e0, 0x11d);
            this.button1.Name = "button1";
            this.button1.Size = new Size(160, 0x17);
            this.button1.TabIndex = 5;
            this.button1.Text = "Save Batch to File";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button3.BackColor = Color.Navy;
            this.button3.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button3.ForeColor = Color.White;
            this.button3.Location = new Point(0x229, 0xbd);
            this.button3.Name = "button3";
            this.button3.Size = new Size(0x23, 0x17);
            this.button3.TabIndex = 10;
            this.button3.Text = "<";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new EventHandler(this.button3_Click);
            this.button4.Location = new Point(0x2c8, 0x11d);
            this.button4.Name = "button4";
            this.button4.Size = new Size(0x68, 0x17);
            this.button4.TabIndex = 11;
            this.button4.Text = "VisionWeb";
            this.button4.Visible = false;
            this.button4.Click += new EventHandler(this.button4_Click);
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.ForeColor = Color.Navy;
            this.label1.Location = new Point(3, 0x11d);
            this.label1.Name = "label1";
            this.label1.Size = new Size(210, 15);
            this.label1.TabIndex = 12;
            this.label1.Text = "* Double click to view / modify a claim";
            this.button5.BackColor = Color.Navy;
            this.button5.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button5.ForeColor = Color.White;
            this.button5.Location = new Point(0x2b6, 0x11d);
            this.button5.Name = "button5";
            this.button5.Size = new Size(160, 0x17);
            this.button5.TabIndex = 0x11;
            this.button5.Text = "Save to Location";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new EventHandler(this.button5_Click);
            this.button6.BackColor = Color.Navy;
            this.button6.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button6.ForeColor = Color.White;
            this.button6.Location = new Point(0x229, 0x80);
            this.button6.Name = "button6";
            this.button6.Size = new Size(0x23, 0x17);
            this.button6.TabIndex = 0x13;
            this.button6.Text = ">>";
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Click += new EventHandler(this.button6_Click);
            this.button7.BackColor = Color.Navy;
            this.button7.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button7.ForeColor = Color.White;
            this.button7.Location = new Point(0x229, 0xda);
            this.button7.Name = "button7";
            this.button7.Size = new Size(0x23, 0x17);
            this.button7.TabIndex = 20;
            this.button7.Text = "<<";
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Click += new EventHandler(this.button7_Click);
            this.btnHlink.BackColor = Color.Navy;
            this.btnHlink.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnHlink.ForeColor = Color.White;
            this.btnHlink.Location = new Point(6, 0x13b);
            this.btnHlink.Name = "btnHlink";
            this.btnHlink.Size = new Size(0x7c, 0x29);
            this.btnHlink.TabIndex = 0x13;
            this.btnHlink.Text = "Manage Canadian Claims";
            this.btnHlink.UseVisualStyleBackColor = false;
            this.btnHlink.Visible = false;
            this.btnHlink.Click += new EventHandler(this.btnHlink_Click);
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.FromArgb(0, 0, 0xc0);
            this.label2.Location = new Point(7, 0x16e);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x59, 0x10);
            this.label2.TabIndex = 0x15;
            this.label2.Text = "CL ORDERS";
            this.button8.BackColor = Color.Navy;
            this.button8.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button8.ForeColor = Color.White;
            this.button8.Location = new Point(0x23e, 0x1be);
            this.button8.Name = "button8";
            this.button8.Size = new Size(0x28, 0x17);
            this.button8.TabIndex = 0x17;
            this.button8.Text = ">>";
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Click += new EventHandler(this.button8_Click);
            this.button9.BackColor = Color.Navy;
            this.button9.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button9.ForeColor = Color.White;
            this.button9.Location = new Point(0x23e, 0x1a1);
            this.button9.Name = "button9";
            this.button9.Size = new Size(0x28, 0x17);
            this.button9.TabIndex = 0x16;
            this.button9.Text = ">";
            this.button9.UseVisualStyleBackColor = false;
            this.button9.Click += new EventHandler(this.button9_Click);
            this.button10.BackColor = Color.Navy;
            this.button10.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button10.ForeColor = Color.White;
            this.button10.Location = new Point(0x23e, 0x204);
            this.button10.Name = "button10";
            this.button10.Size = new Size(0x28, 0x17);
            this.button10.TabIndex = 0x19;
            this.button10.Text = "<<";
            this.button10.UseVisualStyleBackColor = false;
            this.button10.Click += new EventHandler(this.button10_Click);
            this.button11.BackColor = Color.Navy;
            this.button11.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button11.ForeColor = Color.White;
            this.button11.Location = new Point(0x23e, 0x1e7);
            this.button11.Name = "button11";
            this.button11.Size = new Size(0x28, 0x17);
            this.button11.TabIndex = 0x18;
            this.button11.Text = "<";
            this.button11.UseVisualStyleBackColor = false;
            this.button11.Click += new EventHandler(this.button11_Click);
            this.button12.BackColor = Color.Navy;
            this.button12.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button12.ForeColor = Color.White;
            this.button12.Location = new Point(0x276, 0x24e);
            this.button12.Name = "button12";
            this.button12.Size = new Size(0x70, 0x17);
            this.button12.TabIndex = 0x1b;
            this.button12.Text = "Batch CL Order";
            this.button12.UseVisualStyleBackColor = false;
            this.button12.Click += new EventHandler(this.button12_Click);
            this.panel1.Controls.Add(this.radioCLX);
            this.panel1.Controls.Add(this.radioDiv);
            this.panel1.Controls.Add(this.radioEdr);
            this.panel1.Controls.Add(this.useWIS);
            this.panel1.Controls.Add(this.radioOGP);
            this.panel1.Controls.Add(this.cmbLocation);
            this.panel1.Controls.Add(this.radioABB);
            this.panel1.Controls.Add(this.label53);
            this.panel1.ForeColor = Color.Navy;
            this.panel1.Location = new Point(0x60, 0x16b);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(690, 0x19);
            this.panel1.TabIndex = 0x1c;
            this.radioCLX.AutoSize = true;
            this.radioCLX.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.radioCLX.Location = new Point(350, 2);
            this.radioCLX.Name = "radioCLX";
            this.radioCLX.Size = new Size(0x31, 20);
            this.radioCLX.TabIndex = 0x19d;
            this.radioCLX.Text = "CLX";
            this.radioCLX.UseVisualStyleBackColor = true;
            this.radioCLX.CheckedChanged += new EventHandler(this.radioCLX_CheckedChanged);
            this.radioDiv.AutoSize = true;
            this.radioDiv.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.radioDiv.Location = new Point(0xe2, 1);
            this.radioDiv.Name = "radioDiv";
            this.radioDiv.Size = new Size(0x44, 20);
            this.radioDiv.TabIndex = 0x19b;
            this.radioDiv.Text = "Div Opt";
            this.radioDiv.UseVisualStyleBackColor = true;
            this.radioDiv.CheckedChanged += new EventHandler(this.radioDiv_CheckedChanged);
            this.radioEdr.AutoSize = true;
            this.radioEdr.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.radioEdr.Location = new Point(0x126, 2);
            this.radioEdr.Name = "radioEdr";
            this.radioEdr.Size = new Size(0x34, 20);
            this.radioEdr.TabIndex = 0x19c;
            this.radioEdr.Text = "E-Dr";
            this.radioEdr.UseVisualStyleBackColor = true;
            this.radioEdr.CheckedChanged += new EventHandler(this.divEdr_CheckedChanged);
            this.useWIS.AutoSize = true;
            this.useWIS.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.useWIS.Location = new Point(0x65, 3);
            this.useWIS.Name = "useWIS";
            this.useWIS.Size = new Size(0x38, 20);
            this.useWIS.TabIndex = 0xab;
            this.useWIS.Text = "WVA";
            this.useWIS.UseVisualStyleBackColor = true;
            this.useWIS.Visible = false;
            this.useWIS.CheckedChanged += new EventHandler(this.useWIS_CheckedChanged);
            this.radioOGP.AutoSize = true;
            this.radioOGP.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.radioOGP.Location = new Point(0x9f, 2);
            this.radioOGP.Name = "radioOGP";
            this.radioOGP.Size = new Size(0x41, 20);
            this.radioOGP.TabIndex = 2;
            this.radioOGP.Text = "OOGP";
            this.radioOGP.UseVisualStyleBackColor = true;
            this.radioOGP.CheckedChanged += new EventHandler(this.radioOGP_CheckedChanged);
            this.cmbLocation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLocation.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmbLocation.Location = new Point(0x1da, 1);
            this.cmbLocation.Name = "cmbLocation";
            this.cmbLocation.Size = new Size(0xd8, 0x18);
            this.cmbLocation.TabIndex = 170;
            this.cmbLocation.Visible = false;
            this.cmbLocation.SelectedIndexChanged += new EventHandler(this.cmbLocation_SelectedIndexChanged);
            this.radioABB.AutoSize = true;
            this.radioABB.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.radioABB.Location = new Point(3, 2);
            this.radioABB.Name = "radioABB";
            this.radioABB.Size = new Size(0x62, 20);
            this.radioABB.TabIndex = 0;
            this.radioABB.Text = "ABB Optical";
            this.radioABB.UseVisualStyleBackColor = true;
            this.radioABB.CheckedChanged += new EventHandler(this.radioABB_CheckedChanged);
            this.label53.AutoSize = true;
            this.label53.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label53.Location = new Point(0x197, 4);
            this.label53.Name = "label53";
            this.label53.Size = new Size(0x3d, 0x10);
            this.label53.TabIndex = 0xab;
            this.label53.Text = "Location:";
            this.label53.Visible = false;
            this.button13.BackColor = Color.Navy;
            this.button13.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button13.ForeColor = Color.White;
            this.button13.Location = new Point(0x2ec, 0x24e);
            this.button13.Name = "button13";
            this.button13.Size = new Size(0x70, 0x17);
            this.button13.TabIndex = 0x1d;
            this.button13.Text = "Check Status";
            this.button13.UseVisualStyleBackColor = false;
            this.button13.Visible = false;
            this.button13.Click += new EventHandler(this.button13_Click);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(60, 0x21);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0xdd, 0x10);
            this.label4.TabIndex = 0xac;
            this.label4.Text = "Pending Claims To Be Batched";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(550, 0x21);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0xd1, 0x10);
            this.label5.TabIndex = 0xad;
            this.label5.Text = "Claims To Be Saved To Batch";
            this.apexButt.BackColor = Color.Navy;
            this.apexButt.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.apexButt.ForeColor = Color.White;
            this.apexButt.Location = new Point(0x1e0, 0x136);
            this.apexButt.Name = "apexButt";
            this.apexButt.Size = new Size(160, 0x17);
            this.apexButt.TabIndex = 0xae;
            this.apexButt.Text = "Upload To Apex";
            this.apexButt.UseVisualStyleBackColor = false;
            this.apexButt.Visible = false;
            this.apexButt.Click += new EventHandler(this.apexButt_Click);
            this.apexFiles.BackColor = Color.Navy;
            this.apexFiles.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.apexFiles.ForeColor = Color.White;
            this.apexFiles.Location = new Point(0x2b6, 0x136);
            this.apexFiles.Name = "apexFiles";
            this.apexFiles.Size = new Size(160, 0x17);
            this.apexFiles.TabIndex = 0xaf;
            this.apexFiles.Text = "Get Unview Files";
            this.apexFiles.UseVisualStyleBackColor = false;
            this.apexFiles.Visible = false;
            this.apexFiles.Click += new EventHandler(this.button14_Click);
            this.loadCMS.AutoSize = true;
            this.loadCMS.Checked = true;
            this.loadCMS.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.loadCMS.ForeColor = Color.Navy;
            this.loadCMS.Location = new Point(0xdb, 0x11a);
            this.loadCMS.Name = "loadCMS";
            this.loadCMS.Size = new Size(0x59, 20);
            this.loadCMS.TabIndex = 0xb0;
            this.loadCMS.TabStop = true;
            this.loadCMS.Text = "CMS Form";
            this.loadCMS.UseVisualStyleBackColor = true;
            this.loadInv.AutoSize = true;
            this.loadInv.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.loadInv.ForeColor = Color.Navy;
            this.loadInv.Location = new Point(320, 0x11a);
            this.loadInv.Name = "loadInv";
            this.loadInv.Size = new Size(0x41, 20);
            this.loadInv.TabIndex = 0xb1;
            this.loadInv.Text = "Invoice";
            this.loadInv.UseVisualStyleBackColor = true;
            this.buttonZirmed.BackColor = Color.Navy;
            this.buttonZirmed.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonZirmed.ForeColor = Color.White;
            this.buttonZirmed.Location = new Point(0x1e0, 310);
            this.buttonZirmed.Name = "buttonZirmed";
            this.buttonZirmed.Size = new Size(160, 0x17);
            this.buttonZirmed.TabIndex = 0xb2;
            this.buttonZirmed.Text = "Upload OMS/ZirMed";
            this.buttonZirmed.UseVisualStyleBackColor = false;
            this.buttonZirmed.Visible = false;
            this.buttonZirmed.Click += new EventHandler(this.buttonZimed_Click);
            this.listView4.BackColor = Color.LightSteelBlue;
            this.listView4.Columns.AddRange(new ColumnHeader[] { this.columnHeader13, this.columnHeader14, this.columnHeader15, this.columnHeader16 });
            this.listView4.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.listView4.FullRowSelect = true;
            this.listView4.GridLines = true;
            this.listView4.HideSelection = false;
            this.listView4.Location = new Point(0x276, 0x18a);
            this.listView4.Name = "listView4";
            this.listView4.Size = new Size(0xf4, 190);
            this.listView4.TabIndex = 0x1a;
            this.listView4.UseCompatibleStateImageBehavior = false;
            this.listView4.View = View.Details;
            this.listView4.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
            this.columnHeader13.Text = "Date";
            this.columnHeader13.Width = 0x4f;
            this.columnHeader14.Text = "Ship To";
            this.columnHeader14.Width = 0;
            this.columnHeader15.Text = "Patient";
            this.columnHeader15.Width = 140;
            this.columnHeader16.Text = "Items";
            this.columnHeader16.Width = 0;
            this.listView3.Columns.AddRange(new ColumnHeader[] { this.columnHeader7, this.columnHeader8, this.columnHeader11, this.columnHeader12 });
            this.listView3.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.listView3.FullRowSelect = true;
            this.listView3.GridLines = true;
            this.listView3.HideSelection = false;
            this.listView3.Location = new Point(6, 0x18a);
            this.listView3.Name = "listView3";
            this.listView3.Size = new Size(0x232, 190);
            this.listView3.TabIndex = 0x12;
            this.listView3.UseCompatibleStateImageBehavior = false;
            this.listView3.View = View.Details;
            this.listView3.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView3.DoubleClick += new EventHandler(this.listView3_DoubleClick);
            this.columnHeader7.Text = "Date";
            this.columnHeader7.Width = 110;
            this.columnHeader8.Text = "Ship To";
            this.columnHeader8.Width = 0x6f;
            this.columnHeader11.Text = "Patient";
            this.columnHeader11.Width = 0x70;
            this.columnHeader12.Text = "Items";
            this.columnHeader12.Width = 0xcd;
            this.listView2.BackColor = Color.LightSteelBlue;
            this.listView2.Columns.AddRange(new ColumnHeader[] { this.columnHeader4, this.columnHeader5, this.columnHeader6, this.columnHeader10, this.columnHeader18, this.columnHeader20 });
            this.listView2.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HideSelection = false;
            this.listView2.Location = new Point(0x255, 50);
            this.listView2.Name = "listView2";
            this.listView2.Size = new Size(0x11e, 0xe8);
            this.listView2.TabIndex = 9;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = View.Details;
            this.listView2.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
            this.columnHeader4.DisplayIndex = 1;
            this.columnHeader4.Text = "Ins Abbrev";
            this.columnHeader4.Width = 0;
            this.columnHeader5.DisplayIndex = 2;
            this.columnHeader5.Text = "Invoice";
            this.columnHeader5.Width = 0x48;
            this.columnHeader6.DisplayIndex = 3;
            this.columnHeader6.Text = "Updated Date";
            this.columnHeader6.Width = 0;
            this.columnHeader10.DisplayIndex = 4;
            this.columnHeader10.Text = "Patient";
            this.columnHeader10.Width = 0x62;
            this.columnHeader18.DisplayIndex = 0;
            this.columnHeader18.Text = "Loc";
            this.columnHeader18.Width = 0x1b;
            this.columnHeader20.Text = "Notes";
            this.listView1.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader9, this.columnHeader17, this.columnHeader19, this.columnHeader21 });
            this.listView1.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(1, 50);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(0x222, 0xe8);
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.DoubleClick += new EventHandler(this.listView1_DoubleClick);
            this.columnHeader1.Text = "Ins Abbrev";
            this.columnHeader1.Width = 0x2d;
            this.columnHeader2.Text = "Invoice";
            this.columnHeader2.Width = 0x48;
            this.columnHeader3.Text = "Updated Date";
            this.columnHeader3.Width = 0x62;
            this.columnHeader9.Text = "Patient";
            this.columnHeader9.Width = 0x55;
            this.columnHeader17.Text = "Loc";
            this.columnHeader17.Width = 0x1c;
            this.columnHeader19.Text = "Notes";
            this.columnHeader19.Width = 0xbc;
            this.columnHeader21.Text = "Claim Status";
            this.columnHeader21.Width = 0;
            this.button14.BackColor = Color.Navy;
            this.button14.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.button14.ForeColor = Color.White;
            this.button14.Location = new Point(0xdb, 0x12d);
            this.button14.Name = "button14";
            this.button14.Size = new Size(160, 0x17);
            this.button14.TabIndex = 0xb3;
            this.button14.Text = "Remove From Batch";
            this.button14.UseVisualStyleBackColor = false;
            this.button14.Click += new EventHandler(this.button14_Click_1);
            this.clearingHouseNameTB.Location = new Point(0x8f, 4);
            this.clearingHouseNameTB.Name = "clearingHouseNameTB";
            this.clearingHouseNameTB.Size = new Size(0x92, 0x17);
            this.clearingHouseNameTB.TabIndex = 180;
            this.clearingHouseNameTB.TextChanged += new EventHandler(this.clearingHouseNameTB_TextChanged);
            this.clearingHouseNameLbl.AutoSize = true;
            this.clearingHouseNameLbl.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.clearingHouseNameLbl.ForeColor = Color.Navy;
            this.clearingHouseNameLbl.Location = new Point(3, 8);
            this.clearingHouseNameLbl.Name = "clearingHouseNameLbl";
            this.clearingHouseNameLbl.Size = new Size(0x86, 15);
            this.clearingHouseNameLbl.TabIndex = 0xb5;
            this.clearingHouseNameLbl.Text = "Clearing House Name:";
            this.btnTrizetto.BackColor = Color.Navy;
            this.btnTrizetto.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnTrizetto.ForeColor = Color.White;
            this.btnTrizetto.Location = new Point(0x1e0, 0x136);
            this.btnTrizetto.Name = "btnTrizetto";
            this.btnTrizetto.Size = new Size(0xd0, 0x17);
            this.btnTrizetto.TabIndex = 0xb6;
            this.btnTrizetto.Text = "Upload Trizetto/GatewayEDI";
            this.btnTrizetto.UseVisualStyleBackColor = false;
            this.btnTrizetto.Visible = false;
            this.btnTrizetto.Click += new EventHandler(this.btnTrizetto_Click);
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(0x2d5, 0x156);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(0x74, 0x10);
            this.linkLabel1.TabIndex = 0xb7;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Clearing House";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.button15.BackgroundImage = (Image)manager.GetObject("button15.BackgroundImage");
            this.button15.BackgroundImageLayout = ImageLayout.Stretch;
            this.button15.Location = new Point(0x34f, 0x156);
            this.button15.Name = "button15";
            this.button15.Size = new Size(0x1b, 0x13);
            this.button15.TabIndex = 0xb8;
            this.button15.UseVisualStyleBackColor = true;
            this.button15.Click += new EventHandler(this.button15_Click);
            this.clearingHourURL.Location = new Point(0x1aa, 3);
            this.clearingHourURL.Name = "clearingHourURL";
            this.clearingHourURL.Size = new Size(190, 0x17);
            this.clearingHourURL.TabIndex = 0xb9;
            this.clearingHourURL.Text = "http://";
            this.clearingHourURL.TextChanged += new EventHandler(this.clearingHourURL_TextChanged);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.clearingHourURL);
            this.panel2.Controls.Add(this.clearingHouseNameLbl);
            this.panel2.Controls.Add(this.clearingHouseNameTB);
            this.panel2.Location = new Point(220, 0x14d);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x26b, 0x1d);
            this.panel2.TabIndex = 0xba;
            this.label6.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label6.ForeColor = Color.Navy;
            this.label6.Location = new Point(0x127, 0);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x7d, 0x1f);
            this.label6.TabIndex = 0xb6;
            this.label6.Text = "Clearing House URL (creates hyperlink)";
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = CheckState.Checked;
            this.checkBox1.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.checkBox1.Location = new Point(14, 0x12b);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(0x60, 0x12);
            this.checkBox1.TabIndex = 0xbb;
            this.checkBox1.Text = "Show On Hold";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            this.label7.AutoSize = true;
            this.label7.ForeColor = Color.Blue;
            this.label7.Location = new Point(0x210, 0x1f);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x10, 0x10);
            this.label7.TabIndex = 0xbc;
            this.label7.Text = "+";
            this.label7.Click += new EventHandler(this.label7_Click);
            this.label8.AutoSize = true;
            this.label8.Location = new Point(11, 0x251);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0, 0x10);
            this.label8.TabIndex = 0xbd;
            base.Controls.Add(this.label8);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.button15);
            base.Controls.Add(this.linkLabel1);
            base.Controls.Add(this.btnTrizetto);
            base.Controls.Add(this.button14);
            base.Controls.Add(this.buttonZirmed);
            base.Controls.Add(this.apexFiles);
            base.Controls.Add(this.apexButt);
            base.Controls.Add(this.button13);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.button12);
            base.Controls.Add(this.listView4);
            base.Controls.Add(this.button10);
            base.Controls.Add(this.button11);
            base.Controls.Add(this.button8);
            base.Controls.Add(this.button9);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.button7);
            base.Controls.Add(this.button6);
            base.Controls.Add(this.btnHlink);
            base.Controls.Add(this.listView3);
            base.Controls.Add(this.button5);
            base.Controls.Add(this.button4);
            base.Controls.Add(this.button3);
            base.Controls.Add(this.listView2);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.listView1);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.loadCMS);
            base.Controls.Add(this.loadInv);
            base.Controls.Add(this.checkBox1);
            base.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.Black;
            base.Name = "adminPage_ec";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Delegates sorting to Utilities.columnClick. This handler is wired to all four lists.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            Utilities.columnClick(sender, e);
        }

        /// <summary>
        /// A double-click opens the claim's CMS form when the CMS Form radio is set, after an alert
        /// check for the account. Otherwise it asks the main window to load the invoice.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            if (this.listView1.SelectedItems.Count > 0)
            {
                ListViewItem lvitem = this.listView1.SelectedItems[0];
                int num = int.Parse(lvitem.SubItems[7].Text);
                if (this.loadCMS.Checked)
                {
                    this.admin.getAlertMsg(this.batches[num].acctid, 2);
                    new HCFA_form2(this.admin, this.batches[num], lvitem, true);
                }
                else
                {
                    this.admin.loadMainEH.Invoke(null, new loadMainEventArgs(Utilities.mwtype.INVOICE, this.batches[num].acctid, this.batches[num].invoiceid, null));
                }
            }
        }

        /// <summary>
        /// Opens the order editor for the request, passing RefreshCL as its callback and the
        /// request's own location.
        /// </summary>
        private void listView3_DoubleClick(object sender, EventArgs e)
        {
            if (this.listView3.SelectedIndices.Count > 0)
            {
                int index = int.Parse(this.listView3.SelectedItems[0].SubItems[4].Text);
                new printCLOrder_abb(this.admin, this.reqs[index], new EventHandler(this.RefreshCL), this.reqs[index].locid);
            }
        }

        /// <summary>
        /// Writes the claims listed in lv2 into sb as one ANSI 837 5010 file. It then logs a batch
        /// entry for each claim and removes each one from the batch.
        /// </summary>
        private void processANSIfile(StringBuilder sb)
        {
            Logger.Write(LoggingLevel.Claims, "Claims:  ANSI claim chosen");
            // All claims in one save share batch id max+1. For example, they get 42 when the
            // highest stored id is 41.
            int batchid = this.admin.getHCFAmaxbatchid();
            Logger.Write(LoggingLevel.Claims_Data, new StringBuilder().Append("Claims:  Previous Batch ID found to be ").Append(batchid).ToString());
            batchid++;
            if (this.lv2 == null)
            {
                this.lv2 = new ArrayList();
            }
            List<IInsuranceDataSource> thingsList = new List<IInsuranceDataSource>();
            for (int k = 0; k < this.lv2.Count; k++)
            {
                int index = int.Parse((string)this.lv2[k]);
                thingsList.Add(this.batches[index]);
            }
            InsBiller biller = new InsBiller();
            // Company settings are re-read and the upload buttons for enabled services are shown
            // again. These two checks are not exclusive, so with both flags set the ZirMed
            // credentials are the ones left in ap_username and ap_password.
            this.c = this.admin.getComp();
            if (c.useApexEdi)
            {
                apexButt.Visible = true;
                ap_username = c.apexUser;
                ap_password = c.apexPass;
                apexFiles.Visible = true;
            }
            if (c.useZirMed)
            {
                buttonZirmed.Visible = true;
                ap_username = c.zirmedUser;
                ap_password = c.zirmedPass;
            }
            // The sender name and contact are both the company name. The company phone is the
            // single contact entry, qualified TE.
            biller.SenderName = this.c.name;
            biller.SenderContact = this.c.name;
            int length = 1;
            SelectableItem[] itemArray = new SelectableItem[length];
            itemArray[0] = new SelectableItem("TE", this.c.phone);
            biller.SenderContactInfo = itemArray;
            biller.SenderETIN = this.c.ansisiteid;
            biller.ReceiverName = this.c.ansireceiver;
            biller.ReceiverETIN = this.c.ansireceiverid;
            Logger.Write(LoggingLevel.Claims_Data, "Claims:  Biller information found to be ", biller);
            Ins837_5010 tablei = null;
            // The company's EHI vendor picks the 837 writer subclass. A vendor not listed here
            // gets the generic Ins837_5010 writer.
            Company.EHI_venders vender = this.c.ehivender;
            if (vender == Company.EHI_venders.Availity)
            {
                Logger.Write(LoggingLevel.Claims, "Claims:  Creating file for Availity");
                tablei = new Ins837_5010_Availity(thingsList.ToArray());
            }
            else if (vender == Company.EHI_venders.GatewayEDI)
            {
                Logger.Write(LoggingLevel.Claims, "Claims:  Creating file for Gateway");
                tablei = new Ins837_5010_GatewayEDI(thingsList.ToArray());
            }
            else if (vender == Company.EHI_venders.ECLAIM)
            {
                Logger.Write(LoggingLevel.Claims, "Claims:  Creating file for Gateway");
                tablei = new Ins837_5010_E_Claim(thingsList.ToArray());
            }
            else
            {
                Logger.Write(LoggingLevel.Claims, "Claims:  Creating generic ANSI file");
                tablei = new Ins837_5010(thingsList.ToArray());
            }
            Logger.Write(LoggingLevel.Claims_Data, "Claims:  fileMaker chosen");
            if (tablei == null)
            {
                throw new ApplicationException("Invalid Electronic Exchange agent." + '\n' + "Select agent in Admin->Company->Billing");
            }
            // getClaim builds the whole file text in one call from every claim given to the
            // writer.
            string thisClaim = tablei.getClaim(biller);
            Logger.Write(LoggingLevel.Claims, "Claims:  Writing claim information to file");
            sb.Append(thisClaim);
            Logger.Write(LoggingLevel.Claims, "Claims:  Adding status message to invoice and removing from batch");
            wroteToBatch = new List<HCFA_print>();
            // Each claim gets a BatchAdd print record with the shared batch id. Records that save
            // are kept in wroteToBatch, and removal from the batch is attempted whether or not the
            // record saved.
            for (int k = 0; k < this.lv2.Count; k++)
            {
                int index = int.Parse((string)this.lv2[k]);
                DateTime? nullable = null;
                DateTime? dt = null;
                HCFA_print import2 = new HCFA_print(this.batches[index].invoiceid, this.batches[index].insid, 0, nullable, dt, HCFA_print.printType.BatchAdd, batchid, "", 0, this.admin.getCurrentEmpid());
                if (!this.admin.createHCFA_print(import2))
                {
                    Logger.MessageBoxShow("\"Write to file\" log message failed");
                }
                else
                {
                    wroteToBatch.Add(import2);
                }
                if (!admin.removeFromBatch(batches[index]))
                {
                    Logger.MessageBoxShow("Remove from batch failed");
                }
            }

        }

        /// <summary>
        /// Handles the print-image format. For each claim in lv2, the form class chosen by the
        /// version element in the claim XML produces text lines that are appended to bw. The claim
        /// is then logged and removed as in processANSIfile.
        /// </summary>
        private void processPrintImage(StringBuilder bw)
        {
            HCFA_form2 tform2 = new HCFA_form2(this.admin);
            tform2.Visible = false;
            HCFA_form3 tform3 = new HCFA_form3(this.admin);
            tform3.Visible = false;
            int batchid = this.admin.getHCFAmaxbatchid() + 1;
            if (this.lv2 == null)
            {
                this.lv2 = new ArrayList();
            }
            this.wroteToBatch = new List<HCFA_print>();
            for (int k = 0; k < this.lv2.Count; k++)
            {
                int index = int.Parse((string)this.lv2[k]);
                StringBuilder[] sbs = null;
                // No version element means HCFA_form2. V2 uses HCFA_form3, and V1 uses HCFA_form2.
                string version = CNIcomponent.getStrFromXML(this.batches[index].xml, "version");
                if (version == null)
                {
                    sbs = tform2.getElectronicClaim(this.batches[index].xml, this.batches[index].empid);
                }
                else if (version.Equals(HCFA_data.version.V2.ToString()))
                {
                    sbs = tform3.getElectronicClaim(this.batches[index].xml, this.batches[index].empid);
                }
                else if (version.Equals(HCFA_data.version.V1.ToString()))
                {
                    sbs = tform2.getElectronicClaim(this.batches[index].xml, this.batches[index].empid);
                }
                // Each returned builder is written as one line. A null entry still adds a line
                // break.
                for (int i = 0; i < sbs.Length; i++)
                {
                    if (sbs[i] != null)
                    {
                        bw.Append(sbs[i].ToString());
                    }
                    bw.AppendLine();
                }
                DateTime? nullable = null;
                DateTime? dt = null;
                HCFA_print import1 = new HCFA_print(this.batches[index].invoiceid, this.batches[index].insid, 0, nullable, dt, HCFA_print.printType.BatchAdd, batchid, "", 0, this.admin.getCurrentEmpid());
                if (!this.admin.createHCFA_print(import1))
                {
                    Logger.MessageBoxShow("\"Write to file\" log message failed");
                }
                else
                {
                    this.wroteToBatch.Add(import1);
                }
                if (!this.admin.removeFromBatch(this.batches[index]))
                {
                    Logger.MessageBoxShow("Remove from batch failed");
                }
            }
            tform2.Close();
        }

        /// <summary>
        /// Refreshes only when this radio becomes checked. Unchecking also raises the event, and
        /// that is ignored.
        /// </summary>
        private void radioABB_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioABB.Checked)
            {
                this.RefreshCL();
            }
        }

        /// <summary>
        /// Restores listView3's headers and the widths of its last two columns, then reloads the
        /// orders. The product radio handlers and Bw_RunWorkerCompleted call this overload.
        /// </summary>
        private void RefreshCL()
        {
            this.listView3.Items.Clear();
            for (int i = 0; i < this.listView3.Columns.Count; i++)
            {
                this.listView3.Columns[i].Text = this.abbColumns[i];
            }
            this.listView3.Columns[3].Width = 0xcd;
            this.listView3.Columns[2].Width = 0x70;
            this.RefreshCL(null, null);
        }

        /// <summary>
        /// Reloads the order lists for the checked product and current location. It also serves as
        /// an event callback, so when called off the UI thread it re-invokes itself there through
        /// delRefresh.
        /// </summary>
        private void RefreshCL(object sender, EventArgs e)
        {
            if (base.InvokeRequired)
            {
                delRefresh method = new delRefresh(this.RefreshCL);
                base.Invoke(method, new object[] { sender, e });
            }
            else
            {
                CLProduct.ProductType cl = CLProduct.ProductType.OOGP;
                // The first checked radio sets the product. With none checked, the method returns
                // without clearing either list.
                if (this.radioABB.Checked)
                    cl = CLProduct.ProductType.ABB;
                else if (this.radioOGP.Checked)
                    cl = CLProduct.ProductType.OOGP;
                else if (this.useWIS.Checked)
                    cl = CLProduct.ProductType.WISVIS;
                else if (this.radioDiv.Checked)
                    cl = CLProduct.ProductType.DivinityOptical;
                else if (this.radioEdr.Checked)
                    cl = CLProduct.ProductType.EDR;
                else if (this.radioCLX.Checked)
                    cl = CLProduct.ProductType.CLX;
                else return;
                // The Check Status button is visible for EDR only.
                this.button13.Visible = cl == CLProduct.ProductType.EDR;
                this.listView3.Items.Clear();
                this.listView4.Items.Clear();
                {
                    AuditLog_RecordAction.AddWrapper wrapperlist = null;
                    // reqs is replaced and listView3 is rebuilt from it while listView4 is
                    // emptied, so every stored row index refers to the new array.
                    this.reqs = admin.getBatchCLOrders(getLocationID(), cl, out wrapperlist);
                    AuditLog_RecordAction.convertAndAdd(wrapperlist, NORMETOAdmin.DataActionType.READ, "Displaying list of Batch Contact Lens Orders");
                }
                for (int i = 0; i < this.reqs.Length; i++)
                {
                    this.listView3.Items.Add(this.getCLListViewItem(i));
                }
            }
        }

        /// <summary>
        /// Rebuilds listView1 from batches and empties listView2. Each row's text color shows its
        /// ready status: green for ready, red for not ready, blue for on hold.
        /// </summary>
        private void refreshHCFA()
        {
            this.listView1.Items.Clear();
            this.listView2.Items.Clear();
            for (int i = 0; i < this.batches.Length; i++)
            {
                int locid = this.batches[i].locid;
                int nump1 = 8;
                string[] items = new string[nump1];
                items[0] = this.getInsName(this.batches[i].insid);
                items[1] = this.batches[i].invoiceid.ToString();
                items[2] = NORMETOAdmin.displayDate(this.batches[i].day);
                AuditLog_RecordAction.AddWrapper wrapper = null;
                items[3] = this.admin.getPatientName(this.batches[i].acctid, out wrapper);
                AuditLog_RecordAction.convertAndAdd2(wrapper, NORMETOAdmin.DataActionType.READ, "Displaying", "in list");
                items[4] = locid.ToString();
                items[5] = this.batches[i].getClaimNotes();
                items[6] = this.batches[i].getReady().ToString();
                // Sub-item 7 stores i, so when on-hold rows are skipped, the later rows still
                // point at the right claim.
                items[7] = i.ToString();
                ListViewItem lv = new ListViewItem(items);
                HCFA_data.readyStatus status = this.batches[i].getReady();
                if (status == HCFA_data.readyStatus.READY)
                {
                    lv.ForeColor = Color.Green;
                }
                else if (status == HCFA_data.readyStatus.NOT_READY)
                {
                    lv.ForeColor = Color.Red;
                }
                else if (status == HCFA_data.readyStatus.ON_HOLD)
                {
                    lv.ForeColor = Color.Blue;
                    // On-hold claims are left out when Show On Hold is unchecked.
                    if (this.checkBox1.Checked == false)
                        continue;
                }
                this.listView1.Items.Add(lv);
            }
        }

        /// <summary>
        /// Dispatches on currentType. init loads the data, saveBatchToFile shows a save dialog
        /// whose OK runs runSaveFile, and saveBatchToLoc calls runSaveFile directly with filename.
        /// After any mode, btnHlink is shown when hLinkEnabled, ohipEnabled or mhsalEnabled is set.
        /// </summary>
        public virtual void run()
        {
            if (this.currentType == runtypes.init)
            {
                // Init switches the mode straight away, so a later run() call without a new
                // currentType opens the save dialog.
                this.currentType = runtypes.saveBatchToFile;
                this.ins = this.admin.getInsurances();
                AuditLog_RecordAction.AddWrapper wrapper = null;
                this.batches = admin.getBatchHCFA(out wrapper);
                AuditLog_RecordAction.convertAndAdd2(wrapper, NORMETOAdmin.DataActionType.READ, "Displaying", "in list");
                this.refreshHCFA();
                // Settings are built for location 1, or for the admin's current location on a
                // multi-location setup. Each is built only where it is still null.
                int num3 = 1;
                if (this.admin.multiLocation)
                {
                    num3 = this.admin.locid;
                    this.admin.setLocs(this.cmbLocation, false, false, this.admin.locid);
                    this.label53.Visible = true;
                    this.cmbLocation.Visible = true;
                }
                if (this.abbset == null)
                {
                    this.abbset = new CLOrderSettings(this.admin.readINIString(NORMETOAdmin.INI_FID_Types.ABBSET), num3);
                }
                if (this.ogpset == null)
                {
                    this.ogpset = new CLOrderSettings(this.admin.readINIString(NORMETOAdmin.INI_FID_Types.OOGPSET), num3);
                }
                if (this.wisset == null)
                {
                    this.wisset = new CLOrderSettings(this.admin.readINIString(NORMETOAdmin.INI_FID_Types.WISVISSET), num3);
                }
                if (this.divset == null)
                {
                    this.divset = new CLOrderSettings(this.admin.readINIString(NORMETOAdmin.INI_FID_Types.DIVOPTSET), num3);
                }
                if (this.edrset == null)
                {
                    this.edrset = new CLOrderSettings(this.admin.readINIString(NORMETOAdmin.INI_FID_Types.EDR), num3);
                }
                if (this.clxset == null)
                {
                    this.clxset = new CLOrderSettings(this.admin.readINIString(NORMETOAdmin.INI_FID_Types.CLX), num3);
                }
                // Each product radio is visible only when its settings are active.
                this.radioABB.Visible = this.abbset.active;
                this.radioOGP.Visible = this.ogpset.active;
                this.useWIS.Visible = this.wisset.active;
                this.radioDiv.Visible = this.divset.active;
                this.radioEdr.Visible = this.edrset.active;
                this.radioCLX.Visible = this.clxset.active;
                // The first active product, in the order ABB, OOGP, WIS, Div, EDR, CLX, gets its
                // radio checked. That raises its CheckedChanged handler, which loads the orders.
                if (this.abbset.active)
                {
                    this.radioABB.Checked = true;
                }
                else if (this.ogpset.active)
                {
                    this.radioOGP.Checked = true;
                }
                else if (this.wisset.active)
                {
                    this.useWIS.Checked = true;
                }
                else if (this.divset.active)
                    this.radioDiv.Checked = true;
                else if (this.edrset.active)
                    this.radioEdr.Checked = true;
                else if (this.clxset.active)
                    this.radioCLX.Checked = true;
            }
            else if (this.currentType == runtypes.saveBatchToFile)
            {
                Logger.Write(LoggingLevel.Claims, "Claims:  Saving claims batch to file");
                // Cancelling the dialog never raises FileOk, so nothing is written.
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.FileName = this.filename;
                dialog.FileOk += new CancelEventHandler(this.runSaveFile);
                dialog.ShowDialog();
            }
            else if (this.currentType == runtypes.saveBatchToLoc)
            {
                // The dialog is never shown. It only carries filename to runSaveFile together with
                // non-cancelled arguments.
                SaveFileDialog dialog2 = new SaveFileDialog();
                dialog2.FileName = this.filename;
                this.runSaveFile(dialog2, new CancelEventArgs());
            }
            // Ensures company settings are loaded before the provincial-claims flags are read.
            if (this.c == null)
            {
                this.c = this.admin.getComp();
            }
            if (this.c.hLinkEnabled || this.c.ohipEnabled || this.c.mhsalEnabled)
            {
                btnHlink.Visible = true;
            }
        }

        /// <summary>
        /// Writes the batch file. It builds the text with the ANSI writer when useIns5010 is set
        /// and with the print-image writer otherwise, then writes the text to the chosen path.
        /// </summary>
        private void runSaveFile(object sender, CancelEventArgs e)
        {
            SaveFileDialog dialog = (SaveFileDialog)sender;
            if (!e.Cancel)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    Logger.Write(LoggingLevel.Claims, new StringBuilder().Append("Claims:  Filename chosen will be ").Append(dialog.FileName).ToString());
                    // Any existing file at the path is deleted before the text is built.
                    if (File.Exists(dialog.FileName))
                    {
                        File.Delete(dialog.FileName);
                        Logger.Write(LoggingLevel.Claims_Data, new StringBuilder().Append("Claims:  Deleted old ").Append(dialog.FileName).ToString());
                    }
                    if (this.admin.getComp().useIns5010)
                    {
                        this.processANSIfile(sb);
                    }
                    else
                    {
                        this.processPrintImage(sb);
                    }
                    // This check runs after the writer has already logged and removed the claims
                    // it wrote. An empty result or the exact text "No claims to process" returns
                    // without writing.
                    if ("No claims to process".Equals(sb.ToString()) || String.IsNullOrEmpty(sb.ToString())) return;
                    Logger.Write(LoggingLevel.Claims_Data, "Claims:  Cleaning up ListView");
                    // The moved claims are cleared from lv2 and listView2 before the file write.
                    this.lv2.Clear();
                    this.listView2.Items.Clear();
                    Logger.Write(LoggingLevel.Claims_Data, "Claims:  Cleaning up ListView");
                    try
                    {
                        File.WriteAllText(dialog.FileName, sb.ToString());

                    }
                    catch (DirectoryNotFoundException)
                    {
                        // When the folder is missing, it is created and the write is retried once.
                        // An error from the retry falls to the outer handler.
                        var fi = Path.GetDirectoryName(dialog.FileName);
                        if (!File.Exists(fi))
                            Directory.CreateDirectory(fi);
                        File.WriteAllText(dialog.FileName, sb.ToString());
                    }
                }
                catch (Exception exception)
                {
                    Logger.MessageBoxShow(new StringBuilder().Append("Error:").Append(exception).ToString());
                }
            }
        }

        /// <summary>
        /// Handles the popup's button. It rejects a blank path, stores CMS_LOC, closes the popup
        /// and re-runs button5_Click, which now finds the value.
        /// </summary>
        private void saveFLOC(object sender, EventArgs e)
        {
            Button me = (Button)sender;
            admin_pu pu = (admin_pu)me.Parent;
            if (pu.textBox1.Text.Equals(""))
            {
                MessageBox.Show("Value Cannot Be Blank");
            }
            else
            {
                NORMETOAdmin.setIniValue("CMS_LOC", pu.textBox1.Text, true);
                pu.Close();
                this.button5_Click(null, null);
            }
        }

        /// <summary>
        /// Writes the batch to a dated file under the temp folder through run() in saveBatchToLoc
        /// mode. It then uploads that file with a WebClient POST, passing the stored username and
        /// password as query parameters.
        /// </summary>
        private void apexButt_Click(object sender, EventArgs e)
        {
            OneTouchAPI api = new OneTouchAPI();
            this.currentType = runtypes.saveBatchToLoc;
            // The file name holds the date only, formatted MM_dd_yy, so two uploads on one day use
            // the same path.
            this.filename = NORMETOAdmin.rootDir + @"/temp/apexFile" + DateTime.Now.ToString("MM_dd_yy") + @".txt";
            this.run();
            WebClient client = new WebClient();
            string route = string.Format("username={0}&password={1}&isClaim=true", ap_username, ap_password);

            string url = string.Format("{0}{1}{2}", api.Url + "/", "Upload?", route);

            string resp = null;
            try
            {
                // Upload exceptions are swallowed, leaving resp null, which leads to the failure
                // message.
                byte[] fileBytes = client.UploadFile(url, "post", this.filename);
                resp = client.Encoding.GetString(fileBytes);
            }
            catch (Exception) { }
            // Success is judged only by whether the reply contains "Upload Successful".
            if (resp != null && resp.Contains("Upload Successful"))
                MessageBox.Show("Upload Successful");
            else
                MessageBox.Show("File Not Sent: " + this.filename + "\r\n" + resp);
        }

        /// <summary>
        /// Writes the batch to a .CLP file under temp\ZirMedUploads, named with the date, "batch"
        /// and the 12-hour time. If run() produced the file, it is then uploaded by SFTP with the
        /// stored credentials.
        /// </summary>
        private void buttonZimed_Click(object sender, EventArgs e)
        {
            currentType = runtypes.saveBatchToLoc;
            this.filename = NORMETOAdmin.rootDir + "\\temp\\ZirMedUploads\\" + DateTime.Today.ToString("MM_dd_yy") + "batch" + DateTime.Now.ToString("hh_mm_ss") + ".CLP";
            run();
            // runSaveFile skips writing when no claims were produced, so no file means no upload.
            if (File.Exists(this.filename))
            {
                try
                {
                    var host = "sshftp.zirmed.com";
                    var username = ap_username;
                    var password = ap_password;
                    var sf = new SftpClient(host, username, password);
                    sf.Connect();
                    if (sf != null)
                    {
                        using (var fs = new FileStream(filename, FileMode.Open))
                        {
                            Console.WriteLine("Uploading {0} ({1:N0} bytes)",
                                    filename, fs.Length);
                            // The upload uses 4096-byte buffers and the bare local file name, so
                            // the file lands relative to the login directory.
                            sf.BufferSize = 4 * 1024;
                            sf.UploadFile(fs, Path.GetFileName(filename));
                        }
                        sf.Disconnect();
                        MessageBox.Show("Batch uploaded to Zirmed successfully");
                    }
                }
                catch (Exception ex)
                {
                    // Connection and upload errors are shown to the user.
                    Logger.MessageBoxShow(ex);
                }
            }
        }

        /// <summary>
        /// Asks OneTouchAPI for unviewed files with the stored credentials. A reply of an empty
        /// fileList element means none are waiting, and any other reply is shown raw.
        /// </summary>
        private void button14_Click(object sender, EventArgs e)
        {
            OneTouchAPI api = new OneTouchAPI();
            string resp = api.GetUnviewedERAMFiles(this.ap_username, this.ap_password);
            if (resp.Equals("<fileList />"))
                MessageBox.Show("No Files Available");
            else
                MessageBox.Show(resp);
        }

        private void radioOGP_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioOGP.Checked)
                this.RefreshCL();
        }

        private void useWIS_CheckedChanged(object sender, EventArgs e)
        {
            if (this.useWIS.Checked)
            {
                this.RefreshCL();
            }
        }

        /// <summary>
        /// After a Yes answer, each selected claim is logged as Removed, taken out of the batch,
        /// and has its row deleted. batches itself is not changed, so the remaining rows' indexes
        /// stay valid.
        /// </summary>
        private void button14_Click_1(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0)
            {
                MessageBox.Show("No Items Selected");
            }
            else if (DialogResult.Yes == MessageBox.Show("Are you sure you want to remove " + listView1.SelectedItems.Count + " claims from batch", "Remove from batch", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                while (this.listView1.SelectedItems.Count > 0)
                {
                    var li = this.listView1.SelectedItems[0];
                    var index = int.Parse(li.SubItems[7].Text);
                    admin.createHCFA_print(new HCFA_print(batches[index].invoiceid, batches[index].insid, 0, null, null, HCFA_print.printType.Removed, 0, "", 0, admin.getCurrentEmpid()));
                    var claim = batches[index];
                    // The referral visit prompt runs only when removal from the batch succeeds.
                    // The row is deleted either way.
                    if (admin.removeFromBatch(claim))
                        ProfessionalReferral.promptIncrementVisitsRemaining(claim);
                    listView1.Items.Remove(li);
                }
            }
        }

        /// <summary>
        /// Stores the clearing house name and the linkLabel1.Tag URL as XML in the INI store. It
        /// returns false only when that write fails.
        /// </summary>
        public override bool save()
        {
            string xml = CNIcomponent.makexml(this.clearingHouseNameTB.Text, "clearinghousename") + CNIcomponent.makexml(this.linkLabel1.Tag, "ch_url");
            if (!string.IsNullOrEmpty(xml))
            {
                if (!this.admin.writeINIData(NORMETOAdmin.INI_FID_Types.CH_INFO, xml))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the batch to a dated file under temp\Triz and uploads it by SFTP to the
        /// configured claims folder. It then records the upload result against the claims that were
        /// written.
        /// </summary>
        private void btnTrizetto_Click(object sender, EventArgs e)
        {
            currentType = runtypes.saveBatchToLoc;
            this.filename = NORMETOAdmin.rootDir +
                @"\temp\Triz\" + DateTime.Today.ToString("MM_dd_yy") + "batch" + DateTime.Now.ToString("hh_mm_ss") + ".txt";
            // Cleared so the outcome records cover only the claims written by this run() call.
            wroteToBatch = null;
            run();
            if (File.Exists(filename))
            {
                try
                {
                    Sftp sftp = new Sftp(parameters.sftpurl, c.trizUser, c.trizFTPPassword);
                    sftp.Connect();
                    // The SFTP host and folder come from parameters, and the user and password
                    // come from the company settings.
                    sftp.Put(new string[] { filename }, "/" + parameters.claimsFolder);
                    sftp.Close();
                    // On success, each written claim's record is logged again with the
                    // upload-successful type.
                    if (wroteToBatch != null)
                    {
                        for (int k = 0; k < wroteToBatch.Count; k++)
                        {
                            wroteToBatch[k].ptype = HCFA_print.printType.Trizetto_UploadSuccessful;
                            admin.createHCFA_print(wroteToBatch[k]);
                        }
                    }
                    MessageBox.Show("Batch uploaded to Trizetto successfully");
                }
                catch (JSchException jex)
                {
                    // On an SFTP failure, each written claim is logged as failed. Its claim data
                    // is then reloaded, flagged as batched, saved, and logged as ToBatch, which
                    // returns it to the pending list.
                    if (wroteToBatch != null)
                    {
                        for (int k = 0; k < wroteToBatch.Count; k++)
                        {
                            wroteToBatch[k].ptype = HCFA_print.printType.Trizetto_UploadFailed;
                            admin.createHCFA_print(wroteToBatch[k]);

                            AuditLog_RecordAction.AddWrapper wrapper = null;
                            var hd = admin.getHCFA_data(wroteToBatch[k].invoiceid, wroteToBatch[k].insid, out wrapper);
                            if (hd != null)
                            {
                                hd.batch = true;
                                wroteToBatch[k].ptype = HCFA_print.printType.ToBatch;
                                admin.createHCFA_data(hd);
                                admin.createHCFA_print(wroteToBatch[k]);
                            }
                        }
                    }
                    refreshHCFA();
                    Logger.MessageBoxShow(jex);
                }
                catch (Exception ex)
                {
                    // Other errors are only shown. The claims are not put back into the batch.
                    Logger.MessageBoxShow(ex);
                }
            }
        }

        private void radioDiv_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioDiv.Checked)
                this.RefreshCL();
        }

        private void divEdr_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioEdr.Checked)
                this.RefreshCL();
        }

        /// <summary>
        /// Without a string URL in Tag, the editor panel opens. Otherwise the URL is started
        /// through the shell.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (linkLabel1.Tag == null || !(linkLabel1.Tag is String))
                panel2.Visible = true;
            else
                Process.Start((string)linkLabel1.Tag);
        }

        /// <summary>
        /// Keeps the link text in step with the name box.
        /// </summary>
        private void clearingHouseNameTB_TextChanged(object sender, EventArgs e)
        {
            linkLabel1.Text = clearingHouseNameTB.Text;
        }

        /// <summary>
        /// Shows or hides the editor panel.
        /// </summary>
        private void button15_Click(object sender, EventArgs e)
        {
            panel2.Visible = !panel2.Visible;
        }

        /// <summary>
        /// Each edit of the URL box updates Tag, which save() and the link both read.
        /// </summary>
        private void clearingHourURL_TextChanged(object sender, EventArgs e)
        {
            linkLabel1.Tag = clearingHourURL.Text;
        }

        /// <summary>
        /// Callback from EDRBatch_static.upload, with sender carrying a bool result. On true, each
        /// request in reqs is removed from the EDR batch. Both paths reload the order lists.
        /// </summary>
        private void afterUpload(object sender, EventArgs e)
        {
            if (sender is bool && (bool)sender)
            {
                CustomMessageBox.ShowBox("File Uploaded", "File Uploaded");
                for (int i = 0; i < this.reqs.Length; i++)
                {
                    admin.removeFromCLBatch(reqs[i].reqid, CLProduct.ProductType.EDR);
                }
                this.RefreshCL(null, null);
            }
            else
            {
                CustomMessageBox.ShowBox("FAILED to Upload", "FAILED to Upload");
                this.RefreshCL(null, null);
            }
        }

        private void radioCLX_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioCLX.Checked)
                this.RefreshCL();
        }

        /// <summary>
        /// Starts an EDR status download.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            EDRBatch_static.download(true);
        }


        /// <summary>
        /// The Show On Hold toggle reloads claims from storage and rebuilds listView1.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            AuditLog_RecordAction.AddWrapper wrapper = null;
            batches = admin.getBatchHCFA(out wrapper);
            refreshHCFA();
        }

        /// <summary>
        /// Switches listView1 between its normal 546x232 size and an enlarged 800x500 size. The
        /// Claim Status column appears only when enlarged, and the Notes column widens from 188 to
        /// 342.
        /// </summary>
        private void label7_Click(object sender, EventArgs e)
        {
            if (this.label7.Text.Equals("-"))
            {
                this.listView1.Size = new System.Drawing.Size(546, 232);
                this.label7.Text = "+";
                this.columnHeader21.Width = 0;
                this.columnHeader19.Width = 188;
            }
            else
            {
                this.listView1.Size = new System.Drawing.Size(800, 500);
                this.label7.Text = "-";
                this.columnHeader21.Width = 100;
                this.columnHeader19.Width = 342;
                this.listView1.BringToFront();
            }
        }

        /// <summary>
        /// Sends CLX orders on a BackgroundWorker. The reqs indexes of the listView4 rows are
        /// captured first, on the UI thread.
        /// </summary>
        private void batchCLXOrders()
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += Bw_DoWork;
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += Bw_ProgressChanged;
            bw.RunWorkerCompleted += Bw_RunWorkerCompleted;
            clxIndexs = new List<int>();
            for (int i = 0; i < this.listView4.Items.Count; i++)
            {
                clxIndexs.Add(int.Parse(this.listView4.Items[i].SubItems[4].Text));
            }

            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends. It shows any collected errors, lists the
        /// sent order ids in label8 or says none were sent, and reloads the lists.
        /// </summary>
        private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (clxerrors.Length != 0)
                CustomMessageBox.ShowBox("CLX Order Status", "Errors:" + clxerrors.ToString());
            if (clxsb.Length == 0)
                label8.Text = "No Orders Sent";
            else
                label8.Text = "Successful Order IDs:" + clxsb.ToString();
            RefreshCL();
        }

        /// <summary>
        /// Shows the worker's progress text in label8 on the UI thread.
        /// </summary>
        private void Bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            label8.Text = e.UserState.ToString();
        }

        /// <summary>
        /// Sends each captured request on its own, without grouping by address. It resets both
        /// builders first, so each run reports only its own results.
        /// </summary>
        private void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            List<CLRequest> list = new List<CLRequest>();
            List<List<int>> list2 = new List<List<int>>();
            clxsb = new StringBuilder();
            clxerrors = new StringBuilder();
            for (int k = 0; k < clxIndexs.Count; k++)
            {
                int index = clxIndexs[k];
                // The progress text reads like "Sending 2 out of 5" followed by the patient's
                // first and last name.
                CLXRequest clxMsg = NORMETOAdmin.Deserialize<CLXRequest>(reqs[index].xml);
                ((BackgroundWorker)sender).ReportProgress(0,
                "Sending " + (k + 1).ToString() + " out of " + clxIndexs.Count.ToString() + " " + clxMsg.PatientOrder.Patient.Person.First + " " + clxMsg.PatientOrder.Patient.Person.Last);
                string ret = CLXOrders.sendOrder(clxMsg);
                CLXResponse resp = NORMETOAdmin.Deserialize<CLXResponse>(ret);
                // An Errors element in the reply adds its text to clxerrors, on a new line after
                // the first, and leaves the request batched.
                if (resp.Errors != null)
                {
                    if (clxerrors.Length > 0)
                        clxerrors.Append("\r\n");
                    clxerrors.Append(resp.Errors.ToString());
                }
                else
                {
                    // On success the response is recorded under the request's own location and the
                    // request leaves the batch. Its order id is then added to clxsb, separated by
                    // a comma and a space.
                    admin.createCLresp(reqs[index].reqid, resp.OrderId, "", resp.Type, ret, reqs[index].locid, CLProduct.ProductType.CLX);
                    admin.removeFromCLBatch(reqs[index].reqid, CLProduct.ProductType.CLX);
                    if (clxsb.Length > 0) clxsb.Append(", ");
                    clxsb.Append(resp.OrderId);
                }
            }
        }


        /// <summary>
        /// Matches the signature of RefreshCL(object, EventArgs) so it can be marshalled onto the
        /// UI thread.
        /// </summary>
        private delegate void delRefresh(object sender, EventArgs e);

        /// <summary>
        /// Modes read by run(). init loads data, saveBatchToFile asks for a path, and
        /// saveBatchToLoc writes to filename directly.
        /// </summary>
        private enum runtypes
        {
            init,
            saveBatchToFile,
            saveBatchToLoc,
            visionweb
        }
    }
}
