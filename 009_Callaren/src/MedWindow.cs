/*
 * Edits one medication order in a panel. getBasicOrder copies the controls into a BasicOrder whose
 * Item is a MedicationOrder holding a Medication, and loadBasicOrder copies such an order back
 * into the controls. The bo field is the shared state: once it is set, every later call and the
 * SigSelected handler write into that same object. An RxNorm search started from the link label
 * fills the drug fields through loadDrug, and checkBox1 shows or hides the fill, refill and sig
 * controls. loadSIG expects bo and its Item to exist, so an order must be loaded or built before a
 * sig is chosen.
 */
using normeto.libs;
using System;
using System.Windows.Forms;
using normeto.opti.utilities;
using System.Collections.Generic;

namespace Callaren
{
    public partial class MedWindow : UserControl
    {
        #region Data

        /// <summary>
        /// Order being edited. It stays null until getBasicOrder creates one or loadBasicOrder
        /// stores the caller's order.
        /// </summary>
        private normeto.libs.BasicOrder bo;
        public WaterMarkTextBox medCode;
        public WaterMarkTextBox medGeneric;
        public WaterMarkTextBox medBrandName;
        public WaterMarkTextBox medStrengthValue;
        public ComboBox medStatus;
        public DateTimePicker medStartDt;
        private ComboBox medType;
        private ComboBox medForm;
        private Label label6;
        public ComboBox medStrengthUnit;
        private LinkLabel linkLabel1;
        private ListBox listBox1;
        private Label label1;
        private CheckBox checkBox1;
        private Label label7;
        public NumericUpDown numericUpDownMedRefillNum;
        public NumericUpDown numericUpDownMedFillNum;
        private Label labelRefill;
        public ComboBox medFillUnits;
        private Panel sigPanel;
        private CNISigControl cniSigControl1;
        private CheckBox medClass;
        #endregion

        public MedWindow()
        {
            InitializeComponent();

            // The lists are filled only when RensaFen.DesignMode() returns false. The same
            // unitsRxNorm array feeds both unit boxes.
            if (!normeto.opti.utilities.RensaFen.DesignMode())
            {
                medStrengthUnit.Items.AddRange(SelectableItem.unitsRxNorm);
                medFillUnits.Items.AddRange(SelectableItem.unitsRxNorm);
                medStatus.Items.AddRange(SelectableItem.medstatus);
                medForm.Items.AddRange(SelectableItem.medforms);
                medType.Items.AddRange(SelectableItem.medtype);
                cniSigControl1.Admin = normeto.libs.NORMETOAdmin.Admin;
            }
        }

        /// <summary>
        /// Reuses bo across calls, so Directions set by loadSIG and any field not bound to a
        /// control survive. Only the fields assigned below are overwritten.
        /// </summary>
        public BasicOrder getBasicOrder()
        {
            if (bo == null)
                bo = BasicOrder.create();

            bo.Date = medStartDt.Value;
            bo.Status = SelectableItem.getCode(medStatus);
            if (bo.Item == null)
            {
                bo.Item = new MedicationOrder();
            }
            MedicationOrder mo = (MedicationOrder)bo.Item;
            // While the box is unchecked, the fill amount and refills keep whatever values the
            // order already had.
            if (checkBox1.Checked)
            {
                mo.FillAmount.Value = numericUpDownMedFillNum.Value;
                mo.FillAmount.Units = SelectableItem.getCode(medFillUnits);
                mo.Refills = (int)numericUpDownMedRefillNum.Value;
            }
            if (mo.Drug == null)
            {
                mo.Drug = new Medication();
            }
            Medication drug = mo.Drug;
            mo.Type = SelectableItem.getCode(medType);
            drug.BrandName = medBrandName.Text;
            drug.NotAClass = !medClass.Checked;
            drug.Form = SelectableItem.getCode(medForm);
            drug.Generic = medGeneric.Text;
            drug.RxCode = medCode.Text;
            // A fresh Amount is made on each call, so an empty strength box gives an Amount with
            // only Units set.
            drug.Strength = new Amount();
            if (!string.IsNullOrEmpty(medStrengthValue.Text))
            {
                try
                {
                    // Parsed with the current culture, which matches the text written by
                    // loadBasicOrder and loadDrug. On failure the user is warned and the box takes
                    // focus, but the order is still returned.
                    drug.Strength.Value = decimal.Parse(medStrengthValue.Text);
                }
                catch (Exception)
                {
                    MessageBox.Show("Strength Value is Invalid");
                    medStrengthValue.Focus();
                }
            }
            drug.Strength.Units = SelectableItem.getCode(medStrengthUnit);
            // An empty list leaves the drug's existing Ingredients in place rather than replacing
            // them.
            if (listBox1.Items.Count != 0)
            {
                drug.Ingredients = new List<MedicationIngredient>();
                for (int i = 0; i < listBox1.Items.Count; i++)
                    drug.Ingredients.Add((MedicationIngredient)(listBox1.Items[i]));
            }
            return bo;
        }

        /// <summary>
        /// Keeps the caller's object, so later getBasicOrder calls edit it in place. bo.Item is
        /// cast to MedicationOrder, so it must be one.
        /// </summary>
        public void loadBasicOrder(normeto.libs.BasicOrder bo)
        {
            this.bo = bo;
            medStartDt.Value = bo.Date;
            SelectableItem.setCode(medStatus, bo.Status);
            SelectableItem.setCode(medType, bo.Type);
            MedicationOrder mo = (MedicationOrder)bo.Item;


            if (mo.Drug != null)
            {
                cniSigControl1.Clear();
                // The sig list is built from the drug's form and the order's saved directions.
                cniSigControl1.loadSig(new normeto.libs.sigList(mo.Drug.Form, mo.Directions, true, true));


                if (mo.FillAmount != null)
                {
                    // Checking the box also raises CheckedChanged, which makes sigPanel visible.
                    checkBox1.Checked = true;
                    numericUpDownMedFillNum.Value = mo.FillAmount.Value;
                    SelectableItem.setCode(medFillUnits, mo.FillAmount.Units);
                }
                // Refills must lie within the up-down's range of 0 to 1000, or NumericUpDown
                // throws on this assignment.
                numericUpDownMedRefillNum.Value = mo.Refills;
                this.medBrandName.Text = mo.Drug.BrandName;
                SelectableItem.setCode(medForm, mo.Drug.Form);
                medGeneric.Text = mo.Drug.Generic;
                medCode.Text = mo.Drug.RxCode;
                medClass.Checked = !mo.Drug.NotAClass;

                if (mo.Drug.Strength != null)
                {
                    // Concatenation gives the decimal's text, so 12.5 becomes "12.5", which
                    // getBasicOrder parses back.
                    this.medStrengthValue.Text = mo.Drug.Strength.Value + "";
                    SelectableItem.setCode(medStrengthUnit, mo.Drug.Strength.Units);
                }
                if (mo.Drug.Ingredients != null)
                {
                    for (int i = 0; i < mo.Drug.Ingredients.Count; i++)
                        listBox1.Items.Add(mo.Drug.Ingredients[i]);
                }
            }
        }

        private void MedWindow_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Callback from the RxNorm search. Ingredients are cleared before the null check, so a
        /// search that returns no drug still empties the list.
        /// </summary>
        private void loadDrug(Object sender, normeto.libs.NORMETORxNormPanel.LoadDrugEventArgs e)
        {
            listBox1.Items.Clear();
            if (e.Medication == null)
                return;
            normeto.libs.Medication drug = e.Medication;
            medCode.Text = drug.RxCode;
            medClass.Checked = !drug.NotAClass;
            medBrandName.Text = drug.BrandName;
            if (drug.Strength != null)
            {
                SelectableItem.setCode(medStrengthUnit,
                              drug.Strength.Units);
                medStrengthValue.Text = drug.Strength.Value + "";
            }
            SelectableItem.setCode(medForm, drug.Form);
            cniSigControl1.Clear();
            cniSigControl1.Form = drug.Form;
            medGeneric.Text = drug.Generic;
            if (drug.Ingredients != null)
            {
                for (int i = 0; i < drug.Ingredients.Count; i++)
                    listBox1.Items.Add(drug.Ingredients[i]);
            }
        }

        /// <summary>
        /// Raised by the sig control's SigSelected event. It writes the selected SIG into the
        /// current order's directions, so bo and bo.Item must already be set.
        /// </summary>
        private void loadSIG(object sender, EventArgs e)
        {
            MedicationOrder mo = (MedicationOrder)bo.Item;
            mo.Directions = ((CNISigControl)sender).SigList.SIG;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The search object is not kept. Its result comes back only through the loadDrug
            // callback.
            new normeto.libs.searchRxNorm(normeto.libs.NORMETORxNormPanel.searchType.quick, loadDrug);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // getBasicOrder reads the controls in this panel only while the box is checked.
            sigPanel.Visible = checkBox1.Checked;
        }
    }
}
