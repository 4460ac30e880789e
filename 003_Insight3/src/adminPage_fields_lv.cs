/*
 * Lists the given fields by their text, each item carrying its Field in Tag. Add, a double-click
 * or Add as -OR- raise FieldSelected with the selected field and a flag that is true only for the
 * -OR- button. The form stays open, so several fields can be picked in turn. It does not show
 * itself: the caller shows it and handles FieldSelected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using normeto.libs;

namespace Insight3
{
    /// <summary>
    /// Lists fields to pick from. A pick raises FieldSelected; "Add as -OR-" marks it as an
    /// alternative to the entry already chosen (Conditional).
    /// </summary>
    public class adminPage_fields_lv : Form
    {
        /// <summary>
        /// The event data of one pick; its setters are private, so handlers can only read it.
        /// </summary>
        public class FieldSelectedEventArgs : EventArgs
        {
            public Field Field { get; private set; }
            public bool Conditional { get; private set; }

            public FieldSelectedEventArgs(Field field, bool conditional)
            {
                Field = field;
                Conditional = conditional;
            }
        }

        public event EventHandler<FieldSelectedEventArgs> FieldSelected;

        private readonly ListView fieldsListView = new ListView();
        private readonly Button addButton = new Button();
        private readonly Button orButton = new Button();
        private readonly Button closeButton = new Button();

        public adminPage_fields_lv(Field[] fields, string title)
        {
            Text = title;
            ClientSize = new Size(320, 420);
            StartPosition = FormStartPosition.CenterParent;
            fieldsListView.SetBounds(10, 10, 300, 360);
            fieldsListView.View = View.Details;
            fieldsListView.FullRowSelect = true;
            // Keeps the selected row marked while focus is on a button.
            fieldsListView.HideSelection = false;
            // With one selection at most, SelectedItems[0] in pick is the whole pick.
            fieldsListView.MultiSelect = false;
            fieldsListView.Columns.Add(title, 275);
            fieldsListView.DoubleClick += delegate { pick(false); };
            addButton.SetBounds(10, 382, 90, 26);
            addButton.Text = "Add";
            addButton.Click += delegate { pick(false); };
            orButton.SetBounds(115, 382, 90, 26);
            orButton.Text = "Add as -OR-";
            orButton.Click += delegate { pick(true); };
            closeButton.SetBounds(220, 382, 90, 26);
            closeButton.Text = "Close";
            closeButton.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { fieldsListView, addButton, orButton, closeButton });

            if (fields != null)
                foreach (Field f in fields)
                {
                    // Null entries are skipped, so every item's Tag is a Field for the cast in
                    // pick.
                    if (f == null) continue;
                    ListViewItem item = new ListViewItem(f.text);
                    item.Tag = f;
                    fieldsListView.Items.Add(item);
                }
        }

        private void pick(bool conditional)
        {
            // With nothing selected, or nobody subscribed, a click does nothing.
            if (fieldsListView.SelectedItems.Count == 0) return;
            if (FieldSelected != null)
                FieldSelected(this, new FieldSelectedEventArgs((Field)fieldsListView.SelectedItems[0].Tag, conditional));
        }
    }
}
