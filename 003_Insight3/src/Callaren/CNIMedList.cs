using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// The drug-Rx list of the records page (field -5): the medications prescribed at this visit,
    /// with a line to type a new one (drug, sig, refills). Its Text is the list as the visit
    /// stores it ("drug_med_xml"); saveMed adds the typed medication to the list and to the
    /// patient's chart.
    /// </summary>
    public class CNIMedList : UserControl
    {
        private List<BasicOrder> orders = new List<BasicOrder>();
        private ListView listView = new ListView();
        private TextBox drugBox = new TextBox();
        private TextBox sigBox = new TextBox();
        private TextBox refillsBox = new TextBox();
        private Button addButton = new Button();
        private bool readOnly;

        public int AcctID { get; set; }

        public CNIMedList()
        {
            Size = new Size(750, 200);
            drugBox.SetBounds(0, 0, 300, 20);
            sigBox.SetBounds(305, 0, 250, 20);
            refillsBox.SetBounds(560, 0, 100, 20);
            addButton.SetBounds(665, 0, 80, 20);
            addButton.Text = "Add";
            addButton.Click += (s, e) => saveMed();
            listView.SetBounds(0, 25, 745, 170);
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.GridLines = true;
            listView.Columns.Add("Date", 100);
            listView.Columns.Add("Medication", 300);
            listView.Columns.Add("Directions", 220);
            listView.Columns.Add("Refills", 120);
            Controls.AddRange(new Control[] { drugBox, sigBox, refillsBox, addButton, listView });
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                drugBox.ReadOnly = sigBox.ReadOnly = refillsBox.ReadOnly = value;
                addButton.Enabled = !value;
            }
        }

        /// <summary>The orders of this visit.</summary>
        public List<BasicOrder> MedRecMeds
        {
            get { return orders; }
        }

        public override string Text
        {
            get { return orders.Count == 0 ? string.Empty : NORMETOAdmin.Serialize(orders); }
            set
            {
                orders = string.IsNullOrEmpty(value) ? new List<BasicOrder>() : (NORMETOAdmin.Deserialize<List<BasicOrder>>(value) ?? new List<BasicOrder>());
                refresh();
            }
        }

        public void addOrder(BasicOrder order)
        {
            if (order == null) return;
            orders.Add(order);
            refresh();
        }

        /// <summary>The order at index, or null when there is none.</summary>
        public BasicOrder getOrder(int index)
        {
            if (index < 0 || index >= orders.Count) return null;
            return orders[index];
        }

        public string[] getDrugsAsStringArray()
        {
            List<string> drugs = new List<string>();
            foreach (BasicOrder bo in orders)
            {
                MedicationOrder mo = bo.Item as MedicationOrder;
                drugs.Add(mo != null && mo.Drug != null ? mo.Drug.ToString(Medication.DisplayText.FullInfo) : bo.ToString());
            }
            return drugs.ToArray();
        }

        public ListView getListView()
        {
            return listView;
        }

        /// <summary>True when no medication is typed in that has not been added yet.</summary>
        public bool isEmpty()
        {
            return string.IsNullOrEmpty(drugBox.Text.Trim());
        }

        /// <summary>
        /// Adds the typed medication to this visit's list and saves it to the patient's chart,
        /// then clears the entry line.
        /// </summary>
        public void saveMed()
        {
            if (isEmpty()) return;
            string sig = string.IsNullOrEmpty(sigBox.Text) ? " " : sigBox.Text;
            string refills = string.IsNullOrEmpty(refillsBox.Text) ? " " : refillsBox.Text;
            BasicOrder bo = orderWrapper.createBasicOrder(drugBox.Text.Trim(), sig, refills, DateTime.Today);
            new orderWrapper(bo, AcctID).save(NORMETOAdmin.DataViewType.RecordsPage, false);
            addOrder(bo);
            drugBox.Text = sigBox.Text = refillsBox.Text = string.Empty;
        }

        private void refresh()
        {
            listView.Items.Clear();
            foreach (BasicOrder bo in orders)
            {
                MedicationOrder mo = bo.Item as MedicationOrder;
                listView.Items.Add(new ListViewItem(new string[] {
                    NORMETOAdmin.displayDate(bo.Date),
                    mo != null && mo.Drug != null ? mo.Drug.ToString(Medication.DisplayText.FullInfo) : bo.ToString(),
                    mo != null ? mo.directionString() : string.Empty,
                    mo != null ? mo.fillString() : string.Empty }) { Tag = bo });
            }
        }
    }
}
