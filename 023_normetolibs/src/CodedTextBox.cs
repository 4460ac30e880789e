/*
 * A text box column that hands its SelectableObject list to a CodedTextBoxCell template and keeps
 * its own copy in Items for getItems. The template cell stores codes and shows their text.
 * allowTyping, false unless given, is passed to the cell and decides whether text that matches no
 * item is kept.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.libs
{
    /// <summary>
    /// Provides the functionality to have the diplay and stored value different.
    /// </summary>
    public class CodedTextBox : DataGridViewTextBoxColumn
    {
        #region Constructor
        public CodedTextBox()
            : this(new normeto.opti.utilities.SelectableObject[0])
        {
        }

        public CodedTextBox(normeto.opti.utilities.SelectableObject[] items)
            : this(items, false)
        {
        }
        public CodedTextBox(normeto.opti.utilities.SelectableObject[] items, bool allowTyping)
            : base()
        {
			// The cell copies the items into its own list, so later changes to this column's Items
			// do not reach the template.
			this.CellTemplate=new CodedTextBoxCell(items, allowTyping);
            if (items != null)
                this.Items.AddRange(items);
        }
        #endregion
        /// <summary>
        /// Returns the codedtextbox selectable objects
        /// </summary>
        /// <returns></returns>
        public normeto.opti.utilities.SelectableObject[] getItems()
        {
            normeto.opti.utilities.SelectableObject[] items = new normeto.opti.utilities.SelectableObject[Items.Count];
            int i = 0;
            foreach (Object o in Items)
                items[i++] = (normeto.opti.utilities.SelectableObject)o;
            return items;
        }

		private List<Object> items=new List<object>();
        /// <summary>
        /// The codedtextbox selectable objects
        /// </summary>
        public List<Object> Items
        {
            get {return items;}
            set { items = value; }
        }

		#region Disposals
		/// <summary>
		/// Empties and releases the item list before base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            this.Tag = null;
            if (this.items != null)
            {
                if (this.items.Count > 0)
                    this.items.Clear();
                this.items = null;
            }
            base.Dispose(disposing);
        }
		#endregion

    }
}
