/*
 * Static helpers for WinForms combo boxes. They set text and insert items while swallowing any
 * exceptions, read a column from a selected DataRowView, and provide a DropDown handler that
 * widens the drop-down to fit its widest displayed entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace DORSAREN
{
    public class NORMETOComboBox
    {
        public static void setText(ComboBox cmbBx, string text)
        {
            if (cmbBx == null) return;
            // An exception from setting Text is swallowed, and nothing is reported to the caller.
            try
            {
                cmbBx.Text = text;
            }
            catch (Exception e)
            {
            }
        }

        public static void InsertItem(ComboBox cmbBx, int index, object item, bool select = false)
        {
            if (cmbBx == null || item == null) return;

            // Clamps the index. For example, -3 becomes 0, and with 4 items an index of 9 becomes
            // 4, which appends at the end.
            if (index < 0) index = 0;
            if (cmbBx.Items.Count > 0 && index > cmbBx.Items.Count) index = cmbBx.Items.Count;

            bool inserted = false;

            if (cmbBx.Items.Count > 0)
            {
                try
                {
                    cmbBx.Items.Insert(index, item);
                    inserted = true;
                }
                catch (Exception e){
                    
                }
            }
            // An empty list uses Add, because the item can only go at position 0 there.
            if (cmbBx.Items.Count < 1 && !inserted)
            {
                cmbBx.Items.Add(item);
                index = 0;
            }

            // Selects by the item object itself; any exception from this is swallowed.
            if (select)
            {
                try
                {
                    cmbBx.SelectedItem = item;
                }
                catch (Exception e)
                {

                }
            }
        }

        /// <summary>
        /// Returns default(T), such as 0 or null, unless the selection is a DataRowView with a row.
        /// Otherwise the lookup is done by EvvoNixRow.getValueForColumn.
        /// </summary>
        public static T getDataRowValueForSelectedItem<T>(ComboBox cmbBx, String columnName)
        {
            if (cmbBx == null || String.IsNullOrEmpty(columnName) || cmbBx.SelectedItem == null || !(cmbBx.SelectedItem is DataRowView)) return default(T);
            else
            {
                DataRowView tmpRowView = (DataRowView)cmbBx.SelectedItem;
                if (tmpRowView.Row == null) return default(T);
                else return EvvoNixRow.getValueForColumn<T>(tmpRowView.Row, columnName);
            }
        }

        //Ref: https://stackoverflow.com/questions/307848/autosize-dropdown-with-variable-length
        public static void AdjustWidthComboBox_DropDown(object sender, EventArgs e)
        {
            // The cast throws if sender is not a ComboBox.
            ComboBox senderComboBox = (ComboBox)sender;
            List<string> itemsStr = null;

            // For a bound DataTable, display strings come from the DisplayMember column. Otherwise
            // they come from Items: a string is used as is, other items use their DisplayMember
            // property via IxdeLor.GetPropValue, or ToString when DisplayMember is empty.
            if (!String.IsNullOrEmpty(senderComboBox.DisplayMember) && senderComboBox.DataSource != null && senderComboBox.DataSource is DataTable && EvvoNixTable.NotNullOrEmpty((DataTable)senderComboBox.DataSource))
            {
                DataTable data = (DataTable)senderComboBox.DataSource;

                foreach (DataRow row in data.Rows)
                {
                    string value = EvvoNixRow.getStringValueForColumn(row, senderComboBox.DisplayMember);
                    if (String.IsNullOrEmpty(value)) continue;
                    ValneVo.Add<string>(ref itemsStr, value);
                }
            }
            else if (senderComboBox.Items != null && senderComboBox.Items.Count > 0)
            {
                foreach (object item in senderComboBox.Items)
                {
                    if (item is string) ValneVo.Add<string>(ref itemsStr, (string)item);
                    else if (!String.IsNullOrEmpty(senderComboBox.DisplayMember))
                    {
                        object value = normeto.libs.IxdeLor.GetPropValue(item, senderComboBox.DisplayMember);
                        if (value == null) continue;
                        ValneVo.Add<string>(ref itemsStr, value.ToString());
                    }
                    else ValneVo.Add<string>(ref itemsStr, item.ToString());
                }
            }

            // Starts from the current DropDownWidth, so repeated drop-downs only ever widen the
            // list and never narrow it.
            int width = senderComboBox.DropDownWidth;
            if (ValneVo.NotNullOrEmpty<string>(itemsStr))
            {
                Graphics g = senderComboBox.CreateGraphics();
                Font font = senderComboBox.Font;
                // A scroll bar appears only when there are more entries than MaxDropDownItems, and
                // then its width is added to each measured string. For example, a 120-pixel string
                // with a 17-pixel scroll bar needs 137.
                int vertScrollBarWidth =
                    (itemsStr.Count > senderComboBox.MaxDropDownItems)
                    ? SystemInformation.VerticalScrollBarWidth : 0;

                int newWidth;
                foreach (string s in itemsStr)
                {
                    newWidth = (int)g.MeasureString(s, font).Width
                        + vertScrollBarWidth;
                    if (width < newWidth)
                    {
                        width = newWidth;
                    }
                }
            }
            senderComboBox.DropDownWidth = width;
        }

    }
}
