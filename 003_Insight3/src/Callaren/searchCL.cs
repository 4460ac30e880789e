/*
 * Lets the user pick a contact lens from the product catalog of one type for one eye. The
 * constructor chooses the filter fields by mode, builds one text box for each field, fills the
 * boxes from the lens already on record and lists any earlier results. filterFields and
 * filterBoxes run in parallel: box i holds the value for field i. Search builds a filter from the
 * boxes and replaces the list. Select hands the highlighted row's product to the handler and
 * closes the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Contact lens look-up in one product catalog, filtered by the values typed in (exact
    /// matches). It starts on the lens already on the record for the eye and lists the lenses
    /// found earlier. The chosen lens goes to the caller's handler as sender, with the catalog,
    /// the eye and this window's Tag.
    /// </summary>
    public class searchCL : Form
    {
        private NORMETOAdmin admin;
        private searchEventHandler eh;
        private CLProduct.ProductType type;
        private searchEventArgs.eyeType eye;

        private static readonly CLProduct.listvals[] easyFields = { CLProduct.listvals.MAN, CLProduct.listvals.SERIES };
        private static readonly CLProduct.listvals[] advancedFields = { CLProduct.listvals.MAN, CLProduct.listvals.SERIES, CLProduct.listvals.UPC,
            CLProduct.listvals.BC, CLProduct.listvals.DIAM, CLProduct.listvals.SPH, CLProduct.listvals.CYL, CLProduct.listvals.AXIS, CLProduct.listvals.ADD, CLProduct.listvals.COLOR };
        private CLProduct.listvals[] filterFields;
        private TextBox[] filterBoxes;
        private ListView productsLV;

        public searchCL(NORMETOAdmin admin, searchEventHandler eh, string currentCLxml, CLProduct.ProductType type,
            searchEventArgs.eyeType eye, searchEventArgs.mode mode, List<CLProduct> previousFound)
        {
            this.admin = admin;
            this.eh = eh;
            this.type = type;
            this.eye = eye;
            // ADVANCED gives all ten fields; any other mode gives only MAN and SERIES. This must
            // be set before InitializeComponent, which makes one box for each field.
            filterFields = mode == searchEventArgs.mode.ADVANCED ? advancedFields : easyFields;
            InitializeComponent();

            if (!string.IsNullOrEmpty(currentCLxml))
            {
                // The second argument is true for every eye except OS. A null parse leaves the
                // boxes empty.
                CLProduct current = CLProduct.fromXML(type, eye != searchEventArgs.eyeType.OS, currentCLxml);
                if (current != null)
                    for (int i = 0; i < filterFields.Length; i++)
                        filterBoxes[i].Text = current.getVal(filterFields[i]);
            }
            // Earlier results are listed again without a new catalog query.
            if (previousFound != null) show(previousFound.ToArray());
            Show();
        }

        private void show(CLProduct[] products)
        {
            productsLV.Items.Clear();
            foreach (CLProduct p in products)
            {
                // The values follow the column headers set in InitializeComponent, so the two
                // lists must change together.
                ListViewItem li = new ListViewItem(new string[] { p.man, p.series, p.descr, p.bc, p.diam, p.sph, p.cyl, p.axis, p.addi, p.color, p.upc });
                // The product is kept on the row so select_Click can get it back.
                li.Tag = p;
                productsLV.Items.Add(li);
            }
        }

        private void search_Click(object sender, EventArgs e)
        {
            CLProduct filter = new CLProduct();
            bool any = false;
            for (int i = 0; i < filterFields.Length; i++)
            {
                string v = filterBoxes[i].Text.Trim();
                // An empty box adds nothing to the filter, so it matches any value for that field.
                if (v.Length == 0) continue;
                filter.setVal(filterFields[i], v);
                any = true;
            }
            // The catalog query needs at least one value to match.
            if (!any)
            {
                MessageBox.Show("Enter a value to search for.", "Contact Lens Search");
                return;
            }
            // The query result replaces whatever was listed before.
            show(admin.getCLProduct(type, filter));
        }

        private void select_Click(object sender, EventArgs e)
        {
            // With no row selected nothing happens and the window stays open.
            if (productsLV.SelectedItems.Count < 1) return;
            CLProduct p = (CLProduct)productsLV.SelectedItems[0].Tag;
            if (eh != null) eh(p, new searchEventArgs(eye, type, Tag));
            Close();
        }

        /// <summary>
        /// Boxes are laid out in rows of five. Field 7 goes in column 2, row 1, so its box sits at
        /// (222, 71). The row count is rounded up: with 10 fields top is 100, and with 2 fields it
        /// is 55.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            Text = "Contact Lens Search - " + type.ToString() + (eye == searchEventArgs.eyeType.BOTH ? "" : " " + eye.ToString());
            filterBoxes = new TextBox[filterFields.Length];
            for (int i = 0; i < filterFields.Length; i++)
            {
                Label l = new Label();
                l.Text = filterFields[i].ToString();
                l.Location = new Point(12 + 105 * (i % 5), 10 + 45 * (i / 5));
                l.AutoSize = true;
                filterBoxes[i] = new TextBox();
                filterBoxes[i].Location = new Point(12 + 105 * (i % 5), 26 + 45 * (i / 5));
                filterBoxes[i].Size = new Size(100, 20);
                Controls.Add(l);
                Controls.Add(filterBoxes[i]);
            }
            int top = 10 + 45 * ((filterFields.Length + 4) / 5);
            Button searchBtn = new Button();
            searchBtn.Text = "Search";
            searchBtn.Location = new Point(12, top);
            searchBtn.Click += new EventHandler(search_Click);
            productsLV = new ListView();
            productsLV.View = View.Details;
            productsLV.FullRowSelect = true;
            productsLV.MultiSelect = false;
            productsLV.Location = new Point(12, top + 30);
            productsLV.Size = new Size(640, 300);
            foreach (string h in new string[] { "Manufacturer", "Series", "Description", "BC", "Diam", "Sph", "Cyl", "Axis", "Add", "Color", "UPC" })
                productsLV.Columns.Add(h, 58);
            productsLV.DoubleClick += new EventHandler(select_Click);
            Button selectBtn = new Button();
            selectBtn.Text = "Select";
            selectBtn.Location = new Point(496, top + 340);
            selectBtn.Click += new EventHandler(select_Click);
            Button cancelBtn = new Button();
            cancelBtn.Text = "Cancel";
            cancelBtn.Location = new Point(577, top + 340);
            cancelBtn.Click += (s, e) => Close();
            Controls.Add(searchBtn);
            Controls.Add(productsLV);
            Controls.Add(selectBtn);
            Controls.Add(cancelBtn);
            AcceptButton = searchBtn;
            ClientSize = new Size(664, top + 372);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
