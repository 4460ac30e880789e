/*
 * Holds a note's text and shows it as a one-cell list view row. Its nested edit type overrides the
 * dialog method with an empty body, so no edit form is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using normeto.opti.utilities;
namespace normeto.libs
{
    [Serializable]
    public class Note : IUserListItem
    {
        public String text;

        public class SubUserListItemEdit : UserListItemEdit
        {
            public SubUserListItemEdit(UserListCtrl.Settings listCtrlSettings) : base(listCtrlSettings) { }
            protected override void showDialogEditForm() {}
        }

        public Note() { }

        public Note(string text) : this() { this.text = text; }

        /// <summary>
        /// Returns null when no columns are given; otherwise it makes one cell holding the text, or
        /// an empty string when the text is null. Tag points back to this note so a selected row
        /// yields its object, and objList is not read.
        /// </summary>
        public ListViewItem getListViewItem(List<ColumnHeader> columns, List<object> objList)
        {
            if (!ValneVo.NotNullOrEmpty(columns)) 
                return null;
            List<String> subItemStrList = new List<string>();
            subItemStrList.Add(text != null ? text : String.Empty);
            ListViewItem lvi = new ListViewItem(subItemStrList.ToArray());
            lvi.Tag = this;
            return lvi;
        }
    }
}
