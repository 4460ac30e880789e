/*
 * Builds an admin page for inventory settings and the list of tracked inventory items, and holds
 * the tools that rebuild, code, export and sync those items. The constructor reads stored settings
 * and third-party integration data, and the Load handler turns the inventoryItems list into a
 * DataView behind the grid. Every action that changes items (rebuild, code generation, resync)
 * writes through admin and then calls adminPage_inv_Load again so the grid and row count match.
 * The print export and the upload payload both read the grid's rows and join them to frames by UPC
 * through getFrame, which caches the frame list on first use. save() only writes the settings
 * checkboxes back; item changes are written to the database as each action runs.
 */
using DORSAREN;
using normeto.libs;
using normeto.opti.utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Frame = ImportZenvedexUPCCD.Frame;

namespace Callaren
{
	public partial class adminPage_inventory : AdminUserControl
	{
        /// <summary>
        /// Item records shown in the grid; loaded in the constructor and reloaded after the rebuild
        /// and the PROBE sync button. adminPage_inv_Load builds its view from this list.
        /// </summary>
        public List<InventoryObject> inventoryItems;
        public NORMETOAdmin admin;
        /// <summary>
        /// Frame cache used only by getFrame. It is filled on the first lookup and then reused.
        /// </summary>
        private Frame[] frames;

        public adminPage_inventory(NORMETOAdmin _admin)
        {
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "start"));
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);
            this.savable = true;
            this.admin = _admin;
            // Shows the two M2M buttons only when the stored M2M record has a non-empty "a" entry.
            string data = admin.getThirdPartyEmployee(normeto.libs.NORMETOAdmin.ThirdPartyEmpTable.m2m, admin.locid);
            if (!String.IsNullOrEmpty(data))
            {
                if (!string.IsNullOrEmpty(CNIcomponent.getStrFromXML(data, "a")))
                {
                    button3.Visible = true;
                    button4.Visible = true;
                }
            }

            // When the simplyrfid record has a non-empty "a" entry, its whole string goes into
            // button5.Tag for resync_ALL. RFIDs are then forced on, and manual code generation and
            // the rebuild are disabled.
            data = admin.getThirdPartyEmployee(normeto.libs.NORMETOAdmin.ThirdPartyEmpTable.simplyrfid, admin.locid);
            if (!String.IsNullOrEmpty(data))
            {
                if (!string.IsNullOrEmpty(CNIcomponent.getStrFromXML(data, "a")))
                {
                    button5.Visible = true;
                    button5.Tag = data;
                    button6.Visible = true;
                    // Setting Checked here runs checkRFID_CheckedChanged, which makes btnGenRFIDs
                    // visible; the next lines leave it disabled.
                    checkRFID.Checked = true;
                    checkRFID.Enabled = false;
                    btnGenRFIDs.Enabled = false;
                    button1.Enabled = false;
                }
            }
            InventorySettings settings = admin.readInventorySettings();
            checkWarn.Checked = settings.warnAboutQuantity;
            // Runs after the integration check, so a stored setting can turn RFIDs on but cannot
            // turn off what the integration forced on.
            if (!checkRFID.Checked) checkRFID.Checked = settings.useRFIDs;
            radioManual.Checked = settings.manualItemSelection;
            checkTrackItems.Checked = settings.trackItems;
            // The checkbox is phrased as "do not ask", so it holds the inverse of
            // createTransAfterEdit; save() inverts it back.
            checkAskEditFrame.Checked = !settings.createTransAfterEdit;

            // Both panels stay disabled until item tracking is on; checkTrackItems_CheckedChanged
            // keeps them in step.
            groupBox1.Enabled = groupBox2.Enabled = checkTrackItems.Checked;
            
            inventoryItems = admin.getInventoryItems();
            btnItemReport.Visible = IniSettings.GetIniValue<bool>(IniSettings.Settings.inv_reports);
            TempLog.addToList(new TempLog(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(false), "end"));
        }

        /// <summary>
        /// Rebuilds the grid's data from inventoryItems on every call; the rebuild, code generation
        /// and sync handlers call it with null arguments to refresh.
        /// </summary>
        private void adminPage_inv_Load(object sender, EventArgs e)
        {
            // A fresh DataTable and view are made each time, so the grid shows the list as it is
            // now, not an earlier copy.
            System.Data.DataView view = new System.Data.DataView(ValneVo.ToDataTable<InventoryObject>(inventoryItems));
            invItemBindingSource.DataSource = view;
            this.upcNumDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.upcNumDataGridViewTextBoxColumn.Width = 150;
            this.rFIDDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.rFIDDataGridViewTextBoxColumn.Width = 150;
            // The last column (Status) fills whatever width the fixed UPC and RFID columns leave.
            dgvItems.Columns[dgvItems.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // The read-only box under the grid shows the number of rows the grid currently holds.
            textBox1.Text = dgvItems.Rows.Count.ToString();
        }
        public override bool save()
        {
            // Argument order must match the InventorySettings constructor; the last value is
            // inverted for the same reason as in the constructor.
            InventorySettings settings = new InventorySettings(checkRFID.Checked, radioManual.Checked, checkWarn.Checked, checkTrackItems.Checked, !checkAskEditFrame.Checked);
            admin.writeInventorySettings(settings);
            return true;
        }

        private void checkTrackItems_CheckedChanged(object sender, EventArgs e)
        {
            groupBox2.Enabled = groupBox1.Enabled = checkTrackItems.Checked;
        }

        private void btnItemReport_Click(object sender, EventArgs e)
        {
            // The report covers the seven days before today through today, for all item types.
            repPage_invTrans_upc ip = new repPage_invTrans_upc(admin, DateTime.Today.AddDays(-7), DateTime.Today, null, InventoryItemType.All);
            ip.Show();
        }

        /// <summary>
        /// Returns the items whose NormetoFrameID equals the given frame ID, in list order; an
        /// empty array when none match.
        /// </summary>
        private InventoryObject[] getInventoryItemsByFrameID(int cniframeid, List<InventoryObject> list)
        {
            List<InventoryObject> objs = new List<InventoryObject>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].NormetoFrameID == cniframeid)
                    objs.Add(list[i]);
            }
            return objs.ToArray();
        }

        /// <summary>
        /// Rebuilds item records so that each frame's Active count equals its stock count. flag marks
        /// the items accounted for, and any item still unflagged at the end is marked Inactive.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Only Yes continues; No, Cancel and closing the box all return.
            if (!DialogResult.Yes.Equals(MessageBox.Show("This may take several minutes to Calculate... are you sure?", "Generate Transaction Items", MessageBoxButtons.YesNoCancel)))
                return;
            if (inventoryItems == null)
                inventoryItems = new List<InventoryObject>();
            // Clearing every flag first matters because the final pass marks any unflagged item
            // Inactive.
            foreach (InventoryObject io in inventoryItems)//reset flags
                io.flag = false;

            // This local array hides the frames field, so the getFrame cache is neither used nor
            // refreshed here.
            Frame[] frames = admin.getAllFrames(false);
            for (int i = 0; i < frames.Length; i++)
            {
                InventoryObject[] objs = getInventoryItemsByFrameID(frames[i].cniframeid, inventoryItems);
                //calculate count
                int invquant = 0;
                for (int j = 0; j < objs.Length; j++)
                {
                    if (objs[j].Status == InventoryItemStatus.Active)
                    {
                        // Each Active item is flagged when counted, even if the surplus step below
                        // later unflags it.
                        objs[j].flag = true;
                        invquant++;
                    }
                }
                int framequant = frames[i].getQuant(0);
                // A negative stock count is treated as zero, so every Active item of that frame
                // becomes surplus.
                if (framequant < 0) framequant = 0;

                if (invquant == framequant)//nothing to do
                    continue;

                if (invquant > framequant)
                {
                    // Example: 5 Active items against a stock of 3 marks the first 2 Active items Inactive
                    // and leaves 3 flagged.
                    int remainder = invquant - frames[i].getQuant(0);
                    for(int j=0;remainder>0 && j<objs.Length;j++)
                    {
                        if (objs[j].Status == InventoryItemStatus.Active)
                        {
                            objs[j].Status = InventoryItemStatus.Inactive;
                            objs[j].flag = false;
                            // Each change is written at once, one call per item.
                            admin.updateInventoryItem(objs[j]);
                            remainder--;
                        }
                    }
                }
                if (invquant < framequant)
                {
                    int remainder = framequant - invquant;
                    // New items are written straight to the database and are not in
                    // inventoryItems, so the Inactive pass below does not touch them.
                    for(int j=0;j<remainder;j++)
                        admin.updateInventoryItem(new InventoryObject(0, InventoryItemType.Frame, frames[i].cniframeid, frames[i].UpcNum, DateTime.Now, DateTime.Now, "", InventoryItemStatus.Active));
                }
            }
            //mark all items as lost that are still not in the database.
            foreach (InventoryObject io in inventoryItems)
            {
                // This catches items whose frame was not returned by getAllFrames(false), and
                // items in any status other than Active.
                if (!io.flag)
                {
                    if (io.Status != InventoryItemStatus.Inactive)
                    {
                        io.Status = InventoryItemStatus.Inactive;
                        admin.updateInventoryItem(io);
                    }
                }
            }
            // Reloads from the database so the new items written above appear, then refreshes the
            // grid.
            inventoryItems = admin.getInventoryItems();
            adminPage_inv_Load(null, null);
        }

        private void checkRFID_CheckedChanged(object sender, EventArgs e)
        {
            // The RFID column and the generate button follow the checkbox; the button stays
            // disabled if the constructor disabled it.
            rFIDDataGridViewTextBoxColumn.Visible = checkRFID.Checked;
            btnGenRFIDs.Visible = checkRFID.Checked;
        }

        private void btnGenRFIDs_Click(object sender, EventArgs e)
        {
            // Only items with a null or empty RFID get a code; existing codes are never replaced.
            for(int i=0;i<inventoryItems.Count;i++)
            {
                if (String.IsNullOrEmpty(inventoryItems[i].RFID))
                {
                    inventoryItems[i].RFID = generate_random((int)inventoryItems[i].itemID).ToString();
                    admin.updateInventoryItem(inventoryItems[i]);
                }
            }
            adminPage_inv_Load(null, null);
        }
        /// <summary>
        /// Turns 8 random bytes into a long and folds it into the range from min up to, but not
        /// including, max. Example: min 100000000000 and max 999999999999 give results from
        /// 100000000000 to 999999999998, always 12 digits.
        /// </summary>
        private static long LongRandom(long min, long max, Random rand)
        {
            byte[] buf = new byte[8];
            rand.NextBytes(buf);
            long longRand = BitConverter.ToInt64(buf, 0);
            return (Math.Abs(longRand % (max - min)) + min);
        }

        /// <summary>
        /// The generator is seeded with the item ID, so the same ID gives the same code each time
        /// it is generated.
        /// </summary>
        public static long generate_random(int num)
        {

            long val = 0;
            Random random = new Random((int)num);
            val = LongRandom(100000000000, 999999999999, random);
            // The 12-digit random value goes through formatUPC, which replaces its last digit with
            // a check digit.
            return long.Parse(formatUPC(val));
        }

        /// <summary>
        /// For a 12-digit input, the first 11 digits are kept and the last is swapped for a check
        /// digit: odd positions (1st, 3rd, ...) are weighted 3 and even positions 1, and the check
        /// digit brings the total to a multiple of 10. Example: 123456789015 gives 3×26 + 20 = 98,
        /// so the check digit is 2 and the result is 123456789012. Shorter inputs are left-padded
        /// with zeros, longer ones cut to 13 digits; for these the 13th digit stays in the sum.
        /// </summary>
        public static string formatUPC(long UPC)
        {
            string strUPC = UPC.ToString();
            bool generate = (strUPC.Length == 12);
            int[] dig = new int[13];

            //fill in missing zeros on front
            if (strUPC.Length < 13)
            {
                // Prepends one zero per loop, so a 12-digit value becomes 13 characters with a
                // leading zero at index 0.
                for (int i = strUPC.Length; i < 13; i++) { strUPC = new StringBuilder().Append("0").Append(strUPC).ToString(); }
            }

            //truncate extra digits from end
            else if (strUPC.Length > 13)
            {
                strUPC = strUPC.Substring(0, 13);
            }

            //fill digits array with digits from strUPC
            for (int i = 0; i < 13; i++)
            {
                dig[i] = System.Convert.ToInt32(strUPC[i].ToString());
            }

            //calculate the sum
            int sum = (dig[1] + dig[3] + dig[5] + dig[7] + dig[9] + dig[11]) * 3 + (dig[0] + dig[2] + dig[4] + dig[6] + dig[8] + dig[10] + dig[12]);
            // In the 12-digit case dig[12] is the input's last digit, which the new check digit
            // replaces, so it is taken out of the sum.
            if (generate) { sum -= dig[12]; }
            int checkDigit = 10 - sum % 10;
            if (checkDigit == 10) { checkDigit = 0; }

            //prepare string to build.
            StringBuilder bldr = new StringBuilder();

            //iterate through numbers removing a leading zero
            for (int i = 0; i < dig.Length - 1; i++)
            {
                // Only index 0 can be dropped, and only when it is zero; the last digit is never
                // copied, and the check digit takes its place.
                if (i != 0 || dig[i] != 0)
                {
                    bldr.Append(dig[i]);
                }
            }

            bldr.Append(checkDigit);

            return bldr.ToString();
        }

        /// <summary>
        /// Exports the grid rows plus six frame columns found by UPC, sorted by manufacturer,
        /// series and name, through Utilities.printToFile.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            List<string[]> data = new List<string[]>();
            int cols = dgvItems.Columns.Count;
            string[] columns = new string[cols + 6];
            for (int i = 0; i < cols; i++)
                columns[i] = dgvItems.Columns[i].HeaderText;
            columns[cols] = "Manufacturer";
            columns[cols+1] = "Series";
            columns[cols+2] = "Name";
            columns[cols+3] = "Color";
            columns[cols+4] = "Size";
            columns[cols + 5] = "SPrice";

            for (int i = 0; i < dgvItems.Rows.Count; i++)
            {
                // Cell 3 is the UPC column; the cast needs the cell to hold a boxed long.
                Frame f = getFrame((long)dgvItems.Rows[i].Cells[3].Value);
                string[] cells = new string[columns.Length];
                for (int j = 0; j < cols; j++)
                    cells[j] = dgvItems.Rows[i].Cells[j].Value.ToString();
                // If no frame has this UPC, the six extra cells stay null.
                if (f != null)
                {
                    cells[cols] = f.manufacturer;
                    cells[cols + 1] = f.collection;
                    cells[cols + 2] = f.name;
                    cells[cols + 3] = f.color;
                    cells[cols + 4] = f.eye;
                    cells[cols + 5] = NORMETOAdmin.displayMoney(f.sprice, false);
                }
                data.Add(cells);
            }
            data.Sort(CompareData);
            Utilities.printToFile(columns, data.ToArray(), "inv_trans", false);
        }
        /// <summary>
        /// Orders rows by the sixth, fifth and fourth entries from the end, which are Manufacturer,
        /// Series and Name in the export layout. Rows that are null or have fewer than 7 entries
        /// sort first, and two such rows count as equal.
        /// </summary>
        private static int CompareData(string[] a, string[] b)
        {
            if ((a == null || a.Length < 7) && (b == null || b.Length < 7)) return 0;
            else if (a == null || a.Length < 7) return -1;
            else if (b == null || b.Length < 7) return 1;
            else
            {
                int value = String.Compare(a[a.Length - 6], b[b.Length - 6]);
                if (value == 0)
                    value = String.Compare(a[a.Length - 5], b[b.Length - 5]);
                if (value == 0)
                    value = String.Compare(a[a.Length - 4], b[b.Length - 4]);
                return value;
            }
        }

        /// <summary>
        /// Linear search over the cached frames; returns the first frame whose UpcNum equals upc,
        /// or null if none does.
        /// </summary>
        public Frame getFrame(long upc)
        {
            if (frames == null)
                frames = admin.getAllFrames(true);
            for (int i = 0; i < frames.Length; i++)
            {
                if (upc == frames[i].UpcNum)
                    return frames[i];
            }
            return null;
        }

        private void dgvItems_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Serializes the payload from getM2M to JSON, posts it to the M2M upload endpoint with a
        /// no-cache header, and shows the raw response text.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            M2MLogin obj = getM2M();
            string data = Newtonsoft.Json.JsonConvert.SerializeObject(obj);
            string m2mres = Utilities.sendWebData("https://m2mrfid.com/api/v1/store/user/upload", "POST", data, "application/json", null, new string[][] { new string[] { "cache-control", "no-cache" } });
            CustomMessageBox.ShowBox("Response From M2M", m2mres);
        }

        /// <summary>
        /// Upload body: the stored M2M credentials and the product rows.
        /// </summary>
        public class M2MLogin
        {
            public Login login { get; set; }
            public List<Product> products { get; set; }
        }
        public class Login
        {
            public string email { get; set; }
            public string password { get; set; }
        }
        public class Product
        {
            /// <summary>
            /// The JSON names with spaces match the grid's column headers, not the C# property
            /// names.
            /// </summary>
            [JsonProperty(PropertyName = "Item ID")]
            public int Item_ID { get; set; }
            public int Type { get; set; }
            public int CniFrameID { get; set; }
            public string UPC { get; set; }
            public string RFID { get; set; }
            [JsonProperty(PropertyName = "Shelf Date")]
            public string Shelf_Date { get; set; }
            [JsonProperty(PropertyName = "Warranty Date")]
            public string Warranty_Date { get; set; }
            public int Status { get; set; }
            public string Manufacturer { get; set; }
            public string Series { get; set; }
            public string Name { get; set; }
            public string Color { get; set; }
            public string Size { get; set; }
            public string SPrice { get; set; }
        }
        /// <summary>
        /// Builds the upload payload. It first reruns the item rebuild and code generation so every
        /// row has an RFID. It then includes only rows whose Status is Active and whose UPC matches a
        /// frame.
        /// </summary>
        private M2MLogin getM2M()
        {
            // Credentials come from the "a" and "b" entries of the stored M2M record.
            M2MLogin login = new M2MLogin();
            login.login = new Login();
            string data = admin.getThirdPartyEmployee(normeto.libs.NORMETOAdmin.ThirdPartyEmpTable.m2m, admin.locid);
            login.login.email = CNIcomponent.getStrFromXML(data, "a");
            login.login.password = CNIcomponent.getStrFromXML(data, "b");

            login.products = new List<Product>();

            //recalculate all data.
            button1_Click(null, null);
            btnGenRFIDs_Click(null, null);
            // Rows are read from the grid, not from inventoryItems, so the payload follows the
            // same view the user sees.
            for (int i = 0; i < dgvItems.Rows.Count; i++)
            {
                Product up = new Product();

                Frame f = getFrame((long)dgvItems.Rows[i].Cells[3].Value);
                // Rows whose UPC matches no frame are left out.
                if (f == null) continue;
                up.CniFrameID = f.cniframeid;
                up.Color = f.color;
                // Cell 0 is unboxed as long and then narrowed to int.
                up.Item_ID = (int)(long)dgvItems.Rows[i].Cells[0].Value;
                up.Manufacturer = f.manufacturer;
                up.Name = f.name;
                up.RFID = dgvItems.Rows[i].Cells[4].Value.ToString();
                up.Series = f.collection;
                up.Shelf_Date = NORMETOAdmin.displayDate((DateTime?)dgvItems.Rows[i].Cells[5].Value);
                up.Size = f.eye;
                up.SPrice = NORMETOAdmin.displayMoney(f.sprice, false);
                up.Status = (int)dgvItems.Rows[i].Cells[7].Value;
                // Status is read before most fields are set, and any row that is not Active is
                // dropped.
                if (up.Status != (int)InventoryItemStatus.Active) continue;
                up.Type = (int)dgvItems.Rows[i].Cells[1].Value;
                up.UPC = f.UpcNum.ToString();
                up.Warranty_Date = NORMETOAdmin.displayDate((DateTime?)dgvItems.Rows[i].Cells[6].Value);
                login.products.Add(up);
            }
            return login;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // The "Save M2M" button runs the same export as Print.
            button2_Click(null, null);
        }

        /// <summary>
        /// Replaces every inventory item with the records returned by the RFID service, then
        /// rebuilds frame quantities and details from those records.
        /// </summary>
        private void resync_ALL(object sender, EventArgs e)
        {
            textBox1.Text = "";
            // The Tag holds the whole simplyrfid record string set by the constructor; it is
            // passed as-is to the service call and read for the "j" and "f" entries.
            string url = (string)button5.Tag;
            if (String.IsNullOrEmpty(url))
            {
                CustomMessageBox.ShowBox("Missing Settings", "Please Enter UserId/Password in Admin->Integrations");
                return;
            }
            try
            {
                string logmessage;
                // Whatever log text comes back is saved before the null check, so a failed fetch
                // is still logged.
                List<normeto.opti.aims.RFIDFrame> list = normeto.opti.aims.SimplyRfid.getInventory(url, out logmessage);
                admin.saveAIMSLog("Resync:" + logmessage);
                if (list == null)
                {
                    MessageBox.Show("Unable to get inventory. Please verify login credentials.");
                    return;
                }
                // Only a call with a null sender skips the confirmation prompt.
                if (sender != null)
                {
                    int result = CustomMessageBox.ShowBox("Replace Crystal Inventory with PROBE?", "Found: " + list.Count + " Items.  This will replace your current inventory.  Are you sure?", new[] { "Cancel", "Replace" }, 1);
                    if (result == 1) return; //cancel
                }

                // Every item row is deleted before the frames are rebuilt, so the items saved
                // further down are the full new set.
                admin.runUpdate("delete from inv_items");
                // When the "j" entry is true, only the sale price is copied onto existing frames;
                // wholesale price and descriptive fields are left alone.
                bool externalPriceOnly = CNIcomponent.getBoolFromXML(url, "j");

                Dictionary<long, Frame> frames = new Dictionary<long, Frame>();
                Frame[] currentFrames = admin.getAllFrames(true);
                // Keeps the first frame seen for each UPC and sets its quantity to zero: location
                // 1 for a single location, or each location in admin.locs. Quantities are then
                // rebuilt by counting records.
                foreach (Frame f in currentFrames)
                {
                    if (!frames.ContainsKey(f.UpcNum))
                    {
                        if (!admin.multiLocation)
                            f.setQuant(1, 0);
                        else
                        {
                            foreach (NORMETOLocation l in admin.locs)
                                f.setQuant(l.locid, 0);
                        }
                        frames.Add(f.UpcNum, f);
                    }
                }
                List<InventoryObject> list2 = new List<InventoryObject>();
                foreach (normeto.opti.aims.RFIDFrame info in list)
                {
                    long upc = 0;
                    // A missing or non-numeric external_id leaves upc at 0, so all such records
                    // gather under UPC 0.
                    long.TryParse(info.external_id, out upc);
                    if (!frames.ContainsKey(upc))
                    {

                        // The first record with an unknown UPC creates a frame; its notes join the
                        // added time with any bridge, image, shape, rim and country values.
                        Frame f = new Frame(0, 1, 0L, NORMETOAdmin.getMoneyValue(info.Wholesale), NORMETOAdmin.getMoneyValue(info.Sale), upc, info.Manufacture, info.Collection, info.Model, info.Color, "", "", info.Eye, info.dbl, info.Temple, info.a, info.b, info.ed, "Added:" + info.added + addnote("Bridge:", info.Bridge) + addnote("Image:", info.image) + addnote("Image FB:", info.image_fallback) + addnote("Shape:", info.Shape) + addnote("Rim:", info.Rim) + addnote("Country:", info.Country), "", "", false, info.Gender);
                        frames.Add(upc, f);
                    }
                    else
                    {
                        // Each later record for a known UPC adds one to that frame's count at the
                        // current location and clears its deleted mark.
                        frames[upc].addQuant(admin.locid, 1);
                        frames[upc].isDeleted = false;
                        
                        long price =  NORMETOAdmin.getMoneyValue(info.Sale);
                        // A zero sale price leaves the existing price in place.
                        if (price != 0)
                            frames[upc].sprice = price;

                        if (!externalPriceOnly)
                        {
                            long bbprice = NORMETOAdmin.getMoneyValue(info.Wholesale);
                            if (bbprice != 0)
                                frames[upc].bbprice = bbprice;
                            
                            // Empty values and the literal "NA" never overwrite existing frame
                            // details.
                            string NA = "NA";
                            if (!String.IsNullOrEmpty(info.Manufacture) && !NA.Equals(info.Manufacture))
                                frames[upc].manufacturer = info.Manufacture;
                            if (!String.IsNullOrEmpty(info.Collection) && !NA.Equals(info.Collection))
                                frames[upc].collection = info.Collection;
                            if (!String.IsNullOrEmpty(info.Model) && !NA.Equals(info.Model))
                                frames[upc].name = info.Model;
                            if (!String.IsNullOrEmpty(info.Color) && !NA.Equals(info.Color))
                                frames[upc].color = info.Color;
                            if (!String.IsNullOrEmpty(info.Eye) && !NA.Equals(info.Eye))
                                frames[upc].eye = info.Eye;
                            if (!String.IsNullOrEmpty(info.dbl) && !NA.Equals(info.dbl))
                                frames[upc].dbl = info.dbl;
                            if (!String.IsNullOrEmpty(info.temple) && !NA.Equals(info.temple))
                                frames[upc].tmpls = info.temple;
                            if (!String.IsNullOrEmpty(info.a) && !NA.Equals(info.a))
                                frames[upc].A = info.a;
                            if (!String.IsNullOrEmpty(info.b) && !NA.Equals(info.b))
                                frames[upc].B = info.b;
                            if (!String.IsNullOrEmpty(info.ed) && !NA.Equals(info.ed))
                                frames[upc].ED = info.ed;
                            if (!String.IsNullOrEmpty(info.Gender) && !NA.Equals(info.Gender))
                                frames[upc].gender = info.Gender;
                        }
                    }
                        DateTime tagtime = DateTime.Now;
                        if (!String.IsNullOrEmpty(info.added))
                            DateTime.TryParse(info.added, out tagtime);
                        // A failed TryParse sets tagtime to DateTime.MinValue, which is replaced
                        // with the current time.
                        if (tagtime == DateTime.MinValue) tagtime = DateTime.Now;
                        // Each record becomes one Active item, whether its frame is new or
                        // existing.
                        list2.Add(new InventoryObject(0, InventoryItemType.Frame, frames[upc].cniframeid, upc, tagtime, DateTime.Now, info.tag_id, InventoryItemStatus.Active));
                    
                }
                //save them to database
                foreach (long id in frames.Keys)
                {
                    Frame f = frames[id];
                    // Every frame in the dictionary is passed to createFrame, including existing
                    // frames with quantities now set to zero.
                    admin.createFrame(f);
                }

                foreach (InventoryObject io in list2)
                {
                    // The frame ID is read again after createFrame, so items pick up any ID set on
                    // a frame when it was saved; items made for new frames took the ID the frame
                    // had before saving.
                    io.NormetoFrameID = frames[io.UpcNum].cniframeid;
                    admin.updateInventoryItem(io);
                }
                DateTime now = DateTime.UtcNow;
                // Stores the sync time as a UTC string under "f" and saves the record back.
                url = CNIcomponent.updateXML(url, "f", now.ToString());
                admin.saveThirdPartyEmployee(normeto.libs.NORMETOAdmin.ThirdPartyEmpTable.simplyrfid, admin.locid, url);
                
            }
            catch (Exception ex)
            {
                // Any exception is logged and not rethrown; the refresh below runs on both success
                // and failure.
                Logger.WriteError(ex);
            }
            adminPage_inv_Load(null, null);
        }

        /// <summary>
        /// Builds one note line: a line break, the label, then the value. Returns an empty string
        /// for null or empty values so absent fields add nothing.
        /// </summary>
        private string addnote(string pattern, string val)
        {
            if (String.IsNullOrEmpty(val))
                return "";
            else
                return "\r\n" + pattern + val;
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // "Active" filters the bound view to rows whose Status column equals 1; "All"
                // clears the filter.
                if (radioButton3.Checked)
                    invItemBindingSource.Filter = "Status=1";
                else
                    invItemBindingSource.Filter = "";
            }
            catch (Exception)
            { }
            // Runs even if setting the filter threw, so the count shows the rows the grid has now.
            textBox1.Text = dgvItems.Rows.Count.ToString();
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // Sync runs through the static NORMETOAdmin.Admin instance with prompts on, then items
            // are reloaded and the grid refreshed.
            normeto.libs.NORMETOAdmin.Admin.syncAims(prompts: true);
            inventoryItems = admin.getInventoryItems();
            adminPage_inv_Load(null, null);
        }
    }
}
