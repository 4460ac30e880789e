/*
 * Builds an admin page with two batch workflows. The first handles insurance claims: claims move
 * from the pending list (listView1) to the batch list (listView2, mirrored in lv2), are written to
 * a text file as ANSI 837 or print-image data, and may then be uploaded by SFTP or HTTP. The
 * second handles contact-lens order requests: requests listed in listView3 are picked into
 * listView4, grouped by matching shipping details, and sent to the vendor chosen by radio button.
 * The constructor calls run() while currentType is init to load everything. Save and upload
 * buttons set currentType and filename and call run() again, then read wroteToBatch, which the
 * save step fills. Rows in listView3 and listView4 point into reqs by index, so reqs must stay
 * unchanged between picking and batching.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;
using normeto.libs;
using normeto.opti.cooldoc;
using normeto.opti.eyecarrot;
using Patient = normeto.libs.Patient;
using normeto.opti.gateway;
using normeto.opti.medlineplus;
using normeto.opti.printing;
using normeto.opti.utilities;
using normeto.opti.clx;
using normeto.opti.divopt;
using normeto.opti.wisvis;
using Callaren;
using VelteRix;
using File = System.IO.File;
using Utilities = normeto.opti.utilities.Utilities;
using Response = normeto.opti.wisvis.Response;
using treeview = normeto.cc.worldpay.treeview;

namespace Insight3
{

	public partial class adminPage_ec : AdminUserControl
	{
		/// <summary>
		/// Header titles that RefreshCL() copies onto listView3 by position, so there must be at
		/// least as many titles as listView3 has columns (four in InitializeComponent).
		/// </summary>
		public string[] abbColumns;
		/// <summary>
		/// Per-vendor order settings, each built from INI data for one location id. run() creates
		/// any that are null, and their active flags decide which vendor radio buttons are shown.
		/// cmbLocation_SelectedIndexChanged rebuilds only the checked vendor's settings when its
		/// locid differs from the selected location.
		/// </summary>
		public normeto.libs.CLOrderSettings abbset;
        public normeto.libs.CLOrderSettings edrset;
        public normeto.libs.CLOrderSettings clxset;
        public normeto.libs.CLOrderSettings ogpset;
        public normeto.libs.CLOrderSettings wisset;
		private Button btnHlink;
		private Button button1;
		private Button button10;
		private Button button11;
		private Button button12;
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
		/// Target path for the next save: the default name in the save dialog, or the exact path
		/// for saveBatchToLoc. Upload handlers read it after run() to find the written file.
		/// </summary>
		public string filename;
		/// <summary>
		/// Insurance list loaded once in run() during init. getInsName searches it to label claim
		/// rows.
		/// </summary>
		public normeto.libs.Insurance[] ins;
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
		/// The HCFA_data objects shown in listView2, kept in step with it by the move buttons. The
		/// file is built from this list, not from the list view's rows.
		/// </summary>
		public List<normeto.libs.HCFA_data> lv2;
		/// <summary>
		/// Holds the index texts (sub-item 4) of rows moved into listView4, as strings. Batching
		/// reads listView4 itself; this list only tracks the moves.
		/// </summary>
		public System.Collections.ArrayList lv4;
		
		public normeto.libs.NORMETOAdmin admin;
		private Panel panel1;
		private RadioButton radioABB;
		/// <summary>
		/// Batched contact-lens requests for the current location and vendor. RefreshCL(sender, e)
		/// replaces the array, and every list row refers to it by position through sub-item 4.
		/// </summary>
		public normeto.libs.CLRequest[] reqs;
		private Button apexButt;
		private Button apexFiles;
		/// <summary>
		/// Decides which branch run() takes. Its first value is init because init is the first enum
		/// member, so the first run() call does the loading.
		/// </summary>
		private runtypes currentType;
		/// <summary>
		/// Credentials taken from company settings in the constructor and again in processANSIfile.
		/// apexButt_Click, buttonZimed_Click and button14_Click use them.
		/// </summary>
		private string ap_username;
		private RadioButton radioOGP;
		private RadioButton useWIS;
		private RadioButton loadCMS;
		private RadioButton loadInv;
		private Button buttonZirmed;
		private Button button14;
		private NORMETOTextBox clearingHouseNameTB;
		private Label clearingHouseNameLbl;
		private Button btnTrizetto;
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
		private string ap_password;
		private Company c;
		/// <summary>
		/// HCFA_print records logged by the last processANSIfile or processPrintImage call. Upload
		/// handlers re-log these as uploaded. The Trizetto and Zirmed handlers set it to null
		/// before run(), so null afterwards means nothing was logged.
		/// </summary>
		private List<normeto.libs.HCFA_print> wroteToBatch;
        private System.ComponentModel.Container components = null;

        private ColumnHeader columnHeader22;
        private ColumnHeader columnHeader23;
        private ColumnHeader columnHeader24;
        private ColumnHeader columnHeader25;
        private Label label8;

        public adminPage_ec(normeto.libs.NORMETOAdmin _admin)
		{
            // Start and end markers bracket the constructor in TempLog so its timing and any
            // failure point can be traced.
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(),"start"));
			savable = true;
			abbColumns = new string[]{ "Date", "Ship To", "Patient", "Items" };
			admin = _admin;
			SuspendLayout();
			InitializeComponent();
			CrystalGUI.updateGUIcolors(this);
			Show();

			// The checks run in priority order, so only one clearing-house upload button is shown
			// even when several company flags are set. For example, with both useTriz and
			// useApexEdi set, only btnTrizetto appears.
			c = admin.getComp();
			if (c.useTriz)
			{
				btnTrizetto.Visible = true;
			}
			else if (c.useApexEdi)
			{
				apexButt.Visible = true;
				ap_username = c.apexUser;
				ap_password = c.apexPass;
				apexFiles.Visible = true;
			}
			else if (c.useZirMed)
			{
				buttonZirmed.Visible = true;
				ap_username = c.zirmedUser;
				ap_password = c.zirmedFTPPass;
			}

			// Clearing-house name and URL are stored as XML in the EClaims INI record written by
			// save(). When a name is found, the setup panel (panel2) starts hidden and the link
			// label shows the name.
			string iniData = admin.getINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.EClaims);
			if (!string.IsNullOrEmpty(iniData))
			{
				string chname = normeto.libs.CNIcomponent.getStrFromXML(iniData, "clearinghousename");
				if (!string.IsNullOrEmpty(chname))
				{
					clearingHouseNameTB.Text = chname;
					linkLabel1.Text = chname;
					panel2.Visible = false;
				}
				string url = normeto.libs.CNIcomponent.getStrFromXML(iniData, "ch_url");
				if (!string.IsNullOrEmpty(url))
				{
					linkLabel1.Tag = url;
					clearingHourURL.Text = url;
				}
			}

			// Because currentType is still init, this loads claims, insurances, locations and
			// vendor settings. Checking a vendor radio button inside run() raises its
			// CheckedChanged handler, which fills the CL order lists.
			run();

			listView1.MouseUp += listView1_MouseUp;

			// Outside the Vision build the whole contact-lens order area is hidden. Its data is
			// still loaded by run().
			if (!CrystalGUI.isVision())
			{
				label2.Visible = false;
				panel1.Visible = false;
				listView3.Visible = false;
				listView4.Visible = false;
				button8.Visible = false;
				button9.Visible = false;
				button10.Visible = false;
				button11.Visible = false;
				button12.Visible = false;
			}
            TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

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

		/// <summary>
		/// On right-click, shows a notes popup for the first selected claim only. Sub-item 0 is the
		/// insurance abbreviation and sub-item 3 is the patient name, following the row layout
		/// built in refreshHCFA. The bracketed amount is the invoice balance owed by that claim's
		/// insurance.
		/// </summary>
		private void listView1_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				if (listView1.SelectedItems.Count > 0)
				{
					normeto.libs.HCFA_data data = (normeto.libs.HCFA_data) listView1.SelectedItems[0].Tag;
					int invoiceid = data.invoiceid;
					AuditLog_RecordAction.AddWrapper refTempWrapper = null;
					normeto.libs.Invoice inv = admin.getInvoice(invoiceid, out refTempWrapper);
					if (inv == null)
					{
						CustomMessageBox.ShowBox("No Invoice Found", "Invoice Missing");
						return;
					}
					string claimnotes = data.getClaimNotes();
					if (string.IsNullOrEmpty(claimnotes)) claimnotes = "No Claim Notes";
					string invnotes = inv.getNotes();
					if (string.IsNullOrEmpty(invnotes)) invnotes = "No Inv Notes";

					long invbal = inv.getInsBal(data.insid);
					admin_pu.find_admin_pu(null, "Claim / Invoice Notes",
					                       " Invoice " + data.invoiceid + " - " +
					                       listView1.SelectedItems[0].SubItems[0].Text + " - " +
					                       listView1.SelectedItems[0].SubItems[3].Text + " [" +
					                       Utilities.displayMoney(invbal) + "]", false, null, true, true,
					                       claimnotes + " / " + invnotes);
				}
			}
		}

		/// <summary>Allows max length to shorten strings!</summary>
		private string getTextMaxLen(string text, int maxlength)
		{
			// Null and empty inputs both return an empty string, so callers always get a non-null
			// value. For example, a 40-character street line with maxlength 36 returns its first
			// 36 characters, and a 20-character one is returned unchanged.
			if (string.IsNullOrEmpty(text))

                return String.Empty;

            if (text.Length > maxlength)
                return text.Substring(0, maxlength);

            return text;
		}
        
		/// <summary>
		/// Builds one ABB purchase per distinct shipping destination. Each picked request is
		/// deserialized and filled from abbset, then merged into an earlier purchase with the same
		/// delivery or added as a new group. Each group is submitted once, the returned order is
		/// recorded against every request id in it, and the combined responses are shown in a tree
		/// view.
		/// </summary>
		private void batchABBOrders()
		{
            NORMETOErrorTracker errors = new NORMETOErrorTracker();

			List<ABBPORTAL> abbreqs = new List<ABBPORTAL>();
            List<List<int>> allreqids = new List<List<int>>();
            
			// Get all requests and populate with settings
            for (int i = 0; i < listView4.Items.Count; i++)
            {
                // Sub-item 4 holds the index into reqs written by getCLListViewItem, not the
                // request id.
                int reqindex = int.Parse(listView4.Items[i].SubItems[4].Text);

                ABBPORTAL abbreq = NORMETOAdmin.Deserialize<ABBPORTAL>(reqs[reqindex].xml);
                if (abbreq == null)
                {
                    errors.addStr("Failed to deserialize ABBPORTAL data (ListView 4 - Item " + i + ")", true);
                    continue;
                }

                if (abbreq.Item == null && !(abbreq.Item is PURCHASE))
                {
					errors.addStr("ABBPORTAL PURCHASE data is invalid (ListView 4 - Item " + i + ")", true);
                    continue;
                }

                PURCHASE purchase = (PURCHASE)abbreq.Item;

                // abbset is built on demand for the current location if no earlier step created
                // it.
                if (abbset == null)
                    abbset = new CLOrderSettings(admin.getINIData(NORMETOAdmin.INI_FID_Types.ABBConciseSettings), getLocationID());

				//POPULATES SETTINGS FROM REQUEST**************************
				purchase.CustomerID = abbset.customerid;
				purchase.CustomerBuyer = abbset.name;

				// Ensures the tracking id starts with the partner customer id. For example,
				// customer id "P1" with tracking "77" becomes "P177"; "P177" stays as it is; a
				// null tracking id becomes "P1", since concatenating null adds nothing.
				if (purchase.PartnerTrackingID == null || !purchase.PartnerTrackingID.StartsWith(purchase.PartnerCustomerID))
				{
					purchase.PartnerTrackingID = purchase.PartnerCustomerID + purchase.PartnerTrackingID;
				}

				// Requests without a patient are stock orders, so they ship to the practice
				// address from abbset. Each field is cut to the fixed length set here (35, 36, 32,
				// 2, 16 and 32 characters).
				if (purchase.PATIENT == null)
				{
					// no patient means order is a stock order
					purchase.DELIVERY = new DELIVERY();
					purchase.DELIVERY.Addressee = getTextMaxLen(abbset.name, 35);
					purchase.DELIVERY.ADDRESS = new PostalAddressType();
					purchase.DELIVERY.ADDRESS.AddressLine1 = getTextMaxLen(abbset.address1, 36);

					if (!string.IsNullOrEmpty(abbset.address2))
					{
						purchase.DELIVERY.ADDRESS.AddressLine2 = getTextMaxLen(abbset.address2, 36);
					}

					purchase.DELIVERY.ADDRESS.City = getTextMaxLen(abbset.city, 32);
					purchase.DELIVERY.ADDRESS.StateCode = getTextMaxLen(abbset.state, 2);
					purchase.DELIVERY.ADDRESS.PostalCode = getTextMaxLen(abbset.zip, 16);
					purchase.DELIVERY.Telephone = getTextMaxLen(abbset.phone, 32);
				}

                int reqid = reqs[reqindex].reqid;
                bool found = false;

                // This loop has no break, so every existing group is tested. A new group is only
                // created when no group matched, so groups have distinct shipping keys and
                // normally at most one matches.
                for (int j = 0; j < abbreqs.Count; j++)
                {
                    if (checkAddressAndAddItemsIfFound(abbreqs[j], allreqids[j], abbreq, reqid))
                    {
                        found = true;
                    }
                }

                if (!found)
                {
                    abbreqs.Add(abbreq);
                    List<int> ilst = new List<int>();
                    ilst.Add(reqid);
                    allreqids.Add(ilst);
                }
            }
            // *********************************************************

            if(errors.ContainsFatalError)
                CustomMessageBox.ShowBox("Error",errors.ErrorMsg,true);

            // The UAT flag decides both the service constructed here and which order key is passed
            // to SubmitOrder below.
            AbbConciseOrderService abbService = new AbbConciseOrderService(IniSettings.GetIniValue<bool>(IniSettings.Settings.UATMode));

            StringBuilder completedreqs = new StringBuilder();

            for (int i = 0; i < abbreqs.Count; i++)
            {
				string resp = "";

                try
                {
                    string xml = NORMETOAdmin.Serialize(abbreqs[i]);

					// The request is logged before submitting and the response after. A failed
					// call therefore still leaves the request text in the order log.
					admin.createCLOrderLog(MedComp.CatalogTypes.abb, "Req:" + xml);

					resp = IniSettings.GetIniValue<bool>(IniSettings.Settings.UATMode)
						? abbService.SubmitOrder("ABB_UAT_ORDER_KEY_PLACEHOLDER", "", xml) //UAT
						: abbService.SubmitOrder("ABB_LIVE_ORDER_KEY_PLACEHOLDER", "", xml); //live

                    admin.createCLOrderLog(MedComp.CatalogTypes.abb, "Resp:" + resp);

                    // The response's Item is treated as a RESPONSE. A DATASET means the first item
                    // is the created ORDER; an EVENTSET alone is shown to the user as a possible
                    // error, and the requests stay in the batch.
                    ABBPORTAL response = NORMETOAdmin.Deserialize<ABBPORTAL>(resp);
                    RESPONSE response2 = (RESPONSE)response.Item;
                    if (response2.DATASET != null)
                    {
                        ORDER order = (ORDER)((object[]) response2.DATASET.Items)[0];

                        // STORE RESPONSES
                        completedreqs.Append(NORMETOAdmin.XmlSerializeToString(order));

                        // The invoice number is optional in the response, so an empty string is
                        // stored when no INVOICES entry exists.
                        string invNumber = ""; //invoiceNum is optional so make sure its not null!
                        if (order.INVOICES != null && order.INVOICES.Length != 0)
                        {
                            invNumber = order.INVOICES[0].InvoiceID;
                        }

                        //map request ids
                         for (int j = 0; j < allreqids[i].Count; j++)
                         {
                             admin.createCLresp(allreqids[i][j], order.OrderID, invNumber, order.OrderStatus.ToString(), resp, getLocationID(), CLProduct.ProductType.ABB);
                             admin.removeFromCLBatch(allreqids[i][j], CLProduct.ProductType.ABB);
                         }
                    }
                    else if (response2.EVENTSET != null)
                        CustomMessageBox.ShowBox("Possible Error", resp);
                }
                catch (Exception e)
                {
					// The message includes any response text already received, so a parse failure
					// after a successful submit still shows what came back.
					string message = "Error:" + e + Environment.NewLine + resp;
					admin.createCLOrderLog(MedComp.CatalogTypes.abb, message);
                    MessageBox.Show(message);
                }
            }

            // Serialized orders each carry an XML declaration and namespace attributes. These are
            // removed and the orders are wrapped in one ORDERS root so the tree view receives a
            // single document.
            completedreqs.Insert(0, "<ORDERS>");
            completedreqs.Append("</ORDERS>");
            completedreqs.Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", "");
            completedreqs.Replace("<?xml version=\"1.0\" encoding=\"UTF-16\"?>", "");
            completedreqs.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
            completedreqs.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", "");
            completedreqs.Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "");
            treeview ft = new treeview(completedreqs.ToString(), "ORDERS");

            RefreshCL(null, null);
		}

        /// <summary>
        /// Groups picked OGP requests whose OGPcheckAddressAndAddItemsIfFound test matches
        /// (stopping at the first match) and sends each group once through OGPMESSAGE.sendMessage.
        /// Success is the literal SUCCESS text "TRUE". On success every merged request id gets a CL
        /// response record, has its batch xml replaced by the merged message, and is removed from
        /// the batch. On failure the request and response are shown in a tree view.
        /// </summary>
        private void batchOGPOrders()
        {
            List<normeto.libs.CLRequest> listreqs = new List<normeto.libs.CLRequest>();
            List<List<int>> allreqids = new List<List<int>>();
            for (int i = 0; i < listView4.Items.Count; i++)
            {
                int reqindex = int.Parse(listView4.Items[i].SubItems[4].Text);
                bool found = false;
                normeto.libs.CLRequest req = reqs[reqindex];
                for (int j = 0; j < listreqs.Count; j++)
                {
                    if (OGPcheckAddressAndAddItemsIfFound(listreqs[j], allreqids[j], req))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    listreqs.Add(req);
                    List<int> ilst = new List<int>();
                    ilst.Add(req.reqid);
                    allreqids.Add(ilst);
                }
            }
            StringBuilder completedreqs = new StringBuilder();
            for (int j = 0; j < listreqs.Count; j++)
            {
                try
                {
                    normeto.libs.CLRequest req = listreqs[j];
                    admin.createCLOrderLog(MedComp.CatalogTypes.ogp, listreqs[j].xml);

					// send an order
                    normeto.libs.OGPRESPONSE resp = normeto.libs.OGPMESSAGE.sendMessage(req,admin,false);
                    if (resp.SUCCESS == "TRUE")
                    {
                        MessageBox.Show("CREATED " + resp.MESSAGE);
                        for (int i = 0; i < allreqids[j].Count; i++)
                        {
                            // req.xml here is the merged message that
                            // OGPcheckAddressAndAddItemsIfFound wrote back into the group's first
                            // request, so updateCLBatch stores the combined lines for each member
                            // id.
                            admin.createCLresp(allreqids[j][i], req.ordernum, resp.OOGP_ORDER_ID, "SUCCESS", normeto.libs.NORMETOAdmin.XmlSerializeToString(resp), getLocationID(), CLProduct.ProductType.OGP);
							admin.updateCLBatch(allreqids[j][i], req.xml, CLProduct.ProductType.OGP);
                            admin.removeFromCLBatch(allreqids[j][i], normeto.libs.CLProduct.ProductType.OGP);
                        }
                    }
                    else
                    {

                        admin.createCLOrderLog(MedComp.CatalogTypes.ogp, "FAILED " + resp.MESSAGE);
                        MessageBox.Show("FAILED " + resp.MESSAGE);
                        new treeview(new string[][] { new string[] { req.xml, "MESSAGE" }, new string[] { normeto.libs.NORMETOAdmin.XmlSerializeToString(resp), "RESPONSE" } });
                    }
                }
                catch (Exception e)
                {
                    admin.createCLOrderLog(MedComp.CatalogTypes.ogp, "Error: " + e);
                    MessageBox.Show("Error:" + e);
                    // One group's failure is logged and shown, and the loop moves on to the next
                    // group.
                    continue;
                }
            }
            RefreshCL(null, null);
        }
		private void btnHlink_Click(object sender, EventArgs e)
		{
			hLink_Summary.getSummaryForm(admin).Show();
		}

		/// <summary>
		/// Builds a file name from two-digit year, month, day, 24-hour hour, minute and second
		/// joined by underscores. run() then opens a save dialog with that name.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			currentType = runtypes.saveBatchToFile;
			filename = "batch" + DateTime.Now.ToString("yy_MM_dd_HH_mm_ss") + ".txt";
			run(); // starting point
		}

		/// <summary>
		/// Moves every listView4 row back to listView3. Matching index strings are dropped from lv4
		/// by text comparison.
		/// </summary>
		private void button10_Click(object sender, EventArgs e)
		{
			while (listView4.Items.Count > 0)
			{
				ListViewItem lvi = listView4.Items[0];
				listView4.Items.Remove(lvi);
				listView3.Items.Add(lvi);
				for (int i = 0; i < lv4.Count; i++)
				{
					if (lv4[i].Equals(lvi.SubItems[4].Text))
					{
						lv4.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>
		/// Same as button10_Click, but only for the selected listView4 rows.
		/// </summary>
		private void button11_Click(object sender, EventArgs e)
		{
			while (listView4.SelectedItems.Count > 0)
			{
				ListViewItem lvi = listView4.SelectedItems[0];
				listView4.Items.Remove(lvi);
				listView3.Items.Add(lvi);
				for (int i = 0; i < lv4.Count; i++)
				{
					if (lv4[i].Equals(lvi.SubItems[4].Text))
					{
						lv4.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>
		/// The button is disabled while the chosen batch runs on the UI thread. The CLX path only
		/// starts a background worker, so for CLX the button is enabled again before the sends
		/// finish.
		/// </summary>
		private void button12_Click(object sender, EventArgs e)
		{
			button12.Enabled = false;

			if (radioABB.Checked)
				batchABBOrders();
			else if (radioOGP.Checked)
				batchOGPOrders();
            else if (useWIS.Checked)
                batchWISOrders();
            else if (radioEdr.Checked)
                batchEDrOrders();
            else if (radioCLX.Checked)
                batchCLXOrders();

			button12.Enabled = true;
		}

		/// <summary>
		/// Groups WIS requests by the address and shipping-method test in
		/// WIScheckAddressAndAddItemsIfFound, then posts each group's XML once as the form field
		/// "order". Any response whose type is not "Error" counts as success. Each member request
		/// is then recorded, updated with the merged xml and removed from the batch.
		/// </summary>
		private void batchWISOrders()
		{
			List<normeto.libs.CLRequest> listreqs = new List<normeto.libs.CLRequest>();
			List<List<int>> allreqids = new List<List<int>>();
			for (int i = 0; i < listView4.Items.Count; i++)
			{
				int reqindex = int.Parse(listView4.Items[i].SubItems[4].Text);
				bool found = false;
				normeto.libs.CLRequest req = reqs[reqindex];
				for (int j = 0; j < listreqs.Count; j++)
				{
					if (WIScheckAddressAndAddItemsIfFound(listreqs[j], allreqids[j], req))
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					listreqs.Add(req);
					List<int> ilst = new List<int>();
					ilst.Add(req.reqid);
					allreqids.Add(ilst);
				}
			}
			StringBuilder completedreqs = new StringBuilder();
			for (int j = 0; j < listreqs.Count; j++)
			{
				try
				{
					normeto.libs.CLRequest req = listreqs[j];
					admin.createCLOrderLog(MedComp.CatalogTypes.wis, listreqs[j].xml);

					// The endpoint depends on the process-wide security protocol setting: one
					// address is used when TLS 1.2 is active, another otherwise.
					string address = NORMETOAdmin.currentSecurity == NORMETOAdmin.securityProtcol.TLS12
						? "https://ws2.wisvis.com/aws/crystal/order.php"
						: "https://12.11.215.33/aws/crystal/order.php";

					admin.createCLOrderLog(MedComp.CatalogTypes.wis, listreqs[j].xml);
					Logger.Write("url:" + address);
					string resp = Utilities.sendWebData(address, "POST", Utilities.getPostData(new[] { new[] { "order" }, new[] { listreqs[j].xml } }), "application/x-www-form-urlencoded; charset=UTF-8");
					Logger.Write("resp:" + resp);
					admin.createCLOrderLog(MedComp.CatalogTypes.wis, resp);

					// The reply is parsed as a wisvis Response. An exception while parsing or
					// sending is caught below, and that group stays in the batch.
					Response responses = NORMETOAdmin.Deserialize<Response>(resp);
					if (!string.Equals(responses.type, "Error"))
					{
						for (int i = 0; i < allreqids[j].Count; i++)
						{
							admin.createCLresp(allreqids[j][i], req.ordernum, "", "SUCCESS", resp, getLocationID(), CLProduct.ProductType.WIS);
							admin.updateCLBatch(allreqids[j][i], req.xml, CLProduct.ProductType.WIS);
							admin.removeFromCLBatch(allreqids[j][i], normeto.libs.CLProduct.ProductType.WIS);
						}
						new treeview(new[] { new[] { resp, "Response" }, new[] { listreqs[j].xml, "Request" } });
					}
					else
					{
						MessageBox.Show("FAILED " + responses.type);
						new treeview(new[] { new[] { req.xml, "Request" }, new[] { resp, "Errors" } });
					}
				}
				catch (Exception e)
				{
					MessageBox.Show("Error:" + e);
					continue;
				}
			}
			RefreshCL(null, null);
		}
        /// <summary>
        /// Sends each picked E-Dr request on its own, with no grouping. Each one is converted to
        /// JSON with the PO number from edrset ("0" when there are no settings) and the patient's
        /// first and last name (empty when no patient is found), then uploaded. Only responses that
        /// parse and report accepted remove the request from the batch. Every raw response, or
        /// "Missing..." for an empty one, is shown in a tree view labelled ORDER 1, ORDER 2 and so
        /// on.
        /// </summary>
        private void batchEDrOrders()
        {
            List<normeto.libs.CLRequest> listreqs = new List<normeto.libs.CLRequest>();
            for (int i = 0; i < listView4.Items.Count; i++)
            {
                int reqindex = int.Parse(listView4.Items[i].SubItems[4].Text);
				// A row whose stored index is past the end of reqs is left out rather than failing
				// the whole batch.
				if (reqs.Length <= reqindex)
				{
				}
				else
				{
					normeto.libs.CLRequest req = reqs[reqindex];
					listreqs.Add(req);
				}
            }
            List<string> jsonformats = new List<string>();
            for (int i = 0; i < listreqs.Count; i++)
            {
                try
                {
                    normeto.libs.edrBatch edr = NORMETOAdmin.Deserialize<normeto.libs.edrBatch>(listreqs[i].xml);
                    normeto.libs.EDRBatch ebatch = new EDRBatch();
                    ebatch.Items = new[] { edr };
                    string poNumber = edrset != null ? edrset.ponum : "0";

                    AuditLog_RecordAction.AddWrapper refTempWrapper = null;
                    Patient p = admin.getPatient(listreqs[i].acctid, out refTempWrapper);

                    string json = EDRBatch_static.ConvertXMLToJSON(ebatch,poNumber, p != null ? p.patient_first_name : "",p != null ? p.patient_last_name : "");
					admin.createCLOrderLog(MedComp.CatalogTypes.edr, "Req:" + json);
					string resp = EDRBatch_static.uploadAPI(json);
					admin.createCLOrderLog(MedComp.CatalogTypes.edr, "Resp:" + resp);

                    if (!string.IsNullOrEmpty(resp))
                    {
                        try
                        {
                            jsonformats.Add(resp);
                            EdrRespJSON eresp = Utilities.json2obj<EdrRespJSON>(resp);
                            if (eresp.isAccepted())
                            {
                                string orderNum = eresp.getOrderNum();
                                admin.createCLresp(listreqs[i].reqid, orderNum, "", "SUCCESS", resp, getLocationID(), CLProduct.ProductType.EDR);
                                admin.removeFromCLBatch(listreqs[i].reqid, CLProduct.ProductType.EDR);
                            }
                        }
                        catch (Exception)
                        {
							admin.createCLOrderLog(MedComp.CatalogTypes.edr, "Error:" + resp);
                        }
                    }
                    else
                        jsonformats.Add("Missing...");
                }
                catch (Exception)
                {
                    // Any failure before or during the upload skips only this request.
                    continue;
                }
            }
            if (jsonformats != null && jsonformats.Count > 0)
            {
                List<string[]> ids = new List<string[]>();
                int count = 1;
                foreach (string p in jsonformats)
                {
                    ids.Add(new[] { p, "ORDER " + count++ });
                }

                new treeview(ids.ToArray());
            }
            // The parameterless overload also resets listView3's headers before reloading.
            RefreshCL();
        }

		/// <summary>
		/// Moves the selected pending claims to the batch list. Each row's Tag holds its HCFA_data,
		/// which is appended to lv2 (created here on first use).
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			while (listView1.SelectedItems.Count > 0)
			{
				ListViewItem lvi = listView1.SelectedItems[0];
				listView1.Items.Remove(lvi);
				listView2.Items.Add(lvi);
				if (lv2 == null)
				{
					lv2 = new List<normeto.libs.HCFA_data>();
				}
				lv2.Add((normeto.libs.HCFA_data) lvi.Tag);
			}
		}

		/// <summary>
		/// Moves the selected batch rows back to pending and removes their HCFA_data from lv2 by
		/// Equals on the tagged object.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			while (listView2.SelectedItems.Count > 0)
			{
				ListViewItem lvi = listView2.SelectedItems[0];
				listView2.Items.Remove(lvi);
				listView1.Items.Add(lvi);
				for (int i = 0; i < lv2.Count; i++)
				{
					if (lv2[i].Equals((normeto.libs.HCFA_data) lvi.Tag))
					{
						lv2.RemoveAt(i);
					}
				}
			}
		}

		private void button4_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// When no default batch location is stored, asks for one. saveFLOC stores it and calls
		/// this handler again. Otherwise the batch is written straight to that path with no dialog.
		/// </summary>
		private void button5_Click(object sender, EventArgs e)
		{
			string val = IniSettings.GetIniValue<string>(IniSettings.Settings.DefaultBatchLoc);
			if (val == null || val.Equals(""))
			{
				admin_pu.find_admin_pu(admin, "Enter Default Location", "This is the File Location and Filename of saved Batch File.", false, saveFLOC, false);
			}
			else
			{
				currentType = runtypes.saveBatchToLoc;
				filename = val;
				run();
			}
		}

		/// <summary>
		/// Moves every pending claim to the batch list, appending each tagged HCFA_data to lv2.
		/// </summary>
		private void button6_Click(object sender, EventArgs e)
		{
			while (listView1.Items.Count > 0)
			{
				ListViewItem lvi = listView1.Items[0];
				listView1.Items.Remove(lvi);
				listView2.Items.Add(lvi);
				if (lv2 == null)
				{
					lv2 = new List<normeto.libs.HCFA_data>();
				}
				lv2.Add((normeto.libs.HCFA_data) lvi.Tag);
			}
		}

		/// <summary>
		/// Moves every batch row back to pending and drops its HCFA_data from lv2.
		/// </summary>
		private void button7_Click(object sender, EventArgs e)
		{
			while (listView2.Items.Count > 0)
			{
				ListViewItem lvi = listView2.Items[0];
				listView2.Items.Remove(lvi);
				listView1.Items.Add(lvi);
				for (int i = 0; i < lv2.Count; i++)
				{
					if (lv2[i].Equals((normeto.libs.HCFA_data) lvi.Tag))
					{
						lv2.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>
		/// Moves all listView3 requests into listView4 and records each row's index text (sub-item
		/// 4) in lv4.
		/// </summary>
		private void button8_Click(object sender, EventArgs e)
		{
			while (listView3.Items.Count > 0)
			{
				ListViewItem lvi = listView3.Items[0];
				listView3.Items.Remove(lvi);
				listView4.Items.Add(lvi);
				if (lv4 == null)
				{
					lv4 = new System.Collections.ArrayList();
				}
				lv4.Add(lvi.SubItems[4].Text);
			}
		}

		/// <summary>
		/// Same as button8_Click, but only for the selected listView3 rows.
		/// </summary>
		private void button9_Click(object sender, EventArgs e)
		{
			while (listView3.SelectedItems.Count > 0)
			{
				ListViewItem lvi = listView3.SelectedItems[0];
				listView3.Items.Remove(lvi);
				listView4.Items.Add(lvi);
				if (lv4 == null)
				{
					lv4 = new System.Collections.ArrayList();
				}
				lv4.Add(lvi.SubItems[4].Text);
			}
		}

		/// <summary>
		/// Both null counts as the same destination; only one null, or a null ADDRESS, does not.
		/// Address lines, city, postal code and state must match, with null treated as empty.
		/// Addressee is not compared. Any exception returns false.
		/// </summary>
		private bool CheckAddr(DELIVERY d, DELIVERY d2)
		{
			try
			{
				if (d != null || d2 != null)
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
					if (!CheckStrEqual(d.ADDRESS.AddressLine1, d2.ADDRESS.AddressLine1))
					{
						return false;
					}
					if (!CheckStrEqual(d.ADDRESS.AddressLine2, d2.ADDRESS.AddressLine2))
					{
						return false;
					}
					if (!CheckStrEqual(d.ADDRESS.City, d2.ADDRESS.City))
					{
						return false;
					}
					if (!CheckStrEqual(d.ADDRESS.PostalCode, d2.ADDRESS.PostalCode))
					{
						return false;
					}
					if (!CheckStrEqual(d.ADDRESS.StateCode, d2.ADDRESS.StateCode))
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
		/// Same rules as the DELIVERY overload, but the addressee is compared too. There is no
		/// separate inner address object to null-check.
		/// </summary>
		private bool CheckAddr(RequestOrderShippingAddress d, RequestOrderShippingAddress d2)
		{
			try
			{
				if (d != null || d2 != null)
				{
					if (d == null)
					{
						return false;
					}
					if (d2 == null)
					{
						return false;
					}
					if (!CheckStrEqual(d.Addressee, d2.Addressee))
					{
						return false;
					}
					if (!CheckStrEqual(d.AddressLine1, d2.AddressLine1))
					{
						return false;
					}
					if (!CheckStrEqual(d.AddressLine2, d2.AddressLine2))
					{
						return false;
					}
					if (!CheckStrEqual(d.City, d2.City))
					{
						return false;
					}
					if (!CheckStrEqual(d.State, d2.State))
					{
						return false;
					}
					if (!CheckStrEqual(d.Zip, d2.Zip))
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
		/// When both shipments have DTP "N", they match without comparing anything else. For
		/// example, two such orders with different cities still merge. Otherwise the ship method
		/// and address fields must match; ZIP is compared with != instead of CheckStrEqual.
		/// </summary>
		private bool CheckAddr(MESSAGEORDERSHIPPING d, MESSAGEORDERSHIPPING d2)
		{
			try
			{
				if (d != null || d2 != null)
				{
					if (d == null)
					{
						return false;
					}
					if (d2 == null)
					{
						return false;
					}
					if (d.DTP == "N" && d2.DTP == "N")
					{
						return true;
					}
					if (!CheckStrEqual(d.SHIP_METH, d2.SHIP_METH))
					{
						return false;
					}
					if (!CheckStrEqual(d.ADDRESS.ADDR_LINE1, d2.ADDRESS.ADDR_LINE1))
					{
						return false;
					}
					if (!CheckStrEqual(d.ADDRESS.ADDR_LINE2, d2.ADDRESS.ADDR_LINE2))
					{
						return false;
					}
					if (!CheckStrEqual(d.ADDRESS.CITY, d2.ADDRESS.CITY))
					{
						return false;
					}
					if (!CheckStrEqual(d.ADDRESS.STATE, d2.ADDRESS.STATE))
					{
						return false;
					}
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
        /// Deserializes both requests and, when their shipping matches, appends the new request's
        /// line items after the group's. LINE_NO is renumbered 1..n across the combined list: two
        /// existing lines plus three new ones become 1 to 5. The cast to sbyte wraps above 127. The
        /// merged message is written back into listr.xml, which is the same object held in reqs
        /// until the next refresh.
        /// </summary>
        private bool OGPcheckAddressAndAddItemsIfFound(normeto.libs.CLRequest listr,List<int> reqids, normeto.libs.CLRequest req)
        {
            normeto.libs.OGPMESSAGE listomsg = NORMETOAdmin.Deserialize<normeto.libs.OGPMESSAGE>(req.xml);
            int reqid = req.reqid;
            normeto.libs.OGPMESSAGE temp = NORMETOAdmin.Deserialize<normeto.libs.OGPMESSAGE>(listr.xml);
            //check same ship informatino exactly
            if (CheckAddr(temp.ORDER.SHIPPING, listomsg.ORDER.SHIPPING ))
            {
                // combine orders!
                List<normeto.libs.OGPITEM> litems = new List<normeto.libs.OGPITEM>();
                if (temp.ORDER.LINE_ITEMS != null)
                {
                    for (int i = 0; i < temp.ORDER.LINE_ITEMS.Length; i++)
                    {
                        temp.ORDER.LINE_ITEMS[i].LINE_NO = (sbyte) (litems.Count + 1);
                        litems.Add(temp.ORDER.LINE_ITEMS[i]);
                    }
                }
                if (listomsg.ORDER.LINE_ITEMS != null)
                {
                    for (int i = 0; i < listomsg.ORDER.LINE_ITEMS.Length; i++)
                    {
                        listomsg.ORDER.LINE_ITEMS[i].LINE_NO = (sbyte) (litems.Count+1);
                        litems.Add(listomsg.ORDER.LINE_ITEMS[i]);
                    }
                }
                temp.ORDER.LINE_ITEMS = litems.ToArray();
                listr.xml = NORMETOAdmin.Serialize<normeto.libs.OGPMESSAGE>(temp);
                reqids.Add(reqid);
                return true;
            }
            return false;
        }
		/// <summary>
		/// Only Order[0] of each request is compared and merged. The addresses must match and the
		/// shipping methods must be equal. Items are appended without renumbering, and the result
		/// replaces listr.xml.
		/// </summary>
		private bool WIScheckAddressAndAddItemsIfFound(normeto.libs.CLRequest listr,List<int> reqids, normeto.libs.CLRequest req)
		{
			Request wis = NORMETOAdmin.Deserialize<Request>(req.xml);
			int reqid = req.reqid;
			Request temp = NORMETOAdmin.Deserialize<Request>(listr.xml);
			//check same ship informatino exactly
			if (CheckAddr(temp.Order[0].Shipping.Address, wis.Order[0].Shipping.Address) && temp.Order[0].Shipping.Method == wis.Order[0].Shipping.Method)
			{
				// combine orders!
				List<RequestOrderItem> litems = new List<RequestOrderItem>();
				if (temp.Order[0].Items != null)
					litems.AddRange(temp.Order[0].Items);

				if (wis.Order[0].Items != null)
					litems.AddRange(wis.Order[0].Items);

				temp.Order[0].Items = litems.ToArray();
				listr.xml = NORMETOAdmin.Serialize<Request>(temp);
				reqids.Add(reqid);
				return true;
			}
			return false;
		}

        /// <summary>
        /// Merges soft-lens items when the ShipTo addresses match and the shipping methods are
        /// equal, then writes the combined request back into listr.xml.
        /// </summary>
        private bool DIVcheckAddressAndAddItemsIfFound(normeto.libs.CLRequest listr, List<int> reqids, normeto.libs.CLRequest req)
        {
			CreateOrderRequest divdodt = NORMETOAdmin.Deserialize<CreateOrderRequest>(req.xml);
			int reqid = req.reqid;
			CreateOrderRequest temp = NORMETOAdmin.Deserialize<CreateOrderRequest>(listr.xml);
			if (CheckAddr(temp.SoftLensOrder.ShipTo, divdodt.SoftLensOrder.ShipTo) && temp.SoftLensOrder.ShippingMethod == divdodt.SoftLensOrder.ShippingMethod)
			{
				// combine orders!
				List<SoftLensOrderItem> litems = new List<SoftLensOrderItem>();
				if (temp.SoftLensOrder.SoftLensOrderItems != null)
					litems.AddRange(temp.SoftLensOrder.SoftLensOrderItems);

				if (divdodt.SoftLensOrder.SoftLensOrderItems != null)
					litems.AddRange(divdodt.SoftLensOrder.SoftLensOrderItems);

				temp.SoftLensOrder.SoftLensOrderItems = litems.ToArray();
				listr.xml = NORMETOAdmin.Serialize<CreateOrderRequest>(temp);
				reqids.Add(reqid);
				return true;
			}
			return false;
        }

        /// <summary>
        /// Both null matches and exactly one null does not. Addressee and all address fields must
        /// then be equal, with null treated as empty.
        /// </summary>
        private bool CheckAddr(edrBatchOrderPackageShipTo st1, edrBatchOrderPackageShipTo st2)
        {
            if (st1 == null && st2 == null)
                return true;
            if (st1 == null || st2 == null)
                return false;
            if (!CheckStrEqual(st1.addressLine1, st2.addressLine1))
                return false;
            if (!CheckStrEqual(st1.addressLine2, st2.addressLine2))
                return false;
            if (!CheckStrEqual(st1.city, st2.city))
                return false;
            if (!CheckStrEqual(st1.addressee, st2.addressee))
                return false;
            if (!CheckStrEqual(st1.stateCode, st2.stateCode))
                return false;
            if (!CheckStrEqual(st1.postalCode, st2.postalCode))
                return false;
            return true;
        }
        
		/// <summary>
		/// A null first argument matches only a null second one. Otherwise name, both address
		/// lines, city, zip and state must be equal, with null treated as empty.
		/// </summary>
		private bool CheckAddr(ShipTo st1, ShipTo st2)
		{
            if (st1 == null)
                return st2 == null;// change pass only if both are null
            if (st2 == null)
                return false;
			if (!CheckStrEqual(st1.Name, st2.Name))
				return false;
			if (!CheckStrEqual(st1.Addr1, st2.Addr1))
				return false;
			if (!CheckStrEqual(st1.Addr2, st2.Addr2))
				return false;
			if (!CheckStrEqual(st1.City, st2.City))
				return false;
			if (!CheckStrEqual(st1.Zip, st2.Zip))
				return false;
			if (!CheckStrEqual(st1.State, st2.State))
				return false;
			return true;
		}

		/// <summary>
		/// Works on the in-memory PURCHASE objects, so the merged lines go straight into the
		/// group's purchase and need no reserialization; batchABBOrders serializes each group when
		/// sending. Delivery, requested shipping method and CustomerIDShipTo must all match.
		/// </summary>
		private bool checkAddressAndAddItemsIfFound(ABBPORTAL list,List<int> reqids, ABBPORTAL temp, int reqid)
		{
            PURCHASE portal = (PURCHASE)list.Item; 
            PURCHASE tempportal = (PURCHASE)temp.Item;

            //check same ship informatino exactly
            if (CheckAddr(portal.DELIVERY, tempportal.DELIVERY) && portal.RequestedShippingMethod == tempportal.RequestedShippingMethod
				&& portal.CustomerIDShipTo == tempportal.CustomerIDShipTo
				)
			{
				//combine orders!
				List<PURCHASEOrderLine> litems = new List<PURCHASEOrderLine>();
				if (portal.OrderLine != null)
				{
					for (int i = 0; i < portal.OrderLine.Length; i++)
					{
						litems.Add(portal.OrderLine[i]);
					}
				}
				if (tempportal.OrderLine != null)
				{
					for (int i = 0; i < tempportal.OrderLine.Length; i++)
					{
						litems.Add(tempportal.OrderLine[i]);
					}
				}
				portal.OrderLine = litems.ToArray();
				reqids.Add(reqid);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Null is treated as empty, then ordinary case-sensitive equality is used. For example,
		/// null and "" are equal, but "Main" and "MAIN" are not.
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
		/// Clears reqs, rebuilds the checked vendor's settings when they belong to another
		/// location, and reloads the CL lists for the new location.
		/// </summary>
		private void cmbLocation_SelectedIndexChanged(object sender, EventArgs e)
		{
			int locid = getLocationID();

			reqs = null;

			if (radioABB.Checked)
			{
				if (abbset == null || !(abbset.locid == locid))
					abbset = new CLOrderSettings(admin.getINIData(NORMETOAdmin.INI_FID_Types.ABBConciseSettings), locid);
			}
            else if (radioOGP.Checked)
            {
                if (ogpset == null || !(ogpset.locid == locid))
                    ogpset = new CLOrderSettings(admin.getINIData(NORMETOAdmin.INI_FID_Types.OGPSettings), locid);
            }
            else if (useWIS.Checked)
            {
                if (wisset == null || !(wisset.locid == locid))
                    wisset = new CLOrderSettings(admin.getINIData(NORMETOAdmin.INI_FID_Types.WISSettings), locid);
            }
            else if (radioEdr.Checked)
            {
                if (edrset == null || !(edrset.locid == locid))
                    edrset = new CLOrderSettings(admin.getINIData(NORMETOAdmin.INI_FID_Types.EDrSettings), locid);
            }
            else if (radioCLX.Checked)
            {
                if (clxset == null || !(clxset.locid == locid))
                    clxset = new CLOrderSettings(admin.getINIData(NORMETOAdmin.INI_FID_Types.ClxSettings), locid);
            }

			RefreshCL(null, null);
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
		/// Builds a listView3 row with date, ship-to, patient, items and the reqs index as sub-item
		/// 4. listView3 has four columns, so the index is stored but not shown. Account ids of 1 or
		/// less are shown as STOCK; real patient names are looked up and audit-logged as viewed.
		/// </summary>
		private ListViewItem getCLListViewItem(int i)
		{
			string[] items = new[] {NORMETOAdmin.displayDate(reqs[i].day), reqs[i].getShipToString(),"","",i.ToString()};

			if (reqs[i].acctid > 1)
			{
				AuditLog_RecordAction.AddWrapper refTempWrapper = null;
				items[2] = admin.getPatientName(reqs[i].acctid, out refTempWrapper);
				AuditLog_RecordAction.convertAndAdd2(refTempWrapper, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
			}
			else items[2] = "STOCK";

			items[3] = reqs[i].getItemsStr();

			return new ListViewItem(items);
		}

		/// <summary>
		/// Linear search by insurance id. A missing id yields a label such as "Unknown (42)"
		/// instead of failing.
		/// </summary>
		public virtual string getInsName(int insid)
		{
			for (int i = 0; i < ins.Length; i++)
			{
				if (insid == ins[i].insid)
				{
					return ins[i].Abbreviation;
				}
			}
			return "Unknown (" + insid + ")";
		}

		/// <summary>
		/// Returns location 1 when the practice is single-location or nothing is selected in the
		/// combo box.
		/// </summary>
		private int getLocationID()
		{
			if ((!admin.multiLocation) || (cmbLocation.SelectedIndex == -1))
			{
				return 1;
			}
			return ((NORMETOLocation) cmbLocation.SelectedItem).locid;
		}

		/// <summary>
		/// Creates and lays out the controls and wires their events. apexFiles raises
		/// button14_Click, button14 raises button14_Click_1, and buttonZirmed raises
		/// buttonZimed_Click. Several columns in listView2 and listView4 start with zero width, so
		/// that data is present but not visible.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (adminPage_ec));
			this.D = new System.Windows.Forms.RichTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.button5 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.btnHlink = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.button8 = new System.Windows.Forms.Button();
			this.button9 = new System.Windows.Forms.Button();
			this.button10 = new System.Windows.Forms.Button();
			this.button11 = new System.Windows.Forms.Button();
			this.button12 = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.radioCLX = new System.Windows.Forms.RadioButton();
			this.radioEdr = new System.Windows.Forms.RadioButton();
			this.useWIS = new System.Windows.Forms.RadioButton();
			this.radioOGP = new System.Windows.Forms.RadioButton();
			this.cmbLocation = new System.Windows.Forms.ComboBox();
			this.radioABB = new System.Windows.Forms.RadioButton();
			this.label53 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.apexButt = new System.Windows.Forms.Button();
			this.apexFiles = new System.Windows.Forms.Button();
			this.loadCMS = new System.Windows.Forms.RadioButton();
			this.loadInv = new System.Windows.Forms.RadioButton();
			this.buttonZirmed = new System.Windows.Forms.Button();
			this.listView4 = new normeto.libs.NORMETOListView();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.listView3 = new normeto.libs.NORMETOListView();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.listView2 = new normeto.libs.NORMETOListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.listView1 = new normeto.libs.NORMETOListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.button14 = new System.Windows.Forms.Button();
			this.clearingHouseNameTB = new normeto.libs.NORMETOTextBox();
			this.clearingHouseNameLbl = new System.Windows.Forms.Label();
			this.btnTrizetto = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.button15 = new System.Windows.Forms.Button();
			this.clearingHourURL = new normeto.libs.NORMETOTextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// D
			// 
			this.D.Location = new System.Drawing.Point(0, 0);
			this.D.Name = "D";
			this.D.Size = new System.Drawing.Size(100, 96);
			this.D.TabIndex = 0;
			this.D.Text = "";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (0)))), ((int) (((byte) (192)))));
			this.label3.Location = new System.Drawing.Point(7, 12);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(129, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Electronic Claims";
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.Color.Navy;
			this.button2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button2.ForeColor = System.Drawing.Color.White;
			this.button2.Location = new System.Drawing.Point(553, 99);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(35, 23);
			this.button2.TabIndex = 8;
			this.button2.Text = ">";
			this.button2.UseVisualStyleBackColor = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.Navy;
			this.button1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(480, 285);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(160, 23);
			this.button1.TabIndex = 5;
			this.button1.Text = "Save Batch to File";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button3
			// 
			this.button3.BackColor = System.Drawing.Color.Navy;
			this.button3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button3.ForeColor = System.Drawing.Color.White;
			this.button3.Location = new System.Drawing.Point(553, 189);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(35, 23);
			this.button3.TabIndex = 10;
			this.button3.Text = "<";
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(712, 285);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(104, 23);
			this.button4.TabIndex = 11;
			this.button4.Text = "VisionWeb";
			this.button4.Visible = false;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.label1.ForeColor = System.Drawing.Color.Navy;
			this.label1.Location = new System.Drawing.Point(3, 285);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(210, 15);
			this.label1.TabIndex = 12;
			this.label1.Text = "* Double click to view / modify a claim";
			// 
			// button5
			// 
			this.button5.BackColor = System.Drawing.Color.Navy;
			this.button5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button5.ForeColor = System.Drawing.Color.White;
			this.button5.Location = new System.Drawing.Point(694, 285);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(160, 23);
			this.button5.TabIndex = 17;
			this.button5.Text = "Save to Location";
			this.button5.UseVisualStyleBackColor = false;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button6
			// 
			this.button6.BackColor = System.Drawing.Color.Navy;
			this.button6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button6.ForeColor = System.Drawing.Color.White;
			this.button6.Location = new System.Drawing.Point(553, 128);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(35, 23);
			this.button6.TabIndex = 19;
			this.button6.Text = ">>";
			this.button6.UseVisualStyleBackColor = false;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// button7
			// 
			this.button7.BackColor = System.Drawing.Color.Navy;
			this.button7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button7.ForeColor = System.Drawing.Color.White;
			this.button7.Location = new System.Drawing.Point(553, 218);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(35, 23);
			this.button7.TabIndex = 20;
			this.button7.Text = "<<";
			this.button7.UseVisualStyleBackColor = false;
			this.button7.Click += new System.EventHandler(this.button7_Click);
			// 
			// btnHlink
			// 
			this.btnHlink.BackColor = System.Drawing.Color.Navy;
			this.btnHlink.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.btnHlink.ForeColor = System.Drawing.Color.White;
			this.btnHlink.Location = new System.Drawing.Point(6, 315);
			this.btnHlink.Name = "btnHlink";
			this.btnHlink.Size = new System.Drawing.Size(124, 41);
			this.btnHlink.TabIndex = 19;
			this.btnHlink.Text = "Manage Canadian Claims";
			this.btnHlink.UseVisualStyleBackColor = false;
			this.btnHlink.Visible = false;
			this.btnHlink.Click += new System.EventHandler(this.btnHlink_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (0)))), ((int) (((byte) (192)))));
			this.label2.Location = new System.Drawing.Point(7, 366);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(89, 16);
			this.label2.TabIndex = 21;
			this.label2.Text = "CL ORDERS";
			// 
			// button8
			// 
			this.button8.BackColor = System.Drawing.Color.Navy;
			this.button8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button8.ForeColor = System.Drawing.Color.White;
			this.button8.Location = new System.Drawing.Point(574, 446);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(40, 23);
			this.button8.TabIndex = 23;
			this.button8.Text = ">>";
			this.button8.UseVisualStyleBackColor = false;
			this.button8.Click += new System.EventHandler(this.button8_Click);
			// 
			// button9
			// 
			this.button9.BackColor = System.Drawing.Color.Navy;
			this.button9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button9.ForeColor = System.Drawing.Color.White;
			this.button9.Location = new System.Drawing.Point(574, 417);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size(40, 23);
			this.button9.TabIndex = 22;
			this.button9.Text = ">";
			this.button9.UseVisualStyleBackColor = false;
			this.button9.Click += new System.EventHandler(this.button9_Click);
			// 
			// button10
			// 
			this.button10.BackColor = System.Drawing.Color.Navy;
			this.button10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button10.ForeColor = System.Drawing.Color.White;
			this.button10.Location = new System.Drawing.Point(574, 516);
			this.button10.Name = "button10";
			this.button10.Size = new System.Drawing.Size(40, 23);
			this.button10.TabIndex = 25;
			this.button10.Text = "<<";
			this.button10.UseVisualStyleBackColor = false;
			this.button10.Click += new System.EventHandler(this.button10_Click);
			// 
			// button11
			// 
			this.button11.BackColor = System.Drawing.Color.Navy;
			this.button11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button11.ForeColor = System.Drawing.Color.White;
			this.button11.Location = new System.Drawing.Point(574, 487);
			this.button11.Name = "button11";
			this.button11.Size = new System.Drawing.Size(40, 23);
			this.button11.TabIndex = 24;
			this.button11.Text = "<";
			this.button11.UseVisualStyleBackColor = false;
			this.button11.Click += new System.EventHandler(this.button11_Click);
			// 
			// button12
			// 
			this.button12.BackColor = System.Drawing.Color.Navy;
			this.button12.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button12.ForeColor = System.Drawing.Color.White;
			this.button12.Location = new System.Drawing.Point(630, 590);
			this.button12.Name = "button12";
			this.button12.Size = new System.Drawing.Size(112, 23);
			this.button12.TabIndex = 27;
			this.button12.Text = "Batch CL Order";
			this.button12.UseVisualStyleBackColor = false;
			this.button12.Click += new System.EventHandler(this.button12_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.radioCLX);
			this.panel1.Controls.Add(this.radioEdr);
			this.panel1.Controls.Add(this.useWIS);
			this.panel1.Controls.Add(this.radioOGP);
			this.panel1.Controls.Add(this.cmbLocation);
			this.panel1.Controls.Add(this.radioABB);
			this.panel1.Controls.Add(this.label53);
			this.panel1.ForeColor = System.Drawing.Color.Navy;
			this.panel1.Location = new System.Drawing.Point(96, 363);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(690, 25);
			this.panel1.TabIndex = 28;
			// 
			// radioCLX
			// 
			this.radioCLX.AutoSize = true;
			this.radioCLX.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.radioCLX.Location = new System.Drawing.Point(350, 2);
			this.radioCLX.Name = "radioCLX";
			this.radioCLX.Size = new System.Drawing.Size(49, 20);
			this.radioCLX.TabIndex = 413;
			this.radioCLX.Text = "CLX";
			this.radioCLX.UseVisualStyleBackColor = true;
			this.radioCLX.CheckedChanged += new System.EventHandler(this.radioCLX_CheckedChanged);
			// 
			// radioEdr
			// 
			this.radioEdr.AutoSize = true;
			this.radioEdr.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.radioEdr.Location = new System.Drawing.Point(294, 2);
			this.radioEdr.Name = "radioEdr";
			this.radioEdr.Size = new System.Drawing.Size(52, 20);
			this.radioEdr.TabIndex = 412;
			this.radioEdr.Text = "E-Dr";
			this.radioEdr.UseVisualStyleBackColor = true;
			this.radioEdr.CheckedChanged += new System.EventHandler(this.divEdr_CheckedChanged);
			// 
			// useWIS
			// 
			this.useWIS.AutoSize = true;
			this.useWIS.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.useWIS.Location = new System.Drawing.Point(101, 3);
			this.useWIS.Name = "useWIS";
			this.useWIS.Size = new System.Drawing.Size(56, 20);
			this.useWIS.TabIndex = 171;
			this.useWIS.Text = "WVA";
			this.useWIS.UseVisualStyleBackColor = true;
			this.useWIS.Visible = false;
			this.useWIS.CheckedChanged += new System.EventHandler(this.useWIS_CheckedChanged);
			// 
			// radioOGP
			// 
			this.radioOGP.AutoSize = true;
			this.radioOGP.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.radioOGP.Location = new System.Drawing.Point(159, 2);
			this.radioOGP.Name = "radioOGP";
			this.radioOGP.Size = new System.Drawing.Size(65, 20);
			this.radioOGP.TabIndex = 2;
			this.radioOGP.Text = "OOGP";
			this.radioOGP.UseVisualStyleBackColor = true;
			this.radioOGP.CheckedChanged += new System.EventHandler(this.radioOGP_CheckedChanged);
			// 
			// cmbLocation
			// 
			this.cmbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLocation.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.cmbLocation.Location = new System.Drawing.Point(474, 1);
			this.cmbLocation.Name = "cmbLocation";
			this.cmbLocation.Size = new System.Drawing.Size(216, 24);
			this.cmbLocation.TabIndex = 170;
			this.cmbLocation.Visible = false;
			this.cmbLocation.SelectedIndexChanged += new System.EventHandler(this.cmbLocation_SelectedIndexChanged);
			// 
			// radioABB
			// 
			this.radioABB.AutoSize = true;
			this.radioABB.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.radioABB.Location = new System.Drawing.Point(3, 2);
			this.radioABB.Name = "radioABB";
			this.radioABB.Size = new System.Drawing.Size(98, 20);
			this.radioABB.TabIndex = 0;
			this.radioABB.Text = "ABB Optical";
			this.radioABB.UseVisualStyleBackColor = true;
			this.radioABB.CheckedChanged += new System.EventHandler(this.radioABB_CheckedChanged);
			// 
			// label53
			// 
			this.label53.AutoSize = true;
			this.label53.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.label53.Location = new System.Drawing.Point(407, 4);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(61, 16);
			this.label53.TabIndex = 171;
			this.label53.Text = "Location:";
			this.label53.Visible = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(60, 33);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(221, 16);
			this.label4.TabIndex = 172;
			this.label4.Text = "Pending Claims To Be Batched";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(550, 33);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(209, 16);
			this.label5.TabIndex = 173;
			this.label5.Text = "Claims To Be Saved To Batch";
			// 
			// apexButt
			// 
			this.apexButt.BackColor = System.Drawing.Color.Navy;
			this.apexButt.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.apexButt.ForeColor = System.Drawing.Color.White;
			this.apexButt.Location = new System.Drawing.Point(480, 310);
			this.apexButt.Name = "apexButt";
			this.apexButt.Size = new System.Drawing.Size(160, 23);
			this.apexButt.TabIndex = 174;
			this.apexButt.Text = "Upload To Apex";
			this.apexButt.UseVisualStyleBackColor = false;
			this.apexButt.Visible = false;
			this.apexButt.Click += new System.EventHandler(this.apexButt_Click);
			// 
			// apexFiles
			// 
			this.apexFiles.BackColor = System.Drawing.Color.Navy;
			this.apexFiles.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.apexFiles.ForeColor = System.Drawing.Color.White;
			this.apexFiles.Location = new System.Drawing.Point(694, 310);
			this.apexFiles.Name = "apexFiles";
			this.apexFiles.Size = new System.Drawing.Size(160, 23);
			this.apexFiles.TabIndex = 175;
			this.apexFiles.Text = "Get Unview Files";
			this.apexFiles.UseVisualStyleBackColor = false;
			this.apexFiles.Visible = false;
			this.apexFiles.Click += new System.EventHandler(this.button14_Click);
			// 
			// loadCMS
			// 
			this.loadCMS.AutoSize = true;
			this.loadCMS.Checked = true;
			this.loadCMS.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.loadCMS.ForeColor = System.Drawing.Color.Navy;
			this.loadCMS.Location = new System.Drawing.Point(219, 282);
			this.loadCMS.Name = "loadCMS";
			this.loadCMS.Size = new System.Drawing.Size(89, 20);
			this.loadCMS.TabIndex = 176;
			this.loadCMS.TabStop = true;
			this.loadCMS.Text = "CMS Form";
			this.loadCMS.UseVisualStyleBackColor = true;
			// 
			// loadInv
			// 
			this.loadInv.AutoSize = true;
			this.loadInv.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.loadInv.ForeColor = System.Drawing.Color.Navy;
			this.loadInv.Location = new System.Drawing.Point(320, 282);
			this.loadInv.Name = "loadInv";
			this.loadInv.Size = new System.Drawing.Size(65, 20);
			this.loadInv.TabIndex = 177;
			this.loadInv.Text = "Invoice";
			this.loadInv.UseVisualStyleBackColor = true;
			// 
			// buttonZirmed
			// 
			this.buttonZirmed.BackColor = System.Drawing.Color.Navy;
			this.buttonZirmed.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.buttonZirmed.ForeColor = System.Drawing.Color.White;
			this.buttonZirmed.Location = new System.Drawing.Point(480, 310);
			this.buttonZirmed.Name = "buttonZirmed";
			this.buttonZirmed.Size = new System.Drawing.Size(160, 23);
			this.buttonZirmed.TabIndex = 178;
			this.buttonZirmed.Text = "Upload Waystar";
			this.buttonZirmed.UseVisualStyleBackColor = false;
			this.buttonZirmed.Visible = false;
			this.buttonZirmed.Click += new System.EventHandler(this.buttonZimed_Click);
			// 
			// listView4
			// 
			this.listView4.BackColor = System.Drawing.Color.LightSteelBlue;
			this.listView4.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16});
			this.listView4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.listView4.FullRowSelect = true;
			this.listView4.GridLines = true;
			this.listView4.HideSelection = false;
			this.listView4.Location = new System.Drawing.Point(630, 394);
			this.listView4.Name = "listView4";
			this.listView4.Size = new System.Drawing.Size(244, 190);
			this.listView4.TabIndex = 26;
			this.listView4.UseCompatibleStateImageBehavior = false;
			this.listView4.View = System.Windows.Forms.View.Details;
			this.listView4.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "Date";
			this.columnHeader13.Width = 79;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "Ship To";
			this.columnHeader14.Width = 0;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "Patient";
			this.columnHeader15.Width = 140;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "Items";
			this.columnHeader16.Width = 0;
			// 
			// listView3
			// 
			this.listView3.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader11,
            this.columnHeader12});
			this.listView3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.listView3.FullRowSelect = true;
			this.listView3.GridLines = true;
			this.listView3.HideSelection = false;
			this.listView3.Location = new System.Drawing.Point(6, 394);
			this.listView3.Name = "listView3";
			this.listView3.Size = new System.Drawing.Size(562, 190);
			this.listView3.TabIndex = 18;
			this.listView3.UseCompatibleStateImageBehavior = false;
			this.listView3.View = System.Windows.Forms.View.Details;
			this.listView3.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			this.listView3.DoubleClick += new System.EventHandler(this.listView3_DoubleClick);
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Date";
			this.columnHeader7.Width = 110;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Ship To";
			this.columnHeader8.Width = 111;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "Patient";
			this.columnHeader11.Width = 112;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "Items";
			this.columnHeader12.Width = 205;
			// 
			// listView2
			// 
			this.listView2.BackColor = System.Drawing.Color.LightSteelBlue;
			this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader10,
            this.columnHeader18,
            this.columnHeader24,
            this.columnHeader25,
            this.columnHeader20});
			this.listView2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.listView2.FullRowSelect = true;
			this.listView2.GridLines = true;
			this.listView2.HideSelection = false;
			this.listView2.Location = new System.Drawing.Point(597, 50);
			this.listView2.Name = "listView2";
			this.listView2.Size = new System.Drawing.Size(286, 232);
			this.listView2.TabIndex = 9;
			this.listView2.UseCompatibleStateImageBehavior = false;
			this.listView2.View = System.Windows.Forms.View.Details;
			this.listView2.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Ins Abbrev";
			this.columnHeader4.Width = 0;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Invoice";
			this.columnHeader5.Width = 72;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Updated Date";
			this.columnHeader6.Width = 0;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "Patient";
			this.columnHeader10.Width = 98;
			// 
			// columnHeader18
			// 
			this.columnHeader18.Text = "Loc";
			this.columnHeader18.Width = 27;
			// 
			// columnHeader24
			// 
			this.columnHeader24.Text = "DOS";
			this.columnHeader24.Width = 0;
			// 
			// columnHeader25
			// 
			this.columnHeader25.Text = "Total";
			this.columnHeader25.Width = 0;
			// 
			// columnHeader20
			// 
			this.columnHeader20.Text = "Notes";
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader9,
            this.columnHeader17,
            this.columnHeader22,
            this.columnHeader23,
            this.columnHeader19,
            this.columnHeader21});
			this.listView1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(1, 50);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(546, 232);
			this.listView1.TabIndex = 6;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Ins Abbrev";
			this.columnHeader1.Width = 45;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Invoice";
			this.columnHeader2.Width = 72;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Updated Date";
			this.columnHeader3.Width = 98;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "Patient";
			this.columnHeader9.Width = 85;
			// 
			// columnHeader17
			// 
			this.columnHeader17.Text = "Loc";
			this.columnHeader17.Width = 28;
			// 
			// columnHeader22
			// 
			this.columnHeader22.Text = "DOS";
			// 
			// columnHeader23
			// 
			this.columnHeader23.Text = "Total";
			this.columnHeader23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// columnHeader19
			// 
			this.columnHeader19.Text = "Notes";
			this.columnHeader19.Width = 188;
			// 
			// columnHeader21
			// 
			this.columnHeader21.Text = "Claim Status";
			this.columnHeader21.Width = 0;
			// 
			// button14
			// 
			this.button14.BackColor = System.Drawing.Color.Navy;
			this.button14.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.button14.ForeColor = System.Drawing.Color.White;
			this.button14.Location = new System.Drawing.Point(219, 301);
			this.button14.Name = "button14";
			this.button14.Size = new System.Drawing.Size(160, 23);
			this.button14.TabIndex = 179;
			this.button14.Text = "Remove From Batch";
			this.button14.UseVisualStyleBackColor = false;
			this.button14.Click += new System.EventHandler(this.button14_Click_1);
			// 
			// clearingHouseNameTB
			// 
			this.clearingHouseNameTB.Location = new System.Drawing.Point(143, 4);
			this.clearingHouseNameTB.Name = "clearingHouseNameTB";
			this.clearingHouseNameTB.Size = new System.Drawing.Size(146, 23);
			this.clearingHouseNameTB.TabIndex = 180;
			this.clearingHouseNameTB.TextChanged += new System.EventHandler(this.clearingHouseNameTB_TextChanged);
			// 
			// clearingHouseNameLbl
			// 
			this.clearingHouseNameLbl.AutoSize = true;
			this.clearingHouseNameLbl.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.clearingHouseNameLbl.ForeColor = System.Drawing.Color.Navy;
			this.clearingHouseNameLbl.Location = new System.Drawing.Point(3, 8);
			this.clearingHouseNameLbl.Name = "clearingHouseNameLbl";
			this.clearingHouseNameLbl.Size = new System.Drawing.Size(134, 15);
			this.clearingHouseNameLbl.TabIndex = 181;
			this.clearingHouseNameLbl.Text = "Clearing House Name:";
			// 
			// btnTrizetto
			// 
			this.btnTrizetto.BackColor = System.Drawing.Color.Navy;
			this.btnTrizetto.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.btnTrizetto.ForeColor = System.Drawing.Color.White;
			this.btnTrizetto.Location = new System.Drawing.Point(480, 310);
			this.btnTrizetto.Name = "btnTrizetto";
			this.btnTrizetto.Size = new System.Drawing.Size(208, 23);
			this.btnTrizetto.TabIndex = 182;
			this.btnTrizetto.Text = "Upload Trizetto/GatewayEDI";
			this.btnTrizetto.UseVisualStyleBackColor = false;
			this.btnTrizetto.Visible = false;
			this.btnTrizetto.Click += new System.EventHandler(this.btnTrizetto_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(725, 342);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(116, 16);
			this.linkLabel1.TabIndex = 183;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Clearing House";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// button15
			// 
			this.button15.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("button15.BackgroundImage")));
			this.button15.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.button15.Location = new System.Drawing.Point(847, 342);
			this.button15.Name = "button15";
			this.button15.Size = new System.Drawing.Size(27, 19);
			this.button15.TabIndex = 184;
			this.button15.UseVisualStyleBackColor = true;
			this.button15.Click += new System.EventHandler(this.button15_Click);
			// 
			// clearingHourURL
			// 
			this.clearingHourURL.Location = new System.Drawing.Point(426, 3);
			this.clearingHourURL.Name = "clearingHourURL";
			this.clearingHourURL.Size = new System.Drawing.Size(190, 23);
			this.clearingHourURL.TabIndex = 185;
			this.clearingHourURL.Text = "http://";
			this.clearingHourURL.TextChanged += new System.EventHandler(this.clearingHourURL_TextChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.clearingHourURL);
			this.panel2.Controls.Add(this.clearingHouseNameLbl);
			this.panel2.Controls.Add(this.clearingHouseNameTB);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Location = new System.Drawing.Point(220, 333);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(619, 29);
			this.panel2.TabIndex = 186;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.label6.ForeColor = System.Drawing.Color.Navy;
			this.label6.Location = new System.Drawing.Point(295, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(125, 31);
			this.label6.TabIndex = 182;
			this.label6.Text = "Clearing House URL (creates hyperlink)";
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this.checkBox1.Location = new System.Drawing.Point(14, 299);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(96, 18);
			this.checkBox1.TabIndex = 187;
			this.checkBox1.Text = "Show On Hold";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.ForeColor = System.Drawing.Color.Blue;
			this.label7.Location = new System.Drawing.Point(528, 31);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(16, 16);
			this.label7.TabIndex = 188;
			this.label7.Text = "+";
			this.label7.Click += new System.EventHandler(this.label7_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(11, 593);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(0, 16);
			this.label8.TabIndex = 189;
			// 
			// adminPage_ec
			// 
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.button15);
			this.Controls.Add(this.btnTrizetto);
			this.Controls.Add(this.button14);
			this.Controls.Add(this.buttonZirmed);
			this.Controls.Add(this.apexFiles);
			this.Controls.Add(this.apexButt);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.button12);
			this.Controls.Add(this.listView4);
			this.Controls.Add(this.button10);
			this.Controls.Add(this.button11);
			this.Controls.Add(this.button8);
			this.Controls.Add(this.button9);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button7);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.btnHlink);
			this.Controls.Add(this.listView3);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.listView2);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.loadCMS);
			this.Controls.Add(this.loadInv);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.linkLabel1);
			this.ForeColor = System.Drawing.Color.Black;
			this.Name = "adminPage_ec";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// All four list views share this sort handler, since each one's ColumnClick is wired to
		/// it.
		/// </summary>
		private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			Utilities.columnClick(sender, e);
		}

		/// <summary>
		/// With CMS Form chosen, shows the patient's alert and then opens the claim form on the
		/// tagged HCFA_data and its row. Otherwise the claim's invoice is opened in the main
		/// window.
		/// </summary>
		private void listView1_DoubleClick(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count > 0)
			{
				ListViewItem lvi = listView1.SelectedItems[0];

				normeto.libs.HCFA_data data = (normeto.libs.HCFA_data) lvi.Tag;
				if (loadCMS.Checked)
				{
					admin.getAlertMsg(data.acctid, 2);
					new HCFA_form2(admin, data, lvi, true);
				}
				else admin.loadMainEH(null, new loadMainEventArgs(Utilities.mwtype.Invoice,data.acctid,data.invoiceid));
			}
		}

		/// <summary>
		/// The index is range-checked against reqs before use. The print form gets RefreshCL as its
		/// callback so the lists reload after it acts.
		/// </summary>
		private void listView3_DoubleClick(object sender, EventArgs e)
		{
			if (IsDisposed || Disposing)
				return;
			if (listView3.SelectedItems != null && listView3.SelectedItems.Count > 0 && listView3.SelectedItems[0].SubItems != null
				&& listView3.SelectedItems[0].SubItems.Count > 4)
			{
				int i = int.Parse(listView3.SelectedItems[0].SubItems[4].Text);
				if (i >= 0 && i < reqs.Length)
					new printCLOrder_abb(admin, reqs[i],new EventHandler(RefreshCL),reqs[i].locid);
			}
		}

		/// <summary>
		/// Writes the lv2 claims as one ANSI 837 5010 text through the file maker chosen by the
		/// company's exchange vendor, falling back to the generic maker. The new batch id is the
		/// stored maximum plus one; for example, 57 gives 58. Each claim is logged as
		/// wrote_to_batch under that id and then removed from the batch. Only successfully logged
		/// records go into wroteToBatch.
		/// </summary>
		private void processANSIfile(StringBuilder sb)
		{
			Logger.Write(LoggingLevel.Informational, "Claims:  ANSI claim chosen");

			int maxBatchID = admin.getHCFAmaxbatchid();
			Logger.Write(LoggingLevel.Debug, "Claims:  Previous Batch ID found to be " + maxBatchID);
			maxBatchID++;

			if (lv2 == null)
			{
				lv2 = new List<normeto.libs.HCFA_data>();
			}

			List<normeto.libs.IInsuranceDataSource> sources = new List<normeto.libs.IInsuranceDataSource>();
			sources.AddRange(lv2);

			normeto.libs.InsBiller biller = new InsBiller();

			// Company data is reread here, so upload buttons and credentials follow the current
			// settings. When both useApexEdi and useZirMed are set, the Zirmed credentials are
			// assigned last and win.
			c = admin.getComp();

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
				ap_password = c.zirmedFTPPass;
			}

			biller.SenderName = c.name;
			biller.SenderContact = c.name;
			biller.SenderContactInfo = new[] { new SelectableItem("TE", c.phone) };

			biller.SenderETIN = c.ansisiteid;
			biller.ReceiverName = c.ansireceiver;
			biller.ReceiverETIN = c.ansireceiverid;

			Logger.Write(LoggingLevel.Debug, "Claims:  Biller information found to be ", biller);

			Insurance837.Ins837_5010 fileMaker = null;

			var agent = c.ehivender;
			if (agent == Company.EHI_venders.Availity)
			{
				Logger.Write(LoggingLevel.Informational, "Claims:  Creating file for Availity");

				fileMaker = new Insurance837.Ins837_5010_Availity(sources.ToArray());
			}
			else if (agent == Company.EHI_venders.GatewayEDI)
			{
				Logger.Write(LoggingLevel.Informational, "Claims:  Creating file for Gateway");

				fileMaker = new Insurance837.Ins837_5010_GatewayEDI(sources.ToArray());
			}
			else if (agent == Company.EHI_venders.EClaimsInc)
			{
				Logger.Write(LoggingLevel.Informational, "Claims:  Creating file for Gateway");

				fileMaker = new Insurance837.Ins837_5010_E_Claim(sources.ToArray());
			}
			else
			{
				Logger.Write(LoggingLevel.Informational, "Claims:  Creating generic ANSI file");

				fileMaker = new Insurance837.Ins837_5010(sources.ToArray());
			}

			Logger.Write(LoggingLevel.Debug, "Claims:  fileMaker chosen");

			if (fileMaker == null)
			{
				throw new ApplicationException("Invalid Electronic Exchange agent.\nSelect agent in Admin->Company->Billing");
			}

			string claimData = fileMaker.getClaim(biller);

			Logger.Write(LoggingLevel.Informational, "Claims:  Writing claim information to file");

			sb.Append(claimData);

			Logger.Write(LoggingLevel.Informational, "Claims:  Adding status message to invoice and removing from batch");
			wroteToBatch = new List<normeto.libs.HCFA_print>();

			// A failed log or a failed batch removal for one claim is shown, and the loop
			// continues with the next claim.
			for (int i = 0; i < lv2.Count; i++)
			{
				HCFA_print pt = new HCFA_print(lv2[i].invoiceid, lv2[i].insid, 0, null, null, HCFA_print.printType.wrote_to_batch, maxBatchID, "", 0, admin.getCurrentEmpid());
				if (!admin.createHCFA_print(pt))
				{
					Logger.MessageBoxShow("\"Write to file\" log message failed");
				}
				else wroteToBatch.Add(pt);
                if (!admin.removeFromBatch(lv2[i]))
				{
					Logger.MessageBoxShow("Remove from batch failed");
				}
			}
		}
		/// <summary>
		/// Builds print-image text for each claim in lv2. The version stored in the claim's xml
		/// picks the form: no version or v0212 uses HCFA_form2, and v5010 uses HCFA_form3. Each
		/// returned part is followed by a line break, and a null part adds only the break. The
		/// claims are then logged and removed from the batch as in processANSIfile.
		/// </summary>
		private void processPrintImage(StringBuilder bw)
		{
			HCFA_form2 hcfaForm2 = new HCFA_form2(admin);
            hcfaForm2.Visible = false;

			HCFA_form3 hcfaForm3 = new HCFA_form3(admin);
            hcfaForm3.Visible = false;

			// Every claim in this run shares one new batch id, one more than the stored maximum.
			int maxBatchid = admin.getHCFAmaxbatchid() + 1;

			if (lv2 == null)
			{
				lv2 = new List<normeto.libs.HCFA_data>();
			}
			wroteToBatch = new List<normeto.libs.HCFA_print>();

			for (int i = 0; i < lv2.Count; i++)
			{
				StringBuilder[] electronicClaim = null;
				string version = normeto.libs.CNIcomponent.getStrFromXML(lv2[i].xml, "version");
				if (version == null)
					electronicClaim = hcfaForm2.getElectronicClaim(lv2[i].xml, lv2[i].empid);
				else if (version.Equals(normeto.libs.HCFA_data.version.v5010.ToString()))
					electronicClaim = hcfaForm3.getElectronicClaim(lv2[i].xml, lv2[i].empid);
				else if (version.Equals(normeto.libs.HCFA_data.version.v0212.ToString()))
					electronicClaim = hcfaForm2.getElectronicClaim(lv2[i].xml, lv2[i].empid);

				for (int j = 0; j < electronicClaim.Length; j++)
				{
					if (electronicClaim[j] != null)
					{
						bw.Append(electronicClaim[j]);
					}
					bw.AppendLine();
				}
				HCFA_print pt = new HCFA_print(lv2[i].invoiceid, lv2[i].insid, 0, null, null, HCFA_print.printType.wrote_to_batch, maxBatchid, "", 0, admin.getCurrentEmpid());
				if (!admin.createHCFA_print(pt))
				{
					Logger.MessageBoxShow("\"Write to file\" log message failed");
				}
				else wroteToBatch.Add(pt);
                if (!admin.removeFromBatch(lv2[i]))
				{
					Logger.MessageBoxShow("Remove from batch failed");
				}
			}
			hcfaForm2.Close();
		}

		private void radioABB_CheckedChanged(object sender, EventArgs e)
		{
			if (radioABB.Checked)
			{
				RefreshCL();
			}
		}

		/// <summary>
		/// Restores listView3's header titles and widths before reloading.
		/// </summary>
		private void RefreshCL()
		{
			listView3.Items.Clear();
			for (int i = 0; i < listView3.Columns.Count; i++)
			{
				listView3.Columns[i].Text = abbColumns[i];
			}

			if (listView3.Columns.Count > 3)
			{
				listView3.Columns[3].Width = 205;
				listView3.Columns[2].Width = 112;
			}

			RefreshCL(null, null);
		}

		/// <summary>
		/// Can be called from other threads through callbacks, so it re-enters through Invoke on
		/// the UI thread when needed. The checked radio button picks the product type. With none
		/// checked it returns and leaves the lists as they are.
		/// </summary>
		private void RefreshCL(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				delRefresh _delRefresh = new delRefresh(this.RefreshCL);
				this.Invoke(_delRefresh, new object[] {sender, e});
			}
			else
			{
                CLProduct.ProductType type = CLProduct.ProductType.OGP;
				if (radioABB.Checked)
					type = CLProduct.ProductType.ABB;
				else if (radioOGP.Checked)
					type = CLProduct.ProductType.OGP;
				else if (useWIS.Checked)
					type = CLProduct.ProductType.WIS;
				else if (radioEdr.Checked)
					type = CLProduct.ProductType.EDR;
                else if (radioCLX.Checked)
                    type = CLProduct.ProductType.CLX;
				else return;

				// Both lists are cleared before reqs is replaced, because old rows hold indexes
				// into the previous array.
				listView3.Items.Clear();
				listView4.Items.Clear();
				// getting all CL Order batched
				AuditLog_RecordAction.AddWrapper wrap = null;
				reqs = admin.getBatchCLOrders(getLocationID(), type, out wrap);
				AuditLog_RecordAction.convertAndAdd(wrap, NORMETOAdmin.DataActionType.View, "Displaying list of Batch Contact Lens Orders");

				for (int i = 0; i < reqs.Length; i++)
				{
					listView3.Items.Add(getCLListViewItem(i));
				}
			}
		}

		/// <summary>
		/// Rebuilds both claim lists from batches. Sub-items are insurance abbreviation, invoice,
		/// updated date, patient, location, date of service, total, notes, ready status and the
		/// array index. Ready rows are green, not-ready rows red, and hold rows blue. Hold rows are
		/// left out when "Show On Hold" is unchecked. listView2 is emptied, and lv2 is left
		/// unchanged.
		/// </summary>
		private void refreshHCFA(normeto.libs.HCFA_data[] batches)
		{
			listView1.Items.Clear();
			listView2.Items.Clear();
			for (int i = 0; i < batches.Length; i++)
			{
				int loc = batches[i].locid;

				string[] items = new string[10];
				items[0] = getInsName(batches[i].insid);
				items[1] = batches[i].invoiceid.ToString();
				items[2] = NORMETOAdmin.displayDate(batches[i].day);
				AuditLog_RecordAction.AddWrapper refTempWrapper = null;
				items[3] = admin.getPatientName(batches[i].acctid, out refTempWrapper);
				AuditLog_RecordAction.convertAndAdd2(refTempWrapper, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
				items[4] = loc.ToString();
				items[5] = batches[i].getDayOfService();
				items[6] = NORMETOAdmin.displayMoney(batches[i].getTotalCharges());
				items[7] = batches[i].getClaimNotes();
				items[8] = batches[i].getReady().ToString();
				items[9] = i.ToString();

				ListViewItem lvi = new ListViewItem(items);
				lvi.Tag = batches[i];

				normeto.libs.HCFA_data.readyStatus loading = batches[i].getReady();
				if (loading == normeto.libs.HCFA_data.readyStatus.Ready)
				{
					lvi.ForeColor = Color.Green;
				}
				else if (loading == normeto.libs.HCFA_data.readyStatus.NotReady)
				{
					lvi.ForeColor = Color.Red;
				}
				else if (loading == normeto.libs.HCFA_data.readyStatus.Hold)
				{
					lvi.ForeColor = Color.Blue;
					if (!checkBox1.Checked)
						continue;
				}

				listView1.Items.Add(lvi);
			}
		}

		/// <summary>
		/// init loads claims, insurances, locations and vendor settings, then moves currentType on
		/// to saveBatchToFile. saveBatchToFile opens a save dialog whose FileOk event writes the
		/// file. saveBatchToLoc calls runSaveFile directly with new, uncancelled arguments, so the
		/// file is written before run() returns; the upload handlers rely on that.
		/// </summary>
		public virtual void run()
		{
			if (currentType == runtypes.init)
			{
				currentType = runtypes.saveBatchToFile;

				// getting all insurances
				ins = admin.getInsurances();

				// getting all HCFA data batched
				AuditLog_RecordAction.AddWrapper wrap = null;
				normeto.libs.HCFA_data[] batches = admin.getBatchHCFA(out wrap);
				AuditLog_RecordAction.convertAndAdd2(wrap, normeto.libs.NORMETOAdmin.DataActionType.View, "Displaying", "in list");
				refreshHCFA(batches);

				int locid = 1;
				if (admin.multiLocation)
				{
					locid = admin.locid;
					admin.setLocs(cmbLocation, false, false, admin.locid, false, null, false);
					label53.Visible = true;
					cmbLocation.Visible = true;
				}

				// Settings are read through readINIString for the starting location, and only
				// those still null are built, so settings already set are kept.
				if (abbset == null)
					abbset = new CLOrderSettings(admin.readINIString(NORMETOAdmin.INI_FID_Types.ABBConciseSettings), locid);

				if (ogpset == null)
					ogpset = new CLOrderSettings(admin.readINIString(NORMETOAdmin.INI_FID_Types.OGPSettings), locid);

				if (wisset == null)
					wisset = new CLOrderSettings(admin.readINIString(NORMETOAdmin.INI_FID_Types.WISSettings), locid);

                if (edrset == null)
                    edrset = new CLOrderSettings(admin.readINIString(NORMETOAdmin.INI_FID_Types.EDrSettings), locid);

                if (clxset == null)
                    clxset = new CLOrderSettings(admin.readINIString(NORMETOAdmin.INI_FID_Types.ClxSettings), locid);

				radioABB.Visible = abbset.active;
				radioOGP.Visible = ogpset.active;
				useWIS.Visible = wisset.active;
                radioEdr.Visible = edrset.active;
                radioCLX.Visible = clxset.active;

				// The first active vendor in the order ABB, OGP, WIS, E-Dr, CLX is checked. Its
				// CheckedChanged handler loads that vendor's batched orders.
				if (abbset.active)
				{
					radioABB.Checked = true;
				}
				else if (ogpset.active)
				{
					radioOGP.Checked = true;
				}
				else if (wisset.active)
				{
					useWIS.Checked = true;
				}
				else if (edrset.active)
					radioEdr.Checked = true;
                else if (clxset.active)
                    radioCLX.Checked = true;

			}
			else if (currentType == runtypes.saveBatchToFile)
			{
				Logger.Write(LoggingLevel.Informational, "Claims:  Saving claims batch to file");

				SaveFileDialog fdgSave = new SaveFileDialog();
				fdgSave.FileName = filename;
				fdgSave.FileOk += runSaveFile;
				fdgSave.ShowDialog();
			}
			else if (currentType == runtypes.saveBatchToLoc)
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.FileName = filename;
				runSaveFile(saveFileDialog, new CancelEventArgs());
			}

			if (c == null)
				c = admin.getComp();

			// The Canadian-claims button appears when any of the three provincial flags is set.
			if (c.hLinkEnabled || c.ohipEnabled || c.mhsalEnabled)
				btnHlink.Visible = true;
		}

		/// <summary>
		/// Writes the built claim text to the dialog's file name, deleting any existing file first.
		/// useIns5010 chooses ANSI output over print image. Empty output, or the exact text "No
		/// claims to process", returns without writing. Otherwise lv2 and listView2 are cleared
		/// before the write.
		/// </summary>
		private void runSaveFile(object sender, CancelEventArgs e)
		{
			SaveFileDialog fdgSave = (SaveFileDialog) sender;
			if (!e.Cancel)
			{
				try
				{
					StringBuilder bw = new StringBuilder();
					Logger.Write(LoggingLevel.Informational, "Claims:  Filename chosen will be " + fdgSave.FileName);

					if (File.Exists(fdgSave.FileName))
					{
						File.Delete(fdgSave.FileName);
						Logger.Write(LoggingLevel.Debug, "Claims:  Deleted old " + fdgSave.FileName);
					}

					if (admin.getComp().useIns5010)
					{
						processANSIfile(bw);
					}
					else
					{
						processPrintImage(bw);
					}

					if ("No claims to process".Equals(bw.ToString()) || string.IsNullOrEmpty(bw.ToString()))
                        return;

					Logger.Write(LoggingLevel.Debug, "Claims:  Cleaning up ListView");
					lv2.Clear();
					listView2.Items.Clear();

					Logger.Write(LoggingLevel.Debug, "Claims:  Cleaning up ListView");

					try
					{
						File.WriteAllText(fdgSave.FileName, bw.ToString());
					}
					//catchs when there is no directory
					catch (DirectoryNotFoundException)
					{
						// When the folder is missing, it is created and the write is tried once
						// more.
						string path = Path.GetDirectoryName(fdgSave.FileName);
						if (!File.Exists(path))
							Directory.CreateDirectory(path);

						File.WriteAllText(fdgSave.FileName, bw.ToString());
					}

				}
				catch (Exception e1)
				{
					Logger.MessageBoxShow("Error:" + e1);
				}
			}
		}

		/// <summary>
		/// The sender is the popup's button, so its Parent is the admin_pu holding the typed path.
		/// After the path is stored, button5_Click runs again and now finds a value.
		/// </summary>
		private void saveFLOC(object sender, EventArgs e)
		{
			Button te = (Button) sender;
			admin_pu temp = (admin_pu) te.Parent;
			if (temp.textBox1.Text.Equals(""))
			{
				MessageBox.Show("Value Cannot Be Blank");
			}
			else
			{
				IniSettings.SetIniValue(IniSettings.Settings.DefaultBatchLoc, temp.textBox1.Text, null, null, true);
				temp.Close();
				button5_Click(null, null);
			}
		}

		/// <summary>
		/// Writes the batch to a timestamped file under the temp folder, then posts it with
		/// URL-encoded credentials in the query string. Only a reply containing "Upload Successful"
		/// counts as success. In that case every logged claim is re-logged as uploaded_claim and
		/// gets an invoice note. A thrown upload error leaves result null, and the file-not-sent
		/// message is shown.
		/// </summary>
		private void apexButt_Click(object sender, EventArgs e)
		{
			OneTouchAPI api = new OneTouchAPI();

			DateTime now = DateTime.Now;

			currentType = runtypes.saveBatchToLoc;
			filename = NORMETOAdmin.rootDir + "/temp/apexFile" + now.ToString("MM_dd_yy_hh_mm_ss") + ".txt";
			run();

			var client = new WebClient();
			var paras = string.Format("username={0}&password={1}&isClaim=true", HttpUtility.UrlEncode(ap_username), HttpUtility.UrlEncode(ap_password));
			var address = string.Format("{0}{1}{2}", api.Url + "/", "Upload?", paras);
			string result = null;
			try
			{
				var response = client.UploadFile(address, "post", filename);
				result = client.Encoding.GetString(response);
			}
			catch (Exception)
			{
			}

			if (result != null && result.Contains("Upload Successful"))
			{
				if (wroteToBatch != null)
				{
					for (int i = 0; i < wroteToBatch.Count; i++)
					{
						wroteToBatch[i].ptype = HCFA_print.printType.uploaded_claim;
						admin.createHCFA_print(wroteToBatch[i]);
					}
                    for (int i = 0; i < wroteToBatch.Count; i++)
					{
						admin.updateInvNotes(wroteToBatch[i].invoiceid, "Uploaded Apex: " + now.ToString("MM/dd/yyyy hh:mm:ss tt"), true);
					}
					MessageBox.Show("Upload Successful");
				}
			}
			else
				MessageBox.Show("File Not Sent: " + filename + "\r\n" + result);
		}

		/// <summary>
		/// The file name uses a month_day_year prefix and a 12-hour time, for example
		/// 07_03_24batch02_05_09.CLP. wroteToBatch is reset first so an earlier batch's records are
		/// not re-marked. The upload only runs if run() actually wrote the file.
		/// </summary>
		private void buttonZimed_Click(object sender, EventArgs e)
		{
			currentType = runtypes.saveBatchToLoc;

			DateTime now = DateTime.Now;
            filename = NORMETOAdmin.rootDir + @"\temp\ZirMedUploads\" + now.ToString("MM_dd_yy") + "batch" + now.ToString("hh_mm_ss") + ".CLP";
			
            wroteToBatch = null;
			
			run();
			Logger.Write("finished write");

			if (File.Exists(filename))
			{
				try
				{
					if (Utilities.uploadSFTP("sshftp.waystar.com", ap_username, ap_password, filename, "/Upload/"))
					{
						if (wroteToBatch != null)
						{
							for (int i = 0; i < wroteToBatch.Count; i++)
							{
								wroteToBatch[i].ptype = HCFA_print.printType.uploaded_claim;
								admin.createHCFA_print(wroteToBatch[i]);
							}
							for (int i = 0; i < wroteToBatch.Count; i++)
							{
								admin.updateInvNotes(wroteToBatch[i].invoiceid, "Uploaded Waystar: " + now.ToString("MM/dd/yyyy hh:mm:ss tt"), true);
							}
							MessageBox.Show("Batch uploaded to Waystar successfully");
						}
					}
				}
				catch (Exception ex)
				{
					Logger.MessageBoxShow(ex);
				}
			}
		}

		/// <summary>
		/// Asks the OneTouch API for unviewed files. The literal empty list "&lt;fileList /&gt;" is
		/// shown as "No Files Available", and anything else is shown raw.
		/// </summary>
		private void button14_Click(object sender, EventArgs e)
		{
			OneTouchAPI api = new OneTouchAPI();
			string files = api.GetUnviewedERAMFiles(ap_username, ap_password);
			if (files.Equals("<fileList />"))
				MessageBox.Show("No Files Available");
			else MessageBox.Show(files);
		}

		private void radioOGP_CheckedChanged(object sender, EventArgs e)
		{
			if (radioOGP.Checked)
				RefreshCL();
		}

		private void useWIS_CheckedChanged(object sender, EventArgs e)
		{
			if (useWIS.Checked)
			{
				RefreshCL();
			}
		}

		/// <summary>
		/// After confirmation, each selected pending claim is logged as removed_from_batch with
		/// batch id 0 and taken out of the batch. The referral visit prompt runs only when the
		/// removal succeeds. The row leaves listView1 either way; lv2 is not involved, since these
		/// rows are pending ones.
		/// </summary>
		private void button14_Click_1(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count == 0)
			{
				MessageBox.Show("No Items Selected");
			}
			else
			{
				if (DialogResult.Yes == MessageBox.Show("Are you sure you want to remove " + listView1.SelectedItems.Count + " claims from batch",
					"Remove from batch", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
				{
					while (listView1.SelectedItems.Count > 0)
					{
						ListViewItem lvi = listView1.SelectedItems[0];
						normeto.libs.HCFA_data data = (normeto.libs.HCFA_data) lvi.Tag;

						admin.createHCFA_print(new HCFA_print(data.invoiceid, data.insid,0,null,null, HCFA_print.printType.removed_from_batch, 0, "", 0, admin.getCurrentEmpid()));

						if (admin.removeFromBatch(data))
							ProfessionalReferral.promptIncrementVisitsRemaining(data);

						listView1.Items.Remove(lvi);
					}
				}
			}
		}

		/// <summary>
		/// Saves the clearing-house name and URL as XML to the EClaims INI record that the
		/// constructor reads. Returns false only when that write fails; an empty XML result writes
		/// nothing and returns true.
		/// </summary>
		public override bool save()
		{
			string result = CNIcomponent.makexml(clearingHouseNameTB.Text, "clearinghousename") + CNIcomponent.makexml(linkLabel1.Tag, "ch_url");
			if (!string.IsNullOrEmpty(result))
			{
				if (!admin.writeINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.EClaims, result))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Works like buttonZimed_Click, using the company's Trizetto credentials and the
		/// configured SFTP folder. If the upload fails, each logged claim is marked
		/// uploaded_claim_FAIL, its HCFA_data is fetched and saved again with batch set to true, an
		/// added_to_batch record is logged, and the pending list is reloaded from the database.
		/// </summary>
		private void btnTrizetto_Click(object sender, EventArgs e)
		{
			currentType = runtypes.saveBatchToLoc;

			DateTime dt = DateTime.Now;
			filename = NORMETOAdmin.rootDir + @"\temp\Triz\" + dt.ToString("MM_dd_yy") + "batch" + dt.ToString("hh_mm_ss") + ".txt";
			wroteToBatch = null;
			run();

			if (File.Exists(filename))
			{
				if (Utilities.uploadSFTP(parameters.sftpurl, c.trizUser, c.trizFTPPassword, filename, "/" + parameters.claimsFolder))
				{
					if (wroteToBatch != null)
					{
						for (int i = 0; i < wroteToBatch.Count; i++)
						{
							wroteToBatch[i].ptype = HCFA_print.printType.uploaded_claim;
							admin.createHCFA_print(wroteToBatch[i]);
						}
						for (int i = 0; i < wroteToBatch.Count; i++)
						{
							admin.updateInvNotes(wroteToBatch[i].invoiceid, "Uploaded Trizetto: " + dt.ToString("MM/dd/yyyy hh:mm:ss tt"), true);
						}
						MessageBox.Show("Batch uploaded to Trizetto successfully");
					}
				}
				else//wasnt sucessful
				{
					AuditLog_RecordAction.AddWrapper refTempWrapper;
					if (wroteToBatch != null)
					{
						for (int i = 0; i < wroteToBatch.Count; i++)
						{
							wroteToBatch[i].ptype = HCFA_print.printType.uploaded_claim_FAIL;
							admin.createHCFA_print(wroteToBatch[i]);
							// we should undo everything we have done if this fails
							refTempWrapper = null;
							HCFA_data data = admin.getHCFA_data(wroteToBatch[i].invoiceid, wroteToBatch[i].insid, out refTempWrapper);
							if (data != null)
							{
								data.batch = true;// need to put this back into batch!
								wroteToBatch[i].ptype = HCFA_print.printType.added_to_batch;
								admin.createHCFA_data(data);// resets the flag back to true that it was sent
								admin.createHCFA_print(wroteToBatch[i]);
							}
						}

					}
					// we should reload this list!!!
					refTempWrapper = null;
					normeto.libs.HCFA_data[] batches = admin.getBatchHCFA(out refTempWrapper);
					refreshHCFA(batches);
				}
			}
		}

		private void divEdr_CheckedChanged(object sender, EventArgs e)
		{
			if (radioEdr.Checked)
				RefreshCL();
		}

		/// <summary>
		/// Without a string URL in the Tag, clicking opens the setup panel. Otherwise the URL is
		/// opened with the shell, and a failure shows a popup.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (linkLabel1.Tag == null || !(linkLabel1.Tag is string))
				panel2.Visible = true;
			else
			{
				try
				{
					System.Diagnostics.Process.Start(linkLabel1.Tag as string);
				}
				catch (Exception)
				{
					PopupNotifier.Popup(null, "AdminPage - Electronic Claims", "Unable to find the provided source. Please contact support if the issue persists.");
				}
			}
		}

		private void clearingHouseNameTB_TextChanged(object sender, EventArgs e)
		{
			linkLabel1.Text = clearingHouseNameTB.Text;
		}

		private void button15_Click(object sender, EventArgs e)
		{
			panel2.Visible = !panel2.Visible;
		}

		/// <summary>
		/// The typed URL becomes the link's Tag, which save() stores and the link click opens.
		/// </summary>
		private void clearingHourURL_TextChanged(object sender, EventArgs e)
		{
			linkLabel1.Tag = clearingHourURL.Text;
		}

		/// <summary>
		/// The sender is a boxed bool for success. On success every request in reqs, not just the
		/// picked ones, is removed from the E-Dr batch; both outcomes reload the lists.
		/// </summary>
		private void afterUpload(object sender, EventArgs e)
		{
			if (sender is bool && (bool) sender)
			{
				CustomMessageBox.ShowBox("File Uploaded", "File Uploaded");
				for (int j = 0; j < reqs.Length; j++)
				{
					admin.removeFromCLBatch(reqs[j].reqid, CLProduct.ProductType.EDR);
				}
				RefreshCL(null, null);
			}
			else
			{
				CustomMessageBox.ShowBox("FAILED to Upload", "FAILED to Upload");
				RefreshCL(null, null);
			}
		}

        private void radioCLX_CheckedChanged(object sender, EventArgs e)
        {
            if (radioCLX.Checked)
                RefreshCL();
        }

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			AuditLog_RecordAction.AddWrapper refTempWrapper = null;
			HCFA_data[] batches = admin.getBatchHCFA(out refTempWrapper);
			refreshHCFA(batches);
		}

		/// <summary>
		/// Toggles listView1 between its designer size and an enlarged 800x500 view that also shows
		/// the Claim Status column and widens Notes. The label text "+" or "-" tracks the state.
		/// </summary>
		private void label7_Click(object sender, EventArgs e)
		{
			if (label7.Text.Equals("-"))
			{
				listView1.Size = new Size(546, 232);
				label7.Text = "+";
				columnHeader21.Width = 0;
				columnHeader19.Width = 188;
			}
			else
			{
				listView1.Size = new Size(800, 500);
				label7.Text = "-";
				columnHeader21.Width = 100;
				columnHeader19.Width = 342;
				listView1.BringToFront();
			}
		}


        /// <summary>
        /// The reqs indexes are copied from listView4 on the UI thread because the worker must not
        /// read the list views. Progress messages update label8, and completion reports errors and
        /// order ids and then reloads the lists.
        /// </summary>
        private void batchCLXOrders()
        {
            System.ComponentModel.BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += Bw_DoWork;
            bw.WorkerReportsProgress = true;
            bw.ProgressChanged += Bw_ProgressChanged;
            bw.RunWorkerCompleted += Bw_RunWorkerCompleted;
            clxIndexs = new List<int>();
            for (int i = 0; i < listView4.Items.Count; i++)
            {
                clxIndexs.Add(int.Parse(listView4.Items[i].SubItems[4].Text));
            } bw.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the UI thread after Bw_DoWork and reads the two builders it filled.
        /// </summary>
        private void Bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (clxerrors.Length != 0)
                CustomMessageBox.ShowBox("CLX Order Status", "Errors:" + clxerrors.ToString());
			if (clxsb.Length == 0)
				label8.Text = "No Orders Sent";
			else label8.Text = "Successful Order IDs:" + clxsb.ToString() ;
			RefreshCL();
        }

        private void Bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            label8.Text = e.UserState.ToString();
        }

        private List<int> clxIndexs;
        private StringBuilder clxerrors, clxsb;
        /// <summary>
        /// Sends each picked CLX request separately, with no grouping. Progress text reads like
        /// "Sending 2 out of 5" followed by the patient's name. Error responses are joined one per
        /// line. Successes are recorded with the request's own locid, removed from the batch, and
        /// their order ids joined with ", ".
        /// </summary>
        private void Bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            List<normeto.libs.CLRequest> listreqs = new List<normeto.libs.CLRequest>();
            List<List<int>> allreqids = new List<List<int>>();
            clxsb = new StringBuilder();
            clxerrors = new StringBuilder();
            for (int i = 0; i < clxIndexs.Count; i++)
            {
                int reqindex = clxIndexs[i];
                CLXRequest clxreq = NORMETOAdmin.Deserialize<CLXRequest>(reqs[reqindex].xml);

                ((System.ComponentModel.BackgroundWorker)sender).ReportProgress(0,"Sending " + (i + 1) + " out of " + clxIndexs.Count + " " + clxreq.PatientOrder.Patient.Person.First + " " + clxreq.PatientOrder.Patient.Person.Last);
                string resp = CLXOrders.sendOrder(clxreq);
                CLXResponse cresp = NORMETOAdmin.Deserialize<CLXResponse>(resp);
                if (cresp.Errors != null)
                {
                    if (clxerrors.Length != 0)
                        clxerrors.Append("\r\n");
                    //show error
                    clxerrors.Append(cresp.Errors.ToString());
                }
                else
                {
                    // save success!
                    admin.createCLresp(reqs[reqindex].reqid, cresp.OrderId, "", cresp.Type, resp, reqs[reqindex].locid, CLProduct.ProductType.CLX);
                    admin.removeFromCLBatch(reqs[reqindex].reqid, CLProduct.ProductType.CLX);
                    if (clxsb.Length > 0)
                        clxsb.Append(", ");
                    clxsb.Append(cresp.OrderId);
                }
            }
        }

		/// <summary>
		/// Matches RefreshCL(object, EventArgs) so that method can be passed to Invoke.
		/// </summary>
		private delegate void delRefresh(object sender, EventArgs e);

		private enum runtypes
		{
			init,
			saveBatchToFile,
			saveBatchToLoc,
			visionweb
		}

        public CLOrderSettings divset;

        public HCFA_data[] batches;

        private Button button13;

        private RadioButton radioDiv;

        /// <summary>
        /// Groups requests with DIVcheckAddressAndAddItemsIfFound and sends each group once with a
        /// blank OrderNumber. Success needs status 200 and a non-empty order number in the reply.
        /// That number is written into the stored xml before each member request is recorded,
        /// updated and removed from the batch.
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
                    admin.createCLOrderLog(MedComp.CatalogTypes.div, list[k].xml);
                    SoftLensOrder service = new SoftLensOrder();
                    CreateOrderRequest order = NORMETOAdmin.Deserialize<CreateOrderRequest>(req.xml);
                    order.SoftLensOrder.OrderNumber = "";
                        CreateOrderResponse resp = service.Create(order);
                    string response = Utilities.Serialize(resp);
                    string divid = null;
                    if ((resp.SoftLensOrder != null) && !string.IsNullOrEmpty(resp.SoftLensOrder.OrderNumber))
                        divid = resp.SoftLensOrder.OrderNumber;
                    if ((resp.StatusCode == 200) && (divid != null))
                    {
                        order.SoftLensOrder.OrderNumber = divid;
                        req.xml = Utilities.Serialize(order);
                        for (int m = 0; m < list2[k].Count; m++)
                        {
                            this.admin.createCLresp(list2[k][m], divid, "", "SUCCESS", response, this.getLocationID(), CLProduct.ProductType.DIV);
                            this.admin.updateCLBatch(list2[k][m], req.xml, CLProduct.ProductType.DIV);
                            this.admin.removeFromCLBatch(list2[k][m], CLProduct.ProductType.DIV);
                        }
                    }
                    else
                        CustomMessageBox.ShowBox("Error sending data", "Error: " + resp.StatusCode.ToString() + ":" + resp.Message);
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
        /// When the first order's ship-to and requested method match, the package lines are
        /// concatenated and poLineId is renumbered "1" to "n" as strings. The merged batch is then
        /// written back into listr.xml.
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
                for (int i = 0; i < ogpMsg.order[0].package.orderLine.Length; i++)
                    ogpMsg.order[0].package.orderLine[i].poLineId = (i + 1).ToString();
                listr.xml = NORMETOAdmin.Serialize<edrBatch>(ogpMsg);
                reqids.Add(reqid);
                return true;
            }
            return false;
        }

        private void radioDiv_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioDiv.Checked)
                this.RefreshCL();
        }

        /// <summary>
        /// Calls EDRBatch_static.download with true.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            EDRBatch_static.download(true);
        }
	}
}
