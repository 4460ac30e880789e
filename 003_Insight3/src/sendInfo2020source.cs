/*
 * Shows a list of button rows and passes a copy of the chosen row to a callback. The caller loads
 * rows with setButtons and registers the callback with setEventHandler. Clicking Add or
 * double-clicking a row runs addButton_Click, which sends the row's whole array as the sender
 * argument. setButtons can be called again at any time: it clears the list first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace cni.claims.sendClaims
{
    /// <summary>
    /// Lists claims-portal buttons (each a row: name, URL, serialized field pairs). "Add" hands
    /// the chosen row (string[]) to the handler as sender.
    /// </summary>
    public class sendInfo2020source : Form
    {
        /// <summary>
        /// Stays null until setEventHandler is called, and while it is null Add does nothing.
        /// </summary>
        private EventHandler returncall;
        private readonly ListView buttonsListView = new ListView();
        private readonly Button addButton = new Button();
        private readonly Button closeButton = new Button();

        public sendInfo2020source()
        {
            Text = "Claims Portal Buttons";
            ClientSize = new Size(520, 360);
            StartPosition = FormStartPosition.CenterParent;
            buttonsListView.SetBounds(10, 10, 500, 300);
            buttonsListView.View = View.Details;
            buttonsListView.FullRowSelect = true;
            buttonsListView.HideSelection = false;
            // With single selection, SelectedItems[0] in addButton_Click is the only selected row.
            buttonsListView.MultiSelect = false;
            buttonsListView.Columns.Add("Button Name", 180);
            buttonsListView.Columns.Add("URL", 300);
            // Double-clicking a row does the same as selecting it and pressing Add.
            buttonsListView.DoubleClick += addButton_Click;
            addButton.SetBounds(10, 322, 90, 26);
            addButton.Text = "Add";
            addButton.Click += addButton_Click;
            closeButton.SetBounds(420, 322, 90, 26);
            closeButton.Text = "Close";
            closeButton.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { buttonsListView, addButton, closeButton });
        }

        /// <summary>
        /// A null array clears the list and adds nothing. Null or empty rows are skipped. A row
        /// with one element shows an empty URL cell. Only the first two elements are shown, but Tag
        /// keeps the full array, so a row {name, url, pairs} is displayed as name and url yet all
        /// three reach the handler.
        /// </summary>
        public void setButtons(string[][] buttons)
        {
            buttonsListView.Items.Clear();
            if (buttons == null) return;
            foreach (string[] b in buttons)
            {
                if (b == null || b.Length == 0) continue;
                ListViewItem item = new ListViewItem(new string[] { b[0], b.Length > 1 ? b[1] : string.Empty });
                item.Tag = b;
                buttonsListView.Items.Add(item);
            }
        }

        public void setEventHandler(EventHandler handler)
        {
            returncall = handler;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            if (buttonsListView.SelectedItems.Count == 0 || returncall == null) return;
            // Cloning gives the handler a separate top-level array, so changes it makes to that
            // array leave the stored row as it was.
            returncall((string[])((string[])buttonsListView.SelectedItems[0].Tag).Clone(), EventArgs.Empty);
        }
    }
}
