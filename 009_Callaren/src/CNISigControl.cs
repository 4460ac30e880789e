using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.libs;

namespace Callaren
{
    /// <summary>
    /// Picks one of the practice's saved directions (sig lists) for a drug form. Picking one sets
    /// SigList and raises SigSelected with this control as sender.
    /// </summary>
    public class CNISigControl : UserControl
    {
        private NORMETOAdmin admin;
        private string form;
        private sigList current;
        private ComboBox sig_cb;

        public event EventHandler SigSelected;

        public CNISigControl()
        {
            sig_cb = new ComboBox();
            sig_cb.DropDownStyle = ComboBoxStyle.DropDownList;
            sig_cb.Dock = DockStyle.Fill;
            sig_cb.Format += (s, e) => { if (e.ListItem is sigList) e.Value = sigList.ToString(((sigList)e.ListItem).SIG); };
            sig_cb.SelectionChangeCommitted += sig_cb_SelectionChangeCommitted;
            Controls.Add(sig_cb);
            Size = new System.Drawing.Size(482, 20);
        }

        public NORMETOAdmin Admin
        {
            get { return admin; }
            set { admin = value; }
        }

        /// <summary>
        /// The drug form; setting it lists the saved sigs of that form.
        /// </summary>
        public string Form
        {
            get { return form; }
            set
            {
                form = value;
                loadSavedSigs();
            }
        }

        public sigList SigList
        {
            get { return current; }
        }

        public void Clear()
        {
            current = null;
            sig_cb.Items.Clear();
        }

        /// <summary>
        /// Shows the given sig as the current one, without raising SigSelected.
        /// </summary>
        public void loadSig(sigList sig)
        {
            current = sig;
            if (sig == null) return;
            if (!sig_cb.Items.Contains(sig)) sig_cb.Items.Insert(0, sig);
            sig_cb.SelectedItem = sig;
        }

        private void loadSavedSigs()
        {
            sig_cb.Items.Clear();
            if (admin == null || string.IsNullOrEmpty(form)) return;
            File[] files = admin.getSIGfiles(form);
            if (files == null) return;
            foreach (File f in files)
            {
                sigList sig = NORMETOAdmin.Deserialize<sigList>(NORMETOAdmin.ByteArrayToStr(f.data), true);
                if (sig != null) sig_cb.Items.Add(sig);
            }
        }

        private void sig_cb_SelectionChangeCommitted(object sender, EventArgs e)
        {
            current = sig_cb.SelectedItem as sigList;
            if (current != null && SigSelected != null) SigSelected(this, EventArgs.Empty);
        }
    }
}
