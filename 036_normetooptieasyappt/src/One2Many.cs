/*
 * Provides the base panel for editing a many-side selection: a list of ManyItem objects, each with
 * an id, a label and an enabled flag, plus All/None buttons and a copy/paste menu. The item list
 * is the only state; subclasses show it and must refresh their view after the base changes it.
 * Selection is saved as JSON of the enabled ids (ToString) and restored from such text
 * (loadItems), which is also what copy and paste move through the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIBERO;
using System.Drawing;
using System.ComponentModel;
using ElteVel;
using normeto.opti.utilities;

namespace normeto.opti.easyappt
{
    public abstract class One2Many : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Shared with subclasses and with callers through Items; the ManyItem objects are used by
        /// reference, so changes made through Items show up here.
        /// </summary>
        protected List<ManyItem> items;
        public List<ManyItem> Items { get { return items; } }

        protected System.Windows.Forms.Button buttonAll;
        protected System.Windows.Forms.Button buttonNone;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;

        private IContainer components = null;

        public One2Many()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears every flag, then enables items whose id appears in ids; unknown ids are ignored,
        /// duplicates are harmless, and ids must not be null.
        /// </summary>
        public virtual void loadItems(List<String> ids)
        {
            foreach (ManyItem obj in items)
                obj.enabled = false;

            foreach (string id in ids)
                foreach (ManyItem obj in items)
                    if (obj.id.Equals(id))
                        obj.enabled = true;
        }

        public virtual void loadItems(string json)
        {
            List<String> ids;
            // Only a null or empty string enables every item. Text that parses to a null or empty
            // list disables every item instead.
            if (String.IsNullOrEmpty(json))
            {
                ids = new List<string>();
                foreach (ManyItem obj in items)
                    obj.enabled = true;
            }
            else
            {
                // Each item is enabled only if its id is equal to one of the parsed ids; the inner
                // loop stops at the first match.
                ids = EasyApptManager.json2obj<List<String>>(json);

                foreach (ManyItem obj in items)
                {
                    obj.enabled = false;
                    if (ids != null && ids.Count > 0)
                    {                    
                        foreach (string id in ids)
                        {
                            if (obj.id == id)
                            {
                                obj.enabled = true;
                                break;
                            }
                        }
                    } 
                }
            }
        }

        /// <summary>
        /// A null list is replaced by an empty one, so later loops over items see zero entries
        /// instead of null.
        /// </summary>
        public One2Many(List<ManyItem> _items)
            : this()
        {
            if (_items != null)
                items = _items;
            else
                items = new List<ManyItem>();
        }

        /// <summary>
        /// Produces the same JSON id-list form that loadItems(string) reads back, so copy followed
        /// by paste restores the selection.
        /// </summary>
        public override string ToString()
        {
            List<String> ids = new List<string>();
            foreach (ManyItem obj in items)
                if (obj.enabled)
                    ids.Add(obj.id);

            return EasyApptManager.obj2json(ids);
        }

        /// <summary>
        /// Returns true when at least one item is disabled, and false for an empty list.
        /// </summary>
        public virtual bool anyUnChecked()
        {
            bool changed = false;

            foreach (ManyItem mi in items)
                if (!mi.enabled)
                    changed = true;

            return changed;
        }

        public virtual bool anyChecked()
        {
            bool check = false;

            foreach (ManyItem mi in items)
                if (mi.enabled)
                    check = true;

            return check;
        }

        /// <summary>
        /// These change only the model; One2ManyListView overrides them to redraw its check boxes
        /// afterwards.
        /// </summary>
        protected virtual void buttonAll_Click(Object sender, EventArgs e)
        {
            foreach (ManyItem mi in items)
                mi.enabled = true;
        }

        protected virtual void buttonNone_Click(Object sender, EventArgs e)
        {
            foreach (ManyItem mi in items)
                mi.enabled = false;
        }

        protected void O2M_MouseClick(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Right:
                    {
                        this.contextMenuStrip1.Show(this, new System.Drawing.Point(e.X, e.Y));
                        break;
                    }
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetText(this.ToString());
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                CustomMessageBox.ShowBox("Error", "Failed to copy text to Clipboard. Please ensure no other programs are restricting use of the Clipboard, then try again.", true);
            }
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty clipboard gives an empty string, which loadItems treats as "enable all".
            loadItems(Clipboard.GetText());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            buttonAll = new System.Windows.Forms.Button();
            buttonNone = new System.Windows.Forms.Button();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            contextMenuStrip1.ImageScalingSize = new Size(20, 20);
            contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { copyToolStripMenuItem, pasteToolStripMenuItem });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new System.Drawing.Size(176, 80);
            copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            copyToolStripMenuItem.Size = new System.Drawing.Size(175, 24);
            copyToolStripMenuItem.Text = "Copy";
            copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            pasteToolStripMenuItem.Size = new System.Drawing.Size(175, 24);
            pasteToolStripMenuItem.Text = "Paste";
            pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // buttonAll
            // 
            buttonAll.Location = new System.Drawing.Point(3, 3);
            buttonAll.Name = "buttonAll";
            buttonAll.Size = new System.Drawing.Size(50, 23);
            buttonAll.TabIndex = 0;
            buttonAll.Text = "All";
            buttonAll.UseVisualStyleBackColor = true;
            buttonAll.Click += new System.EventHandler(this.buttonAll_Click);
            // 
            // buttonNone
            // 
            buttonNone.Location = new System.Drawing.Point(59, 3);
            buttonNone.Name = "buttonNone";
            buttonNone.Size = new System.Drawing.Size(50, 23);
            buttonNone.TabIndex = 1;
            buttonNone.Text = "None";
            buttonNone.UseVisualStyleBackColor = true;
            buttonNone.Click += new System.EventHandler(this.buttonNone_Click);
            // 
            // One2ManyCheckbox
            // 
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ContextMenuStrip = contextMenuStrip1;
            this.MouseClick += new MouseEventHandler(O2M_MouseClick);
            this.Controls.Add(buttonAll);
            this.Controls.Add(buttonNone);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Name = "One2ManyCheckbox";
            this.Size = new System.Drawing.Size(225, 75);

            contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Has no Equals override, so comparisons between instances are by reference;
        /// One2ManyListView relies on this to find an item's row.
        /// </summary>
        public class ManyItem
        {
            public string id;
            public string label;
            public Boolean enabled;
        }
    }
}
