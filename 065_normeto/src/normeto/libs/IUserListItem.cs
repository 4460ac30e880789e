/*
 * Items implement this to build their own ListView row from the given columns and an object list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.libs
{
    public interface IUserListItem
    {
        ListViewItem getListViewItem(List<ColumnHeader> columns, List<Object> objList);

    }
} // end namespace normeto.libs
