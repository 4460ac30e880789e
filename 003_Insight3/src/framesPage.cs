/*
 * Builds one label and text box for each FramePageData.fpdfields value, placing the lens fields in
 * groupBox2 and all others in a scrolling panel. All boxes are kept in the boxes dictionary, so
 * loading, clearing and saving walk the same dictionary. The field fpd is the order being edited,
 * or null for a new one. The order combo lists the patient's saved orders after a leading "New
 * Order" entry, and picking one fills the boxes, status, expected date and log through showOrder.
 * Save copies every box back into fpd, stores it with createFPD, writes one log entry and closes.
 * Reads of orders and logs are recorded in the audit log as views.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;

namespace Insight3
{
    /// <summary>
    /// A patient's spectacle (frames) order: one text box a value of FramePageData, the lens values
    /// in groupBox2, the order's status and expected date, and its log. The window shows itself;
    /// Save stores the order and logs the change.
    /// </summary>
    public class framesPage : Form
    {
        /// <summary>
        /// The lens fields are laid out two to a row in this order; clearLens, getLensInfoXML and
        /// loadLensInfoXML touch only these fields.
        /// </summary>
        private static readonly FramePageData.fpdfields[] lensFields = {
            FramePageData.fpdfields.lenstype, FramePageData.fpdfields.lensMaterial, FramePageData.fpdfields.lensDescr,
            FramePageData.fpdfields.lensTint, FramePageData.fpdfields.lensEdge, FramePageData.fpdfields.lensAR,
            FramePageData.fpdfields.lensSCR, FramePageData.fpdfields.lensUV, FramePageData.fpdfields.lensOther,
            FramePageData.fpdfields.progLens };

        private NORMETOAdmin admin;
        private int acctid;
        private FramePageData fpd;
        private AuditLog_RecordAction.AddWrapper alAddWrap;
        /// <summary>
        /// Holds one text box for each fpdfields value, filled by addBox while the window is built.
        /// </summary>
        private Dictionary<FramePageData.fpdfields, TextBox> boxes = new Dictionary<FramePageData.fpdfields, TextBox>();

        private ComboBox orderCombo;
        private TextBox statusBox;
        private DateTimePicker expectedPicker;
        public GroupBox groupBox2;
        private Panel fieldPanel;
        private ListView logList;
        private Button button1;
        private Button saveButton;

        /// <summary>
        /// Opens without a doctor (docid 0) and without an audit wrapper.
        /// </summary>
        public framesPage(NORMETOAdmin _admin, int _acctid, string xml, int tab, int fpid, MedComp mc)
            : this(_admin, _acctid, xml, tab, fpid, 0, mc, null)
        {
        }

        public framesPage(NORMETOAdmin _admin, int _acctid, string xml, int tab, int fpid, int docid, MedComp mc)
            : this(_admin, _acctid, xml, tab, fpid, docid, mc, null)
        {
        }

        /// <summary>
        /// Opens the order fpid of the patient acctid; with fpid 0 or less a new order, which takes
        /// the spectacle Rx xml (tab tab of it), the doctor docid and the date of the record mc.
        /// </summary>
        public framesPage(NORMETOAdmin _admin, int _acctid, string xml, int tab, int fpid, int docid, MedComp mc, AuditLog_RecordAction.AddWrapper _alAddWrap)
        {
            admin = _admin;
            acctid = _acctid;
            alAddWrap = _alAddWrap;
            InitializeComponent();
            CrystalGUI.updateGUIcolors(this);

            // Saved orders are loaded only for a positive account id; otherwise the combo holds
            // just "New Order".
            if (acctid > 0)
            {
                AuditLog_RecordAction.AddWrapper alOrders = null;
                FramePageData[] orders = admin.getFramePageData(acctid, out alOrders);
                AuditLog_RecordAction.convertAndAdd2(alOrders, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
                if (orders != null) orderCombo.Items.AddRange(orders);
            }
            // "New Order" sits at index 0, so saved orders start at index 1. As a string it casts
            // to null, and showOrder then starts a new order.
            orderCombo.Items.Insert(0, "New Order");
            // Attached before the selection below, so selecting a saved order fires showOrder for
            // it.
            orderCombo.SelectedIndexChanged += (s, e) => showOrder(orderCombo.SelectedItem as FramePageData);

            FramePageData open = null;
            // When several orders share the id, the last one listed is opened.
            foreach (object o in orderCombo.Items)
                if (o is FramePageData && ((FramePageData)o).fpid == fpid) open = (FramePageData)o;
            if (open != null)
                orderCombo.SelectedItem = open;
            else
            {
                // Index -1 becomes 0, which fires showOrder(null) and calls button1_Click again;
                // by then the index is already 0, so the calls stop there.
                button1_Click(null, null);
                // The record page's spectacle Rx holds one "SP" block a tab: SP0, SP1, ...
                string rx = string.IsNullOrEmpty(xml) ? null : CNIcomponent.getStrFromXML(xml, "SP" + tab);
                // The Rx, doctor and record date are filled in after the clear, so it does not
                // wipe them.
                if (!string.IsNullOrEmpty(rx)) boxes[FramePageData.fpdfields.specRX].Text = rx;
                if (docid > 0) boxes[FramePageData.fpdfields.providerCMB].Text = docid.ToString();
                if (mc != null && mc.startDateTime.HasValue) boxes[FramePageData.fpdfields.MedRecDate].Text = NORMETOAdmin.displayDate(mc.startDateTime);
                AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in frames order");
            }
            this.Show();
        }

        /// <summary>
        /// The lens box is 30 + 24 × rows high; 10 lens fields make 5 rows, giving 150. The other
        /// fields flow two to a row in the panel below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "Frames Order";
            this.ClientSize = new Size(640, 700);

            orderCombo = new ComboBox();
            orderCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            orderCombo.Location = new Point(10, 10);
            orderCombo.Width = 200;
            button1 = new Button();
            button1.Text = "New Order";
            button1.Location = new Point(220, 9);
            button1.Click += button1_Click;
            statusBox = new TextBox();
            statusBox.Location = new Point(320, 10);
            statusBox.Width = 140;
            expectedPicker = new DateTimePicker();
            expectedPicker.Format = DateTimePickerFormat.Short;
            expectedPicker.ShowCheckBox = true;
            expectedPicker.Location = new Point(470, 10);
            expectedPicker.Width = 150;

            groupBox2 = new GroupBox();
            groupBox2.Text = "Lens";
            groupBox2.Location = new Point(10, 40);
            groupBox2.Size = new Size(620, 30 + 24 * ((lensFields.Length + 1) / 2));
            for (int i = 0; i < lensFields.Length; i++)
                addBox(groupBox2, lensFields[i], 10 + (i % 2) * 305, 20 + (i / 2) * 24);

            fieldPanel = new Panel();
            fieldPanel.AutoScroll = true;
            fieldPanel.Location = new Point(10, groupBox2.Bottom + 5);
            fieldPanel.Size = new Size(620, 320);
            int n = 0;
            foreach (FramePageData.fpdfields f in Enum.GetValues(typeof(FramePageData.fpdfields)))
            {
                if (Array.IndexOf(lensFields, f) >= 0) continue;
                addBox(fieldPanel, f, 5 + (n % 2) * 300, 5 + (n / 2) * 24);
                n++;
            }

            logList = new ListView();
            logList.View = View.Details;
            logList.FullRowSelect = true;
            logList.Location = new Point(10, fieldPanel.Bottom + 5);
            logList.Size = new Size(620, 120);
            logList.Columns.Add("Date", 120);
            logList.Columns.Add("Employee", 120);
            logList.Columns.Add("Log", 360);

            saveButton = new Button();
            saveButton.Text = "Save";
            saveButton.Location = new Point(555, logList.Bottom + 8);
            saveButton.Click += saveButton_Click;

            this.Controls.AddRange(new Control[] { orderCombo, button1, statusBox, expectedPicker, groupBox2, fieldPanel, logList, saveButton });
        }

        private void addBox(Control parent, FramePageData.fpdfields f, int x, int y)
        {
            Label l = new Label();
            l.Text = f.ToString();
            l.Location = new Point(x, y + 3);
            l.Size = new Size(120, 18);
            TextBox t = new TextBox();
            t.Location = new Point(x + 125, y);
            t.Width = 160;
            parent.Controls.Add(l);
            parent.Controls.Add(t);
            boxes[f] = t;
        }

        private void showOrder(FramePageData order)
        {
            // A null order, from the "New Order" entry, clears the form instead of loading one.
            if (order == null) { button1_Click(null, null); return; }
            fpd = order;
            foreach (KeyValuePair<FramePageData.fpdfields, TextBox> kv in boxes)
                kv.Value.Text = fpd.getValue(kv.Key);
            statusBox.Text = fpd.status;
            expectedPicker.Checked = fpd.expectedDate.HasValue;
            // With no expected date the picker is only unchecked; its previous date stays in
            // Value.
            if (fpd.expectedDate.HasValue) expectedPicker.Value = fpd.expectedDate.Value;
            logList.Items.Clear();
            AuditLog_RecordAction.AddWrapper alLog = null;
            Frame_Log[] logs = admin.getFrameLog(fpd.fpid, acctid, out alLog);
            AuditLog_RecordAction.convertAndAdd2(alLog, NORMETOAdmin.DataActionType.View, "Displaying", "in list");
            // Employees are fetched once and shared by every log row's name lookup.
            Employee[] emps = admin.getAllEmps();
            if (logs != null)
                foreach (Frame_Log log in logs)
                    logList.Items.Add(new ListViewItem(new string[] { NORMETOAdmin.displayDate(log.day), admin.getEmpName(log.empid, emps), getType(log.type) + (string.IsNullOrEmpty(log.notes) ? "" : ": " + log.notes) }));
        }

        /// <summary>Starts a new order for the patient: every value empty.</summary>
        public void button1_Click(object sender, EventArgs e)
        {
            fpd = null;
            foreach (TextBox t in boxes.Values) t.Text = "";
            statusBox.Text = "";
            expectedPicker.Checked = false;
            logList.Items.Clear();
            // The index is set only when it is not already 0, which keeps the change event from
            // re-entering showOrder(null) and this method.
            if (orderCombo.Items.Count > 0 && orderCombo.SelectedIndex != 0) orderCombo.SelectedIndex = 0;
        }

        public void clearLens()
        {
            foreach (FramePageData.fpdfields f in lensFields) boxes[f].Text = "";
        }

        /// <summary>The lens values as xml, under the tags FramePageData stores them with.</summary>
        public string getLensInfoXML()
        {
            string xml = "";
            foreach (FramePageData.fpdfields f in lensFields)
                xml += CNIcomponent.makexml(boxes[f].Text, FramePageData.getPattern(f));
            return xml;
        }

        public void loadLensInfoXML(string xml)
        {
            foreach (FramePageData.fpdfields f in lensFields)
                boxes[f].Text = CNIcomponent.getStrFromXML(xml, FramePageData.getPattern(f));
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            bool created = fpd == null;
            if (created)
                fpd = new FramePageData(acctid, 0, DateTime.Now, "", null, statusBox.Text, null, admin.locid, false);
            string oldStatus = fpd.status;
            foreach (KeyValuePair<FramePageData.fpdfields, TextBox> kv in boxes)
                fpd.setValue(kv.Key, kv.Value.Text);
            fpd.status = statusBox.Text;
            fpd.expectedDate = expectedPicker.Checked ? (DateTime?)expectedPicker.Value.Date : null;
            // createFPD is used for new and existing orders alike, and only a new order takes the
            // returned id when it is positive.
            int id = admin.createFPD(fpd);
            if (created && id > 0) fpd.fpid = id;
            // Log type 0 means created, 3 means the status changed (noted as "old » new"), and 4
            // is any other change, matching getType.
            if (created) admin.addFrameLog(fpd.fpid, acctid, 0, null);
            else if (!string.Equals(oldStatus, fpd.status)) admin.addFrameLog(fpd.fpid, acctid, 3, oldStatus + " » " + fpd.status);
            else admin.addFrameLog(fpd.fpid, acctid, 4, null);
            // The window closes after saving; the combo and log are not reloaded.
            this.Close();
        }

        /// <summary>The text of a frames or contact order log type.</summary>
        public static string getType(int type)
        {
            // Types not listed fall through to a generic label; for example, 5 gives "Log 5".
            switch (type)
            {
                case 0: return "Created";
                case 3: return "Status Changed";
                case 4: return "Changed";
                case 7: return "Printed";
                case 8: return "Due Date Changed";
                case 9: return "Order Date Changed";
                case 10: return "Location Changed";
            }
            return "Log " + type;
        }
    }
}
